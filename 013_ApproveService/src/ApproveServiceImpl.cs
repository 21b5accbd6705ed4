/*
 * Builds and sends an external archive job from a workflow's folder when a loaded workflow raises
 * ExternJobData. It also checks whether a persisted workflow instance is waiting at a bookmark by
 * loading it from the SQL instance store and unloading it again, and it reads the tracking records
 * of an instance from the database. LoadInstance wires the job-event handler, the tracking
 * participant, a fresh instance store and the lifecycle callbacks onto a WorkflowApplication. Its
 * Unloaded and Aborted callbacks set an AutoResetEvent, so a caller unloads, waits on that event
 * and only then calls FreeStore to delete the store owner created by SetStore. Per-instance lock
 * objects from _dicInstanceStores serialize work on one instance, LockInstances guards that
 * dictionary and the owner commands, and _loadLocker serializes loads.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

using System.Activities;
using System.Runtime.DurableInstancing;
using System.Activities.DurableInstancing;

using System.Activities.Tracking;

using System.Diagnostics;

using System.Reflection;
using System.Xaml;
using System.Activities.XamlIntegration;
using System.IO;
using common_cs;

using UAManagement.WorkflowPersistence;

using System.Globalization;
using UAManagement.Jobs;

using Dralalio.DB;
using System.Collections.Concurrent;

using ActivityLib.Extensions;
using System.ServiceModel;
using ActivityLib;

using common_cs.WFJobManagment;
using DBJobStore = common_cs.WFJobManagment.DBJobStore;
using UAManagement.Helpers;
using UAManagement;
using UAManagement.SystemClasses;
using UAManagement.FENSAREX;
using UAManagement.Logging;
using Types;

namespace ApproveService
{
    /// <summary>
    /// die Implementierung des Freigabeservices
    /// Da der Service im InstanceContextMode = Single hat, ist die Klasse AS ganzes ist Threadsicher, ist aber natürlich durch die Syncronisation
    /// dann auch beim Thread-Pool-Workerzahl am kritischen Pfad. Dieser Fall tritt ein, wenn zwei User gleichzeitig auf SA sitzen und beide freigeben.
    /// </summary>

    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, IDisposable
    {

        #region Private Classes

        /// <summary>
        /// trägt alle Instanz-relevanten Daten
        /// Das sind Store, InstanceHandle , bool für den Lock-Status und das WorkflowApplication-Objekt
        /// </summary>

        private class InstanceData
        {
            #region Privat Fields

            /// <summary>
            /// das Store
            /// </summary>

            private SqlWorkflowInstanceStore _store;

            /// <summary>
            /// gelockt
            /// </summary>

            private bool _locked; //bool wird nicht direkt Thread-sicher geschrieben

            /// <summary>
            /// Das Workflow Application Objekt
            /// </summary>

            private WorkflowApplication _wfApp;
            #endregion Privat Fields
        }

        #endregion Private Classes

        #region Event Handler
        /// <summary>
        /// Das ExJobData Event 
        /// </summary>
        /// <param name="sender">das sendende Objekt</param>
        /// <param name="e">die Eventargs</param>

        private void WfEventExtension_ExternJobData(object sender, ExternJobEventArgs e)
        {
            // Runs on a pool thread so the raising workflow extension is not blocked; exceptions
            // thrown inside this task are logged and resume the bookmark with false.
            Task.Factory.StartNew(() =>
            {
                try
                {

                // The critical-section scope is held for the whole job build and is disposed on
                // every exit path, including the early returns after ClearOnError and the
                // exception path into the catch below.
                using (_shutDownCriticalSections.TryEnter())
                {
                    // One ODBC connection per event is shared by the job-info lookup, the index
                    // conversion, the error handlers, the user lookup and the history entry, and
                    // it is closed when this block ends.
                    using (OdbcConnection connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        connection.Open();

                        // The key data read from e.UAK_DATA drive the rest of the build: the
                        // recipient and its kind, the workflow path, and the tenant, office and
                        // company numbers.
                        CryptIni.KEY_DATA_SS500 oData = CryptIni.ReadKeyData(new  MemoryStream(e.UAK_DATA));

                        // The job manager created from the key data builds the document
                        // containers, pages and metadata, and DoJob finally sends the job;
                        // Disconnect is only reached after DoJob has run.
                        Dralalio.JobManager jobManager = new Dralalio.JobManager(oData);

                        UA_Adressat UA_ADRESSAT_SERVER = new UA_Adressat();

                        UA_ADRESSAT_SERVER.Name = oData.sEmpfaenger;
                        // Kinds 1 and 2 are a user (Person) and 3 a group, as the job designer shows them; any other value leaves
                        // Art at its default while the name is still set from sEmpfaenger.
                        switch (oData.nArt)
                        {
                            case 1: UA_ADRESSAT_SERVER.Art = ADRESSAT_ART.Person; UA_ADRESSAT_SERVER.Name = oData.sEmpfaenger; ; break;
                            case 2: UA_ADRESSAT_SERVER.Art = ADRESSAT_ART.Person; UA_ADRESSAT_SERVER.Name = oData.sEmpfaenger; ; break;
                            case 3: UA_ADRESSAT_SERVER.Art = ADRESSAT_ART.Gruppe; UA_ADRESSAT_SERVER.Name = oData.sEmpfaenger; break;
                        }

                        // Without a description from the workflow, one is generated from the
                        // workflow file name, with its revision suffix and extension removed,
                        // followed by the current time in the German short "g" pattern
                        // (day.month.year hours:minutes).
                        if (string.IsNullOrWhiteSpace(e.JobDescription))
                        {
                            string sWFName = System.IO.Path.GetFileNameWithoutExtension(
                                                Types.RevisionHelper.GetFileNameWithoutRev(oData.sWorkflow));
                            e.JobDescription = string.Format("Job {0} {1}", sWFName, System.DateTime.Now.ToString("g", new CultureInfo("de-DE")));
                        }

                        // Tenant number 0 is replaced by -1 before the value is passed to
                        // GetJobDataObject and to the VALLERA metadata call further down.
                        if (oData.nMandNr == 0)
                            oData.nMandNr = -1;

                        // The job info of the raising instance supplies the folder id, the user id
                        // for errors and history, and the workflow id written to the history
                        // entry.
                        JSJobInfo jobInfo = new DBJobStore(_sysContext).GetJobInfo(e.WF_InstanceId, connection);

                        

                        // The job data combine tenant, office and company numbers, the fixed
                        // sender tag "SU", the recipient, the folder, the workflow and the
                        // description; its StrAbsender is reused as the sender for every page file
                        // transfer.
                        Dralalio.UAServiceLib.JobData jobData =  Dralalio.JobManager.GetJobDataObject(oData.nMandNr, oData.nKanzleiNr, oData.nBetriebNr, "SU", UA_ADRESSAT_SERVER, jobInfo.FolderID, oData.sWorkflow, e.JobDescription, _sysContext, (UniarchModul)e.nModul);

                        // The system stack is taken from a stack manager created for the module in
                        // the event; GetSystemStack is called with false and may answer null,
                        // which is checked below.
                        Dralalio.UACommonUD.CSystemStackManager jobSM = new  Dralalio.UACommonUD.CSystemStackManager(_sysContext, "5973916284575656", (UniarchModul)e.nModul);
                        Dralalio.UACommonUD.CStack systemStack = jobSM.GetSystemStack(false);

                        // The workflow manager is only handed to SetErrorOnWorkflow and
                        // ClearOnError on the failure paths.
                        Dralalio.WorkflowManager wfm = new Dralalio.WorkflowManager(_sysContext);  //Man benötigt einen neuen Kontext

                        // Without the system stack no folder can be loaded, so this aborts the
                        // job build and the bookmark is resumed with false.
                        if (systemStack == null)
                            throw new Exception("ExternJobThread : SYSTEM Stapel nicht Initialisiert.");

                        // The stack is flagged as loaded so its structure is skipped, then
                        // registered with the manager and made the active stack; all of this must
                        // happen before the folder is reloaded from it.
                        systemStack.IsStructLoaded = true; //Die Struktur des System-Stapels wird ignoriert
                        jobSM.Add(systemStack, true);
                        jobSM.ActiveStackUid = systemStack.Guid;

                        // If the folder is missing, nothing is sent and the bookmark is resumed
                        // with false.
                        Dralalio.UACommonUD.CFolder jobFolder = systemStack.ReloadFolderFromDB(jobInfo.FolderID);

                        // Processing below is all-or-nothing per event: every failure returns
                        // early, so later documents are never handled and DoJob is not called.
                        if (jobFolder != null)
                        {

                             
                            // Each document of the folder becomes exactly one document container,
                            // filled with archive id, index data and pages in that order.
                            foreach (Dralalio.UACommonUD.CCapUDDocument oDoc in jobFolder.ItemCollection)
                            {

                                // An empty container id means no container was created; this path
                                // reports through SetErrorOnWorkflow and resumes the bookmark
                                // itself instead of going through ClearOnError.
                                string sDocContID = jobManager.BuildDocumentContainerByDocId(jobData, oDoc.Guid);

                                if (string.IsNullOrWhiteSpace(sDocContID))
                                {
                                    SetErrorOnWorkflow(e.WF_InstanceId, oData, jobInfo.UserId, e.nModul, connection, wfm, string.Format("Heftungscontainer {0} konnte nicht erstellt werden.", sDocContID));

                                    ResumeBookmark(e, false);

                                    return;
                                }

                                // Only documents that already carry an archive id pass it on to
                                // their new container; an error result hands off to ClearOnError
                                // with a message naming the container and ends the handler.
                                if (!string.IsNullOrWhiteSpace(oDoc.ArchivID))
                                {
                                    //Wenn eine ArchivId gesetzt ist, wie umsetzten

                                    var setArchivIdRes = jobManager.SetArchivId(sDocContID, oDoc.ArchivID);
                                    if (setArchivIdRes.Error != null)
                                    {
                                        ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder,
                                            
                                            "Fehler beim Aktualisieren der ArchivId für die Heftung " + sDocContID);
                                        return;

                                    }

                                }

                                // The index is loaded per document by its guid; how it is applied
                                // depends on e.nModul, and a module value other than 0 or 1 skips
                                // the index data entirely.
                                Dralalio.Common.UDDocIndex index = new Dralalio.Common.UDDocIndex(_sysContext);

                                index.LoadFromDB(oDoc.Guid);

                                //Nun müssen noch die Indexdaten rein

                                if (e.nModul == 1)
                                {
                                    //Bei SA nur wenn SYS_ARO gesetzt ist

                                    if (index.IndexFields.ContainsKey("SYS_ARO"))
                                    {
                                        // The SYS_ARO value is passed as its own argument
                                        // alongside the complete field dictionary of the index.
                                        BoolResult res = jobManager.SetDocMetaDataUC(sDocContID,
                                            index.IndexFields["SYS_ARO"], index.IndexFields);

                                        if (res.Error != null)
                                        {
                                            //Fehler beim Setzen der Meta-Daten
                                            var sErr = String.Format("Fehler beim Hinzufügen der Indexdaten zur Heftung {0}. Details : {1}",
                                                sDocContID, res.Error.ErrorMsg);

                                            ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder, sErr);
                                            
                                            return;

                                        }
                                    }


                                }
                                else if(e.nModul == 0)
                                {


                                    //Bei VALLERA Heftungscontainer mit den Indexdaten

                                    Dralalio.UAServiceLib.UDIndexData_VALLERA_Ext valleraIndexData =
                                        UDDocIndexVallera.GetUDIndexDataVALLERA(sDocContID, index, connection);


                                    // Module 0 converts the index into the VALLERA extended format
                                    // with the tenant and office numbers; other module values set
                                    // no index data at all.
                                    BoolResult res = jobManager.SetDocMetaDataUDExt(sDocContID, oData.nMandNr,
                                        oData.nKanzleiNr, valleraIndexData);

                                    if (res.Error != null)
                                    {
                                        //Fehler beim Setzen der Meta-Daten
                                        ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder,
                                                    string.Format("Fehler beim Hinzufügen der Indexdaten zur Heftung {0}. Details : {1}",
                                                    sDocContID, res.Error.ErrorMsg)
                                                    
                                            );
                                        
                                        return;

                                    }


                                }


                                // Page numbers start at 1 in collection order, so a document with
                                // three pages calls AddPage with 1, 2 and 3, each call answering
                                // the id the files are attached to.
                                int iPageCounter = 1;
                                foreach (Dralalio.UACommonUD.CPage oPage in oDoc.ItemCollection)
                                {

                                    string sPageId = jobManager.AddPage(sDocContID, iPageCounter);

                                    iPageCounter++;

                                    // bResult starts as true so a page without a given file counts
                                    // as success; each following check also requires the file to
                                    // exist, so only a transfer that actually ran can trigger the
                                    // error path.
                                    bool bResult = true;

                                    if (oPage.DocFile != null)
                                    {
                                        // The original image is transferred first, then the full
                                        // text, then the annotation; each is optional and each
                                        // failure stops the job with the file name in the message.
                                        bResult = TransferFile(sPageId, oPage.DocFile, DOK_ART.Original, jobData.StrAbsender, jobManager);
                                    }

                                    if (!bResult && oPage.DocFile != null)
                                    {
                                        ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder, 
                                                string.Format("Fehler beim Hinzufügen der Seite {0} zur Heftung {1}.",
                                                    oPage.DocFile.Data.DATEINAME, sDocContID)
                                                    
                                            );
                                        
                                        return;
                                    }

                                    // The full-text file is sent to the same page id as the
                                    // original, with DOK_ART.FULLTEXT as its kind.
                                    if (oPage.FullTextFile != null)
                                    {
                                        bResult = TransferFile(sPageId, oPage.FullTextFile, DOK_ART.FULLTEXT, jobData.StrAbsender, jobManager);
                                    }

                                    if (!bResult && oPage.FullTextFile != null)
                                    {
                                        ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder, 
                                                string.Format("Fehler beim Hinzufügen der Seite {0} zur Heftung {1}.",
                                                    oPage.FullTextFile.Data.DATEINAME, sDocContID)
                                                
                                            );
                                        
                                        return;
                                    }

                                    // The annotation file is the last of the three per page and
                                    // uses DOK_ART.Annotation.
                                    if (oPage.AnnoFile != null)
                                    {
                                        bResult = TransferFile(sPageId, oPage.AnnoFile, DOK_ART.Annotation, jobData.StrAbsender, jobManager);
                                    }

                                    if (!bResult && oPage.AnnoFile != null)
                                    {
                                        ClearOnError(e, wfm, connection, oData, jobManager, jobInfo, jobFolder,
                                                string.Format("Fehler beim Hinzufügen der Seite {0} zur Heftung {1}.", 
                                                    oPage.AnnoFile.Data.DATEINAME, sDocContID)
                                            );
                                        return;
                                    }

                                }
                            }


                            // DoJob runs only after every document and page succeeded; its result
                            // is evaluated after the history entry and Disconnect, so the history
                            // entry is written whether or not the send worked.
                            string sResult = jobManager.DoJob(jobData);


                            // The history shows the raw user id unless the user lookup returns an
                            // entry without an error, in which case its combined user string
                            // replaces it.
                            string sUserString = jobInfo.UserId;

                            UserInfo userInfo = User.GetById(jobInfo.UserId, connection);

                            if (userInfo != null && userInfo.Error == null)
                            {
                                sUserString = userInfo.CombinedUserString;
                            }


                            // The history text names the workflow file with its extension, the
                            // workflow id from the job info and the user string chosen above.
                            string logEntry = string.Format("Der Job {0} wurde aus dem Workflow {1} von {2} gestartet",
                                                System.IO.Path.GetFileName(oData.sWorkflow), jobInfo.WF_ID, sUserString);

                            CWFDataHelper.WriteDmsHistoryEntry(e.WF_InstanceId, logEntry, WFHistoryEntryType.System, connection);

                            jobManager.Disconnect();

                            // DoJob answers the new job's id, or an empty string when the job
                            // could not be sent; a failed send resumes the bookmark with false.
                            if (!string.IsNullOrWhiteSpace(sResult))
                            {
                                //Abgeschickt
                                ResumeBookmark(e, true);
                            }
                            else
                            {
                                //Fehler beim abschickend es Jobs
                                ResumeBookmark(e, false);
                            }
                        }
                        else
                        {
                            // A folder that cannot be reloaded is reported with its folder id
                            // before the bookmark is resumed with false.
                            SetErrorOnWorkflow(e.WF_InstanceId, oData, jobInfo.UserId, e.nModul, connection, wfm, string.Format("Mappe {0} konnte nicht geladen werden.", jobInfo.FolderID));

                            ResumeBookmark(e, false);
                        }
                    }
                }
                }
                catch (Exception ex)
                {
                    // Any exception, such as a missing system stack, a failed connection or a
                    // failure in the job manager, is logged as a Hinweis entry with the instance
                    // id and message, and the bookmark is resumed with false.
                    LogPool.Get(ProductName.WorkflowService).WriteLogEntry(LogEntryType.Hinweis, string.Format("Fehler beim Job der Instanz : {0}  Beschreibung:{1}", e.WF_InstanceId, ex.Message));
                    ResumeBookmark(e, false);
                }
            }
                                        );
        }

        #endregion Event Handler

        /// <summary>
        /// Collects the distinct NAME values of all FELDER rows whose ART equals the integer value
        /// of the given type; each name maps to itself, and no matching row yields an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> GetFieldsFromType(enumMaskenElemente type)
        {
            Dictionary<string, string> dicFields = new Dictionary<string, string>();

            using (OdbcConnection connection = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();

                OdbcCommand cmd = new OdbcCommand("", connection);
                // DISTINCT keeps repeated names away from Dictionary.Add, which throws on a
                // duplicate key.
                cmd.CommandText = "select distinct NAME from FELDER  where ART=?";
                cmd.Parameters.AddWithValue("", (int)type);

                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        dicFields.Add(dr["NAME"].ToString(), dr["NAME"].ToString());
                    }
                }
            }

            return dicFields;
        }

        #region Private-Methods

        /// <summary>
        /// Stellt einen Lock für die Load/Unload durchführung einer Instanz zur Verfügung
        /// </summary>
        /// <param name="sInstanceID">ID der WF-Instanz</param>
        /// <returns>Lock-Objekt</returns>

        private InstanceData GetDataForInstance(string sInstanceId)
        {

            // The check-and-create runs under LockInstances, so two threads asking for an unknown
            // id get the same InstanceData object, which callers then use as the lock for that
            // instance.
            lock (LockInstances)
            {

                if (_dicInstanceStores.ContainsKey(sInstanceId))
                {
                    return _dicInstanceStores[sInstanceId];
                }
                //neues Loch einrichten 
                _dicInstanceStores[sInstanceId] = new InstanceData();
                return _dicInstanceStores[sInstanceId];

            }
        }

        /// <summary>
        /// entfernt den Lock für Load/Unload für eine WorkflowInstanz
        /// </summary>
        /// <param name="sInstanceID">ID der WF-Instanz</param>

        private void FreeDataForInstance(string sInstanceId)
        {
            // GetDataForInstance creates an entry if none exists, so this call always leaves the
            // id absent from the dictionary; the next request for the id then receives a new lock
            // object.
            InstanceData oInstanceData = GetDataForInstance(sInstanceId);
            try
            {
                _dicInstanceStores.TryRemove(sInstanceId, out oInstanceData);
                oInstanceData = null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler beim freigeben des FreeStoreForInstance : {0}", ex.ToString());
            }
        }

        private VisualTrackingPartipant BuildTrackingParticipant()
        {

            // The wildcard makes every query below match all records: custom records of any
            // activity, every instance state, and every activity state with all variables and
            // arguments.
            string sTracked = "*";  //alle Events anziehen


            return new VisualTrackingPartipant()
            {

                TrackingProfile = new TrackingProfile

                {
                    Name = "CustomTrackingProfile",
                    Queries =
                        {
                        new CustomTrackingQuery()
                        {
                            Name = sTracked, ActivityName = sTracked
                        },
                        new WorkflowInstanceQuery()
                        {
                            States = {sTracked}
                        },

                        new ActivityStateQuery()
                        {
                            ActivityName = sTracked,
                            States = {sTracked},Variables={sTracked },Arguments={sTracked}

                        }
                    }
                }
            };

        }


        /// <summary>
        /// Moves a folder row to the given stack by updating its STAPEL_ID and answers the affected
        /// row count, which is 0 when no folder has that id.
        /// </summary>
        private int GetDocBackToSourceStack(string sMappen_ID, string sSourceStack, OdbcConnection con)
        {

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "update SYS_MAPPEN set STAPEL_ID=? where ID=?";
            cmd.Parameters.AddWithValue("", sSourceStack);
            cmd.Parameters.AddWithValue("", sMappen_ID);

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Two lookups on one command: the document row gives its folder id, and the folder row
        /// gives its stack id; if either row is missing the method answers an empty string.
        /// </summary>
        private string GetSourceStackFromDocId(string sDocId, OdbcConnection con)
        {

            OdbcCommand cmd = new OdbcCommand("", con);
            string sDocContID = string.Empty;
            string sSourceStack = string.Empty;


            cmd.CommandText = "SELECT MAPPEN_ID FROM SYS_DMS_HEFT WHERE ID = ?";
            cmd.Parameters.AddWithValue("", sDocId);

            OdbcDataReader dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                sDocContID = dr["MAPPEN_ID"].ToString();
            }

            if (dr != null && !dr.IsClosed)
                dr.Close();

            // The parameter list must be cleared before reuse, otherwise the second query would
            // receive both positional parameters.
            cmd.Parameters.Clear();

            cmd.CommandText = "select STAPEL_ID from SYS_MAPPEN where ID=?";
            cmd.Parameters.AddWithValue("", sDocContID);
            dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                sSourceStack = dr["STAPEL_ID"].ToString();
            }

            if (dr != null && !dr.IsClosed)
                dr.Close();

            return sSourceStack;

        }

        #region InstanceStore Operations

        /// <summary>
        /// Creates a new store and handle and registers an instance owner carrying the host type
        /// (hostTypeName, or wfHostTypeName when null) with a 30 second timeout;
        /// DefaultInstanceOwner makes later loads through this store use that owner.
        /// </summary>
        private SqlWorkflowInstanceStore SetStore(out InstanceHandle ih, XName hostTypeName = null)
        {
            PrintInfo(new System.Diagnostics.StackTrace());


            SqlWorkflowInstanceStore store = new SqlWorkflowInstanceStore(this.connectionString);

            ih = null;

            lock (LockInstances)
            {
                try
                {
                    ih = store.CreateInstanceHandle();

                    CreateWorkflowOwnerCommand owncmd = new CreateWorkflowOwnerCommand
                    {
                        // Associate metadata with the store
                        InstanceOwnerMetadata =
                        {
                    {WorkflowHostTypePropertyName, new InstanceValue(hostTypeName ?? wfHostTypeName)}
                    }
                    };

                    //Die neue Owner-Id im Store setzen

                    InstanceView view = store.Execute(ih, owncmd, TimeSpan.FromSeconds(30));

                    store.DefaultInstanceOwner = view.InstanceOwner;

                    Console.WriteLine("TrySetStore");

                }
                catch (Exception ex)
                {
                    Console.WriteLine("Fehler beim setzen des InstanceStore : {0}", ex.ToString());
                    // On any failure the caller gets a null store while ih may already hold the
                    // handle created above.
                    return null;
                }
            }

            Console.WriteLine("TrySetStore::End");


            Console.WriteLine(":::::SetStore End.");

            return store;
        }

        /// <summary>
        /// Counterpart to SetStore: deletes the instance owner through its handle with a 10 second
        /// timeout, or skips the delete for an invalid handle.
        /// </summary>
        private bool FreeStore(InstanceStore store, InstanceHandle handle)
        {
            PrintInfo(new System.Diagnostics.StackTrace());
            lock (LockInstances)
            {
                try
                {
                    DeleteWorkflowOwnerCommand deleteOwnerCmd = new DeleteWorkflowOwnerCommand();

                    if (handle.IsValid)
                    {
                        store.Execute(
                            handle,
                            deleteOwnerCmd,
                            TimeSpan.FromSeconds(10));
                    }
                    else
                    {
                        Console.WriteLine("__Handle NOT Valid__");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Fehler beim freigeben des InstanceStore : {0}", ex.ToString());
                    // A failed delete returns false before handle.Free, so the handle is only
                    // freed after a successful delete or an invalid handle.
                    return false;
                }
            }

            handle.Free();
            return true;
        }

        /// <summary>
        /// Lädt die Workflow-Beschreibung aus dem XAML File
        /// </summary>
        /// <param name="sWorkflow">Pfad der XAML-Datei des Workflows</param>
        /// <returns>Workflow-Objekt</returns>

        private Activity LoadXAML(string sWorkflow)
        {

            Activity oActivity = null;

            try
            {

                // The ActivityLib assembly is set as the local assembly so clr-namespace
                // references without an assembly name in the XAML resolve against it.
                Assembly o = Assembly.GetAssembly(typeof(ActivityLib.SendMail));
                XamlXmlReaderSettings settings = new XamlXmlReaderSettings { LocalAssembly = o };

                // Any load error is swallowed and the method answers null.
                oActivity = ActivityXamlServices.Load(new XamlXmlReader(sWorkflow, settings));
            }
            catch (Exception)
            {
            }


            return oActivity;
        }

        #endregion InstanceStore Operations

        /// <summary>
        /// Returns false only for jobs waiting for a manual action, in Error or Interupted; an unknown
        /// instance counts as running.
        /// </summary>
        private bool IsRunningInstance(string sInstanceID)
        {
            DBJobStore store = new DBJobStore(this._sysContext);
            JSJobInfo info = store.GetJobInfo(sInstanceID);
            if (info != null && (info.Status == (int)JobStatus.WaitingForAction || info.Status == (int)JobStatus.Error || info.Status == (int)JobStatus.Interupted))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Lädt die Workflow-Instanz für die übergebene Instanz-ID nach !
        /// </summary>
        /// <param name="instanceId">ID des Workflow-Jobs</param>
        /// <param name="sXAML">XAML-Definition für die Instanz</param>
        /// <param name="resetEvent">AutoResetEvent des auslösenden Client</param>
        /// <param name="ih">Der Instanz-Handle mit Stan des Stores</param>
        /// <returns>WorkflowApplication-Objekt</returns>

        private WorkflowApplication LoadInstance(Guid instanceId, string sXAML, AutoResetEvent resetEvent, out InstanceHandle ih)
        {

            // The Unloaded and Aborted callbacks set resetEvent while Completed does not, so a
            // caller that waits on the event must unload or abort the instance itself.
            PrintInfo(new System.Diagnostics.StackTrace());

            WorkflowApplication oWorkflow = null;


            ih = null;

            lock (_loadLocker)    //synchonisiert, sonst kommen wir da rein
            {

                // Every load builds a new WorkflowApplication from the XAML file, with its own
                // extensions and store, under _loadLocker.
                oWorkflow = new WorkflowApplication(LoadXAML(sXAML))
                {
                };

                Console.WriteLine("Load....." + instanceId.ToString());


                VisualTrackingPartipant tracker = BuildTrackingParticipant();

                oWorkflow.Extensions.Add(tracker);

                WFExternJobEventExtension externJobEventExtension = new WFExternJobEventExtension();

                // Hooking the handler here makes every instance loaded through this method raise
                // its external job requests into WfEventExtension_ExternJobData.
                externJobEventExtension.ExternJobData += new EventHandler<ExternJobEventArgs>(WfEventExtension_ExternJobData);

                oWorkflow.Extensions.Add(externJobEventExtension);

                // SetStore is called without a host type, so the owner uses wfHostTypeName; ih
                // passes the owner handle back for the later FreeStore.
                oWorkflow.InstanceStore = SetStore(out ih);


                oWorkflow.PersistableIdle += OnIdleAndPersistable;

                oWorkflow.Completed = (WorkflowApplicationCompletedEventArgs e) =>
                {
                    Console.WriteLine("Unloaded+Completed    ....." + e.InstanceId.ToString());
                    OnWorkflowCompleted(e);
                };
                oWorkflow.Idle = OnIdle;

                oWorkflow.Unloaded = (WorkflowApplicationEventArgs e) =>
                {
                    Console.WriteLine("Unloaded....." + e.InstanceId.ToString());

                    resetEvent.Set();
                };

                oWorkflow.Aborted = delegate (WorkflowApplicationAbortedEventArgs e)
               {
                   OnWorkflowAborted(e);

                   resetEvent.Set();
               };


                try
                {
                    // The host type value matches the owner metadata set in SetStore for this
                    // store.
                    Dictionary<XName, object> wfValues = new Dictionary<XName, object>() { { WorkflowHostTypePropertyName, wfHostTypeName } };
                    oWorkflow.AddInitialInstanceValues(wfValues);


                    //Laden...
                    oWorkflow.Load(instanceId);
                }
                catch (Exception ex)
                {
                    // A failed Load returns null, leaving the store and the handle in ih to the
                    // caller.
                    Console.WriteLine("LoadInstance Exception : {0}", ex.Message);
                    return null;

                }



            }

            return oWorkflow;

        }

        /// <summary>
        /// Gibt den Namen der aufrufenden Funktion und die Parameter aus, wenn nicht als Dienst gestartet
        /// </summary>
        /// <param name="stack">der aktuelle Stacktrace</param>
        /// <param name="paramlist">die auszugebenden Parameter</param>

        private void PrintInfo(System.Diagnostics.StackTrace stack, params string[] paramlist)
        {
            // Frame 0 of the passed trace is the method that created it, so callers pass new
            // StackTrace() to name themselves; the lock keeps concurrent outputs from
            // interleaving.
            string sParams = string.Join(" ", paramlist);

            lock (_writerLock)
            {
                CHelpFunctions.LogIfNotRunAsService(string.Format("\nFunction : {0} {1}\n----------", stack.GetFrame(0).GetMethod().Name.ToString(), sParams), ConsoleColor.Gray);
            }
        }

        #endregion Private-Methods

        #region Method Implementations

        /// <summary>
        /// Prüft, ob eine Instanz, welche anhand der übergebenen ID zum Freigeben bereit ist. 
        /// Die Instanz wird geladen, holt die Bookmark-Information und wird wieder entladen.
        /// </summary>
        /// <param name="instanceId">ID der Workflow-Instanz</param>
        /// <returns>true wenn die Instanz bereit ist, ansonsten false</returns>

        public bool IsInstanceWaitingForApproval(Guid instanceId)
        {
            using (_shutDownCriticalSections.TryEnter())
            {
                // Instances the job store lists as WaitingForAction, Error or Interupted answer
                // false without being loaded.
                if (!IsRunningInstance(instanceId.ToString()))
                {
                    return false;
                }

                PrintInfo(new System.Diagnostics.StackTrace(), "ID: " + instanceId);

                bool bReadyForWork = false;
                Console.WriteLine("====> LOCK BEGIN " + instanceId.ToString());

                AutoResetEvent idleEvent = new AutoResetEvent(false);

                // The per-instance lock keeps two requests from loading and unloading the same
                // instance at the same time.
                lock (GetDataForInstance(instanceId.ToString()))
                {

                    try
                    {

                        string sXAMLName = GetXAMLFromInstanceId(instanceId);

                        // No XAML name means nothing can be loaded; the lock is released on
                        // return.
                        if (string.IsNullOrEmpty(sXAMLName))
                            return false;


                        InstanceHandle ohand;

                        WorkflowApplication oWorkflow = LoadInstance(instanceId, Path.Combine(_serverConfig.WorkflowDir, sXAMLName), idleEvent, out ohand);

                        // Any bookmark on the loaded instance counts as ready for approval; if
                        // LoadInstance returned null this line throws and the catch answers false.
                        bReadyForWork = oWorkflow.GetBookmarks().Count > 0;

                        Console.WriteLine("Before Unload.....");

                        oWorkflow.Unload();

                        // WaitOne blocks until Unloaded or Aborted sets the event, so the owner is
                        // only deleted in FreeStore after the instance has left memory.
                        idleEvent.WaitOne();

                        FreeStore(oWorkflow.InstanceStore, ohand);


                        DBJobStore store = new DBJobStore(this._sysContext);
                        UAManagement.Jobs.JSJobInfo info = store.GetJobInfo(instanceId.ToString());


                        Console.WriteLine(".....Done");
                    }
                    catch (Exception ex)
                    {
                        LogPool.Get(ProductName.WorkflowService).WriteLogEntry(LogEntryType.Hinweis, string.Format("Fehler bei der Instanz : {0}  Beschreibung:{1}", instanceId, ex.Message));
                        return false;
                    }
                    
                }

                Console.WriteLine("====> LOCK END " + instanceId.ToString());


                return bReadyForWork;

            }
        }


        /// <summary>
        /// Liefert alle in der DB gelogten Trackingdaten für eine WorkflowInstanz an den Aufrufer zurück
        /// </summary>
        /// <param name="instanceId">ID der Workflow-Instanz besorgen</param>
        /// <returns>Array von DralalioTrackingRecord - für jede Aktivität der WFI</returns>

        public DralalioTrackingRecord[] GetTrackingRecords(Guid instanceId)
        {

            // Uses its own connection context initialized with nulls and its UADMS connection
            // string, not the service's system context.
            PrintInfo(new System.Diagnostics.StackTrace(), "ID: " + instanceId);

            List<DralalioTrackingRecord> listDataRecords = new List<DralalioTrackingRecord>();

            CConnectionContext conCntx = new CConnectionContext();

            conCntx.Init(null, null);

            using (OdbcConnection connection = new OdbcConnection(conCntx.UADMSConnectionString))
            {
                connection.Open();

                OdbcCommand cmd = new OdbcCommand("", connection);

                // The union puts record rows (with empty name and value) and value rows (with an
                // empty WF_ID) into one set for the instance, ordered by record number.
                cmd.CommandText = @"select * from (select 
       SYS_TRACKING_RECORDS.WF_INSTANCE_ID,
	   SYS_TRACKING_RECORDS.ACTIVITY_ID,
	   '' as VAR_NAME,
	   '' as VAR_VALUE, 
	   SYS_TRACKING_RECORDS.ACTIVITY_NAME,
	   SYS_TRACKING_RECORDS.ERSTELLT,
	   SYS_TRACKING_RECORDS.RECORD_NUMBER,
	   SYS_TRACKING_RECORDS.WF_ID	 	 
from SYS_TRACKING_RECORDS 
union 
select SYS_TRACKING_RECORD_VALUES.WF_INSTANCE_ID,
	   SYS_TRACKING_RECORD_VALUES.ACTIVITY_ID,
	   SYS_TRACKING_RECORD_VALUES.VAR_NAME,
	   SYS_TRACKING_RECORD_VALUES.VAR_VALUE,
	   SYS_TRACKING_RECORD_VALUES.ACTIVITY_NAME,
	   SYS_TRACKING_RECORD_VALUES.ERSTELLT,
	   SYS_TRACKING_RECORD_VALUES.RECORD_NUMBER,
       '' as WFDUMMY
from SYS_TRACKING_RECORD_VALUES	) as t


where t.WF_INSTANCE_ID=?

order by t.RECORD_NUMBER";

                cmd.Parameters.AddWithValue("", instanceId.ToString());

                using (OdbcDataReader dr = cmd.ExecuteReader())
                {



                    while (dr.Read())
                    {

                        // Rows are grouped by instance id, activity id and record number; a row
                        // that matches an existing record only adds its value.
                        DralalioTrackingRecord record = listDataRecords.Where(c => c.InstanceId == dr["WF_INSTANCE_ID"].ToString() && c.ActivityId == dr["ACTIVITY_ID"].ToString() && c.RecordNumber.ToString() == dr["RECORD_NUMBER"].ToString()).FirstOrDefault();



                        if (record == null)
                        {
                            DralalioTrackingRecord dataRecord = new DralalioTrackingRecord();
                            dataRecord.InstanceId = dr["WF_INSTANCE_ID"].ToString();
                            dataRecord.ActivityId = dr["ACTIVITY_ID"].ToString();

                            int iRecord = 0;
                            // An unparseable record number leaves 0.
                            int.TryParse(dr["RECORD_NUMBER"].ToString(), out iRecord);

                            dataRecord.RecordNumber = iRecord;




                            dataRecord.ActivityName = dr["ACTIVITY_NAME"].ToString();

                            DateTime dt = DateTime.Now;
                            // When ERSTELLT cannot be parsed, TryParse sets dt to
                            // DateTime.MinValue, so the DateTime.Now start value is not kept.
                            DateTime.TryParse(dr["ERSTELLT"].ToString(), out dt);
                            dataRecord.Erstellt = dt;

                            //Die Values initialisieren

                            if (dr["VAR_NAME"] != DBNull.Value && dr["VAR_VALUE"] != DBNull.Value && dr["VAR_NAME"].ToString() != string.Empty && dr["VAR_VALUE"].ToString() != string.Empty)
                            {
                                TrackingRecordValue recordValue = new TrackingRecordValue();
                                recordValue.VAR_NAME = dr["VAR_NAME"].ToString();
                                recordValue.VAR_VALUE = dr["VAR_VALUE"].ToString();

                                dataRecord.Values.Add(recordValue);



                            }

                            listDataRecords.Add(dataRecord);

                        }
                        else
                        {
                            // Example: a record row for record 5 of activity A followed by a value
                            // row x=1 for record 5 of activity A yields one record holding one
                            // value.
                            if (dr["VAR_NAME"] != DBNull.Value && dr["VAR_VALUE"] != DBNull.Value && dr["VAR_NAME"].ToString() != string.Empty && dr["VAR_VALUE"].ToString() != string.Empty)
                            {
                                TrackingRecordValue recordValue = new TrackingRecordValue();
                                recordValue.VAR_NAME = dr["VAR_NAME"].ToString();
                                recordValue.VAR_VALUE = dr["VAR_VALUE"].ToString();
                                record.Values.Add(recordValue);
                            }
                        }
                    }
                }

                // The archive tables are read only when the live tables gave no rows at all.
                if (listDataRecords.Count == 0)
                {
                    // Es wurden für diese WF_INSTANCE_ID keine Trackingdaten 
                    // in der Option SYS_TRACKING_RECORDS gefunden. Prüfen wir, ob
                    // vielleicht eine WF_INSTANCE_ID vorhanden war, die bereits FINISHED für Option SYS_TRACKING_RECORDS war.
                    // da dann SYS-ARC_TRACKING_RECORDS eingetragen
                    // Also das selbe Statement nochmals mit den Archiv-Historie Tabellen.

                    if (connection.State != System.Data.ConnectionState.Open)
                    {
                        // Verbindung ist unterbrochen.
                        // wieder aufbauen.
                        connection.Open();
                    }

                    cmd = new OdbcCommand("", connection);

                    cmd.CommandText = @"select * from (select 
                           SYS_ARC_TRACKING_RECORDS.WF_INSTANCE_ID,
                           SYS_ARC_TRACKING_RECORDS.DOC_ID,
                    	   SYS_ARC_TRACKING_RECORDS.ACTIVITY_ID,
                    	   '' as VAR_NAME,
                    	   '' as VAR_VALUE, 
                    	   SYS_ARC_TRACKING_RECORDS.ACTIVITY_NAME,
                    	   SYS_ARC_TRACKING_RECORDS.ERSTELLT,
                    	   SYS_ARC_TRACKING_RECORDS.RECORD_NUMBER,
                    	   SYS_ARC_TRACKING_RECORDS.WF_ID	 	 
                    from SYS_ARC_TRACKING_RECORDS 
                    union 
                    select SYS_ARC_TRACKING_RECORD_VALUES.WF_INSTANCE_ID,
                           SYS_ARC_TRACKING_RECORD_VALUES.DOC_ID,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.ACTIVITY_ID,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.VAR_NAME,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.VAR_VALUE,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.ACTIVITY_NAME,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.ERSTELLT,
                    	   SYS_ARC_TRACKING_RECORD_VALUES.RECORD_NUMBER,
                           '' as WFDUMMY
                    from SYS_ARC_TRACKING_RECORD_VALUES	) as t
                    
                    
                    where t.WF_INSTANCE_ID=?
                    
                    order by t.RECORD_NUMBER";

                    cmd.Parameters.AddWithValue("", instanceId.ToString());

                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {



                        while (dr.Read())
                        {

                            // Archive rows are grouped by the same key and with the same value
                            // rules as the live rows.
                            DralalioTrackingRecord record = listDataRecords.Where(c => c.InstanceId == dr["WF_INSTANCE_ID"].ToString() && c.ActivityId == dr["ACTIVITY_ID"].ToString() && c.RecordNumber.ToString() == dr["RECORD_NUMBER"].ToString()).FirstOrDefault();



                            if (record == null)
                            {
                                DralalioTrackingRecord dataRecord = new DralalioTrackingRecord();
                                dataRecord.InstanceId = dr["WF_INSTANCE_ID"].ToString();
                                dataRecord.ActivityId = dr["ACTIVITY_ID"].ToString();

                                int iRecord = 0;
                                int.TryParse(dr["RECORD_NUMBER"].ToString(), out iRecord);

                                dataRecord.RecordNumber = iRecord;




                                dataRecord.ActivityName = dr["ACTIVITY_NAME"].ToString();

                                DateTime dt = DateTime.Now;
                                DateTime.TryParse(dr["ERSTELLT"].ToString(), out dt);
                                dataRecord.Erstellt = dt;

                                //Die Values initialisieren

                                if (dr["VAR_NAME"] != DBNull.Value && dr["VAR_VALUE"] != DBNull.Value && dr["VAR_NAME"].ToString() != string.Empty && dr["VAR_VALUE"].ToString() != string.Empty)
                                {
                                    TrackingRecordValue recordValue = new TrackingRecordValue();
                                    recordValue.VAR_NAME = dr["VAR_NAME"].ToString();
                                    recordValue.VAR_VALUE = dr["VAR_VALUE"].ToString();

                                    dataRecord.Values.Add(recordValue);



                                }

                                listDataRecords.Add(dataRecord);

                            }
                            else
                            {
                                if (dr["VAR_NAME"] != DBNull.Value && dr["VAR_VALUE"] != DBNull.Value && dr["VAR_NAME"].ToString() != string.Empty && dr["VAR_VALUE"].ToString() != string.Empty)
                                {
                                    TrackingRecordValue recordValue = new TrackingRecordValue();
                                    recordValue.VAR_NAME = dr["VAR_NAME"].ToString();
                                    recordValue.VAR_VALUE = dr["VAR_VALUE"].ToString();
                                    record.Values.Add(recordValue);
                                }
                            }
                        }
                    }
                }

                


            }

            // The array is empty when neither the live nor the archive tables hold rows for the
            // instance.
            return listDataRecords.ToArray();

        }


        #endregion Method Implementations
    }
}
