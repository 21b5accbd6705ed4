/*
 * Holds the settings of one stack (folder reference, mask ID, stack type, a status byte, user,
 * system and client contexts) and provides static helpers that start auto jobs on the job server.
 * Each starter resolves the job server from the UD connection string and stops early if the server
 * is not alive or is shutting down. It then looks up the job name from a system parameter and
 * falls back to a hard-coded name. After that it creates a job folder and job instance and runs
 * the job. The downloadable-content variants first create a download folder and a download entry
 * carrying a fresh working job GUID, then hand that GUID on as the job instance ID so both records
 * share it. Failures come back in the returned result's Error rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Capture;
using Dralalio.Context;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.IO;
using common_cs;
using WELTADOR;
using UAServiceDS;
using UAManagement;
using UAManagement.Jobs;
using UAManagement.Server;
using UAManagement.DownloadableContent;
using UAManagement.Context;
using Dralalio.UACommon.SystemActivity;
using Dralalio.UAServiceLib;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace Dralalio.UACommonUD
{
    public partial class CStack: IStackItem
    {
        /// <summary>
        /// Beschränkung für Drag&Drop
        /// Sprechende Meldung: "Aktion kann nicht ausgeführt werden. Der Stapel enthält mehr als 10.000 Elemente. Das Wiedererkennungsfenster wird geöffnet, bitte bearbeiten Sie die Elemente im Wiedererkennungfenster."
        /// </summary>
        public const Int32 MAX_MOVE_ITEMS_COUNT = 10000;

        #region Properties

        /// <summary>
        /// Starts as null; WorkingAutoJobsFunc is the only member shown that reads it.
        /// </summary>
        private List<AutoJobInfo> _ListWorkingAutoJobsFunc = null;

        private int _pos = 0;
        /// <summary>
        /// The Collection
        /// </summary>
        private List<object> _collection = new List<object>();

        /// <summary>
        /// ARO des in geöffneten Vorgangs
        /// </summary>
        public string ARO
        {
            get { return _sARO; }
            set { _sARO = value; }
        }

        /// <summary>
        /// Eine Globale ID im Bezug auf alle UAs
        /// </summary>
        public string MaskId
        {
            get { return _sMaskId; }
            set { _sMaskId = value; }
        }

        /// <summary>
        /// Der Art des Stapels:
        ///     STT_BENUTZERDEFINIERT = 0,  // Benutzerdefinierter Stapel
        ///     STT_STANDARD = 0x1,         // Standard-Stapel
        ///     STT_SYSTEM = 0x2,           // System-Stapel
        ///     STT_USER = 0x4,             // Benutzer-Stapel
        ///     STT_LIEFERSCHEIN = 0x8,     // Lieferschein-Stapel
        ///     STT_KVK = 0x10,             // Kreditkartenabrechnungsstapel
        ///     STT_FIXED_TARGET = 0x20,    // Ablage-Stapel
        ///     STT_UD_SCAN_CLIENT = 0x800
        /// </summary>
        public StackTypes StackType
        {
            get { return _enStackType; }
            set { _enStackType = value;}
        }

        /// <summary>
        /// Wert des Stapelstatus
        /// </summary>
        public byte HLS_Value
        { 
            get { return _HLS_Value; }
            set { _HLS_Value = value; }
        }


        /// <summary>
        /// Matches exact values only, so a value that fits no case, such as two types OR-ed
        /// together, yields an empty string. APPROVE_REJECT and CUSTOM share one text.
        /// Each read also overwrites _stackTypeDescription.
        /// </summary>
        public String StackTypeDescription
        {
            get 
            {
                switch (_enStackType)
                {
                    case StackTypes.UDSC:
                        _stackTypeDescription = "UDScanClient";
                        break;
                    case StackTypes.CUSTOM:
                        _stackTypeDescription = "Benutzerdefiniert";
                        break;
                    case StackTypes.STANDARD:
                        _stackTypeDescription = "Standard";
                        break;
                    case StackTypes.SYSTEM:
                        _stackTypeDescription = "System";
                        break;
                    case StackTypes.APPROVE_REJECT:
                        _stackTypeDescription = "Benutzerdefiniert";
                        break;
                    case StackTypes.LIEFERSCHEIN:
                        _stackTypeDescription = "Lieferschein";
                        break;
                    case StackTypes.KVK08:
                        _stackTypeDescription = "KVK 2008";
                        break;
                    case StackTypes.KVK14:
                        _stackTypeDescription = "KVK 2014";
                        break;
                    case StackTypes.FIXED_ARO:
                        _stackTypeDescription = "Festgelegter Zielordner";
                        break;
                    case StackTypes.SEPA:
                        _stackTypeDescription = "SEPA";
                        break;
                    case StackTypes.FIXED_PK:
                        _stackTypeDescription = "Festgelegtes Personenkonto";
                        break;
                    case StackTypes.XR:
                        _stackTypeDescription = "E-Rechnung";
                        break;
                    default:
                        _stackTypeDescription = "";
                        break;
                }

                return _stackTypeDescription; 
            }
        }

        /// <summary>
        /// Benutzer-Kontext
        /// </summary>
        public CUserContext UserContext
        {
            get {return _UserContext;}
            set { _UserContext = value; }
        }

        public CSystemContext SystemContext
        {
            get { return _SystemContext; }
            set { _SystemContext = value; }
        }

        public CMandantContext MandantContext
        {
            get { return _MandantContext; }
            set { _MandantContext = value; }
        }

        /// <summary>
        /// Das Laden der Stapelstruktur wird manchmal verschoben (Hinzufügen von Dateien), darum muss man diese
        /// beim Anzeigen der Stapelstruktur checken lassen!
        /// </summary>
        public bool IsStructLoaded
        {
            get { return bIsLoaded; }
            set { bIsLoaded = value; }
        }

        /// <summary>
        /// Der Periode des Sammelstapels für Unterjährige Bundes- und Landeskassen
        /// </summary>
        public string StrBuPeriode
        {
            get 
            {
                // The value "00000" is treated like a missing one. Both are replaced by the
                // current month followed by the four-digit year and cached, so later reads keep
                // that value. The month has no leading zero, so a single-digit month gives five
                // characters and a two-digit month six.
                if (string.IsNullOrEmpty(_strBuPeriode) || string.Equals(_strBuPeriode, "00000"))
                {
                    _strBuPeriode = (DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString());
                }

                return _strBuPeriode; 
            }
        }

        public AutoJobInfo[] WorkingAutoJobsFunc
        {
            // ToArray builds a new array on each read, so callers cannot change the internal list
            // through this property.
            get { return _ListWorkingAutoJobsFunc.ToArray(); }
        }

        #endregion




        /// <summary>
        /// Startet den Autojob als herunterladbaren Ordner im Downloadbereich.
        /// Diese Funktion ist für Funktionen gedacht die NUR Document IDs verarbeiten.
        /// Verwenden Sie ggf. eine andere Überladung dieser Funktion. 
        /// 
        /// Der <paramref name="downloadableContentType"/> muss explizit definiert werden. 
        /// </summary>
        /// <typeparam name="T">Job-spezifische Argumente</typeparam>
		public static BoolResult StartAutoJobAsDownloadableContentMultipleObjects<T>(string sStackID, string sKuerzel, Int32 nMandNr, UniarchModul modul, String[] arrsAffectedID, NodeType nodeType, DownloadableContentType downloadableContentType, CBaseSystemContext baseSystemContext, out CStartAutoJobResult[] startAutoJobResults, T argsObj) where T : class
        {
            // The out array stays null on every early return. Only the called
            // StartAutoJobForMultipleObjects fills it.
            startAutoJobResults = null;
            var boolResult = new BoolResult();
            boolResult.Error = null;
            boolResult.Result = true;

            // The server is resolved before any check so that its ID can later be stored in the
            // download entry and the same ServerInfo can be passed on, which avoids a second
            // lookup.
            var server = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
            var jobManager = new JobManager(server);

            // Both server checks run before anything is written, so a failure here leaves no
            // download folder or entry behind.
            if(!jobManager.IsAlive)
            {
                boolResult.Error = new CManageError("Der Job-Server ist nicht erreichbar!");
                boolResult.Result = false;
                return boolResult;
            }

            if (jobManager.IsShutDown)
            {
                boolResult.Error = new CManageError("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                boolResult.Result = false;
                return boolResult;
            }

            // autoJobType stays UNKNOWN for DownloadableContentType.UNKNOWN and for any type the
            // switch does not list, and UNKNOWN is then passed on to the job start.
            var autoJobType = AutoJobType.UNKNOWN;
            var dlContentInfo = new DownloadableContentInfo();
            dlContentInfo.MANDNR = nMandNr;
            dlContentInfo.CONTENT_SYSTEM = DownloadableContentSystem.DRALALIO;
            dlContentInfo.CONTENT_TYPE = downloadableContentType;
            switch (downloadableContentType)
            {
                case DownloadableContentType.UNKNOWN:
                    dlContentInfo.DOWNLOAD_NAME = "Unbekannter Vorgang";
                    break;
                case DownloadableContentType.XML_EXPORT:
                    dlContentInfo.DOWNLOAD_NAME = "XML-Export";
                    autoJobType = AutoJobType.XML_EXPORT;
                    break;
                case DownloadableContentType.SAVE_DOCUMENT:
                    // The name gets a twelve-digit timestamp: four for the year, then two each for
                    // month, day, hour and minute.
                    dlContentInfo.DOWNLOAD_NAME = "Speichern_" + DateTime.Now.ToString("yyyyMMddhhmm");
                    autoJobType = AutoJobType.SAVE_AS_NATIVE_FILE;
                    break;
            }
            dlContentInfo.JOB_SERVER_ID = server.ID;
            dlContentInfo.RECEIVER_ID = sKuerzel;
            // This fresh GUID becomes the sJobInstanceID of the started job, which links the
            // download entry to the job instance.
            dlContentInfo.WORKING_JOB_ID = System.Guid.NewGuid().ToString();
            dlContentInfo.CONTENT_STATE = DownloadableContentState.UNKNOWN;
            // Marks the new download as not yet seen by the receiving user.
            dlContentInfo.UNSEEN_BY_USER = 1;

            // The folder must exist first because its ID is stored in FOLDER_REFERENCE_ID. If
            // creating it fails, the method returns before any database entry is written.
            var folderRefResult = JobManager.CreateDownloadableContentFolder(server, baseSystemContext);
            if (folderRefResult.Error != null)
            {
                boolResult.Error = folderRefResult.Error;
                boolResult.Result = false;
                return boolResult;
            }
            dlContentInfo.FOLDER_REFERENCE_ID = folderRefResult.Result;

            // The job is started only after the download entry has been saved without error.
            var saveResult = JobManager.CreateDownloadableContentDatabaseEntry(dlContentInfo, server, baseSystemContext);
            if (saveResult.Error == null)
            {
                return StartAutoJobForMultipleObjects<T>(sStackID, sKuerzel, nMandNr, modul, arrsAffectedID, nodeType, autoJobType, baseSystemContext, out startAutoJobResults, server, dlContentInfo.WORKING_JOB_ID, argsObj);
            }

            // Returns the save result unchanged, so its Error reaches the caller.
            return saveResult;
        }

        /// <summary>
        /// Startet den Autojob als herunterladbaren Ordner im Downloadbereich.
        /// 
        /// Der <paramref name="downloadableContentType"/> muss explizit definiert werden.
        /// </summary>
        public static CStartAutoJobResult StartAutoJobAsDownloadableContent(string sStackID, string sKuerzel, Int32 nMandNr, UniarchModul modul, String sAffectedID, NodeType nodeType, DownloadableContentType downloadableContentType, CBaseSystemContext baseSystemContext)
        {
            // OLD_ID and NODE_TYPE are set before any check, so even an error result still
            // identifies the object it was about.
            var result = new CStartAutoJobResult();
            result.Error = null;
            result.OLD_ID = sAffectedID;
            result.NODE_TYPE = (int)nodeType;

            var server = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
            var jobManager = new JobManager(server);

            if(!jobManager.IsAlive)
            {
                result.Error = new CManageError("Der Job-Server ist nicht erreichbar!");
                return result;
            }

            if(jobManager.IsShutDown)
            {
                result.Error = new CManageError("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                return result;
            }

            var autoJobType = AutoJobType.UNKNOWN;
            // This connection is used only by DownloadableContentLib.WriteEntry. The job start
            // that follows works with its own connections.
            using (var db = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                db.Open();

                var dlContentInfo = new DownloadableContentInfo();
                dlContentInfo.MANDNR = nMandNr;
                dlContentInfo.CONTENT_SYSTEM = DownloadableContentSystem.DRALALIO;
                dlContentInfo.CONTENT_TYPE = downloadableContentType;
                // Only UNKNOWN and XML_EXPORT are handled here. Any other content type keeps the
                // DOWNLOAD_NAME default, and the job type stays UNKNOWN.
                switch (downloadableContentType)
                {
                    case DownloadableContentType.UNKNOWN:
                        dlContentInfo.DOWNLOAD_NAME = "Unbekannter Vorgang";
                        break;
                    case DownloadableContentType.XML_EXPORT:
                        dlContentInfo.DOWNLOAD_NAME = "XML-Export";
                        autoJobType = AutoJobType.XML_EXPORT;
                        break;
                }
                dlContentInfo.JOB_SERVER_ID = server.ID;
                dlContentInfo.RECEIVER_ID = sKuerzel;
                dlContentInfo.WORKING_JOB_ID = System.Guid.NewGuid().ToString();
                dlContentInfo.CONTENT_STATE = DownloadableContentState.UNKNOWN;

                var folderRefResult = JobManager.CreateDownloadableContentFolder(server, baseSystemContext);
                if (folderRefResult.Error != null)
                {
                    result.Error = folderRefResult.Error;
                    return result;
                }
                dlContentInfo.FOLDER_REFERENCE_ID = folderRefResult.Result;
                var saveResult = DownloadableContentLib.WriteEntry(dlContentInfo, db);
                if (saveResult.Error == null)
                {
                    // Passes the download entry's WORKING_JOB_ID as the instance ID. The job
                    // server resolved above is passed on as well.
                    return StartAutoJob(sStackID, sKuerzel, nMandNr, modul, sAffectedID, nodeType, autoJobType, baseSystemContext, server, dlContentInfo.WORKING_JOB_ID);
                }
                else
                {
                    result.Error = saveResult.Error;
                    return result;
                }

            }
        }

		/// <summary>
		/// Fragt den passenden Namen des Autojobs ab.
		/// </summary>
		public static StringResult GetAutoJobName(UniarchModul modul, AutoJobType autoJobType, CBaseSystemContext baseSystemContext)
		{
			string sMandatoryParameter;
			// Maps the job type and module to the name of the system parameter that holds the job
			// name. sMandatoryParameter receives the hard-coded fallback name.
			var sqlJobParamNameResult = GetSqlJobParamNameByAutoJobType(autoJobType, modul, out sMandatoryParameter);
			if(sqlJobParamNameResult.Error != null)
            {
				return new StringResult { Error = sqlJobParamNameResult.Error };
			}

			string sqlJobParamName = sqlJobParamNameResult.Result;
			string jobName = GetJobNameBySystemContextParameter(baseSystemContext, sqlJobParamName);

			// The configured name wins. The fallback is used only when the parameter is missing,
			// empty or whitespace.
			if (String.IsNullOrWhiteSpace(jobName))
			{
				jobName = sMandatoryParameter;
			}
			// The result can still be empty if the fallback is empty too. StartAutoJob and the
			// other starters test for that and report "no job configured".
			return new StringResult(jobName, null);
		}

		/// <summary>
        /// Startet den Autojob für mehrere Herkunftsobjekte.
        /// Die Ergebnisse werden als Array in <paramref name="startAutoJobResults"/> zurückgegeben.
        /// </summary>
        /// <typeparam name="T">Job-spezifische Argumente</typeparam>
        /// <param name="nodeType">PFLICHT: MAPPE / HEFTUNG</param>
        public static BoolResult StartAutoJobForMultipleObjects<T>(string sStackID, string sKuerzel, Int32 nMandNr, UniarchModul modul, String[] sAffectedID, NodeType nodeType, AutoJobType jobType, CBaseSystemContext baseSystemContext, out CStartAutoJobResult[] startAutoJobResults, ServerInfo serverInfo, string sJobInstanceID, T argsObj) where T : class
        {
            startAutoJobResults = null;
            var boolResult = new BoolResult();
            boolResult.Error = null;
            boolResult.Result = true;

            var resultList = new List<CStartAutoJobResult>();

            // UniarchModul.KOST selects the KOST workflow module, and every other module value
            // selects HV.
            WF_MODUL wfModul = modul == UniarchModul.KOST ? WF_MODUL.WF_MODUL_KOST : WF_MODUL.WF_MODUL_HV;

            try
            {
                ServerInfo server;
                // A server passed in by the downloadable-content path is reused, so the job server
                // is looked up only once.
                if (serverInfo != null)
                {
                    server = serverInfo;
                }
                else
                {
                    server = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
                }

                var jobManager = new JobManager(server);

                if (!jobManager.IsAlive)
                {
                    boolResult.Error = new CManageError("Der Job-Server ist nicht erreichbar!");
                    boolResult.Result = false;
                    return boolResult;
                }

                if (jobManager.IsShutDown)
                {
                    boolResult.Error = new CManageError("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                    boolResult.Result = false;
                    return boolResult;
                }

                // The job creator is always a person identified by the caller's short name.
                var pCreator = new UA_Adressat()
                {
                    Art = ADRESSAT_ART.Person,
                    strName = sKuerzel
                };

                // The system stack GUID is used only in the HEFTUNG branch, where the job folder
                // is moved into that stack after the documents have been moved.
                string workingStackGuid = CSystemStackManager.GetSystemStackGuid(baseSystemContext, modul);

                string sMandatoryParameter;
                var sqlJobParamNameResult = GetSqlJobParamNameByAutoJobType(jobType, modul, out sMandatoryParameter);
                if (sqlJobParamNameResult.Error != null)
                {
                    boolResult.Error = sqlJobParamNameResult.Error;
                    boolResult.Result = false;
                    return boolResult;
                }

                string sqlJobParamName = sqlJobParamNameResult.Result;
                string jobName = GetJobNameBySystemContextParameter(baseSystemContext, sqlJobParamName);

                if (String.IsNullOrWhiteSpace(jobName))
                {
                    jobName = sMandatoryParameter;
                }

                // Without a job name nothing is created. The else branch reports the missing job.
                if (!String.IsNullOrWhiteSpace(jobName))
                {

                    using (var db = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                    {
                        var newFolderGuid = System.Guid.NewGuid().ToString("N");
                        // A job folder named after the job is created in the given stack.
                        // Its ID is a fresh GUID in "N" form: 32 hex digits without dashes.
                        var newFolderResult = Folder.Create(newFolderGuid, jobName, sKuerzel, FolderTypes.JOB, "", sStackID, "", "", db, "");
                        // If the folder cannot be created, only its error message is copied into a
                        // new error, and nothing else has been changed yet.
                        if (newFolderResult.Error != null)
                        {
                            boolResult.Error = new CManageError(newFolderResult.Error.ErrorMsg);
                            boolResult.Result = false;
                            return boolResult;
                        }

                        // Collects one duplicate per moved document. The list serves both to undo
                        // the moves and to build the results.
                        var duplicatedDocs = new List<CDocumentData>();
                        // MAPPE path: one job covers all given folders and no document is moved.
                        // sAffectedID is used only to build the results. The job receives the IDs
                        // only through argsObj, and only for SAVE_AS_NATIVE_FILE.
                        if (nodeType == NodeType.MAPPE)
                        {
                            var jobInstanceObj = new JobInstanceData(nMandNr, sKuerzel, pCreator, newFolderResult.NAME, new string[] { }, modul);
                            jobInstanceObj.Data.StrFolderGuid = newFolderResult.ID;
                            // A caller-supplied instance ID, for example the download entry's
                            // working job ID, replaces the one JobInstanceData chose, so the job
                            // can be found under that ID.
                            if (!string.IsNullOrWhiteSpace(sJobInstanceID))
                            {
                                jobInstanceObj.Data.InstanceID = sJobInstanceID;
                            }
                            if (jobType == AutoJobType.SAVE_AS_NATIVE_FILE)
                            {
                                SystemJobInfo jobInfo = new SystemJobInfo(SystemJobTypes.SYS_JOB_SAVE_AS);
                                //Hier muss die IDs an die eigentliche job Instanz weitergereicht werde, sonst kann der Job sie nicht finden!
                                jobInfo.SetJobArgsData(argsObj);
                                jobInstanceObj.Data.ExtMetaData = jobInfo.Serialize();
                            }

                            var autoJobOption = new AutoJobOptions();
                            autoJobOption.AutoJobType = (int)jobType;
                            autoJobOption.AutoJobContainerType = (int)ContainerType.SINGLE_MULTIPLE;
                            jobInstanceObj.Data.AutoJobOption = autoJobOption;

                            // If no instance is created, jobId stays empty and the job folder is
                            // deleted below.
                            var jobInstance = jobManager.CreateJobInstance(wfModul, jobName, jobInstanceObj);

                            string jobId = "";
                            if (jobInstance != null)
                            {
                                // The workflow path must be taken from the created instance before
                                // DoJob, which receives the instance data.
                                jobInstanceObj.Data.StrNextWorkFlow = jobInstance.WfItem.TypeWFPath;
                                jobId = jobManager.DoJob(jobInstanceObj.Data);
                            }

                            if (String.IsNullOrWhiteSpace(jobId))
                            {
                                // Removes the job folder again, so a failed start leaves no empty
                                // job folder in the stack.
                                Folder.Delete(newFolderResult, db, true);
                                boolResult.Error = new CManageError("Der Job '" + jobName + "' konnte nicht gestartet werden!");
                                boolResult.Result = false;
                                return boolResult;
                            }

                            // Every ID gets the same job ID, and NEW_ID equals OLD_ID because
                            // nothing was duplicated. For example, inputs "A" and "B" give two
                            // results, both with jobId, one with OLD_ID and NEW_ID "A", the other
                            // with "B".
                            startAutoJobResults = sAffectedID.Select(x => new CStartAutoJobResult() { Error = null, JOB_ID = jobId, NEW_ID = x, OLD_ID = x, NODE_TYPE = (int)nodeType}).ToArray();
                            boolResult.Error = null;
                            boolResult.Result = true;

                            return boolResult;

                        }
                        else if (nodeType == NodeType.HEFTUNG)
                        {
                            // Each document is handled in turn: look up its parent folder,
                            // duplicate it, move the original into the job folder and put the
                            // duplicate in the original's place.
                            foreach (var oldDoc in sAffectedID)
                            {
                                string sParentID = string.Empty;
                                var sSqlFolderPId = "SELECT MAPPEN_ID FROM SYS_DMS_HEFT WHERE ID=?";
                                var odbcParentFolderIdCommand = new OdbcCommand(sSqlFolderPId, db);
                                odbcParentFolderIdCommand.Parameters.AddWithValue("", oldDoc);
                                // ExecuteScalar returns null when no row matches, and a NULL
                                // column turns into an empty string through ToString. Both cases
                                // lead to the rollback below.
                                var foundParentFolderId = odbcParentFolderIdCommand.ExecuteScalar();
                                if (foundParentFolderId != null) sParentID = foundParentFolderId.ToString();

                                if (string.IsNullOrWhiteSpace(sParentID))
                                {
                                    // Undoes the documents already handled in this call. Each
                                    // original, found by the duplicate's DUPL_ID, gets its stored
                                    // parent folder back, and the duplicate is deleted without
                                    // renumbering.
                                    foreach (var movedDoc in duplicatedDocs)
                                    {
                                        OdbcCommand odbcRollbackCommand = new OdbcCommand("UPDATE SYS_DMS_HEFT SET MAPPEN_ID=? WHERE ID=?", db);
                                        odbcRollbackCommand.Parameters.AddWithValue("", movedDoc.MAPPEN_ID);
                                        odbcRollbackCommand.Parameters.AddWithValue("", movedDoc.DUPL_ID);
                                        odbcRollbackCommand.ExecuteNonQuery();
                                        Document.DeleteWithoutRenumber(movedDoc.ID, db);
                                    }
                                    // The job folder is deleted last, after all originals have
                                    // left it.
                                    Folder.Delete(newFolderResult, db, true);
                                    boolResult.Error = new CManageError("Die originale Mappen-ID der Heftung konnte nicht identifiziert werden.");
                                    boolResult.Result = false;
                                    return boolResult;
                                }

                                //Das ist ein bisschen uncool.
                                //Ich kann das dupe_id trick auch für die Heftung machen, wenn ich dabei die Mappen-ID auch mit kopiere.
                                //Wenn der job dann fertig ist, kann ich vergleichen ob die Mappen-ID sich geändert hat.
                                var duplocatedDoc = Document.CreateDuplicateDB(oldDoc, db);
                                // The original document is moved into the new job folder,
                                // so the job finds it there, while its duplicate takes the
                                // original's place in the old folder.
                                var upateSqlFolderPId = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID=? WHERE ID=?";
                                OdbcCommand odbcUpdateCommand = new OdbcCommand(upateSqlFolderPId, db);
                                odbcUpdateCommand.Parameters.AddWithValue("", newFolderResult.ID);
                                odbcUpdateCommand.Parameters.AddWithValue("", oldDoc);
                                // The original now sits in the job folder. The duplicate is
                                // changed next, so for a short time the old folder lacks this
                                // document.
                                odbcUpdateCommand.ExecuteNonQuery();

                                // The duplicate stores the original parent in MAPPEN_ID, which is
                                // exactly the value both rollback loops write back.
                                duplocatedDoc.MAPPEN_ID = sParentID;
                                Document.Modify(duplocatedDoc, db);
                                duplicatedDocs.Add(duplocatedDoc);
                            }

                            // Only after all documents have been moved is the job folder moved
                            // from sStackID into the module's system stack.
                            newFolderResult.STAPEL_ID = workingStackGuid;
                            Folder.Modify(newFolderResult, db);

                            var jobInstanceObj = new JobInstanceData(nMandNr, sKuerzel, pCreator, newFolderResult.NAME, new string[] { }, modul);
                            jobInstanceObj.Data.StrFolderGuid = newFolderResult.ID;
                            if (!string.IsNullOrWhiteSpace(sJobInstanceID))
                            {
                                jobInstanceObj.Data.InstanceID = sJobInstanceID;
                            }
                            if (jobType == AutoJobType.SAVE_AS_NATIVE_FILE)
                            {
                                SystemJobInfo jobInfo = new SystemJobInfo(SystemJobTypes.SYS_JOB_SAVE_AS);

                                //Hier muss die IDs an die eigentliche job Instanz weitergereicht werde, sonst kann der Job sie nicht finden!
                                Dralalio.UACommon.SystemActivity.ExportRequest args = argsObj as Dralalio.UACommon.SystemActivity.ExportRequest;
                                // argsObj must be an ExportRequest here. Otherwise the cast yields
                                // null, this line throws, and the outer catch returns the
                                // exception text as the error. Any IDs the caller set are replaced
                                // by the IDs of the duplicates.
                                args.IDs = duplicatedDocs.Select(x => x.ID).ToArray();
                                jobInfo.SetJobArgsData(args);
                                jobInstanceObj.Data.ExtMetaData = jobInfo.Serialize();
                            }

                            var autoJobOption = new AutoJobOptions();
                            autoJobOption.AutoJobType = (int)jobType;
                            // The container type is MULTIPLE here and SINGLE_MULTIPLE in the MAPPE
                            // branch, so the job can tell which of the two paths started it.
                            autoJobOption.AutoJobContainerType = (int)ContainerType.MULTIPLE;
                            jobInstanceObj.Data.AutoJobOption = autoJobOption;

                            // As in the MAPPE branch, a null instance leaves jId empty and leads
                            // to the rollback below.
                            var jobInstance = jobManager.CreateJobInstance(wfModul, jobName, jobInstanceObj);
                            string jId = "";
                            if (jobInstance != null)
                            {
                                jobInstanceObj.Data.StrNextWorkFlow = jobInstance.WfItem.TypeWFPath;
                                jId = jobManager.DoJob(jobInstanceObj.Data);
                            }

                            if (String.IsNullOrWhiteSpace(jId))
                            {
                                //Nicht ganz sauber: hier müssen die originalen Dokumenten wieder in den ursprünglichen Order gelegt werden,
                                //wie sie vom Speicher der Datenbank geholt wurden
                                foreach (var duplicatedDoc in duplicatedDocs)
                                {
                                    // The same restore as in the lookup rollback: each original
                                    // returns to its stored parent folder and its duplicate is
                                    // deleted.
                                    string upateSqlOriginalParentFolderPId = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID=? WHERE ID=?";
                                    OdbcCommand odbcUpdateCommand = new OdbcCommand(upateSqlOriginalParentFolderPId, db);
                                    odbcUpdateCommand.Parameters.AddWithValue("", duplicatedDoc.MAPPEN_ID);
                                    odbcUpdateCommand.Parameters.AddWithValue("", duplicatedDoc.DUPL_ID);
                                    odbcUpdateCommand.ExecuteNonQuery();
                                    Document.DeleteWithoutRenumber(duplicatedDoc.ID, db);
                                }

                                Folder.Delete(newFolderResult, db, true);

                                boolResult.Error = new CManageError("Der Job '" + jobName + "' konnte nicht gestartet werden!");
                                boolResult.Result = false;
                                return boolResult;
                            }

                            // The duplicates are stamped with the job ID and saved. Each result
                            // maps the original ID (DUPL_ID) as OLD_ID to the duplicate's ID as
                            // NEW_ID.
                            foreach (var x in duplicatedDocs)
                            {
                                x.WORKING_JOB_ID = jId;
                                Document.Modify(x, db);
                                resultList.Add(new CStartAutoJobResult() { Error = null, JOB_ID = jId, NEW_ID = x.ID, OLD_ID = x.DUPL_ID, NODE_TYPE = (int)nodeType });
                            }
                            startAutoJobResults = resultList.ToArray();
                            boolResult.Error = null;
                            boolResult.Result = true;

                            return boolResult;
                        }
                    }
                }
                else
                {
                    boolResult.Error = new CManageError("Es wurde kein passender Job für diese Aufgabe hinterlegt");
                    boolResult.Result = false;
                    return boolResult;
                }

            }
            catch (Exception ex)
            {
                boolResult.Error = new CManageError(ex.ToString());
                boolResult.Result = false;
                return boolResult;
            }
            // Reached only when nodeType is neither MAPPE nor HEFTUNG. The call then
            // reports success and startAutoJobResults stays null.
            boolResult.Error = null;
            boolResult.Result = true;
            return boolResult;
        }

        /// <summary>
        /// Convenience overload that throws away the folder-change events of the full StartAutoJob.
        /// </summary>
        public static CStartAutoJobResult StartAutoJob(string sStackID, string sKuerzel, Int32 nMandNr, UniarchModul modul, String sAffectedID, NodeType nodeType, AutoJobType jobType, CBaseSystemContext baseSystemContextout, ServerInfo serverInfo=null, string sJobInstanceID = null)
        {
            FolderChangedEventArgs[] outFolderChangedEvents;
            return StartAutoJob(sStackID, sKuerzel, nMandNr, modul, sAffectedID, nodeType, jobType, baseSystemContextout, out outFolderChangedEvents, serverInfo, sJobInstanceID);
        }

        /// <summary>
        /// Diese Funktion startet die angegebene Automatik für ein Dokument oder einen Vorgang.
        /// </summary>
        /// <param name="sStackID">Alter Definition: Wird nicht mehr benötigt. Wird trotzdem mitgesendet.</param>
        /// <param name="sKuerzel">Kürzel des aufrufenden Benutzers</param>
        /// <param name="sAffectedID">Ziel-ID, auf das der Auftrag verweissen soll</param>
        /// <param name="nodeType">HEFTUNG oder MAPPE</param>
        /// <param name="jobType">Der konkrete Autojob</param>
        /// <param name="outFolderChangedEvents">return parameter</param>
        /// <param name="serverInfo">optionaler Parameter. Wenn serverInfo = null  wird eine Abfrage an die OIS-DB gestellt um die Server-Infos zu holen.</param>
        /// <param name="sJobInstanceID">Eine ID zum nachverfolgen der Instanz</param>
        public static CStartAutoJobResult StartAutoJob(string sStackID, string sKuerzel, Int32 nMandNr, UniarchModul modul, String sAffectedID, NodeType nodeType, AutoJobType jobType, CBaseSystemContext baseSystemContext, out FolderChangedEventArgs[] outFolderChangedEvents, ServerInfo serverInfo = null, string sJobInstanceID = null)
        {
            // IDs start empty rather than null, so an error result still has empty strings for
            // JOB_ID, NEW_ID and OLD_ID.
            CStartAutoJobResult result = new CStartAutoJobResult();
            result.Error = null;
            result.JOB_ID = "";
            result.NEW_ID = "";
            result.OLD_ID = "";
            result.NODE_TYPE = (int)nodeType;
            // The out array starts empty, so it is set even when an exception occurs before either
            // helper runs.
            outFolderChangedEvents = new FolderChangedEventArgs[] { };
            try
            {
                //Der Name des datenbankbasierten Autojobs
                string sMandatoryParameter;
                //Name für die Eintragung für automatisch angelegte Workingjobs
                string jobName = "";

                var paramNameResult = GetSqlJobParamNameByAutoJobType(jobType, modul, out sMandatoryParameter);
                if (paramNameResult.Error != null)
                {
                    result.Error = paramNameResult.Error;
                    return result;
                }

                string sqlJobParamName = paramNameResult.Result;
                jobName = GetJobNameBySystemContextParameter(baseSystemContext, sqlJobParamName);

                //Wenn die Jobs indeU.SY_PARAMETERS noch nicht angelegt sind sind sie immer noch in den alten hardcodierten Funktionen hinterlegt (sMandatoryParameter)
                if (String.IsNullOrWhiteSpace(jobName))
                {
                    jobName = sMandatoryParameter;
                }

                if (!String.IsNullOrWhiteSpace(jobName))
                {
                    var keyValueKeyJobId = new KeyValuePair<string, string>();
                    // Only HEFTUNG and MAPPE start a job. For any other node type the pair keeps
                    // its default with a null key and value, and that case passes the test below
                    // as a success with null JOB_ID and NEW_ID.
                    if (nodeType == NodeType.HEFTUNG)
                    {
                        keyValueKeyJobId = StartJobItegratedDocFunktion(sStackID, sKuerzel, nMandNr, sAffectedID, jobName, baseSystemContext, out outFolderChangedEvents, (Int32)modul, serverInfo, sJobInstanceID, jobType);
                    }
                    else if (nodeType == NodeType.MAPPE)
                    {
                        keyValueKeyJobId = StartJobItegratedFolderFunktion(sStackID, sKuerzel, nMandNr, sAffectedID, jobName, baseSystemContext, out outFolderChangedEvents, (Int32)modul, serverInfo, sJobInstanceID, jobType);
                    }

                    // The helpers signal failure with the key "FEHLER" and put the message in the
                    // value. On success the key holds the new ID and the value holds the job ID.
                    if (keyValueKeyJobId.Key != "FEHLER")
                    {
                        result.JOB_ID = keyValueKeyJobId.Value;
                        result.NEW_ID = keyValueKeyJobId.Key;
                        result.OLD_ID = sAffectedID;
                    }
                    else
                    {
                        result.Error = new CManageError(keyValueKeyJobId.Value);
                        return result;
                    }

                }
                else
                {
                    result.Error = new CManageError("Es wurde noch kein Job hinterlegt!");
                    return result;
                }
            }
            catch (System.Exception ex)
            {
                // ex.ToString() includes the exception type and stack trace, not just the message.
                result.Error = new CManageError(ex.ToString());
                return result;
            }
            return result;
        }

        /// <summary>
        /// Starts the ADD_FILE job that adds files to a document, a folder or a whole stack, chosen
        /// by nodeType. It returns one result with the same key/value convention as StartAutoJob.
        /// </summary>
        public static CStartAutoJobResult StartAddFileAutoJob(string sStackID, string sKuerzel, Int32 nMandNr, Int32 nModul, String sAffectedID, String[] sArrFiles, NodeType nodeType, long? removeBlankPagesSmallerThan, CBaseSystemContext baseSystemContext)
        {
            CStartAutoJobResult result = new CStartAutoJobResult();
            result.Error = null;
            result.JOB_ID = "";
            result.NEW_ID = "";
            result.OLD_ID = "";
            result.NODE_TYPE = (int)nodeType;

            string sMandatoryParameter;
            // The int module is cast to UniarchModul for the lookup and passed to the helpers
            // unchanged as an int.
            var sqlJobParamNameResult = GetSqlJobParamNameByAutoJobType(AutoJobType.ADD_FILE, (UniarchModul)nModul, out sMandatoryParameter);
           
            if (sqlJobParamNameResult.Error != null)
            {
                result.Error = sqlJobParamNameResult.Error;
                return result;
            }

            string sqlJobParamName = sqlJobParamNameResult.Result;
            string jobName = GetJobNameBySystemContextParameter(baseSystemContext, sqlJobParamName);

            if (String.IsNullOrWhiteSpace(jobName))
            {
                jobName = sMandatoryParameter;
            }

            if (!String.IsNullOrWhiteSpace(jobName))
            {
                //Siehe hierzu auch den alten ADD_FILE-Code in Dralalio!
                //Drag und Drop von einer Datei im Ordnerschema auf einen vorhanden Ordner; diese Funktion bearbeitet den Sonderfall das die Datei eine Blattweiser-txt Datei ist und
                //somit als Heftung zu interpretieren ist.
                //Wenn die Datei als Dokument eingetragen werden soll werden anderer Job aufgerufen.

                var keyValueKeyJobId = new KeyValuePair<string, string>();
                try
                {

                    StapelInfo stapelInfo = null;
                    // The connection is opened only to load the stack and is closed before the
                    // files are checked or a job is started.
                    using (var db = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                    {
                        db.Open();
                        stapelInfo = Stapel.GetById(sStackID, db);
                    }
                    // A stack that cannot be found is thrown, and the catch below turns it into an
                    // error result.
                    if (stapelInfo == null) throw new Exception("Der Stapel mit der ID \"" + sStackID + "\" konnte nicht geladen werden.");

                    //Es gibt probleme beim Konvertieren, wenn eine PDF-Portfoliodatei beim ad- Auto-Job hinzgefügt wird.
                    //Deswegen blockieren wir diese hier.
                    //Grund: core_win32.dll wirft einen harten nicht behandelbaren Ausnahme, die komplette Applikation stürzt dabei ab.
                    foreach (var file in sArrFiles)
                    {
                        // The extension is compared in upper case, so ".pdf" also matches. Only
                        // PDF files are checked for portfolios. The first portfolio found aborts
                        // the call before any job starts.
                        if (Path.GetExtension(file).ToUpper() == ".PDF" && ImageHelper.IsPDFPortfolio(file))
                        {
                            var errMsg = "\n\tDer Auswahl enthält mindestens eine PDF-Portfolio Datei.\n\tDas direkte Einladen von PDF-Portfolio wird nicht unterstützt.\n\tBitte extrahieren Sie die gewünschten Dateien mit einem PDF Reader.";
                            result.Error = new CManageError() { ErrorMsg = "Der Job für \"" + jobName + "\" konnte nicht gestartet werden." + errMsg};
                            return result;
                        }
                    }

                    // A node type other than these three leaves the default pair, which then
                    // counts as a success with null JOB_ID and NEW_ID.
                    switch (nodeType)
                    {
                        case NodeType.HEFTUNG:
                            keyValueKeyJobId = StartAddFileAutoForDocument(stapelInfo, sAffectedID, nMandNr, sKuerzel, nModul, sArrFiles, jobName, removeBlankPagesSmallerThan, baseSystemContext);
                            break;

                        case NodeType.MAPPE:
                            keyValueKeyJobId = StartAddFileAutoForFolder(stapelInfo, sAffectedID, nMandNr, sKuerzel, nModul, sArrFiles, jobName, removeBlankPagesSmallerThan, baseSystemContext);
                            break;

                        case NodeType.STAPEL:
                            keyValueKeyJobId = StartAddFileAutoForStack(stapelInfo, nMandNr, sKuerzel, nModul, sArrFiles, jobName, removeBlankPagesSmallerThan, baseSystemContext);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    result.Error = new CManageError(ex.ToString());
                    return result;
                }

                //Pikante Situation zwischen den Zeilen zu lesen. Wenn eine Fehlermeldungsinformation in den Value und nicht in den Key eingetragen wird, so versuchen wir hier
                //ggfs eintretende Fehlermeldungen vom Jobserver angezeigt zubekommen.
                if (keyValueKeyJobId.Key != "FEHLER")
                {
                    // The key is the new ID and the value the job ID. OLD_ID is the affected ID as
                    // passed in, which for STAPEL is ignored by the helper.
                    result.JOB_ID = keyValueKeyJobId.Value;
                    result.NEW_ID = keyValueKeyJobId.Key;
                    result.OLD_ID = sAffectedID;
                }
                else
                {
                    // The value carries the helper's message, which may come from the job server.
                    result.Error = new CManageError(keyValueKeyJobId.Value);
                    return result;
                }
            }
            else
            {
                result.Error = new CManageError("Es wurde noch kein Job hinterlegt!");
                return result;
            }

            // Reached only on success. The result has no Error and holds the job and node IDs set
            // above.
            return result;
        }
	}
}
