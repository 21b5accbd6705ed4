/*
 * Serves the workflow designer: it updates and looks up global data fields, lists archive fields
 * from the FELDER table, streams workflow and template files in and out of the configured workflow
 * directory, and reads workflow rows and revisions from WFPOOL. Each database method opens its own
 * ODBC connection from _sysContext.Data.DBContext.ConnStrUD and closes it before returning on its
 * normal path, so no connection is shared between calls. Upload works in two phases: the file is
 * written to disk first, and only then is a WFPOOL row inserted for it. Revision queries pick the
 * latest revision per NAME through a MAX(REVISION) derived table, and they count SYS_DMS_JOBS rows
 * that point at each SYS_ID as running instances.
 */
using WELTADOR.ServiceBase;
using System;
using System.Data.Odbc;
using Dralalio.Context;
using common_cs;
using Types;
using System.ServiceModel;
using System.IO;
using UAManagement;
using System.Collections.Generic;
using Dralalio;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        #region Interface Implementation



        /// <summary>
        /// Loads the whole data field collection before updating, so that UpdateField can find the
        /// existing field by sGuid within it. The typ string is turned into a type by
        /// GetTypeFromString, and the result code from UpdateField is logged and returned
        /// unchanged.
        /// </summary>
        public CWFDataFieldCollection.Result WFD_GlobalDataField_Update( string sGuid,
                                                                         string sName,
                                                                         string typ,
                                                                         string sArcField,
                                                                         CWFDataField.FieldTypes fieldtype,
                                                                         string sLabel,
                                                                         string sTemplateId)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            var dataFieldCollection = new CWFDataFieldCollection(_sysContext);
            // The same open connection is given both to the CWFDataField constructor and to
            // UpdateField, so it has to stay open until after the update and is closed only at the
            // end.
            var connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            connection.Open();
            // "{0, -30}" pads the step name to 30 columns and the later "{0, 5}" right-aligns the
            // status, so each step prints as one console line such as a step name followed by
            // "OK".
            Console.Write("{0, -30}", "CWFDataFieldCollection.LoadFromDB");
            dataFieldCollection.LoadFromDB(connection);
            Console.WriteLine("{0, 5}", "OK");

            Console.Write("{0, -30}", "CWFDataFieldCollection.UpdateField");
            var type = GetTypeFromString(typ);

            var field = new CWFDataField(sName, type, sArcField, fieldtype, sLabel, sTemplateId, connection);
            var eReturn = dataFieldCollection.UpdateField(sGuid, field, connection);
            if (eReturn == CWFDataFieldCollection.Result.OK)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", eReturn.ToString());
            }

            connection.Close();

            return eReturn;
        }

        /// <summary>
        /// Checks by name without regard to case, for example "Betrag" matches a stored "BETRAG".
        /// The full collection is loaded from the database on every call. sName must not be null,
        /// because ToUpper is called on it for each field compared.
        /// </summary>
        public bool WFD_GlobalDataField_Exists( string sName)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "\n" + "\t" + "FeldName : " + sName);
            var DataFieldCollection = new CWFDataFieldCollection(_sysContext);
            var Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            Connection.Open();
            Console.Write("{0, -30}", "CWFDataFieldCollection.LoadFromDB");
            DataFieldCollection.LoadFromDB(Connection);
            Console.WriteLine("{0, 5}", "OK");

            Console.Write("{0, -30}", "CWFDataFieldCollection.FieldExists");
            // Find returns the first matching field or null, so a match is known by a non-null
            // result alone.
            var GlobalDataField = DataFieldCollection.DataFields.Find(a => a.Name.ToUpper() == sName.ToUpper());
            bool bResult = false;
            if (GlobalDataField != null)
                bResult = true;
            else
                bResult = false;
            Console.WriteLine("{0, 5}", bResult);

            Connection.Close();

            return bResult;
        }

        /// <summary>
        /// Returns the ART value of the first row read for the given field name, or -1 when the
        /// name is not in FELDER. The value is unboxed with (int), so the column must come back as
        /// a 32-bit integer or the cast throws.
        /// </summary>
        public int WFD_ArcFields_GetArt(string sArcFieldName)
        {
            var Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            Connection.Open();
            var cmd = new OdbcCommand("", Connection)
            {
                CommandText = "SELECT DISTINCT ART FROM FELDER WHERE NAME=?",

            };
            // ODBC binds "?" placeholders by position and ignores the parameter name, so the empty
            // name is enough and the order in which parameters are added is what counts.
            cmd.Parameters.AddWithValue("", sArcFieldName);
            OdbcDataReader reader = cmd.ExecuteReader();

            int nArt = -1;
            if (reader.Read())
            {
                nArt = (int)reader["ART"];
            }


            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }

            Connection.Close();

            return nArt;

        }

        /// <summary>
        /// Maps a .NET type name to the archive fields offered for it. The four scalar types run
        /// the same name query filtered by sArt. The split field types, and any type name not
        /// listed, return an empty array without touching the database.
        /// </summary>
        public string[] WFD_ArcFields_Get( string sTypeString, string sArt)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "\n" + "\t" + "TypeString : " + sTypeString, "\n" + "\t" + "Art : " + sArt);
            Console.WriteLine("{0, -30}", String.Format("SelectedItem : {0}", sTypeString));
            var listArcFields = new List<string>();
            switch (sTypeString)
            {
                case "System.Int32":
                    listArcFields = FillArcFields("SELECT DISTINCT NAME FROM FELDER WHERE {0} order by NAME", sArt);
                    break;

                case "System.String":
                    listArcFields = FillArcFields("SELECT DISTINCT NAME FROM FELDER WHERE {0} order by NAME", sArt);
                    break;

                case "System.DateTime":
                    listArcFields = FillArcFields("SELECT DISTINCT NAME FROM FELDER WHERE {0}  order by NAME", sArt);
                    break;

                case "System.Single":
                    listArcFields = FillArcFields("SELECT DISTINCT NAME FROM FELDER WHERE {0}  order by NAME", sArt);
                    break;


                // The list was created empty, so Clear leaves it empty and the caller receives a
                // zero-length array.
                case "Types.SplitField":
                    listArcFields.Clear();
                    break;

                case "Types.CustomSplitField":
                    listArcFields.Clear();
                    break;

            }

            return listArcFields.ToArray();

        }

        /// <summary>
        /// sArt is the designer's filter of field kinds ("ART = 7 OR ART = 14", AddWFDataIdxField):
        /// that form goes into the query, its numbers as parameters.
        /// </summary>
        private List<string> FillArcFields(string sQuery, string sArt)
        {
            // Each run of digits becomes a "?" placeholder, so "ART = 7 OR ART = 14" turns into
            // "ART = ? OR ART = ?". A null sArt becomes "", which fails the check below.
            string sWhere = System.Text.RegularExpressions.Regex.Replace(sArt ?? "", "[0-9]+", "?");
            // Accepts only one or more "ART = ?" terms joined by OR, in any letter case and with
            // free whitespace. Any other shape throws ArgumentException before a connection is
            // opened.
            if (!System.Text.RegularExpressions.Regex.IsMatch(sWhere, @"^\s*ART\s*=\s*\?(\s+OR\s+ART\s*=\s*\?)*\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                throw new ArgumentException("Ungültiger Filter der Feldarten : " + sArt, "sArt");
            var Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            Connection.Open();
            var cmd = new OdbcCommand("", Connection)
            {
                CommandText = String.Format(sQuery, sWhere)
            };
            // Matches walks the original sArt from left to right, so the numbers are added in the
            // same order as the placeholders: 7 is bound to the first "?" and 14 to the second. A
            // digit run that is too large for Int32 throws OverflowException in int.Parse.
            foreach (System.Text.RegularExpressions.Match art in System.Text.RegularExpressions.Regex.Matches(sArt, "[0-9]+"))
                cmd.Parameters.AddWithValue("", int.Parse(art.Value));
            OdbcDataReader reader = cmd.ExecuteReader();
            var listField = new List<string>();
            while (reader.Read())
            {

                var fieldName = reader["NAME"].ToString();

                // The field UKNR is left out of every list, whatever its letter case in the table.
                if ( !fieldName.ToUpper().Equals("UKNR") )
                {
                    listField.Add( fieldName );
                }

            }

            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }

            Connection.Close();

            return listField;
        }

        /// <summary>
        /// Path.GetFileName drops any directory part of the requested name, so only files that sit
        /// directly in WorkflowDir are opened. A missing file yields a WorkflowFileInfo with
        /// default values. The FileStream is handed back open and is not closed in this method.
        /// </summary>
        public WorkflowFileInfo WFD_DownloadWorkflow(DownloadRequest workflowDownRequest)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "\n" + "\t" + "workflowDownRequest.Filename  :  " + workflowDownRequest.FileName);
            var workflowFilepath = Path.Combine(_serverConfig.WorkflowDir, Path.GetFileName(workflowDownRequest.FileName));
            var fInfo = new FileInfo(workflowFilepath);
            if (!fInfo.Exists)
                return new WorkflowFileInfo();
            Console.WriteLine(string.Format("Sende Workflowstream {0} (Lenght : {1}) ", workflowDownRequest.FileName, fInfo.Length));

            var stream = new FileStream(workflowFilepath, FileMode.Open, FileAccess.Read);
            return new WorkflowFileInfo
            {
                FileName = Path.Combine(_serverConfig.WorkflowDir, workflowDownRequest.FileName),
                FileByteStream = stream
            };
        }

        /// <summary>
        /// Works like the workflow download, but looks in the Templates subfolder of WorkflowDir
        /// and returns a TemplateFileInfo.
        /// </summary>
        public TemplateFileInfo WFD_DownloadTemplate(DownloadRequest DownRequest)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "\n" + "\t" + "Download Template  :  " + DownRequest.FileName);
            var TemplateFile = Path.Combine(_serverConfig.WorkflowDir, "Templates", Path.GetFileName(DownRequest.FileName));
            var fInfo = new FileInfo(TemplateFile);
            if (!fInfo.Exists)
                return new TemplateFileInfo();
            Console.WriteLine(string.Format("Sende Templatestream {0} (Lenght : {1}) ", DownRequest.FileName, fInfo.Length));
            var stream = new FileStream(TemplateFile, FileMode.Open, FileAccess.Read);
            return new TemplateFileInfo
            {
                FileName = Path.Combine(_serverConfig.WorkflowDir, DownRequest.FileName),
                FileByteStream = stream
            };
        }

        /// <summary>
        /// Writes the uploaded stream to WorkflowDir, replacing any file with the same name, and
        /// then inserts a WFPOOL row for it. Any exception while writing, or a failure to open the
        /// connection, returns Result false; in the second case the file already written stays on
        /// disk. Once the connection is open, Result is set to true whether or not the insert
        /// reported an affected row, and only the console shows "Failed".
        /// </summary>
        public WorkflowUploadResult WFD_UploadWorkflow(WorkflowFileInfo workflowfileInfo)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "\n" + "\t" + "workflowfileInfo.Filename  :  " + Path.GetFileName(workflowfileInfo.FileName));
            var result = new WorkflowUploadResult();
            var savefilepath = string.Empty;
            try
            {
                // Path.Combine with a single element returns that element unchanged, so serverDir
                // is just WorkflowDir.
                var serverDir = Path.Combine(new string[] { _serverConfig.WorkflowDir });
                if (!Directory.Exists(serverDir))
                {
                    Directory.CreateDirectory(serverDir);
                }

                // Only the file name part of the uploaded name is kept, so the file is always
                // written directly in serverDir.
                savefilepath = Path.Combine(serverDir, Path.GetFileName(workflowfileInfo.FileName));
                if (File.Exists(savefilepath))
                {
                    File.Delete(savefilepath);
                }

                var sourceStream = workflowfileInfo.FileByteStream;
                Console.Write("{0, -30}", "Creating/Writing Stream");
                using (var targetStream = File.Create(savefilepath))
                {
                    // The copy buffer is 1024 * 60 = 61440 bytes.
                    int numBytesToRead = 1024 * 60;
                    int numBytesRead = 0;
                    byte[] bytes = new byte[numBytesToRead];
                    // Read can return fewer bytes than the buffer holds, so only numBytesRead
                    // bytes are written each time; a return of 0 marks the end of the source
                    // stream.
                    while ((numBytesRead = sourceStream.Read(bytes, 0, bytes.Length)) != 0)
                    {
                        targetStream.Write(bytes, 0, numBytesRead);
                    }
                }

                Console.WriteLine("{0, 5}", "OK");

            }
            catch (Exception)
            {
                result.Result = false;
                return result;
            }

            Console.Write("{0, -30}", "Insert DatabaseEntry");
            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
            }
            catch (Exception)
            {
                result.Result = false;
                return result;
            }

            // Reads back the file just written, so that its XAML text can be checked for the
            // ExternUser pattern.
            var xamlContent = File.ReadAllText(savefilepath);
            // The pattern looks for a "<" followed on the same line by ":ExternUser" and later
            // "Body=". ContainsAblage receives the pattern and the text, and its boolean is stored
            // as 1 or 0 in HAS_EXTERNUSER.
            var pattern64 = "((<).*(:ExternUser).*(Body=))";
            var bHasExternUser = ContainsAblage(pattern64, xamlContent);

            var cmd = new OdbcCommand("", conn)
            {
                CommandText = "INSERT INTO WFPOOL(SYS_ID, TEMPLATE_ID, NAME, XAML, HAS_EXTERNUSER) VALUES (?,?,?,?,?)"
            };
            // The parameters follow the column list in order: the workflow id, the template id,
            // the file name without its extension as NAME, the file name with its extension as
            // XAML, and the extern-user flag.
            cmd.Parameters.AddWithValue("", workflowfileInfo.WorkflowId);
            cmd.Parameters.AddWithValue("", workflowfileInfo.TemplateId);
            cmd.Parameters.AddWithValue("", Path.GetFileNameWithoutExtension(workflowfileInfo.FileName));
            cmd.Parameters.AddWithValue("", Path.GetFileName(workflowfileInfo.FileName));
            cmd.Parameters.AddWithValue("", bHasExternUser ? 1 : 0);

            if (cmd.ExecuteNonQuery() > 0)
                Console.WriteLine("{0, 5}", "OK");
            else
                Console.WriteLine("{0, 5}", "Failed");

            conn.Close();
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Returns a single WFPOOL row by SYS_ID, joined with its template name and with the count
        /// of SYS_DMS_JOBS rows that reference it. The GROUP BY yields at most one row per SYS_ID,
        /// and the method returns null when no row matches. Flag columns map to true only when they
        /// hold exactly 1.
        /// </summary>
        public WFPoolItemInfo WFD_GetWorkflow(string sWFId)
        {
            PrintInfo(new System.Diagnostics.StackTrace());

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
            }
            catch (Exception)
            {

            }

            var cmd = new OdbcCommand("", conn)
            {
                CommandText = "SELECT WFPOOL.SYS_ID,WFPOOL.NAME as WFNAME,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV,  WFPOOL.SYSTEM_WORKFLOW, WFPOOL.WE_PRUEFUNG ,WFTEMPLATE.NAME as TEMPLATENAME, COUNT(SYS_DMS_JOBS.WF_ID) as RunningInstances FROM WFPOOL\r\nLEFT JOIN WFTEMPLATE\r\nON WFPOOL.TEMPLATE_ID = WFTEMPLATE.SYS_ID\r\nleft JOIN SYS_DMS_JOBS\r\nON WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID\r\nwhere WFPOOL.SYS_ID=?\r\nGROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME, WFPOOL.WE_PRUEFUNG"

            };
            cmd.Parameters.AddWithValue("", sWFId);
            OdbcDataReader reader = cmd.ExecuteReader();
            WFPoolItemInfo PoolItem = null;

            if (reader.Read())
            {
                PoolItem = new WFPoolItemInfo
                {

                    SYS_ID = reader["SYS_ID"].ToString(),
                    TEMPLATE_ID = reader["TEMPLATE_ID"].ToString(),
                    WFNAME = reader["WFNAME"].ToString(),
                    XAML = reader["XAML"].ToString(),
                    INACTIV = (int)reader["INACTIV"] == 1 ? true : false,
                    SYSTEM_WORKFLOW = (int)reader["SYSTEM_WORKFLOW"] == 1 ? true : false,
                    WEPruefung = (int)reader["WE_PRUEFUNG"] == 1 ? true : false,
                    TEMPLATE_NAME = reader["TEMPLATENAME"].ToString(),
                    RUNNING_INSTANCES = (int)reader["RunningInstances"]
                };

            }

            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }

            // The connection is closed only if it is open, since a failed Open above is swallowed.
            if (conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }

            return PoolItem;
        }

        /// <summary>
        /// COUNT(REVISION) counts the rows for this name whose REVISION is not null; for example,
        /// three stored revisions give 3. When no rows match, the result stays 0. When the
        /// connection cannot be opened, the result is 0 with Error set.
        /// </summary>
        public UAManagement.IntResult WFD_GetVersionCount(string sWFName)
        {
            PrintInfo(new System.Diagnostics.StackTrace());

            var retVal = new UAManagement.IntResult(0, null);
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    retVal.Error = new CManageError("Fehler bei der Verbindung zur Datenbank.");
                    return retVal;
                }

                var cmd = new OdbcCommand("", conn)
                {
                    CommandText = "select COUNT(REVISION) as REVISION from WFPOOL where NAME=?"
                };
                cmd.Parameters.AddWithValue("", sWFName);

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        retVal.Result = (int)reader["REVISION"];
                    }

                }
            }

            return retVal;

        }

        /// <summary>
        /// The derived table WF_LAST_VERSION holds the highest REVISION for each NAME, and the
        /// inner join keeps only the rows at that revision for the requested name. Only the first
        /// row read is returned. The method returns null when the connection fails or the name is
        /// unknown.
        /// </summary>
        public WFPoolItemInfoExt GetLastRevisionsFromName(string sWFName)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "WorkflowName : " + sWFName);

            WFPoolItemInfoExt PoolItem = null;
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    return PoolItem;
                }

                var cmd = new OdbcCommand("", conn)
                {
                    CommandText = "select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION,WFPOOL.WE_PRUEFUNG,\r\nWFTEMPLATE.NAME as TEMPLATENAME, COUNT(SYS_DMS_JOBS.WF_ID) as RunningInstances\r\nfrom\r\nWFPOOL \r\ninner join\r\n(\r\nselect NAME, MAX(REVISION) as REVISION from WFPOOL \r\ngroup by NAME\r\n) as WF_LAST_VERSION\r\non (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\nleft join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\nleft JOIN SYS_DMS_JOBS\r\nON WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID\r\nwhere WFPOOL.NAME = ?\r\nGROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME,WFPOOL.BASE_ID,WFPOOL.REVISION,WFPOOL.WE_PRUEFUNG\r\n\r\norder by WFPOOL.NAME"
                };
                cmd.Parameters.AddWithValue("", sWFName);

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        PoolItem = new WFPoolItemInfoExt
                        {
                            SYS_ID = reader["SYS_ID"].ToString(),
                            BASE_ID = reader["BASE_ID"].ToString(),
                            TEMPLATE_ID = reader["TEMPLATE_ID"].ToString(),
                            WFNAME = reader["NAME"].ToString(),
                            XAML = reader["XAML"].ToString(),
                            INACTIV = (int)reader["INACTIV"] == 1 ? true : false,
                            SYSTEM_WORKFLOW = (int)reader["SYSTEM_WORKFLOW"] == 1 ? true : false,
                            WEPruefung = (int)reader["WE_PRUEFUNG"] == 1 ? true : false,
                            TEMPLATE_NAME = reader["TEMPLATENAME"].ToString(),
                            REVISION = (int)reader["REVISION"],
                            RUNNING_INSTANCES = (int)reader["RunningInstances"]
                        };
                    }
                }
            }



            return PoolItem;
        }
        /// <summary>
        /// Delegates using poolItem.WFNAME, so poolItem must not be null.
        /// </summary>
        public BoolResult IsStandardWorkflow( WFPoolItemInfo poolItem)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "WorkflowName : " + poolItem.WFNAME);
            return IsWorkflowMarkedAsStandard( poolItem.WFNAME);
        }


        /// <summary>
        /// Compares the name, with exact case, against the two configured standard workflows, UC
        /// first and then UD. An unset entry is skipped, and false is returned when neither
        /// matches.
        /// </summary>
        public BoolResult IsWorkflowMarkedAsStandard( string sWFName)
        {
            PrintInfo(new System.Diagnostics.StackTrace(),  "WorkflowName : " + sWFName);
            BoolResult Result = new BoolResult(false, null);

            if (_sysContext.Data.StdWorkflowUC != null)
            {
                if (_sysContext.Data.StdWorkflowUC.WorkflowName == sWFName)
                {
                    Result.Result = true;
                    return Result;
                }

            }

            if (_sysContext.Data.StdWorkflowUD != null)
            {
                if (_sysContext.Data.StdWorkflowUD.WorkflowName == sWFName)
                {
                    Result.Result = true;
                    return Result;
                }
            }

            return Result;
        }
        /// <summary>
        /// Returns every stored revision of the named workflow, ordered by REVISION from lowest to
        /// highest. Each item carries its template name and running-instance count. An empty array
        /// comes back when the connection fails or the name has no rows.
        /// </summary>
        public WFPoolItemInfoExt[] GetAllRevisions(string sWFName)
        {

            PrintInfo(new System.Diagnostics.StackTrace());

            var pooledItems = new List<WFPoolItemInfoExt>();
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    return pooledItems.ToArray();
                }

                var cmd = new OdbcCommand("", conn)
                {
                    CommandText = "select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION,WFPOOL.WE_PRUEFUNG,\r\nWFTEMPLATE.NAME as TEMPLATENAME, COUNT(SYS_DMS_JOBS.WF_ID) as RunningInstances\r\nfrom\r\nWFPOOL \r\nleft join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\nleft JOIN SYS_DMS_JOBS\r\nON WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID\r\nwhere WFPOOL.NAME = ?\r\nGROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME,WFPOOL.BASE_ID,WFPOOL.REVISION,WFPOOL.WE_PRUEFUNG\r\norder by WFPOOL.NAME, REVISION asc"
                };
                cmd.Parameters.AddWithValue("", sWFName);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        pooledItems.Add(new WFPoolItemInfoExt
                        {
                            SYS_ID = reader["SYS_ID"].ToString(),
                            BASE_ID = reader["BASE_ID"].ToString(),
                            TEMPLATE_ID = reader["TEMPLATE_ID"].ToString(),
                            WFNAME = reader["NAME"].ToString(),
                            XAML = reader["XAML"].ToString(),
                            INACTIV = (int)reader["INACTIV"] == 1 ? true : false,
                            SYSTEM_WORKFLOW = (int)reader["SYSTEM_WORKFLOW"] == 1 ? true : false,
                            WEPruefung = (int)reader["WE_PRUEFUNG"] == 1 ? true : false,
                            TEMPLATE_NAME = reader["TEMPLATENAME"].ToString(),
                            REVISION = (int)reader["REVISION"],
                            RUNNING_INSTANCES = (int)reader["RunningInstances"]

                        });
                    }
                }
            }




            return pooledItems.ToArray();
        }
        /// <summary>
        /// Returns the latest revision of every workflow name, ordered by name, using the same
        /// MAX(REVISION) join as GetLastRevisionsFromName but with no name filter.
        /// </summary>
        public WFPoolItemInfoExt[] WFD_GetAllWorkflows470()
        {
            PrintInfo(new System.Diagnostics.StackTrace());

            var pooledItems = new List<WFPoolItemInfoExt>();
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    return pooledItems.ToArray();
                }

                var cmd = new OdbcCommand("", conn);
                cmd.CommandText = "select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION, WFPOOL.WE_PRUEFUNG,\r\nWFTEMPLATE.NAME as TEMPLATENAME, COUNT(SYS_DMS_JOBS.WF_ID) as RunningInstances\r\nfrom\r\nWFPOOL \r\ninner join\r\n(\r\nselect NAME, MAX(REVISION) as REVISION from WFPOOL \r\ngroup by NAME\r\n) as WF_LAST_VERSION\r\non (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\nleft join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\nleft JOIN SYS_DMS_JOBS\r\nON WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID\r\nGROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME,WFPOOL.BASE_ID,WFPOOL.REVISION,WFPOOL.WE_PRUEFUNG\r\n\r\norder by WFPOOL.NAME";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var wItem = (new WFPoolItemInfoExt
                        {
                            SYS_ID = reader["SYS_ID"].ToString(),
                            BASE_ID = reader["BASE_ID"].ToString(),
                            TEMPLATE_ID = reader["TEMPLATE_ID"].ToString(),
                            WFNAME = reader["NAME"].ToString(),
                            XAML = reader["XAML"].ToString(),
                            INACTIV = (int)reader["INACTIV"] == 1 ? true : false,
                            SYSTEM_WORKFLOW = (int)reader["SYSTEM_WORKFLOW"] == 1 ? true : false,
                            TEMPLATE_NAME = reader["TEMPLATENAME"].ToString(),
                            REVISION = (int)reader["REVISION"],
                            WEPruefung = (int)reader["WE_PRUEFUNG"] == 1 ? true : false,
                        });

                        // The count is parsed from its text form rather than unboxed with (int),
                        // so a count returned as a non-Int32 type still gives a number; for
                        // example a boxed Int64 of 3 yields 3, and text that will not parse leaves
                        // 0.
                        int numInstances = 0;
                        Int32.TryParse(reader["RunningInstances"].ToString(), out numInstances);
                        wItem.RUNNING_INSTANCES = numInstances;
                        pooledItems.Add(wItem);
                    }
                }
            }

            return pooledItems.ToArray();
        }


        /// <summary>
        /// Compares sBaseId with the BASE_ID of the latest revision of the workflow named
        /// sFilename. The answer has three outcomes: a result of true or false, a result of false
        /// with Error set when the database cannot be reached, or null when no such workflow or
        /// BASE_ID exists.
        /// </summary>
        public BoolResult WFD_IsSameOrigin(string sBaseId, string sFilename)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            var retVal = new BoolResult(true, null);
            var dbBaseId = string.Empty;
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {

                    retVal.Result = false;
                    retVal.Error = new CManageError("Fehler bei der Verbindung zur Datenbank.");
                    return retVal;
                }

                var cmd = new OdbcCommand("", conn)
                {
                    CommandText = "select WFPOOL.BASE_ID\r\nfrom\r\nWFPOOL \r\ninner join\r\n(\r\nselect NAME, MAX(REVISION) as REVISION from WFPOOL \r\ngroup by NAME\r\n) as WF_LAST_VERSION\r\non (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\nleft join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\nwhere WFPOOL.NAME=?",

                };
                cmd.Parameters.AddWithValue("", sFilename);

                using (var reader = cmd.ExecuteReader())
                {
                    // If the latest revision has several rows, the loop keeps the BASE_ID of the
                    // last row read.
                    while (reader.Read())
                    {
                        dbBaseId = reader["BASE_ID"].ToString();
                    }
                }

                // For example, with a stored "A1", passing "A1" gives true and passing "B2" gives
                // false. When nothing was read, or the value is blank, null is returned instead of
                // a BoolResult.
                if (!string.IsNullOrWhiteSpace(dbBaseId))
                {
                    if (sBaseId == dbBaseId)
                    {
                        retVal.Result = true;
                    }
                    else
                    {
                        retVal.Result = false;
                    }
                }
                else
                {
                    retVal = null;
                }

            }
            return retVal;
        }
        #endregion
    }
}
