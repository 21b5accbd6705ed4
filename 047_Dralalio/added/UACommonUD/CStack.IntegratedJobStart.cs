// Rest of the partial class CStack: the job start for one document or one folder that StartAutoJob
// calls (StartJobItegratedDocFunktion / StartJobItegratedFolderFunktion). The source calls them but does
// not declare them; written from that call and after the neighbouring job starts of CStack
// (StartAutoJobForMultipleObjects, StartAddFileAutoForDocument, StartAddFileAutoForFolder).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using common_cs;
using Dralalio.Common;
using Dralalio.UAServiceLib;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Jobs;
using UAManagement.Server;

namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        private const string JOB_START_ERROR_KEY = "FEHLER";

        /// <summary>
        /// Moves the document into a new folder of the module's system stack, leaves a duplicate in
        /// its folder and starts the job on the new folder. Returns (duplicate ID, job ID), or
        /// ("FEHLER", message) when the job could not be started; then everything is undone.
        /// </summary>
        public static KeyValuePair<string, string> StartJobItegratedDocFunktion(string sStackID, string sKuerzel, int nMandNr, string sAffectedID,
            string jobName, CBaseSystemContext baseSystemContext, out FolderChangedEventArgs[] outFolderChangedEvents, int nModul,
            ServerInfo serverInfo, string sJobInstanceID, AutoJobType jobType)
        {
            outFolderChangedEvents = new FolderChangedEventArgs[] { };
            UniarchModul modul = (UniarchModul)nModul;

            ServerInfo server;
            string sError = CheckJobServer(baseSystemContext, serverInfo, out server);
            if (sError != null)
                return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, sError);

            string workingStackGuid = CSystemStackManager.GetSystemStackGuid(baseSystemContext, modul);
            using (var db = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                db.Open();
                CDocumentData docData = Document.GetById(sAffectedID, db);
                if (docData == null || docData.Error != null)
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, string.Format("Heftung mit ID:{0} existiert nicht.", sAffectedID));
                string oldFolderId = docData.MAPPEN_ID;

                FolderInfo newFolder = Folder.Create(System.Guid.NewGuid().ToString("N"), jobName + docData.NAME, sKuerzel, FolderTypes.JOB, "", sStackID, "", "", db, "");
                if (newFolder.Error != null)
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, newFolder.Error.ErrorMsg);

                // The duplicate keeps the document's place; the document itself goes to the job.
                CDocumentData duplicate = Document.CreateDuplicateDB(sAffectedID, db);
                docData.MAPPEN_ID = newFolder.ID;
                Document.Modify(docData, db);
                newFolder.STAPEL_ID = workingStackGuid;
                Folder.Modify(newFolder, db);

                string jobId = StartJobOnFolder(server, modul, nMandNr, sKuerzel, newFolder, jobName, sJobInstanceID, jobType,
                    (int)AutoJobContainerType.acStandardFolder);

                if (string.IsNullOrWhiteSpace(jobId))
                {
                    docData.MAPPEN_ID = oldFolderId;
                    Document.Modify(docData, db);
                    Document.DeleteWithoutRenumber(duplicate.ID, db);
                    Folder.Delete(newFolder, db, true);
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, "Der Job für '" + docData.NAME + "' konnte nicht gestartet werden.");
                }

                duplicate.MAPPEN_ID = oldFolderId;
                duplicate.WORKING_JOB_ID = jobId;
                Document.Modify(duplicate, db);

                outFolderChangedEvents = new[]
                {
                    new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, oldFolderId, new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, duplicate.ID))
                };
                return new KeyValuePair<string, string>(duplicate.ID, jobId);
            }
        }

        /// <summary>
        /// Moves the documents of the folder into a new folder of the module's system stack and starts
        /// the job on it; the folder then carries the job ID. Returns (folder ID, job ID), or
        /// ("FEHLER", message) when the job could not be started; then the documents are moved back.
        /// </summary>
        public static KeyValuePair<string, string> StartJobItegratedFolderFunktion(string sStackID, string sKuerzel, int nMandNr, string sAffectedID,
            string jobName, CBaseSystemContext baseSystemContext, out FolderChangedEventArgs[] outFolderChangedEvents, int nModul,
            ServerInfo serverInfo, string sJobInstanceID, AutoJobType jobType)
        {
            outFolderChangedEvents = new FolderChangedEventArgs[] { };
            UniarchModul modul = (UniarchModul)nModul;

            ServerInfo server;
            string sError = CheckJobServer(baseSystemContext, serverInfo, out server);
            if (sError != null)
                return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, sError);

            string workingStackGuid = CSystemStackManager.GetSystemStackGuid(baseSystemContext, modul);
            using (var db = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                db.Open();
                FolderInfo folderOrg = Folder.GetById(sAffectedID, db);
                if (folderOrg == null || folderOrg.Error != null)
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, string.Format("Mappe mit ID:{0} existiert nicht.", sAffectedID));

                FolderInfo newFolder = Folder.Create(System.Guid.NewGuid().ToString("N"), jobName + folderOrg.NAME, sKuerzel, FolderTypes.JOB, "", sStackID, "", "", db, "");
                if (newFolder.Error != null)
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, newFolder.Error.ErrorMsg);

                MoveDocuments(sAffectedID, newFolder.ID, db);
                newFolder.STAPEL_ID = workingStackGuid;
                Folder.Modify(newFolder, db);

                string jobId = StartJobOnFolder(server, modul, nMandNr, sKuerzel, newFolder, jobName, sJobInstanceID, jobType,
                    (int)AutoJobContainerType.acFolder);

                if (string.IsNullOrWhiteSpace(jobId))
                {
                    MoveDocuments(newFolder.ID, sAffectedID, db);
                    Folder.Delete(newFolder, db, true);
                    return new KeyValuePair<string, string>(JOB_START_ERROR_KEY, "Der Job für '" + folderOrg.NAME + "' konnte nicht gestartet werden.");
                }

                folderOrg.WORKING_JOB_ID = jobId;
                folderOrg.FolderType = (int)FolderTypes.JOB_WORKING;
                Folder.Modify(folderOrg, db);

                outFolderChangedEvents = new[] { new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folderOrg.ID) };
                return new KeyValuePair<string, string>(folderOrg.ID, jobId);
            }
        }

        /// <summary>Null when the job server (serverInfo, else the one of the system) runs; else the message.</summary>
        private static string CheckJobServer(CBaseSystemContext baseSystemContext, ServerInfo serverInfo, out ServerInfo server)
        {
            server = serverInfo ?? UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
            var jobManager = new JobManager(server);
            if (!jobManager.IsAlive)
                return "Der Job-Server ist nicht erreichbar!";
            if (jobManager.IsShutDown)
                return "Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.";
            return null;
        }

        /// <summary>Creates and starts the job instance on the folder; returns the job ID, or "".</summary>
        private static string StartJobOnFolder(ServerInfo server, UniarchModul modul, int nMandNr, string sKuerzel, FolderInfo folder,
            string jobName, string sJobInstanceID, AutoJobType jobType, int nContainerType)
        {
            WF_MODUL wfModul = modul == UniarchModul.KOST ? WF_MODUL.WF_MODUL_KOST : WF_MODUL.WF_MODUL_HV;
            var creator = new UA_Adressat { Art = ADRESSAT_ART.Person, strName = sKuerzel };

            var jobInstanceObj = new JobInstanceData(nMandNr, sKuerzel, creator, folder.NAME, new string[] { }, modul);
            jobInstanceObj.Data.StrFolderGuid = folder.ID;
            if (!string.IsNullOrWhiteSpace(sJobInstanceID))
                jobInstanceObj.Data.InstanceID = sJobInstanceID;
            jobInstanceObj.Data.AutoJobOption = new AutoJobOptions { AutoJobType = (int)jobType, AutoJobContainerType = nContainerType };

            var jobManager = new JobManager(server);
            var jobInstance = jobManager.CreateJobInstance(wfModul, jobName, jobInstanceObj);
            if (jobInstance == null)
                return "";
            jobInstanceObj.Data.StrNextWorkFlow = jobInstance.WfItem.TypeWFPath;
            return jobManager.DoJob(jobInstanceObj.Data) ?? "";
        }

        private static void MoveDocuments(string sFromFolderId, string sToFolderId, OdbcConnection db)
        {
            using (var cmd = new OdbcCommand("update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?", db))
            {
                cmd.Parameters.AddWithValue("", sToFolderId);
                cmd.Parameters.AddWithValue("", sFromFolderId);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
