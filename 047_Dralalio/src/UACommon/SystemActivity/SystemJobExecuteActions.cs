/*
 * Runs the background system jobs that a job server takes from the job store. The string overload
 * of Execute deserializes a JobData and the SystemJobInfo carried in its ExtMetaData. The
 * three-argument Execute then dispatches on SystemJobType to one public handler per job kind. The
 * handlers cover workflow auto-archiving, external Fibu imports and exports, rule-mask XML export,
 * e-mailing archive documents, CSV export of an archive search, save-as of pages or documents, and
 * XML capture export. Many handlers write into a downloadable-content folder whose database entry
 * is found by the job instance ID; at the end they set the entry to Done, or to Failed where the
 * handler tracks failure, and set UNSEEN_BY_USER to 1. The Fibu path reports problems as
 * BoolResult values that ExecuteExternFibu folds into the job record, while the other handlers
 * throw, and the string-based Execute logs these and rethrows them wrapped.
 */
using DatevConnectApiClient.Models;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.CAbgleich;
using UAManagement.Capture;
using UAManagement.DownloadableContent;
using UAManagement.Email;
using UAManagement.Fibu;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.Serializer;
using Dralalio.UAServiceLib;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;
using Dralalio.UACommonUD.CustomFibus.Integra;
using Dralalio.UACommonUD.ExportDialoge.Datev;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP;
using Dralalio.UACommonUD.FileConnectors.Datev.XML50;
using Dralalio.UACommonUD.FileConnectors.Datev.XML60;
using Dralalio.UACommonUD.FileConnectors.Integra;
using Dralalio.UACommonUD.Konten;
using Dralalio.UACommonUD.UADocPrinter;
using common_cs;
using common_cs.WFJobManagment;
using System.Data;
using Dralalio.ApproveService;
using Dralalio.DB.DsKontenTableAdapters;
using Dralalio.DB.DsLieferantenTableAdapters;

using Dralalio;

namespace Dralalio.UACommon.SystemActivity
{
    /// <summary>
    /// The class has only static methods and one nested enum and no fields. Everything a job needs
    /// therefore arrives in the CSystemContext, JobData and SystemJobInfo arguments, and helpers
    /// pass contexts along explicitly instead of keeping them between calls.
    /// </summary>
    public class SystemJobExecuteActions
    {
        /// <summary>
        /// Archives the first item of the workflow folder named by jobData.StrFolderGuid and stores
        /// its archive ID as WF_END_ARCHIVID for the workflow instance. It then reports the archive
        /// outcome to the WorkflowManager and removes the job from DBJobStore. When the folder
        /// cannot be reloaded or holds no items, the method returns without submitting anything and
        /// without deleting the job.
        /// </summary>
        public static void ExecuteArchiveWF(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            // The arguments come from the serialized args data inside SystemJobInfo. Modul is cast
            // straight to UniarchModul, and WFInstanceId must later parse as a Guid for the submit
            // call.
            ArchiveWorkflowJobRequest jobRequest = systemJobInfo.GetJobArgsData<ArchiveWorkflowJobRequest>();

            // The stack is fetched, flagged as structure-loaded, registered with the manager and
            // made the active stack before ReloadFolderFromDB is called on it. DeleteJob and
            // ExecuteXMLCapExport repeat the same setup sequence.
            var systemStackManager = new CSystemStackManager(sysContext, "5973916284575656", (UniarchModul)jobRequest.Modul);
            var systemStack = systemStackManager.GetSystemStack(false);
            systemStack.IsStructLoaded = true;
            systemStackManager.Add(systemStack, true);
            systemStackManager.ActiveStackUid = systemStack.Guid;
            using (OdbcConnection odbcConnection = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                // This open connection serves only the SYS_WF_ARC update further down; archiving
                // and the workflow submit use their own access paths.
                odbcConnection.Open();
                //Ordner aus DB laden
                CFolder workflowFolder = systemStack.ReloadFolderFromDB(jobData.StrFolderGuid);

                //Wenn es in der Mappe min. ein Element gibt
                if (workflowFolder != null && workflowFolder.ItemCollection.Count != 0)
                {
                    // Only the first item of the folder is archived, and any further items stay
                    // untouched. The folder key passed to AutoArchiveIntern is a fixed string, so
                    // every workflow archived here lands under the same target.
                    CCapUDDocument archivedDoc = workflowFolder.ItemCollection[0] as CCapUDDocument;
                    //Archiv erstellen
                    CCapUDDocument.ArchivierenInternResult archiveResult = archivedDoc.AutoArchiveIntern("SYSTEM:WORKFLOWS:UNGEBUNDEN");
                    // res keeps the AutoArchiveIntern outcome. Only ArchivierenInternResult.OK is
                    // later sent to the workflow as Value true; any other result is sent as false.
                    var res = archiveResult;

                    //Die End-Archiv-ID im Workflow-Schema setzen, damit in den PrevData ein Archiv-Link gebildet werden kann.

                    //In die DB schreiben
                    //WF_END_ARCHIVID schreiben
                    archivedDoc.WF_END_ARCHIVID = archivedDoc.ArchivID;
                    // The command uses positional '?' markers. ODBC binds parameters by position,
                    // not by name, so the empty parameter names are fine, but the order of the two
                    // AddWithValue calls must match the SQL: end archive ID first, instance ID
                    // second.
                    OdbcCommand cmdUpdateEndArchivId = new OdbcCommand("", odbcConnection);
                    cmdUpdateEndArchivId.CommandText = "update SYS_WF_ARC set WF_END_ARCHIVID=? where WF_INSTANCEID=?";
                    cmdUpdateEndArchivId.Parameters.AddWithValue("", archivedDoc.WF_END_ARCHIVID);
                    cmdUpdateEndArchivId.Parameters.AddWithValue("", jobRequest.WFInstanceId);
                    // The affected-row count is not inspected. If no SYS_WF_ARC row matches the
                    // instance ID, nothing is written and the workflow submit still follows.
                    int i = cmdUpdateEndArchivId.ExecuteNonQuery();
                    WorkflowManager wfManager = new WorkflowManager(sysContext);

                    // Submits the archive outcome to the workflow instance under the Kuerzel "SU",
                    // together with the vendor ID from the job. new Guid throws a FormatException
                    // when WFInstanceId is not a valid Guid string, and that happens before
                    // anything is submitted.
                    UAManagement.BoolResult isBookmarked = wfManager.SubmitSystemJob(new WFSubmit()
                    {
                        InstanceId = new Guid(jobRequest.WFInstanceId),
                        Value = (res == CCapUDDocument.ArchivierenInternResult.OK) ? true : false,
                        VendorId = jobRequest.VendorId,
                        Kuerzel = "SU"
                    });

                    // A false Result from the submit aborts the whole workflow instance. The abort
                    // message names the vendor and the instance so the failed bookmark can be
                    // traced.
                    if (!isBookmarked.Result)
                    {
                        wfManager.AbortInstance(jobRequest.WFInstanceId, $"Fehler beim Aufnehmen des Lesezeichens {jobRequest.VendorId} - InstanzId: {jobRequest.WFInstanceId} des Automatischen Archivierens.");
                    }

                    // The job entry is removed only when the JobData carries a non-blank instance
                    // ID. Otherwise there is no store key to delete by.
                    if (!string.IsNullOrWhiteSpace(jobData.InstanceID))
                    {
                        DBJobStore dBStore = new DBJobStore(sysContext);
                        dBStore.DeleteJob(jobData.InstanceID);
                    }
                }
            }
        }
        /// <summary>
        /// Handles one external-Fibu action described by an ExternFibuDto. It builds user and
        /// mandant contexts, obtains the configured external Fibu, aligns the Fibu's booking period
        /// with the stack, and runs the action chosen by ActionType. Success sets the job to
        /// Completed and then deletes it. On failure the error text is written back into the job's
        /// EXTMETADATA, or the job is deleted when the arguments could not even be read.
        /// </summary>
        public static void ExecuteExternFibu(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            // An empty errMsg means success. It collects either the action's BoolResult error text
            // or the full text of any exception thrown on the way.
            var errMsg = "";
            // The DTO is declared outside the try block so the failure branch can tell whether
            // deserialization succeeded and so has a DTO to write the message back into.
            ExternFibuDto externFibuArgsData = null;
            try
            {
                externFibuArgsData = systemJobInfo.GetJobArgsData<ExternFibuDto>();
                //UserContext
                var userContext = new CUserContext();
                // The user context is built for the Kuerzel stored in the job, with
                // LicenseModel.Uniview. All later steps run with this user's settings, for example
                // DTV_Berater and the user's temp folder.
                userContext.Build(sysContext, "5973916284575656", externFibuArgsData.Kuerzel, "", LicenseModel.Uniview);

                //MandantContext
                var mandantContext = new CMandantContext();
                // The mandant context is built from the job's MandantNr, KanzleiNr and BetriebNr.
                // The import and export helpers use this context to stamp rows and to read mandant
                // flags.
                mandantContext.BuildDataContext(sysContext, userContext, externFibuArgsData.MandantNr, externFibuArgsData.KanzleiNr, externFibuArgsData.BetriebNr);

                bool externFibuFlag = false;
                // The external Fibu is resolved for module modUA. externFibuFlag is passed by
                // reference, but its value is not read again in this method.
                var externFibu = IExternalFibuHelper.GetExternFibu(sysContext, userContext, mandantContext, UniarchModul.modUA, ref externFibuFlag, true);
                // Only a CDatevProSettingsViewBuilder gets the user's DTV_Berater copied in. Every
                // other settings provider is used exactly as GetExternFibu returned it.
                if (externFibu.SettingsProvider is CDatevProSettingsViewBuilder datevProSettingsViewBuilder)
                {
                    datevProSettingsViewBuilder.DTV_Berater = userContext.Data.DTV_Berater;
                }


                // This connection is used only to read stack data. It fixes the booking period on
                // the Fibu before any action in the switch below runs.
                using (OdbcConnection cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
                {
                    // AutoImport carries no single StackID. The period is therefore taken from the
                    // first stack found for this user, mandant, Kanzlei, Betrieb and module modUA.
                    if (externFibuArgsData.ActionType == ExternFibuDto.ExternFibuActionType.AutoImport)
                    {
                        var stapelInfos = Stapel.GetBy_User_Mandant_Modul(externFibuArgsData.Kuerzel, externFibuArgsData.MandantNr, externFibuArgsData.KanzleiNr, externFibuArgsData.BetriebNr, (int)UniarchModul.modUA, cn);

                        // A lookup error or an empty stack list throws here. The catch below turns
                        // either one into the job's error message, and no action runs.
                        if (stapelInfos.Error != null)
                        {
                            throw new Exception(stapelInfos.Error.ErrorMsg);
                        }
                        if (stapelInfos.Result == null || stapelInfos.Result.Length == 0)
                        {
                            throw new Exception(string.Format("Es konnten keine Stapel für den Benutzer {0} und Mandanten {1} geladen werden.", externFibuArgsData.Kuerzel, externFibuArgsData.MandantNr));
                        }

                        // BUPERIODE is left-padded with zeros to six characters. For example, a
                        // stored 12024 becomes "012024", while 112024 stays "112024"; this is the
                        // six-digit form that ExportBuchungenDatevXmlOnline splits into two month
                        // digits and four year digits.
                        var buPeriode = $"{stapelInfos.Result[0].BUPERIODE}".PadLeft(6, '0');
                        externFibu.SetBuPeriode(externFibuArgsData.MandantNr, buPeriode);
                    }
                    else
                    {
                        // Every other action reads the period from the stack given by StackID,
                        // looked up together with the job's Kuerzel.
                        var stapelInfo = Stapel.GetBy_User_StackID(externFibuArgsData.Kuerzel, externFibuArgsData.StackID, cn);

                        if (stapelInfo.Error != null)
                        {
                            throw new Exception(stapelInfo.Error.ErrorMsg);
                        }

                        // Same zero-padding as in the AutoImport branch, so SetBuPeriode receives
                        // a six-character string on both paths.
                        var buPeriode = $"{stapelInfo.BUPERIODE}".PadLeft(6, '0');
                        externFibu.SetBuPeriode(externFibuArgsData.MandantNr, buPeriode);
                    }
                }

                // Each case assigns result. An ActionType without a case reaches the default
                // branch, which throws, and the catch records the enum name in errMsg.
                BoolResult result = null;
                switch (externFibuArgsData.ActionType)
                {
                    // These imports go through the Fibu's own ImportSK and ImportPK. When the Fibu
                    // wraps a CDatevConnectFibu, the error entries written by that client are
                    // added to the message as well.
                    case ExternFibuDto.ExternFibuActionType.ImportSachkonten:
                        result = ImportSachkontenOverKRExportOrDATEVconnect(externFibu, sysContext, mandantContext);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportPersonenkontenAll:
                        // A null KontoTyp means both Kreditor and Debitor accounts are imported,
                        // in that order.
                        result = ImportPersonenkontenOverKRExportOrDATEVconnect(externFibu, null, sysContext, mandantContext);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportPersonenkontenKreditor:
                        result = ImportPersonenkontenOverKRExportOrDATEVconnect(externFibu, KontoTyp.Kreditor, sysContext, mandantContext);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportPersonenkontenDebitor:
                        result = ImportPersonenkontenOverKRExportOrDATEVconnect(externFibu, KontoTyp.Debitor, sysContext, mandantContext);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportKostenstellen:
                        result = ImportKostenstellenDATEVconnect(externFibu);
                        break;

                    // These imports read a file uploaded into the job's folder; jobData is passed
                    // so the helper can find that folder in the system stack.
                    case ExternFibuDto.ExternFibuActionType.ImportSachkontenDatev:
                        result = ImportSachkontenDatev(externFibu, sysContext, mandantContext, userContext, jobData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportPersonenkontenDatev:
                        result = ImportPersonenkontenDatev(externFibu, sysContext, mandantContext, userContext, jobData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportSachkontenDatevPro:
                        result = ImportSachkontenDatevPro(externFibu, sysContext, mandantContext, userContext, jobData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ImportPersonenkontenDatevPro:
                        result = ImportPersonenkontenDatevPro(externFibu, sysContext, mandantContext, userContext, jobData);
                        break;


                    // Single-record exports through DatevConnect. They take the account number, or
                    // the cost center and its Art, from the DTO.
                    case ExternFibuDto.ExternFibuActionType.ExportPersonenkonto:
                        result = ExportPersonenkontoDatevConnect(externFibu, externFibuArgsData.PersonenkontoNr);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportKostenstelle:
                        result = ExportKostenstelleDatevConnect(externFibu, externFibuArgsData.Kostenstelle, externFibuArgsData.Art);
                        break;

                    // File exports. Each creates a new downloadable-content folder for the user
                    // and finishes its entry as Done or Failed.
                    case ExternFibuDto.ExternFibuActionType.ExportSachkontenDatev:
                        result = ExportSachkontenDatev(externFibu, sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportPersonenkontenDatev:
                        result = ExportPersonenkontenDatev(externFibu, sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportSachkontenDatevPro:
                        result = ExportSachkontenDatevPro(externFibu, sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportPersonenkontenDatevPro:
                        result = ExportPersonenkontenDatevPro(externFibu, sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportPersonenkonten:
                        result = ExportPerskontenDatevConnect(externFibu);
                        break;

                    // Booking exports. The DTO's DocumentIDs, FolderIDs and StackID decide which
                    // documents are exported.
                    case ExternFibuDto.ExternFibuActionType.ExportBuchungenDATEVconnect:
                        result = ExportBuchungenDatevConnect(externFibu, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportBuchungenDatevPro:
                        result = ExportBuchungenDatevPro(sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.ExportBuchungenDatevXmlOnline:
                        result = ExportBuchungenDatevXmlOnline(externFibu, sysContext, mandantContext, userContext, externFibuArgsData);
                        break;
                    case ExternFibuDto.ExternFibuActionType.AutoImport:
                        result = AutoImportDatev(externFibu, sysContext, mandantContext);
                        break;
                    default:
                        throw new Exception("Der ExternFibuActionType ist unbekannt: " + Enum.GetName(typeof(ExternFibuDto.ExternFibuActionType), externFibuArgsData.ActionType));
                }

                // Failure is judged by error text alone. A result whose Error is null, or whose
                // message is empty, leaves errMsg empty and takes the Completed path below.
                if (!string.IsNullOrEmpty(result?.Error?.ErrorMsg))
                    errMsg = result.Error.ErrorMsg;
            }
            catch (Exception ex)
            {
                // Uses += so any earlier text is kept. ToString adds the exception type and stack
                // trace to the stored message.
                errMsg += ex.ToString();
            }

            if (string.IsNullOrEmpty(errMsg))
            {

                // The status is set to Completed before the entry is deleted, so the store sees
                // the final state written once before removal.
                var store = new DBJobStore(sysContext);
                store.UpdateJobStatus(jobData.InstanceID, JobStatus.Completed);
                store.DeleteJob(jobData.InstanceID);
            }
            else
            {
                // On failure the job stays in the store with status Error.
                var store = new DBJobStore(sysContext);
                store.UpdateJobStatus(jobData.InstanceID, JobStatus.Error);

                // When the arguments were read, the DTO is stored again with ErrorMsg filled in,
                // so the message travels with the job record. When they could not be read there is
                // no DTO to carry the message, and the job is deleted instead.
                if (externFibuArgsData != null)
                {
                    externFibuArgsData.ErrorMsg = errMsg;
                    // The message is wrapped in a new SystemJobInfo of type SYS_JOB_EXTERN_FIBU.
                    // This has the same shape as the original job arguments, so the stored
                    // EXTMETADATA can be read back with GetJobArgsData<ExternFibuDto>.
                    var zw_systemJobInfo = new SystemJobInfo(SystemJobTypes.SYS_JOB_EXTERN_FIBU);
                    zw_systemJobInfo.SetJobArgsData<ExternFibuDto>(externFibuArgsData);
                    var jobInfo = store.GetJobInfo(jobData.InstanceID);
                    jobInfo.EXTMETADATA = zw_systemJobInfo.Serialize();
                    store.UpdateJob(jobInfo);
                }
                else
                {
                    store.DeleteJob(jobData.InstanceID);
                }
            }
        }

        #region ExternFibu Actions 

        /// <summary>
        /// Creates a downloadable-content folder on the job server and writes its database entry in
        /// state Writing. It hands back the folder path and a fresh working job ID, which
        /// MakeReadyFolderForDownload later uses to find the entry and finish it.
        /// </summary>
        private static BoolResult InitFolderForDownload(CSystemContext sysContext, CMandantContext mandContext,
            string kuerzel, string downloadName, out string outputPath, out string workingJobID)
        {
            // outputPath stays null on every failure. workingJobID is assigned inside the object
            // initializer below, so it is already set when a later step fails.
            outputPath = null;
            workingJobID = null;

            // The job server is looked up from the database. Its ID goes into JOB_SERVER_ID, and
            // the same server info is used to create the folder.
            var serverInfo = UAWCF.GetServerInfo(sysContext.Data.DBContext.ConnStrUD,
                WCFServerType.WCFJobServer, sysContext.Data.DBContext.DbType);

            // The entry belongs to the user in RECEIVER_ID and starts in CONTENT_STATE Writing
            // until MakeReadyFolderForDownload sets Done or Failed.
            var dci = new DownloadableContentInfo
            {
                MANDNR = mandContext.Data.MandantNr,
                KANZLEI = mandContext.Data.Kanzlei,
                CONTENT_SYSTEM = DownloadableContentSystem.uniview,
                CONTENT_TYPE = DownloadableContentType.FileDownload,
                DOWNLOAD_NAME = downloadName,
                JOB_SERVER_ID = serverInfo.ID,
                RECEIVER_ID = kuerzel,
                WORKING_JOB_ID = workingJobID = Guid.NewGuid().ToString(),
                CONTENT_STATE = DownloadableContentState.Writing
            };

            // The folder is created before the entry is written. Result holds the folder reference
            // ID that links the entry to its folder on disk.
            var resultFolder = JobManager.CreateDownloadableContentFolder(serverInfo, sysContext.Data.GetBaseSystemContext());

            if (resultFolder.Error != null)
                return new BoolResult(false, "Es gab ein Problem beim Export!\n" + resultFolder.Error.ErrorMsg);

            dci.FOLDER_REFERENCE_ID = resultFolder.Result;

            using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                // WriteEntry persists the entry. An error returns a failed BoolResult, and
                // outputPath is left null.
                var result = DownloadableContentLib.WriteEntry(dci, cn);

                if (result.Error != null)
                {
                    return new BoolResult(false, "Es gab ein Problem beim Export!\n" + result.Error.ErrorMsg);
                }

                // The disk path is derived from the folder reference ID. The export writers are
                // pointed at this path.
                outputPath = DownloadableContentLib.GetDownloadableContentFolderPath(dci.FOLDER_REFERENCE_ID);
            }

            return new BoolResult(true, null);

        }

        /// <summary>
        /// Finishes a download entry created by InitFolderForDownload. An empty workingJobID
        /// returns at once, since there is no entry to look up.
        /// </summary>
        private static void MakeReadyFolderForDownload(CSystemContext sysContext, string workingJobID, bool exportResult, string datevErrorMsg)
        {
            if (string.IsNullOrEmpty(workingJobID))
                return;

            using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                var dci = DownloadableContentLib.GetEntryByWorkingJobID(workingJobID, cn);
                var downloadPath = DownloadableContentLib.GetDownloadableContentFolderPath(dci.FOLDER_REFERENCE_ID);

                // The timestamp and the unseen flag are set on both the Done and the Failed path,
                // so the user is notified either way.
                dci.TIME_STAMP = DateTime.Now;
                dci.UNSEEN_BY_USER = 1;
                // Done requires both a true exportResult and at least one file anywhere under the
                // folder, subfolders included. A writer that reports success but writes nothing
                // still ends as Failed, carrying whatever message was passed; the callers pass
                // null on their success paths.
                if (exportResult && Directory.EnumerateFiles(downloadPath, "*.*", SearchOption.AllDirectories).Count() > 0)
                {
                    dci.CONTENT_STATE = DownloadableContentState.Done;
                    DownloadableContentLib.UpdateEntry(dci, cn);
                }
                else
                {
                    dci.CONTENT_STATE = DownloadableContentState.Failed;
                    dci.ERROR = new CManageError(datevErrorMsg);
                    DownloadableContentLib.UpdateEntry(dci, cn);
                }
            }
        }

        #region Export ExterneFibu

        /// <summary>
        /// Exports bookings through DatevConnect. It checks the connection first, then exports the
        /// chosen documents, folders or the whole stack, and builds its message with
        /// BuildBuchungenResult.
        /// </summary>
        private static BoolResult ExportBuchungenDatevConnect(IExternFibu externFibu, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
            if (datevConnectFibuAt.Result == null)
                return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            var datevConnectFibu = datevConnectFibuAt.Result;

            // The mandant context comes from the DatevApiController, not from the context built in
            // ExecuteExternFibu; the exporter and stack manager below run against the controller's
            // mandant.
            var mandContext = datevConnectFibu.DatevApiController.MandContext;

            var expFibu = new CExportDatevConnect(externFibu, mandContext, false, null);
            var stackManager = new CStackManager(datevConnectFibu.DatevApiController.SysContext, userContext, mandContext, UniarchModul.modUA);

            // The scope is chosen in this order: explicit DocumentIDs first, then FolderIDs, then
            // the entire stack given by StackID. The same order is used in ExportBuchungenDatevPro
            // and ExportBuchungenDatevXmlOnline.
            if (externFibuDto.DocumentIDs != null && externFibuDto.DocumentIDs.Length > 0)
            {
                var docs = LoadDocuments(stackManager, externFibuDto.StackID, externFibuDto.DocumentIDs);
                if (!expFibu.ExpDocuments(docs))
                {
                    return new BoolResult(false, "Es gab ein Problem beim Export!\n" + expFibu.GetLogMessages());
                }
            }
            else if (externFibuDto.FolderIDs != null && externFibuDto.FolderIDs.Length > 0)
            {
                var folders = LoadFolders(stackManager, externFibuDto.StackID, externFibuDto.FolderIDs);
                if (!expFibu.ExpFolders(folders))
                {
                    return new BoolResult(false, "Es gab ein Problem beim Export!\n" + expFibu.GetLogMessages());
                }
            }
            else
            {
                var stack = LoadStack(stackManager, externFibuDto.StackID);
                if (!expFibu.ExpStapel(stack))
                {
                    return new BoolResult(false, "Es gab ein Problem beim Export!\n" + expFibu.GetLogMessages());
                }
            }

            // Even after a true return from the exporter, BuildBuchungenResult reports failure
            // when no document was exported.
            return BuildBuchungenResult(expFibu);
        }
        /// <summary>
        /// Exports bookings with CExportDatevProBW into a new download folder. Berater, mandant,
        /// fiscal year, date range and stack name come from the DTO. Once the folder exists, its
        /// entry is finished as Done or Failed before the method returns.
        /// </summary>
        private static BoolResult ExportBuchungenDatevPro(CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            var initFolderForDownloadResult = InitFolderForDownload(systemContext, mandantContext, userContext.Data.StrKuerzel, "Export Buchungen",
                out string outputPath, out string workingJobID);

            // A failed folder setup is returned unchanged, and no exporter is created.
            if (!initFolderForDownloadResult.Result)
                return initFolderForDownloadResult;

            var stackManager = new CStackManager(systemContext, userContext, mandantContext, UniarchModul.modUA);
            var expDatevPro = new CExportDatevProBW(systemContext, userContext, mandantContext, outputPath, externFibuDto.ParamBeraterNr,
                externFibuDto.ParamMandantNr, externFibuDto.ParamWirtschaftsjahr, externFibuDto.ParamBuchungenVon, externFibuDto.ParamBuchungenBis, externFibuDto.ParamStapelName);

            string datevErrorMsg = null;

            bool result;

            if (externFibuDto.DocumentIDs != null && externFibuDto.DocumentIDs.Length > 0)
            {
                var docs = LoadDocuments(stackManager, externFibuDto.StackID, externFibuDto.DocumentIDs);
                result = expDatevPro.ExpDocuments(docs);
            }
            else if (externFibuDto.FolderIDs != null && externFibuDto.FolderIDs.Length > 0)
            {
                var folders = LoadFolders(stackManager, externFibuDto.StackID, externFibuDto.FolderIDs);
                result = expDatevPro.ExpFolders(folders);
            }
            else
            {
                var stack = LoadStack(stackManager, externFibuDto.StackID);
                result = expDatevPro.ExpStapel(stack);
            }

            // The message combines a fixed prefix with GetLastErrorMsg from the exporter. It stays
            // null when the export succeeds.
            if (!result)
            {
                datevErrorMsg = "Es gab ein Problem beim Export!\n" + expDatevPro.GetLastErrorMsg();
            }

            // Finishing the entry here means the user's download list shows the outcome even when
            // the job itself is later marked as failed.
            MakeReadyFolderForDownload(systemContext, workingJobID, result, datevErrorMsg);

            return new BoolResult(result, datevErrorMsg);
        }
        /// <summary>
        /// Writes an XML export into a subfolder of the configured web base directory. The exporter
        /// class is chosen by DATEV_UO_Version. The returned message is the exporter's report,
        /// extended with the detail log when documents were left out or warnings occurred.
        /// </summary>
        private static BoolResult ExportBuchungenDatevXmlOnline(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            // An empty base directory and a missing base directory each return an error before any
            // folder is created or any stack is loaded.
            var baseWebDir = systemContext.Data.DTVXML_EXP_BASE_DIR_WEB;
            if (string.IsNullOrEmpty(baseWebDir))
            {
                return new BoolResult(false, "Das Basisverzeichnis für den Export von \"DATEV Unternehmen online\" wurde nicht konfiguriert.");
            }

            if (!Directory.Exists(baseWebDir))
            {
                return new BoolResult(false, "Das konfigurierte Basisverzeichnis existiert nicht: " + baseWebDir);
            }

            // Both numbers start at 0. The Berater number is taken only when it is positive, so a
            // missing Berater gives folder names that begin with "0-".
            UInt32 berater = 0;
            UInt32 mandant = 0;

            if (userContext.Data.DTV_Berater > 0)
                berater = (UInt32)userContext.Data.DTV_Berater;

            // The mandant number is chosen in steps. DATEV_INTERN_MANDNR is used when positive,
            // otherwise MandantNr, and a positive DATEV_UO_INTERN_MANDNR overrides both. For
            // example, Berater 12345 with internal number 0, MandantNr 100 and UO number 250 gives
            // the folder "12345-250".
            if (mandantContext.Data.DATEV_INTERN_MANDNR > 0)
                mandant = (UInt32)mandantContext.Data.DATEV_INTERN_MANDNR;
            else
                mandant = (UInt32)mandantContext.Data.MandantNr;

            if (mandantContext.Data.DATEV_UO_INTERN_MANDNR > 0)
                mandant = (UInt32)mandantContext.Data.DATEV_UO_INTERN_MANDNR;

            var fullExportPath = Path.Combine(baseWebDir, String.Format("{0}-{1}", berater, mandant));
            // CreateDirectory does nothing when the folder already exists, so repeated exports for
            // the same Berater and mandant write into one shared folder.
            Directory.CreateDirectory(fullExportPath);

            var stackManager = new CStackManager(systemContext, userContext, mandantContext, UniarchModul.modUA);
            // The stack is loaded with reload. Its StrBuPeriode drives the period string below,
            // and it is the export scope when no documents or folders are given.
            var stack = LoadStack(stackManager, externFibuDto.StackID, true);

            //Parse yyyy-mm from BuPeriode in DB...
            string yearFromBuPeriodeDb, monthFromBuPeriodeDb;
            // Only five- or six-character integer periods are split. "12024" gives year "2024" and
            // month "01"; "112024" gives year "2024" and month "11". Anything else, such as an
            // empty value, falls back to the current year and month.
            if (stack.StrBuPeriode.Length >= 5 && stack.StrBuPeriode.Length <= 6 && int.TryParse(stack.StrBuPeriode, out var buPeriodeInt))
            {
                if (stack.StrBuPeriode.Length == 5)
                {
                    yearFromBuPeriodeDb = stack.StrBuPeriode.Substring(1, 4);
                    monthFromBuPeriodeDb = "0" + stack.StrBuPeriode.Substring(0, 1);
                }
                else if (stack.StrBuPeriode.Length == 6)
                {
                    yearFromBuPeriodeDb = stack.StrBuPeriode.Substring(2, 4);
                    monthFromBuPeriodeDb = stack.StrBuPeriode.Substring(0, 2);
                }
                else
                {
                    yearFromBuPeriodeDb = "";
                    monthFromBuPeriodeDb = "";
                }
            }
            else
            {
                // The fallback pads the month to two digits, so March becomes "03" and the period
                // string reads like "yyyy-03".
                yearFromBuPeriodeDb = DateTime.Now.Year.ToString();
                monthFromBuPeriodeDb = DateTime.Now.Month.ToString("00");
            }


            // Documents are written as PDF. Annotation branding follows the user's
            // DTVXML_EXP_ANNO_BRANDING setting.
            var xmlExportSettings = new CdatevXMLExportSettings()
            {
                DocOutput = CdatevXMLExportSettings.DocFileOutput.PDF,
                WithAnnoBranding = userContext.Data.DTVXML_EXP_ANNO_BRANDING,
            };

            string exportReport;
            bool result;
            // Version 4 uses CDatevXML and version 5 uses CDatevXML50. Every other value, 6 or
            // anything else, uses CDatevXML60. Each exporter gets the "year-month" string built
            // above, for example "2024-11".
            if (systemContext.Data.DATEV_UO_Version == 4)
            {
                var expdatev = new CDatevXML(mandantContext.Data, externFibu, fullExportPath, $"{yearFromBuPeriodeDb}-{monthFromBuPeriodeDb}", true, xmlExportSettings);

                if (externFibuDto.DocumentIDs != null && externFibuDto.DocumentIDs.Length > 0)
                {
                    var docs = LoadDocuments(stackManager, externFibuDto.StackID, externFibuDto.DocumentIDs);
                    result = expdatev.ExpDocuments(docs);
                }
                else if (externFibuDto.FolderIDs != null && externFibuDto.FolderIDs.Length > 0)
                {
                    var folders = LoadFolders(stackManager, externFibuDto.StackID, externFibuDto.FolderIDs);
                    result = expdatev.ExpFolders(folders);
                }
                else
                {
                    result = expdatev.ExpStapel(stack);
                }

                // The report is always returned as the message, on success as well as on failure.
                exportReport = expdatev.GetReport();
                var filePath_LatsDetailsLog4Usr = expdatev.GetFilePath_LatsDetailsLog4Usr();

                // The detail log is appended only when fewer documents were exported than planned,
                // or when warnings exist. For example, 8 of 10 exported appends the text of the
                // detail log file, provided its path is not empty.
                if (expdatev.ExportedDocCounter != expdatev.ToExportedDocCounter || expdatev.HasExpWarnings())
                {
                    if (!String.IsNullOrEmpty(filePath_LatsDetailsLog4Usr))
                    {
                        exportReport += "\n" + File.ReadAllText(filePath_LatsDetailsLog4Usr);
                    }
                }
            }
            else if (systemContext.Data.DATEV_UO_Version == 5)
            {
                // Same flow as the version 4 branch, using the CDatevXML50 exporter.
                var expdatev = new CDatevXML50(mandantContext.Data, externFibu, fullExportPath, $"{yearFromBuPeriodeDb}-{monthFromBuPeriodeDb}", true, xmlExportSettings);

                if (externFibuDto.DocumentIDs != null && externFibuDto.DocumentIDs.Length > 0)
                {
                    var docs = LoadDocuments(stackManager, externFibuDto.StackID, externFibuDto.DocumentIDs);
                    result = expdatev.ExpDocuments(docs);
                }
                else if (externFibuDto.FolderIDs != null && externFibuDto.FolderIDs.Length > 0)
                {
                    var folders = LoadFolders(stackManager, externFibuDto.StackID, externFibuDto.FolderIDs);
                    result = expdatev.ExpFolders(folders);
                }
                else
                {
                    result = expdatev.ExpStapel(stack);
                }

                exportReport = expdatev.GetReport();
                var filePath_LatsDetailsLog4Usr = expdatev.GetFilePath_LatsDetailsLog4Usr();

                if (expdatev.ExportedDocCounter != expdatev.ToExportedDocCounter || expdatev.HasExpWarnings())
                {
                    if (!String.IsNullOrEmpty(filePath_LatsDetailsLog4Usr))
                    {
                        exportReport += "\n" + File.ReadAllText(filePath_LatsDetailsLog4Usr);
                    }
                }
            }
            else
            {
                // Fallback branch for every version other than 4 and 5. It repeats the same steps
                // with CDatevXML60.
                var expdatev = new CDatevXML60(mandantContext.Data, externFibu, fullExportPath, $"{yearFromBuPeriodeDb}-{monthFromBuPeriodeDb}", true, xmlExportSettings);

                if (externFibuDto.DocumentIDs != null && externFibuDto.DocumentIDs.Length > 0)
                {
                    var docs = LoadDocuments(stackManager, externFibuDto.StackID, externFibuDto.DocumentIDs);
                    result = expdatev.ExpDocuments(docs);
                }
                else if (externFibuDto.FolderIDs != null && externFibuDto.FolderIDs.Length > 0)
                {
                    var folders = LoadFolders(stackManager, externFibuDto.StackID, externFibuDto.FolderIDs);
                    result = expdatev.ExpFolders(folders);
                }
                else
                {
                    result = expdatev.ExpStapel(stack);
                }

                exportReport = expdatev.GetReport();
                var filePath_LatsDetailsLog4Usr = expdatev.GetFilePath_LatsDetailsLog4Usr();

                if (expdatev.ExportedDocCounter != expdatev.ToExportedDocCounter || expdatev.HasExpWarnings())
                {
                    if (!String.IsNullOrEmpty(filePath_LatsDetailsLog4Usr))
                    {
                        exportReport += "\n" + File.ReadAllText(filePath_LatsDetailsLog4Usr);
                    }
                }
            }

            return new BoolResult(result, exportReport);
        }
        /// <summary>
        /// Turns the DatevConnect booking export counters into a BoolResult. Zero exported
        /// documents gives false with the log messages. Otherwise the message reads like "Es wurden
        /// 3 Heftungen von 5 Heftungen exportiert!" followed by the log.
        /// </summary>
        private static BoolResult BuildBuchungenResult(CExportDatevConnect datevConnect)
        {
            if (datevConnect.ExportedDocCounter == 0)
                return new BoolResult(false, "Es wurden keine Heftungen exportiert!\n" + datevConnect.GetLogMessages());

            var msg = $"Es wurden {datevConnect.ExportedDocCounter} Heftungen von {datevConnect.ToExportedDocCounter} Heftungen exportiert!";
            return new BoolResult(true, msg + datevConnect.GetLogMessages());
        }

        /// <summary>
        /// Exports one cost center, identified by number and Art, through DatevConnect. On failure
        /// the message is built from the EXPORT_KST error entries that the client logged for this
        /// mandant and Kanzlei.
        /// </summary>
        private static BoolResult ExportKostenstelleDatevConnect(IExternFibu externFibu, string kostenstelle, int art)
        {
            ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
            if (datevConnectFibuAt.Result == null)
                return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            var datevConnectFibu = datevConnectFibuAt.Result;

            var mandContext = datevConnectFibu.DatevApiController.MandContext;

            using (OdbcConnection cn = new OdbcConnection(datevConnectFibu.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
            {
                // Opened here because ClearErrorEntries, the cost-center lookup and the
                // error-message builder all share this one connection.
                cn.Open();

                // The old error entries for this mandant and Kanzlei are cleared first, so the
                // message built after a failed export starts from an empty error log.
                DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                    mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);

                string resultMsg = "";

                // The cost center is looked up by mandant, Kanzlei, 0, the global Betrieb number,
                // its number and its Art. It is then converted to the wrapper type that
                // ExportSingle accepts.
                var kostenstelleInfo = CKostenStelle.GetByPKey(mandContext.Data.MandantNr, mandContext.Data.Kanzlei, 0,
                    mandContext.Data.GlbBetriebNr, kostenstelle, art, cn, true);
                var kostenstelleWrpInfo = CUDKostenStelle.KonvertToWrpInfo(kostenstelleInfo);
                if (!externFibu.ExportSingle(kostenstelleWrpInfo))
                {
                    resultMsg = "Fehler beim Export der Kostenstelle!\n";
                    var typesForErrorMsg = new DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes[]
                    {
                        DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.EXPORT_KST
                    };

                    resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                        BuildErrorMsgByErrEntriesForMulti(typesForErrorMsg, 0, datevConnectFibu.DatevApiController.MandContext.Data.MandantNr,
                        datevConnectFibu.DatevApiController.MandContext.Data.Kanzlei, cn);
                    // resultMsg already starts with fixed text at this point, so this test passes
                    // whenever ExportSingle returned false, and every failed export returns false.
                    if (!String.IsNullOrWhiteSpace(resultMsg))
                    {
                        return new BoolResult(false, resultMsg);
                    }
                }
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Exports one person account through DatevConnect. On failure the message combines the
        /// EXPORT_DEBI and EXPORT_KREDI error entries, because the same call covers both account
        /// kinds.
        /// </summary>
        private static BoolResult ExportPersonenkontoDatevConnect(IExternFibu externFibu, long personenKontoNr)
        {
            ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
            if (datevConnectFibuAt.Result == null)
                return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            CDatevConnectFibu datevConnectFibu = datevConnectFibuAt.Result;

            CMandantContext mandContext = datevConnectFibu.DatevApiController.MandContext;

            using (OdbcConnection cn = new OdbcConnection(datevConnectFibu.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();

                // The error log for this mandant and Kanzlei is cleared before the export, as in
                // ExportKostenstelleDatevConnect.
                DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                    mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);

                string resultMsg = "";

                // The account is read by its primary key and converted to the wrapper that
                // ExportSingle accepts. The conversion needs the mandant, Kanzlei and Betrieb
                // numbers again, plus the open connection.
                var piInfo = PersonenKonto.GetByPrimary(mandContext.Data.MandantNr, mandContext.Data.Kanzlei, 0,
                    mandContext.Data.GlbBetriebNr, personenKontoNr, cn);
                var pkWrpInfo = CPersonenkonto.ConvertFromPersonenKontoInfo(piInfo, mandContext.Data.MandantNr,
                    mandContext.Data.Kanzlei, mandContext.Data.GlbBetriebNr, 0, cn);
                if (!externFibu.ExportSingle(pkWrpInfo))
                {
                    resultMsg = "Fehler beim Export des Personenkontos!\n";
                    var typesForErrorMsg = new DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes[]
                    {
                        DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.EXPORT_DEBI,
                        DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.EXPORT_KREDI,
                    };

                    resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                        BuildErrorMsgByErrEntriesForMulti(typesForErrorMsg, 0, datevConnectFibu.DatevApiController.MandContext.Data.MandantNr,
                        datevConnectFibu.DatevApiController.MandContext.Data.Kanzlei, cn);
                    // Passes whenever ExportSingle failed, because resultMsg already holds the
                    // fixed error prefix.
                    if (!String.IsNullOrWhiteSpace(resultMsg))
                    {
                        return new BoolResult(false, resultMsg);
                    }
                }
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Runs the configured direct imports for a mandant. It requires DirektImportWeb, then
        /// reads three mandant preferences that default to false. Enabled imports run in the order
        /// Kreditor, Debitor, Sachkonten. Each one catches its own exception so the later imports
        /// still run, and any collected text makes the result a failure.
        /// </summary>
        private static BoolResult AutoImportDatev(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandContext)
        {
            if (!mandContext.Data.DirektImportWeb)
            {
                return new BoolResult(false, $"DirektImportWeb ist für den Mandanten {mandContext.Data.BESCHR} nicht aktiviert.");
            }

            using (var cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();
                bool autoImportSachkonten = MandPref.GetPrefKeyBoolValueByMandant(cn, "UD_KontenImportSachkonten", mandContext.Data.MandantNr, mandContext.Data.Kanzlei, false);
                bool autoImportPersDebitor = MandPref.GetPrefKeyBoolValueByMandant(cn, "UD_KontenImportDebitoren", mandContext.Data.MandantNr, mandContext.Data.Kanzlei, false);
                bool autoImportPersKreditor = MandPref.GetPrefKeyBoolValueByMandant(cn, "UD_KontenImportKreditoren", mandContext.Data.MandantNr, mandContext.Data.Kanzlei, false);
                // With all three preferences off, the method returns an error and the Fibu is
                // never contacted.
                if (!autoImportSachkonten && !autoImportPersDebitor && !autoImportPersKreditor)
                {
                    return new BoolResult(false, "Kein Konto ist für DirektImport konfiguriert.");
                }
                // Only a CCustomConnect wrapping a CDatevConnectFibu counts as DatevConnect. For
                // any other Fibu the connection check and the error-entry collection are skipped,
                // and only exceptions produce messages.
                bool isDatevConnect = externFibu is CCustomConnect customConnect && customConnect.ICustomFib is CDatevConnectFibu;
                if (isDatevConnect)
                {
                    // The connection check syncs mandants and tests DTVBD_EXP_CONNECT, and it can
                    // stop the import. The returned instance itself is not used further.
                    ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
                    if (datevConnectFibuAt.Result == null)
                        return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

                    DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                        mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);
                }

                string resultMsg = "";

                // The Kreditor import runs first and sets resultMsg with =, because the message is
                // still empty at that point.
                if (autoImportPersKreditor)
                {
                    try
                    {
                        externFibu.ImportPK(externFibu.BUPeriode, KontoTyp.Kreditor);
                    }
                    catch (Exception ex)
                    {
                        resultMsg = "Beim Importieren der Personenkonten (Kreditoren) trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                    }
                    // The error entries are read after each import, filtered by that import's
                    // request type. Each step's log entries therefore follow its own exception
                    // text.
                    if (isDatevConnect)
                        resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                            BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KREDI, 0,
                            mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);
                }

                if (autoImportPersDebitor)
                {
                    try
                    {
                        externFibu.ImportPK(externFibu.BUPeriode, KontoTyp.Debitor);
                    }
                    catch (Exception ex)
                    {
                        // From here on, messages are appended with += so the Kreditor text from
                        // above is kept.
                        resultMsg += "Beim Importieren der Personenkonten (Debitoren) trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                    }
                    if (isDatevConnect)
                        resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                            BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_DEBI, 0,
                            mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);
                }

                if (autoImportSachkonten)
                {
                    try
                    {
                        externFibu.ImportSK(externFibu.BUPeriode);
                    }
                    catch (Exception ex)
                    {
                        resultMsg += "Beim Importieren der Sachkonten trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                    }
                    if (isDatevConnect)
                        resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                            BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_SK, 0,
                            mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);
                }

                // Whitespace-only text counts as success. Any real message, from an exception or
                // from a DatevConnect error entry, fails the whole auto-import.
                if (!String.IsNullOrWhiteSpace(resultMsg))
                {
                    return new BoolResult(false, resultMsg);
                }
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Imports cost centers through DatevConnect. At least one of the two KOST systems must be
        /// configured. A false return from ImportKostenstellen gives a message that points to the
        /// fiscal year, and the IMPORT_KST error entries are appended afterwards.
        /// </summary>
        private static BoolResult ImportKostenstellenDATEVconnect(IExternFibu externFibu)
        {
            ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
            if (datevConnectFibuAt.Result == null)
                return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            var datevConnectFibu = datevConnectFibuAt.Result;

            var mandContext = datevConnectFibu.DatevApiController.MandContext;
            var sysContext = datevConnectFibu.DatevApiController.SysContext;
            // Only the case where both systems are empty strings is refused; one configured system
            // is enough to proceed.
            if (mandContext.Data.DTV_KOST1_KOSTsystem == "" && mandContext.Data.DTV_KOST2_KOSTsystem == "")
            {
                return new BoolResult(false, "Es wurden keine KOST-Systeme für KOST 1 und KOST 2 angegeben!\nBitte unter 'Optionen' nachholen!\n\nEs wurden keine Daten mit DATEVconnect übertragen!");
            }

            using (OdbcConnection cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();

                DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                    mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);

                string resultMsg = "";

                try
                {
                    if (!externFibu.ImportKostenstellen())
                    {
                        resultMsg = "Fehler beim Importieren der Kostenstellen!\n" + "Bitte prüfen Sie, ob das Wirtschaftsjahr stimmt!\n";
                    }
                }
                catch (Exception ex)
                {
                    // Uses =, which is correct here because a throwing ImportKostenstellen never
                    // set the earlier message.
                    resultMsg = "Beim Importieren der Kostenstellen trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";

                }

                // The error entries are appended even after a successful import. A logged
                // IMPORT_KST entry alone therefore turns the result into a failure.
                resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                    BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KST, 0,
                    mandContext.Data.MandantNr, mandContext.Data.Kanzlei, cn);

                if (!String.IsNullOrWhiteSpace(resultMsg))
                {
                    return new BoolResult(false, resultMsg);
                }
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Imports general-ledger accounts through the Fibu's ImportSK, using its BUPeriode.
        /// SetBuPeriode was called in ExecuteExternFibu before this method runs. For DatevConnect
        /// Fibus, the IMPORT_SK error entries are cleared before the import and collected after it.
        /// </summary>
        private static BoolResult ImportSachkontenOverKRExportOrDATEVconnect(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext)
        {
            bool isDatevConnect = externFibu is CCustomConnect customConnect && customConnect.ICustomFib is CDatevConnectFibu;
            if (isDatevConnect)
            {
                // The check runs before the connection opens. A failed check returns its message
                // without touching the database.
                ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
                if (datevConnectFibuAt.Result == null)
                    return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);
            }

            using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();

                if (isDatevConnect)
                    DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                        mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, cn);

                string resultMsg = "";

                try
                {
                    // An exception from ImportSK is caught and becomes the message, so the error
                    // entries are still collected after it.
                    externFibu.ImportSK(externFibu.BUPeriode);
                }
                catch (Exception ex)
                {
                    resultMsg = "Beim Importieren der Sachkonten trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                }
                if (isDatevConnect)
                    resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                        BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_SK, 0,
                        mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, cn);

                if (!String.IsNullOrWhiteSpace(resultMsg))
                {
                    return new BoolResult(false, resultMsg);
                }

            }

            return new BoolResult(true, null);
        }

        /// <summary>
        /// Imports general-ledger accounts from an uploaded file. Each row of TblSK is copied and
        /// stamped with the current FIBU, KANZLEI, BETRIEBNR and MANDNR, merged into the Fibu's
        /// current account table and written back with KONTENTableAdapter. Any exception, including
        /// those from PrepairDatevForImport, becomes a failed result with the exception message
        /// only.
        /// </summary>
        private static BoolResult ImportSachkontenDatev(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            BoolResult importSachkontenDatev = new BoolResult(true, null);

            try
            {
                CDatev datev = PrepairDatevForImport(systemContext, mandantContext, userContext, jobData);

                DsKonten.KONTENDataTable kontenDatatable = datev.TblSK;
                // A file without an SK section leaves TblSK null, which is reported as "no import
                // data".
                if (kontenDatatable == null)
                {
                    throw new Exception("Es liegen keine Importdaten vor.");
                }

                // Erstellen Kontentable im Mandantenkontext und merge Import
                DsKonten.KONTENDataTable kontenDatatableContext = new DsKonten.KONTENDataTable();
                // ItemArray is cloned, so every column comes from the file first. The four context
                // columns are then overwritten so the rows belong to the selected mandant even
                // when the file carried other values.
                foreach (DsKonten.KONTENRow kontenRow in kontenDatatable)
                {
                    DsKonten.KONTENRow tmpKontenRow = kontenDatatableContext.NewKONTENRow();
                    tmpKontenRow.ItemArray = kontenRow.ItemArray.Clone() as object[];
                    // Typ
                    tmpKontenRow.FIBU = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpKontenRow.KANZLEI = mandantContext.Data.Kanzlei;
                    tmpKontenRow.BETRIEBNR = mandantContext.Data.GlbBetriebNr;
                    tmpKontenRow.MANDNR = mandantContext.Data.MandantNr;

                    kontenDatatableContext.AddKONTENRow(tmpKontenRow);
                }

                if (kontenDatatableContext != null)
                {
                    // Mandant eintragen
                    DsKonten.KONTENDataTable aktSK = externFibu.Konten.BuildSachkontenDataTable();
                    // When BuildSachkontenDataTable returns null, nothing is merged or written and
                    // the result stays successful.
                    if (aktSK != null)
                    {
                        // DataTable.Merge matches rows by primary key when the table has one.
                        // Matching rows take the imported values and the rest are added, and
                        // Update then sends inserts and updates according to each row's state.
                        aktSK.Merge(kontenDatatableContext);

                        Dralalio.DB.DsKontenTableAdapters.KONTENTableAdapter KONTENTableAdapter = new Dralalio.DB.DsKontenTableAdapters.KONTENTableAdapter();
                        using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                        {
                            cn.Open();
                            // The adapter gets an open connection explicitly, so the update runs
                            // on the same ConnStrUD database as the rest of the job.
                            KONTENTableAdapter.Connection = cn;
                            KONTENTableAdapter.Update(aktSK);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                importSachkontenDatev = new BoolResult(false, e.Message);
            }

            return importSachkontenDatev;
        }

        /// <summary>
        /// Same flow as ImportSachkontenDatev, but the file is read by PrepairDatevProForImport.
        /// That method also rejects files whose account-number length differs from the mandant's
        /// SKTOLEN.
        /// </summary>
        private static BoolResult ImportSachkontenDatevPro(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            BoolResult importSachkontenDatevPro = new BoolResult(true, null);

            try
            {
                CDatevPro datevPro = PrepairDatevProForImport(systemContext, mandantContext, userContext, jobData);

                DsKonten.KONTENDataTable kontenDatatable = datevPro.TblSK;
                if (kontenDatatable == null)
                {
                    throw new Exception("Es liegen keine Importdaten vor.");
                }

                // Erstellen Kontentable im Mandantenkontext und merge Import
                DsKonten.KONTENDataTable kontenDatatableContext = new DsKonten.KONTENDataTable();
                foreach (DsKonten.KONTENRow kontenRow in kontenDatatable)
                {
                    DsKonten.KONTENRow tmpKontenRow = kontenDatatableContext.NewKONTENRow();
                    tmpKontenRow.ItemArray = kontenRow.ItemArray.Clone() as object[];
                    // Typ
                    tmpKontenRow.FIBU = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpKontenRow.KANZLEI = mandantContext.Data.Kanzlei;
                    tmpKontenRow.BETRIEBNR = mandantContext.Data.GlbBetriebNr;
                    tmpKontenRow.MANDNR = mandantContext.Data.MandantNr;

                    kontenDatatableContext.AddKONTENRow(tmpKontenRow);
                }

                if (kontenDatatableContext != null)
                {
                    // Mandant eintragen
                    DsKonten.KONTENDataTable aktSK = externFibu.Konten.BuildSachkontenDataTable();
                    if (aktSK != null)
                    {
                        aktSK.Merge(kontenDatatableContext);

                        Dralalio.DB.DsKontenTableAdapters.KONTENTableAdapter KONTENTableAdapter = new Dralalio.DB.DsKontenTableAdapters.KONTENTableAdapter();
                        using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                        {
                            cn.Open();
                            KONTENTableAdapter.Connection = cn;
                            KONTENTableAdapter.Update(aktSK);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                importSachkontenDatevPro = new BoolResult(false, e.Message);
            }

            return importSachkontenDatevPro;
        }

        /// <summary>
        /// Imports person accounts through the Fibu's ImportPK. A null kontoTyp runs both imports,
        /// Kreditor before Debitor, each with its own catch. For DatevConnect Fibus, the
        /// IMPORT_KREDI and IMPORT_DEBI error entries are read with one combined lookup.
        /// </summary>
        private static BoolResult ImportPersonenkontenOverKRExportOrDATEVconnect(IExternFibu externFibu, KontoTyp? kontoTyp, CSystemContext systemContext, CMandantContext mandantContext)
        {
            bool isDatevConnect = externFibu is CCustomConnect customConnect && customConnect.ICustomFib is CDatevConnectFibu;
            if (isDatevConnect)
            {
                ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
                if (datevConnectFibuAt.Result == null)
                    return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            }

            using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();

                if (isDatevConnect)
                    DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(0,
                        mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, cn);

                string resultMsg = "";

                // With kontoTyp set to Debitor this block is skipped. The error lookup below still
                // includes both request types.
                if (!kontoTyp.HasValue || kontoTyp.Value == KontoTyp.Kreditor)
                {
                    try
                    {
                        externFibu.ImportPK(externFibu.BUPeriode, KontoTyp.Kreditor);
                    }
                    catch (Exception ex)
                    {
                        // The first message is assigned with =. The Debitor block appends with +=
                        // so the Kreditor text survives.
                        resultMsg = "Beim Importieren der Personenkonten (Kreditoren) trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                    }
                }

                if (!kontoTyp.HasValue || kontoTyp.Value == KontoTyp.Debitor)
                {
                    try
                    {
                        externFibu.ImportPK(externFibu.BUPeriode, KontoTyp.Debitor);
                    }
                    catch (Exception ex)
                    {
                        resultMsg += "Beim Importieren der Personenkonten (Debitoren) trat ein unerwarteter Fehler auf:\n" + ex.ToString() + "\n";
                    }
                }

                if (isDatevConnect)
                    resultMsg += DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.
                        BuildErrorMsgByErrEntriesForMulti(new DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes[] {
                            DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KREDI,
                            DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_DEBI }, 0,
                        mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, cn);

                if (!String.IsNullOrWhiteSpace(resultMsg))
                {
                    return new BoolResult(false, resultMsg);
                }
            }

            return new BoolResult(true, null);
        }
        /// <summary>
        /// Imports person accounts from an uploaded file. The mandant's account-number ranges split
        /// TblPK into two groups, each copied with its own SA value and stamped with the current
        /// FIBU, KANZLEI, BETRIEBNR and MANDNR. The groups are merged into the Fibu's
        /// person-account table and written with the LIEFERANTEN table adapter.
        /// </summary>
        private static BoolResult ImportPersonenkontenDatev(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            BoolResult importPersonenkontenDatev = new BoolResult(true, null);

            try
            {
                CDatev datev = PrepairDatevForImport(systemContext, mandantContext, userContext, jobData);

                DsLieferanten.LIEFERANTENDataTable lieferantenDatatable = datev.TblPK;
                if (lieferantenDatatable == null)
                {
                    throw new Exception("Es liegen keine Importdaten vor.");
                }

                // Erstellen Lieferantentable im Mandantenkontext und merge Import
                DsLieferanten.LIEFERANTENDataTable lieferantenDatatableContext = new DsLieferanten.LIEFERANTENDataTable();

                // The ranges are read per mandant, Kanzlei and Fibu type. They decide which file
                // rows are imported at all: rows outside both ranges are dropped.
                MandKontenKreise kontenKreise = MandKontenKreise.GetKontenKreise(mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, systemContext.Data.Fibu, systemContext.Data.DBContext.ConnStrUD);

                // The filter strings are built from the mandant number and one pair of range
                // bounds each. For example, mandant 100 with bounds 70000 and 99999 gives "MANDNR=
                // 100 AND NR >= 70000 AND NR <= 99999". Rows of other mandants in the file are not
                // selected.
                string filterDebitor = $"MANDNR= {mandantContext.Data.MandantNr} AND NR >= {kontenKreise.KrediVon} AND NR <= {kontenKreise.KrediBis}";
                string filterKreditor = $"MANDNR= {mandantContext.Data.MandantNr} AND NR >= {kontenKreise.DebiVon} AND NR <= {kontenKreise.DebiBis}";

                // The filter stored in filterKreditor uses DebiVon to DebiBis, and the rows it
                // selects get SA 1.
                DsLieferanten.LIEFERANTENRow[] lieferanntenRows = lieferantenDatatable.Select(filterKreditor) as DsLieferanten.LIEFERANTENRow[];
                foreach (DsLieferanten.LIEFERANTENRow lieferantenRow in lieferanntenRows)
                {
                    DataRow tmpLieferantenRow = lieferantenDatatableContext.NewRow();
                    tmpLieferantenRow.ItemArray = lieferantenRow.ItemArray.Clone() as object[];
                    // SA
                    tmpLieferantenRow["SA"] = (int)1;
                    // Typ
                    tmpLieferantenRow["FIBU"] = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpLieferantenRow["KANZLEI"] = mandantContext.Data.Kanzlei;
                    tmpLieferantenRow["BETRIEBNR"] = mandantContext.Data.GlbBetriebNr;
                    tmpLieferantenRow["MANDNR"] = mandantContext.Data.MandantNr;

                    // With DTV_PK_DescriptionNeeded set, a row whose FIRMENBEZ and BEZEICHNUNG are
                    // both empty is skipped. The copy made above is then never added to the table.
                    if (systemContext.Data.DTV_PK_DescriptionNeeded && string.IsNullOrEmpty(lieferantenRow.FIRMENBEZ) && string.IsNullOrEmpty(lieferantenRow.BEZEICHNUNG))
                    {
                        continue;
                    }

                    lieferantenDatatableContext.AddLIEFERANTENRow(tmpLieferantenRow as DsLieferanten.LIEFERANTENRow);
                }

                // The filter stored in filterDebitor uses KrediVon to KrediBis, and the rows it
                // selects get SA 2.
                DsLieferanten.LIEFERANTENRow[] debitorRows = lieferantenDatatable.Select(filterDebitor) as DsLieferanten.LIEFERANTENRow[];
                foreach (DsLieferanten.LIEFERANTENRow debitorRow in debitorRows)
                {
                    DataRow tmpDebitorRow = lieferantenDatatableContext.NewRow();
                    tmpDebitorRow.ItemArray = debitorRow.ItemArray.Clone() as object[];
                    // SA
                    tmpDebitorRow["SA"] = (int)2;
                    // Typ
                    tmpDebitorRow["FIBU"] = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpDebitorRow["KANZLEI"] = mandantContext.Data.Kanzlei;
                    tmpDebitorRow["BETRIEBNR"] = mandantContext.Data.GlbBetriebNr;
                    tmpDebitorRow["MANDNR"] = mandantContext.Data.MandantNr;

                    if (systemContext.Data.DTV_PK_DescriptionNeeded && string.IsNullOrEmpty(debitorRow.FIRMENBEZ) && string.IsNullOrEmpty(debitorRow.BEZEICHNUNG))
                    {
                        continue;
                    }

                    lieferantenDatatableContext.AddLIEFERANTENRow(tmpDebitorRow as DsLieferanten.LIEFERANTENRow);
                }

                if (lieferantenDatatableContext != null)
                {
                    // Mandant eintragen
                    DsLieferanten.LIEFERANTENDataTable aktSK = externFibu.Konten.BuildPersonenkontenDataTable();
                    // A null table from BuildPersonenkontenDataTable skips the write, and the
                    // method still reports success.
                    if (aktSK != null)
                    {
                        // As with the general-ledger import, Merge matches rows by primary key and
                        // Update writes the added and changed rows.
                        aktSK.Merge(lieferantenDatatableContext);

                        Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter tableAdapter = new Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter();
                        using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                        {
                            cn.Open();
                            tableAdapter.Connection = cn;
                            tableAdapter.Update(aktSK);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                importPersonenkontenDatev = new BoolResult(false, e.Message);
            }

            return importPersonenkontenDatev;
        }

        /// <summary>
        /// Same flow as ImportPersonenkontenDatev, with the file read by PrepairDatevProForImport,
        /// which also checks the account-number length.
        /// </summary>
        private static BoolResult ImportPersonenkontenDatevPro(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            BoolResult importPersonenkontenDatev = new BoolResult(true, null);

            try
            {
                CDatevPro datevPro = PrepairDatevProForImport(systemContext, mandantContext, userContext, jobData);

                DsLieferanten.LIEFERANTENDataTable lieferantenDatatable = datevPro.TblPK;
                if (lieferantenDatatable == null)
                {
                    throw new Exception("Es liegen keine Importdaten vor.");
                }

                // Erstellen Lieferantentable im Mandantenkontext und merge Import
                DsLieferanten.LIEFERANTENDataTable lieferantenDatatableContext = new DsLieferanten.LIEFERANTENDataTable();

                MandKontenKreise kontenKreise = MandKontenKreise.GetKontenKreise(mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, systemContext.Data.Fibu, systemContext.Data.DBContext.ConnStrUD);

                // The same range pairing is used as in ImportPersonenkontenDatev. The DebiVon to
                // DebiBis rows get SA 1 and the KrediVon to KrediBis rows get SA 2.
                string filterDebitor = $"MANDNR= {mandantContext.Data.MandantNr} AND NR >= {kontenKreise.KrediVon} AND NR <= {kontenKreise.KrediBis}";
                string filterKreditor = $"MANDNR= {mandantContext.Data.MandantNr} AND NR >= {kontenKreise.DebiVon} AND NR <= {kontenKreise.DebiBis}";

                DsLieferanten.LIEFERANTENRow[] lieferanntenRows = lieferantenDatatable.Select(filterKreditor) as DsLieferanten.LIEFERANTENRow[];
                foreach (DsLieferanten.LIEFERANTENRow lieferantenRow in lieferanntenRows)
                {
                    DataRow tmpLieferantenRow = lieferantenDatatableContext.NewRow();
                    tmpLieferantenRow.ItemArray = lieferantenRow.ItemArray.Clone() as object[];
                    // SA
                    tmpLieferantenRow["SA"] = (int)1;
                    // Typ
                    tmpLieferantenRow["FIBU"] = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpLieferantenRow["KANZLEI"] = mandantContext.Data.Kanzlei;
                    tmpLieferantenRow["BETRIEBNR"] = mandantContext.Data.GlbBetriebNr;
                    tmpLieferantenRow["MANDNR"] = mandantContext.Data.MandantNr;

                    if (systemContext.Data.DTV_PK_DescriptionNeeded && string.IsNullOrEmpty(lieferantenRow.FIRMENBEZ) && string.IsNullOrEmpty(lieferantenRow.BEZEICHNUNG))
                    {
                        continue;
                    }

                    lieferantenDatatableContext.AddLIEFERANTENRow(tmpLieferantenRow as DsLieferanten.LIEFERANTENRow);
                }

                DsLieferanten.LIEFERANTENRow[] debitorRows = lieferantenDatatable.Select(filterDebitor) as DsLieferanten.LIEFERANTENRow[];
                foreach (DsLieferanten.LIEFERANTENRow debitorRow in debitorRows)
                {
                    DataRow tmpDebitorRow = lieferantenDatatableContext.NewRow();
                    tmpDebitorRow.ItemArray = debitorRow.ItemArray.Clone() as object[];
                    // SA
                    tmpDebitorRow["SA"] = (int)2;
                    // Typ
                    tmpDebitorRow["FIBU"] = (Int32)systemContext.Data.Fibu;
                    // Mandant
                    tmpDebitorRow["KANZLEI"] = mandantContext.Data.Kanzlei;
                    tmpDebitorRow["BETRIEBNR"] = mandantContext.Data.GlbBetriebNr;
                    tmpDebitorRow["MANDNR"] = mandantContext.Data.MandantNr;

                    if (systemContext.Data.DTV_PK_DescriptionNeeded && string.IsNullOrEmpty(debitorRow.FIRMENBEZ) && string.IsNullOrEmpty(debitorRow.BEZEICHNUNG))
                    {
                        continue;
                    }

                    lieferantenDatatableContext.AddLIEFERANTENRow(tmpDebitorRow as DsLieferanten.LIEFERANTENRow);
                }

                if (lieferantenDatatableContext != null)
                {
                    // Mandant eintragen
                    DsLieferanten.LIEFERANTENDataTable aktSK = externFibu.Konten.BuildPersonenkontenDataTable();
                    if (aktSK != null)
                    {
                        aktSK.Merge(lieferantenDatatableContext);

                        Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter tableAdapter = new Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter();
                        using (OdbcConnection cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                        {
                            cn.Open();
                            tableAdapter.Connection = cn;
                            tableAdapter.Update(aktSK);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                importPersonenkontenDatev = new BoolResult(false, e.Message);
            }

            return importPersonenkontenDatev;
        }

        /// <summary>
        /// Writes general ledger accounts in DATEV VALLERA format into a new download folder.
        /// SachKontoLenDatev comes from the mandant's SKTOLEN.
        /// </summary>
        private static BoolResult ExportSachkontenDatev(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            // The download folder is created before the writer exists. If that step fails, its
            // result is returned and no export file is written.
            var initFolderForDownloadResult = InitFolderForDownload(systemContext, mandantContext, userContext.Data.StrKuerzel,
                "Export Sachkonten", out var outputPath, out var workingJobID);

            if (!initFolderForDownloadResult.Result)
                return initFolderForDownloadResult;

            // The general-ledger writer takes the system context first and the mandant context
            // second, while the person-account writers take them the other way round.
            var expDatev = new CExpDatevSK(systemContext, mandantContext);
            expDatev.Typ = CDatev.SELF_TYP.VALLERA;
            expDatev.DatevExportDir = outputPath;
            // Berater, identity number, DATEV-side mandant number and fiscal year come from the
            // DTO parameters. BenKurz is the Kuerzel of the user the job runs for.
            expDatev.Berater = externFibuDto.ParamBeraterNr;
            expDatev.IdentiteatsNr = externFibuDto.ParamIdentitaetsnummer;
            expDatev.BenKurz = userContext.Data.StrKuerzel;

            expDatev.MandantNrDatev = externFibuDto.ParamMandantNr;
            expDatev.Year2DigitMax = externFibuDto.ParamWirtschaftsjahr;
            expDatev.SachKontoLenDatev = mandantContext.Data.SKTOLEN;

            var skDataTable = externFibu.Konten.BuildSachkontenDataTable();
            // The whole general-ledger table built by the Fibu is written in one call, and only
            // its true or false result is kept.
            var result = expDatev.WriteExp(skDataTable);

            // The message on failure is fixed text and does not include any detail from the
            // writer.
            string errorMsg = result ? null : "Sachkonten konnten nicht exportiert werden.";
            MakeReadyFolderForDownload(systemContext, workingJobID, result, errorMsg);

            return new BoolResult(result, errorMsg);
        }
        /// <summary>
        /// Pro variant of the general-ledger file export. Unlike ExportSachkontenDatev, it sets no
        /// Typ and no identity number on the writer.
        /// </summary>
        private static BoolResult ExportSachkontenDatevPro(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            var initFolderForDownloadResult = InitFolderForDownload(systemContext, mandantContext, userContext.Data.StrKuerzel,
                "Export Sachkonten", out var outputPath, out var workingJobID);

            if (!initFolderForDownloadResult.Result)
                return initFolderForDownloadResult;

            var expDatev = new CExpDatevProSK(systemContext, mandantContext);
            expDatev.DatevExportDir = outputPath;
            expDatev.Berater = externFibuDto.ParamBeraterNr;
            expDatev.BenKurz = userContext.Data.StrKuerzel;

            expDatev.MandantNrDatev = externFibuDto.ParamMandantNr;
            expDatev.Year2DigitMax = externFibuDto.ParamWirtschaftsjahr;
            expDatev.SachKontoLenDatev = mandantContext.Data.SKTOLEN;

            var skDataTable = externFibu.Konten.BuildSachkontenDataTable();
            // Writes the full general-ledger table and finishes the download entry from the true
            // or false result alone.
            var result = expDatev.WriteExp(skDataTable);

            string errorMsg = result ? null : "Sachkonten konnten nicht exportiert werden.";
            MakeReadyFolderForDownload(systemContext, workingJobID, result, errorMsg);

            return new BoolResult(result, errorMsg);
        }
        /// <summary>
        /// Writes person accounts in DATEV VALLERA format into a new download folder, finishing the
        /// download entry either way.
        /// </summary>
        private static BoolResult ExportPersonenkontenDatev(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            // Same folder setup as the general-ledger export, under the download name "Export
            // Personenkonten".
            var initFolderForDownloadResult = InitFolderForDownload(systemContext, mandantContext, userContext.Data.StrKuerzel,
                "Export Personenkonten", out var outputPath, out var workingJobID);

            if (!initFolderForDownloadResult.Result)
                return initFolderForDownloadResult;

            // Person-account writer for the VALLERA type. The fields are set as in
            // ExportSachkontenDatev, including the general-ledger length from SKTOLEN.
            var expDatev = new CExpDatevPK(mandantContext, systemContext);
            expDatev.Typ = CDatev.SELF_TYP.VALLERA;
            expDatev.DatevExportDir = outputPath;
            expDatev.IdentiteatsNr = externFibuDto.ParamIdentitaetsnummer;
            expDatev.Berater = externFibuDto.ParamBeraterNr;
            expDatev.BenKurz = userContext.Data.StrKuerzel;

            expDatev.MandantNrDatev = externFibuDto.ParamMandantNr;
            expDatev.Year2DigitMax = externFibuDto.ParamWirtschaftsjahr;
            expDatev.SachKontoLenDatev = mandantContext.Data.SKTOLEN;

            var pkDataTable = externFibu.Konten.BuildPersonenkontenDataTable();
            // Writes every row of the person-account table built by the Fibu. The true or false
            // result decides whether the entry becomes Done or Failed.
            var result = expDatev.WriteExp(pkDataTable);

            string errorMsg = result ? null : "Personenkonten konnten nicht exportiert werden.";
            MakeReadyFolderForDownload(systemContext, workingJobID, result, errorMsg);

            return new BoolResult(result, errorMsg);
        }
        /// <summary>
        /// Pro variant of the person-account file export. It sets no Typ and no identity number,
        /// matching ExportSachkontenDatevPro.
        /// </summary>
        private static BoolResult ExportPersonenkontenDatevPro(IExternFibu externFibu, CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, ExternFibuDto externFibuDto)
        {
            var initFolderForDownloadResult = InitFolderForDownload(systemContext, mandantContext, userContext.Data.StrKuerzel,
                "Export Personenkonten", out var outputPath, out var workingJobID);

            if (!initFolderForDownloadResult.Result)
                return initFolderForDownloadResult;

            var expDatev = new CExpDatevProPK(mandantContext, systemContext);
            expDatev.DatevExportDir = outputPath;
            expDatev.Berater = externFibuDto.ParamBeraterNr;
            expDatev.BenKurz = userContext.Data.StrKuerzel;

            expDatev.MandantNrDatev = externFibuDto.ParamMandantNr;
            expDatev.Year2DigitMax = externFibuDto.ParamWirtschaftsjahr;
            expDatev.SachKontoLenDatev = mandantContext.Data.SKTOLEN;

            var pkDataTable = externFibu.Konten.BuildPersonenkontenDataTable();
            var result = expDatev.WriteExp(pkDataTable);

            string errorMsg = result ? null : "Personenkonten konnten nicht exportiert werden.";
            MakeReadyFolderForDownload(systemContext, workingJobID, result, errorMsg);

            return new BoolResult(result, errorMsg);
        }
        #endregion  Export ExterneFibu

        #region Export DATEVconnect
        /// <summary>
        /// Pushes all person accounts of the mandant to DatevConnect. The existing creditors and
        /// debtors are fetched once. For each account the matching record is found by its
        /// DatevConnect account ID, filled from the account and sent; a new record is created when
        /// none matches. Failures are collected per account and returned together, so one bad
        /// account does not stop the rest.
        /// </summary>
        private static BoolResult ExportPerskontenDatevConnect(IExternFibu externFibu)
        {
            ResultAt<CDatevConnectFibu> datevConnectFibuAt = InitImportExportDatevConnect(externFibu);
            if (datevConnectFibuAt.Result == null)
                return new BoolResult(false, datevConnectFibuAt.Error.ErrorMsg);

            var datevConnectFibu = datevConnectFibuAt.Result;

            using (OdbcConnection cn = new OdbcConnection(datevConnectFibu.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
            {
                // Accounts are read per mandant and Fibu type. The final argument is passed as
                // true.
                PersonenKontoInfos pkInfos = PersonenKonto.GetByMandant(datevConnectFibu.DatevApiController.MandContext.Data.MandantNr,
                    (int)datevConnectFibu.DatevApiController.SysContext.Data.Fibu , cn, true);

                List<string> errorMessages = new List<string>();

                List<DatevConnectApiClient.Models.Creditor> creditorDtvList = new List<DatevConnectApiClient.Models.Creditor>();
                List<DatevConnectApiClient.Models.Debitor> debitorDtvList = new List<DatevConnectApiClient.Models.Debitor>();

                // The BoolResults of both list calls are not inspected. The null and empty checks
                // below treat a missing list as "no existing record", which leads to new records
                // being sent.
                BoolResult getAllDtvCrediResult = datevConnectFibu.DatevApiController.StammDatenOperator.GetAllDatevCreditor(out creditorDtvList);
                var getAllDtvDebitResult = datevConnectFibu.DatevApiController.StammDatenOperator.GetAllDatevDebitor(out debitorDtvList);

                // Accounts whose SA is neither the Kreditor nor the Debitor kind pass through the
                // loop untouched and produce no message.
                foreach (var singlePkInfo in pkInfos.Result)
                {
                    if (singlePkInfo.SA == KontoArt.personenKonto_KREDITOR)
                    {
                        //Die KundenNr darf höchstens 9-stellig (EXTF_300.xsd) sein; im WrpInfo, sowie in der DB ist 15-stellig erlaubt, daher wird sie hier auf null gesetzt.
                        singlePkInfo.KUNDENNR = null;

                        DatevConnectApiClient.Models.Creditor resultCreditor = null;
                        if (creditorDtvList != null && creditorDtvList.Count > 0)
                        {
                            // FirstOrDefault scans the whole creditor list for every account and
                            // compares Id with the ID that BuildDatevKtoID builds from the account
                            // number.
                            resultCreditor = creditorDtvList.FirstOrDefault(singleCredi => singleCredi.Id == datevConnectFibu.DatevApiController.StammDatenOperator.BuildDatevKtoID(singlePkInfo.NR));
                        }
                        // With no match, a fresh Creditor is filled. SetDatevKreditor therefore
                        // receives either an existing record to update or a new one.
                        DatevConnectApiClient.Models.Creditor outputCreditor = resultCreditor ?? new DatevConnectApiClient.Models.Creditor();

                        // The record is passed by ref, so the builder may replace the instance.
                        // The value sent afterwards is whatever the builder left in
                        // outputCreditor.
                        BoolResult dtvCreditResult = datevConnectFibu.DatevApiController.StammDatenOperator.BuildDatevCreditorFromPersKontoInfo(singlePkInfo, ref outputCreditor);
                        if (dtvCreditResult.Result)
                        {
                            // A BoolResult with an Error counts as failure here, regardless of its
                            // Result flag.
                            BoolResult expOrUpdateResult = datevConnectFibu.DatevApiController.StammDatenOperator.SetDatevKreditor(outputCreditor, singlePkInfo.NR);

                            if (expOrUpdateResult.Error != null)
                            {
                                errorMessages.Add($"Der Kreditor '{singlePkInfo.NR} - {singlePkInfo.BEZEICHNUNG}' konnte nicht exportiert werden: {expOrUpdateResult.Error.ErrorMsg}");
                                continue;
                            }
                        }
                        else
                        {
                            errorMessages.Add($"Der Kreditor '{singlePkInfo.NR} - {singlePkInfo.BEZEICHNUNG}' konnte nicht exportiert werden: {dtvCreditResult.Error.ErrorMsg}");
                            continue;
                        }


                    }
                    else if (singlePkInfo.SA == KontoArt.personenKonto_DEBITOR)
                    {
                        DatevConnectApiClient.Models.Debitor resultDebitor = null;
                        if (debitorDtvList != null && debitorDtvList.Count > 0)
                        {
                            resultDebitor = debitorDtvList.FirstOrDefault(singleDebi => singleDebi.Id == datevConnectFibu.DatevApiController.StammDatenOperator.BuildDatevKtoID(singlePkInfo.NR));
                        }
                        // Same lookup-or-create step for debtors, using the debtor list fetched
                        // once before the loop.
                        DatevConnectApiClient.Models.Debitor outputDebitor = resultDebitor ?? new DatevConnectApiClient.Models.Debitor();
                        BoolResult dtvDebitResult = datevConnectFibu.DatevApiController.StammDatenOperator.BuildDatevDebitorFromPerKontoInfo(singlePkInfo, ref outputDebitor);
                        if (dtvDebitResult.Result)
                        {
                            BoolResult expOrUpdateResult = datevConnectFibu.DatevApiController.StammDatenOperator.SetDatevDebitor(outputDebitor, singlePkInfo.NR);

                            if (expOrUpdateResult.Error != null)
                            {
                                errorMessages.Add($"Der Debitor '{singlePkInfo.NR} - {singlePkInfo.BEZEICHNUNG}' konnte nicht exportiert werden: {expOrUpdateResult.Error.ErrorMsg}");
                                continue;
                            }
                        }
                        else
                        {
                            errorMessages.Add($"Der Debitor '{singlePkInfo.NR} - {singlePkInfo.BEZEICHNUNG}' konnte nicht exportiert werden: {dtvDebitResult.Error.ErrorMsg}");
                            continue;
                        }

                    }

                }

                if (errorMessages.Count > 0)
                {
                    // Each message is followed by a newline. Two failures give "first\nsecond\n"
                    // as the error text.
                    string resultMessages = "";

                    foreach (var singleErr in errorMessages)
                    {
                        resultMessages = resultMessages + $"{singleErr}\n";
                    }

                    return new BoolResult(false, resultMessages);
                }

            }

            return new BoolResult(true, null);
        }
        #endregion  Export DATEVconnect

        /// <summary>
        /// Loads a file-based import. It reloads the job's folder from the system stack and writes
        /// each document's first page into a unique temp folder. The last page file whose name
        /// contains "DV" or "EV" is kept, and the folder is deleted from the stack. The chosen file
        /// is parsed with CDatev, and the file's mandant must equal the current one. Any failure
        /// throws.
        /// </summary>
        private static CDatev PrepairDatevForImport(CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            string tempPath = null;
            try
            {
                var stackManager = new CSystemStackManager(systemContext, "5973916284575656", UniarchModul.modUA);
                var systemStack = stackManager.GetSystemStack(false);
                // Without the system stack there is no folder to read, so the import stops here.
                if (systemStack == null)
                    throw new Exception("Der SYSTEM Stapel konnte nicht geladen werden.");

                var importFolder = systemStack.ReloadFolderFromDB(jobData.StrFolderGuid);
                if (importFolder == null)
                    throw new Exception("Die Mappe " + jobData.StrFolderGuid + " wurde im SYSTEM Stapel nicht gefunden.");

                // An empty or missing item collection yields null. Cast is lazy, so an item that
                // is not a CCapUDDocument throws InvalidCastException only when the foreach
                // reaches it.
                IEnumerable<CCapUDDocument> documents = importFolder.ItemCollection?.Count > 0 ? importFolder.ItemCollection.Cast<CCapUDDocument>() : null;
                if (documents == null)
                    throw new Exception("Die Mappe " + jobData.StrFolderGuid + " enthält keine Heftungen.");

                // Each call gets its own GUID-named folder under the user's DEF_TMP, so parallel
                // jobs do not share page files.
                tempPath = Path.Combine(userContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                Directory.CreateDirectory(tempPath);

                string datevFile = null;
                foreach (var document in documents)
                {
                    // Only the first page of each document is used. A document without pages
                    // deletes the whole import folder before throwing, so the uploaded data is
                    // gone after this error.
                    CPage page = document.ItemCollection?.Count > 0 ? document.ItemCollection[0] as CPage : null;
                    if (page == null)
                    {
                        importFolder.Delete();
                        throw new Exception("Die Heftung " + document.Guid + " enthält keine Seiten.");
                    }

                    FileInfo pageFile = page.DocFile.GetFileTrueName(tempPath);
                    // The test is a case-sensitive substring match anywhere in the file name. When
                    // several files match, the last one in folder order wins; for example,
                    // "a_DV.csv" followed by "b_EV.csv" selects "b_EV.csv".
                    if (pageFile.Name.Contains("DV") || pageFile.Name.Contains("EV"))
                    {
                        datevFile = pageFile.FullName;
                    }
                }

                // The import folder is deleted before the file is parsed. A later parse error or
                // mandant mismatch therefore leaves no folder in the system stack to retry from.
                importFolder.Delete();

                if (string.IsNullOrEmpty(datevFile))
                {
                    throw new Exception("Es wurde keine DV- oder EV-Datei erkannt.");
                }

                // The chosen file is loaded from the temp folder. Only the file name found above
                // decides which file that is.
                var datev = new CDatev(mandantContext.Data, true);
                datev.LadeDatev(datevFile);

                // The mandant in the file header must parse as an integer and equal the selected
                // mandant. For example, "00100" parses to 100 and matches mandant 100.
                if (!int.TryParse(datev.Vorlauf.sMandant, out int mandantNr))
                {
                    throw new Exception("Die MandantNr konnte nicht eingelesen werden.\nImport nicht möglich.");
                }

                if (mandantNr != mandantContext.Data.MandantNr)
                {
                    throw new Exception("Die MandantNr in der Datei, weicht vom ausgewählten Mandanten ab.\nImport nicht möglich.");
                }

                return datev;
            }
            finally
            {
                // The finally block removes the temp folder on success and on failure. Delete
                // errors are swallowed so they never replace the exception that is already on its
                // way up.
                if (!string.IsNullOrEmpty(tempPath))
                {
                    try
                    {
                        Directory.Delete(tempPath, true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Pro variant of the file import. It uses only the first page of the first document, and
        /// LadeDatev reports errors as a BoolResult. Besides the mandant check it requires the
        /// file's account-number length to equal the mandant's SKTOLEN.
        /// </summary>
        private static CDatevPro PrepairDatevProForImport(CSystemContext systemContext, CMandantContext mandantContext, CUserContext userContext, JobData jobData)
        {
            string tempPath = null;
            try
            {
                var stackManager = new CSystemStackManager(systemContext, "5973916284575656", UniarchModul.modUA);
                var systemStack = stackManager.GetSystemStack(false);
                if (systemStack == null)
                    throw new Exception("Der SYSTEM Stapel konnte nicht geladen werden.");

                var importFolder = systemStack.ReloadFolderFromDB(jobData.StrFolderGuid);
                if (importFolder == null)
                    throw new Exception("Die Mappe " + jobData.StrFolderGuid + " wurde im SYSTEM Stapel nicht gefunden.");

                // Only the first document of the folder is read; further uploads in the same
                // folder are ignored.
                CCapUDDocument document = importFolder.ItemCollection?.Count > 0 ? importFolder.ItemCollection[0] as CCapUDDocument : null;
                if (document == null)
                    throw new Exception("Die Mappe " + jobData.StrFolderGuid + " enthält keine Heftungen.");

                CPage page = document.ItemCollection?.Count > 0 ? document.ItemCollection[0] as CPage : null;
                if (page == null)
                    throw new Exception("Die Heftung " + document.Guid + " enthält keine Seiten.");

                tempPath = Path.Combine(userContext.Data.DEF_TMP, Guid.NewGuid().ToString());
                Directory.CreateDirectory(tempPath);

                // Unlike the variant above, the page is read with GetFile, and no name filter
                // picks among several files.
                FileInfo pageFile = page.DocFile.GetFile(tempPath);
                // The import folder is removed right after the page file has been written, before
                // the file is loaded or checked.
                importFolder.Delete();

                // Each loader gets a new identifier: a GUID in "N" format, that is 32 hex digits
                // without hyphens, in upper case.
                var datevPro = new CDatevPro(mandantContext.Data, Guid.NewGuid().ToString("N").ToUpper());
                BoolResult loadResult = datevPro.LadeDatev(pageFile.FullName);
                // A load error is rethrown as an exception. The caller's catch then turns its
                // message into the failed BoolResult.
                if (loadResult.Error != null)
                {
                    throw new Exception(loadResult.Error.ErrorMsg);
                }

                if (!int.TryParse(datevPro.Vorlauf.sMandant, out int mandantNr))
                {
                    throw new Exception("Die MandantNr konnte nicht eingelesen werden.\nImport nicht möglich.");
                }

                if (mandantNr != mandantContext.Data.MandantNr)
                {
                    throw new Exception("Die MandantNr in der Datei, weicht vom ausgewählten Mandanten ab.\nImport nicht möglich.");
                }

                // A file written with a different account-number length is rejected. For example,
                // a file with length 4 is refused for a mandant whose SKTOLEN is 5.
                if (datevPro.Vorlauf.nSKLen != mandantContext.Data.SKTOLEN)
                {
                    throw new Exception("Die Sachkontonummerlänge stimmt nicht überein.\nImport nicht möglich.");
                }

                return datevPro;
            }
            finally
            {
                if (!string.IsNullOrEmpty(tempPath))
                {
                    try
                    {
                        Directory.Delete(tempPath, true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Checks that the Fibu can be used with DatevConnect. It must be a CCustomConnect wrapping
        /// a CDatevConnectFibu, the mandant sync must succeed, and the mandant must have
        /// DTVBD_EXP_CONNECT set. On success Result holds the instance with an empty message; on
        /// failure Result is null and Error carries the reason, which is what callers test.
        /// </summary>
        private static ResultAt<CDatevConnectFibu> InitImportExportDatevConnect(IExternFibu externFibu)
        {
            var customConnect = externFibu as CCustomConnect;
            if (customConnect == null)
            {
                return new ResultAt<CDatevConnectFibu>(null, "Keine Instanz der externen Fibu für DATEVconnect vorhanden.\nFalls Sie DATEVconnect neu konfiguriert haben, starten Sie bitte den JobServer neu.");
            }

            var datevConnectFibu = customConnect.ICustomFib as CDatevConnectFibu;
            if (datevConnectFibu == null)
            {
                return new ResultAt<CDatevConnectFibu>(null, "Keine Instanz für CDatevConnectFibu vorhanden.");
            }

            // SyncMandanten runs on every call, so each DatevConnect action syncs mandants before
            // it starts.
            BoolResult syncResult = datevConnectFibu.DatevApiController.SyncMandanten();
            if (!syncResult.Result)
                return new ResultAt<CDatevConnectFibu>(null, syncResult.Error.ErrorMsg);

            var mandContext = datevConnectFibu.DatevApiController.MandContext;
            // The flag is read from the controller's mandant context after the sync, not from the
            // context built in ExecuteExternFibu.
            if (!mandContext.Data.DTVBD_EXP_CONNECT)
            {
                return new ResultAt<CDatevConnectFibu>(null, "Der DATEVconnect-Export wurde nicht konfiguriert!");
            }

            return new ResultAt<CDatevConnectFibu>(datevConnectFibu, "");
        }

        /// <summary>
        /// Builds a CStack from the Stapel row with the given ID and sets the manager as its
        /// PARENT. With withReload, the default, the stack's content is loaded as well.
        /// </summary>
        private static CStack LoadStack(CStackManager stackManager, string stackID, bool withReload = true)
        {
            using (var cn = new OdbcConnection(stackManager.SystemContext.Data.DBContext.ConnStrUD))
            {
                var stapelInfo = Stapel.GetById(stackID, cn);
                var stackData = new CStackData
                {
                    ART = stapelInfo.ART,
                    BESCHREIBUNG = stapelInfo.BESCHREIBUNG,
                    BETRIEBNR = stapelInfo.BETRIEBNR,
                    BUPERIODE = stapelInfo.BUPERIODE,
                    ERSTELLER = stapelInfo.ERSTELLER,
                    ERSTELLT = stapelInfo.ERSTELLT,
                    ID = stapelInfo.ID,
                    KANZLEI = stapelInfo.KANZLEI,
                    LO_ID = stapelInfo.LO_ID,
                    MANDNR = stapelInfo.MANDNR,
                    MODUL = stapelInfo.MODUL,
                    NAME = stapelInfo.NAME,
                    PARENT = stackManager,
                    POS = stapelInfo.POS,
                    USER_ID = stapelInfo.USER_ID
                };

                var stack = new CStack(stackData);
                if (withReload)
                    stack.Reload();

                return stack;
            }
        }

        /// <summary>
        /// Loads the given folders under their stack, keeping the order of folderIDs. The stack is
        /// built without reload, while each folder is reloaded on its own.
        /// </summary>
        private static CFolder[] LoadFolders(CStackManager stackManager, string stackID, string[] folderIDs)
        {
            var stack = LoadStack(stackManager, stackID, false);
            using (var cn = new OdbcConnection(stackManager.SystemContext.Data.DBContext.ConnStrUD))
            {
                var folders = new List<CFolder>();
                foreach (var folderID in folderIDs)
                {
                    var folderInfo = Folder.GetById(folderID, cn);
                    // The folder is built from its database row and attached to the already loaded
                    // stack and its module.
                    var folder = new CFolder(folderInfo.ID, folderInfo.NAME, folderInfo.STAPEL_ID, folderInfo.POS, stack, stack.Modul);
                    folder.Reload();
                    folders.Add(folder);
                }

                return folders.ToArray();
            }
        }

        /// <summary>
        /// Loads the given documents under their stack, keeping the order of documentIDs. Each
        /// document is reloaded individually, while the stack itself is not.
        /// </summary>
        private static CCapUDDocument[] LoadDocuments(CStackManager stackManager, string stackID, string[] documentIDs)
        {
            var stack = LoadStack(stackManager, stackID, false);
            using (var cn = new OdbcConnection(stackManager.SystemContext.Data.DBContext.ConnStrUD))
            {
                var documents = new List<CCapUDDocument>();
                foreach (var documentID in documentIDs)
                {
                    var documentData = Document.GetById(documentID, cn);
                    var document = new CCapUDDocument(documentData, stack, stack.Modul, false, false);
                    document.Reload();
                    documents.Add(document);
                }

                return documents.ToArray();
            }
        }
        #endregion ExternFibu Actions
        /// <summary>
        /// Exports rule masks as XML into the job's download folder. The job parameters supply the
        /// mask list as JSON, the user's Kuerzel and a file name. Each mask is loaded with its
        /// rules, and the whole list is serialized in one go. The masks are then unlocked for that
        /// Kuerzel, and the download entry is set to Done.
        /// </summary>
        public static void ExecuteRuleMasksExport(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            var param = systemJobInfo.GetJobArgsData<StringParamters>();
            // ToDictionary throws on duplicate parameter keys. Each missing key among "RuleMasks",
            // "Kuerzel" and "Filename" throws KeyNotFoundException at its lookup.
            var paramDict = param.ToDictionary(x => x.Key, y => y.Value);

            string strJsonMasks = paramDict["RuleMasks"];

            var jsonMasks = Newtonsoft.Json.JsonConvert.DeserializeObject<Mask[]>(strJsonMasks);

            string kuerzel = paramDict["Kuerzel"];
            string downloadPath;
            DownloadableContentInfo info;

            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {

                // The download entry must already exist for this job instance. Its folder
                // reference gives the target path.
                DownloadableContentLib.GetDownloadableContentEntryByJob(jobData.InstanceID, conn, out info);
                downloadPath = DownloadableContentLib.GetDownloadableContentFolderPath(info.FOLDER_REFERENCE_ID);
            }

            // CombineInFolder keeps the supplied file name inside the download folder and throws
            // for names that resolve elsewhere.
            var filePath = CombineInFolder(downloadPath, paramDict["Filename"]);

            // The file is overwritten, not appended, because append is false. Encoding.Default is
            // the system ANSI code page on .NET Framework and UTF-8 on .NET Core.
            using (var sw = new StreamWriter(filePath, false, Encoding.Default))
            {
                List<Mask> masks = new List<Mask>();

                foreach (var maskItem in jsonMasks)
                {
                    // Each mask is looked up by name, Kanzlei, Betrieb, Art and Fibu with the
                    // job's Kuerzel. A missing or locked mask throws from LoadMaskFromDb, and the
                    // job stops there.
                    var mask = LoadMaskFromDb(sysContext.Data.DBContext.ConnStrUD, maskItem.Name, maskItem.Kanzlei,
                        maskItem.BetriebNr, maskItem.Art, maskItem.Fibu, kuerzel);

                    mask.LoadRulesFromDB(sysContext.Data.DBContext.ConnStrUD);

                    masks.Add(mask);
                }

                // The list is serialized as a List<Mask> root, so the file can be read back with
                // the same XmlSerializer type.
                var xs = new XmlSerializer(typeof(List<Mask>));
                xs.Serialize(sw, masks);

                foreach (var mask in masks)
                {
                    // The unlock uses the same Kuerzel that loaded the masks, and it runs only
                    // after the XML has been written.
                    mask.UnlockMask(sysContext.Data.DBContext.ConnStrUD, kuerzel);
                }

            }

            // This handler has no Failed path. An exception leaves the entry unchanged and reaches
            // the string-based Execute.
            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                info.TIME_STAMP = DateTime.Now;
                info.CONTENT_STATE = DownloadableContentState.Done;
                info.UNSEEN_BY_USER = 1;
                DownloadableContentLib.UpdateEntry(info, conn);
            }
        }
        /// <summary>
        /// Joins a file name to a base folder and makes sure the result stays inside it; otherwise
        /// it throws. Both paths are made absolute first, so ".." segments are resolved before the
        /// check. For example, base C:\dl\abc with "masks.xml" gives C:\dl\abc\masks.xml, while
        /// "..\x.xml" gives C:\dl\x.xml and is rejected.
        /// </summary>
        private static string CombineInFolder(string baseFolder, string fileName)
        {
            // An empty base folder means the current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // A rooted fileName such as D:\y.xml replaces the base in Path.Combine and then fails
            // the prefix check.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // A trailing separator is added to the prefix, so a sibling folder such as C:\dl\abc2
            // does not pass as lying inside C:\dl\abc. An empty file name resolves to the base
            // itself without the separator, and it is rejected as well.
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) || basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                ? basePath
                : basePath + Path.DirectorySeparatorChar;
            // The comparison ignores case, which matches how Windows paths are compared.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Ungültiger Dateiname: " + fileName);
            return fullPath;
        }
        /// <summary>
        /// Turns the mask load result into either the loaded mask or an exception with a readable
        /// message. For a locked mask it looks up the full name of the user holding the lock, so
        /// the message can name them.
        /// </summary>
        private static Mask LoadMaskFromDb(string connectString, string maskName, int kanzlei, int betriebNr, Mask_Art art, Dralalio.Context.FIBU fibu, string kuerzel)
        {
            Mask pMask;
            // The seventh argument passes the caller's Kuerzel, and the flag after it is passed as
            // true.
            var opResult = Mask.LoadMaskFromDB(connectString, maskName, kanzlei, betriebNr, art, fibu, kuerzel, true, out pMask);

            switch (opResult)
            {
                case Mask.OperationResult.Ok:
                    return pMask;
                case Mask.OperationResult.Mask_Not_Found:
                    throw new Exception("Die Maske " + maskName + " konnte nicht geladen werden.");

                case Mask.OperationResult.Mask_Locked:
                    string pLockingUser = "";
                    using (OdbcConnection conn = new OdbcConnection(connectString))
                    {
                        conn.Open();
                        pLockingUser = Mask.GetLockedMaskUserFullName(conn, maskName, kanzlei, betriebNr, fibu);
                    }

                    throw new Exception("Die Maske " + maskName + " ist durch den Benutzer " + pLockingUser + " gesperrt.");
            }

            // Reached for any OperationResult other than Ok, Mask_Not_Found and Mask_Locked.
            throw new Exception("Allgemeiner Fehler bei der Verabeitung der Maskendaten von " + maskName + ".");
        }
        /// <summary>
        /// Sends archive documents by e-mail. The request is read from the "DocumentAsEmailRequest"
        /// parameter and a user context is built for its Kuerzel. DocumentMode sends one document
        /// as a PDF; otherwise the documents are exported as files or as a zip and attached.
        /// Exceptions are rethrown after an optional notice mail.
        /// </summary>
        public static void ExecuteArchivEMailSend(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            var param = systemJobInfo.GetJobArgsData<StringParamters>();
            var paramDict = param.ToDictionary(x => x.Key, y => y.Value);

            string strJsonMasks = paramDict["DocumentAsEmailRequest"];

            var jsonDocumentAsEmailRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<DocumentAsEmailRequest>(strJsonMasks);

            var uaContext = new CUserContext();

            // The user context supplies the temp folder and the per-user PDF settings used by both
            // sending paths.
            uaContext.Build(sysContext, "5973916284575656", jsonDocumentAsEmailRequest.Kuerzel, "", LicenseModel.Uniview);

            try
            {
                if (jsonDocumentAsEmailRequest.DocumentMode)
                {
                    SendOverCPrint(sysContext, uaContext, jsonDocumentAsEmailRequest);
                }
                else
                {
                    SendOverCExport(sysContext, uaContext, jsonDocumentAsEmailRequest);
                }
            }
            catch (Exception exception)
            {
                // The check is a text match on the message, not on the exception type. Only errors
                // whose text contains "SmtpException" trigger the notice. If the notice itself
                // throws, that exception propagates instead of the original one.
                if(!string.IsNullOrEmpty(exception.Message) && exception.Message.Contains("SmtpException"))
                {
                    TrySendInfoToUser(sysContext, jsonDocumentAsEmailRequest);
                }

                // A bare throw keeps the original stack trace for the caller's log.
                throw;
            }
        }

        /// <summary>
        /// Tells the recipient that the mail failed. The subject is prefixed with "Fehler: ", the
        /// body is a fixed note followed by the original message text, and there are no
        /// attachments. The send result is not checked.
        /// </summary>
        private static void TrySendInfoToUser(CSystemContext sysContext, DocumentAsEmailRequest documentAsEmailRequest)
        {
            using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();

                var message = "Es gab einen Fehler beim Versenden der E-Mail.\n" + 
                    "Eine mögliche Ursache ist die Anhangsgröße, die für den Mail-Server zu groß ist.\n\n" +
                    "Originalnachricht:\n" + 
                    documentAsEmailRequest.EmailMessage;

                var result = StandardSMTPMail.Send(documentAsEmailRequest.Email, "Fehler: " + documentAsEmailRequest.EmailSubject, message, cn, null, false);
            }
        }

        /// <summary>
        /// Sends a single archive document as a PDF. The document is fetched into one temp folder,
        /// and the PDF named FileName.pdf is printed into a second one with the user's PDF options.
        /// The PDF is mailed as the only attachment, and both temp folders are removed in finally.
        /// </summary>
        private static void SendOverCPrint(CSystemContext sysContext, CUserContext uaContext, DocumentAsEmailRequest documentAsEmailRequest)
        {
            var tempFolder = CHelpers.CreateUniquePath(uaContext.Data.DEF_TMP);
            var tempFolder2 = CHelpers.CreateUniquePath(uaContext.Data.DEF_TMP);
            var tempFile = Path.Combine(tempFolder2, documentAsEmailRequest.FileName + ".pdf");
            try
            {
                var archive = new Dralalio.Common.Archive(sysContext, uaContext);
                // Only the first UID is sent in document mode. An empty DocUids array throws
                // IndexOutOfRangeException here.
                var doc = archive.GetDocument(documentAsEmailRequest.DocUids[0], tempFolder);
                var pdfPrinter = GetPdfPrinter(sysContext.Data.DBContext.ConnStrUD, uaContext, tempFile);
                // A false return from ExpDocument means no PDF exists, and the mail is not sent.
                if (pdfPrinter.ExpDocument(doc))
                {
                    using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
                    {
                        cn.Open();
                        var pResult = StandardSMTPMail.Send(documentAsEmailRequest.Email, documentAsEmailRequest.EmailSubject, documentAsEmailRequest.EmailMessage, cn, new string[] { tempFile },  false);

                        // A failed send is thrown as an exception. The text match in
                        // ExecuteArchivEMailSend can then trigger the notice mail.
                        if (!pResult.Result)
                        {
                            throw new Exception("E-Mail konnte nicht versendet werden.\n" + pResult.Error.ErrorMsg);
                        }
                    }
                }
                else
                {
                    throw new Exception("PDF konnte für das Dokument mit der UID " + documentAsEmailRequest.DocUids[0] + " nicht erzeugt werden.");
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                try
                {
                    // Both folders are deleted inside one try block, so a failure on the first one
                    // skips the second. Errors are ignored.
                    Directory.Delete(tempFolder, true);
                    Directory.Delete(tempFolder2, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends one or more archive documents as exported files. A temporary folder is created in
        /// the modUD system stack, and each archive document is converted into a document saved in
        /// that folder. The folder is exported either as a zip or as plain files, and the resulting
        /// files are mailed. In finally the temporary folder and all temp directories are removed.
        /// </summary>
        private static void SendOverCExport(CSystemContext sysContext, CUserContext uaContext, DocumentAsEmailRequest documentAsEmailRequest)
        {
            CFolder mainFolder = null;
            string workingPath = null;
            string tempPath = null;
            string tempPathZip = null;
            try
            {
                Dralalio.Common.Archive archive = new Dralalio.Common.Archive(sysContext, uaContext);
                workingPath = CHelpers.CreateUniquePath(uaContext.Data.DEF_TMP);

                var stackManager = new CSystemStackManager(sysContext, "5973916284575656", UniarchModul.modUD);
                // The system stack's GUID is read from the manager and wrapped in a CStack object
                // for modUD, so the temporary folder can be created inside it.
                string systemStackGuid = stackManager.GetSystemStackGuid();

                CStack zw_stack = new CStack(systemStackGuid, "SYSTEM", "", UniarchModul.modUD, 200000, stackManager);
                zw_stack.StackType = Stapel.StackTypes.SYSTEM;
                //from Export Method
                mainFolder = new CFolder(null, $"UA_EMail_Senden_{DateTime.Now.ToString("yyyyMMddhhmm")}",
                    zw_stack.Guid, 1, zw_stack, UniarchModul.modUD);
                // The folder is saved to the database before it is added to the stack object, so
                // the documents saved below have a persisted parent.
                mainFolder.FolderType = FolderTypes.NORMAL;
                mainFolder.SaveToDB();
                zw_stack.AddFolder(mainFolder, -1);
                //from Export Method END

                foreach (var docUid in documentAsEmailRequest.DocUids)
                {
                    // Each document is fetched into the cleaned working path, which stays the same
                    // for every UID.
                    var tmpWorkingPath = CHelpers.CleanPath(workingPath);
                    UADocument aDocument = archive.GetDocument(docUid, tmpWorkingPath);

                    UDDocument exportDocument = null;

                    // Each step returns null on failure. A null at any step reaches the else
                    // branch below, which throws and names the UID.
                    if (aDocument != null)
                    {
                        exportDocument = archive.Convert2UDDocument(tmpWorkingPath, aDocument, false);
                    }

                    CCapUDDocument udDocument = null;

                    if (exportDocument != null)
                    {
                        // The A_NAME index field of the converted document becomes the document's
                        // name in the folder.
                        udDocument = mainFolder.GetAsCCapUDDocument(exportDocument, exportDocument.GetDocIndex().GetIndexField("A_NAME"));

                        if (udDocument != null)
                        {
                            udDocument.SaveToDB();
                        }
                    }

                    if (udDocument != null)
                    {
                        mainFolder.AddDocument(udDocument, -1);
                    }
                    else
                    {
                        // One document that cannot be moved out stops the whole mail. The
                        // documents added before it are removed with the folder in finally.
                        throw new Exception($"Dokument mit ID: {docUid} konnte nicht ausgelagert werden.");
                    }
                }

                tempPath = CHelpers.CreateUniquePath(uaContext.Data.DEF_TMP);

                // Only the exact lowercase string "pdf" selects PDF output. "PDF" or any other
                // value exports the originals.
                EXPORT_TYPE exportType = documentAsEmailRequest.Format == "pdf" ? EXPORT_TYPE.PDF : EXPORT_TYPE.ORG;


                // In both branches the export target is tempPath. The attachments are later read
                // from there.
                if (documentAsEmailRequest.ZipKomprimiert)
                {
                    tempPathZip = CHelpers.CreateUniquePath(uaContext.Data.DEF_TMP);
                    var expFolderZip = new CExportZip(tempPath, tempPathZip, true, false, false, false, exportType, false, documentAsEmailRequest.EingebrannteAnmerkung, uaContext);

                    // Each error message includes the exporter's own error text when it has one.
                    if (!expFolderZip.ExpFolder(mainFolder))
                    {
                        string errMessage = "Fehler beim Aufbereiten als gezipte Datei.";
                        var strErrorMsg = expFolderZip.GetErrorMsg();
                        if (!String.IsNullOrEmpty(strErrorMsg))
                        {
                            errMessage += "\n" + strErrorMsg;
                        }
                        throw new Exception(errMessage);
                    }
                }
                else
                {
                    var expFolder = new CExportFile(tempPath, true, false, false, false, exportType, false, documentAsEmailRequest.EingebrannteAnmerkung, uaContext);
                    if (!expFolder.ExpFolder(mainFolder))
                    {
                        string errMessage = "Fehler beim Aufbereiten als Original der Mappe/n.";
                        var strErrorMsg = expFolder.GetErrorMsg();
                        if (!String.IsNullOrEmpty(strErrorMsg))
                        {
                            errMessage += "\n" + strErrorMsg;
                        }
                        throw new Exception(errMessage);
                    }
                }

                // Plain file exports are read from the "Dok" subfolder of tempPath, zip exports
                // from tempPath itself. Only files directly in that folder are attached, not those
                // in subfolders.
                var fInfo = new DirectoryInfo(tempPath + (!documentAsEmailRequest.ZipKomprimiert ? "//Dok" : null));

                string[] attachments = fInfo.Exists ? fInfo.GetFiles().Select(x => x.FullName).ToArray() : null;

                // No attachment means no mail; the missing files are reported as an error instead.
                if (attachments != null && attachments.Length > 0)
                {
                    using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
                    {
                        cn.Open();
                        var pResult = StandardSMTPMail.Send(documentAsEmailRequest.Email, documentAsEmailRequest.EmailSubject, documentAsEmailRequest.EmailMessage, cn, attachments, false);

                        if (!pResult.Result)
                        {
                            throw new Exception("E-Mail konnte nicht versendet werden.\n" + pResult.Error.ErrorMsg);
                        }
                    }
                }
                else
                {
                    throw new Exception("Fehler beim Anhängen der Dateien.");
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    // The cleanup runs in this order: stack folder, working path, tempPath, zip
                    // path. All steps share one try block, so the first failing step skips the
                    // rest. Errors are swallowed.
                    if (mainFolder != null)
                        mainFolder.Delete();

                    if (workingPath != null)
                        Directory.Delete(workingPath, true);

                    if (tempPath != null)
                        Directory.Delete(tempPath, true);

                    if (tempPathZip != null)
                        Directory.Delete(tempPathZip, true);
                }

                catch
                {
                }
            }
        }
        /// <summary>
        /// Builds the PDF printer with options from three per-user settings. Each setting whose
        /// value is "1" adds its flag. For example, annotations "1", index "0" and DMS "1" give
        /// ANNOTATIONS | DMS. The printer is created for module modUV.
        /// </summary>
        private static CPdfPrinter GetPdfPrinter(string connStr, CUserContext uaContext, string pdfFileName)
        {
            PrintingModus printingModus = PrintingModus.NONE;
            using (var cn = new OdbcConnection(connStr))
            {
                cn.Open();

                // A setting that is missing or holds any value other than "1" leaves its flag off.
                UAManagement.FENSAREX.User.LoadUserSetting(uaContext.Data.StrKuerzel, "UV_WEB_PDF_OPTION_ANNO", out string value, out string desc, cn);
                if (value == "1")
                    printingModus |= PrintingModus.ANNOTATIONS;

                UAManagement.FENSAREX.User.LoadUserSetting(uaContext.Data.StrKuerzel, "UV_WEB_PDF_OPTION_INDEX", out value, out desc, cn);
                if (value == "1")
                    printingModus |= PrintingModus.INDEX;

                UAManagement.FENSAREX.User.LoadUserSetting(uaContext.Data.StrKuerzel, "UV_WEB_PDF_OPTION_DMS", out value, out desc, cn);
                if (value == "1")
                    printingModus |= PrintingModus.DMS;
            }
            return new CPdfPrinter(pdfFileName, uaContext, printingModus, UniarchModul.modUV);
        }
        /// <summary>
        /// Runs an archive search from the job's parameters and writes the visible result columns
        /// to a semicolon-separated CSV file in the job's download folder. The entry is then set to
        /// Done. When no column is visible, no file is written, but the entry is still set to Done.
        /// </summary>
        public static void ExecuteCSVArchivExport(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            // These internal columns are never written to the CSV, whatever the search returns.
            var hiddenColumns = new List<string>()
            {
                "ArcNr",
                "UID_THIS",
                "UID_PARENT",
                "UID_BASE",
                "UID_HEFT",
                "CHILD_COUNT",
                "SYS_TSA",
                "ARO"
            };
            bool fieldRightEnabled, viewLastYearLimit, searchLikeHint;
            using (OdbcConnection cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                cn.Open();
                // The three system switches are read once and default to false when not set.
                fieldRightEnabled = CSystemContextData.GetSystemBooleanProperty("FR", cn, false);
                viewLastYearLimit = CSystemContextData.GetSystemBooleanProperty("UA_VIEW_LAST_YEAR_LIMIT", cn, false);
                searchLikeHint = CSystemContextData.GetSystemBooleanProperty("UV_SEARCH_LIKE_HINT", cn, false);
            }
            // The search runs under the Kuerzel of the job's addressee, with deleted Fibu entries
            // hidden.
            var globalSettings = new STT_GLB_SETTINGS
            {
                ConnStrUD = sysContext.Data.DBContext.ConnStrUD,
                DbType = sysContext.Data.DBContext.DbType,
                FieldRightEnabled = fieldRightEnabled,
                UA_VIEW_LAST_YEAR_LIMIT = viewLastYearLimit,
                UV_SEARCH_LIKE_HINT = searchLikeHint,
                StrKuerzel = jobData.Adressat.Name,
                ShowFibuDeleted = false
            };


            string downloadPath;
            DownloadableContentInfo info;
            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {

                // The download entry is looked up by the job instance ID, as in the other download
                // handlers.
                DownloadableContentLib.GetDownloadableContentEntryByJob(jobData.InstanceID, conn,
                    out info);
                downloadPath = DownloadableContentLib.GetDownloadableContentFolderPath(info.FOLDER_REFERENCE_ID);
            }


            var searchColumns = new System.Collections.Specialized.NameValueCollection();

            var param = systemJobInfo.GetJobArgsData<StringParamters>();
            // Each job parameter becomes a search criterion. NameValueCollection.Add keeps
            // repeated keys, and reading such a key returns the values joined by commas.
            foreach (Param<string> p in param)
                searchColumns.Add(p.Key, p.Value);


            var arcSearch = new Dralalio.ArcSearch(searchColumns, globalSettings);

            // Columns are matched against the hidden list by internal name.
            var visibleResultColumns = arcSearch.ResultColumns.Where(x => !hiddenColumns.Contains(x._internName)).ToArray();

            if (arcSearch != null && visibleResultColumns.Length > 0)
            {
                
                var csvSettings = new CSVExportSettings();
                csvSettings.SeparateChar = ";";
                // Default values are filled in first, and ColumnSettings is replaced afterwards,
                // so only the columns added below are exported.
                csvSettings.CompleteByDefaultValues();
                csvSettings.ColumnSettings = new List<ColumnSetting>();

                foreach (var column in visibleResultColumns)
                {
                    // In AllNotEmptyColumnsMode, columns that IsColumnEmpty reports as empty are
                    // left out.
                    if(arcSearch.AllNotEmptyColumnsMode)
                    {
                        if(arcSearch.ResultDataTable.IsColumnEmpty(column.InternName))
                        {
                            continue;
                        }
                    }
                    var dc = arcSearch.ResultDataTable.Columns[column.InternName];
                    // Only int and Decimal columns are marked numeric, so long or double columns
                    // are written as text. DataColumn.MaxLength is -1 for columns without a set
                    // length, which covers non-string columns.
                    csvSettings.ColumnSettings.Add(new ColumnSetting()
                    {
                        SystemColumnName = column._internName,
                        SystemColumnCaption = column._externName,
                        IsNumeric = dc.DataType == typeof(int) || dc.DataType == typeof(Decimal),
                        CSVColumnName = column._externName,
                        ColumnLength = dc.MaxLength
                    });

                }

                // One file is written, and its name carries the fixed suffix _00000001. The
                // timestamp uses the format dd.MM.yyyy_hh.mm.ss.
                var fileBaseName = $"CSV_Export_{DateTime.Now.ToString("dd.MM.yyyy_hh.mm.ss")}";

                var fileName = Path.Combine(downloadPath, fileBaseName + "_00000001.csv");

                // A failed write throws, and the entry is then left unchanged.
                if (!CSVExporter.Export(fileName, arcSearch.ResultDataTable, csvSettings))
                    throw new Exception("Fehler beim Schreiben der CSV-Datei " + fileName);
            }


            using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                info.TIME_STAMP = DateTime.Now;
                info.CONTENT_STATE = DownloadableContentState.Done;
                info.UNSEEN_BY_USER = 1;
                DownloadableContentLib.UpdateEntry(info, cn);
            }

        }
        
        /// <summary>
        /// Saves pages or documents into the job's download folder. For SEITE, GetFilesForPages
        /// writes the pages and the job is then removed through DeleteJob. For HEFTUNG, each
        /// document ID is exported with CExportWebFile until the first failure. The entry ends as
        /// Done or Failed depending on br.
        /// </summary>
        public static void ExecuteSaveAs(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            var param = systemJobInfo.GetJobArgsData<ExportRequest>();
            string downloadPath;
            DownloadableContentInfo info;
            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {

                DownloadableContentLib.GetDownloadableContentEntryByJob(jobData.InstanceID, conn,
                    out info);
                downloadPath = DownloadableContentLib.GetDownloadableContentFolderPath(info.FOLDER_REFERENCE_ID);
            }

            // Node types other than SEITE and HEFTUNG leave br as returned by the BoolResult
            // constructor without arguments.
            var br = new BoolResult();
            switch (param.NodeType)
            {
                case NodeType.SEITE:
                    br = GetFilesForPages(sysContext.Data.GetBaseSystemContext(), downloadPath, param);
                    // DeleteJob runs whatever the page result and before the entry update. It
                    // throws when the job folder cannot be reloaded, and the entry is then not
                    // updated.
                    DeleteJob(jobData.SystemContext, jobData.InstanceID, jobData.StrFolderGuid);
                    break;
                
                case NodeType.HEFTUNG:

                    // The exporter writes straight into the download folder, using the export
                    // type, structure option and branding flag from the request.
                    var xptr = new CExportWebFile(downloadPath, true, false, false, false, param.ExportType,
                     param.WithHoldStructure, param.WithAnnoBranding,
                     param.MandNr, param.Kuerzel, sysContext.Data.GetBaseSystemContext());

                    foreach (var id in param.IDs)
                    {
                        // Each document is exported under the job's instance ID. br keeps the
                        // result of the last export attempted.
                        br = xptr.ExpDocument(id, jobData.InstanceID);
                        if (!br.Result)
                        {
                            break;
                        }
                    }

                    break;
            }

            using (var cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                info.TIME_STAMP = DateTime.Now;
                info.UNSEEN_BY_USER = 1;
                // br.Error is stored on the entry only on the Failed path.
                if (br.Result)
                {
                    info.CONTENT_STATE = DownloadableContentState.Done;
                    DownloadableContentLib.UpdateEntry(info, cn);
                }
                else
                {
                    info.CONTENT_STATE = DownloadableContentState.Failed;
                    info.ERROR = br.Error;
                    DownloadableContentLib.UpdateEntry(info, cn);
                }
            }

        }

        /// <summary>
        /// Writes each requested page into sTempPath, optionally converts the files and returns the
        /// outcome as a BoolResult. Pages are numbered in request order. With WithHoldStructure
        /// they are placed in folder and document subdirectories instead. Any lookup, write or
        /// conversion problem returns Result false with a message, and files written up to that
        /// point stay on disk.
        /// </summary>
        private static BoolResult GetFilesForPages(UAManagement.Context.CBaseSystemContext baseSystemContext, string sTempPath, ExportRequest request)
        {
            var opResult = new BoolResult(false, null);
            var dInfo = new DirectoryInfo(sTempPath);

            var writtenFiles = new List<FileInfo>();

            // The counter starts at 1 and goes up only after a page was written. It is used only
            // in the flat file name.
            var counter = 1;

            try
            {
                foreach (var pageId in request.IDs)
                {
                    // A page ID that cannot be found, or a page without DocFile, reaches the else
                    // branch at the end of this loop and stops the whole export.
                    var page = CPage.GetFromId(baseSystemContext, pageId);
                    if (page != null && page.DocFile != null)
                    {
                        FolderInfo folderInfo = null;
                        CDocumentData document = null;
                        using (var cn = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                        {
                            cn.Open();
                            // The parent document and its folder are needed to build the
                            // structured path, and both must exist even for the flat layout.
                            document = Document.GetById(page.Data.HEFT_ID, cn);
                            if (document == null)
                            {
                                opResult.Error = new CManageError("Zur übergebenen Seite konnte kein Parent-Dokument ermittelt werden.");
                                return opResult;
                            }
                            folderInfo = Folder.GetById(document.MAPPEN_ID, cn);
                            if (folderInfo == null)
                            {
                                opResult.Error = new CManageError("Zur übergebenen Seite konnte keine Parent-Mappe ermittelt werden.");
                                return opResult;
                            }
                        }

                        // Flat layout: counter 3 and DATEINAME "scan.tif" give
                        // "<target>\0003_scan.tif".
                        var destFileName = $@"{dInfo.FullName}\{counter.ToString("0000")}_{page.DocFile.Data.DATEINAME}";
                        if (request.WithHoldStructure)
                        {
                            // Structured layout: folder position 2 named "Rechnungen", document
                            // position 15 named "Lieferung" and page position 1 give
                            // "<target>\0002_Rechnungen\0015_Lieferung\Doc\0001_scan.tif". Here
                            // the page position replaces the counter.
                            var dirMappe = folderInfo.POS.ToString("0000") + "_" + folderInfo.NAME;
                            var dirDoc = document.POS.ToString("0000") + "_" + document.NAME;
                            var tmpPath = $@"{dInfo.FullName}\{dirMappe}\{dirDoc}\Doc";
                            if (!Directory.Exists(tmpPath))
                            {
                                Directory.CreateDirectory(tmpPath);
                            }

                            destFileName = $@"{tmpPath}\{page.Data.POS.ToString("0000")}_{page.DocFile.Data.DATEINAME}";
                        }
                        var pageFileBytes = page.DocFile.GetFile();
                        if (pageFileBytes != null)
                        {

                            // Branding applies only to picture files with an annotation file. All
                            // other files, such as a PDF page, are written as raw bytes even when
                            // WithAnnoBranding is set.
                            if (request.WithAnnoBranding)
                            {
                                var pageunion = page.GetAs_PAGE_UNION();
                                // A missing document path in the page union stops the export with
                                // an error naming the PAGE_ID.
                                if (string.IsNullOrEmpty(pageunion.fDocFile.strPath))
                                {
                                    opResult.Error = new CManageError("Das PAGE_UNION Objekt enthält keinen Path (fDocFile.strPath). PAGE_ID: " + page.DocFile.Data.PAGE_ID);
                                    return opResult;
                                }

                                if (CHelpers.IsPicture(Path.GetExtension(pageunion.fDocFile.strPath)) && !string.IsNullOrEmpty(pageunion.fAnnoFile.strPath))
                                {
                                    // The branded image is written as a TIF next to the target
                                    // with the suffix "_Ann". For example, "0003_scan.tif" becomes
                                    // "0003_scan_Ann.tif", and the raw file is not written.
                                    var tmpOutFile = Path.Combine(Path.GetDirectoryName(destFileName), Path.GetFileNameWithoutExtension(destFileName) + "_Ann.tif");
                                    if (ImageHelperAnnoSupport.ConvertBase(pageunion, tmpOutFile, true, SINGLE_FILE_FORMAT.TIF, baseSystemContext))
                                    {
                                        writtenFiles.Add(new FileInfo(tmpOutFile));
                                    }
                                    else
                                    {
                                        opResult.Error = new CManageError("ImageHelperAnnoSupport.ConvertBase war nicht erfolgreich. PAGE_ID: " + page.DocFile.Data.PAGE_ID + " / OutFile: " + tmpOutFile);
                                        return opResult;
                                    }
                                }
                                else
                                {
                                    File.WriteAllBytes(destFileName, pageFileBytes.FileBytes);
                                    writtenFiles.Add(new FileInfo(destFileName));
                                }
                            }
                            else
                            {
                                File.WriteAllBytes(destFileName, pageFileBytes.FileBytes);
                                writtenFiles.Add(new FileInfo(destFileName));
                            }
                        }
                        else
                        {
                            opResult.Error = new CManageError("Das DocFile konnte nicht ermittelt werden.");
                            return opResult;
                        }
                        counter++;
                    }
                    else
                    {
                        opResult.Error = new CManageError("Die Seite konnte nicht im System ermittelt werden.");
                        return opResult;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception while writing pages returns a failure carrying the full
                // exception text.
                opResult.Error = new CManageError("Unwerwarteter Fehler beim Speichern der Seite:\n\n" + ex.ToString());
                return opResult;
            }



            var outputFiles = new List<FileInfo>();
            try
            {
                switch (request.ExportType)
                {
                    case EXPORT_TYPE.PDF:
                        // Each written file gets its own PDF in the same folder with the same base
                        // name. For example, "0003_scan.tif" becomes "0003_scan.pdf".
                        foreach (var writtenFile in writtenFiles)
                        {

                            var tmpOutFile = $@"{writtenFile.Directory}\{Path.GetFileNameWithoutExtension(writtenFile.FullName)}.pdf";
                            outputFiles.Add(new FileInfo(tmpOutFile));
                            OCR.Export(new string[] { writtenFile.FullName }, tmpOutFile, OCR.EXPORT_TYPE.PDF);
                        }
                        break;
                    // HTML and RTF work the same way, one output file per written file, with .html
                    // or .rtf as the extension.
                    case EXPORT_TYPE.HTML:
                        foreach (var writtenFile in writtenFiles)
                        {

                            var tmpOutFile = $@"{writtenFile.Directory}\{Path.GetFileNameWithoutExtension(writtenFile.FullName)}.html";
                            OCR.Export(new string[] { writtenFile.FullName }, tmpOutFile, OCR.EXPORT_TYPE.HTML);
                        }
                        break;
                    case EXPORT_TYPE.RTF:
                        foreach (var writtenFile in writtenFiles)
                        {
                            var tmpOutFile = $@"{writtenFile.Directory}\{Path.GetFileNameWithoutExtension(writtenFile.FullName)}.rtf";
                            OCR.Export(new string[] { writtenFile.FullName }, tmpOutFile, OCR.EXPORT_TYPE.RTF);
                        }
                        break;
                }

                // For every ExportType other than NONE, the written source files are deleted after
                // the switch, so only the converted files remain.
                if (request.ExportType != EXPORT_TYPE.NONE)
                {
                    foreach (var fInfo in writtenFiles)
                    {
                        if (fInfo.Exists)
                        {
                            fInfo.Delete();
                        }
                    }
                }
                // Result becomes true only after both the write phase and the conversion phase
                // have finished without an error.
                opResult.Result = true;
            }
            catch (Exception ex)
            {
                opResult.Error = new CManageError("Unwerwarteter Fehler beim Speichern der Seite:\n\n" + ex.ToString());
            }

            return opResult;


        }
        /// <summary>
        /// Dispatches a deserialized job to its handler by SystemJobType. NONE and types without a
        /// case return without doing anything.
        /// </summary>
        public static void Execute(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            switch (systemJobInfo.SystemJobType)
            {
                case SystemJobTypes.NONE:
                    break;
                case SystemJobTypes.SYS_JOB_XML_CAPTURE_EXPORT:
                    ExecuteXMLCapExport(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_JOB_CSV_ARCHIV_EXPORT:
                    ExecuteCSVArchivExport(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_JOB_ARCHIV_EMAIL_SEND:
                    ExecuteArchivEMailSend(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_JOB_RULE_MASKS_EXPORT:
                    ExecuteRuleMasksExport(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_JOB_SAVE_AS:
                    ExecuteSaveAs(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_ARCHIVE_WF:
                    ExecuteArchiveWF(sysContext, jobData, systemJobInfo);
                    break;
                case SystemJobTypes.SYS_JOB_EXTERN_FIBU:
                    ExecuteExternFibu(sysContext, jobData, systemJobInfo);
                    break;
            }
        }
        /// <summary>
        /// Entry point for a serialized job. The outer XML is read as JobData and its ExtMetaData
        /// as SystemJobInfo, both as UTF-16 (Encoding.Unicode). Failures in either phase are
        /// written to the console and to the Activity_UA log. They are then rethrown as a new
        /// Exception whose message holds the full original exception text.
        /// </summary>
        public static void Execute(CSystemContext sysContext, string serializedJobData)
        {
            JobData jobData = null;
            SystemJobInfo jobDataInfo = null;
            try
            {
                jobData = CXmlSerializer.DeserializeFromString<JobData>(serializedJobData, Encoding.Unicode);
                jobDataInfo = CXmlSerializer.DeserializeFromString<SystemJobInfo>(jobData.ExtMetaData, Encoding.Unicode);
            }
            catch(Exception ex)
            {
                // The message includes the source XML, so the stored log entry shows exactly what
                // could not be read.
                string str = string.Format("{0}{1}{2}{3}", "Fehler beim Deserialisieren der Activity-Daten. Fehler:", ex.ToString(), " Quell-XML", serializedJobData);
                Console.WriteLine(str);
                LogPool.Get(ProductName.Activity_UA, "").WriteLogEntry(LogEntryType.Error, str);
                // The new exception carries the text but no inner exception. Callers see only the
                // message.
                throw new Exception(str);
            }
            try
            {
                SystemJobExecuteActions.Execute(sysContext, jobData, jobDataInfo);
            }
            catch (Exception ex)
            {
                var str = "Fehler beim SystemJob";
                // The job type is added only when SystemJobInfo was read, so failed handlers can
                // be told apart in the log.
                if (jobDataInfo != null)
                    str += ("-" + jobDataInfo.SystemJobType.ToString());
                str += (" Fehler:" + ex.ToString());
                Console.WriteLine(str);
                LogPool.Get(ProductName.Activity_UA, "").WriteLogEntry(LogEntryType.Error, str);
                throw new Exception(str);
            }
        }

        /// <summary>
        /// Removes a job's system-stack folder and closes the job. When the folder is deleted, the
        /// job archive gets status Completed with a deletion message, the store entry is set to
        /// Completed and then removed. When Delete returns false nothing else happens and no
        /// exception is thrown. A folder that cannot be reloaded throws.
        /// </summary>
        public static void DeleteJob(CSystemContext systemContext, string instanceID, string strFolderGuid)
        {
            Console.WriteLine("Deleting Job...");

            var systemStackManager = new CSystemStackManager(systemContext, "5973916284575656", UniarchModul.modUA);
            var systemStack = systemStackManager.GetSystemStack(false);
            systemStackManager.Add(systemStack, true);
            systemStack.IsStructLoaded = true;
            systemStackManager.ActiveStackUid = systemStack.Guid;

            if (systemStack == null)
                throw new Exception("SYSTEM Stapel nicht Initialisiert.");

            //Get Folderitem
            CFolder workflowFolder = systemStack.ReloadFolderFromDB(strFolderGuid);

            Console.Write("Removing Folder.....");
            if (workflowFolder != null)
            {
                if (workflowFolder.Delete())
                {
                    using (var cn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                    {
                        cn.Open();
                        // DateTime.Now.ToString uses the current culture's format, so the stored
                        // message depends on the server's locale.
                        var file_name = string.Format("Job wurde gelöscht am {0}.", DateTime.Now.ToString());
                        // The result of the archive status update is discarded, and the store
                        // update below runs regardless.
                        _ = JobArchiv.SetSysJobStatusAndMessage(instanceID, (int)JobStatus.Completed,
                            file_name, cn);
                    }


                    var dbJobStore = new DBJobStore(systemContext);
                    dbJobStore.UpdateJobStatus(instanceID, JobStatus.Completed);

                    dbJobStore.DeleteJob(instanceID);
                    Console.Write("OK");
                }
            }
            else
            {
                Console.Write("Failed");
                throw new Exception("Mappe konnte nicht initialisiert werden.");
            }
        }

        /// <summary>
        /// Exports the documents of the job's capture folder as XML into the job's download folder.
        /// It sets up the system stack, mandant context and external Fibu, then picks the export
        /// options from the mandant's DMS settings or the system settings. The exporter class comes
        /// from XMLExportVersion. After the export the entry is set to Done, and a TEMP_EXPORT
        /// folder created in the system stack is deleted.
        /// </summary>
        public static void ExecuteXMLCapExport(CSystemContext sysContext, JobData jobData, SystemJobInfo systemJobInfo)
        {
            Console.WriteLine("Init.........WebExportDocumentActivityUD");

            //Init SystemStackManager
            var stackManager = new CSystemStackManager(sysContext, "5973916284575656", UniarchModul.modUA);
            var systemStack = stackManager.GetSystemStack(false);
            stackManager.Add(systemStack, true);
            systemStack.IsStructLoaded = true;
            stackManager.ActiveStackUid = systemStack.Guid;

            if (systemStack == null)
                throw new Exception("SYSTEM Stapel nicht Initialisiert.");

            int mandantNr = 0;
            // A mandant string that does not parse leaves mandantNr at 0. The mandant context is
            // then built for mandant 0.
            Int32.TryParse(jobData.StrMandant, out mandantNr);

            // modul is fixed to modUA, so the external Fibu is created through CreateExternFibu.
            UniarchModul modul = UniarchModul.modUA;
            Dralalio.Context.FIBU fibuArt = sysContext.Data.Fibu;
            // The stored number maps directly onto XMLExportTypes: 0 is XMLVersion1 and 10 is
            // XMLVersion11. For example, 3 selects XMLVersion4 and therefore
            // CExternArchive_VALLERA. Values without a case, such as 50 for SystemStandard, leave
            // expXML null.
            XMLExportTypes xmlExpVersion = (XMLExportTypes)sysContext.Data.XMLExportVersion;

            var folder = systemStack.ReloadFolderFromDB(jobData.StrFolderGuid);

            string downloadPath;
            DownloadableContentInfo info;
            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                DownloadableContentLib.GetDownloadableContentEntryByJob(jobData.InstanceID, conn, out info);
                downloadPath = DownloadableContentLib.GetDownloadableContentFolderPath(info.FOLDER_REFERENCE_ID);
            }

            var mandContext = new CMandantContext();
            mandContext.BuildDataContext(sysContext, stackManager.UserContext, mandantNr, jobData.Kanzlei,
                jobData.BetriebNr);

            // The folder takes the mandant context built for this job, so its documents are
            // exported for that mandant.
            folder.MandantContext = mandContext;

            IExternFibu ef = null;

            Console.Write(string.Format("Erstelle ExternFibu ({0}): {1}", modul, fibuArt));
            try
            {
                if (modul == UniarchModul.modUA)
                {
                    ef = CreateExternFibu(sysContext, stackManager.UserContext, mandContext, fibuArt);
                }
                else
                    ef = null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(".......FAILED");
                // The original error is kept as the inner exception of the new one.
                throw new Exception("Fehler beim Erstellen der ExternFibu.", ex);
            }
            Console.WriteLine(".......OK");


            Console.WriteLine("=> XML-Export-Version : {0}", ((Int32)xmlExpVersion).ToString());

            CExportDS expXML = null;

            bool ingoreSignallightState = false;
            bool exportWithOrigins = true;
            bool exportWithAnnoBranding = true;
            bool exportXmlOnly = false;
            ExtDmsOutFileType outFileType = 0;

            // Ignoring the signal-light state is always read from the mandant. The other four
            // options come from the mandant only when its DmsSettings exist and allow overriding
            // the global settings; otherwise they come from the system context.
            ingoreSignallightState = mandContext.Data.IgnoreSignallightStateOnXMLExport;

            if (mandContext.Data.DmsSettings != null && mandContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
            {
                exportWithOrigins = mandContext.Data.DmsSettings.WithOrigins;
                exportWithAnnoBranding = mandContext.Data.DmsSettings.WithAnnoBranding;
                exportXmlOnly = mandContext.Data.DmsSettings.XmlOnly;
                outFileType = (ExtDmsOutFileType)mandContext.Data.DmsSettings.OutFileFormat;
            }
            else
            {
                exportWithOrigins = sysContext.Data.ExtDMSExportWithOrigins;
                exportWithAnnoBranding = sysContext.Data.ExtDmsExportWithAnnoBranding;
                exportXmlOnly = sysContext.Data.ExtDmsExportXmlOnly;
                outFileType = sysContext.Data.ExtDmsUDOutFileFormat;
            }


            // Every exporter gets the same four option values. The casts reach the option
            // properties on each concrete exporter type.
            switch (xmlExpVersion)
            {
                case XMLExportTypes.XMLVersion1:
                    expXML = new CExternArchive(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchive)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchive)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchive)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchive)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion2:
                    expXML = new CExternArchiveV2(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV2)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV2)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV2)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV2)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion3:
                    expXML = new CExternArchiveV3(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV3)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV3)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV3)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV3)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion4:
                    expXML = new CExternArchive_VALLERA(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchive_VALLERA)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchive_VALLERA)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchive_VALLERA)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchive_VALLERA)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion5:
                    expXML = new CExternArchiveV5(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV5)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV5)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV5)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV5)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion6:
                    expXML = new CExternArchiveV6(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV6)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV6)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV6)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV6)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion7:
                    expXML = new CExternArchiveV7(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV7)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV7)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV7)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV7)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion8:
                    expXML = new CExternArchiveV8(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV8)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV8)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV8)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV8)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion9:
                    expXML = new CExternArchiveV9(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV9)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV9)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV9)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV9)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion10:
                    expXML = new CExternArchiveV10(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV10)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV10)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV10)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV10)expXML).OnlyXML = exportXmlOnly;
                    break;
                case XMLExportTypes.XMLVersion11:
                    expXML = new CExternArchiveV11(sysContext, mandContext, stackManager.UserContext, downloadPath, ef, outFileType);
                    ((CExternArchiveV11)expXML).IgnoreSignallightStateOnXMLExport = ingoreSignallightState;
                    ((CExternArchiveV11)expXML).ExportWithOrigins = exportWithOrigins;
                    ((CExternArchiveV11)expXML).ExportWithAnnoBranding = exportWithAnnoBranding;
                    ((CExternArchiveV11)expXML).OnlyXML = exportXmlOnly;
                    break;
            }

            // Before throwing, the job's "Info" property receives the error text, so the job
            // record shows why it stopped.
            if (expXML == null)
            {
                UpdateJobInfo(sysContext, jobData.InstanceID, string.Format($"Fehler beim Erstellen der Externen-Fibu."));
                throw new Exception("Fehler beim Erstellen der Externen-Fibu.");
            }

            if (folder == null)
            {
                UpdateJobInfo(sysContext, jobData.InstanceID, string.Format($"Fehler beim Initialisieren der Mappe."));
                throw new Exception("Fehler beim Initialisieren der Mappe.");
            }

            Console.WriteLine("=> XML-Export initialisiert");

            var docs = new List<CCapUDDocument>();

            FolderInfo tempExportFolderInfo;
            using (OdbcConnection cn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                // The temporary folder is created with the job folder's Ersteller in the system
                // stack. The stack is then reloaded, and at the end the folder is fetched by ID
                // from the reloaded stack and deleted.
                tempExportFolderInfo =
                    UAManagement.Capture.Folder.Create("TEMP_EXPORT", folder.Ersteller, FolderTypes.NORMAL,
                                                    "", systemStack.Guid, systemStack.ARO, "", cn);


            }
            systemStack.Reload();

            // The foreach casts each item to CCapUDDocument. An item of another type throws
            // InvalidCastException.
            foreach (CCapUDDocument d in folder.ItemCollection)
            {
                docs.Add(d);
            }

            Console.WriteLine("=> XML-Export starten :: Anzahl Dokumente " + docs.Count.ToString());
            // The entry is set to Done after ExpDocuments returns; its return value does not
            // affect the entry state.
            expXML.ExpDocuments(docs.ToArray());

            Console.WriteLine("=> XML-Export beendet");

            Console.WriteLine("=> Download-Eintrag bearbeiten");
            using (OdbcConnection conn = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                info.TIME_STAMP = DateTime.Now;
                info.BETRIEBNR = jobData.BetriebNr;
                // Betrieb, Kanzlei and the Fibu type of jobData.SystemContext are written to the
                // entry along with the state.
                info.FIBU = (int)jobData.SystemContext.Data.Fibu;
                info.KANZLEI = jobData.Kanzlei;
                info.CONTENT_STATE = DownloadableContentState.Done;
                info.UNSEEN_BY_USER = 1;
                DownloadableContentLib.UpdateEntry(info, conn);

                //Mappe löschen
                CFolder zw_folder = systemStack.GetFolderFromID(tempExportFolderInfo.ID);
                // The TEMP_EXPORT folder is deleted only when it is found again in the stack. It
                // is removed on the same connection that updated the entry.
                if (zw_folder != null)
                    systemStack.DeleteFolder(zw_folder, conn);
            }
        }

        /// <summary>
        /// Sets only the job's "Info" property in DBJobStore. The other job fields stay as they
        /// are.
        /// </summary>
        private static void UpdateJobInfo(CSystemContext sysContext, string instanceID, string sInfo)
        {

            var dicProperties = new Dictionary<string, object>();

            dicProperties.Add("Info", sInfo);

            DBJobStore dBStore = new DBJobStore(sysContext);
            dBStore.UpdateJob(instanceID, dicProperties);
        }

        /// <summary>
        /// Chooses the external Fibu connector for a Fibu type. For SELF, FibuExtension decides,
        /// compared in upper case: "DATEVPRO" gives CDatevProConnect, and "INTEGRA" gives a
        /// CCustomConnect around CIntegraFibu, exporting to the user's DTV_TARGETDIR. An empty or
        /// unknown extension falls back to CDatevConnect. ADDON, ADATA and WACHS get their own
        /// connectors. FAV7, FAVW, KANZLEI_RECHTSWESEN and any unlisted type return null.
        /// </summary>
        private static IExternFibu CreateExternFibu(CSystemContext sysContext, CUserContext usrContext, CMandantContext mandContext, Dralalio.Context.FIBU fibuTyp)
        {
            IExternFibu ef = null;

            switch (fibuTyp)
            {
                case Dralalio.Context.FIBU.SELF:
                    if (String.IsNullOrEmpty(sysContext.Data.FibuExtension))
                        ef = new CDatevConnect(sysContext, usrContext, mandContext, false);
                    else
                    {
                        // ToUpper makes the comparison case-insensitive. For example, "datevpro"
                        // matches "DATEVPRO".
                        if (sysContext.Data.FibuExtension.ToUpper() == "DATEVPRO")
                            ef = new CDatevProConnect(sysContext, usrContext, mandContext, false);
                        else if (sysContext.Data.FibuExtension.ToUpper() == "INTEGRA")
                        {
                            var iExpInt = new CExportIntegra( usrContext.Data.DTV_TARGETDIR, sysContext, mandContext);
                            var iFibuInt = new CIntegraFibu(null, null, iExpInt, null);
                            ef = new CCustomConnect(sysContext, usrContext, mandContext, iFibuInt);
                            // The Integra connector gets a CDatevSettingsViewBuilder as its
                            // settings provider, built from the system data, the user data and the
                            // mandant context.
                            ef.SettingsProvider = new CDatevSettingsViewBuilder(sysContext.Data, usrContext.Data, mandContext);
                        }
                    }

                    // Catches an extension that matched neither name. For example, "XYZ" ends up
                    // with CDatevConnect as well.
                    if (ef == null)
                    {
                        ef = new CDatevConnect(sysContext, usrContext, mandContext, false);
                    }
                    break;
                case Dralalio.Context.FIBU.ADDON:
                    ef = new CAddConnect(sysContext, usrContext, mandContext);
                    break;
                case Dralalio.Context.FIBU.ADATA:
                    ef = new CAdataConnect(sysContext, usrContext, mandContext);
                    break;
                case Dralalio.Context.FIBU.FAV7:
                    break;
                case Dralalio.Context.FIBU.FAVW:
                    break;
                case Dralalio.Context.FIBU.WACHS:
                    ef = new CWACConnect(sysContext, usrContext, mandContext);
                    break;
                case Dralalio.Context.FIBU.KANZLEI_RECHTSWESEN:
                    break;
            }

            return ef;
        }
        /// <summary>
        /// Maps the numeric XMLExportVersion setting to the exporter cases in ExecuteXMLCapExport.
        /// Each XMLVersionN has the value N minus 1. SystemStandard, 50, has no case there, so that
        /// setting ends in the export error path.
        /// </summary>
        enum XMLExportTypes
        {
            XMLVersion1 = 0,
            XMLVersion2 = 1,
            XMLVersion3 = 2,
            XMLVersion4 = 3,
            XMLVersion5 = 4,
            XMLVersion6 = 5,
            XMLVersion7 = 6,
            XMLVersion8 = 7,
            XMLVersion9 = 8,
            XMLVersion10 = 9,
            XMLVersion11 = 10,
            SystemStandard = 50
        }
    }
}
