/*
 * Implements the data-template part of the approval WCF service: templates, their data fields, and
 * the global field list. Most public methods open an ODBC connection from the shared system
 * context's connection string and load templates or fields through the collection classes. They
 * change the data and copy it into WorkflowDataTemplate or WorkflowDataField objects for the
 * caller. A template's XAML file lives in the Templates folder under the configured workflow
 * directory, so adding, deleting or rebuilding a template touches both the database and that
 * folder. One service instance serves concurrent calls, and every public method reads the shared
 * _sysContext, which must hold a loaded context. Progress goes to the console as a fixed-width
 * label column followed by a status column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Runtime.ExceptionServices;

using Ionic.Zip;

using UAManagement;
using UAManagement.Logging;
using UAManagement.WorkflowManagment;
using common_cs;
using Dralalio.Context;

using System.ServiceModel.Configuration;

using WELTADOR.ServiceBase;
using UAManagement.Archiv;

using Types;

namespace ApproveService
{
    using System.Collections.Concurrent;
    using System.Data.Odbc;
    using System.Data.SqlClient;

    using UAManagement.SystemMonitor;


    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        private const string EventLogSource = "TORDALIO WorkflowServer";



        /// <summary>
        /// Server settings; its WorkflowDir is the root under which the Templates folder holding
        /// template XAML files is placed.
        /// </summary>
        private DBWCFJobServerData _serverConfig;

        private System.Data.Linq.DataContext dataContext;
        /// <summary>
        /// Shared system context: it supplies the ODBC connection string (Data.DBContext.ConnStrUD)
        /// and the custom mask config used for field aliases, and it is handed to every template
        /// and field collection.
        /// </summary>
        private CSystemContext _sysContext;
        private DBLicKey _licKey;


        private System.Timers.Timer _timer;






        #region NEW TEMPLATE CONFIG METHODS

        /// <summary>
        /// Replaces a template's Pflichtfelder entries in two steps on one connection: the rows for
        /// sTemplateId are deleted, then pflichtFelder is written. The returned BoolResult is the
        /// one from Create, so it reports the outcome of the write step.
        /// </summary>
        public BoolResult WFD_UpdateDataTemplatePflichtFelder(string sTemplateId, WFPflichtfeldInfos.WFPflichtFeldInfo[] pflichtFelder)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateId : " + sTemplateId);

            BoolResult delResult = new BoolResult(true);

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                // Clearing first means the template ends up with exactly the entries in
                // pflichtFelder rather than a merge with older rows.
                delResult = CWF_Pflichtfelder.Delete(sTemplateId, con);

                delResult = CWF_Pflichtfelder.Create(pflichtFelder, con);
            }

            return delResult;
        }



        /// <summary>
        /// Creates a template record through CWFDataTemplate.AddNew and returns a copy of its
        /// header values, without DataFields; returns null when AddNew returns null.
        /// </summary>
        public WorkflowDataTemplate WFD_AddDataTemplate(string sTemplateName, string sTemplateDescription)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateName : " + sTemplateName, "\n\tDescription : " + sTemplateDescription);

            // create template directory
            string templatePath = ((DBWCFJobServerData)_serverConfig).WorkflowDir + @"\Templates\";

            // Directory.CreateDirectory also creates missing parent folders and does nothing for
            // an existing folder, so this check only skips a redundant call.
            if (Directory.Exists(templatePath) == false)
            {
                Directory.CreateDirectory(templatePath);
            }
            
            // The fourth argument is the template name plus ".template", so "Invoice" gives
            // "Invoice.template".
            CWFDataTemplate resultTemplate = CWFDataTemplate.AddNew(_sysContext, sTemplateName, sTemplateDescription, sTemplateName + ".template");

            // validate template existance
            if (resultTemplate != null)
            {
                return new WorkflowDataTemplate
                {
                    Description = resultTemplate.Description,
                    FieldsLoaded = resultTemplate.FieldsLoaded,
                    Guid = resultTemplate.Guid,
                    IsUsedByWorkflow = resultTemplate.IsUsedByWorkflow,
                    Name = resultTemplate.Name,
                    XAML = resultTemplate.XAML
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reloads all templates, picks the one whose Guid equals sTemplateID, loads its fields on
        /// the same connection and has CTemplateBuilder regenerate its XAML. Returns true only when
        /// the template is found and UpdateTemplate succeeds; an unknown id gives false, and so
        /// does an exception while loading fields or building.
        /// </summary>
        public bool WFD_TemplateBuilderUpdateDataTemplate(string sTemplateID)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateGuid : " + sTemplateID);

            var result = false;

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            // The connection is opened before the try, so a failed Open or template load throws to
            // the caller; once the try is entered, finally closes it.
            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            ucon.Open();

            Console.Write("{0, -30}", "Load Templates");
            templates.LoadFromDB(_sysContext, ucon);
            Console.WriteLine("{0, 5}", "OK");

            // string.Equals is ordinal and case-sensitive, so the id must match the stored Guid
            // text exactly.
            var template = templates.Templates.Where(c => c.Guid.Equals(sTemplateID)).FirstOrDefault();

            try
            {
                if (template != null)
                {
                    Console.Write("{0, -30}", "Template LoadDataFields");

                    // load fields
                    template.LoadFieldsFromDB(ucon);
                    Console.WriteLine("{0, 5}", "OK");

                    CTemplateBuilder builder = new CTemplateBuilder();

                    Console.Write("{0, -30}", "Update DataTemplate XAML");
                    result = builder.UpdateTemplate(template);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                ucon.Close();
            }

            // Writes the boolean outcome as the status column after the "Update DataTemplate XAML"
            // label, or on its own when the template was not found.
            Console.WriteLine("{0, 5}", result);

            return result;
        }

        public BoolResult WFD_DataTemplateExists(string sName)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateName : " + sName);

            // The name check is done entirely by CWFDataTemplate.TemplateExists against the shared
            // context.
            return CWFDataTemplate.TemplateExists(_sysContext, sName);
        }

        /// <summary>
        /// Loads every template with its fields and converts each into a WorkflowDataTemplate that
        /// carries its own DataFields array.
        /// </summary>
        public WorkflowDataTemplate[] WFD_GetDataTemplates()
        {
            this.PrintInfo(new StackTrace());

            CWFDataTemplateCollection template = new CWFDataTemplateCollection(_sysContext);
            Console.Write("{0, -30}", "Load DataTemplates");
            template.LoadFromDB(_sysContext);
            Console.Write("{0, 5}", "OK");

            List<WorkflowDataTemplate> result = new List<WorkflowDataTemplate>();
            // One list is reused for all templates. Clearing it per template is safe because
            // ToArray copies the current items into a new array. For example, template A with 3
            // fields gets a 3-element array before the list is cleared for template B.
            List<WorkflowDataField> fields = new List<WorkflowDataField>();

            foreach (CWFDataTemplate ts in template.Templates)
            {
                fields.Clear();

                foreach (CWFDataField f in ts.DataFields)
                {
                    // HasAppendedField is not copied in this list, unlike in WFD_GetDataTemplate,
                    // so callers of this method see its default value.
                    fields.Add(new WorkflowDataField
                    {
                        ArcField = f.ArcField,
                        FieldArt = f.FieldArt,
                        FieldLabel = f.FieldLabel,
                        FieldTypesEnum = f.FieldTypesEnum,
                        Guid = f.Guid,
                        Name = f.Name,
                        TemplateGuid = f.TemplateGuid,
                        Typ = f.Typ.ToString()
                    });
                }

                result.Add(new WorkflowDataTemplate
                {
                    DataFields = fields.ToArray(),
                    Description = ts.Description,
                    FieldsLoaded = ts.FieldsLoaded,
                    Guid = ts.Guid,
                    IsUsedByWorkflow = ts.IsUsedByWorkflow,
                    Name = ts.Name,
                    XAML = ts.XAML
                });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Fetches one template by id and copies it and its fields, including HasAppendedField,
        /// into a WorkflowDataTemplate; returns null when no template has that id.
        /// </summary>
        public WorkflowDataTemplate WFD_GetDataTemplate(string sDataTemplateID)
        {
            this.PrintInfo(new StackTrace());

            Console.Write("{0, -30}", "Load DataTemplate");
            CWFDataTemplate template = CWFDataTemplate.GetTemplateFromId(_sysContext, sDataTemplateID);
            if (template != null)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            WorkflowDataTemplate result = null;
            List<WorkflowDataField> fields = new List<WorkflowDataField>();

            if (template != null)
            {
                fields.Clear();

                Console.Write("{0, -30}", "Fill Fields - FieldCount : " + template.DataFields.Count());
                foreach (CWFDataField f in template.DataFields)
                {
                    fields.Add(new WorkflowDataField
                    {
                        ArcField = f.ArcField,
                        FieldArt = f.FieldArt,
                        FieldLabel = f.FieldLabel,
                        FieldTypesEnum = f.FieldTypesEnum,
                        Guid = f.Guid,
                        Name = f.Name,
                        TemplateGuid = f.TemplateGuid,
                        Typ = f.Typ.ToString(),
                        HasAppendedField = f.HasAppendedField
                    });
                }

                Console.WriteLine("{0, 5}", "OK");

                result = new WorkflowDataTemplate
                {
                    DataFields = fields.ToArray(),
                    Description = template.Description,
                    FieldsLoaded = template.FieldsLoaded,
                    Guid = template.Guid,
                    IsUsedByWorkflow = template.IsUsedByWorkflow,
                    Name = template.Name,
                    XAML = template.XAML
                };
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            return result;
        }

        /// <summary>
        /// Copies every data field and every Pflichtfelder entry from the source template into the
        /// destination template on one connection, then rebuilds the destination's XAML and returns
        /// its current state. Returns null if either template is missing or a Pflichtfelder row
        /// cannot be created; inserts made before that point stay in the database.
        /// </summary>
        public WorkflowDataTemplate WFD_DataTemplate_Copy(string sDataTemplateSourceID, string sDataTemplateDestinationID)
        {
            this.PrintInfo(new StackTrace(), "Template-Src : " + sDataTemplateSourceID, " Template-Dest : " + sDataTemplateDestinationID);

            CWFDataTemplate template_dest = null;

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                Console.Write("{0, -30}", "Get Src-Template");
                CWFDataTemplate template_src = CWFDataTemplate.GetTemplateFromId(_sysContext, sDataTemplateSourceID, con);
                if (template_src != null)
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                    return null;
                }

                Console.Write("{0, -30}", "Get Dest-Template");
                template_dest = CWFDataTemplate.GetTemplateFromId(_sysContext, sDataTemplateDestinationID, con);
                if (template_dest != null)
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                    return null;
                }

                // Each source field goes through the destination's InsertField, and the loop
                // continues whatever result that call returns.
                foreach (CWFDataField field in template_src.DataFields)
                {
                    template_dest.InsertField(field, con);
                }

                var pflichtfelder_src = CWF_Pflichtfelder.GetByTemplate_ID(template_src.Guid, con);

                foreach (var pflicht in pflichtfelder_src.Felder)
                {
                    // Each copied entry gets a new 32-character id from Guid.ToString("N") (hex
                    // digits, no hyphens). It points at the destination template and keeps the
                    // source's DataField_ID and FeldName.
                    var result = CWF_Pflichtfelder.Create(Guid.NewGuid().ToString("N"), template_dest.Guid, pflicht.DataField_ID, pflicht.FeldName, con);

                    // The first failed Create ends the copy with null; entries written earlier are
                    // kept.
                    if (result.Error != null)
                    {
                        return null;
                    }
                }
            }

            // Runs after the using block has closed the copy connection. It opens its own
            // connection, reloads the destination's fields and regenerates its XAML; its boolean
            // result is not used here.
            WFD_TemplateBuilderUpdateDataTemplate(sDataTemplateDestinationID);

            // Reloads the destination by id so the returned object includes the newly inserted
            // fields.
            return WFD_GetDataTemplate(template_dest.Guid);
        }

        /// <summary>
        /// Loads all templates and lets the collection change the name and description of the one
        /// with this guid; the collection's Result says whether that worked.
        /// </summary>
        public CWFDataTemplateCollection.Result WFD_UpdateDataTemplate(string guid, string sTemplateName, string sTemplateDescription)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateID : " + guid, "\n\tName : " + sTemplateName, "\n\tDescription : " + sTemplateDescription);

            CWFDataTemplateCollection template = new CWFDataTemplateCollection(_sysContext);
            template.LoadFromDB(_sysContext);
            return template.UpdateTemplate(guid, sTemplateName, sTemplateDescription );
        }

        /// <summary>
        /// Deletes a template record and then its XAML file under WorkflowDir\Templates. An unknown
        /// id returns OK with nothing deleted. The file is removed whatever template.Delete
        /// returns, so the returned Result reflects only the database step.
        /// </summary>
        public CWFDataTemplate.Result WFD_DataTemplate_Delete(string sTemplateId)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateId : " + sTemplateId);

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            ucon.Open();

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            Console.Write("{0, -30}", "Load DataTemplates");
            // ucon is passed only to the delete call below; the template list is loaded through
            // the parameterless context overload.
            templates.LoadFromDB(_sysContext);
            Console.WriteLine("{0, 5}", "OK");

            CWFDataTemplate template = templates.Templates.Where(c => c.Guid.Equals(sTemplateId)).FirstOrDefault();

            Console.Write("{0, -30}", "Select Template");
            CWFDataTemplate.Result deleteResult = CWFDataTemplate.Result.OK;

            if (template != null)
            {
                deleteResult = template.Delete(ucon);

                // delete xml file
                string sTemplateFilePath = Path.Combine(((DBWCFJobServerData)_serverConfig).WorkflowDir, "Templates", template.XAML);

                if (File.Exists(sTemplateFilePath))
                {
                    try
                    {
                        System.IO.File.Delete(sTemplateFilePath);
                    }
                    catch (Exception ex)
                    {
                        // A failed file delete is written to the workflow server log and leaves
                        // deleteResult unchanged.
                        LogPool.Get(ProductName.WorkflowServer).WriteLogEntry(LogEntryType.Error, string.Format("Template konnte nicht gelöscht werden.\nDetails : {0}", ex.ToString()));
                    }
                }
            }

            Console.WriteLine("{0, 5}", deleteResult.ToString());

            ucon.Close();

            return deleteResult;
        }

        /// <summary>
        /// Reports whether a global field may be deleted. Result is false when at least one
        /// WFTEMPLATEFIELDS row references sFieldId, and true when none does.
        /// </summary>
        public BoolResult WFD_GlobalDataField_CanDelete(string sFieldId)
        {
            this.PrintInfo(new StackTrace(), "\n\tFieldId : " + sFieldId);

            BoolResult result = new BoolResult();

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            con.Open();

            OdbcCommand check = new OdbcCommand { CommandText = "SELECT FIELD_ID FROM WFTEMPLATEFIELDS WHERE FIELD_ID = ?", Connection = con };
            // ODBC binds ? markers by position, so the empty parameter name does not matter; only
            // the order of added parameters does.
            check.Parameters.AddWithValue("", sFieldId);

            OdbcDataReader reader = check.ExecuteReader();

            // A single row decides the answer, so Read is called once and any further matches are
            // left unread.
            if (reader.Read())
            {
                result.Result = false;
            }
            else
            {
                result.Result = true;
            }

            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }

            con.Close();

            return result;
        }

        /// <summary>
        /// Removes the given fields from a template, both in the database and in its XAML file,
        /// then saves the file. Only ids that belong to the template's loaded fields are acted on.
        /// Result is false only when the connection cannot be opened; otherwise it is true even if
        /// the template is missing or a removal or save fails, and those outcomes appear only on
        /// the console.
        /// </summary>
        public BoolResult WFD_TemplateBuilder_UpdateFields(string sTemplateId, string[] fieldIds)
        {
            BoolResult result = new BoolResult();

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // An open failure is returned through Result and Error instead of as an exception,
                // and nothing else is attempted.
                result.Result = false;
                result.Error = new CManageError("Fehler beim öffnen der Datenbankverbindung");
                return result;
            }

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            Console.Write("{0, -30}", "Load DataTemplates");
            templates.LoadFromDB(_sysContext);
            Console.WriteLine("{0, 5}", "OK");

            CWFDataTemplate template = templates.Templates.Where(c => c.Guid.Equals(sTemplateId)).FirstOrDefault();

            Console.Write("{0, -30}", "Select Template");

            if (template != null)
            {
                Console.WriteLine("{0, 5}", "OK");

                Console.Write("{0, -30}", "Load Fields");
                if (template.LoadFieldsFromDB(con))
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }

                CTemplateBuilder builder = new CTemplateBuilder();
                // LoadXAML reads the template file before any removal, and SaveXAML writes back to
                // the same path after all removals.
                builder.LoadXAML(Path.Combine(((DBWCFJobServerData)_serverConfig).WorkflowDir, "Templates", template.XAML));

                List<string> fieldNames = new List<string>();

                // Ids are turned into names because RemoveField and RemoveProperty both work by
                // field name. For example, ids [a, x] on a template with fields a and b remove
                // only a's name, since x matches no field.
                foreach (CWFDataField field in template.DataFields)
                {
                    var tempfields = fieldIds.Where(c => c.Equals(field.Guid));

                    // Where never returns null, so Count() > 0 decides. A duplicate id still adds
                    // the name once, because the outer loop runs once per template field.
                    if (tempfields != null && tempfields.Count() > 0)
                    {
                        fieldNames.Add(field.Name);
                    }
                }

                // Collecting names first keeps the removals out of the enumeration of
                // template.DataFields above.
                foreach (var field in fieldNames)
                {
                    // remove field from db (child table)
                    Console.Write("{0, -30}", string.Format("Template Remove Field {0} ", field));
                    CWFDataTemplate.Result tempres = template.RemoveField(field, con);
                    Console.WriteLine("{0, 5}", tempres.ToString());

                    // remove field from xaml template
                    Console.Write("{0, -30}", string.Format("XAML Remove Field {0} ", field));

                    if (builder.RemoveProperty(template, field))
                    {
                        Console.WriteLine("{0, 5}", "OK");
                    }
                    else
                    {
                        Console.WriteLine("{0, 5}", "Failed");
                    }
                }

                Console.Write("{0, -30}", string.Format("Save XAML-Template", template.XAML));
                if (builder.SaveXAML(Path.Combine(((DBWCFJobServerData)_serverConfig).WorkflowDir, "Templates", template.XAML)))
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }
            }

            // Reached whether or not the template was found; the state check closes only a
            // connection that is still open.
            if (con.State == System.Data.ConnectionState.Open)
            {
                con.Close();
            }

            result.Result = true;
            return result;
        }

        /// <summary>
        /// Looks up the template and both fields by id and asks the template to swap the two.
        /// Returns false when the template or either field is missing, or when an exception occurs
        /// while loading fields or swapping.
        /// </summary>
        public bool WFD_DataTemplate_SwapField(string sTemplateId, string field1_Id, string field2_Id)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateId : " + sTemplateId, "\n\tfield1_Id : " + field1_Id, "\n\tfield2_Id : " + field2_Id);

            bool bResult = false;

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            ucon.Open();

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            Console.Write("{0, -30}", "Load DataTemplates");
            templates.LoadFromDB(_sysContext);
            Console.WriteLine("{0, 5}", "OK");

            CWFDataTemplate template = templates.Templates.Where(c => c.Guid.Equals(sTemplateId)).FirstOrDefault();

            Console.Write("{0, -30}", "Select Template");

            if (template != null)
            {
                try
                {
                    Console.WriteLine("{0, 5}", "OK");

                    Console.Write("{0, -30}", "Load Template DataFields");
                    // The parameterless overload is used here; ucon is passed to no call in this
                    // method.
                    template.LoadFieldsFromDB();
                    Console.WriteLine("{0, 5}", "OK");

                    CWFDataField field1 = template.DataFields.Where(c => c.Guid.Equals(field1_Id)).FirstOrDefault();
                    CWFDataField field2 = template.DataFields.Where(c => c.Guid.Equals(field2_Id)).FirstOrDefault();

                    Console.Write("{0, -30}", "Swap Template DataFields");

                    if (field1 != null && field2 != null)
                    {
                        // Both ids must resolve within this template. For example, a field id that
                        // belongs to another template gives null, and the swap is skipped with
                        // false.
                        bResult = template.SwapField(field1, field2);
                    }
                    else
                    {
                        bResult = false;
                    }

                    Console.WriteLine("{0, 5}", bResult);
                }
                catch (Exception ex)
                {

                }
            }

            ucon.Close();

            return bResult;
        }


        /// <summary>
        /// Adds a global field to a template by id. The template list and the global field list are
        /// both loaded on ucon, and InsertField's Result is passed back to the caller.
        /// </summary>
        public CWFDataTemplate.Result WFD_DataTemplate_InsertField(string sTemplateID, string sFieldId)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateId : " + sTemplateID, "\n\tFeldId : " + sFieldId);

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            ucon.Open();

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            templates.LoadFromDB(_sysContext, ucon);

            var template = templates.Templates.FirstOrDefault(f => f.Guid.Equals(sTemplateID));

            CWFDataTemplate.Result result = CWFDataTemplate.Result.OK;

            if (template != null)
            {
                CWFDataFieldCollection fields = new CWFDataFieldCollection(_sysContext);
                fields.LoadFromDB(ucon);

                var field = fields.DataFields.FirstOrDefault(f => f.Guid.Equals(sFieldId));

                // Writes the field name, or an empty name when the id is unknown, before the
                // outcome column.
                Console.Write(string.Format("{0, -30}", string.Format("Insert FeldName : {0}", field != null ? field.Name : string.Empty)));

                if (field != null)
                {
                    result = template.InsertField(field, ucon);
                }
                else
                {
                    // An unknown field id gives KEY_NOT_EXISTS, while an unknown template id still
                    // returns OK with nothing inserted.
                    result = CWFDataTemplate.Result.KEY_NOT_EXISTS;
                }

                if (result == CWFDataTemplate.Result.OK)
                {
                    Console.WriteLine("{0, 5}", string.Format("OK"));
                }
                else
                {
                    Console.WriteLine("{0, 5}", string.Format("{0}", result.ToString()));
                }
            }

            ucon.Close();

            return result;
        }

        /// <summary>
        /// Returns the template's fields with their aliases from the custom mask config. Returns
        /// null when the template id is unknown or an exception occurs while building the list.
        /// </summary>
        public WorkflowDataField[] WFD_DataTemplate_GetDataFields(string sTemplateID)
        {
            this.PrintInfo(new StackTrace(), "\n\tTemplateId : " + sTemplateID);

            List<WorkflowDataField> result = new List<WorkflowDataField>();

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            ucon.Open();

            CWFDataTemplateCollection templates = new CWFDataTemplateCollection(_sysContext);
            Console.Write("{0, -30}", "Load DataTemplates");
            templates.LoadFromDB(_sysContext);
            Console.WriteLine("{0, 5}", "OK");

            CWFDataTemplate template = templates.Templates.Where(c => c.Guid.Equals(sTemplateID)).FirstOrDefault();

            Console.Write("{0, -30}", "Select Template");

            if (template != null)
            {
                try
                {
                    Console.WriteLine("{0, 5}", "OK");

                    Console.Write("{0, -30}", "Load Template DataFields");
                    template.LoadFieldsFromDB();
                    Console.WriteLine("{0, 5}", "OK");

                    // Only mask entries whose Label differs from their Name can supply an alias.
                    // With no config the array stays empty, and every Alias becomes "".
                    FieldInputMaskConfig tempConfig = _sysContext.Data.GetStaticCustomMaskConfig();
                    FieldElement[] configFields = new FieldElement[0];

                    if (tempConfig != null)
                    {
                        configFields = tempConfig.Fields.Where(c => !c.Name.Equals(c.Label)).ToArray();
                    }

                    foreach (CWFDataField field in template.DataFields)
                    {
                        // A field takes the Label of the first mask entry whose Name equals the
                        // field's ArcField, unless that label equals the field's own name. For
                        // example, ArcField "F1" with mask {Name "F1", Label "Amount"} and field
                        // name "Total" gives Alias "Amount", while field name "Amount" gives "".
                        var aliasString = configFields.Where(c => c.Name == field.ArcField && field.Name != c.Label).Select(c => c.Label).FirstOrDefault();

                        result.Add(new WorkflowDataField()
                        {
                            ArcField = field.ArcField,
                            FieldArt = field.FieldArt,
                            FieldLabel = field.FieldLabel,
                            FieldTypesEnum = field.FieldTypesEnum,
                            Guid = field.Guid,
                            Name = field.Name,
                            Alias = string.IsNullOrWhiteSpace(aliasString) ? "" : aliasString,
                            TemplateGuid = field.TemplateGuid,
                            Typ = field.Typ.ToString(),
                            HasPflichtFeld = field.HasPflichtFeld
                        });
                    }

                    // Returning inside the try still runs finally, so ucon is closed on this path
                    // as well.
                    return result.ToArray();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    ucon.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// gets all global data fields
        /// </summary>
        public WorkflowDataField[] WFD_GetGlobalDataFields()
        {
            this.PrintInfo(new StackTrace());

            CWFDataFieldCollection fieldCollection = new CWFDataFieldCollection(_sysContext);
            // Uses the parameterless load; this method opens no ODBC connection of its own.
            fieldCollection.LoadFromDB();

            List<WorkflowDataField> result = new List<WorkflowDataField>();

            FieldInputMaskConfig tempConfig = _sysContext.Data.GetStaticCustomMaskConfig();
            FieldElement[] configFields = new FieldElement[0];

            if (tempConfig != null)
            {
                configFields = tempConfig.Fields.Where(c => !c.Name.Equals(c.Label)).ToArray();
            }

            foreach (CWFDataField field in fieldCollection.DataFields)
            {
                // Same alias rule as for template fields: the first mask label whose Name matches
                // ArcField, skipped when it equals the field name. HasPflichtFeld is not set for
                // global fields.
                var aliasString = configFields.Where(c => c.Name == field.ArcField && field.Name != c.Label).Select(c => c.Label).FirstOrDefault();

                result.Add(new WorkflowDataField
                {
                    ArcField = field.ArcField,
                    FieldArt = field.FieldArt,
                    FieldLabel = field.FieldLabel,
                    FieldTypesEnum = field.FieldTypesEnum,
                    Guid = field.Guid,
                    Name = field.Name,
                    Alias = string.IsNullOrWhiteSpace(aliasString) ? "" : aliasString,
                    TemplateGuid = field.TemplateGuid,
                    Typ = field.Typ.ToString()
                });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Loads the global field collection on ucon and removes the field with key sKey through
        /// it; the collection's Result is returned unchanged.
        /// </summary>
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Delete(string sKey)
        {
            this.PrintInfo(new StackTrace(), "\n\tKey : " + sKey);

            CWFDataFieldCollection fields = new CWFDataFieldCollection(_sysContext);

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            ucon.Open();

            Console.Write("{0, -30}", "CWFDataFieldCollection.LoadFromDB");
            fields.LoadFromDB(ucon);
            Console.WriteLine("{0, 5}", "OK");

            Console.Write("{0, -30}", "CWFDataFieldCollection.RemoveField.....");
            CWFDataFieldCollection.Result result = fields.RemoveField(sKey, ucon);
            if (result == CWFDataFieldCollection.Result.OK)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", result.ToString());
            }

            ucon.Close();

            return result;
        }

        /// <summary>
        /// Builds a CWFDataField from the arguments and inserts it into the global collection
        /// loaded on ucon; the collection's Result is returned.
        /// </summary>
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Insert(string sName, string typ, string sArcField, CWFDataField.FieldTypes fieldtype, string sLabel, string sTemplateId)
        {
            this.PrintInfo(new StackTrace());

            CWFDataFieldCollection fields = new CWFDataFieldCollection(_sysContext);

            OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            ucon.Open();

            Console.Write("{0, -30}", "CWFDataFieldCollection.LoadFromDB");
            fields.LoadFromDB(ucon);
            Console.WriteLine("{0, 5}", "OK");

            Console.Write("{0, -30}", "CWFDataFieldCollection.InsertField");
            // typ must be a full type name. An unsupported name such as "System.Boolean" gives a
            // null Type, which is passed to the CWFDataField constructor as is.
            Type tempType = GetTypeFromString(typ);
            CWFDataField newField = new CWFDataField(sName, tempType, sArcField, fieldtype, sLabel, sTemplateId, ucon);
            CWFDataFieldCollection.Result result = fields.InsertField(newField, ucon);
            if (result == CWFDataFieldCollection.Result.OK)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", result.ToString());
            }

            ucon.Close();

            return result;
        }

        /// <summary>
        /// Maps six full type names to their Type objects. The string switch matches exactly and
        /// case-sensitively, so "system.string", any other name, or null returns null.
        /// </summary>
        private Type GetTypeFromString(string sTyp)
        {
            Type result = null;

            switch (sTyp)
            {
                case "System.String":
                    result = typeof(string);
                    break;
                case "System.Int32":
                    result = typeof(Int32);
                    break;
                case "System.DateTime":
                    result = typeof(DateTime);
                    break;
                case "System.Single":
                    result = typeof(Single);
                    break;
                case "Types.SplitField":
                    result = typeof(SplitField);
                    break;
                case "Types.CustomSplitField":
                    result = typeof(Types.CustomSplitField);
                    break;
            }

            return result;
        }

        #endregion
    }
}
