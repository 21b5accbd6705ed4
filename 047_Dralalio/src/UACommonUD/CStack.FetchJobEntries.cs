/*
 * Deskews image pages, saves the stack and its children to the database, and pulls jobs, workflow
 * items and DMS requests into a stack. FetchJobEntry looks up which server handled each job. It
 * then either runs the workflow import, moves the job's folder into the current stack, or moves
 * the folder's documents into a collecting folder, all by updating SYS_MAPPEN rows. Next it
 * deletes the job on a live service, reloads the touched folders and refreshes document names and
 * index defaults. FetchDMSEntry moves request folders into a target stack and updates or deletes
 * their SYS_DMS_INFO2 rows according to the FIX column. Changes are reported as
 * StackChangedEventArgs built from nested folder, document and page event arguments; FetchJobEntry
 * brackets its work with BeginUpdate and EndUpdate, and DeskewPages queues its events while an
 * update is running.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GdPicture;
using Ionic.Zip;
using Newtonsoft.Json;

namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Wraps _collection with AsReadOnly, so callers can't add or remove items through it but
        /// still see later changes made to _collection. Its entries are folders or, for single
        /// images, documents held directly by the stack.
        /// </summary>
        public IList<object> ItemCollection
        {
            get
            {
                IList<object> ar = _collection.AsReadOnly();
                return ar;
            }
        }
        /// <summary>
        /// Name des Stapels.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
        public string Kuerzel
        {
            get
            {
                return _kuerzel;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
        }
        /// <summary>
        /// Unlike Name, Kuerzel and Description, the creator and the modify date can be set from
        /// outside; the setters only change the field and write nothing to the database.
        /// </summary>
        public string Ersteller
        {
            get
            {
                return _strErsteller;
            }
            set
            {
                _strErsteller = value;
            }
        }
        public DateTime Erstellt
        {
            get
            {
                return _Erstellt;
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                return _dtModifyDate;
            }
            set
            {
                _dtModifyDate = value;
            }
        }
        /// <summary>
        /// FetchDMSEntry compares this module with DRALALIO to decide whether fetched folders are
        /// renamed to the request subject.
        /// </summary>
        public common_cs.UniarchModul Modul
        {
            get
            {
                return _modul;
            }
        }
        /// <summary>
        /// Deskew pages of all active documents of a stack.
        /// </summary>
        /// <param name="strArrPageIDS">Array of direct page IDS</param>
        public void DeskewPages(string[] strArrPageIDS)
        {
            // One imaging instance serves all pages; each page's image handle is released after
            // the deskewed image has been saved.
            GdPictureImaging m_GdPictureImaging = new GdPictureImaging();
            m_GdPictureImaging.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");
            // Collects changed page IDs keyed first by folder GUID and then by document GUID, so
            // the change events built after the loop mirror the folder/document/page tree.
            Dictionary<string, Dictionary<string, List<string>>> dicImgChanged = new Dictionary<string, Dictionary<string, List<string>>>();
            // The progress bar counts the requested page IDs, not the stack items; it is started
            // only when the stack has items.
            if (_collection.Count > 0)
                _SystemContext.Resources.ProgressInfo.Start(0, strArrPageIDS.Length, "Bilder aufrichten und speichern", true);

            // The same connection is passed to UpdateFileItemBinary for every saved page.
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            // Without a stack manager no page can be resolved, so the method returns before any
            // page is touched or any event is raised.
            if (StackManager == null) return;
            foreach (string id in strArrPageIDS)
            {
                CPage page = StackManager.GetPageFromID(id);

                // Pages whose file has no SYS_ID are passed over without a progress step.
                if (!string.IsNullOrEmpty(page.DocFile.Data.SYS_ID))
                {
                    // Non-image files still advance the progress bar, so the step count keeps
                    // matching the number of IDs.
                    if (!common_cs.CHelpers.IsPicture(page.DocFile.Data.EXTENSION))
                    {
                        _SystemContext.Resources.ProgressInfo.Step(-1, page.DocFile.Data.DATEINAME, true);

                        // Nur Bilder werden gedeskewed
                        continue;
                    }
                    else
                    {
                        // The temporary name keeps the page's own extension; a page with extension
                        // tif gets a temp file ending in .tif, even on the internal path where the
                        // content is written as TIFF.
                        string strTempDeskewed = Path.ChangeExtension(Path.GetTempFileName(), "." + page.DocFile.Data.EXTENSION);
                        // The external deskew program is used only when the setting asks for it
                        // and its executable exists; otherwise the page is deskewed in process
                        // with GdPicture.
                        if (_SystemContext.Data.UseDeskewExtern && File.Exists(_SystemContext.Data.DirectoryContext.Exe.UAFILEDESKEW))
                        {
                            string strOrig = page.DocFile.DirectAccess().FullName;

                            // The external program writes into the temp directory under the temp
                            // file's name; Path.GetDirectoryName on GetTempPath drops the trailing
                            // separator. Its return code isn't read, and the output is judged
                            // solely by whether the file exists further down.
                            int iRes = common_cs.CHelpers.StartDeskewProcess(strOrig, Path.GetDirectoryName(Path.GetTempPath()), _SystemContext.Data.DirectoryContext.Exe.UAFILEDESKEW, Path.GetFileName(strTempDeskewed), 1);
                        }
                        else
                        {
                            // The page's master file is loaded as bytes, deskewed in memory and
                            // stored as a CCITT Group 4 compressed TIFF.
                            UA_BYTEFILE docmasterfile = page.DocFile.GetFile();
                            int hImage = m_GdPictureImaging.CreateGdPictureImageFromByteArray(docmasterfile.FileBytes);
                            m_GdPictureImaging.AutoDeskew(hImage);
                            m_GdPictureImaging.SaveAsTIFF(hImage, strTempDeskewed, TiffCompression.TiffCompressionCCITT4);

                            // Cleanup the image
                            m_GdPictureImaging.ReleaseGdPictureImage(hImage);
                        }

                        // When no deskewed output exists, the stored page is left as it was, but
                        // the page is still stepped and recorded as changed below.
                        if (File.Exists(strTempDeskewed))
                        {
                            FileInfo filePageItem = new FileInfo(strTempDeskewed);

                            // Replaces the page's DOC file with the deskewed image, recorded under
                            // the current user's short name; the temp file is removed afterwards.
                            page.UpdateFileItemBinary(filePageItem, UAManagement.DOK_ART.DOC, _UserContext.Data.StrKuerzel, conn);
                            if (File.Exists(strTempDeskewed)) File.Delete(strTempDeskewed);
                        }

                        // Each processed image page advances the progress bar by one step labelled
                        // with its file name.
                        _SystemContext.Resources.ProgressInfo.Step(-1, page.DocFile.Data.DATEINAME, true);
                        // Neue Transferdatei auf dem A-Laufwerk speichern
                        CCapUDDocument document = StackManager.GetDocumentFromID(page.Data.HEFT_ID);

                        // A page whose document can't be found is deskewed but produces no change
                        // event.
                        if (document != null)
                        {
                            Dictionary<string, List<string>> dicFolderImgChanged = new Dictionary<string, List<string>>();
                            // Example: pages p1 and p2 of document D in folder F give {F: {D: [p1,
                            // p2]}}; a page ID repeated in strArrPageIDS is recorded once.
                            if (dicImgChanged.ContainsKey(document.Parent.Guid))
                            {
                                if (dicImgChanged.TryGetValue(document.Parent.Guid, out dicFolderImgChanged))
                                {
                                    List<string> lstChanged = new List<string>();
                                    if (dicFolderImgChanged.ContainsKey(document.Guid))
                                    {
                                        if (dicFolderImgChanged.TryGetValue(document.Guid, out lstChanged))
                                        {
                                            if (!lstChanged.Contains(id))
                                            {
                                                lstChanged.Add(id);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        lstChanged.Add(id);
                                        dicFolderImgChanged.Add(document.Guid, lstChanged);
                                    }
                                }
                            }
                            else
                            {
                                // First change in this folder: a new inner dictionary is created
                                // holding the document's one-page list.
                                List<string> lstChanged = new List<string>();
                                lstChanged.Add(id);
                                dicFolderImgChanged.Add(document.Guid, lstChanged);
                                dicImgChanged.Add(document.Parent.Guid, dicFolderImgChanged);
                            }
                        }
                    }
                }
            }
            // Stop runs even when Start was skipped because the stack was empty.
            _SystemContext.Resources.ProgressInfo.Stop();
            // One FolderChangedEventArgs per folder, holding one DocChangedEventArgs per document,
            // each listing its pages as IMAGE_CHANGED content changes.
            List<FolderChangedEventArgs> arrFolderChangedEventArgs = new List<FolderChangedEventArgs>();
            foreach (KeyValuePair<string, Dictionary<string, List<string>>> folder in dicImgChanged)
            {
                List<Dralalio.Common.DocChangedEventArgs> lstImgChanged = new List<Dralalio.Common.DocChangedEventArgs>();
                foreach (KeyValuePair<string, List<string>> doc in folder.Value)
                {
                    List<PageChangedEventArgs> lstPageChngEventArgs = new List<PageChangedEventArgs>();
                    foreach (string page in doc.Value)
                    {
                        lstPageChngEventArgs.Add(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, Dralalio.Common.PAGE_ACTION.IMAGE_CHANGED, doc.Key, page));
                    }
                    lstImgChanged.Add(new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, doc.Key, lstPageChngEventArgs.ToArray()));
                }
                arrFolderChangedEventArgs.Add(new FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, folder.Key, lstImgChanged.ToArray()));
            }
            // Inside a BeginUpdate/EndUpdate bracket the folder events are queued instead of
            // raised; otherwise one stack event goes out unless SuspressMessage is set.
            if (_bIsUpdating)
            {
                AddFolderChangedEventArgsWithLock(arrFolderChangedEventArgs.ToArray());
            }
            else
            {
                if (!SuspressMessage)
                {
                    StackChangedEventArgs evt = new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, arrFolderChangedEventArgs.ToArray());
                    OnStackModified(evt);
                }
            }
        }

        /// <summary>
        /// Deskew pages of all active documents of a stack.
        /// </summary>
        public void Deskew()
        {
            // Gathers the SYS_IDs of all pages in stack order and hands them to DeskewPages, which
            // skips non-image pages itself.
            List<string> lstObjectIds = new List<string>();
            foreach (IStackItem item in _collection)
            {
                // Sonderfall Einzelimages: a document held directly by the stack is taken as is.
                IEnumerable<object> documents = item.IsFolder ? (IEnumerable<object>)item.ItemCollection : new object[] { item };
                foreach (CCapUDDocument document in documents)
                {
                    foreach (CPage page in document.ItemCollection)
                    {
                        lstObjectIds.Add(page.Data.SYS_ID);
                    }
                }
            }
            DeskewPages(lstObjectIds.ToArray());
        }
        #region Stack Operationen
        public int SaveToDB(object item)
        {
            // Returns the number of direct children whose own SaveToDB returned a nonzero value;
            // the stack row itself isn't counted.
            int iResult = 0;
            // The argument is expected to be a CStack; SaveToDB() passes this instance.
            CStack stack = item as CStack;

            // Verbindung zur Datenbank herstellen
            OdbcConnection connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            // Writes the stack row from the stack's own values and those of its MandantContext;
            // the connection is closed right after.
            UAManagement.Capture.Stapel.Create(stack.Guid, stack.Kuerzel, stack.Name, stack.Description, (int)stack.Modul, stack.Lo_id, stack.MandantContext.Data.MandantNr, stack.StackType, stack.StrBuPeriode, stack.MandantContext.Data.Kanzlei, stack.MandantContext.Data.GlbBetriebNr, stack.ARO, stack.MaskId, stack.PK_NR, connection);
            connection.Close();

            // Every item must implement IStackItem; each child is saved through its own SaveToDB.
            foreach (object obj in stack.ItemCollection)
            {
                IStackItem ouItem = obj as IStackItem;
                int p = ouItem.SaveToDB(ouItem);
                if (p != 0) iResult++;
            }
            return iResult;
        }
        /// <summary>
        /// Diese Methode überträgt anhand einer GUID einen Job oder einen Workflow in den aktiven Stapel.
        /// Dazu muss der aktive Stapel bereits gesetzt sein und auch die Daten dazu sind bereits eingetragen.
        /// Außerdem wird der Job aus der Job-, oder Workflowdatenbank entfernt und die Job-, oder Workflownummer
        /// zur Verakung in die Datenbank eingetragen. Nach einer erfolgreichen Operation muß sich der aktive Stapel
        /// neues laden um die neue Stapelstruktur zu bekommen.
        /// </summary>
        /// <returns>0 bei Erfolg, ein negativer Wert bei einem Fehler</returns>
        public int JobOrWfToStack(Dictionary<string, string> dicJobsFolder, common_cs.UniarchModul modul)
        {
            // Forwards to FetchJobEntry without a collecting folder.
            return FetchJobEntry(dicJobsFolder, modul);
        }
        /// <summary>
        /// Keys of dicJobsFolder are job IDs and values are the folder IDs holding each job's
        /// documents. Returns 0 on completion, also after an exception, which is shown in a message
        /// box. Returns -1 when neither service answers, -2 when deleting a job fails, and -3 when
        /// the workflow import fails or the folder row can't be moved.
        /// </summary>
        public int FetchJobEntry(Dictionary<string, string> dicJobsFolder, common_cs.UniarchModul modul, string sCollectingFolder = "")
        {
            bool bProgress = false;

            // Progress reporting is switched on unconditionally; the flag only guards the progress
            // calls below.
            bProgress = true;
            // Für Exceptions
            string strRestoreFolderID = string.Empty;
            string strRestoreDocID = string.Empty;

            common_cs.WFJobManagment.DBJobStore jobstore = new common_cs.WFJobManagment.DBJobStore(_SystemContext);
            List<string> lstErrorMessages = new List<string>();
            List<FolderChangedEventArgs> arrFolderChangedEventArgs = new List<FolderChangedEventArgs>();

            // Opened at once and used for all queries of the method; a failure to open is rethrown
            // to the caller.
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();

            }
            catch (Exception e)
            {
                throw e;
            }

            // arrDocChanged and arrPageChanged are reused buffers, cleared before each use;
            // ToArray copies their current contents into each event.
            List<Dralalio.Common.DocChangedEventArgs> arrDocChanged = new List<Dralalio.Common.DocChangedEventArgs>();
            List<PageChangedEventArgs> arrPageChanged = new List<PageChangedEventArgs>();
            // Folders touched by any job, each held once; after the loop they are reloaded, their
            // indexes completed, and their change events built.
            List<CFolder> arrEditedFolders = new List<CFolder>();

            try
            {
                // WCF der lokalen Pipeline ermitteln:
                UAManagement.Server.ServerInfo s_info_lpl = UAWCF.GetServerInfo(_SystemContext.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFJobServer, _SystemContext.Data.DBContext.DbType);
                // Two services can delete jobs, the job server (lpwcf) and the approve server
                // (approver); both are probed, and the delete step prefers the job server when
                // both answer.
                UAWCF lpwcf = new UAWCF(s_info_lpl);

                UAManagement.Server.ServerInfo s_info_wfc = UAWCF.GetServerInfo(_SystemContext.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, _SystemContext.Data.DBContext.DbType);
                bool bWfcAlive = false;
                bool bLplAlive = false;
                Dralalio.ApproveService.IApproveService approver = Dralalio.WorkflowManager.GetApproveService(s_info_wfc);
                // An exception while probing the approve server counts as not alive instead of
                // aborting the fetch.
                try
                {
                    if (approver != null)
                    bWfcAlive = approver.IsAlive();
                }
                catch (Exception)
                {
                    bWfcAlive = false;
                }

                bLplAlive = lpwcf.IsAlive;

                // With neither service reachable no job could be deleted, so nothing is fetched.
                // Returning here still runs the finally block, which stops the progress display
                // and calls EndUpdate.
                if (!bLplAlive && !bWfcAlive) return -1;
                // The target is the StackManager's current stack, which need not be this instance:
                // the workflow branch searches this instance's _collection, while the job-server
                // branch reloads folders in stack.
                CStack stack = StackManager.GetCurrentStack();
                if (stack == null) throw new Exception("Stapel konnte nicht ausgewählt werden.");
                string sStackGuid = stack.Guid;
                int iPos = 1;
                // From here until EndUpdate in the finally block, change notifications are
                // collected instead of raised one by one.
                this.BeginUpdate();// Wichtig für das vermeiden von doppelten Meldungen!
                // The server type is not reset per job: when SYS_DMS_JOBS has no row for a job, it
                // keeps the previous job's value, or WCFApproveServer for the first job.
                UAManagement.Server.WCFServerType iTypAcessed = UAManagement.Server.WCFServerType.WCFApproveServer;
                if (bProgress)
                {
                    if (_SystemContext.Resources != null && _SystemContext.Resources.ProgressInfo != null)
                    {
                        _SystemContext.Resources.ProgressInfo.BarCount = 1;
                        _SystemContext.Resources.ProgressInfo.CallingObject = this;
                        // The progress bar has one step per job.
                        _SystemContext.Resources.ProgressInfo.Start(0, dicJobsFolder.Count, "Verarbeite Jobs", false);
                    }
                }
                foreach (KeyValuePair<string, string> jobFolder in dicJobsFolder)
                {
                    // Recomputed per job so each moved folder lands after every folder now in the
                    // stack. Folders at Pos 1, 2 and 5 give max(2,1)=2, max(3,2)=3, max(6,3)=6, so
                    // iPos is 6. iPos never decreases between jobs, and every stack item is cast
                    // to CFolder here.
                    foreach (CFolder folder in stack.ItemCollection) iPos = Math.Max(folder.Pos + 1, iPos);
                    // In den SYS Tabellen nachsehen was dieses Paket für Infos hat
                    OdbcCommand cmd = new OdbcCommand("", conn);
                    // Looks up which server handled the job; the reader is closed before the next
                    // command runs on the same connection.
                    cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
                    cmd.Parameters.AddWithValue("", jobFolder.Key);
                    OdbcDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        // Nachsehen welcher Server dieses Paket verarbeitet hat!
                        iTypAcessed = (UAManagement.Server.WCFServerType)reader["SERVERTYP"];
                    }

                    if (!reader.IsClosed) reader.Close();

                    // The Heft IDs of the job's folder are passed to the before and after events
                    // and, in the workflow branch, supply the document to restore.
                    string[] arrHeftGuids = UAManagement.Capture.Folder.GetHeftIDs(jobFolder.Value, conn);
                    BeforeInsertDmsProcessEventArgs eArg = new BeforeInsertDmsProcessEventArgs(jobFolder.Key, (UAManagement.Server.WCFServerType)iTypAcessed, Guid, jobFolder.Value, arrHeftGuids);
                    // A handler that sets Cancel skips the job entirely: it is neither imported
                    // nor deleted, and the progress bar isn't stepped.
                    if (BeforeInsertDMSProcess != null)
                    {
                        BeforeInsertDMSProcess(this, eArg);
                        if (eArg.Cancel) continue;    // Nicht verarbeiten weiter mit dem nächsten!
                    }
                    // WCF = API Wfc
                    // LPL = API kanzlei Service
                    if (iTypAcessed == UAManagement.Server.WCFServerType.WCFApproveServer)
                    {
                        // SuspressMessage is set while WFToStackExt runs and cleared afterwards;
                        // DeskewPages checks the same flag before raising its stack event.
                        this.SuspressMessage = true;
                        var result = WFToStackExt(jobFolder.Key);
                        this.SuspressMessage = false;
                        // On a workflow error the stack is reloaded from the database and the
                        // method returns -3; earlier jobs of this call stay imported and deleted.
                        if (result.Error != null)
                        {
                            // Hole den gesamten Stapel nochmal aus der Datenbank
                            Reload();
                            return -3;
                        }
                        // Only the first job sets the restore target: the folder ID returned by
                        // WFToStackExt and the last Heft ID of that job's folder.
                        if (string.IsNullOrEmpty(strRestoreFolderID))
                        {
                            strRestoreFolderID = result.Result;
                            strRestoreDocID = arrHeftGuids.LastOrDefault();
                        }
                        // The imported folder is looked up by the job's folder ID in this
                        // instance's collection; if it isn't there, it isn't reloaded after the
                        // loop.
                        foreach (CFolder folder in _collection)
                        {
                            if (folder.Guid.Equals(jobFolder.Value))
                            {
                                int index = arrEditedFolders.FindIndex(f => f == folder);
                                if (index == -1)
                                    arrEditedFolders.Add(folder);
                                break;
                            }
                        }


                    }
                    else
                    {
                        // With a collecting folder, the job's documents are moved into that folder
                        // instead of moving the job's folder into the stack.
                        if(!string.IsNullOrWhiteSpace(sCollectingFolder))
                        {
                            // Clearing here discards document events from earlier jobs; the
                            // after-loop pass clears the list again before use.
                            arrDocChanged.Clear();
                            strRestoreFolderID = sCollectingFolder;
                            // If the collecting folder isn't in the database yet, it is created
                            // under this stack with a name made of "Sammelmappe" and the current
                            // time, saved, added to the stack and read again.
                            UAManagement.Capture.FolderInfo folder = UAManagement.Capture.Folder.GetById(sCollectingFolder, conn);

                            if (folder == null)
                            {
                                CFolder virtFolder = new CFolder(sCollectingFolder, "Sammelmappe " + System.DateTime.Now.ToString(), Guid, 1, this, modul);

                                virtFolder.Ersteller = _UserContext.Data.StrKuerzel;
                                virtFolder.FolderType = UAManagement.FolderTypes.NORMAL;
                                virtFolder.SaveToDB();
                                AddFolder(virtFolder, -1);
                                folder = UAManagement.Capture.Folder.GetById(sCollectingFolder, conn);
                                int index = arrEditedFolders.FindIndex(f => f == virtFolder);
                                if (index == -1)
                                    arrEditedFolders.Add(virtFolder);
                            }

                            // Heft IDs already in the collecting folder, read before anything is
                            // moved: the first becomes the document to restore, and the count sets
                            // where new documents go.
                            string[] arrHeftCollectFolder = UAManagement.Capture.Folder.GetHeftIDs(sCollectingFolder, conn);
                            if (arrHeftCollectFolder != null && arrHeftCollectFolder.Length > 0)
                                strRestoreDocID = arrHeftCollectFolder[0];

                            string[] arrHeftGuidsOut = UAManagement.Capture.Folder.GetHeftIDs(jobFolder.Value, conn);
                            // Moved documents are appended after the existing ones; 3 documents
                            // already present give positions 4, 5, 6 to the moved ones.
                            int iPosCol = arrHeftCollectFolder != null ? arrHeftCollectFolder.Length + 1 : 1;
                            // When the job's folder has no Heft data, an error naming the job's
                            // subject is collected if job info exists, and the job is skipped, so
                            // it isn't deleted and the progress bar isn't stepped.
                            if (arrHeftGuidsOut == null)
                            {
                                // Hefte zum Paket konnten nicht gefunden werden. Meldung erzeugen!!
                                UAManagement.Jobs.JSJobInfo info = jobstore.GetJobInfoByFolderId(jobFolder.Value);
                                if (info != null)
                                    lstErrorMessages.Add("Job: " + info.Betreff + " sind keine Heftungsdaten vorhanden!");
                                continue;
                            }

                            // The job's own folder is scheduled for deletion once at least one of
                            // its documents has been moved successfully.
                            List<string> lstJobSysFoldersToDelete = new List<string>();
                            foreach (string sHeftID in arrHeftGuidsOut)
                            {
                                arrPageChanged.Clear();
                                // A document that can't be read is skipped and uses no position;
                                // one that is read but fails to save still uses one.
                                UAManagement.Capture.CDocumentData heftDocData = UAManagement.Capture.Document.GetById(sHeftID, conn);
                                if (heftDocData.Error == null)
                                {
                                    heftDocData.MAPPEN_ID = sCollectingFolder;
                                    heftDocData.POS = iPosCol;
                                    heftDocData = UAManagement.Capture.Document.Modify(heftDocData, conn);
                                    if (heftDocData.Error == null)
                                    {
                                        if (!lstJobSysFoldersToDelete.Exists(c => c == jobFolder.Value))
                                        lstJobSysFoldersToDelete.Add(jobFolder.Value);
                                    }

                                    iPosCol++;
                                }
                                UAManagement.Capture.PageInfo[] pages = UAManagement.Capture.Page.GetAllByHeftID(sHeftID, conn);
                            }
                            // Deletes the emptied job folder rows from SYS_MAPPEN; the list holds
                            // at most the one folder of this job.
                            foreach(string sId in lstJobSysFoldersToDelete)
                            {
                                // Mappen löchen
                                cmd = new OdbcCommand("", conn);
                                cmd.CommandText = "delete from SYS_MAPPEN where ID=?";
                                cmd.Parameters.AddWithValue("", sId);
                                cmd.ExecuteNonQuery();
                            }

                        }
                        else
                        {
                            // Paket aktualisieren
                            String sql = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?, POS =? WHERE ID= ?";
                            // Moves the job's folder into the current stack at iPos; zero affected
                            // rows means the folder row wasn't found, and the method returns -3.
                            cmd = new OdbcCommand(sql, conn);
                            cmd.Parameters.AddWithValue("", sStackGuid);
                            cmd.Parameters.AddWithValue("", iPos);
                            cmd.Parameters.AddWithValue("", jobFolder.Value);
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                return -3;
                            }
                            // Marks the job as processed, with a message naming the current user
                            // and the time of fetching.
                            UAManagement.Jobs.JobArchiv.SetSysJobStatusAndMessage(jobFolder.Key, (int)UAManagement.Jobs.TaskStatusts.Now_Processed, string.Format("Abgeholt von {0} am {1}", _UserContext.Data.UsrInfo.CombinedUserString, DateTime.Now.ToString()), conn);
                            // Geöffneten Stapel neu laden
                            CFolder folderToReload = stack.ReloadFolderFromDB(jobFolder.Value);
                            // The reloaded folder is remembered once, so it is reloaded again and
                            // reported after the loop.
                            int index = arrEditedFolders.FindIndex(f => f == folderToReload);
                            if (index == -1)
                                arrEditedFolders.Add(folderToReload);

                            // Listeners are told after the folder move and status update, before
                            // the job is deleted from the service.
                            if (AfterInsertDMSProcess != null)
                            {
                                // Only raised on this path, and always with server type WCFJobServer.
                                AfterInsertDMSProcess(this, new AfterInsertDmsProcessEventArgs(jobFolder.Key, UAManagement.Server.WCFServerType.WCFJobServer, Guid, jobFolder.Value, arrHeftGuids));
                            }

                            if (stack == null) throw new Exception("Stapel konnte nicht ausgewählt werden.");

                            // The first job moved this way becomes the folder to restore, unless
                            // an earlier job already set one.
                            if (string.IsNullOrEmpty(strRestoreFolderID)) strRestoreFolderID = jobFolder.Value;

                            using (OdbcConnection conn2 = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                            {
                                conn2.Open();
                                // Renames each document to its A_NAME index field, or to HEFTNAME
                                // when A_NAME is missing; names that already match are left alone.
                                // The same renaming runs again for all edited folders after the
                                // loop.
                                foreach (CCapUDDocument doc in folderToReload.ItemCollection)
                                {
                                    Dralalio.Common.UDDocIndex index2 = new Dralalio.Common.UDDocIndex(_SystemContext);
                                    index2.DocUID = doc.Guid;
                                    index2.LoadFromDB(_SystemContext, index2.DocUID, conn);
                                    if (index2.IndexFields.ContainsKey("A_NAME"))
                                    {
                                        if (doc.Name != index2.IndexFields["A_NAME"]) doc.Rename(index2.IndexFields["A_NAME"]);
                                    }
                                    else if (index2.IndexFields.ContainsKey("HEFTNAME"))
                                    {
                                        if (doc.Name != index2.IndexFields["HEFTNAME"]) doc.Rename(index2.IndexFields["HEFTNAME"]);
                                    }
                                }
                            }                            
                        }
                    }
                    // Job jetzt löschen
                    try
                    {
                        // The job is deleted on the job server if it answered the probe, otherwise
                        // on the approve server; any exception ends the method with -2, leaving
                        // later jobs unprocessed.
                        if (bLplAlive) lpwcf.JobDelete(jobFolder.Key);
                        else if (bWfcAlive) approver.JobDelete(jobFolder.Key);
                    }
                    catch (Exception)
                    {
                        return -2;
                    }

                    if (bProgress)
                    {
                        if (_SystemContext.Resources != null && _SystemContext.Resources.ProgressInfo != null)
                        {
                            _SystemContext.Resources.ProgressInfo.Step(-1, "Job : " + jobFolder.Key, false);
                        }
                    }
                }
                // Only the service used for deleting is disconnected.
                if (bLplAlive) lpwcf.Disconnect();
                else if (bWfcAlive)
                    Dralalio.WorkflowManager.Disconnect(approver);

                // Each touched folder is reloaded from the database, its documents renamed from
                // index fields and their index completed with default values, and one CREATED
                // event per page is collected into the folder's change event.
                foreach (CFolder folder in arrEditedFolders)
                {
                    folder.Reload();
                    using (OdbcConnection conn2 = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn2.Open();
                        arrDocChanged.Clear();
                        foreach (CCapUDDocument doc in folder.ItemCollection)
                        {
                            arrPageChanged.Clear();
                            // Index Information aktualisieren
                            Dralalio.Common.UDDocIndex index = new Dralalio.Common.UDDocIndex(_SystemContext);
                            index.DocUID = doc.Guid;
                            index.LoadFromDB(_SystemContext, index.DocUID, conn);
                            if (index.IndexFields.ContainsKey("A_NAME"))
                            {
                                if (doc.Name != index.IndexFields["A_NAME"]) doc.Rename(index.IndexFields["A_NAME"]);
                            }
                            else if (index.IndexFields.ContainsKey("HEFTNAME"))
                            {
                                if (doc.Name != index.IndexFields["HEFTNAME"]) doc.Rename(index.IndexFields["HEFTNAME"]);
                            }
                            // Saved through conn2, the second connection opened for this folder.
                            doc.CompleteIndexWithDefaultValuesAndSaveToDB(conn2);
                            foreach (CPage page in doc.ItemCollection)
                            {
                                arrPageChanged.Add(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, Dralalio.Common.PAGE_ACTION.NONE, doc.Guid, page.Data.SYS_ID));
                            }
                            arrDocChanged.Add(new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, doc.Guid, arrPageChanged.ToArray()));
                        }
                        arrFolderChangedEventArgs.Add(new FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, folder.Guid, arrDocChanged.ToArray()));
                    }
                    // Fehlende Pflichtfelder sofort zur Korrektur anbieten
                    folder.PruefePflichtfelder();
                }
                lpwcf.Dispose();
            }
            catch (Exception e)
            {
                // An exception anywhere in the fetch is shown to the user instead of propagating.
                // Edited folders are reloaded so their in-memory state follows the database, and
                // the method goes on to the notification and returns 0.
                _SystemContext.Resources.MessageBox.Show("Es ist ein Fehler beim Job abholen aufgetreten:  " + e.ToString(), "Job Abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (CFolder folder in arrEditedFolders)
                {
                    folder.Reload();
                }

            }
            finally
            {
                // Runs on every exit from the try block, including the early returns with -1, -2
                // and -3.
                if (bProgress)
                {
                    if (_SystemContext.Resources != null && _SystemContext.Resources.ProgressInfo != null)
                    {
                        _SystemContext.Resources.ProgressInfo.Stop();
                    }
                }
                EndUpdate();
            }
            // The steps from here on run only after the try block completed or its catch ran; the
            // early returns skip the connection close, the stack event, restoring the active
            // folder and document, and the error list.
            if (conn.State == System.Data.ConnectionState.Open) conn.Close();

            // Raised after EndUpdate and not gated by SuspressMessage.
            OnStackModified(new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, Guid, arrFolderChangedEventArgs.ToArray()));
            // The active folder is set even when strRestoreFolderID is still empty, while the
            // active document changes only for a non-blank ID.
            StackManager.ActiveFolderUid = strRestoreFolderID;
            if (!string.IsNullOrWhiteSpace(strRestoreDocID)) StackManager.ActiveDocumentUid = strRestoreDocID;

            // Messages gathered for jobs without Heft data are shown together in one box; they
            // don't change the return value.
            if (lstErrorMessages.Count > 0)
            {
                MessageBox.Show("Bei folgenden Jobs ist ein Fehler aufgetreten: \n\n" + string.Join("\n", lstErrorMessages),
                                "Fehler beim Job abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;

        }
        public int JobOrWfToStack(string sJobUID, string sFolderGuid, common_cs.UniarchModul modul)
        {
            // Forwards the single job to FetchJobEntry(string, string, modul).
            return FetchJobEntry(sJobUID, sFolderGuid, modul);
        }

        /// <summary>
        /// Akzeptiert eine einzelne Anfrage und verschiebt oder kopiert den Ordner in den aktiven Stapel.
        /// </summary>
        /// <param name="sJobUID">Die JOB id der Anfrage</param>
        /// <param name="sFolderGuid">Die Ordner id des angenommenen Ordners</param>
        /// <param name="modul">Der Modul Typ</param>
        public int FetchJobEntry(string sJobUID, string sFolderGuid, common_cs.UniarchModul modul)
        {
            // Wraps the single job in a one-entry dictionary, job ID to folder ID, so the batch
            // overload does the work without a collecting folder.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(sJobUID, sFolderGuid);
            return FetchJobEntry(dic, modul);
        }

        /// <summary>
        /// Diese Methode überträgt anhand einer GUID einen DMS - Vorgang in den aktiven Stapel.
        /// Dazu muss der aktive Stapel bereits gesetzt sein und auch die Daten dazu sind bereits eingetragen.
        /// Außerdem wird der Vorgang aus der Datenbank entfernt und die Vorgangsnummer
        /// zur Verakung in die Datenbank eingetragen. Nach einer erfolgreichen Operation muß sich der aktive Stapel
        /// neues laden um die neue Stapelstruktur zu bekommen.
        /// </summary>
        /// <returns>
        /// 0 = Erfolg 
        /// -1 = Fehler beim im Datenbankor
        /// -2 = Zielstapel konnte nicht gefunden werden
        /// </returns>
        public int FetchDMSEntry(UAManagement.Vorgang.VorgangInfo[] infos, string strKuerzel, string strTargetStackUid)
        {
            // Opened at once, with failures rethrown; it serves both the table adapter and the
            // folder moves.
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                throw e;
            }

            try
            {
                // The whole SYS_DMS_INFO2 table is loaded into memory, and each request's rows are
                // selected from that copy.
                Dralalio.DB.DsDMS ds = new Dralalio.DB.DsDMS();
                Dralalio.DB.DsDMSTableAdapters.SYS_DMS_INFO2TableAdapter Adapter = new Dralalio.DB.DsDMSTableAdapters.SYS_DMS_INFO2TableAdapter();
                Adapter.Connection = conn;
                Adapter.Fill(ds.SYS_DMS_INFO2);

                // The target stack is looked up by its ID and need not be this instance; -2 when
                // it isn't found.
                CStack stack = StackManager.GetStackFromID(strTargetStackUid);
                if (stack == null)
                {
                    return -2;
                }

                // Ends up holding the last processed request's folder, which becomes the active
                // folder.
                string sRestoreFolderId = string.Empty;
                List<FolderChangedEventArgs> arrFolderChangedEventArgs = new List<FolderChangedEventArgs>();

                foreach (UAManagement.Vorgang.VorgangInfo info in infos)
                {
                    // Each folder is placed after the stack's current items, so a stack with 4
                    // items gives position 5; the count is read anew for each request.
                    int iPos = stack.ItemCollection.Count + 1;
                    sRestoreFolderId = info.FolderID;

                    // Paket aktualisieren
                    String sql = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?, POS = ? WHERE ID= ?";
                    OdbcCommand cmd = new OdbcCommand(sql, conn);

                    cmd.Parameters.AddWithValue("", strTargetStackUid);
                    cmd.Parameters.AddWithValue("", iPos);
                    cmd.Parameters.AddWithValue("", info.FolderID);
                    // Moves the request's folder into the target stack at that position; the
                    // affected row count isn't checked.
                    cmd.ExecuteNonQuery();


                    ////////////////////////////// A/S Backup
                    Dralalio.DB.DsDMS.SYS_DMS_INFO2Row[] rows = ds.SYS_DMS_INFO2.Select(string.Format("U_ID='{0}'", info.VorgangsID)) as Dralalio.DB.DsDMS.SYS_DMS_INFO2Row[];
                    // The subject stays empty when no row matches or FIX is "3". In the DRALALIO
                    // module the folder is then renamed to that empty subject below.
                    string sSubject = string.Empty; //Für das 1. AS - Paket (Vorgang)

                    // FIX decides the row's fate. "0" yields the subject and deletes the row. "1"
                    // yields the subject and either marks the row as 2, or deletes it for a
                    // fetch-back request. "3" deletes the row. Any other value leaves the row
                    // untouched. Each change is written back at once with Adapter.Update.
                    if (rows.Length > 0)
                    {
                        if (rows[0].FIX.Equals("0"))
                        {
                            sSubject = rows[0].BETREFF;
                            rows[0].Delete();
                            Adapter.Update(ds.SYS_DMS_INFO2);
                        }
                        else if (rows[0].FIX.Equals("1"))
                        {
                            sSubject = rows[0].BETREFF;

                            if (!info.FetchBackAnfrage)
                            {
                                // The row records the current user as editor, and the user's short
                                // name is appended to VERLAUF; a VERLAUF of "AB," becomes "AB,CD,"
                                // for short name CD.
                                rows[0].FIX = Convert.ToString(2);
                                rows[0].BEARBEITER = UserContext.Data.GetCombinedUserString();
                                rows[0].VERLAUF += UserContext.Data.StrKuerzel + ",";
                            }
                            else rows[0].Delete();

                            Adapter.Update(ds.SYS_DMS_INFO2);
                        }
                        else if (rows[0].FIX.Equals("3"))
                        {
                            rows[0].Delete();
                            Adapter.Update(ds.SYS_DMS_INFO2);
                        }
                    }

                    // Reloads the moved folder into the target stack's structure and offers any
                    // missing required fields for correction.
                    CFolder folderToReload = stack.ReloadFolderFromDB(info.FolderID);
                    if (folderToReload != null) folderToReload.PruefePflichtfelder();

                    // A fetch-back request makes every document of the folder editable again and
                    // resets the folder type to NORMAL, keeping its stack, name and position.
                    if (info.FetchBackAnfrage)
                    {
                        foreach (CCapUDDocument doc in folderToReload.ItemCollection)
                        {
                            doc.ReadOnly = false;
                        }
                        folderToReload.Edit(folderToReload.StapelGuid, folderToReload.Name, folderToReload.Pos, UAManagement.FolderTypes.NORMAL);
                    }

                    // In the DRALALIO module the folder name follows the request subject.
                    if (this.Modul.Equals(common_cs.UniarchModul.DRALALIO))
                    {
                        if (!folderToReload.Name.Equals(sSubject))
                        {
                            folderToReload.Name = sSubject;
                            folderToReload.Edit(folderToReload.StapelGuid, sSubject, folderToReload.Pos, folderToReload.FolderType);
                        }
                    }
                    // Change events are built per folder, with CREATED page events grouped by
                    // document; each document's index is completed with defaults and saved.
                    List<Dralalio.Common.DocChangedEventArgs> lstImgChanged = new List<Dralalio.Common.DocChangedEventArgs>();
                    List<PageChangedEventArgs> lstPageChngEventArgs = new List<PageChangedEventArgs>();

                    foreach (CCapUDDocument doc in folderToReload.ItemCollection)
                    {
                        foreach (CPage page in doc.ItemCollection)
                        {
                            lstPageChngEventArgs.Add(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, Dralalio.Common.PAGE_ACTION.NONE, doc.Guid, page.Data.SYS_ID));
                        }
                        lstImgChanged.Add(new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, doc.Guid, lstPageChngEventArgs.ToArray()));
                        doc.CompleteIndexWithDefaultValuesAndSaveToDB();
                    }
                    arrFolderChangedEventArgs.Add(new FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, folderToReload.Guid, lstImgChanged.ToArray()));
                }
                // A single stack event for all requests is raised under this stack's Guid after
                // the loop.
                OnStackModified(new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, arrFolderChangedEventArgs.ToArray()));
                StackManager.ActiveFolderUid = sRestoreFolderId;
            }
            catch (Exception)
            {
                // Any exception closes the connection and yields -1; SYS_MAPPEN and SYS_DMS_INFO2
                // changes already written for earlier requests remain in the database.
                conn.Close();
                return -1;
            }
            conn.Close();
            return 0;
        }


        /// <summary>
        /// Diese Methode überträgt den aktiven Stapel in die Stapeldatenbank sofern dieser nicht
        /// bereits in der Datenbank vorhanden ist. Die ID des Stapels ist dann zurückzuschreiben.
        /// Ist die Operation erfolgreich, muss der Stapel aus dem Arbeitsbereich entfernt werden.
        /// Im Falle einer erneuten Anfrage muss direkt auf die Datenbank zugegriffen werden da der
        /// Stapel ja bereits in die Datenbank eingetragen ist. Die ID des Stapels wird danach
        /// global an alle beteiligten Stellen weitergereicht.
        /// </summary>
        public int SaveToDB()
        {
            // Saves this stack and its children; the return value is the child count described at
            // SaveToDB(object).
            return SaveToDB(this);
        }
        public int Rename(string strNewName)
        {
            // Begrenzung der Zeichenmenge
            strNewName = UAManagement.Helpers.CHelpFunctions.TruncateString(strNewName, 63);

            // The in-memory name changes before the database call and stays changed if the
            // database rename reports an error.
            _name = strNewName;
            OdbcConnection connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            UAManagement.Capture.StapelInfo stack = UAManagement.Capture.Stapel.Rename(Guid, strNewName, connection);
            connection.Close();
            // Returns 0 when the database reports no error and -1 otherwise; the RENAMED event is
            // raised in both cases.
            int retVal = -1;
            if (stack.Error == null) retVal = 0;

            OnStackModified(new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.RENAMED, Guid));
            return retVal;
        }


        #endregion   //Stack Operationen
        #region Folder Operationen
        #endregion //Folder Operationen
        #region Document Operationen
        #endregion    //Document Operationen
        #region Page Operationen
        /// <summary>
        /// Erstellt ein Dokument aus einem Retransfer Paket.
        /// </summary>
        public CCapUDDocument GetAsCDocument(Dralalio.Common.UADocument doc)
        {
            // A new document named "Retransfer" is saved before its pages are added, and saved
            // again once all pages are in.
            CCapUDDocument uDoc = new CCapUDDocument(null, "Retransfer", this, _modul);
            uDoc.SaveToDB();
            foreach(common_cs.PAGE_UNION unionToAdd in doc.DocPages)
            {
            common_cs.PAGE_UNION union = unionToAdd;
                // Each page gets the position after the document's current page count, so the
                // first page of an empty document gets 1.
                CPage page = CPage.AddNew(_SystemContext.Data.GetBaseSystemContext(), uDoc.Guid, uDoc.ItemCollection.Count + 1);
                
                FileInfo pageFile = new FileInfo(union.fDocFile.strPath);
                // The master file is always added; a false result leaves the page without it, but
                // the loop goes on.
                if (!page.AddFileItem(pageFile, UAManagement.DOK_ART.DOC, _UserContext.Data.StrKuerzel))
                {
                    // Datei zum erfassen einer Masterdatei konnte nicht angelegt werden!!
                }

                // Full text, thumbnail and annotation files are optional and added only when the
                // union carries a non-empty path.
                if (!string.IsNullOrEmpty(union.fFullTextFile.strPath))
                {
                    pageFile = new FileInfo(union.fFullTextFile.strPath);
                    if (!page.AddFileItem(pageFile, UAManagement.DOK_ART.FULLTEXT, _UserContext.Data.StrKuerzel))
                    {
                        // Datei zum erfassen einer Fulltext Datei konnte nicht angelegt werden!!
                    }
                }

                if (!string.IsNullOrEmpty(union.fThumbFile.strPath))
                {
                    pageFile = new FileInfo(union.fThumbFile.strPath);
                    if (!page.AddFileItem(pageFile, UAManagement.DOK_ART.THUMBNAIL, _UserContext.Data.StrKuerzel))
                    {
                        // Datei zum erfassen einer Thumbnail Datei konnte nicht angelegt werden!!
                    }
                }

                if (!string.IsNullOrEmpty(union.fAnnoFile.strPath))
                {
                    pageFile = new FileInfo(union.fAnnoFile.strPath);
                    if (!page.AddFileItem(pageFile, UAManagement.DOK_ART.ANNOTATIONEN, _UserContext.Data.StrKuerzel))
                    {
                        // Datei zum erfassen einer Annotationsdatei konnte nicht angelegt werden!!
                    }
                }

                uDoc.Add(page, false);
            }
            uDoc.SaveToDB();
            return uDoc;
        }
        #endregion      //Page Operationen

        #region Stapel Suche

        /// <summary>
        /// mMthoe liefert ein Document anhand der ID oder Null wenn das Dokument
        /// nicht gefunden werden konnte.
        /// </summary>
        public CCapUDDocument GetDocumentFromID(string ID)
        {
            // Blank IDs return null at once; otherwise the structure is loaded first if it isn't
            // loaded yet.
            if (string.IsNullOrWhiteSpace(ID)) return null;
            if (!IsStructLoaded) Reload();
            // Searches one level deep: documents held directly by the stack are compared
            // themselves, documents inside folders by their Guid. The first match wins, and the as
            // cast gives null if the match isn't a CCapUDDocument.
            foreach (IStackItem items in ItemCollection)
            {
                // Sonderfall Einzelimages
                if (!items.IsFolder)
                {
                    if (string.Equals(items.Guid, ID))
                        return items as CCapUDDocument;
                    continue;
                }
                foreach (IStackItem doc in items.ItemCollection)
                {
                    if (string.Equals(doc.Guid, ID))
                        return doc as CCapUDDocument;
                }

            }
            return null;
        }
        /// <summary>
        /// Diese Methode liefert den Folder anhand einer ID
        /// </summary>
        /// <param name="ID">ID des Folders</param>
        /// <returns>Instanz des Folders oder NULL wenn keines vorhanden.</returns>
        public CFolder GetFolderFromID(string ID)
        {
            // Only top-level folders are searched; a document held directly by the stack never
            // matches.
            if (string.IsNullOrWhiteSpace(ID)) return null;
            if (!IsStructLoaded) Reload();
            foreach (IStackItem folder in ItemCollection)
            {
                if (!folder.IsFolder)
                    continue;
                if (string.Equals(folder.Guid, ID))
                    return folder as CFolder;
            }
            return null;
        }

        #endregion
    }
   
}
