/*
 * Keeps an in-memory list of workflow templates read from the WFTEMPLATE table joined with WFPOOL,
 * and mirrors add, rename and delete operations into that list. Loading and updating each have an
 * overload that opens its own ODBC connection from the system context and one that works on a
 * connection the caller has already opened. The self-opening overload reports failure when opening
 * throws, and closes the connection afterwards. Add, Delete and UpdateTemplate use the context
 * given to the constructor, while LoadFromDB takes a context per call. Rows whose SYS_ID is
 * already in the list are skipped, so repeated loads only append templates not yet held.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using common_cs;
using UAManagement.Server;
using Dralalio.Context;
using Dralalio.Core;

namespace Types
{
    /// <summary>   Jede einzelne Vorlage. Der Name entspricht dem template file name </summary>
    [DataContract()]
    public class CWFDataTemplateCollection
    {
        /// <summary>
        /// Outcome codes of UpdateTemplate; TEMPLATE_ALREADY_EXISTS comes from a check against the
        /// in-memory list, not the database.
        /// </summary>
        public enum Result
        {
            TEMPLATE_ALREADY_EXISTS,

            DB_CONNECTION_ERROR,
            DB_UPDATE_ERROR,
            OK
        }
        private CSystemContext _sysContext;
        private List<CWFDataTemplate> _lstDataIdx;
        private DBWCFJobServerData serverConfig;
        /// <summary>
        /// Set for each new row during loading, so after LoadFromDB it reflects only the last new
        /// row read, including a Rechnungspruefung row that is skipped afterwards.
        /// </summary>
        private bool _bIsUsedByWorkflow;

        /// <summary>   Gets the templates. </summary>
        /// <value> The templates. </value>
        public List<CWFDataTemplate> Templates
        {
            get { return _lstDataIdx; }
        }

        /// <summary>
        /// Consrtructor CWFDataTemplateCollection
        /// </summary>
        /// <param name="systemContext"></param>
        public CWFDataTemplateCollection(CSystemContext systemContext)
        {
            _sysContext = systemContext;
            _lstDataIdx = new List<CWFDataTemplate>();
            // WorkflowDir from this configuration is the base folder under which Add creates the
            // Templates directory.
            serverConfig = new DBWCFJobServerData(WCFServerType.WCFJobServer);
            Console.WriteLine("Workflow Directory : {0}", serverConfig.WorkflowDir);
        }

        public bool LoadFromDB(CSystemContext systemContext)
        {
            OdbcConnection connection = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD);
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                // Open errors are swallowed; the caller only sees false and the list stays
                // unchanged.
                return false;
            }

            LoadFromDB(systemContext, connection);
            if (connection.State == ConnectionState.Open)
                connection.Close();
            return true;
        }

        public bool LoadFromDB(CSystemContext systemContext, OdbcConnection con)
        {
            OdbcCommand dbCommand = new OdbcCommand("", con)
            {
                CommandText =
                    @"SELECT * FROM WFTEMPLATE
                                LEFT JOIN WFPOOL
                                On WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID order by WFTEMPLATE.NAME"
            };

            // The LEFT JOIN returns one row per WFPOOL entry that references a template, or one
            // row with a null TEMPLATE_ID if none does. A template used by two pool entries
            // therefore arrives twice, and the SYS_ID check below keeps only the first.
            OdbcDataReader dbReader = dbCommand.ExecuteReader();
            while (dbReader.Read())
            {
                string sSYS_ID = dbReader["SYS_ID"].ToString();

                if (_lstDataIdx.Find(a => a.Guid == sSYS_ID) == null)
                {
                    string sName = dbReader["NAME"].ToString();
                    string sDescription = dbReader["DESCRIPTION"].ToString();
                    string sXAML = dbReader["XAML"].ToString();
                    // A null TEMPLATE_ID means the LEFT JOIN found no WFPOOL row for this
                    // template.
                    if (dbReader["TEMPLATE_ID"] == DBNull.Value)
                        _bIsUsedByWorkflow = false;
                    else
                        _bIsUsedByWorkflow = true;
                    // Das Template Rechnungspruefung darf hier spaeter nicht mehr aufgelistet werden weil es mit einem neuen überschrieben wird
                    // !!! Unschön Hardcode !!!

                    if (Path.GetFileName(sXAML).Equals("Rechnungspruefung.template"))
                        continue;
                    
                    CWFDataTemplate template = new CWFDataTemplate(systemContext, sSYS_ID, sName, sDescription, sXAML, _bIsUsedByWorkflow);
                    _lstDataIdx.Add(template);
                }
            }
            if (!dbReader.IsClosed)
                dbReader.Close();
            return true;
        }

        public bool IsUsedByWorkflow
        {
            get { return _bIsUsedByWorkflow; }
        }

        public CWFDataTemplate.Result Delete(CWFDataTemplate template)
        {
            // The item is removed from the list and its file deleted whatever the database result
            // is; that result is still returned to the caller.
            CWFDataTemplate.Result result = template.Delete(_sysContext);
            _lstDataIdx.Remove(template);

            try
            {
                File.Delete(template.XAML);
            }
            catch(Exception) { }
            return result;
        }

        public CWFDataTemplate Add(string sTemplateName, string sTemplateDescription)
        {
            // With WorkflowDir "D:\WF" this yields "D:\WF\Templates\"; the template itself only
            // receives the bare name plus ".template", e.g. "Invoice.template".
            string sDir = serverConfig.WorkflowDir + @"\Templates\";
            if (!Directory.Exists(sDir))
            {
                Directory.CreateDirectory(sDir);
            }

            CWFDataTemplate template = CWFDataTemplate.AddNew(_sysContext, sTemplateName, sTemplateDescription, sTemplateName + ".template");
            if (template != null)
            {
                _lstDataIdx.Add(template);
                return template;
            }
            // When AddNew returns null, the list is left unchanged.
            return null;
        }

        public bool TemplateExists(string sName)
        {
            // Exact, case-sensitive comparison, unlike the case-insensitive name check in
            // UpdateTemplate.
            if (_lstDataIdx.Find(a => a.Name == sName) != null)
                return true;
            return false;
        }

        public Result UpdateTemplate(string guid,
                                     string sTemplateName,
                                     string sTemplateDescription)
        {
            OdbcConnection connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                return Result.DB_CONNECTION_ERROR;
            }

            Result res = UpdateTemplate(guid,
                         sTemplateName,
                         sTemplateDescription,
                         connection);

            if (connection.State == ConnectionState.Open)
                connection.Close();
            return res;
        }
        public Result UpdateTemplate(string guid,
                                     string sTemplateName,
                                     string sTemplateDescription,
                                     OdbcConnection con)
        {
            // The template's own guid is excluded so it can keep its name or change only its case.
            // Other templates are compared after ToUpper, so renaming to "INVOICE" fails if
            // another template is named "Invoice".
            if (_lstDataIdx.Where(c => c.Guid != guid).Where(c => c.Name.ToUpper() == sTemplateName.ToUpper()).Count() > 0)
            {
                // Already exists
                return Result.TEMPLATE_ALREADY_EXISTS;
            }

            OdbcCommand dbCommand = new OdbcCommand("", con)
            {
                CommandText = @"UPDATE WFTEMPLATE SET NAME = ?, DESCRIPTION = ? WHERE SYS_ID = ?"
            };
            // ODBC binds "?" placeholders by position and ignores the parameter names, so the
            // order name, description, guid must match the SQL.
            dbCommand.Parameters.AddWithValue("", sTemplateName);
            dbCommand.Parameters.AddWithValue("", sTemplateDescription);
            dbCommand.Parameters.AddWithValue("", guid);
            try
            {
                dbCommand.ExecuteNonQuery();
                // The in-memory item changes only after the UPDATE succeeds. If the guid is not in
                // the list, or no row matched, the result is still OK.
                CWFDataTemplate template = _lstDataIdx.Find(t => t.Guid == guid);
                if (template != null)
                {
                    template.Name = sTemplateName;
                    template.Description = sTemplateDescription;
                }
            }
            catch (Exception)
            {
                // Any execution error maps to DB_UPDATE_ERROR, and the cached template keeps its
                // old name and description.
                return Result.DB_UPDATE_ERROR;
            }
            return Result.OK;
        }
    }
}
