/*
 * Wraps calls to the workflow approve service and runs direct ODBC queries for workflow packages,
 * searches, post-backs and access checks. Many service wrappers follow one sequence: get a client
 * through GetApproveService, probe it with IsAlive, make one call, then Disconnect. When the probe
 * fails, they throw an Exception with a German message and the original exception as its inner
 * exception. Package import unzips the file into a temporary folder only to read its XML
 * descriptor, then uploads the original file as a stream. The two export methods copy the server's
 * package stream into a local file in 60 KiB chunks. HasUserActionTaken,
 * HasUserActionTakenFromInstanceId and CanSendAsWorkflowFromArc open their own connections from
 * the system context's ConnStrUD string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;


using Infragistics.Win.UltraWinTreeNav;

using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement;
using Dralalio.ApproveService;
using Dralalio.Context;
using common_cs;
using Infragistics.Win.UltraWinToolbars;
using System.Collections;
using UAManagement.Serializer;
using UAManagement.Capture;
using common_cs.WFJobManagment;
using UAManagement.Server;

using System.Data.Odbc;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Returns the alias archive groups the service reports for a workflow instance. A failure
        /// to get a client, a non-blank error text from GetApproveService, or an exception from the
        /// call yields an empty array instead of an exception.
        /// </summary>
        public IEnumerable<Dralalio.ApproveService.ArchivGroup> GetAvailableAliasArchivGroups(string sWFInstanceId)
        {
            var result = new List<ApproveService.ArchivGroup>();
            Dralalio.ApproveService.IApproveService client = null;
            try
            {
                string strErr = null;
                // The out overload reports setup problems as text, and a non-blank strErr ends the
                // method early with nothing fetched.
                client = GetApproveService(out strErr);
                if (!string.IsNullOrWhiteSpace(strErr))
                    return result.ToArray();
            }
            catch
            {
                return result.ToArray();
            }
            try
            {
                result.AddRange(client.GetAvailableAliasArchivGroups(sWFInstanceId));
                // Disconnect is reached only when the call returns; the groups are already copied
                // into the local list by then.
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            catch (Exception ex)
            {
                return result.ToArray();
            }
            return result.ToArray();
        }

        /// <summary>
        /// Imports a workflow package file. It checks the size, reads the WorkflowExportData.xml
        /// descriptor from a temporary extraction, and chooses whether the server should append to
        /// an existing data template or build a new one. It then uploads the whole original file.
        /// Failures before the upload come back as ErrorFlag plus a German ErrorMessage rather than
        /// as exceptions.
        /// </summary>
        public ApproveService.ImportWorkflowResult ImportPackage(FileInfo fiWorkflowPackage, bool bTryUseExistingTemplate=true)
        {
            ImportWorkflowResult result = new ImportWorkflowResult();
            Dralalio.ApproveService.IApproveService client = null;
            // If the service check fails, the fresh result with its default fields is returned.
            if (!CheckWorkflowService())
                return result;
            client = GetApproveService();
            // The limit is 1024*1024*100 = 104,857,600 bytes. A file of 104,857,601 bytes or more
            // gets FILE_TOO_BIG before any unzipping.
            if (fiWorkflowPackage.Length > (1024 * 1024) * 100)
            {
                //Workflow-Paket zu groß
                result.ErrorFlag = ImportWorkflowPackageError.FILE_TOO_BIG;
                return result;
            }
            ImportWorkflowPackageInfo importInfo = new ImportWorkflowPackageInfo();
            importInfo.FileName = fiWorkflowPackage.Name;
            string sTempDirectory = string.Empty;
            try
            {
                Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile(fiWorkflowPackage.FullName);
                // A GUID in "N" format is 32 hex digits without dashes, giving each import its own
                // folder name under the temp path.
                string sTempFolder = Guid.NewGuid().ToString("N");
                sTempDirectory = Path.Combine(Path.GetTempPath(), sTempFolder);
                try
                {
                    // Creation failures are swallowed; a missing folder later shows up as a
                    // missing descriptor and CREATE_DATA_OBJECT.
                    if (!Directory.Exists(sTempDirectory))
                        Directory.CreateDirectory(sTempDirectory);
                }
                catch (Exception)
                {
                    //Nothing to do
                }
                try
                {
                    // The trailing separator makes the prefix test below match only paths inside
                    // the folder, so a sibling folder named "<guid>x" does not pass as inside
                    // "<guid>".
                    string sBaseDirectory = Path.GetFullPath(sTempDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    foreach (Ionic.Zip.ZipEntry entry in zipFile)
                    {
                        // Each entry name is resolved against the temp folder. A name whose ".."
                        // segments climb out of it loses the base prefix and is skipped rather
                        // than extracted. Example: "../a.xml" resolves to the temp path plus
                        // "a.xml", which fails the check.
                        string sTargetPath = Path.GetFullPath(Path.Combine(sTempDirectory, entry.FileName));
                        if (!sTargetPath.StartsWith(sBaseDirectory, StringComparison.OrdinalIgnoreCase))
                            continue;
                        entry.Extract(sTempDirectory);
                    }
                    // Errors while extracting are swallowed, so a partly extracted package still
                    // goes on to the descriptor check below.
                    zipFile.Dispose();
                }
                catch (Exception)
                {
                    //Nothing to do
                }
                
            }
            catch (Ionic.Zip.ZipException)
            {
                //Workflowpaket kann nicht geöffnet werden
                result.ErrorFlag = ImportWorkflowPackageError.UNZIP_PACKAGE;
                // Only a ZipException raised while opening the archive ends the import with
                // UNZIP_PACKAGE; extraction errors are caught by the inner try and never reach
                // this handler.
                result.ErrorMessage = "Fehler beim entpacken des Workflowpakets.";
                return result;
            }
            TemplateContainer container = null;
            // The descriptor must sit at the root of the package; no other extracted file is read.
            string sDataFile = Path.Combine(sTempDirectory, "WorkflowExportData.xml");
            if (File.Exists(sDataFile))
            {
                try
                {
                    // A deserialization failure returns CREATE_DATA_OBJECT with the full exception
                    // text appended to the message.
                    container = CXmlSerializer.Deserialize<TemplateContainer>(sDataFile);
                }
                catch (Exception ex)
                {
                    result.ErrorFlag = ImportWorkflowPackageError.CREATE_DATA_OBJECT;
                    result.ErrorMessage = "Fehler beim Erstellen des Daten-Objekts.\n\nDetails : " + ex.ToString();
                    return result;
                }
                // The temp folder is removed only after the descriptor is held in memory; a failed
                // delete is ignored.
                try
                {
                    //Temp-Verzeichnis entfernen
                    if (Directory.Exists(sTempDirectory))
                        Directory.Delete(sTempDirectory, true);
                }
                catch (Exception)
                {
                    //Nothing to do
                }
            }
            // The container is still null here when the descriptor file was not found.
            if (container == null)
            {
                result.ErrorFlag = ImportWorkflowPackageError.CREATE_DATA_OBJECT;
                result.ErrorMessage = "Fehler beim Erstellen des Daten-Objekts.";
                return result;
            }
            // With bTryUseExistingTemplate set, a same-named server template whose fields pass
            // CompareTemplates gives APPEND, and one that fails gives BUILD_NEW. When no such
            // template exists, the option is left as ImportWorkflowPackageInfo initialises it.
            if (bTryUseExistingTemplate)
            {
                //Prüfen ob Datentemplate bereits vorhanden ist
                var bResult = client.WFD_DataTemplateExists(container.DataTemplate.Name);
                var tempResult = new BoolResult(false);
                // Both a true Result and a null Error are required, so an error from the existence
                // check is treated as not present.
                if (bResult.Result && bResult.Error == null)
                {
                    //Datentemplate bereits vorhanden
                    var templates = client.WFD_GetDataTemplates();
                    // The match uses string ==, an ordinal, case-sensitive comparison, and only
                    // the first matching template is used.
                    var currentTemplate = templates.Where(c => c.Name == container.DataTemplate.Name).FirstOrDefault();
                    if (currentTemplate != null)
                    {
                        // The server template's DataFields are loaded by its Guid and set on it
                        // before it is compared with the package template.
                        currentTemplate.DataFields = client.WFD_DataTemplate_GetDataFields(currentTemplate.Guid);
                        tempResult = client.CompareTemplates(container.DataTemplate, currentTemplate);
                        if (!tempResult.Result)
                        {
                            importInfo.ImportTemplateOption = ImportWorkflowTemplateOption.BUILD_NEW;
                        }
                        else
                        {
                            //Datentemplate enthaelt alle Felder
                            importInfo.ImportTemplateOption = ImportWorkflowTemplateOption.APPEND;
                        }
                    }
                }
            }
            else
            {
                importInfo.ImportTemplateOption = ImportWorkflowTemplateOption.BUILD_NEW;
            }
            List<string> lWorkflowsToImport = new List<string>();
            // Each workflow in the package is identified to the server by its pool item SYS_ID,
            // and every one of them is requested.
            foreach (var wf in container.Workflows)
            {
                lWorkflowsToImport.Add(wf.PoolItemInfo.SYS_ID);
            }
            importInfo.WorkflowsToImport = lWorkflowsToImport.ToArray();
            try
            {
                // The original package file, not the extracted folder, is streamed to the server
                // as FileByteStream.
                using (FileStream fs = new FileStream(fiWorkflowPackage.FullName, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        importInfo.FileByteStream = fs;
                        // An exception from the import call is reported in the ErrorMessage of
                        // the result created at the start.
                        result = client.ImportWorkflowPackage(importInfo);
                    }
                    catch (Exception ex)
                    {
                        result.ErrorMessage = "Fehler beim Importieren des Workflowpakets.\n\nDetails : " + ex.ToString();
                    }
                    finally
                    {
                        // The client is disconnected whether the upload returned or threw.
                        Dralalio.Workflow.Helper.Disconnect(client);
                    }
                }
            }
            catch (Exception)
            {
                //Wird schon im Server gehandhabt
                return result;
            }
            return result;
        }

        /// <summary>
        /// Asks the server to build an export package for one workflow and copies the returned
        /// stream into sDestinationFileName. Blank arguments throw ArgumentNullException. An
        /// unavailable service or an unknown workflow returns an empty result, and failures during
        /// export or writing are reported through result.Error.
        /// </summary>
        public WorkflowPackageResult GetWorkflowPackage(string sWorkflowId, string sDestinationFileName)
        {

            if (string.IsNullOrWhiteSpace(sWorkflowId))
                throw new ArgumentNullException("WorkflowId darf nicht null oder leer sein.");

            if (string.IsNullOrWhiteSpace(sDestinationFileName))
                throw new ArgumentNullException("DestinationName darf nicht null oder leer sein.");

            WorkflowPackageInfo container = null;
            WorkflowPackageResult result = new WorkflowPackageResult();
            if (!CheckWorkflowService())
                return result;
            //Workflow-Container holen
            var client = GetApproveService();
            // A null template means the workflow could not be loaded, and the empty result is
            // returned.
            var template = client.WFD_GetWorkflow(sWorkflowId);
            if (template == null)
            {
                //Workflow kann nicht geladen werden.
                return result;
            }

            var request = new ExportWorkflowPackageRequest();
            request.PoolItem = template;
            request.bIgnoreErrors = false;
            try
            {
                container = client.GetWorkflowExportPackage(request);
                // The server's Error and WorkflowInfo are copied before the file is written, so
                // they are returned even if writing fails.
                result.Error = container.Error;
                result.WorkflowInfo = container.WorkflowInfo;
            }
            catch (Exception ex)
            {
                // After an export exception, the returned Error carries PACKAGE_CREATION and no
                // file is created.
                result.Error.ErrorMessage = "Fehler bei der Erstellung des Exportpakets.";
                result.Error.PackageInfoError = ExportPackageInfoError.PACKAGE_CREATION;
                return result;
            }
            finally
            {
                // This finally runs right after the export request, before the package stream is
                // read below.
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            try
            {
                // FileMode.Create overwrites an existing destination file.
                using (FileStream fs = new FileStream(sDestinationFileName, FileMode.Create, FileAccess.Write))
                {

                    // Chunks are 1024*60 = 61,440 bytes, and only count bytes are written each
                    // pass. Example: a 150,000-byte package is copied as 61,440 + 61,440 + 27,120
                    // bytes, then Read returns 0 and the loop ends.
                    const int chunkSize = 1024 * 60;
                    byte[] read = new byte[chunkSize];
                    for (; ; )
                    {
                        int count = container.FileByteStream.Read(read, 0, chunkSize);
                        if (count == 0)
                        {
                            break;
                        }
                        fs.Write(read, 0, count);
                    }
                    fs.Close();
                    // FileName is set only after the whole stream was copied, so a set FileName
                    // marks a complete write.
                    result.FileName = sDestinationFileName;
                }
            }
            catch (Exception ex)
            {
                // A write failure keeps the Error object from the export and overwrites its
                // message and PackageInfoError.
                result.Error.ErrorMessage = "Fehler bei schreiben des Exportpakets.";
                result.Error.PackageInfoError = ExportPackageInfoError.PACKAGE_CREATION;
            }
            return result;
        }

        //Holt den Vorlagenexport-Container und schreibt ihn in die angegebene Datei
        public TemplatePackageResult GetTemplatePackage(string sTemplateId, string sDestinationFileName)
        {
            // Unlike GetWorkflowPackage, the service calls up to the copy are outside any try, so
            // exceptions from fetching the template or building the package reach the caller.
            if (string.IsNullOrWhiteSpace(sTemplateId))
                throw new ArgumentNullException("TemplateId darf nicht null oder leer sein.");
            if (string.IsNullOrWhiteSpace(sDestinationFileName))
                   throw new ArgumentNullException("DestinationFile darf nicht null oder leer sein.");

            TemplatePackageResult result = new TemplatePackageResult();
            if (!CheckWorkflowService())
                return result;

            var client = GetApproveService();
            //Template-Container holen
            var template = client.WFD_GetDataTemplate(sTemplateId);
            var request = new ExportTemplatePackageRequest();
            request.DataTemplate = template;
            request.bIgnoreErrors = false;
            var container = client.GetTemplateExportPackage(request);
            // WorkflowErrorCount, WorkflowInfo and Error come straight from the server's container
            // before the stream is copied.
            result.WorkflowErrorCount = container.WorkflowErrorCount;
            result.WorkflowInfo = container.WorkflowInfo;
            result.Error = container.Error;
            try
            {
                using (FileStream fs = new FileStream(sDestinationFileName, FileMode.Create, FileAccess.Write))
                {

                    // Same 61,440-byte chunk copy as in GetWorkflowPackage; FileName is set only
                    // when the copy finishes.
                    const int chunkSize = 1024 * 60;
                    byte[] read = new byte[chunkSize];
                    for (; ; )
                    {
                        int count = container.FileByteStream.Read(read, 0, chunkSize);
                        if (count == 0)
                        {
                            break;
                        }
                        fs.Write(read, 0, count);
                    }
                    fs.Close();
                    result.FileName = sDestinationFileName;
                }
            }
            catch (Exception ex)
            {
                result.Error.ErrorMessage = "Fehler bei schreiben des Exportpakets.";
                result.Error.PackageInfoError = ExportPackageInfoError.PACKAGE_CREATION;
                return result;
            }
            finally
            {
                // Here the client stays connected until the stream was fully copied or the write
                // failed.
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            return result;
        }

        /// <summary>
        /// Prüfen ob der Nutzer in der Gruppe WF-Archivrecherche ist und die Aufgabe fuer ihn sichtbar ist.
        /// </summary>
        /// <param name="sKuerzel">BenutzerId des aktuellen Benutzers</param>
        /// <param name="docUID">Id des Dokuments.</param>
        /// <param name="con">OdbcConnection</param>
        public bool HasWorkflowArchivRechercheAccess(string sKuerzel,string docUID, System.Data.Odbc.OdbcConnection con)
        {
            //Prüfen ob der Nutzer in der Gruppe ist.
            var wfGruppeResult = UAManagement.FENSAREX.Gruppe.IsUserInGroup(sKuerzel, "WF-Archivrecherche" ,con);
            // Group membership is checked first with the caller's connection; only members go on
            // to the decision lookup, which opens its own connections.
            if (wfGruppeResult.Result == false)
                return false;

            //Prüfen ob der Nutzer schonmal ein Aufgabe hatte.
            var result = HasUserActionTaken(sKuerzel, docUID);
            // Both checks must pass; a failing BoolResult is reduced to false and its message is
            // not passed on.
            if(result.Result == false)
                return false;

            return true;
        }

        /// <summary>
        /// Full-text search limited by user and validity range. An unreachable service raises an
        /// Exception with the German message, and errors from the search itself propagate
        /// unchanged.
        /// </summary>
        public ApproveService.FulltextSearchResult[] SearchFulltextExt(string sSearchString,string sKuerzel, ApproveService.FullTextSearchSearchTypes type,DateTime validFrom, DateTime validTo)
        {
            List<ApproveService.FulltextSearchResult> result = new List<ApproveService.FulltextSearchResult>();
            ApproveService.IApproveService client = null;
            try
            {
                client = GetApproveService();
                try
                {
                    // IsAlive serves only as a probe; its return value is unused, and only whether
                    // it throws matters.
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("WorkflowServer steht nicht zur Verfügung.", ex);
                }
                result.AddRange(client.SearchFulltextExt(sSearchString, sKuerzel,type,validFrom,validTo));
                // Disconnect is reached only when the search returns; the empty finally does not
                // close the client.
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result.ToArray();
        }

        /// <summary>
        /// Prüft ob der Nutzer schonmal einen Workflow bearbeitet hat, ohne die UserGroups zu beachten.
        /// In der Regel sollte hier auch noch die UserGroup mit beachtet werden.
        /// Die UserGroup hat man aus der WF-Search
        /// </summary>
        public UAManagement.BoolResult HasUserActionTaken(string sKuerzel, string docUID)
        {
            // Opens its own connection to find the workflow instance under which document docUID
            // was archived.
            using(OdbcConnection con = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                var cmd = new OdbcCommand("select WF_INSTANCEID from SYS_WF_ARC where DOC_ARCHIVID=?",con);
                // ODBC binds "?" placeholders by position, so the empty parameter name works and
                // the order of AddWithValue calls must match the placeholders.
                cmd.Parameters.AddWithValue("", docUID);

                using(var reader =  cmd.ExecuteReader())
                {
                    // Only the first row is used; a document linked to several instances is judged
                    // by whichever row the database returns first.
                    if(reader.Read())
                    {
                        return HasUserActionTakenFromInstanceId(sKuerzel , reader["WF_INSTANCEID"].ToString());
                    }

                    // No linked instance gives false with an empty message.
                    return new UAManagement.BoolResult(false, "");
                }
            }
        }

        /// <summary>
        /// True when SYS_WF_DECISIONS holds at least one decision by sKuerzel whose instance is
        /// sWfInstanceId and also appears in SYS_WF_ARC. The right join keeps the user's decisions,
        /// and the WHERE clause drops those without a matching archive row.
        /// </summary>
        public UAManagement.BoolResult HasUserActionTakenFromInstanceId(string sKuerzel, string sWfInstanceId)
        {
            // Opens a separate connection even when called from HasUserActionTaken, whose
            // connection is still open.
            using(OdbcConnection con = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                //Workflow ermitteln, bei dem der Benutzer bereits eine Aufgabe hatte.
                string sqlCMD = string.Format(@"SELECT * FROM SYS_WF_ARC 
right join
(
    select * from SYS_WF_DECISIONS  where SYS_WF_DECISIONS.KUERZEL = ?
) as WF_DECISION on WF_DECISION.WF_INSTANCEID = SYS_WF_ARC.WF_INSTANCEID  where WF_DECISION.WF_INSTANCEID is not null and SYS_WF_ARC.WF_INSTANCEID=?");

                var cmd = new OdbcCommand(sqlCMD, con);
                // Parameters follow placeholder order: first the user for the subquery, then the
                // instance ID for the outer filter. Swapping them would compare the user against
                // instance IDs.
                cmd.Parameters.AddWithValue("", sKuerzel );
                cmd.Parameters.AddWithValue("", sWfInstanceId);

                using(var reader =  cmd.ExecuteReader())
                {
                    // The existence of any row is the answer; no column is read.
                    if(reader.Read())
                    {
                        return new UAManagement.BoolResult(true , null);
                    }

                    return new UAManagement.BoolResult(false, null);
                }
            }
        }

        /// <summary>
        /// Same sequence as SearchFulltextExt without user and date range; the service's strings
        /// are copied into a new array.
        /// </summary>
        public string[] SearchFulltext(string sSearchString, ApproveService.FullTextSearchSearchTypes type)
        {
            List<string> result = new List<string>();
            ApproveService.IApproveService client = null;
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("WorkflowServer steht nicht zur Verfügung.", ex);
                }
                result.AddRange(client.SearchFulltext(sSearchString,type));
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns the strings from the service's GetFields call, copied into a new array; an
        /// unreachable service throws with the German message.
        /// </summary>
        public string[]  GetFields()
        {
            List<string> result = new List<string>();
            ApproveService.IApproveService client = null;
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }
                result.AddRange(client.GetFields());
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result.ToArray();
        }

        /// <summary>
        /// Asks the service to delete a post-back for an instance. A setup error text from
        /// GetApproveService is not thrown; it comes back as a result with an empty Result and a
        /// CManageError holding that text.
        /// </summary>
        public UAManagement.StringResult DeletePostBack(string sWFInstanceID, string sKuerzel, string sReason, UAManagement.WaWiTriggerType triggerTyp)
        {
            // The initial result carries the instance ID as Result and no error.
            UAManagement.StringResult result = new UAManagement.StringResult(sWFInstanceID, null);
            ApproveService.IApproveService client = null;
            try
            {
                string errorMsg;
                client = GetApproveService(out errorMsg);
                if (!string.IsNullOrWhiteSpace(errorMsg))
                {
                    result.Result = string.Empty;
                    result.Error = new UAManagement.CManageError(errorMsg);
                    return result;
                }
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    result.Result = string.Empty;
                    result.Error = new UAManagement.CManageError(ex.ToString());
                }
                // The service's StringResult replaces the local one as a whole.
                result = client.DeletePostBack(sWFInstanceID, sKuerzel, sReason, triggerTyp);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// Sends a post-back for an instance with type, date, reason and trigger key. The service's
        /// StringResult is returned as received, and an unreachable service throws.
        /// </summary>
        public UAManagement.StringResult PostBackWorkflow(string sWFInstanceId, string sKuerzel, UAManagement.WaWiPostBackType postbackType, DateTime dt, string sReason,  string sTriggerKey)
        {
            UAManagement.StringResult result = new UAManagement.StringResult(sWFInstanceId, null);
            ApproveService.IApproveService client = null;
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }
                result = client.PostBackWorkflow(sWFInstanceId, sKuerzel, postbackType, dt, sReason, sTriggerKey);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }


        /// <summary>
        /// Resolves a deep link ID to invited job info through the service and returns the CJobInfo
        /// as the service delivers it.
        /// </summary>
        public ApproveService.CJobInfo GetInvitedJobInfoFromDeepLinkId(string sDeepLinkID)
        {
            ApproveService.IApproveService client = null;
            ApproveService.CJobInfo result = null;
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }
                result = client.GetInvitedJobInfoFromDeepLinkId(sDeepLinkID);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// Deletes workflow history from the archive for the given nMandNr and nKanzlei; the
        /// service's BoolResult replaces the local one entirely.
        /// </summary>
        public UAManagement.BoolResult DeleteWorkflowHistoryByMandantFromArc(int nMandNr, int nKanzlei)
        {
            ApproveService.IApproveService client = null;
            UAManagement.BoolResult result = new UAManagement.BoolResult(true);
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = client.DeleteWorkflowHistoryByMandantFromArc(nMandNr, nKanzlei);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// Same wrapper sequence for DeleteByMandant; the returned BoolResult is the service's.
        /// </summary>
        public UAManagement.BoolResult DeleteByMandant(int nMandNr, int nKanzlei)
        {
            ApproveService.IApproveService client = null;
            UAManagement.BoolResult result = new UAManagement.BoolResult(true);
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = client.DeleteByMandant(nMandNr, nKanzlei);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// Same wrapper sequence for DeleteTrackingRecords with the given nMandNr and nKanzlei.
        /// </summary>
        public UAManagement.BoolResult DeleteTrackingRecords(int nMandNr, int nKanzlei)
        {
            ApproveService.IApproveService client = null;
            UAManagement.BoolResult result = new UAManagement.BoolResult(true);
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result = client.DeleteTrackingRecords(nMandNr, nKanzlei);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// HasWorkflows on the service returns a bool, so only Result is set and the rest of the
        /// local BoolResult(true) keeps its constructor values.
        /// </summary>
        public UAManagement.BoolResult HasWorkflows(int nMandNr, int nKanzlei)
        {
            ApproveService.IApproveService client = null;
            UAManagement.BoolResult result = new UAManagement.BoolResult(true);
            try
            {
                client = GetApproveService();
                try
                {
                    client.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                result.Result = client.HasWorkflows(nMandNr, nKanzlei);
                Dralalio.Workflow.Helper.Disconnect(client);
            }
            finally
            {
                //nothing todo
            }
            return result;
        }

        /// <summary>
        /// Decides whether an archived document can be sent as a workflow. It finds a document
        /// among all rows sharing the UID_BASE of sUID_THIS. It then blocks sending while that
        /// document's folder is in capture, a job or a workflow, returning false with a German
        /// message naming the document and user. It returns true when no row yields a document, or
        /// when no batch record exists for the folder's batch ID. Any exception gives false.
        /// </summary>
        public UAManagement.BoolResult CanSendAsWorkflowFromArc(string sUID_THIS, CUserContext usrContext)
        {
            UAManagement.BoolResult result = new UAManagement.BoolResult(true);
            try
            {
                string sName = string.Empty;
                using (OdbcConnection con = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    CDocumentData doc = null;
                    if (doc == null)
                    {

                        string sUID_BASE = string.Empty;
                        OdbcCommand command = new OdbcCommand("", con);

                        // Maps sUID_THIS to its base UID and display name A_NAME; with no row,
                        // both stay empty.
                        command.CommandText = @"select UID_BASE, A_NAME from SYS_SUCHTAB where UID_THIS=?";

                        command.Parameters.AddWithValue("", sUID_THIS);

                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                sUID_BASE = reader["UID_BASE"].ToString();
                                sName = reader["A_NAME"].ToString();
                            }
                        }

                        // Searches SYS_SUCHTAB for every row sharing the base UID, capped at the
                        // user's VIEW_MAXTREFFER. Single quotes are doubled so the value stays one
                        // SQL string literal, e.g. O'B becomes 'O''B'.
                        var dt = new common_cs.SuchTabTypedExt(
                            new FelderbeschrBase[] { new FelderbeschrBase("UID_THIS", (int)UAManagement.Archiv.ArchivSpaltenTyp.NFT_Long), new FelderbeschrBase("UID_BASE", (int)UAManagement.Archiv.ArchivSpaltenTyp.NFT_Long) },
                            null,
                            string.Format("SYS_SUCHTAB.UID_BASE='{0}'", sUID_BASE.Replace("'", "''")),
                            usrContext.Data.VIEW_MAXTREFFER,
                            true,
                            common_cs.STT_GLB_SETTINGS.FromUserContext(usrContext),
                            false);
                            

                        // The first row whose archive ID resolves to a document wins; later rows
                        // are not examined.
                        foreach (System.Data.DataRow row in dt.Rows)
                        {
                            Console.WriteLine("UID_THIS :" + row[0].ToString());
                            doc = Document.GetByArchivId(row[0].ToString(),con);
                            if (doc != null)
                                break;
                        }
                    }                 
                    


                    // No document found means nothing blocks sending.
                    if (doc == null)
                    {
                        return new UAManagement.BoolResult(true, null);
                    }

                    UAManagement.Capture.FolderInfo folder = null;
                    // The document's MAPPEN_ID selects its folder; a missing folder counts as an
                    // unexpected error and blocks sending.
                    folder = UAManagement.Capture.Folder.GetById(doc.MAPPEN_ID , con);

                    if (folder == null)
                        return new UAManagement.BoolResult(false, "Unerwarteter Fehler beim Ermitteln der Erfassungsdaten zu dem Dokument.");


                    string errFormat = "";
                    string sUser = "";
                    string moduleName = "";
                    bool b = false;
                    // A folder without STAPEL_ID always blocks sending, and the recipient from
                    // SYS_DMS_INFO2 is named in the message.
                    if (string.IsNullOrWhiteSpace(folder.STAPEL_ID))
                    {
                        string user = string.Empty;
                        int mod = 0;
                        int empf_art = 0;
                        // Uses a second connection for this lookup while the first stays open.
                        using (OdbcConnection con2 = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
                        {
                            con2.Open();
                            OdbcCommand command = new OdbcCommand("", con2);
                            command.CommandText = @"select * from SYS_DMS_INFO2 where FOLDER_ID=?";
                            command.Parameters.AddWithValue("", folder.ID);

                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    user = reader["AN"].ToString();
                                    // TryParse leaves 0 when MODUL or EMPFAENGER_ART is not an
                                    // integer or when no row was read.
                                    int.TryParse(reader["MODUL"].ToString(), out mod);
                                    int.TryParse(reader["EMPFAENGER_ART"].ToString(), out empf_art);                                    
                                }

                            }

                            moduleName = "";
                            switch ((UniarchModul)mod)
                            {
                                case UniarchModul.unides:
                                    moduleName = "Unides";
                                    break;
                                case UniarchModul.unicapture:
                                    moduleName = "Unicapture";
                                    break;
                            }

                            // For recipient kind 1, the raw AN value is replaced by the user's
                            // combined string when the lookup reports no error.
                            if (empf_art == 1)//USER
                            {
                                var consumer = UAManagement.FENSAREX.User.GetById(user, con2);
                                if (consumer.Error == null)
                                    user = consumer.CombinedUserString;
                                else
                                    user = user;
                            }

                        }
                        // sName here is the A_NAME from the first SYS_SUCHTAB lookup, empty if
                        // that row was missing.
                        errFormat = string.Format("Die Heftung kann nicht versendet werden, da diese oder eine der Revisionen sich in einem Vorgang befindet.Name: \"{0}\"\n\nBenutzer: \"{1}\".", sName, user);
                        return new UAManagement.BoolResult(false,errFormat);
                    }
                    


                    // The folder has a batch ID here. A lookup error blocks sending with its
                    // message, and a null batch falls through to the final true.
                    UAManagement.Capture.StapelInfo stapel = UAManagement.Capture.Stapel.GetById(folder.STAPEL_ID , con);
                    if (stapel != null && stapel.Error != null)
                        return new UAManagement.BoolResult(false, stapel.Error.ErrorMsg);

                    if (stapel != null && stapel.Error == null)
                    {
                        // The message shows the combined user string, falling back to the raw
                        // USER_ID when the user lookup reports an error.
                        var consumer = UAManagement.FENSAREX.User.GetById(stapel.USER_ID,con);
                        sUser = stapel.USER_ID;
                        if (consumer.Error != null)
                            sUser = stapel.USER_ID;
                        else
                            sUser = consumer.CombinedUserString;

                        int mod = (int)UniarchModul.NONE;

                        string log = "";
                        // Job batches take the module and server type from the job store. A
                        // WCFJobServer job is reported as in a job and any other server type as in
                        // a workflow, and b leaves the batch name out of the message.
                        if (stapel.ART == (int)UAManagement.Capture.ECaptureStapelArt.Job)
                        {
                            DBJobStore js = new DBJobStore(this._sysContext);
                            UAManagement.Jobs.JSJobInfo jInfo = js.GetJobInfoByFolderId(folder.ID,con);
                            mod = jInfo.WfModul;
                            if (jInfo.SERVERTYP == WCFServerType.WCFJobServer)
                                log = "in einem Job";
                            else
                                log="in einem Workflow";
                            b = true;
                        }
                        else
                        {
                            // Other batches report their own MODUL and the capture state.
                            mod = stapel.MODUL;
                            log="in der Erfassung";
                        }
                        

                        moduleName = "";
                        switch ((UniarchModul)mod)
                        {
                            case UniarchModul.unides:
                                moduleName = "Unides";
                                break;
                            case UniarchModul.unicapture:
                                moduleName = "Unicapture";
                                break;
                            case UniarchModul.unime:
                            case UniarchModul.unimeplus:
                                moduleName = "UniWeb";
                                break;

                        }
                        // Example: a capture batch named S1 gives the message ending in Stapel:
                        // "S1", while a job batch gives the shorter form without that line.
                        if(!b)
                            errFormat = string.Format("Die Heftung kann nicht versendet werden, da sich diese oder eine der Revisionen {0} befindet.\n\nName: \"{1}\"\nBenutzer: \"{2}\"\nStapel: \"{3}\".",  log, sName, sUser, stapel.NAME);
                        else
                            errFormat = string.Format("Die Heftung kann nicht versendet werden, da sich diese oder eine der Revisionen {0} befindet.\n\nName: \"{1}\"\nBenutzer: \"{2}\".",  log, sName, sUser);
                        return new UAManagement.BoolResult(false, errFormat);
                    }

                }

            }
            catch (Exception ex)
            {
                // Any exception, including from the database or the job store, becomes false with
                // the full exception text.
                return new UAManagement.BoolResult(false, "Unerwarteter Fehler beim Ermitteln der Erfassungsdaten zu dem Dokument: " + ex.ToString() );
            }
            // Reached only when the folder's batch ID has no batch record, since every other path
            // returns earlier.
            return result;
        }
    }


}
