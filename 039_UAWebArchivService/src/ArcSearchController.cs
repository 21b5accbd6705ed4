/*
 * Exposes archive search over HTTP to callers in the "members" role. Each request reads machine
 * settings and opens its own ODBC connection, so no state is shared between requests. Search
 * requests pass the whole query string to common_cs.ArcSearch and turn the resulting DataTable
 * into dynamic row objects plus per-column count aggregations. Grid column profiles come from mask
 * field definitions and a probe search. A CSV export is queued as a job on the job server and
 * registered as downloadable content. Search masks are stored per owner in SYS_SUCHMASKE and
 * SYS_ANZEIGEMASKE, and members of the "ADMINISTRATOREN" group may manage public masks whose owner
 * is "**".
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;

using System.Web;
using System.Web.Http;
using System.Net.Http;

using Dralalio;
using Dralalio.Context;
using Dralalio.UACommon.SystemActivity;
using Dralalio.UACommonUD;

using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Capture;
using UAManagement.DownloadableContent;
using UAManagement.Server;

using UAMaskSearch;
using UAWebCommon.Helpers;
using UAWebCommon.Models;

namespace UAWebArchivService
{
    /// <summary>
    /// Every route below is relative to api/arc/ArcSearch, and every action requires the "members"
    /// role.
    /// </summary>
    [RoutePrefix("api/arc/ArcSearch")]
    [Authorize(Roles = "members")]
    public class ArcSearchController : ApiController
    {
        /// <summary>
        /// Runs one archive search and returns the rows, the total count and the requested
        /// aggregations. The same query collection drives both the search itself and the
        /// "summaries(column)=operators" entries that select the aggregations.
        /// </summary>
        private object GetArchivDocData(NameValueCollection queryCollection)
        {
            bool isDbVirtualFieldRightEnabled = false;
            bool isViewSearchLastYearLimit = false;
            bool isSearchLikeHint = false;

            // This connection is used only to read the three system flags, and it is closed before
            // the search runs. The search is given its connection string from the
            // "ODBC_CONNECTION" machine setting instead.
            using (OdbcConnection _context = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                _context.Open();

                isDbVirtualFieldRightEnabled = Dralalio.Context.CSystemContextData.GetSystemBooleanProperty("FR", _context, false);
                isViewSearchLastYearLimit = Dralalio.Context.CSystemContextData.GetSystemBooleanProperty("UA_VIEW_LAST_YEAR_LIMIT", _context, false);
                isSearchLikeHint = Dralalio.Context.CSystemContextData.GetSystemBooleanProperty("UV_SEARCH_LIKE_HINT", _context, false);
            }

            // StrKuerzel is set to the signed-in user's name, so the search runs under the
            // caller's identity. ShowFibuDeleted is fixed to false for web searches.
            common_cs.STT_GLB_SETTINGS sttGlbSettings = new common_cs.STT_GLB_SETTINGS()
            {
                ConnStrUD = MachineSettings.GetValue<string>("ODBC_CONNECTION"),
                DbType = MachineSettings.GetValue<DBType>("DB_TYPE"),
                FieldRightEnabled = isDbVirtualFieldRightEnabled,
                UA_VIEW_LAST_YEAR_LIMIT = isViewSearchLastYearLimit,
                UV_SEARCH_LIKE_HINT = isSearchLikeHint,
                StrKuerzel = base.User.Identity.Name,
                ShowFibuDeleted = false
            };

            // ExecuteSearch receives every query key, so any paging, filter or sort keys travel in
            // the same collection as the summaries keys.
            var arcsearchCls = common_cs.ArcSearch.ExecuteSearch(queryCollection, sttGlbSettings);
            dynamic retAgrVal = null;
            // The ExpandoObject is used through its IDictionary view so that column names known
            // only at runtime become property names of the aggregations object.
            retAgrVal = new ExpandoObject();
            var d = retAgrVal as IDictionary<string, object>;

            foreach (string aggrField in queryCollection.AllKeys)
            {
                string aggrColumnName = "";
                if (aggrField.Contains("summaries("))
                {
                    // The slice removes the 10-character prefix "summaries(" and the closing ")".
                    // For example, "summaries(BETRAG)" has length 17, so Substring(10, 6) yields
                    // "BETRAG".
                    aggrColumnName = aggrField.Substring(10, aggrField.Length - 11);
                    // A column that is empty in the result gets no entry at all in the
                    // aggregations object.
                    if (!arcsearchCls.ResultDataTable.IsColumnEmpty(aggrColumnName))
                    {
                        // The value is a comma-separated list of operators. Only "count" is acted
                        // on below, so a list such as "sum" alone adds an empty object for that
                        // column.
                        string[] aggrOperators = queryCollection[aggrField].Split(',');
                        dynamic retAgrColVal = new ExpandoObject();
                        var dAgrCol = retAgrColVal as IDictionary<string, object>;

                        foreach (string s in aggrOperators)
                        {
                            if (s == "count")
                            {
                                // The summary key follows the pattern AGR_{operator}_{column}, for
                                // example AGR_count_BETRAG, and must match the key that the search
                                // wrote into SummeriesResult.
                                string aggrFldName = string.Format("AGR_{0}_{1}", s, aggrColumnName);
                                // When there are no rows, 0 is reported directly and
                                // SummeriesResult is not read.
                                if (arcsearchCls.ResultDataTable.TotalRowsCount > 0)
                                {
                                    dAgrCol.Add(s, arcsearchCls.ResultDataTable.SummeriesResult[aggrFldName]);
                                }
                                else
                                {
                                    dAgrCol.Add(s, 0);
                                }
                            }
                        }

                        d.Add(aggrColumnName, retAgrColVal);
                    }
                }
            }

            List<object> expObjList = new List<object>();

            // Builds one dynamic object per result row, keyed by each column's internal name.
            for(int i = 0; i < arcsearchCls.ResultDataTable.Rows.Count; i++)
            {
                dynamic exObj = new ExpandoObject();
                var d2 = exObj as IDictionary<string, object>;

                System.Data.DataRow row = arcsearchCls.ResultDataTable.Rows[i];

                // Cells are read by position, so the n-th entry of ResultColumns must correspond
                // to the n-th column of ResultDataTable.
                for (int index = 0; index < arcsearchCls.ResultColumns.Length; index++)
                {
                    // Columns that are empty in the whole result yield "" for every row instead of
                    // their cell value.
                    object value = "";
                    string internalFieldName = arcsearchCls.ResultColumns[index]._internName;
                    if (!arcsearchCls.ResultDataTable.IsColumnEmpty(internalFieldName))
                    {
                        value = row[index];
                    }

                    // Null, DBNull and empty strings all become "", so clients never receive null
                    // cell values.
                    if (value == null || value == DBNull.Value || (value is string && string.IsNullOrEmpty(value.ToString())))
                    {
                        value = "";
                    }
                    else if (value is DateTime)
                    {
                        // Dates become day.month.year with two-digit day and month and a
                        // four-digit year, and the time part is dropped.
                        value = ((DateTime)value).ToString("dd.MM.yyyy");
                    }

                    // Internal names must be unique within ResultColumns, because Add on the
                    // dictionary throws on a repeated key.
                    d2.Add(internalFieldName, value);
                }

                expObjList.Add(exObj);
            }

            // recordsFiltered and recordsTotal both carry TotalRowsCount, while data holds only
            // the rows present in ResultDataTable.
            return new
            {
                recordsFiltered = arcsearchCls.ResultDataTable.TotalRowsCount,
                recordsTotal = arcsearchCls.ResultDataTable.TotalRowsCount,
                data = expObjList.ToArray(),
                aggregations = retAgrVal
            };
        }

        [HttpGet]
        [Route("GetData")]
        public Object GetData()
        {
            // Copies the query-string pairs into a NameValueCollection. Add on a
            // NameValueCollection joins the values of a repeated key with commas, which is the
            // format that the operator Split(',') in GetArchivDocData reads.
            IEnumerable<KeyValuePair<string, string>> nameValCollection = base.Request.GetQueryNameValuePairs();
            NameValueCollection queryCol = new NameValueCollection();

            foreach (var pair in nameValCollection)
            {
                queryCol.Add(pair.Key, pair.Value);
            }

            return GetArchivDocData(queryCol);
        }

        /// <summary>
        /// Queues a CSV export of the current search as a system job and registers it as
        /// downloadable content for the caller. The steps must run in this order: args into the job
        /// info, a content folder and a database entry, checks on the job server, a job folder,
        /// then job creation and start, and finally tagging of the job row.
        /// </summary>
        [HttpGet]
        [Route("ExportCSV")]
        public bool ExportCSV()
        {
            // Any failure in any step surfaces as the same generic exception thrown from the catch
            // block below.
            try
            {
                SystemJobInfo systemJobInfo = new SystemJobInfo(Dralalio.UACommon.SystemActivity.SystemJobTypes.SYS_JOB_CSV_ARCHIV_EXPORT);

                IEnumerable<KeyValuePair<string, string>> nameValCollection = base.Request.GetQueryNameValuePairs();
                StringParamters props = new StringParamters();
                foreach (var pair in nameValCollection)
                {
                    props.Add(pair.Key, pair.Value);
                }

                // The query parameters must be stored before systemJobInfo.Serialize() is called
                // further down, because the serialized form becomes the job's ExtMetaData.
                systemJobInfo.SetJobArgsData<StringParamters>(props);

                string odbc =  MachineSettings.GetValue<string>("ODBC_CONNECTION");
                var dbType = MachineSettings.GetValue<DBType>("DB_TYPE");
                var modul = common_cs.WF_MODUL.Archiv;
                // The job server is looked up from the same ODBC connection string and database
                // type used for the rest of the export.
                ServerInfo jobserverInfo = Dralalio.UACommonUD.UAWCF.GetServerInfo(odbc, WCFServerType.WCFJobServer, dbType);

                string strGuid = "CSV-Archiv-Export";

                // FirstOrDefault on KeyValuePair returns a default pair with a null Key when
                // nothing matches. That is why the Key is tested, and the default name stays
                // "CSV-Archiv-Export".
                var fileDownloadNameParam = nameValCollection.FirstOrDefault(p => (p.Key == "filename" && !string.IsNullOrEmpty(p.Value)));
                if (!string.IsNullOrEmpty(fileDownloadNameParam.Key))
                {
                    strGuid = common_cs.UriHelper.decodeQueryParamValue(fileDownloadNameParam.Value);
                }

                UAManagement.DownloadableContent.DownloadableContentInfo dci = new UAManagement.DownloadableContent.DownloadableContentInfo();
                // The entry is addressed to the caller through RECEIVER_ID, starts in state
                // UPLOAD_NEEDED and is flagged as unseen. WORKING_JOB_ID is a fresh GUID that is
                // later copied into jinstData.Data.InstanceID.
                dci.MANDNR = -1;
                dci.CONTENT_SYSTEM = UAManagement.DownloadableContent.DownloadableContentSystem.REPORTING;
                dci.CONTENT_TYPE = UAManagement.DownloadableContent.DownloadableContentType.EXCEL;
                dci.DOWNLOAD_NAME = strGuid;
                dci.JOB_SERVER_ID = jobserverInfo.ID;
                dci.RECEIVER_ID = base.User.Identity.Name;
                dci.WORKING_JOB_ID = Guid.NewGuid().ToString();
                dci.CONTENT_STATE = UAManagement.DownloadableContent.DownloadableContentState.UPLOAD_NEEDED;
                dci.UNSEEN_BY_USER = 1;

                // The folder reference must exist before the database entry is written, because
                // the entry stores it in FOLDER_REFERENCE_ID.
                StringResult res = JobManager.CreateDownloadableContentFolder(jobserverInfo, MachineSettings.GetGlobalSettings().BaseSystemContext);
                dci.FOLDER_REFERENCE_ID = res.Result;

                // Anlegen des Downloads in der download_content Tabelle          
                JobManager.CreateDownloadableContentDatabaseEntry(dci, jobserverInfo,  MachineSettings.GetGlobalSettings().BaseSystemContext);

                JobManager jobManager = new JobManager(jobserverInfo);
                // The job server is checked for being reachable and for not shutting down. Either
                // condition throws, and the catch block then replaces the exception with its
                // generic message.
                if (!jobManager.IsAlive)
                {
                    throw new Exception("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");
                }

                if (jobManager.IsShutDown)
                {
                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                }

                // The job's addressee is the caller as a person.
                common_cs.UA_Adressat ad = new common_cs.UA_Adressat();

                ad.Art = common_cs.ADRESSAT_ART.Person;
                ad.strName = base.User.Identity.Name;

                // The system stack GUID for the archive module is passed to Folder.Create for the
                // job folder.
                var sysStackGuid = CSystemStackManager.GetSystemStackGuid(MachineSettings.GetGlobalSettings().BaseSystemContext, common_cs.UniarchModul.Archiv);

                using (OdbcConnection _context = new OdbcConnection(odbc))
                {
                    _context.Open();

                    // Anlegen des Ordners
                    string ordner_id = Guid.NewGuid().ToString("N");
                    FolderInfo folderInfo = Folder.Create(ordner_id, systemJobInfo.SystemJobType.ToString(), base.User.Identity.Name, UAManagement.FolderTypes.JOB, "", sysStackGuid, "", "", _context, "");

                    if (folderInfo.Error != null)
                    {
                        throw new Exception(string.Format("{0} (MappenID:{1})", folderInfo.Error.ErrorMsg, ordner_id));
                    }


                    // Anlegen des Job-Objects
                    JobInstanceData jinstData = new JobInstanceData(1, base.User.Identity.Name, ad, "CSV-Archivexport (System-Job)", new string[0], common_cs.UniarchModul.Archiv);

                    // ExtMetaData carries the serialized export parameters, and StrFolderGuid
                    // links the job to the folder created above.
                    jinstData.Data.ExtMetaData = systemJobInfo.Serialize();
                    jinstData.Data.StrFolderGuid = folderInfo.ID;
                    JobInstance job_instance = jobManager.CreateJobInstance(modul, "SystemJob", jinstData);
                    jinstData.Data.InstanceID = dci.WORKING_JOB_ID;

                    StringResult sr = null;
                    // sr stays null when CreateJobInstance returns null. A start that returns an
                    // empty id is treated the same way below.
                    if (job_instance != null)
                    {
                        sr = new StringResult { Result = jobManager.StartJobInstance(job_instance).JobInstanceId };
                    }

                    // Prüfung, ob der Job gestartet werden konnte
                    if (sr == null || string.IsNullOrWhiteSpace(sr.Result))
                    {
                        // The job folder is removed before throwing, so a job that could not be
                        // started does not leave it behind.
                        Folder.Delete(folderInfo, _context, true);                        
                        throw new Exception("Der Job für '"+systemJobInfo.SystemJobType.ToString()+"' konnte nicht gestartet werden.");
                    }


                    // Extmetadaten in den JobTable schreiben
                    var jsJobInfo =  common_cs.WFJobManagment.DBJobStore.GetJobInfoObject(sr.Result, _context);

                    if (jsJobInfo != null)
                    {
                        jsJobInfo.Info = UAManagement.Jobs.AutoJobTypHelper.CAP_JOB_INFO_MARKER + "_WEB_CSV_EXPORT";
                        common_cs.WFJobManagment.DBJobStore.UpdateJobDBRow(jsJobInfo, _context);
                    }
                }

            }catch(Exception ex)
            {
                throw new Exception("Fehler beim CSV-Export (Archivauszug)! Überprüfen Sie bitte die JobServer-Konfiguration!");
            }

            // true reports only that every step above ran without throwing.
            return true;
        }

        [HttpGet]
        [Route("GetSearchRevisionState")]
        public bool GetSearchRevisionState()
        {
            // Reads the caller's VIEWER_SEARCH_LAST_REVISION user setting. Only the stored value
            // "1" yields true, and any other value, including a missing one, yields false.
            var cconnctx = new CConnectionContext();
            cconnctx.Init(null, null);

            using (OdbcConnection _context = new OdbcConnection(cconnctx.UnidesConnectionString))
            {
                string xValue;
                string fValue;
                UAManagement.FENSAREX.User.LoadUserSetting(base.User.Identity.Name, "VIEWER_SEARCH_LAST_REVISION", out xValue, out fValue, _context);
                return (xValue == "1");
            }
        }

        [HttpPut]
        [Route("ChangeSearchRevisionState")]
        public void ChangeSearchRevisionState(bool searchRevision)
        {
            // Stores the flag as "1" or "0" under the same setting name that
            // GetSearchRevisionState reads.
            var cconnctx = new CConnectionContext();
            cconnctx.Init(null, null);

            using (OdbcConnection _context = new OdbcConnection(cconnctx.UnidesConnectionString))
            {
                UAManagement.FENSAREX.User.SaveUserSettingExt(base.User.Identity.Name, "VIEWER_SEARCH_LAST_REVISION", (searchRevision ? "1" : "0"), "", _context);
            }
        }

        /// <summary>
        /// Builds the column definitions for the result grid of a mask: key, header, width,
        /// visibility, filter and sort support, and data type. It also returns the row count of a
        /// probe search.
        /// </summary>
        [HttpGet]
        [Route("GetColumnProfil")]
        public Object GetGridColumnProfile(string maskName, string filter)
        {
            string odbc = MachineSettings.GetValue<string>("ODBC_CONNECTION");

            Dictionary<string, string> extraFilterValues = new Dictionary<string, string>();
            
            if (!string.IsNullOrEmpty(filter))
            {
                // filter is a URL-encoded JSON array. The property names "_dicKey" and "_dicValue"
                // are rewritten textually to DicKey and DicValue so that they match the
                // StringKeyValuePaarInfo properties. For example,
                // [{"_dicKey":"A","_dicValue":"B"}] becomes extraFilterValues["A"] = "B". Keys
                // must be distinct, because Dictionary.Add throws on a repeat.
                var entryFilters = Newtonsoft.Json.JsonConvert.DeserializeObject<UAManagement.Helpers.StringKeyValuePaarInfo[]>(common_cs.UriHelper.decodeQueryParamValue(filter).Replace("_dicKey", "DicKey").Replace("_dicValue", "DicValue"));
                foreach (UAManagement.Helpers.StringKeyValuePaarInfo stringKeyValuePaarInfo in entryFilters)
                {
                    extraFilterValues.Add(stringKeyValuePaarInfo.DicKey, stringKeyValuePaarInfo.DicValue);
                }
            }

            // The same three system flags and the same settings are built here as in
            // GetArchivDocData, so the probe search below sees the same options as a real search.
            bool isDbVirtualFieldRightEnabled = false;
            bool isViewSearchLastYearLimit = false;
            bool isSearchLikeHint = false;

            using (OdbcConnection _context = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                _context.Open();

                isDbVirtualFieldRightEnabled = CSystemContextData.GetSystemBooleanProperty("FR", _context, false);
                isViewSearchLastYearLimit = CSystemContextData.GetSystemBooleanProperty("UA_VIEW_LAST_YEAR_LIMIT", _context, false);
                isSearchLikeHint = CSystemContextData.GetSystemBooleanProperty("UV_SEARCH_LIKE_HINT", _context, false);
            }

            common_cs.STT_GLB_SETTINGS sttGlbSettings = new common_cs.STT_GLB_SETTINGS()
            {
                ConnStrUD = MachineSettings.GetValue<string>("ODBC_CONNECTION"),
                DbType = MachineSettings.GetValue<DBType>("DB_TYPE"),
                FieldRightEnabled = isDbVirtualFieldRightEnabled,
                UA_VIEW_LAST_YEAR_LIMIT = isViewSearchLastYearLimit,
                UV_SEARCH_LIKE_HINT = isSearchLikeHint,
                StrKuerzel = base.User.Identity.Name,
                ShowFibuDeleted = false
            };

            UAManagement.Archiv.FelderbeschrBase[] fieldDefiniton = null;
            Tuple<UAManagement.Archiv.FelderbeschrBase, string>[] summaryFields = null;
            UAManagement.Archiv.FelderbeschrBase[] addiFields = null;

            // The mask name is decoded before it is tested for emptiness, so a value that decodes
            // to empty also takes the system-fields branch.
            maskName = common_cs.UriHelper.decodeQueryParamValue(maskName);

            if (string.IsNullOrEmpty(maskName))
            {
                
                // Without a mask, only the system fields are used, both as the field definitions
                // and as the additional fields, and summaryFields stays null.
                addiFields = common_cs.ArcSearch.GetSystemFields();               
                fieldDefiniton = addiFields;
            }
            else
            {
                common_cs.ArcSearch.GetResultColumns(odbc, maskName, base.User.Identity.Name, extraFilterValues, null, out fieldDefiniton, out summaryFields, out addiFields);
            }

            NameValueCollection aggrFields = new NameValueCollection();

            // For the full-text mask, or when no additional fields exist, a count is requested for
            // every field so that columns without data can be dropped further down.
            if (maskName == "Volltextsuche" || addiFields.Length == 0)
            {
                foreach (UAManagement.Archiv.FelderbeschrBase fb in fieldDefiniton)
                {
                    aggrFields.Add(string.Format("summaries({0})", fb.InternName), "count");
                }
            }

            // The probe result is used only for IsColumnExist, the AGR_count_ summaries and
            // TotalRowsCount.
            var expandObj = new common_cs.ArcSearch(sttGlbSettings, fieldDefiniton, true, fieldDefiniton, summaryFields).BuildDataTable(0, 0, "", "", aggrFields, true, true, true);

            List<ArcSearchColumnProfile> colProfile = new List<ArcSearchColumnProfile>();

            var colDefs = new List<UAManagement.Archiv.FelderbeschrBase>(fieldDefiniton);
            // UID_THIS is placed first. First() throws if no field has the external name
            // "UID_THIS". The original occurrence of the field is later skipped by the duplicate
            // check.
            colDefs.Insert(0, fieldDefiniton.First(f => f._externName == "UID_THIS"));

            // This is the same condition that requested the count aggregations above.
            var hasNoResults = maskName == "Volltextsuche" || addiFields.Length == 0;

            foreach (UAManagement.Archiv.FelderbeschrBase fb in colDefs)
            {
                if (hasNoResults)
                {
                    // In this mode, columns missing from the probe table are dropped. Columns with
                    // a count below 1 are dropped too, except A_NAME, A_DATUM, A_ZEIT and
                    // ARCHIVAR, which are kept even when they hold no values.
                    if (!expandObj.IsColumnExist(fb.InternName))
                    {
                        continue;
                    }
                    else if (!Array.Exists(new[] {"A_NAME", "A_DATUM", "A_ZEIT", "ARCHIVAR"}, i => i == fb.InternName) && Convert.ToInt32(expandObj.SummeriesResult[$"AGR_count_{fb.InternName}"]) < 1)
                    {
                        continue;
                    }
                }

                // The first profile for an internal name wins, so the copy of UID_THIS moved to
                // the front keeps its position.
                if(colProfile.Exists(c => c.key == fb.InternName))
                {
                    continue;
                }

                ArcSearchColumnProfile acProfile = new ArcSearchColumnProfile();

                acProfile.key = fb._internName;
                acProfile.headerText = fb._externName;
                // Every column gets the same width of 200.
                acProfile.width = 200; // standard width

                // Identifier and structural columns are sent to the client but hidden.
                switch (fb._internName)
                {
                    case "ArcNr":
                    case "UID_THIS":
                    case "UID_PARENT":
                    case "UID_BASE":
                    case "UID_HEFT":
                    case "CHILD_COUNT":
                    case "ARO":
                        acProfile.hidden = true;
                        break;
                    default:
                        acProfile.hidden = false;
                        break;
                }

                // For a regular mask, any column that is not among the mask's additional fields is
                // also hidden, whatever the switch above decided.
                if(!hasNoResults && addiFields.FirstOrDefault(f => f._internName == fb._internName) == null)
                {
                    acProfile.hidden = true;
                }

                // The same six columns are excluded from filtering here and from sorting in the
                // next switch.
                switch(fb._internName)
                {
                    case "ARCHIVAR":
                    case "FULLNAME":
                    case "HAS_ORIGIN":
                    case "SYS_STATUS":
                    case "LOCK_MODE":
                    case "DOC_LINK":
                        acProfile.filterable = false;
                        break;
                    default:
                        acProfile.filterable = true;
                        break;
                }

                switch (fb._internName)
                {
                    case "ARCHIVAR":
                    case "FULLNAME":
                    case "HAS_ORIGIN":
                    case "SYS_STATUS":
                    case "LOCK_MODE":
                    case "DOC_LINK":
                        acProfile.sortable = false;
                        break;
                    default:
                        acProfile.sortable = true;
                        break;
                }

                // The only column typed "number" is a Zahl field named UMSATZ. Every other field,
                // numeric ones included, is typed "string".
                switch((UAManagement.Helpers.enumMaskenElemente)fb._art)
                {
                    case UAManagement.Helpers.enumMaskenElemente.Text:
                    case UAManagement.Helpers.enumMaskenElemente.RTF:
                    case UAManagement.Helpers.enumMaskenElemente.Liste:
                    case UAManagement.Helpers.enumMaskenElemente.ListeOhneAendern:
                        acProfile.dataType = "string";
                        break;
                    case UAManagement.Helpers.enumMaskenElemente.Zahl:
                        if(fb._internName == "UMSATZ")
                        {
                            acProfile.dataType = "number";
                        }
                        else
                        {
                            acProfile.dataType = "string";
                        }
                        break;
                    default:
                        acProfile.dataType = "string";
                        break;
                }

                colProfile.Add(acProfile);
            }


            // count is the total row count reported by the probe search, not the number of
            // columns.
            return new
            {
                data = colProfile.ToArray(),
                count = expandObj.TotalRowsCount
            };
        }

        /// <summary>
        /// Lists the masks for the owner passed in kuerzel, not for the signed-in user. Any
        /// exception becomes a 500 response that carries the exception.
        /// </summary>
        [HttpGet]
        [Route("GetSearchMaskFromUser")]
        public IHttpActionResult GetSearchMasksFromUser(string kuerzel)
        {
            try
            {
                ObservableResult<CUASearchMaskHeaderInfo[]> obsSearchMasks = new ObservableResult<CUASearchMaskHeaderInfo[]>(true);
                string odbc = MachineSettings.GetValue<string>("ODBC_CONNECTION");

                CUASearchMaskHeaderInfo[] searchMaskHeaderInfos = UAMaskSearch.CUASearchMask.GetAllMaskNamesByUser(kuerzel, odbc);
                obsSearchMasks.ResultObject = searchMaskHeaderInfos;

                return Ok(obsSearchMasks);
            }
            catch(Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the display fields of a mask for the given owner, with system fields when
        /// withSysFields is true. Errors become 500 responses as in the other mask endpoints.
        /// </summary>
        [HttpGet]
        [Route("GetDisplayFields4Mask")]
        public IHttpActionResult GetDisplayFields4Mask(string maskName, bool withSysFields, string kuerzel)
        {
            try
            {
                ObservableResult<SEARCH_FIELD []> obsSearchMasks = new ObservableResult<SEARCH_FIELD[]>(true);
                string odbc = MachineSettings.GetValue<string>("ODBC_CONNECTION");

                SEARCH_FIELD[] searchMaskHeaderInfos = UAMaskSearch.CUASearchMask.GetDisplayFields4Mask(maskName, withSysFields, kuerzel, odbc);
                obsSearchMasks.ResultObject = searchMaskHeaderInfos;

                return Ok(obsSearchMasks);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the search fields of a mask for the given owner, with the same error handling as
        /// the other mask endpoints.
        /// </summary>
        [HttpGet]
        [Route("GetSearchFields4Mask")]
        public IHttpActionResult GetSearchFields4Mask(string maskName, string kuerzel)
        {
            try
            {
                ObservableResult<SEARCH_FIELD[]> obsSearchMasks = new ObservableResult<SEARCH_FIELD[]>(true);
                string odbc = MachineSettings.GetValue<string>("ODBC_CONNECTION");

                SEARCH_FIELD[] searchMaskHeaderInfos = UAMaskSearch.CUASearchMask.GetSearchFields4Mask(maskName, kuerzel, odbc);
                obsSearchMasks.ResultObject = searchMaskHeaderInfos;

                return Ok(obsSearchMasks);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("GetAROByUserWithReadRights")]
        public IHttpActionResult GetAROByUserWithReadRights()
        {
            // Returns the folders for which the caller has read rights, as a collection result
            // instead of a single object. This endpoint has no catch, so exceptions propagate.
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();

            ObservableResult<OrdnerInfo> obsOrdnerProp = new ObservableResult<OrdnerInfo>(false);
            using (OdbcConnection _context = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                _context.Open();
                OrdnerInfos ordnerInfos = UAManagement.Archiv.Ordner.GetAROByUserWithReadRights(base.User.Identity.Name, _context, false, false, false);

                obsOrdnerProp.ResultObjectCollection = ordnerInfos.Result;
            }

            return Ok(obsOrdnerProp);
        }

        [HttpGet]
        [Route("GetSearchFieldComboValues")]
        public IHttpActionResult GetSearchFieldComboValues(string fieldname)
        {
            try
            {
                // Returns the list entries of one field for combo boxes in the search form.
                ObservableResult<string []> comboData = new ObservableResult<string[]>(true);

                using (OdbcConnection _context = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    _context.Open();

                    string[] listEntries = UAManagement.Archiv.Feld.GetListFieldEntries(_context, fieldname);

                    comboData.ResultObject = listEntries;
                }

                return Ok(comboData);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("GetAllSearchableFields")]
        public IHttpActionResult GetAllSearchableFields(bool bWhithSysFields)
        {
            // Returns every field the caller can search in, with labels taken from an optional
            // custom input mask and ordered by display name.
            List<SEARCH_FIELD> listMaskFields = new List<SEARCH_FIELD>();
            ObservableResult<SEARCH_FIELD[]> obsSearchMasks = new ObservableResult<SEARCH_FIELD[]>(true);

            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
            string cacheKey = Guid.NewGuid().ToString();

            string userName = base.User.Identity.Name;
            // The user name is embedded in the SQL as part of a table name, which cannot be passed
            // as a parameter. It is therefore restricted to letters, digits and underscores, and
            // an empty name gets a 400 response.
            if (string.IsNullOrEmpty(userName) || !userName.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                return BadRequest();
            }

            OdbcConnection _connection = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD);

            // FELDER is joined with the per-user table {user}_ORDNER on ARO. The three system
            // fields are excluded here and appended separately when bWhithSysFields is true.
            string sSQL = $@"
SELECT distinct NAME, ART, TAB    
  FROM FELDER 
join {userName}_ORDNER  as USER_ORDNER on FELDER.ARO = USER_ORDNER.ARO
where NAME<>'A_Name' and NAME<>'A_Datum' and NAME<>'A_Zeit' 
order by NAME
";
            Dictionary<string, bool> nameDt = new Dictionary<string, bool>();
            OdbcDataReader _reader = null;
            try
            {
                // The system variable StaticCustomMask names an optional mask file. It is looked
                // up in DEF_SYNC when that directory is set and exists, and otherwise in DEF_DATA.
                string inputMaskfileName = SystemContextVarHelper.GetCHAR_WERTFromKey("StaticCustomMask", machineSettings.BaseSystemContext.ConContext.ConnStrUD);
                Dictionary<string, string> fieldNames = null;

                if (!string.IsNullOrWhiteSpace(inputMaskfileName))
                {
                    UAManagement.Archiv.FieldInputMaskConfig fieldInputMaskConfigData = null;

                    string inpMaskfullPath = string.Empty;

                    if (!string.IsNullOrEmpty(machineSettings.BaseSystemContext.Dirs.DEF_SYNC) && Directory.Exists(machineSettings.BaseSystemContext.Dirs.DEF_SYNC))
                    {
                        inpMaskfullPath = Path.Combine(machineSettings.BaseSystemContext.Dirs.DEF_SYNC, inputMaskfileName);
                    }
                    else
                    {
                        inpMaskfullPath = Path.Combine(machineSettings.BaseSystemContext.Dirs.DEF_DATA, inputMaskfileName);
                    }

                    if (File.Exists(inpMaskfullPath))
                    {
                        fieldInputMaskConfigData = UAManagement.Archiv.Feld.GetFieldInputMaskConfigData(inpMaskfullPath);
                    }

                    if(fieldInputMaskConfigData != null)
                    {

                        fieldNames = new Dictionary<string, string>();
                        // The labels from the mask file become display names. Entries whose names
                        // end with " Splitt" are skipped.
                        foreach (UAManagement.Archiv.FieldElement fe in fieldInputMaskConfigData.Fields)
                        {
                                if (fe.Name.EndsWith(" Splitt"))
                                {
                                    continue;
                                }

                                fieldNames.Add(fe.Name, fe.Label);
                        }
                    }
                }

                _connection = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD);
                OdbcCommand _cmd = new OdbcCommand(sSQL, _connection);

                _connection.Open();
                _reader = _cmd.ExecuteReader();

                while (_reader.Read())
                {
                    string fieldName = _reader["NAME"].ToString();
                    // DISTINCT applies to NAME, ART and TAB together, so one name can arrive in
                    // several rows. Only the first row for each name is kept.
                    if (!nameDt.ContainsKey(fieldName))
                    {
                        SEARCH_FIELD searchField = new SEARCH_FIELD();

                        searchField.Feldname = fieldName;

                        // A field without a label in the mask file, or any field when no mask file
                        // was loaded, shows its raw name.
                        if (fieldNames == null || !fieldNames.ContainsKey(searchField.Feldname))
                        {
                            searchField.DisplayName = searchField.Feldname;
                        }
                        else
                        {
                            searchField.DisplayName = fieldNames[searchField.Feldname];
                        }

                        int iWert = 0;
                        searchField.IstDatum = false;
                        searchField.IstComboBox = false;
                        // The cast unboxes directly, so the TAB column must come back from the
                        // driver as an int.
                        int iTab = (int)_reader["TAB"];

                        // If ART is not numeric, both flags stay false, and ART and IstBaum are
                        // not set.
                        if (int.TryParse(_reader["ART"].ToString(), out iWert))
                        {
                            searchField.IstDatum = (iWert == (int)SysControl.DatumTextBox || iWert == (int)SysControl.DateTimePicker);
                            searchField.IstComboBox = (iWert == (int)SysControl.ComboBox || iWert == (int)SysControl.ChangeableComboBox);
                            searchField.IstBaum = iWert == (int)SysControl.TreeView;

                            // A text field whose TAB value has the SPEICHERFELD bit set is
                            // reported as SpeicherFeld. The test is a bitwise AND of TAB with that
                            // option value.
                            if (iWert == (int)SysControl.TextFeld && (iTab & (int)SysOptions.SPEICHERFELD) != 0)
                            {
                                searchField.ART = (int)SysControl.SpeicherFeld;
                            }
                            else if (iWert == (int)SysControl.StaticComboBox)
                            {
                                searchField.ART = (int)SysControl.StaticComboBox;
                            }
                            else
                            {
                                searchField.ART = iWert;
                            }
                        }

                        listMaskFields.Add(searchField);
                        nameDt.Add(searchField.Feldname, searchField.IstDatum);
                    }
                }

                // The system fields are appended before sorting, so they appear in display-name
                // order among the other fields.
                if (bWhithSysFields)
                {
                    listMaskFields.Add(new SEARCH_FIELD() { Feldname = "A_Name", DisplayName = "A_Name", IstDatum = false, IstComboBox = false, ART = (int)SysControl.TextFeld });
                    listMaskFields.Add(new SEARCH_FIELD() { Feldname = "A_Datum", DisplayName = "A_Datum", IstDatum = true, IstComboBox = false, ART = (int)SysControl.DatumTextBox });
                    listMaskFields.Add(new SEARCH_FIELD() { Feldname = "A_Zeit", DisplayName = "A_Zeit", IstDatum = false, IstComboBox = false, ART = (int)SysControl.TextFeld });
                }

                // The list is sorted by DisplayName, which may come from the mask labels and may
                // differ from Feldname.
                listMaskFields = new List<SEARCH_FIELD>(listMaskFields.OrderBy(c => c.DisplayName).ToArray());
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            finally
            {
                // The reader and connection are closed on every path, including the BadRequest
                // return and the error return.
                if (_reader != null)
                {
                    _reader.Close();
                }

                if (_connection != null && _connection.State != ConnectionState.Closed)
                {
                    _connection.Close();
                }
            }

            obsSearchMasks.ResultObject = listMaskFields.ToArray();
            return Ok(obsSearchMasks);
        }

        [HttpPost]
        [Route("SaveSearchMask")]
        public IHttpActionResult SaveSearchMask(SearchMaskDefinition searchMaskDefinition)
        {
            // Saves a mask by replacing it: all existing search and display rows for this mask
            // name and owner are deleted, then the posted fields are inserted.
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();

            ObservableResult<bool> obsSearchMask = new ObservableResult<bool>(true);

            string kuerzel = searchMaskDefinition.Owner;
            // An empty mask name or owner is answered with false and no database access.
            if (string.IsNullOrEmpty(searchMaskDefinition.MaskName) || string.IsNullOrEmpty(kuerzel))
            {
                obsSearchMask.ResultObject = false;
                return Ok(obsSearchMask);
            }

            OdbcConnection _connection = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD);

            // ODBC parameters are positional "?" markers, so the empty parameter names do not
            // matter and only the order of AddWithValue calls counts.
            string sSQLDelFrom = @"DELETE FROM {0} WHERE MASKNAME = ? AND KUERZEL= ?";

            string sSQLSuchmaske = "INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX, IST_BAUM) values(?,?,?,?,?,?,?,?);";
            string sSQLAnzeigemaske = "INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) values(?,?,?,?)";

            OdbcCommand _cmd = new OdbcCommand(string.Format(sSQLDelFrom, "SYS_SUCHMASKE"), _connection);
            try
            {
                _connection.Open();

                if (!string.Equals(kuerzel, base.User.Identity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Saving for another owner is allowed only for an administrator and only under
                    // the owner "**". Any other foreign owner is refused with false.
                    bool isAdmin = Gruppe.GetByUser(base.User.Identity.Name, false, _connection).Result.Where(c => c.NAME.ToUpper() == "ADMINISTRATOREN").FirstOrDefault() != null;
                    if (!isAdmin || kuerzel != "**")
                    {
                        obsSearchMask.ResultObject = false;
                        return Ok(obsSearchMask);
                    }
                }

                _cmd.Parameters.Clear();
                _cmd.Parameters.AddWithValue("", searchMaskDefinition.MaskName);
                _cmd.Parameters.AddWithValue("", kuerzel);
                _cmd.ExecuteNonQuery();

                // The second delete reuses the mask-name and owner parameters already bound for
                // the first one.
                _cmd.CommandText = string.Format(sSQLDelFrom, "SYS_ANZEIGEMASKE");
                _cmd.ExecuteNonQuery();

                _cmd.CommandText = sSQLSuchmaske;

                foreach (SEARCH_FIELD searchField in searchMaskDefinition.SearchFields)
                {
                    _cmd.Parameters.Clear();
                    _cmd.Parameters.AddWithValue("", searchMaskDefinition.MaskName);
                    _cmd.Parameters.AddWithValue("", kuerzel);
                    _cmd.Parameters.AddWithValue("", searchField.Feldname);
                    _cmd.Parameters.AddWithValue("", searchField.Pos);

                    // A null or empty Value is stored as an empty string.
                    if (string.IsNullOrEmpty(searchField.Value))
                    {
                        _cmd.Parameters.AddWithValue("", string.Empty);
                    }
                    else
                    {
                        _cmd.Parameters.AddWithValue("", searchField.Value);
                    }
                    // The boolean flags are stored as 1 or 0 in their columns.
                    _cmd.Parameters.AddWithValue("", (searchField.IstDatum ? 1 : 0));
                    _cmd.Parameters.AddWithValue("", (searchField.IstComboBox ? 1 : 0));
                    _cmd.Parameters.AddWithValue("", (searchField.IstBaum ? 1 : 0));
                    _cmd.ExecuteNonQuery();
                }

                _cmd.CommandText = sSQLAnzeigemaske;

                foreach (SEARCH_FIELD resultField in searchMaskDefinition.DisplayFields)
                {
                    _cmd.Parameters.Clear();
                    _cmd.Parameters.AddWithValue("", searchMaskDefinition.MaskName);
                    _cmd.Parameters.AddWithValue("", kuerzel);
                    _cmd.Parameters.AddWithValue("", resultField.Feldname);
                    _cmd.Parameters.AddWithValue("", resultField.Pos);
                    _cmd.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                // Database errors are reported as a false result inside a 200 response, not as an
                // HTTP error.
                obsSearchMask.ResultObject = false;
                return Ok(obsSearchMask);
            }
            finally
            {
                if (_connection != null && _connection.State != ConnectionState.Closed)
                {
                    _connection.Close();
                }
            }

            obsSearchMask.ResultObject = true;
            return Ok(obsSearchMask);
        }

        [HttpGet]
        [Route("DeleteSearchMask")]
        public bool DeleteSearchMask(string sMaskName)
        {
            // Deletes a mask's search and display rows. It returns false for empty input, for a
            // public mask when the caller is not an administrator, or when a statement throws.
            bool bRes = true;
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();

            string username = base.User.Identity.Name;
            bool isAdmin = false;
            if (string.IsNullOrEmpty(sMaskName) || string.IsNullOrEmpty(username))
            {
                return false;
            }

            string cacheKey = Guid.NewGuid().ToString();

            using (OdbcConnection _connection = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                _connection.Open();


                // A null group result is treated as an empty array, which means the caller is not
                // an administrator.
                if ((Gruppe.GetByUser(base.User.Identity.Name, false, _connection).Result ?? new GruppenInfo[0]).Where(c => c.NAME.ToUpper() == "ADMINISTRATOREN").FirstOrDefault() == null)
                {
                    isAdmin = false;
                }
                else
                {
                    isAdmin = true;
                }

                UAMaskSearch.CUASearchMaskHeaderInfo mask = CUASearchMask.GetMaskByName(sMaskName, machineSettings.BaseSystemContext.ConContext.ConnStrUD);

                // An administrator or the mask's owner deletes the rows stored under the mask's
                // real owner. Otherwise the delete targets rows stored under the caller's own
                // name.
                if (mask != null && (isAdmin || string.Equals(mask.Owner, username, StringComparison.OrdinalIgnoreCase)))
                {
                    username = mask.Owner;
                }

                // Masks owned by "**" can be deleted only by administrators.
                if (!isAdmin && mask != null && mask.Owner == "**")
                    return false;

                string sSQLDelFrom = @"DELETE FROM {0} WHERE MASKNAME =? and KUERZEL = ?;";
                OdbcCommand _cmd = new OdbcCommand(string.Format(sSQLDelFrom, "SYS_SUCHMASKE"), _connection);

                try
                {
                    _cmd.Parameters.Clear();
                    _cmd.Parameters.AddWithValue("", sMaskName);
                    _cmd.Parameters.AddWithValue("", username);
                    _cmd.ExecuteNonQuery();

                    // The second statement deletes from the display table with the same two
                    // parameters.
                    _cmd.CommandText = string.Format(sSQLDelFrom, "SYS_ANZEIGEMASKE");

                    _cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    bRes = false;
                }
            }

            // true does not mean any rows were removed; a delete that matches nothing still
            // returns true.
            return bRes;
        }

        [HttpPost]
        [Route("PublishMask")]
        public IHttpActionResult PublishMask(string sNewName, CUASearchMaskHeaderInfo maskHeader)
        {
            // Only administrators can publish. For anyone else the response carries a result with
            // no ResultObject set.
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
            ObservableResult<BoolResult> obsBoolResult = new ObservableResult<BoolResult>(false);

            using (OdbcConnection _connection = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                _connection.Open();
                GruppenInfo group = (Gruppe.GetByUser(base.User.Identity.Name, false, _connection).Result ?? new GruppenInfo[0]).Where(c => c.NAME.ToUpper() == "ADMINISTRATOREN").FirstOrDefault();
                bool isAdmin = false;

                if (group == null)
                {
                    isAdmin = false;
                }
                else
                {
                    isAdmin = true;
                }

                if (isAdmin == true)
                {
                    // If the target name is already published, the method refuses and reports that
                    // the mask exists.
                    if (CUASearchMask.IsMaskNameWasPublished(sNewName, machineSettings.BaseSystemContext.ConContext.ConnStrUD))
                    {
                        obsBoolResult.ResultObject = new BoolResult(false, $"Suchmaske '" + maskHeader.Name + "' existiert bereits.");
                        return Ok(obsBoolResult);
                    }

                    // When the name is unchanged, the mask is published in place through
                    // CUASearchMask.Publish.
                    if (maskHeader.Name == sNewName)
                    {
                        if (!CUASearchMask.Publish(maskHeader, machineSettings.BaseSystemContext.ConContext.ConnStrUD))
                        {
                            obsBoolResult.ResultObject = new BoolResult(false, $"Suchmaske '" + maskHeader.Name + "' konnte nicht kopiert werden.");
                            return Ok(obsBoolResult);
                        }
                        obsBoolResult.ResultObject = new BoolResult(true, null);
                        return Ok(obsBoolResult);
                    }

                    // Under a new name, the mask is copied to owner "**" and the original is then
                    // deleted for its owner, so publishing with a new name moves the mask rather
                    // than copying it.
                    if (!CUASearchMask.SaveAs(maskHeader, sNewName, "**", machineSettings.BaseSystemContext.ConContext.ConnStrUD))
                    {
                        obsBoolResult.ResultObject = new BoolResult(false, $"Suchmaske '" + maskHeader.Name + "' konnte nicht kopiert werden.");
                        return Ok(obsBoolResult);
                    }


                    CUASearchMask.DeleteSearchMask(maskHeader.Name, maskHeader.Owner, machineSettings.BaseSystemContext.ConContext.ConnStrUD);

                    obsBoolResult.ResultObject = new BoolResult(true, null);
                }
            }

            return Ok(obsBoolResult);
        }

        [HttpPost]
        [Route("CopyMask")]
        public IHttpActionResult CopyMask(string sNewName, CUASearchMaskHeaderInfo maskHeader)
        {
            // Copies the mask under the new name to the caller as owner. No group check is made,
            // and a failed copy is reported in the result, not as an HTTP error.
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
            ObservableResult<BoolResult> obsBoolResult = new ObservableResult<BoolResult>(false);

            if (!CUASearchMask.SaveAs(maskHeader, sNewName, base.User.Identity.Name, machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                obsBoolResult.ResultObject = new BoolResult(false, $"Suchmaske '" + maskHeader.Name + "' konnte nicht kopiert werden.");
            }
            else
            {
                obsBoolResult.ResultObject = new BoolResult(true, null);
            }
                

            return Ok(obsBoolResult);
        }
    }
}
