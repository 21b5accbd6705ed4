/*
 * Extends the stack with checks, database counts over the stack's documents, folder classification
 * with progress, confirmed clearing, and moving workflow jobs back into a stack. The Get...Count
 * queries join SYS_MAPPEN to SYS_DMS_HEFT on this stack's guid and come in pairs. One overload
 * opens and disposes its own connection, and the other reuses the caller's connection and opens it
 * if needed. WFToStackExt and WFToStack read the job record and pick or create a target stack,
 * choosing by the workflow storage option and by whether the job holds an e-invoice. They insert
 * the job through WorkflowManager, then reload the target folder and raise change events through
 * ReloadFolderFireEvents. Those events are queued while the stack is updating, raised at once
 * otherwise, and dropped when SuspressMessage is set.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using static UAManagement.Capture.Stapel;
using UAManagement.Fibu;
using UAManagement.Jobs;
using UAManagement.Server;
using Dralalio.ApproveService;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;

namespace Dralalio.UACommonUD
{
    using Workflow = common_cs.Workflow;

    public partial class CStack : IStackItem
    {
        /// <summary>
        /// A stack is never a folder, so the getter is constant false.
        /// </summary>
        public bool IsFolder
        {
            get { return false; }
        }

        /// <summary>
        /// Returns 0 when field validation is switched off, -1 for a stack without folders, and 1
        /// once every folder has run its own required-field check. The folders' results are not
        /// collected, so 1 only means the check ran, not that all fields are filled.
        /// </summary>
        public int PruefePflichtfelder()
        {
            if (_SystemContext.Data.EnableFieldValidation == false) return 0;

            if (ItemCollection.Count == 0) return -1;

            // foreach casts each item to CFolder, so an item of another type would throw
            // InvalidCastException here.
            foreach (CFolder doc in ItemCollection)
                doc.PruefePflichtfelder();

            return 1;
        }

        /// <summary>
        /// Counts this stack's documents whose STAT_ARC is not 1 and returns true if that count is
        /// non-zero. Any exception returns the initial true, so a failed query is reported as "may
        /// contain unarchived documents" and callers such as ClearStackMsg then show the warning.
        /// </summary>
        public bool HasUnArchivedDocument()
        {
            bool ret = true;
            OdbcConnection conn = null;
            string sqlStr = "";
            OdbcCommand cmd = null;

            try
            {
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

                // In SQL a STAT_ARC of NULL does not satisfy "<> 1", so such rows are not counted.
                sqlStr = "Select count(h.ID) from SYS_DMS_HEFT h left join SYS_MAPPEN  m on (m.ID= h.MAPPEN_ID) where  h.STAT_ARC <> 1 and m.STAPEL_ID = ?";
                cmd = new OdbcCommand(sqlStr, conn);
                // ODBC binds parameters by position to the ? markers, so the name stays empty and
                // only the order of AddWithValue calls matters.
                cmd.Parameters.AddWithValue("", _guid ?? "");
                conn.Open();
                int intRet = 0;
                // If the scalar cannot be parsed as an int, intRet stays 0 and the method reports
                // no unarchived documents. A null scalar throws on ToString and lands in the catch
                // instead.
                int.TryParse(cmd.ExecuteScalar().ToString(), out intRet);
                if (intRet == 0)
                    ret = false;
            }
            catch (System.Exception)
            {
                return ret;
            }
            finally
            {
                // The finally block runs on the normal path and on the early return from the
                // catch, so the command and connection are released in both cases.
                if (cmd != null) { cmd.Cancel(); cmd.Dispose(); }
                if (conn != null) { conn.Close(); conn.Dispose(); }
            }
            return ret;
        }

        /// <summary>
        /// Classifies folder after folder, with a progress display sized to the folder count.
        /// BeginUpdate and EndUpdate bracket the loop. Returns false if the user cancelled and true
        /// when every folder was processed.
        /// </summary>
        public bool Classify()
        {
            int progressHandle = _SystemContext.Resources.ProgressInfo.Start(2, 0, ItemCollection.Count, string.Format("Stapelklassifikation", this.Name), false);

            this.BeginUpdate();
                     
            foreach (CFolder doc in ItemCollection)
            {
                doc.Classify();
                // Cancellation is checked only after a folder's Classify returns, so the folder in
                // progress always finishes. Both the cancel exit and the normal exit end the
                // update and stop the progress handle.
                if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    this.EndUpdate();
                    _SystemContext.Resources.ProgressInfo.Stop(progressHandle);
                    return false;
                }
                // Advances the progress and shows the name of the folder just classified.
                _SystemContext.Resources.ProgressInfo.Step(progressHandle, -1, doc.Name, true);
            }
            this.EndUpdate();
            _SystemContext.Resources.ProgressInfo.Stop(progressHandle);
            return true;
        }

        /// <summary>
        /// Opens its own connection, and the using block disposes it once the count has been read.
        /// </summary>
        public int GetArchivedCount()
        {
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return GetArchivedCount(conn);
        }

        /// <summary>
        /// Returns how many documents of this stack have STAT_ARC = 1, or -1 if the query throws or
        /// yields no row. A closed connection is opened and left open for the caller. Errors from
        /// conn.Open itself are not caught and propagate.
        /// </summary>
        public int GetArchivedCount(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            // The inner join means folders without any document rows add nothing to the count.
            OdbcCommand cmd = new OdbcCommand(@"SELECT COUNT(*) FROM SYS_MAPPEN INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID WHERE SYS_MAPPEN.STAPEL_ID=? AND STAT_ARC=1", conn);
            cmd.Parameters.AddWithValue("", Guid ?? "");
            // -1 marks failure so that callers can tell it apart from a real count of zero.
            int archivedCount = -1;
            try
            {
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    archivedCount = Convert.ToInt32(reader[0]);
            }
            catch (Exception)
            {
                archivedCount = -1;
            }
            return archivedCount;
        }
        /// <summary>
        /// Same pattern as GetArchivedCount, but this connection-owning overload counts documents
        /// flagged DOCFIX = 1.
        /// </summary>
        public int GetFixedDocCount()
        {
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return GetFixedDocCount(conn);
        }
        /// <summary>
        /// Counts this stack's documents with DOCFIX = 1 and returns -1 when the reader throws or
        /// returns no row. It opens the connection if needed and leaves it open.
        /// </summary>
        public int GetFixedDocCount(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            OdbcCommand cmd = new OdbcCommand(@"SELECT COUNT(*) FROM SYS_MAPPEN INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID WHERE SYS_MAPPEN.STAPEL_ID=? AND DOCFIX=1", conn);
            cmd.Parameters.AddWithValue("", Guid ?? "");
            int archivedCount = -1;
            try
            {
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    archivedCount = Convert.ToInt32(reader[0]);
            }
            catch (Exception)
            {
                archivedCount = -1;
            }
            return archivedCount;
        }

        /// <summary>
        /// Opens a private connection and forwards the export-target flag unchanged.
        /// </summary>
        public int GetFixedDocAndNotExportedCount(bool bDMSExportType)
        {
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return GetFixedDocAndNotExportedCount(conn, bDMSExportType);
        }

        /// <summary>
        /// Counts fixed documents (DOCFIX = 1) not yet exported to the chosen target. With
        /// bDMSExportType = true it tests STAT_EXP_DMS = 0, with false it tests STAT_EXP_FIBU = 0.
        /// Returns -1 on failure.
        /// </summary>
        public int GetFixedDocAndNotExportedCount(OdbcConnection conn, bool bDMSExportType)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();

            OdbcCommand cmd;
            if (bDMSExportType)
                cmd = new OdbcCommand(@"SELECT COUNT(*) FROM SYS_MAPPEN INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID WHERE SYS_MAPPEN.STAPEL_ID=? AND DOCFIX=1 AND STAT_EXP_DMS=0", conn);
            else
                cmd = new OdbcCommand(@"SELECT COUNT(*) FROM SYS_MAPPEN INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID WHERE SYS_MAPPEN.STAPEL_ID=? AND DOCFIX=1 AND STAT_EXP_FIBU=0", conn);
            cmd.Parameters.AddWithValue("", Guid ?? "");

            int fixedDocCount = -1;
            try
            {
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    fixedDocCount = Convert.ToInt32(reader[0]);
            }
            catch (Exception)
            {
                fixedDocCount = -1;
            }
            return fixedDocCount;
        }

        /// <summary>
        /// Opens a private connection; note that the flag comes first and the connection second in
        /// this pair, unlike the other count methods.
        /// </summary>
        public int GetDocStateExpFibuCount(bool bSTAT_EXP_FIBU)
        {
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                return GetDocStateExpFibuCount(bSTAT_EXP_FIBU, conn);
        }

        /// <summary>
        /// Counts this stack's documents whose STAT_EXP_FIBU equals the requested state, or -1 on
        /// failure.
        /// </summary>
        public int GetDocStateExpFibuCount(bool bSTAT_EXP_FIBU, OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();

            // The flag is written into the SQL text as a literal, so true produces
            // "STAT_EXP_FIBU=1" and false produces "STAT_EXP_FIBU=0". The stack guid stays a bound
            // parameter.
            int iSTAT_EXP_FIBU = bSTAT_EXP_FIBU ? 1 : 0;
            OdbcCommand cmd = new OdbcCommand(string.Format(@"SELECT COUNT(*) FROM SYS_MAPPEN INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID WHERE SYS_MAPPEN.STAPEL_ID=? AND STAT_EXP_FIBU={0}", iSTAT_EXP_FIBU), conn);
            cmd.Parameters.AddWithValue("", Guid ?? "");

           int docStateExpFibuCount = -1;
            try
            {
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                    docStateExpFibuCount = Convert.ToInt32(reader[0]);
            }
            catch (Exception)
            {
                docStateExpFibuCount = -1;
            }
            return docStateExpFibuCount;
        }

        /// <summary>
        /// Returns null for a null or blank id. Otherwise it makes sure the stack structure is
        /// loaded, then asks the folders in collection order and returns the first page found, or
        /// null if no folder has it.
        /// </summary>
        public CPage GetPageFromID(string pageUID)
        {
            if (String.IsNullOrWhiteSpace(pageUID)) return null;
            if (IsStructLoaded == false) Reload();
            CPage page = null;

            if (IsStructLoaded == false) Reload();
            foreach (CFolder folder in ItemCollection)
            {
                page = folder.GetPageFromID(pageUID);
                if (null != page)
                    break;
            }
            return page;
        }

        /// <summary>
        /// Builds one CONTENT_CHANGED stack event for the selected documents. Each document id is
        /// paired with its parent folder guid, or with an empty string when the document is not
        /// found in this stack.
        /// </summary>
        internal void FireIndexChanged(List<string> lSelectedHeftIds)
        {
            Dictionary<string, string> hefte = new Dictionary<string, string>();
            foreach (string docId in lSelectedHeftIds)
            {
                CCapUDDocument capDoc = this.GetDocumentFromID(docId);
                string sParentID = "";
                if (capDoc != null)
                    sParentID = capDoc.Parent.Guid;
                // Dictionary.Add throws ArgumentException if the same document id appears twice in
                // lSelectedHeftIds.
                hefte.Add(docId, sParentID);
            }

            List<FolderChangedEventArgs> lFolderChangedEventArgs = new List<FolderChangedEventArgs>();
            foreach (KeyValuePair<string, string> kvPair in hefte)
            {
                // Every document gets its own folder entry, even when several documents share one
                // folder.
                FolderChangedEventArgs folderChangedEventArgs = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, kvPair.Value, new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, kvPair.Key));
                lFolderChangedEventArgs.Add(folderChangedEventArgs);
            }
            // Event feuern
            StackChangedEventArgs stackChangedEventArgs = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, _guid, lFolderChangedEventArgs.ToArray());
            // The event is raised directly; this method itself does not check Updating or
            // SuspressMessage.
            OnStackModified(stackChangedEventArgs);
        }

        public bool HasReadOnlyElement()
        {
            return HasReadOnlyElement(this);
        }

        /// <summary>
        /// True when any item is a read-only folder or when the stack has auto jobs running. Items
        /// that are not CFolder are skipped.
        /// </summary>
        public static bool HasReadOnlyElement(CStack stack)
        {
            foreach (object o in stack.ItemCollection)
            {
                if (o is CFolder)
                {
                    if ((o as CFolder).FolderType == FolderTypes.READ_ONLY)
                        return true;
                }

            }
            // A stack with running auto jobs is treated like one holding a read-only element, so
            // ClearStackMsg refuses to clear it.
            if (stack.WorkingAutoJobsFunc.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refuses to clear when a read-only element or a running auto job is present. Otherwise it
        /// prepends warnings about hidden documents and unarchived documents to a Yes/No question.
        /// The stack is cleared only after Yes and only if a StackManager is attached.
        /// </summary>
        public static void ClearStackMsg(CSystemContext sysContext, CStack stapel, bool bHasFilteredDocs)
        {
            MessageBoxIcon msgicon = MessageBoxIcon.Question;
            string msg = "";
            string title = "Stapel leeren";

            if (stapel.HasReadOnlyElement())
            {
                msg = "Der Stapel enthält mindestens ein nicht löschbares Element.\nDer Vorgang wird abgebrochen.";
                sysContext.Resources.MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (bHasFilteredDocs)
                    msg += "Es befindet sich mindestens eine unsichtbare Heftung im Stapel.\n";
                // This costs one database query. HasUnArchivedDocument also returns true on a
                // query error, so the warning then appears as well.
                if (stapel.HasUnArchivedDocument())
                    msg += "Es befindet sich mindestens eine nicht archivierte Heftung im Stapel.\n\n";
                string content = string.Format(@"{0}Soll der Stapel wirklich geleert werden?", msg);
                // Button2, "No", is the default, so pressing Enter does not clear the stack.
                DialogResult result = sysContext.Resources.MessageBox.Show(content, title, MessageBoxButtons.YesNo, msgicon, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    if (null != stapel.StackManager)
                    {
                        // The active page is reset only when ClearExt reports success.
                        if (stapel.ClearExt())
                            stapel.StackManager.ActivePageUid = "";
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Reloads the given folder after a workflow insert, either from the stack or, if it is not
        /// loaded, from the database. It raises AfterInsertDMSProcess with the folder's document
        /// ids. It then reports only the document docId and its pages as CREATED.
        /// </summary>
        public void AddWFEventArgs(string sWorkflowInstanzId, string folderId, string docId, OdbcConnection con)
        {
            CFolder cFolderToInsert = null;
            foreach (CFolder folder in ItemCollection)
            {
                if (folder.Guid == folderId)
                {
                    cFolderToInsert = folder;
                    break;
                }
            }

            CFolder folderFromDB = GetFolderFromID(folderId);
            if (folderFromDB != null)
                folderFromDB.Reload();
            else
            {
                folderFromDB = ReloadFolderFromDB(folderId);
            }


            // Uses the caller's connection to read all document ids of the reloaded folder for the
            // AfterInsertDMSProcess handlers.
            string[] heftIDs = UAManagement.Capture.Folder.GetHeftIDs(folderFromDB.Guid, con);
            if (null != AfterInsertDMSProcess)
            {
                AfterInsertDMSProcess(this, new AfterInsertDmsProcessEventArgs(sWorkflowInstanzId, WCFServerType.WCFApproveServer, folderFromDB.StapelGuid, folderFromDB.Guid, heftIDs));
            }
            FolderChangedEventArgs eventFolder = null;

            List<DocChangedEventArgs> lDocs = new List<DocChangedEventArgs>();
            List<PageChangedEventArgs> lPages = new List<PageChangedEventArgs>();
            // Only the document whose guid equals docId adds its pages and its
            // DocChangedEventArgs; all other documents of the folder are ignored.
            foreach (CCapUDDocument doc in folderFromDB.ItemCollection)
            {
                if (docId == doc.Guid)
                {
                    foreach (CPage page in doc.ItemCollection)
                    {
                        lPages.Add(new PageChangedEventArgs(CONTAINER_ACTION.CREATED, PAGE_ACTION.NONE, page.Data.SYS_ID, page.DocFile.Data.SYS_ID));
                    }
                    lDocs.Add(new DocChangedEventArgs(CONTAINER_ACTION.CREATED, doc.Guid, lPages.ToArray()));
                }
            }
            // If docId is not in the reloaded folder, no folder event is built or raised.
            if (lDocs.Count > 0)
            {
                eventFolder = new FolderChangedEventArgs(CONTAINER_ACTION.CREATED, folderFromDB.Guid, lDocs.ToArray());

                // SuspressMessage drops the event. While Updating, it is queued via
                // AddFolderChangedEventArgsWithLock. Otherwise it is raised at once under the
                // folder's stack guid.
                if (!SuspressMessage)
                {
                    if (Updating)
                    {
                        this.AddFolderChangedEventArgsWithLock(eventFolder);
                    }
                    else
                    {
                        StackChangedEventArgs stackVChangedargs = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folderFromDB.StapelGuid, eventFolder);
                        OnStackModified(stackVChangedargs);
                    }
                }
            }
        }
 
        /// <summary>
        /// Moves a workflow job back into a stack according to the module's storage option and
        /// returns a StringResult. Result holds the folder id used, or the error text when the
        /// insert fails, and Error holds the error. It returns null when automatic stack creation
        /// fails or when the module has no storage option.
        /// </summary>
        public UAManagement.StringResult WFToStackExt(string sWF_ID)
        {
            UAManagement.StringResult retResult = new UAManagement.StringResult("", "");

            // Only the UD and UC modules supply a storage option; for any other module wfso stays
            // null and the method returns null after the job checks.
            WorkflowStorageOption wfso = null;
            switch (this.Modul)
            {
                case UniarchModul.M_UD:
                    wfso = this.UserContext.Data.WorkflowStorageOptionTypUD;
                    break;
                case UniarchModul.M_UC:
                    wfso = this.UserContext.Data.WorkflowStorageOptionTypUC;
                    break;
            }
            WorkflowManager wfmgr = new WorkflowManager(_SystemContext);
            string sFolderId = string.Empty;
            BoolResult res = new BoolResult(true, "");

            // The connection is opened here and shared by the job lookup, the e-invoice check,
            // stack creation, the insert and the document counts.
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();
            common_cs.WFJobManagment.DBJobStore dbJobStore = new common_cs.WFJobManagment.DBJobStore(_SystemContext);
            JSJobInfo jobinfo = dbJobStore.GetJobInfo(sWF_ID, conn);
            CStack oCStackImport = null;

            bool bRefreshTreeView = false;
            int referencedStackDocCount = 0;

            // A missing job record yields an empty Result and an error saying the workflow id does
            // not exist or was already processed.
            if (jobinfo == null)
            {
                retResult.Result = string.Empty;
                retResult.Error = new UAManagement.CManageError(string.Format("Die WorkflowId existiert nicht oder ist schon verarbeitet.", common_cs.JobStatus.Invalid));
                return retResult;
            }
            // When no approved-container name for e-invoices is set, all four e-invoice container
            // names default to "E-Rechnung". wfso is the object held in the user context, so the
            // defaults stay for later calls.
            if (wfso != null && string.IsNullOrWhiteSpace(wfso.XRApprovedContainerName))
            {
                wfso.XRApprovedContainerName = "E-Rechnung";
                wfso.XRRejectedContainerName = "E-Rechnung";
                wfso.XRInteruptedContainerName = "E-Rechnung";
                wfso.XRErrorContainerName = "E-Rechnung";

            }

            // A job in status Invalid is rejected; Result carries its folder id so the caller can
            // still identify it.
            if (jobinfo.Status == (int)common_cs.JobStatus.Invalid)
            {
                retResult.Result = jobinfo.FolderID;
                retResult.Error = new UAManagement.CManageError(string.Format("Der Workflow darf sich nicht im Status: {0} befinden.", common_cs.JobStatus.Invalid));
                return retResult;
            }
            if (wfso != null)
            {
                // The storage type decides both the target stack and whether the job keeps its own
                // folder (NormalFolder, StandardContainer) or goes into a named container folder
                // (CoverFolder).
                switch (wfso.WorkflowStorageType)
                {
                    // The job keeps its own folder. The target is a named e-invoice stack when
                    // separation applies. Otherwise it is this stack, or the mandant's standard
                    // stack when this stack is itself of type XR.
                    case WorkflowStorageOption.WorkflowStorageTypes.NormalFolder:
                        {
                            sFolderId = jobinfo.FolderID;
                            bool isXRechnung = Dralalio.UACommon.XRHelper.ContainsXRechnung(sWF_ID, jobinfo.FolderID, conn, _SystemContext.Data.DBContext.DbType);
                            // E-invoices go to a stack named after the container for the job
                            // status, looked up by name among the manager's stacks and created as
                            // XR if none matches.
                            if (isXRechnung && _UserContext.Data.XRechnungInSeperateStack)
                            {
                                // The container name comes from the job status, the workflow
                                // completion status and the storage option; it is matched against
                                // stack names exactly.
                                string sSplitETextCtn = Workflow.WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jobinfo.Status, jobinfo.WFCOMPLETEDSTATUS, wfso, isXRechnung, _UserContext.Data.XRechnungInSeperateStack);

                                foreach (CStack stack in this.StackManager.ItemCollection)
                                {
                                    if (stack.Name == sSplitETextCtn)
                                    {
                                        oCStackImport = stack;
                                        break;
                                    }
                                }

                                if (oCStackImport == null)
                                {
                                    CStack tmpStack = Workflow.WorkflowStorageContainer.CreateStackWorkflowStorageOption(wfso, sSplitETextCtn, _UserContext.Data.StrKuerzel, (int)this.StackManager.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this.StackManager, conn, StackTypes.XR);

                                    // Failed creation shows an error box and returns null instead
                                    // of a StringResult, so callers must handle a null result.
                                    if (null == tmpStack)
                                    {

                                        MessageBox.Show(String.Format("Fehler beim automatischem Erstellen des Stapels : {0}", wfso.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return null;

                                    }
                                    oCStackImport = tmpStack;
                                }

                            }
                            else
                            {
                                if (this.StackType == StackTypes.XR)
                                    oCStackImport = this.StackManager.GetStandardStackFromCurrentMandant();
                                else
                                    oCStackImport = this;
                            }

                            if (null != oCStackImport)
                            {
                                // Makes the target stack and the job's folder active when either
                                // of them differs from the current selection.
                                if (StackManager.ActiveStackUid != oCStackImport.Guid || StackManager.ActiveFolderUid != jobinfo.FolderID)
                                {
                                    StackManager.ActiveStackUid = oCStackImport.Guid;
                                    StackManager.ActiveFolderUid = jobinfo.FolderID;
                                }
                            }
                            else
                                StackManager.ActiveFolderUid = jobinfo.FolderID;

                            retResult.Result = sFolderId;
                            // The tree needs refreshing when the target is not the active stack.
                            // Its document count before the insert is then kept so that the growth
                            // can be flagged afterwards.
                            bRefreshTreeView = (oCStackImport != null && (StackManager.ActiveStackUid != oCStackImport.Guid)) || oCStackImport == null;
                            referencedStackDocCount = bRefreshTreeView ? UAManagement.Capture.Stapel.GetDocCountFromDB(oCStackImport.Guid, conn) : 0;

                            // No target folder id is passed here, unlike in the CoverFolder
                            // branch.
                            res = wfmgr.InsertToStack(sWF_ID, oCStackImport.Guid, null, _UserContext.Data.StrKuerzel, conn);
                            break;
                        }
                    // Separated e-invoices are handled as in NormalFolder. Every other job goes
                    // into a folder named after its status container inside the mandant's standard
                    // stack, and that folder is created when missing.
                    case WorkflowStorageOption.WorkflowStorageTypes.CoverFolder:
                        {
                            sFolderId = jobinfo.FolderID;

                            bool isXRechnung = Dralalio.UACommon.XRHelper.ContainsXRechnung(sWF_ID, jobinfo.FolderID, conn, _SystemContext.Data.DBContext.DbType);
                            if (isXRechnung && _UserContext.Data.XRechnungInSeperateStack)
                            {
                                string sSplitETextCtn = Workflow.WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jobinfo.Status, jobinfo.WFCOMPLETEDSTATUS, wfso, isXRechnung, _UserContext.Data.XRechnungInSeperateStack);

                                foreach (CStack stack in this.StackManager.ItemCollection)
                                {
                                    if (stack.Name == sSplitETextCtn)
                                    {
                                        oCStackImport = stack;
                                        break;
                                    }
                                }

                                if (oCStackImport == null)
                                {
                                    CStack tmpStack = Workflow.WorkflowStorageContainer.CreateStackWorkflowStorageOption(wfso, sSplitETextCtn, _UserContext.Data.StrKuerzel, (int)this.StackManager.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this.StackManager, conn, StackTypes.XR);
                                    if (null == tmpStack)
                                    {
                                        MessageBox.Show(String.Format("Fehler beim automatischem Erstellen des Stapels : {0}", wfso.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return null;
                                    }
                                    oCStackImport = tmpStack;
                                }
                                bRefreshTreeView = (oCStackImport != null && (StackManager.ActiveStackUid != oCStackImport.Guid)) || oCStackImport == null;
                                referencedStackDocCount = bRefreshTreeView ? UAManagement.Capture.Stapel.GetDocCountFromDB(oCStackImport.Guid, conn) : 0;
                                res = wfmgr.InsertToStack(sWF_ID, oCStackImport.Guid, null, _UserContext.Data.StrKuerzel, conn);
                                retResult.Result = sFolderId;
                            }
                            else
                            {
                                oCStackImport = this.StackManager.GetStandardStackFromCurrentMandant();
                                string sCtnName = string.Empty;
                                CFolder folder = null;

                                // The e-invoice flag is passed as false here because this path
                                // never separates, so the name is the regular container for the
                                // job status.
                                sCtnName = Workflow.WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jobinfo.Status, jobinfo.WFCOMPLETEDSTATUS, wfso, false, _UserContext.Data.XRechnungInSeperateStack);
                                foreach (CFolder fold in oCStackImport.ItemCollection)
                                {
                                    if (fold.Name == sCtnName)
                                    {
                                        folder = fold;
                                        break;
                                    }
                                }
                                if (folder == null)
                                {
                                    // The new folder gets a 32-character uppercase hex guid ("N"
                                    // format) and the next position. For example, a stack holding
                                    // 3 folders gives the new folder position 4.
                                    CFolder fold = new CFolder(System.Guid.NewGuid().ToString("N").ToUpper(), sCtnName, oCStackImport.Guid, oCStackImport.ItemCollection.Count + 1, oCStackImport, this.Modul);
                                    fold.FolderType = FolderTypes.NORMAL;
                                    fold.Ersteller = _UserContext.Data.StrKuerzel;
                                    oCStackImport.AddFolder(fold, -1);
                                    folder = fold;
                                }
                                if (null != oCStackImport)
                                {
                                    // The active folder is switched only together with the stack,
                                    // so inside an already active standard stack the selection is
                                    // left alone.
                                    if (StackManager.ActiveStackUid != oCStackImport.Guid)
                                    {
                                        StackManager.ActiveStackUid = oCStackImport.Guid;
                                        StackManager.ActiveFolderUid = folder.Guid;
                                    }
                                }
                                else
                                    StackManager.ActiveFolderUid = folder.Guid;

                                // Here Result is the container folder's guid, not the job's
                                // original FolderID; sFolderId follows it so the later reload
                                // targets the container.
                                retResult.Result = folder.Guid;
                                sFolderId = folder.Guid;
                                bRefreshTreeView = (oCStackImport != null && (StackManager.ActiveStackUid != oCStackImport.Guid)) || oCStackImport == null;
                                referencedStackDocCount = bRefreshTreeView ? UAManagement.Capture.Stapel.GetDocCountFromDB(oCStackImport.Guid, conn) : 0;
                                res = wfmgr.InsertToStack(sWF_ID, oCStackImport.Guid, folder.Guid, _UserContext.Data.StrKuerzel, conn);
                            }
                        }
                        break;
                    // A stack named after the container is always used. It is created as
                    // XR for a separated e-invoice, otherwise as STANDARD.
                    case WorkflowStorageOption.WorkflowStorageTypes.StandardContainer:
                        {
                            sFolderId = jobinfo.FolderID;

                            // Unlike the other two branches, the container name is always looked
                            // up here. Both the e-invoice flag and the separation setting are
                            // handed to GetWorkflowContainer to pick it.
                            bool isXRechnung = Dralalio.UACommon.XRHelper.ContainsXRechnung(sWF_ID, jobinfo.FolderID, conn, _SystemContext.Data.DBContext.DbType);
                            string sSplitETextCtn = Workflow.WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jobinfo.Status, jobinfo.WFCOMPLETEDSTATUS, wfso, isXRechnung, _UserContext.Data.XRechnungInSeperateStack);

                            foreach (CStack stack in this.StackManager.ItemCollection)
                            {
                                if (stack.Name == sSplitETextCtn)
                                {
                                    oCStackImport = stack;
                                    break;
                                }
                            }
                            if (oCStackImport == null)
                            {
                                CStack tmpStack = null;
                                if (isXRechnung && _UserContext.Data.XRechnungInSeperateStack)
                                    tmpStack = Workflow.WorkflowStorageContainer.CreateStackWorkflowStorageOption(wfso, sSplitETextCtn, _UserContext.Data.StrKuerzel, (int)this.StackManager.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this.StackManager, conn, StackTypes.XR);
                                else
                                    tmpStack = Workflow.WorkflowStorageContainer.CreateStackWorkflowStorageOption(wfso, sSplitETextCtn, _UserContext.Data.StrKuerzel, (int)this.StackManager.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this.StackManager, conn, StackTypes.STANDARD);
                                if (null == tmpStack)
                                {
                                    MessageBox.Show(String.Format("Fehler beim automatischem Erstellen des Stapels : {0}", wfso.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return null;
                                }
                                oCStackImport = tmpStack;
                            }

                            retResult.Result = jobinfo.FolderID;
                            sFolderId = jobinfo.FolderID;
                            bRefreshTreeView = (oCStackImport != null && (StackManager.ActiveStackUid != oCStackImport.Guid)) || oCStackImport == null;
                            referencedStackDocCount = bRefreshTreeView ? UAManagement.Capture.Stapel.GetDocCountFromDB(oCStackImport.Guid, conn) : 0;
                            res = wfmgr.InsertToStack(sWF_ID, oCStackImport.Guid, null, _UserContext.Data.StrKuerzel, conn);
                        }
                        break;
                }

                // On failure Result is overwritten with the error text, so callers must check
                // Error before treating Result as a folder id.
                if (res.Result == false)
                {
                    retResult.Error = res.Error;
                    retResult.Result = res.Error.ErrorMsg;
                }
                else
                {
                    // After a successful insert, the handlers receive the workflow id, the target
                    // stack and the folder in Result, with that folder's current document ids.
                    if (null != AfterInsertDMSProcess)
                    {
                        string[] heftIDs = UAManagement.Capture.Folder.GetHeftIDs(retResult.Result, conn);
                        AfterInsertDMSProcess(this, new AfterInsertDmsProcessEventArgs(sWF_ID, WCFServerType.WCFApproveServer, oCStackImport.Guid, retResult.Result, heftIDs));
                    }
                }
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();

                CFolder workingFolder = null;
                foreach (CFolder folder in oCStackImport.ItemCollection)
                {
                    if (folder.Guid == sFolderId)
                    {
                        workingFolder = folder;
                        break;
                    }
                }


                // Only a successful insert reloads the folder, either from the stack or from the
                // database if it is not loaded, and raises CREATED events for all its documents.
                if (res.Result)
                {
                    CFolder folder = oCStackImport.GetFolderFromID(sFolderId);
                    if (folder != null)
                        folder.Reload();
                    else
                    {
                        folder = oCStackImport.ReloadFolderFromDB(sFolderId);
                    }


                    ReloadFolderFireEvents(folder);
                }
                // Marks a non-active target stack as changed by the number of documents added. For
                // example, 5 documents before and 8 after gives a dirty count of 3.
                if (bRefreshTreeView && res.Result)
                {
                    if (oCStackImport.Guid != StackManager.ActiveStackUid)
                    {
                        int refreshDocCount = UAManagement.Capture.Stapel.GetDocCountFromDB(oCStackImport.Guid, conn);
                        if (oCStackImport.Guid != StackManager.ActiveStackUid)
                            StackManager.SetDirty_FlagByStackGuid(oCStackImport.Guid, refreshDocCount - referencedStackDocCount);
                    }
                }
                return retResult;
            }
            // Reached only when no storage option exists for the module.
            return null;
        }

        /// <summary>
        /// Simpler variant that returns only the insert's success. Any job containing an e-invoice
        /// goes to the named XR stack, whatever XRechnungInSeperateStack says, because that setting
        /// only feeds the container name. Other jobs go to this stack, or to the standard stack
        /// when this one is XR. Failed stack creation throws instead of returning null.
        /// </summary>
        public bool WFToStack(string sWF_ID)
        {
            WorkflowManager wfmgr = new WorkflowManager(_SystemContext);
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();

            string sFolderId = string.Empty;
            OdbcCommand cmd = new OdbcCommand("", conn);
            // Only the FOLDERID column of the job row is read, and it decides which folder is
            // reloaded after the insert.
            cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sWF_ID);
            OdbcDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                sFolderId = reader["FOLDERID"].ToString();
            }
            if (null != reader && false == reader.IsClosed)
                reader.Close();
            WorkflowStorageOption wfso = null;
            switch (this.Modul)
            {
                case UniarchModul.M_UD:
                    wfso = this.UserContext.Data.WorkflowStorageOptionTypUD;
                    break;
                case UniarchModul.M_UC:
                    wfso = this.UserContext.Data.WorkflowStorageOptionTypUC;
                    break;
            }
            // The same "E-Rechnung" defaults as in WFToStackExt are written into the user's
            // storage option object.
            if (string.IsNullOrWhiteSpace(wfso.XRApprovedContainerName))
            {
                wfso.XRApprovedContainerName = "E-Rechnung";
                wfso.XRRejectedContainerName = "E-Rechnung";
                wfso.XRInteruptedContainerName = "E-Rechnung";
                wfso.XRErrorContainerName = "E-Rechnung";

            }
            common_cs.WFJobManagment.DBJobStore dbJobStore = new common_cs.WFJobManagment.DBJobStore(_SystemContext);
            JSJobInfo jobinfo = dbJobStore.GetJobInfo(sWF_ID, conn);
            CStack oCStackImport = null;

            // Without a job record the connection is closed and false is returned before anything
            // is inserted.
            if (jobinfo == null)
            {
                conn.Close();
                return false;
            }
            bool isXRechnung = Dralalio.UACommon.XRHelper.ContainsXRechnung(sWF_ID, jobinfo.FolderID, conn, _SystemContext.Data.DBContext.DbType);
            if (isXRechnung)
            {
                string sSplitETextCtn = Workflow.WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jobinfo.Status, jobinfo.WFCOMPLETEDSTATUS, wfso, isXRechnung, _UserContext.Data.XRechnungInSeperateStack);

                foreach (CStack stack in this.StackManager.ItemCollection)
                {
                    if (stack.Name == sSplitETextCtn)
                    {
                        oCStackImport = stack;
                        break;
                    }
                }
                if (oCStackImport == null)
                {
                    CStack tmpStack = Workflow.WorkflowStorageContainer.CreateStackWorkflowStorageOption(wfso, sSplitETextCtn, _UserContext.Data.StrKuerzel, (int)this.StackManager.Modul, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this.StackManager, conn, StackTypes.XR);
                    if (null == tmpStack)
                    {
                        throw new Exception(String.Format(" WFToStack : Fehler beim automatischem Erstellen des Stapels : {0}", wfso.InteruptedContainerName));
                    }
                    oCStackImport = tmpStack;
                }
            }
            else
            {
                oCStackImport = this;
                if (oCStackImport.StackType == StackTypes.XR)
                {
                    oCStackImport = this.StackManager.GetStandardStackFromCurrentMandant();
                }
            }

            // The four-argument overload of InsertToStack takes no target folder id.
            UAManagement.BoolResult res = wfmgr.InsertToStack(sWF_ID, oCStackImport.Guid, _UserContext.Data.StrKuerzel, conn);
            if (conn.State == System.Data.ConnectionState.Open) conn.Close();

            // The folder read from SYS_DMS_JOBS is reloaded in the target stack, or fetched from
            // the database if it is not loaded there, before the events are raised.
            CFolder folder = oCStackImport.GetFolderFromID(sFolderId);
            if (folder != null)
                folder.Reload();
            else
            {
                folder = oCStackImport.ReloadFolderFromDB(sFolderId);
            }


            ReloadFolderFireEvents(folder);
            return res.Result;
        }

        /// <summary>
        /// Reports every document of the folder, with all of its pages, as CREATED in one folder
        /// event. It follows the same suppress, queue or raise rule as AddWFEventArgs.
        /// </summary>
        private void ReloadFolderFireEvents(CFolder folder)
        {
            FolderChangedEventArgs eventFolder = null;
            List<DocChangedEventArgs> lDocs = new List<DocChangedEventArgs>();
            List<PageChangedEventArgs> lPages = new List<PageChangedEventArgs>();
            foreach (CCapUDDocument doc in folder.ItemCollection)
            {
                // The page list is reused across documents; each document's pages are copied by
                // ToArray before the list is cleared for the next one.
                lPages.Clear();
                foreach (CPage page in doc.ItemCollection)
                {
                    lPages.Add(new PageChangedEventArgs(CONTAINER_ACTION.CREATED, PAGE_ACTION.NONE, page.Data.SYS_ID, page.DocFile.Data.SYS_ID));
                }
                lDocs.Add(new DocChangedEventArgs(CONTAINER_ACTION.CREATED, doc.Guid, lPages.ToArray()));
            }
            eventFolder = new FolderChangedEventArgs(CONTAINER_ACTION.CREATED, folder.Guid, lDocs.ToArray());

            if (!SuspressMessage)
            {
                if (Updating)
                {
                    this.AddFolderChangedEventArgsWithLock(eventFolder);
                }
                else
                {
                    StackChangedEventArgs stackChangedargs = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folder.StapelGuid, eventFolder);
                    OnStackModified(stackChangedargs);
                }
            }
        }

        #region RechnugsPruefung
        /// <summary>
        /// Collects the guids of all documents in all folders, in collection order, and shows the
        /// invoice check report for them through CRPMessages.
        /// </summary>
        public void ShowRechnugsPruefung(IExternFibu ExternFibu)
        {
            List<string> wfDocs = new List<string>();
            foreach (CFolder folder in ItemCollection)
            {
                foreach (CCapUDDocument capDoc in folder.ItemCollection)
                {
                    wfDocs.Add(capDoc.Guid);
                }
            }
            CRPMessages pruefer = new CRPMessages(SystemContext, UserContext, MandantContext, ExternFibu);
            pruefer.ShowPruefBericht(wfDocs.ToArray());
        }
        #endregion

        /// <summary>
        /// Setzt das Archiv an allen Mappen des Stapels.
        /// </summary>
        /// <param name="sArchivName">Name des Archives.</param>
        public void SetArchiv(string sArchivName, bool bAllowOverride)
        {
            // The active document id is saved before the empty-name check. After the archive
            // change it is cleared and then restored, so the same document is selected again.
            string activedocumentUid = StackManager.ActiveDocumentUid;
            if (string.IsNullOrEmpty(sArchivName)) return;
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                foreach (CFolder folder in ItemCollection)
                {
                    // All folders share one connection object that is not opened here. An
                    // exception from any folder ends the loop silently, leaving the remaining
                    // folders unchanged.
                    folder.SetArchiv(sArchivName, bAllowOverride, conn);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closes the connection in whatever state the folders left it, whether or not an
                // exception occurred.
                if (conn.State != ConnectionState.Closed) conn.Close();
            }

            // Required fields are checked again because the archive was changed; the return code
            // is not used.
            PruefePflichtfelder();

            StackManager.ActiveDocumentUid = "";
            StackManager.ActiveDocumentUid = activedocumentUid;
        }

        /// <summary>
        /// Bearbeiten von Dokumenten über die WorkflowFunktionalität. Generiert eine Anfrage für den Workflow-Service.
        /// Dokumente werden über die Guid identifiziert.
        /// Rückgabe ist der Status der Bearbeitung als StartWorkflowResult
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult[] DMSWorkflowServiceProcessOnDocumentsByWFName(string[] sDocId, string sWFName, string sAnmerkung, string sGroupRole = "")
        {
            //take last revision
            string sWFId = string.Empty;
            // The workflow name is resolved to the id of its last revision, and the documents are
            // then processed with that id.
            sWFId = CHelpers.GetLastRevisionIdFromWorkflowName(sWFName, _SystemContext);
            return DMSWorkflowServiceProcessOnDocuments(sDocId, sWFId, sAnmerkung, sGroupRole);
        }

        /// <summary>
        /// Bearbeiten von Dokumenten über die WorkflowFunktionalität. Generiert eine Anfrage für den Workflow-Service.
        /// Dokumente werden über die Guid identifiziert.
        /// Rückgabe ist der Status der Bearbeitung als StartWorkflowResult
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult[] DMSWorkflowServiceProcessOnDocuments(string[] sDocId, string sWF_ID, string sAnmerkung, string sGroupRole = "")
        {
            // Forwards to the wider overload, passing null for the argument that sits between the
            // note and the group role.
            return DMSWorkflowServiceProcessOnDocuments(sDocId, sWF_ID, sAnmerkung, null, sGroupRole);
        }
    }
}
