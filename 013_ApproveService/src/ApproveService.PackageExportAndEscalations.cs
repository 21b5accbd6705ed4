/*
 * Builds and serves workflow export packages and manages escalation actions for the approve
 * service, along with helpers used when importing a package. Template export reads the template
 * and its fields, queries the newest revision of each workflow bound to it, gathers per-workflow
 * info and group data, and hands a TemplateContainer to ExportWorkflow, which writes a zip into
 * the temp folder. Single-workflow export follows the same path for one pool item. Both reply with
 * a read-only FileStream over that zip and register a handler on the current WCF operation that
 * deletes the file once the operation completes. Import helpers find free workflow file names and
 * template names and resolve the target template for the chosen import option, while each
 * escalation method opens its own ODBC connection and calls the escalation types' load, create,
 * update or delete.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using Ionic.Zip;

using Dralalio.DB;
using UAManagement;
using UAManagement.WorkflowManagment;
using WELTADOR.ServiceBase;
using Types;
using Types.Escalation;
using Dralalio.Context;
using Dralalio;
using common_cs;

using System.Activities.DurableInstancing;
using System.Activities.Hosting;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        /// <summary>
        /// Returns a full path in WorkflowDir under which no file exists yet, starting from sXaml
        /// and raising the revision suffix until the name is free. For example, if the file exists
        /// and RevisionHelper reports revision 2 with base name "Approve", the next candidate is
        /// "Approve(3).xaml", which is checked again on the next pass.
        /// </summary>
        private string GetFreeWorkflowName(string sXaml)
        {
            string sTargetWF = Path.Combine(_serverConfig.WorkflowDir, sXaml);

            bool bFree = false;

            while (!bFree)
            {
                if (File.Exists(sTargetWF))
                {
                    int iRevision = RevisionHelper.GetRevision(sTargetWF);
                    string sNewName = RevisionHelper.GetFileNameWithoutRev(sTargetWF);

                    // The revision is pre-incremented, so each candidate is numbered one above the
                    // revision read from the path just found taken; each pass reads from the
                    // latest candidate, so the number keeps rising until File.Exists is false.
                    sTargetWF = Path.Combine(_serverConfig.WorkflowDir, sNewName + "(" + (++iRevision) + ").xaml");
                }
                else
                {
                    bFree = true;
                }
            }

            return sTargetWF;
        }

        /// <summary>
        /// Resolves the data template an imported package is bound to, per
        /// importWorkflowTemplateOption, and returns it. NONE reuses the template with the
        /// package's Guid and creates one under a free name only if it is missing; BUILD_NEW always
        /// creates one under a free name; APPEND looks the template up by the package's name. On a
        /// failed create, result is filled with the error and the actions so far and null is
        /// returned, so callers must check for null before going on. Any other option returns null
        /// with nothing recorded.
        /// </summary>
        private CWFDataTemplate GetTemplateFromImportAction(
            TemplateContainer templateContainer, ImportWorkflowTemplateOption importWorkflowTemplateOption, 
            ref List<ProcessedAction> processedActions, ref ImportWorkflowResult result, OdbcConnection con)
        {
            CWFDataTemplate dataTemplate = null;
            // Reused across the steps of one branch; each time a state must be recorded, a new
            // ProcessedAction is built from it and added to processedActions.
            ProcessedAction processedAction = new ProcessedAction();

            switch (importWorkflowTemplateOption)
            {
                case ImportWorkflowTemplateOption.NONE:
                {
                    dataTemplate = CWFDataTemplate.GetTemplateFromId(_sysContext, templateContainer.DataTemplate.Guid);

                    Console.Write("{0, -30}", string.Format("Template : {0}", templateContainer.DataTemplate.Name));

                    // A template counts as present only when the lookup returns one with a
                    // non-blank name; one with a blank name falls through to creating a new
                    // template.
                    if (dataTemplate != null && !string.IsNullOrWhiteSpace(dataTemplate.Name))
                    {
                        Console.WriteLine("{0, 5}", "EXISTS");
                        // An existing template is only marked Existiert on the local entry;
                        // nothing is appended to processedActions on this path.
                        processedAction.Result = ActionResult.Existiert;
                    }
                    else
                    {
                        // The missing state is recorded first and the same entry is then reused
                        // for the create step, so a missing template yields a Fehlend entry,
                        // followed by a Fehlgeschlagen entry if creation fails.
                        processedAction.Result = ActionResult.Fehlend;
                        processedActions.Add(new ProcessedAction(processedAction));

                        processedAction.Action = string.Format("Erstelle Template");

                        string sTemplateName = GetFreeTemplateName(templateContainer.DataTemplate.Name);
                        Console.WriteLine("Using TemplateName  : {0}", sTemplateName);
                        Console.Write("{0, -30}", string.Format("Create Template : {0}", sTemplateName));
                        // The template file name is the free template name plus ".template", so a
                        // template named "Order(0)" is stored as "Order(0).template"; creation
                        // runs on the caller's connection con.
                        dataTemplate = CWFDataTemplate.AddNew(_sysContext, sTemplateName, templateContainer.DataTemplate.Description, sTemplateName + ".template", con);

                        if (dataTemplate != null)
                        {
                            Console.WriteLine("{0, 5}", "OK");
                            processedAction.Result = ActionResult.OK;
                        }
                        else
                        {
                            Console.WriteLine("{0, 5}", "Failed");
                            processedAction.Result = ActionResult.Fehlgeschlagen;
                            processedActions.Add(new ProcessedAction(processedAction));
                            // On failure the whole import result is set to an error state with no
                            // workflow infos and carries every action recorded so far;
                            // dataTemplate stays null and is returned as such.
                            result.Infos = new CWorkflowInfo[] { };
                            result.Result = false;
                            result.ErrorMessage = "Fehler beim hinzufügen der Template.";
                            result.ErrorFlag = ImportWorkflowPackageError.CREATE_TEMPLATE;
                            result.ProcessedActions = processedActions.ToArray();
                        }
                    }

                }
                break;
                case ImportWorkflowTemplateOption.BUILD_NEW:
                {
                    // BUILD_NEW ignores the package template's Guid and any existing template and
                    // always adds a new one named after the package template, suffixed if that
                    // name is taken.
                    processedAction.Action = string.Format("Erstelle Template");

                    string sTemplateName = GetFreeTemplateName(templateContainer.DataTemplate.Name);
                    dataTemplate = CWFDataTemplate.AddNew(_sysContext, sTemplateName, templateContainer.DataTemplate.Description, sTemplateName + ".template", con);

                    if (dataTemplate != null)
                    {
                        Console.WriteLine("{0, 5}", "OK");
                        processedAction.Result = ActionResult.OK;
                    }
                    else
                    {
                        Console.WriteLine("{0, 5}", "Failed");
                        processedAction.Result = ActionResult.Fehlgeschlagen;
                        processedActions.Add(new ProcessedAction(processedAction));
                        result.Infos = new CWorkflowInfo[] { };
                        result.Result = false;
                        result.ErrorMessage = "Fehler beim hinzufügen der Template.";
                        result.ErrorFlag = ImportWorkflowPackageError.CREATE_TEMPLATE;
                        result.ProcessedActions = processedActions.ToArray();
                    }

                }
                break;
                case ImportWorkflowTemplateOption.APPEND:
                {
                    // APPEND binds to the template that currently has the package template's name
                    // on con; it records no action and writes no console output.
                    dataTemplate = CWFDataTemplate.GetTemplateByName(_sysContext, templateContainer.DataTemplate.Name, con);
                }
                break;
            }

            return dataTemplate;
        }

        /// <summary>
        /// Returns sTemplateName if no template of that name exists, otherwise the first free name
        /// of the form name(n) with n counting from 0. For "Invoice" with "Invoice" and
        /// "Invoice(0)" taken, the checks go Invoice, Invoice(0), Invoice(1), and "Invoice(1)" is
        /// returned.
        /// </summary>
        public string GetFreeTemplateName(string sTemplateName)
        {
            string sNewTemplateName = sTemplateName;
            int counter = 0;
            // Seeded true so the loop body runs at least once; the loop ends through the break as
            // soon as WFD_DataTemplateExists reports false.
            BoolResult result = new BoolResult(true, null);
            while (result.Result)
            {
                result = WFD_DataTemplateExists(sNewTemplateName);

                if (result.Result == false)
                {
                    break;
                }
                Console.WriteLine("Template exists : {0}", sNewTemplateName);

                // Each suffix is built from the original name, not from the last candidate, so
                // suffixes do not pile up as in "X(0)(1)".
                sNewTemplateName = string.Format("{0}({1})", sTemplateName, counter);
                counter++;
            }

            return sNewTemplateName;
        }

        /// <summary>
        /// Maps a data field insert result to the German message shown to the user; OK maps to an
        /// empty string and any value without its own case to "Undefinierter Fehler.".
        /// </summary>
        private string GetErrorInsertDataField(CWFDataFieldCollection.Result insertResult)
        {
            string error = string.Empty;
            switch (insertResult)
            {
                case CWFDataFieldCollection.Result.FIELD_ALREADY_EXISTS:
                    error = "Datenfeld existiert.";
                    break;
                case CWFDataFieldCollection.Result.ARCFIELD_ALREADY_EXISTS:
                    error = "Archivfeld existiert.";
                    break;
                case CWFDataFieldCollection.Result.CONNECTION_ERROR:
                    error = "Fehler bei der Verbindung zur Datenbank.";
                    break;
                case CWFDataFieldCollection.Result.OK:
                    error = "";
                    break;
                default:
                    error = "Undefinierter Fehler.";
                    break;
            }

            return error;
        }

        #region DEBUG FUNCTIONS
        /// <summary>
        /// Writes the template's id, name, description and XAML, the properties of every data field
        /// and the pool entry of every contained workflow to the console, for tracing a package
        /// while it is handled.
        /// </summary>
        private void DumpPackageData(TemplateContainer templateContainer)
        {
            Console.WriteLine(string.Format("\n----------------------------------------------\n" +
                                            "PackageData\n" +
                                            "----------------------------------------------\n"));

            Console.WriteLine(string.Format("TemplateId : {0}", templateContainer.DataTemplate.Guid));
            Console.WriteLine(string.Format("Name : {0}", templateContainer.DataTemplate.Name));
            Console.WriteLine(string.Format("Description : {0}", templateContainer.DataTemplate.Description));
            Console.WriteLine(string.Format("Template-XAML : {0}", templateContainer.DataTemplate.XAML));

            Console.WriteLine(string.Format("DataFields\n" +
                                            "----------------------------------------------\n"));


            foreach (var field in templateContainer.DataTemplate.DataFields)
            {
                Console.WriteLine(string.Format("GUID : {0}", field.Guid));
                Console.WriteLine(string.Format("NAME : {0}", field.Name));
                Console.WriteLine(string.Format("FieldType : {0}", field.FieldTypesEnum.ToString()));
                Console.WriteLine(string.Format("FieldLabel : {0}", field.FieldLabel));
                Console.WriteLine(string.Format("FieldArt : {0}", field.FieldArt));
                Console.WriteLine(string.Format("ArcField : {0}", field.ArcField));
                Console.WriteLine(string.Format("HasAppendedField : {0}", field.HasAppendedField));
                Console.WriteLine(string.Format("Typ : {0}", field.Typ.ToString()));

                Console.WriteLine(string.Format("\n"));
            }

            Console.WriteLine(string.Format("\nWorkflows\n" +
                                            "----------------------------------------------\n"));

            foreach (var wf in templateContainer.Workflows)
            {
                Console.WriteLine(string.Format("SYS_ID : {0}", wf.PoolItemInfo.SYS_ID));
                Console.WriteLine(string.Format("WFNAME : {0}", wf.PoolItemInfo.WFNAME));
                Console.WriteLine(string.Format("SYSTEM_WORKFLOW : {0}", wf.PoolItemInfo.SYSTEM_WORKFLOW));
                Console.WriteLine(string.Format("XAML : {0}", wf.PoolItemInfo.XAML));
                Console.WriteLine(string.Format("\n"));
            }

            Console.WriteLine(string.Format("\n----------------------------------------------\n"));
        }
        #endregion

        #region EXPORTING
        /// <summary>
        /// Exports a complete template with all dependend workflows. <para/>
        /// 
        /// </summary>
        /// <param name="packageRequest">Request with the template which will be exported</param>
        /// <returns>Package info with the stream of the zip archive</returns>
        public TemplatePackageInfo GetTemplateExportPackage(ExportTemplatePackageRequest packageRequest)
        {
            StackTrace stackTrace = new StackTrace();

            PrintInfo(stackTrace, new[]
            {
                string.Format("\n\tTemplate_ID : {0}",     packageRequest.DataTemplate.Guid),
                string.Format("\n\tXAML : {0}",            packageRequest.DataTemplate.XAML),
                string.Format("\n\tTEMPLATE_NAME : {0}",   packageRequest.DataTemplate.Name),
                string.Format("\n\tIgnoreErrors : {0}",    packageRequest.bIgnoreErrors),
            });

            // The reply is pre-filled with an empty name, an empty MemoryStream and no workflow
            // infos, so every early return hands the client a complete object whose
            // PackageInfoError tells what went wrong.
            TemplatePackageInfo templatePackageInfo = new TemplatePackageInfo();
            templatePackageInfo.FileName = string.Empty;
            templatePackageInfo.Error = new PacketInfo();
            templatePackageInfo.FileByteStream = new MemoryStream();
            templatePackageInfo.WorkflowInfo = new CWorkflowInfo[] { };

            templatePackageInfo.Error.PackageInfoError = ExportPackageInfoError.NONE;

            TemplateContainer templateContainer = new TemplateContainer();
            try
            {
                // A template sent without its fields is reloaded by Guid, so the field check and
                // the package work on the stored fields.
                if (!packageRequest.DataTemplate.FieldsLoaded)
                {
                    packageRequest.DataTemplate = WFD_GetDataTemplate(packageRequest.DataTemplate.Guid);
                }

                templateContainer.DataTemplate = packageRequest.DataTemplate;

                // A template without data fields is not exported; the caller receives NO_FIELDS
                // with an empty stream.
                if (templateContainer.DataTemplate.DataFields.Count() == 0)
                {
                    templatePackageInfo.Error.PackageInfoError = ExportPackageInfoError.NO_FIELDS;
                    return templatePackageInfo;
                }
            }
            catch (Exception ex)
            {
                // Any exception while loading the template, including a null reference from a
                // missing template, is reported as TEMPLATE_DATA and the exception itself is
                // dropped.
                templatePackageInfo.Error.PackageInfoError = ExportPackageInfoError.TEMPLATE_DATA;
                return templatePackageInfo;
            }

            List<WFPoolItemInfo> workflows = new List<WFPoolItemInfo>();

            // This connection only reads the workflow list and is closed before any file work
            // begins.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                #region Get all workflows
                OdbcCommand cmd = new OdbcCommand("", con);

                // Selects, per workflow NAME, only the row with the highest REVISION, adds the
                // bound template's name through a left join and keeps the rows of the requested
                // template. For example, with revisions 1, 2 and 3 of "Approve" stored, only
                // revision 3 is exported.
                cmd.CommandText = string.Format(@"
select WFPOOL.*, WFTEMPLATE.NAME as TEMPLATENAME
from WFPOOL
inner join
(
	select MAX(REVISION) as REVISION, NAME from WFPOOL
	group by NAME
) as WFPOOL_MAX_VERSION
on WFPOOL_MAX_VERSION.NAME = WFPOOL.NAME and WFPOOL_MAX_VERSION.REVISION = WFPOOL.REVISION
left join WFTEMPLATE on WFPOOL.TEMPLATE_ID=WFTEMPLATE.SYS_ID
where TEMPLATE_ID =  ?");

                // ODBC binds ? markers by position, so the parameter name is left empty and this
                // single value fills the TEMPLATE_ID marker.
                cmd.Parameters.AddWithValue("", packageRequest.DataTemplate.Guid);

                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The flag columns are cast straight to int and only the value 1 maps to
                        // true; a column of another type makes the cast throw. RUNNING_INSTANCES
                        // is not read and stays 0.
                        workflows.Add(new WFPoolItemInfo()
                        {
                            SYS_ID = dr["SYS_ID"].ToString(),
                            TEMPLATE_ID = dr["TEMPLATE_ID"].ToString(),
                            WFNAME = dr["NAME"].ToString(),
                            XAML = dr["XAML"].ToString(),
                            INACTIV = ((int)dr["INACTIV"] == 1) ? true : false,
                            SYSTEM_WORKFLOW = ((int)dr["SYSTEM_WORKFLOW"] == 1) ? true : false,
                            WEPruefung = ((int)dr["WE_PRUEFUNG"] == 1) ? true : false,
                            TEMPLATE_NAME = dr["TEMPLATENAME"].ToString(),
                            RUNNING_INSTANCES = 0
                        });
                    }
                }

                #endregion
            }

            // WorkflowCount reports every workflow found in the pool, including those later left
            // out because of errors.
            templatePackageInfo.WorkflowCount = workflows.Count;

            FileStream fs                   = null;
            // The zip goes to the system temp folder under a timestamped name with the .uddwf
            // extension and is removed again after the operation completes.
            string filename                 = string.Format("TWorkflowExport_{0}.uddwf", DateTime.Now.ToString("ddMMyyyy_hhmmss"));
            string sExportZip               = Path.Combine(Path.GetTempPath(), filename);
            string workflowDir              = _serverConfig.WorkflowDir;
            
            if (workflows.Count > 0 || workflows.Count == 0)
            {
                /// build a temporary container for export process
                List<WorkflowContainer> containers          = new List<WorkflowContainer>();
                // Sized for all found workflows here, but replaced below by only the containers
                // that pass the error check.
                templateContainer.Workflows                 = new WorkflowContainer[workflows.Count];
                List<CWorkflowInfo> workflowContainerInfos  = new List<CWorkflowInfo>();
                List<string> usedXamlPaths                  = new List<string>();


                /// Find all workflows und read all InvokedXamls "GruppenAblage" and "TaskList"
                templatePackageInfo.WorkflowInfo = ExportWorkflow.GetWorkflowInfos(workflowDir, workflows.ToArray());

                // Collects every info entry of type Error across all workflows of the template.
                var infoErrCount = templatePackageInfo.WorkflowInfo.Cast<CWorkflowInfo>().Where(c => c.EntryTyp == EntryType.Error).ToArray();

                if(infoErrCount != null && !packageRequest.bIgnoreErrors)
                {
                    // The error count is set only when errors are not ignored; with bIgnoreErrors
                    // it keeps its default.
                    templatePackageInfo.WorkflowErrorCount = infoErrCount.Count();
                }

                // Each workflow that passes gets a container holding its pool entry and its group
                // data.
                foreach (var item in workflows)
                {
                    WorkflowContainer container = new WorkflowContainer();
                    container.PoolItemInfo = item;

                    var ret1 = templatePackageInfo.WorkflowInfo
                        .Cast<CWorkflowInfo>()
                        .Where(c => c.SYS_ID == item.SYS_ID && c.EntryTyp == EntryType.Error)
                        .FirstOrDefault();

                    // A workflow with at least one Error entry, matched by SYS_ID, is left out of
                    // the package unless bIgnoreErrors is set.
                    if(ret1 == null || packageRequest.bIgnoreErrors)
                    {
                        containers.Add(container);
                        // Only the file name of the stored XAML path is kept, so the file is
                        // always read from the configured workflow directory.
                        string wfFullName           = Path.Combine(workflowDir, Path.GetFileName(item.XAML));
                        usedXamlPaths.Add(wfFullName);
                        
                        // Group names referenced by the workflow are read from its XAML and
                        // resolved to group data on a fresh connection for each workflow.
                        string[] groups = ExportWorkflow.GetWorkflowGroups(wfFullName);

                        using (OdbcConnection con   = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                        {
                            con.Open();
                            container.Groups        = ExportWorkflow.GetGroupContainer(groups, con);
                        }
                    }
                }
                // Only the workflows that passed the error check go into the package.
                templateContainer.Workflows = containers.ToArray();
                string tempDir              = Path.GetTempPath();
                // ExportWorkflow gets its own working folder in temp, named by a new GUID in N
                // format (32 hex digits, no hyphens), so concurrent exports do not share a folder.
                ExportWorkflow exportWF     = new ExportWorkflow(Path.Combine(tempDir, Guid.NewGuid().ToString("N")), workflowDir);

                #region Load PFlichtfelder
                using (OdbcConnection con2 = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con2.Open();

                    // The template's Pflichtfelder are attached only when loading them reports no
                    // error; otherwise the package is built without them.
                    WFPflichtfeldInfos pflichtfelder    = CWF_Pflichtfelder.GetByTemplate_ID(templateContainer.DataTemplate.Guid, con2);

                    if (pflichtfelder.Error == null)
                    {
                        templateContainer.PflichtFelder = pflichtfelder.Felder;
                    }
                }
                #endregion


                // BuildPackage writes the zip to sExportZip, and its PacketInfo replaces the
                // reply's error object, so its result decides whether a stream is returned.
                templatePackageInfo.Error   = exportWF.BuildPackage(templateContainer, sExportZip);

                if (templatePackageInfo.Error.PackageInfoError == ExportPackageInfoError.NONE)
                {
                    FileInfo fi = new FileInfo(sExportZip);

                    // 104857600 bytes is 100 × 1024 × 1024, the 100 MB limit named in the message;
                    // a larger package is refused and no stream is opened.
                    if (fi.Length > 104857600)
                    {
                        templatePackageInfo.Error.ErrorMessage = "Das Exportpaket übersteigt die 100MB Grenze.";
                        templatePackageInfo.Error.PackageInfoError = ExportPackageInfoError.PACKAGE_TOO_BIG;

                        return templatePackageInfo;
                    }

                    // The stream is handed to the client unread and reads the zip from disk while
                    // the reply is sent, so the file has to stay in place until the operation has
                    // completed.
                    fs                          = new FileStream(sExportZip, FileMode.Open, FileAccess.Read); 
                    templatePackageInfo.FileName= Path.GetFileName(sExportZip);
                    templatePackageInfo.FileByteStream = fs;
                }
            }

            // Deleting the zip is deferred to WCF's OperationCompleted event, which fires after
            // the reply has been sent. A failed delete is swallowed, so it never turns a finished
            // export into a fault.
            OperationContext.Current.OperationCompleted += delegate(object sender, EventArgs args)
            {
                if (File.Exists(sExportZip))
                {
                    try
                    {
                        File.Delete(sExportZip);
                    }
                    catch(Exception)
                    {
                        //do not know why, couldnt delete the zip for some reason
                    }
                }
            };

            return templatePackageInfo;
        }

        /// <summary>
        /// Exports a single workflow.
        /// </summary>
        /// <param name="packageRequest">Request with the workflow which shall be exported.</param>
        /// <returns>Package info with the stream of the zip archive for the client.</returns>
        public WorkflowPackageInfo GetWorkflowExportPackage(ExportWorkflowPackageRequest packageRequest)
        {
            StackTrace stackTrace = new StackTrace();

            PrintInfo(stackTrace, new[]
            {
                "\n\tWF_SYS_ID : "          + packageRequest.PoolItem.SYS_ID,
                "\n\tWFNAME :"              + packageRequest.PoolItem.WFNAME,
                "\n\tXAML : "               + packageRequest.PoolItem.XAML,
                "\n\tTEMPLATE_ID : "        + packageRequest.PoolItem.TEMPLATE_ID,
                "\n\tTEMPLATE_NAME : "      + packageRequest.PoolItem.TEMPLATE_NAME,
                "\n\tINAKTIV : "            + packageRequest.PoolItem.INACTIV,
                "\n\tSYSTEM_WORKFLOW : "    + packageRequest.PoolItem.SYSTEM_WORKFLOW,
                "\n\tIgnoreErrors : "       + packageRequest.bIgnoreErrors,
            });

            // Pre-filled like the template export reply, so every early return carries an empty
            // stream, an empty file name and an error code.
            WorkflowPackageInfo workflowPackageInfo = new WorkflowPackageInfo();

            workflowPackageInfo.Error = new PacketInfo();
            workflowPackageInfo.FileName = string.Empty;
            workflowPackageInfo.FileByteStream = new MemoryStream();
            workflowPackageInfo.Error.PackageInfoError = ExportPackageInfoError.NONE;

            #region Template
            // A workflow is exported together with its template and the template's Pflichtfelder,
            // so an empty template id ends the export with TEMPLATE_EMPTY.
            if (string.IsNullOrWhiteSpace(packageRequest.PoolItem.TEMPLATE_ID))
            {
                workflowPackageInfo.Error.ErrorMessage = "TemplateId darf nicht leer sein.";
                workflowPackageInfo.Error.PackageInfoError = ExportPackageInfoError.TEMPLATE_EMPTY;
                return workflowPackageInfo;
            }
            #endregion
            string workflowDir              = _serverConfig.WorkflowDir;
            // As in the template export, only the file name of XAML is used, so the file is looked
            // up in the workflow directory.
            string wfFullName               = Path.Combine(workflowDir, Path.GetFileName(packageRequest.PoolItem.XAML));

            Console.Write("{0, -30}", "Get Workflow \"GruppenAblage\" ");
            // The console line reports NO_GROUPS when the workflow references no groups; the
            // export still continues.
            string[] groups                 = ExportWorkflow.GetWorkflowGroups(wfFullName);
            if( groups.Length > 0 ) { Console.WriteLine("{0, 5}", "OK"); }
            else                    { Console.WriteLine("{0, 5}", "NO_GROUPS"); }

            // A null template ends the export with TEMPLATE_DATA before any file is written.
            WorkflowDataTemplate _template  = WFD_GetDataTemplate(packageRequest.PoolItem.TEMPLATE_ID);


            if (_template == null)
            {
                workflowPackageInfo.Error.PackageInfoError = ExportPackageInfoError.TEMPLATE_DATA;
                return workflowPackageInfo;
            }

            TemplateContainer templateContainer = new TemplateContainer();
            templateContainer.DataTemplate      = _template;

            WorkflowContainer container         = new WorkflowContainer();
            
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                container.Groups = ExportWorkflow.GetGroupContainer(groups, con);
            }

            FileStream fs                       = null;
            string filename                     = string.Format("WorkflowExport_{0}.uddwf", DateTime.Now.ToString("ddMMyyyy_hhmmss"));
            string sExportZip                   = Path.Combine(Path.GetTempPath(), filename);
            // Info entries are gathered for this one pool item and stay in the reply whether or
            // not the package is built.
            workflowPackageInfo.WorkflowInfo    = ExportWorkflow.GetWorkflowInfos(workflowDir, new WFPoolItemInfo[] { packageRequest.PoolItem });

            var ret1 = workflowPackageInfo.WorkflowInfo.Cast<CWorkflowInfo>()
                .Where(c => c.EntryTyp == EntryType.Error).FirstOrDefault();

            // If an Error entry exists and errors are not ignored, the reply goes back with
            // PackageInfoError still NONE, an empty stream and no file name, and the client finds
            // the cause in WorkflowInfo. No delete handler is registered on this path because no
            // zip has been written.
            if (ret1 != null && !packageRequest.bIgnoreErrors)
            {
                return workflowPackageInfo;
            }

            container.PoolItemInfo              = packageRequest.PoolItem;

            // The package holds the template plus this single workflow.
            templateContainer.Workflows         = new WorkflowContainer[] { container };
            string tempDir                      = Path.GetTempPath();
            // Working folder for ExportWorkflow, unique per call through a new GUID.
            string sDir                         = Path.Combine(tempDir, Guid.NewGuid().ToString("N"));

            if(workflowPackageInfo.Error.PackageInfoError == ExportPackageInfoError.NONE)
            {
                ExportWorkflow exportWF         = new ExportWorkflow(sDir, workflowDir);

                using (OdbcConnection con       = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();

                    WFPflichtfeldInfos pflichtfelder    = CWF_Pflichtfelder.GetByTemplate_ID(templateContainer.DataTemplate.Guid, con);

                    if (pflichtfelder.Error == null)
                    {
                        templateContainer.PflichtFelder = pflichtfelder.Felder;
                    }
                }

                // BuildPackage's PacketInfo replaces the reply's error object; unlike the template
                // export, no size limit is checked before the stream is opened.
                workflowPackageInfo.Error           = exportWF.BuildPackage(templateContainer, sExportZip);

                if (workflowPackageInfo.Error.PackageInfoError == ExportPackageInfoError.NONE)
                {
                    fs                              = new FileStream(sExportZip, FileMode.Open, FileAccess.Read);
                    workflowPackageInfo.FileName    = Path.GetFileName(sExportZip);
                    workflowPackageInfo.FileByteStream = fs;
                }
            }

            // Same deferred cleanup as in the template export: the zip is removed once the
            // operation has completed and its reply has been sent.
            OperationContext.Current.OperationCompleted += delegate (object sender, EventArgs args)
            {
                if (File.Exists(sExportZip))
                {
                    try
                    {
                        File.Delete(sExportZip);
                    }
                    catch(Exception)
                    {
                        //do not know why, couldnt delete the zip for some reason
                    }
                }
            };

            return workflowPackageInfo;
        }

        /// <summary>
        /// Reports whether a file named sWorkflowName exists in the configured workflow directory;
        /// the name is combined as given, with no extension added.
        /// </summary>
        public bool WFD_WorkflowsExists(string sWorkflowName)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tWorkflowDir : " + _serverConfig.WorkflowDir,
                "\n\tWorkflowName : "+ sWorkflowName
            });

            bool result = false;

            if(File.Exists(Path.Combine(_serverConfig.WorkflowDir, sWorkflowName) ) == true)
            {
                result = true;
            }

            return result;
        }

        #endregion

        #region ESCALATIONS

        /// <summary>
        /// Loads every escalation action through EscalationActionCollection on a connection opened
        /// for this call and returns them as an array.
        /// </summary>
        public EscalationAction[] WFD_Escalations_Get()
        {
            PrintInfo(new StackTrace());

            OdbcConnection con                          = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();

            ObservableCollection<EscalationAction> act  = EscalationActionCollection.Load(con);

            con.Close();

            List<EscalationAction> result               = new List<EscalationAction>();

            return act.ToArray();
        }

        /// <summary>
        /// Loads the escalation with the given id and type from the database, deletes it on the
        /// same connection and returns the delete result, whose Result flag is also written to the
        /// console.
        /// </summary>
        public BoolResult WFD_Escalation_Delete(string sEscalationId, EscalationTypes type)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tEscalationId : " + sEscalationId,
                "\n\tType : "         + type.ToString()
            });
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();

            Console.Write("{0, -30}", "Create Escalation from DB ");
            EscalationAction action = EscalationAction.CreateFromDB(sEscalationId, type, con);
            Console.WriteLine("{0, 5}", "OK");
            Console.Write("{0, -30}", "Delete Escalation");
            BoolResult result       = action.Delete(con);
            Console.WriteLine("{0, 5}", result.Result);          

           
            con.Close();

            return result;
        }

        /// <summary>
        /// Creates a fetch-back escalation from the description and data; it passes true where
        /// WFD_EscalationFetchBack_CreateEx passes bIncludePostBackWF, so it matches calling that
        /// method with true. A null action is logged as Failed and passed back to the caller.
        /// </summary>
        public FetchBackEscalationAction WFD_EscalationFetchBack_Create(string sBeschreibung, FetchBackEscalationData data)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tBeschreibung : " + sBeschreibung,
                "\n\tReceiver : "     + data.Receiver,
                "\n\tReceiverTyp : "  + data.ReceiveTyp,
            });
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();                      

            Console.Write("{0, -30}", "Create FetchBackEscalation");
            FetchBackEscalationAction action = FetchBackEscalationAction.Create(sBeschreibung, true, false, data, con);
            if (action != null) { Console.WriteLine("{0, 5}", "OK");     }
            else                { Console.WriteLine("{0, 5}", "Failed"); }
            con.Close();

            return action;

        }

        /// <summary>
        /// Same as WFD_EscalationFetchBack_Create, but the caller chooses whether post-back
        /// workflows are included; the third flag stays false in both.
        /// </summary>
        public FetchBackEscalationAction WFD_EscalationFetchBack_CreateEx(string sBeschreibung, bool bIncludePostBackWF, FetchBackEscalationData data)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tBeschreibung : " + sBeschreibung,
                "\n\tReceiver : "     + data.Receiver,
                "\n\tReceiverTyp : "  + data.ReceiveTyp,
            });
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();                      

            Console.Write("{0, -30}", "Create FetchBackEscalation");
            FetchBackEscalationAction action = FetchBackEscalationAction.Create(sBeschreibung, bIncludePostBackWF, false, data, con);
            if (action != null) { Console.WriteLine("{0, 5}", "OK");     }
            else                { Console.WriteLine("{0, 5}", "Failed"); }
            con.Close();

            return action;

        }

        /// <summary>
        /// Loads the escalation by id, replaces its Data and Description and saves it on the same
        /// connection. Returns null if no escalation with that id exists; otherwise the action is
        /// returned even when Save reports failure, so the returned object does not show whether
        /// the save succeeded.
        /// </summary>
        public FetchBackEscalationAction WFD_EscalationFetchBack_Update(string sEscalationId, string sBeschreibung, FetchBackEscalationData data)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tEscalationId : "  + sEscalationId,
                "\n\tBeschreibung : "    + sBeschreibung
            });
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();

            Console.Write("{0, -30}", "EscalationAction GetById");
            EscalationAction escalationAction               = EscalationActionCollection.GetById(sEscalationId, con);
            FetchBackEscalationAction fetchBackEscalation   = null;

            if (escalationAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");
                fetchBackEscalation         = escalationAction as FetchBackEscalationAction;

                Console.Write("{0, -30}", "Update EscalationAction");

                fetchBackEscalation.Data    = data;
                fetchBackEscalation.Description = sBeschreibung;

                if (fetchBackEscalation.Save(con).Result)   { Console.WriteLine("{0, 5}", "OK"); }
                else                                        { Console.WriteLine("{0, 5}", "Failed"); }
            }
            else                                            { Console.WriteLine("{0, 5}", "Failed"); }

            con.Close();

            return fetchBackEscalation;
        }

        /// <summary>
        /// Like WFD_EscalationFetchBack_Update, but also sets IncludePostBackWorkflows before
        /// saving, so all three values are written by one Save.
        /// </summary>
        public FetchBackEscalationAction WFD_EscalationFetchBack_UpdateEx(string sEscalationId, bool bIncludePostBackWF, string sBeschreibung, FetchBackEscalationData data)
        {
            PrintInfo(new StackTrace(), new[]
            {
                "\n\tEscalationId : "  + sEscalationId,
                "\n\tBeschreibung : "    + sBeschreibung
            });
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();

            Console.Write("{0, -30}", "EscalationAction GetById");
            EscalationAction escalationAction               = EscalationActionCollection.GetById(sEscalationId, con);
            FetchBackEscalationAction fetchBackEscalation   = null;

            if (escalationAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");
                fetchBackEscalation         = escalationAction as FetchBackEscalationAction;

                Console.Write("{0, -30}", "Update EscalationAction");

                fetchBackEscalation.Data    = data;
                fetchBackEscalation.Description = sBeschreibung;
                fetchBackEscalation.IncludePostBackWorkflows = bIncludePostBackWF;

                if (fetchBackEscalation.Save(con).Result)   { Console.WriteLine("{0, 5}", "OK"); }
                else                                        { Console.WriteLine("{0, 5}", "Failed"); }
            }
            else                                            { Console.WriteLine("{0, 5}", "Failed"); }

            con.Close();

            return fetchBackEscalation;
        }

        #endregion
    }

}
