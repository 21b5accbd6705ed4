/*
 * Groups stack-wide operations of a capture stack: sending one document to a workflow, deleting or
 * checking documents across its folders, finding non-image files, SEPA export, loading files from
 * directories into new folders, cancelling job-server jobs, importing from and uploading to GMI,
 * and counting documents for a stack statistic. Most folder-level work is passed on to each
 * CFolder in ItemCollection and the results are combined here. Changes to the stack are bracketed
 * by BeginUpdate and EndUpdate, and change notifications are either raised at once or queued while
 * Updating is set. The workflow send takes the document out of its folder before the start call
 * and puts it back at the folder end for certain errors. Database work opens its own ODBC
 * connections on ConnStrUD and disposes them when done.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Dralalio.Common;
using Dralalio.Context;
using System.Management;

using Dralalio.ApproveService;
using Dralalio.UACommonDlg;
using Dralalio.UAServiceLib;

using UAManagement.Jobs;
using UAServiceDS;
using common_cs;
using System.Drawing.Printing;
using UAManagement.Fibu;
using UAManagement.Server;
using System.ServiceModel.Description;
using System.IO.Compression;
using System.ServiceModel;
using UAManagement;
using Infragistics.Documents.Excel;
using Newtonsoft.Json.Linq;

using File = System.IO.File;
using StartWorkflowResult = Dralalio.ApproveService.StartWorkflowResult;
using UAManagement.CustomFilter;
using UA.GMI2;
using UA.GMI2.Model;
using UAManagement.Capture;

using Dralalio.DB.UADBHelper;
using System.Data.Common;
using System.Text;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Diese Klasse beschreibt einen Stapel, der
    /// aus mehreren Mappen bestehen kann.
    /// </summary>
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Führt eine Workflowinstanz auf ein Dokument aus.
        /// </summary>
        /// <param name="sDocId">Guid des zu diesem Dokument.</param>
        /// <param name="sWF_ID">ID des gewünschten Workflows.</param>
        /// <param name="sAnmerkung">Benutzerdefinierte Anmerkung, 
        /// die auf jeden Fall im Journal eingetragen wird.</param>
        /// <returns>Ergebnis des Workflowstarts mit WFID bzw. Fehlercode.</returns>
        public StartWorkflowResult DMSWorkflowServiceProcessOnDocument(string sDocId, string sWF_ID,
            string sAnmerkung, WorkflowExternUserInfo extUserInfo, bool bSetNextAktiv = true, string sGroupRole = "")
        {
            // A new manager bound to the system context is used for every service check, the
            // workflow lookup and the start call in this method.
            WorkflowManager workflowMgr = new WorkflowManager(_SystemContext);

            StartWorkflowResult ret = new StartWorkflowResult();
            // The before-send event is raised only when the parent is a CStackManager and the
            // document is its active document. A handler that sets Cancel ends the call with
            // CANCELD before any other check, and DocId is left unset on this return.
            if (Parent is CStackManager)
            {
                BeforeDocSendToWFEventArgs beforeArgs = new BeforeDocSendToWFEventArgs(sDocId);
                if ((this.Parent as CStackManager).ActiveDocumentUid == sDocId)
                    OnBeforeDocSendToWF(beforeArgs);
                if (beforeArgs.Cancel)
                {
                    ret.Error = StartWorkflowResult.WorkflowError.CANCELD;
                    return ret;
                }
            }

            // An external user is refused when the feature is off in the system data, before the
            // service is even contacted; as with the cancel return, DocId is not filled in here.
            if (!_SystemContext.Data.WorkflowWithExternUser && extUserInfo != null)
            {
                ret.Error = StartWorkflowResult.WorkflowError.EXTERN_USER_NOT_ENABLED;
                return ret;
            }

            // ApproveWFController bereit? false -> Workflow kann nicht gestartet werden.
            if (!workflowMgr.CheckWorkflowService())
            {
                // The early error returns set DocId so the caller can tell which document failed.
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.SERVER_NOT_AVAILABLE;
                return ret;
            }

            // Hole den zu startenden Workflow mit der WFID aus der Datenbank
            CWFInfo workflow = workflowMgr.GetWorkflow(sWF_ID);

            // A workflow of type 1 needs a group role; null, empty and whitespace-only roles all
            // count as missing.
            if (workflow.WFTYPE == 1 && string.IsNullOrWhiteSpace(sGroupRole))
            {
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET;
                return ret;
            }
            //
            // Wenn der Workflow inaktiv ist, breche hier ab, und gebe false zurück.
            //
            if (workflow.Inactiv)
            {
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.DEACTIVATED;
                return ret;
            }

            // The document is looked up by its Guid in this stack; no match ends with
            // DOCUMENT_DATA_ before anything has been archived or removed.
            CCapUDDocument doc = GetDocumentFromID(sDocId);

            if (doc == null)
            {
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.DOCUMENT_DATA_;
                return ret;
            }

            // The page events are collected while the document still holds its pages, so the later
            // DELETED notification can name every page SYS_ID and its doc-file SYS_ID.
            List<PageChangedEventArgs> lstPageEvents = new List<PageChangedEventArgs>();

            // Bevor wir das Dokument senden, hole das Folder aus der Datenbank
            // damit wir später das Dokument im Stapel aus dem Folder löschen können
            // und einen Delete Event durchführen können.

            // Die FolderId um das FolderChangedEventArgs-Objekt zu senden.

            string FolderUid = doc.Parent.Guid;

            // One PAGE_DELETED entry per page, in page order; a document with no pages gives an
            // empty array.
            foreach (CPage p in doc.ItemCollection)
            {
                lstPageEvents.Add(new PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED
                        , PAGE_ACTION.PAGE_DELETED
                        , p.Data.SYS_ID
                        , p.DocFile.Data.SYS_ID));
            }

            CFolder folder = null;
            // The folder found here is the one the document is removed from and, on the listed
            // errors, added back to.
            folder = GetFolderFromID(doc.Parent.Guid);


            // Archiving runs when the system asks for archiving on send and the document is not
            // archived yet, and in every case when an external user is given. On OK the archive id
            // is copied to WF_BEGIN_ARCHIVID; exceptions from AutoArchiveIntern propagate to the
            // caller.
            if ((_SystemContext.Data.ArchiveOnSendWorkflow
              && doc.DocumentState.ArchivingState != ArchivingState.ARCHIVED) || extUserInfo != null)
            {
                CCapUDDocument.ArchivierenInternResult archRes = CCapUDDocument.ArchivierenInternResult.UNKNOWN_ERROR;
                try
                {
                    archRes = doc.AutoArchiveIntern("SYSTEM:WORKFLOWS:UNGEBUNDEN");
                    if (archRes == CCapUDDocument.ArchivierenInternResult.OK)
                        doc.WF_BEGIN_ARCHIVID = doc.ArchivID;
                }
                catch (Exception)
                {
                    throw;
                }

                // Results other than OK or OK_KEINE_DMS_AKTION_GEWUENSCHT only show an error
                // message; the send goes on.
                if (archRes != UACommonUD.CCapUDDocument.ArchivierenInternResult.OK
                    && archRes != UACommonUD.CCapUDDocument.ArchivierenInternResult.OK_KEINE_DMS_AKTION_GEWUENSCHT)
                {
                    _SystemContext.Resources.MessageBox.ShowError(string.Format("Es ist ein Fehler beim automatischen Archivieren aufgetreten.\n\nDetails : {0}"
                        , archRes.ToString()), "Automatisches Archivieren");
                }
            }
            // The service is checked again after archiving so the document is not taken out of its
            // folder when the service is unreachable at this point.
            if (!workflowMgr.CheckWorkflowService())
            {
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.SERVER_NOT_AVAILABLE;
                return ret;
            }
            // The count is taken before removal and compared with the document position: with 5
            // documents and Pos 5, the active folder uid is set again instead of moving to the
            // next visible document.
            int nCountDocsBeforRemove = folder.ItemCollection.Count;

            // The document leaves the folder before the start call; the error handling below and
            // the switch at the end are what put it back.
            folder.RemoveFromCollection(doc);
            if (bSetNextAktiv)
            {
                if (StackManager.ActiveDocumentUid == doc.Guid)
                {
                    if (nCountDocsBeforRemove == doc.Pos)
                    {
                        StackManager.ActiveFolderUid = StackManager.ActiveFolderUid;
                    }
                    else
                        StackManager.SetNextVisibleDocAsActive();
                }
            }
            // Positions of the remaining documents are recalculated so the gap left by the removed
            // document is closed.
            folder.RecalcDocumentPositions();

            string strError = "";
            try
            {
                // The start call carries the client number, office, business number, module, user
                // short name and email besides the document and workflow ids.
                ret = workflowMgr.StartWorkflowFromId(MandantContext.Data.MandantNr,
                                                      MandantContext.Data.Kanzlei,
                                                      MandantContext.Data.GlbBetriebNr,
                                                      (int)Modul,
                                                      UserContext.Data.StrKuerzel,
                                                      UserContext.Data.StrBenutzerEmail,
                                                      sDocId,
                                                      sWF_ID,
                                                      sAnmerkung
                                                      , extUserInfo
                                                      , sGroupRole
                        );
            }
            catch (Exception ex)
            {
                // The exception text is kept for the result message, and the document is put back
                // at the folder end (-1); UNKNOWN_ERROR is not in the final switch, so it is not
                // added twice.
                strError = "Fehler: " + ex.ToString();
                ret.DocId = sDocId;
                ret.Error = StartWorkflowResult.WorkflowError.UNKNOWN_ERROR;
                folder.AddDocument(doc, -1);
            }
            BoolResult boolRes;
            // Success is judged only by a non-empty WFID, not by the Error value; the failure
            // message includes the exception text when one was caught.
            if (ret.WFID != System.Guid.Empty)
                boolRes = new BoolResult(true, "");
            else
                boolRes = new BoolResult(false, "Fehler beim Starten einer Workflowinstanz! " + strError);


            // The sent-to-workflow event is raised on every path that reaches here, success or
            // failure, with the workflow id as a string.
            DocSendToWFEventArgs e = new DocSendToWFEventArgs(ret.WFID.ToString(), doc.Guid, boolRes);
            OnDocSendToWF(e);


            // The DELETED notification for the document and its pages is raised only when the
            // start did not throw and the error is none of these. For the listed errors, no notification is sent even though
            // the document was already taken out of the folder.
            if (string.IsNullOrEmpty(strError) &&
                ret.Error != StartWorkflowResult.WorkflowError.SHUTDOWN_PROGRESS &&
                ret.Error != StartWorkflowResult.WorkflowError.DB_OPEN &&
                ret.Error != StartWorkflowResult.WorkflowError.ADDIN_ERROR &&
                ret.Error != StartWorkflowResult.WorkflowError.LOAD_INDEX &&
                ret.Error != StartWorkflowResult.WorkflowError.LOAD_XAML &&
                ret.Error != StartWorkflowResult.WorkflowError.LOAD_WORKFLOW &&
                ret.Error != StartWorkflowResult.WorkflowError.BUILD_WORKFLOW_CONTAINER &&
                ret.Error != StartWorkflowResult.WorkflowError.UPDATE_DOC_CONTAINER)
            {
                // The notification nests a DELETED document change, with its page events, inside a
                // CONTENT_CHANGED change of the former folder.
                FolderChangedEventArgs FolderDataChanged = new FolderChangedEventArgs(
                        CONTAINER_ACTION.CONTENT_CHANGED,
                        FolderUid, new DocChangedEventArgs(CONTAINER_ACTION.DELETED,
                        sDocId, lstPageEvents.ToArray()));

                // Outside an update the stack event is raised at once; during an update it is
                // queued with a lock for later delivery. SuspressMessage blocks both.
                if (!Updating)
                {
                    if (!SuspressMessage)
                    {
                        StackChangedEventArgs e2 = new StackChangedEventArgs
                           (CONTAINER_ACTION.CONTENT_CHANGED
                           , Guid
                           , FolderDataChanged);

                        OnStackModified(e2);
                    }

                }
                else
                {
                    if (!SuspressMessage)
                        AddFolderChangedEventArgsWithLock(FolderDataChanged);
                }
            }

            // For these five errors the document goes back to the end of its folder; for all other
            // errors it stays removed from the folder.
            switch (ret.Error)
            {
                case ApproveService.StartWorkflowResult.WorkflowError.TEMPLATE_ERROR:
                case ApproveService.StartWorkflowResult.WorkflowError.INSERT_SPLITS:
                case ApproveService.StartWorkflowResult.WorkflowError.PERSIST:
                case ApproveService.StartWorkflowResult.WorkflowError.JOBSTORE:
                case ApproveService.StartWorkflowResult.WorkflowError.TEMPLATE_DEFINITION_ERROR:
                    folder.AddDocument(doc, -1);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// An empty stack returns before any progress display or update bracket is started.
        /// </summary>
        public void DeleteDocsWhithState(StackDocToDeleteStateEnum stackDocToDeleteStateEnum)
        {
            if (ItemCollection.Count == 0)
                return;



            // The progress range is the number of folders; NATURALCOPIE folders are skipped
            // without a progress step.
            int nId = _SystemContext.Resources.ProgressInfo.Start(2, 0, ItemCollection.Count, string.Format("Dokumente löschen"), false);

            BeginUpdate();

            foreach (CFolder folder in ItemCollection)
            {
                if (folder.FolderType == FolderTypes.NATURALCOPIE)
                    continue;
                folder.DeleteDocsWhithState(stackDocToDeleteStateEnum);
                // Cancel is checked after each folder; on cancel the progress is stopped and
                // EndUpdate still runs, so the update bracket is closed on both exits.
                if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    _SystemContext.Resources.ProgressInfo.Stop(nId);
                    EndUpdate();
                    return;
                }
                _SystemContext.Resources.ProgressInfo.Step(nId, -1, folder.Name, true);
            }
            EndUpdate();
            _SystemContext.Resources.ProgressInfo.Stop(nId);

        }

        /// <summary>
        /// Combines the folder answers: an empty stack, or a stack whose folders all answer
        /// NOT_CONTAINS_ARCHIVED, gives NOT_CONTAINS_ARCHIVED. Any folder answering NO returns NO
        /// at once. For three folders answering YES, NOT_CONTAINS_ARCHIVED, NOT_CONTAINS_ARCHIVED,
        /// the count 2 differs from 3, so the result is YES.
        /// </summary>
        public IsArchivedDocWhithArcId_Result IsArchivedDocWhithArcId()
        {
            if (ItemCollection.Count == 0)
                return IsArchivedDocWhithArcId_Result.NOT_CONTAINS_ARCHIVED;
            int nNotArchived = 0;
            foreach (CFolder folder in ItemCollection)
            {
                var yn = folder.IsArchivedDocWhithArcId();
                if (yn == IsArchivedDocWhithArcId_Result.NO)
                    return yn;
                else if (yn == IsArchivedDocWhithArcId_Result.NOT_CONTAINS_ARCHIVED)
                    nNotArchived++;
            }

            if (ItemCollection.Count == nNotArchived)
                return IsArchivedDocWhithArcId_Result.NOT_CONTAINS_ARCHIVED;

            return IsArchivedDocWhithArcId_Result.YES;
        }
        /// <summary>
        /// Plain accessor for _SuppressMessageBox; it is a separate flag from SuspressMessage used
        /// in the workflow send.
        /// </summary>
        public bool SuppressMessageBox
        {
            get
            {
                return _SuppressMessageBox;
            }
            set
            {
                _SuppressMessageBox = value;
            }
        }

        public long PK_NR { get; set; }
        public int DIRTY_FLAG { get; set; }

        /// <summary>
        /// Opens its own connection for the check and disposes it afterwards; the private overload
        /// does the work on that connection.
        /// </summary>
        public BoolResult ContainsANoneImageFile()
        {
            BoolResult boolRes = null;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                boolRes = ContainsANoneImageFile(con);
            }
            return boolRes;
        }

        /// <summary>
        /// Returns the result of the first folder reporting true and stops there. A folder error is
        /// turned into an exception and caught, so the caller gets Result false with the message
        /// prefixed. With no folders, or no folder reporting true, a freshly constructed BoolResult
        /// is returned.
        /// </summary>
        private BoolResult ContainsANoneImageFile(OdbcConnection con)
        {
            BoolResult boolRes = new BoolResult();
            try
            {
                List<string> pages = new List<string>();

                foreach (CFolder folder in ItemCollection)
                {
                    var bRes = folder.ContainsANoneImageFile(con);
                    if (bRes.Error == null)
                    {
                        if (bRes.Result)
                        {
                            boolRes = bRes;
                            break;
                        }

                    }
                    else
                        throw new Exception(bRes.Error.ErrorMsg);
                }

            }
            catch (Exception ex)
            {
                boolRes.Result = false;
                boolRes.Error = new UAManagement.CManageError($"Fehler in: CFolder.ContainsANoneImageFile: {Environment.NewLine}{ex.Message}");
            }
            return boolRes;
        }



        /// <summary>
        /// Only SEPA stacks are exported; other stack types get a warning and false.
        /// </summary>
        public bool SEPATransfer()
        {
            if (!(StackType == UAManagement.Capture.Stapel.StackTypes.SEPA))
            {
                _SystemContext.Resources.MessageBox.ShowWarning("Der aktive Stapel besitzt keine SEPA-Daten. Der SEPA-Transfer ist nicht möglich.", "SEPA-Transfer");
                return false;
            }
            else
            {
                try
                {
                    // All documents of all folders are gathered first so that rejected ones can be
                    // removed from the list before export.
                    List<CCapUDDocument> capDocList = new List<CCapUDDocument>();
                    foreach (CFolder folder in ItemCollection)
                    {
                        foreach (CCapUDDocument doc in folder.ItemCollection)
                        {
                            capDocList.Add(doc);
                        }
                    }
                    List<CCapUDDocument> listRemove = new List<CCapUDDocument>();

                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        try
                        {
                            con.Open();

                            CMandantContextData Mandant = _MandantContext.Data;

                            foreach (CCapUDDocument capDoc in capDocList)
                            {
                                // Each document loads its index from the database to read the
                                // account number from the main booking row.
                                Dralalio.Common.UDDocIndex index = new UDDocIndex(SystemContext);
                                index.LoadFromDB(SystemContext, capDoc.Guid);
                                long KontoNr = index.Sys_bu_MainRow.KONTO;
                                // Only account numbers above 1 are checked against the creditor
                                // accounts; documents with account 0 or 1 stay in the export list
                                // unchecked.
                                if (KontoNr > 1)
                                {
                                    PersonenKontoInfo info = PersonenKonto.GetById(Mandant.MandantNr,
                                                                                   Mandant.Kanzlei,
                                                                                   (int)Mandant.SystemContext.Data.Fibu,
                                                                                   Mandant.GlbBetriebNr,
                                                                                   KontoNr,
                                                                                   (int)FibuKontoTables.Kreditoren,
                                                                                   con, false);
                                    // A document whose creditor account is not found, or has SEPA
                                    // 0, is dropped from the export.
                                    if (info == null || info.SEPA == 0)
                                    {
                                        listRemove.Add(capDoc);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A lookup error is shown and the transfer ends, so no unchecked
                            // document is exported.
                            _SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "SEPA-Transfer");
                            return false;
                        }
                    }

                    // Dropped documents are marked NO_SEPA_ALLOWED on the document itself, whether
                    // or not any export follows.
                    foreach (CCapUDDocument doc in listRemove)
                    {
                        capDocList.Remove(doc);
                        doc.SepaStatus = SEPA_State.NO_SEPA_ALLOWED;
                    }

                    // An empty list shows an error but the method still returns true; cancelling
                    // the folder dialog also returns true without exporting.
                    if (capDocList.Count == 0)
                        _SystemContext.Resources.MessageBox.ShowError("Es wurden keine Heftungen für den SEPA-Transfer bereitgestellt.", "SEPA-Transfer");

                    if (capDocList.Count > 0)
                    {
                        System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();

                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            SEPAExport sepaExport = new SEPAExport(_UserContext);
                            // The remaining documents are exported to the chosen directory under
                            // the current user name.
                            sepaExport.ExportSepaData(capDocList.ToArray(),
                                                      _UserContext.Data.StrUserName,
                                                      "",
                                                      "",
                                                      false,
                                                      new DirectoryInfo(fbd.SelectedPath));
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    _SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "SEPA-Transfer");
                    return false;
                }
            }
        }

        public void LoadFromDir(string startDirectory, bool bRecrusive, List<string> lstErrors)
        {
            string[] extensions = null;
            // XR (e-invoice) stacks take only XML files. With XRechnungInSeperateStack in
            // CAPTURE, XML is left out of the image and PDF set.
            if (StackType == UAManagement.Capture.Stapel.StackTypes.XR)
            {
                extensions = new string[] { ".xml" };
            }
            else if (_UserContext.Data.XRechnungInSeperateStack
                     && _modul == UniarchModul.CAPTURE)
            {
                extensions = new string[] { ".tif", ".tiff", ".pdf", ".dwtiff", ".jpg", ".jepg" };
            }
            else
            {
                extensions = new string[] { ".tif", ".tiff", ".pdf", ".dwtiff", ".jpg", ".jepg", ".xml" };
            }

            // These names are compared case-sensitively with the whole file name, unlike the
            // extension check.
            string[] exExtensions = new string[] { "Thumbs.db", "desktop.ini" };

            try
            {
                // Hole alle Dateien im aktuellen Zielordner
                List<string> files_2_archiv = new List<string>();
                // Only files directly in this directory are read here; subdirectories are handled
                // by the recursion below.
                string[] files = Directory.GetFiles(startDirectory, "*.*");

                foreach (string file in files)
                {
                    string extension = Path.GetExtension(file);
                    // In CAPTURE the extension must match the list; every other module takes all
                    // files except the two excluded names.
                    if (Modul == UniarchModul.CAPTURE)
                    {
                        // The comparison is case-insensitive through ToUpper: "SCAN.PDF" gives
                        // ".PDF", which matches ".pdf".
                        string res = extensions.Where(c => c.ToUpper() == extension.ToUpper()).FirstOrDefault();

                        if (res != null)
                        {
                            files_2_archiv.Add(file);
                        }
                    }
                    else
                    {
                        string fileName = Path.GetFileName(file);
                        string strés2 = exExtensions.Where(c => c == fileName).FirstOrDefault();
                        if (strés2 == null)
                            files_2_archiv.Add(file);
                    }

                }

                // A directory without matching files gets no folder, but its subdirectories are
                // still searched when recursion is on.
                if (files_2_archiv.Count > 0)
                {
                    CFolder mandant = null;
                    DirectoryInfo dirInfo = new DirectoryInfo(startDirectory);
                    // Each directory with files becomes one NORMAL folder named after the
                    // directory, placed after the current items, with the stack's change handlers
                    // attached before files are added.
                    mandant = new CFolder(null, dirInfo.Name, Guid, CountItems + 1, this, _modul);
                    mandant.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                    mandant.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
                    mandant.FolderType = FolderTypes.NORMAL;
                    mandant.Ersteller = _UserContext.Data.StrKuerzel;
                    mandant.ARO = ARO;
                    AddFolder(mandant, -1);
                    // File errors are collected in lstErrors instead of ending the load.
                    bool res = AddFile(files_2_archiv, mandant, ref lstErrors);
                }

                // wenn rekursiv gesucht werden soll, dann suche die Unterverzeichnisse
                if (bRecrusive)
                {
                    string[] subdirectoryEntries = Directory.GetDirectories(startDirectory);
                    // Rekrusion:
                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        // The same error list is passed down, so errors from all levels end up in
                        // the caller's list.
                        LoadFromDir(subdirectory, bRecrusive, lstErrors);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends only this directory's call; its remaining subdirectories are
                // skipped, while the calling level continues with its next subdirectory.
                Console.WriteLine(ex.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Bricht eine Automatisch gestartete Verarbeitung im JobServer ab, wenn sich der Job im Status
        /// Working befindet.
        /// </summary>
        /// <returns><see cref="CancelWorkingAutoJobRes"/></returns>
        public static CancelWorkingAutoJobRes CancelWorkingAutoJobFunction(string sJobId, string sKuerzel, UAManagement.Context.CBaseSystemContext baseSysCon, UAManagement.Capture.NodeType nodeType, out string sMsg)
        {
            // sMsg is reset so every return path sets it freshly; it holds the text for the
            // caller.
            sMsg = null;

            try
            {
                using (OdbcConnection con = new OdbcConnection(baseSysCon.ConContext.ConnStrUD))
                {
                    con.Open();

                    // When the server of the job is known and the job is already Completed, no
                    // abort is sent; an unknown server skips this check and the abort is tried
                    // anyway.
                    var srvInfo = UAWCF.GetServerInfoFromJobInstanceId(sJobId, con);
                    if (srvInfo != null)
                    {
                        UAWCF tMPUAWCF = new UAWCF(srvInfo);
                        var JobInstanceInfo = tMPUAWCF.GetJobInstanceInfo(sJobId);
                        if (JobInstanceInfo.Status == JobStatus.Completed)
                        {
                            return CancelWorkingAutoJobRes.JOB_COMPLETED;
                        }
                    }
                }
                // The abort runs after the connection has been closed and does not use it.
                var br = UAWCF.AbortJobInstance(sJobId, sKuerzel);

                if (!br.Result)
                {
                    if (br.Error != null)
                    {
                        // Only a "no job with this id" error leads to the job archive lookup;
                        // other errors pass their message on.
                        if (br.Error.ErrorMsg.StartsWith(UAWCF.NO_JOB_WITH_ID))
                        {
                            UAManagement.Jobs.JSJobArcInfo jobInfo = UAWCF.GetJobArchivInfo(sJobId);
                            var nName = "Das Objekt";

                            // The node name is used only in the fetched message; node types other
                            // than HEFTUNG and MAPPE keep the generic name.
                            switch (nodeType)
                            {
                                case NodeType.HEFTUNG:
                                    nName = "Die Heftung";
                                    break;
                                case NodeType.MAPPE:
                                    nName = "Die Mappe";
                                    break;
                            }

                            // An archive answer with an error is read as a lost job-server
                            // connection, a missing answer as an unknown job, and a Fetched status
                            // as a job already picked up.
                            if (jobInfo != null && jobInfo.Error != null)
                            {
                                sMsg = "Bitte überprüfen Sie die Verbindung zum JobServer.";
                                return CancelWorkingAutoJobRes.NO_JOB_SERVER_CONNECTION;
                            }
                            else if (jobInfo == null)
                            {
                                sMsg = "Der Job(Id:" + sJobId + ") wurde nicht gefunden.";
                                return CancelWorkingAutoJobRes.JOB_NOT_FOUND;
                            }
                            else if (jobInfo.Status == (int)JobStatus.Fetched)
                            {
                                sMsg = "Der Job(Id:" + sJobId + ") wurde abgeholt. (Statusmessage: " + jobInfo.StatusMessage + ")" + Environment.NewLine
                                + nName + " wird gelöscht.";
                                return CancelWorkingAutoJobRes.JOB_IS_FETCHED;
                            }
                        }
                        else
                        {
                            sMsg = br.Error.ErrorMsg;
                        }
                    }
                    else
                    {
                        sMsg = "Unbekannter Fehler";
                    }
                    // Reached for other abort errors and for archived jobs in other states; the
                    // catch below turns it into UNKNOWN_ERROR and replaces sMsg with the generic
                    // text plus this message.
                    throw new Exception(sMsg);

                }

                // OK means the abort request was accepted.
                sMsg = "Der Job wird im Hintergrund abgebrochen und anschließend in den Stapel eingebunden.";
                return CancelWorkingAutoJobRes.OK;
            }
            catch (Exception ex)
            {
                sMsg = "Es ist ein Fehler beim Abbrechen des Jobs (Id:" + sJobId + ") aufgetreten." + Environment.NewLine
                        + "Details:" + Environment.NewLine
                        + ex.Message + Environment.NewLine;
                return CancelWorkingAutoJobRes.UNKNOWN_ERROR;
            }
        }



        public void AddFilesFromGMI()
        {
            // The stored API key is decrypted first; a missing or whitespace-only key, or an empty
            // decryption result, ends the import without showing anything.
            string GMI_API_KEY = MandantContext.Data.GMI_API_KEY;
            UAManagement.Helpers.Blowfish bh = new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            string decodedKey = "";
            if (!string.IsNullOrWhiteSpace(GMI_API_KEY))
                decodedKey = bh.Decrypt(GMI_API_KEY);

            if (!string.IsNullOrEmpty(decodedKey))
            {
                // The API implementation is chosen by the configured GMI API version.
                UA.GMI2.IGMI_API helper = UA.GMI2.GMI_Instance_Creator.Get_Instance(SystemContext.Data.GMI_API_Version, decodedKey);

                DlgGMIOverView dlg = new DlgGMIOverView(helper,
                                                        SystemContext.Data.DBContext.ConnStrUD,
                                                        SystemContext.Data.DBContext.DbType,
                                                        MandantContext.Data.MandantNr,
                                                        MandantContext.Data.Kanzlei,
                                                        MandantContext.Data.GlbBetriebNr,
                                                        MandantContext.Data.LFR_NR_EQ_KTO_NR == 1,
                                                        SystemContext.Data.Fibu,
                                                        UserContext.Data.StrKuerzel);

                // Nothing is created unless the user confirms the selection dialog; BeginUpdate is
                // called only on this path and EndUpdate closes it.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    BeginUpdate();
                    // The folder name contains the current time in the format dd.MM.yyyy 'um'
                    // HH:mm, the quoted part inserted literally.
                    CFolder mandant = new CFolder(null, "GMI Import am " + DateTime.Now.ToString("dd.MM.yyyy 'um' HH:mm"), Guid, ItemCollection.Count + 1, this
                                                  , UniarchModul.CAPTURE);
                    // The folder is saved to the database before any document is imported into it.
                    mandant.SaveToDB();

                    List<string> log = new List<string>();

                    var selectedDocIDs = dlg.GetSelectedGMI_DOC_IDs();
                    // Each selected id is imported on its own; a missing document or an exception
                    // adds a log entry and the loop goes on with the next id.
                    foreach (int docId in selectedDocIDs)
                    {
                        try
                        {
                           var ret =  mandant.GetCCapUDDocumentFromGetMyInvoice(docId,helper);
                            if (ret.doc ==null)
                            {
                                log.Add(ret.Error);
                            }

                        }
                        catch (Exception ex)
                        {
                            log.Add(ex.Message);
                        }
                    }
                    // The folder is added to the stack only after all imports and then made the
                    // active folder.
                    AddFolder(mandant, -1);
                    // Mappe aktiv setzen.
                    StackManager.ActiveFolderUid = mandant.Guid;

                    // Aktualisierung beenden.
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Lädt die Belege in eine Journalmappe im Stapel "Journale" bei GetMyInvoice hoch.
        /// Der Upload erfolgt als PDF, und schließt alle Anmerkungen mit ein.
        /// </summary>
        /// <param name="heftIdArr">Array mit allen hochzuladenden GUIDs der Heftungen.</param>
        public void Upload2GetMyInvoice(string[] heftIdArr)
        {
            // No key, a null array or an empty array ends the call before any temp folder is
            // created.
            if (string.IsNullOrEmpty(MandantContext.Data.GMI_API_KEY) || heftIdArr == null || heftIdArr.Length == 0)
                return;

            GMI2 gmi2 = new GMI2(MandantContext.Data.GMI_API_KEY);
            List<string> lstLog = new List<string>();

            bool boolHiResAnno = false;

            // Temporären Journalstapel ordner anlegen
            DirectoryInfo tmpFolder = new DirectoryInfo(CHelpers.CreateUniquePath(Path.GetTempPath()));
            // Each call works in its own unique temp directory, removed recursively at the end.
            if (!tmpFolder.Exists)
            {
                tmpFolder.Create();
            }

            // When the connection test fails no document is uploaded, but the temp directory is
            // still deleted.
            if (((IGMI_API_BASE)gmi2).ConnectTest().Success)
            {
                using (OdbcConnection con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD))

                {
                    con.Open();
                    foreach (string heftId in heftIdArr)
                    {
                        // Documents not found or without pages are skipped silently.
                        CCapUDDocument doc = StackManager.GetDocumentFromID(heftId);
                        
                        DirectoryInfo dir = null;

                        if (doc != null && doc.ItemCollection.Count > 0)
                        {
                            // Temporären Journalordner für die aktuelle Heftung erstellen
                            string tmpDocFolder = Path.Combine(tmpFolder.FullName, doc.Guid);
                            try
                            {
                                dir = new DirectoryInfo(tmpDocFolder);
                                if (!dir.Exists)
                                {
                                    dir.Create();
                                }
                            }
                            catch (Exception)
                            {

                            }

                            // Invalid file name characters in the document name become '_', and
                            // the Guid is appended so names stay distinct.
                            string name = UAManagement.Helpers.CHelpFunctions.ReplaceInvalidFileNameChars(doc.Name, '_');
                            string docNameTrunced = Path.Combine(dir.FullName, name + "_" + doc.Guid);


                            List<string> filesAdd = new List<string>();

                            List<PAGE_UNION> pagesUnion = new List<PAGE_UNION>();

                            foreach (CPage page in doc.ItemCollection)
                            {
                                if (boolHiResAnno)
                                {
                                    pagesUnion.Add(page.GetAs_PAGE_UNION());
                                }
                                else
                                {
                                    // Each page file is written into the document subdirectory; a
                                    // null result throws and ends the upload for all remaining
                                    // documents.
                                    FileInfo fleInfo = page.DocFile.GetFile(dir.FullName);
                                    if (fleInfo == null) throw new Exception("CPage.DocFile.GetFile() liefert null.");

                                    filesAdd.Add(fleInfo.FullName);
                                }
                            }

                            // Ziel Journal Datei
                            string jorPdfFile = "";

                            // Es gibt keine eingebrannte Anmerkungen
                            if (!boolHiResAnno)
                            {
                                jorPdfFile = docNameTrunced + ".pdf";
                                // The target path is limited to 255 characters, checked before the
                                // PDF is built.
                                if (jorPdfFile.Length > 255)
                                {
                                    throw new Exception(string.Format("Die erlaubte Pfadlänge '{0}' ist überschritten.", jorPdfFile));
                                }

                                // The OCR data lies under DEF_BIN\Res\Data; language "deu" and the
                                // author "short name (user name)" go into the PDF.
                                string strPathResData = Path.Combine(SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                                string strAuthor = $"{UserContext.Data.StrKuerzel} ({UserContext.Data.StrUserName})";
                                // erstelle eine PDF aus den Tiffs hierbei wird auch OCR durchgeführt in der PDF
                                if (!PDFHelper.CreateSearchablePDFfromTiff(filesAdd.ToArray(), jorPdfFile, "deu", strPathResData, docNameTrunced,
                                    strAuthor, docNameTrunced, "", strAuthor, SystemContext))
                                {
                                    // versuche noch einmal mit anderer Methode
                                    if (!PDFHelper.CreateSearchablePDFfromTiff(filesAdd.ToArray(), jorPdfFile, "deu", strPathResData, docNameTrunced,
                                         strAuthor, docNameTrunced, "", strAuthor, SystemContext, CSystemContextData.FileConvertMethodType.TIFF2_OCRDLG))
                                    {

                                    }
                                }
                                // From here only the combined PDF stands for the document.
                                filesAdd = new List<string> { jorPdfFile };
                            }
                            else // Tiffs med. eingebrannten Anmerkungen erzeugen
                            {
                                // With annotations, pages are rendered as the client shows them
                                // and combined into one _Anno.pdf; failure throws.
                                string jorPdfFileAnno = docNameTrunced + "_Anno.pdf";

                                // Erstelle Tiffs wie sie die Sachbearbeitung im Client siehet
                                if (!ImageHelperAnnoSupport.Convert(pagesUnion.ToArray(), jorPdfFileAnno, tmpFolder.FullName
                                    , true,
                                    CONTAINER_FILE_FORMAT.PDF, UserContext))
                                {
                                    throw new Exception("PDF mit eingebrannten Anmerkungen konnte nicht erstellt werden.");

                                }
                                filesAdd = new List<string> { jorPdfFileAnno };
                            }

                            // The upload is done only when jorPdfFile was set, which happens in
                            // the branch without burned-in annotations.
                            if (!string.IsNullOrEmpty(jorPdfFile))
                            {
                                int gmiDocId = -1;
                                RespUpload respUpload = ((IGMI_API_BASE)gmi2).UploadNewIncomingInvoice(jorPdfFile);

                                // The GMI document id is taken only from a successful upload
                                // response.
                                if (respUpload != null && respUpload.success)
                                {
                                    gmiDocId = respUpload.document_prim_uid;
                                }
                            }



                        }

                    }
                }
            }


            // Temporäres Journalverzeichnis wieder löschen
            tmpFolder.Refresh();
            // Exists is read from cached state, so Refresh is called first to see the directory
            // created earlier.
            if (tmpFolder.Exists)
            {
                tmpFolder.Delete(true);
            }
        }

        public static void GetStackStatistic(string sUsrKuerzel, string sStackUID,
            UAManagement.Context.CBaseSystemContext baseSystemContext,
            out int nHeftungCountFiltered, out int nHeftungCountTotal,
            List<CustomFilter> customFilters = null)
        {
            // Both counts start at 0, which is what the caller gets for the filtered count when
            // the query is skipped.
            nHeftungCountFiltered = 0;
            nHeftungCountTotal = 0;

            // The NONE values are only starting values; LoadFromDB replaces them with the user's
            // saved CAPTURE filter, and a load error is thrown.
            var filterRet = new StackFilter(ArchivingState.NONE, ExportingState.NONE, StackFilterEditingState.NONE, StackFilterLightState.NONE, sUsrKuerzel, UniarchModul.CAPTURE, baseSystemContext);
            var res = filterRet.LoadFromDB();
            if (res.Error != null)
            {
                throw new Exception(res.Error.ErrorMsg);
            }

            using (OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                // Counts documents of all folders in the stack; the single ? is bound to the stack
                // id below.
                string sqlHeft = @" SELECT COUNT(*) FROM SYS_MAPPEN AS Mappe
                    INNER JOIN SYS_DMS_HEFT AS Heftung ON Mappe.ID = Heftung.MAPPEN_ID
                    WHERE Mappe.STAPEL_ID = ?";

                if (!(filterRet.ArchivingState == ArchivingState.NONE))
                {
                    sqlHeft += string.Format(" AND Heftung.STAT_ARC = {0}", (int)filterRet.ArchivingState);
                }

                if (!(filterRet.EditingState == StackFilterEditingState.NONE))
                {
                    sqlHeft += string.Format(" AND Heftung.STAT_GESP = {0}", (int)filterRet.EditingState);
                }

                if (!(filterRet.ExportingState == ExportingState.NONE))
                {
                    // NOT_EXPORTED tests both the DMS and FIBU flags for 0; DMS_EXPORTED tests DMS
                    // for 1, FIBU_EXPORTED tests FIBU for 1, and DMS_FIBU_EXPORTED tests both for
                    // 1.
                    int nState = filterRet.ExportingState == ExportingState.NOT_EXPORTED ? 0 : 1;

                    if ((filterRet.ExportingState == ExportingState.DMS_EXPORTED || filterRet.ExportingState == ExportingState.DMS_FIBU_EXPORTED)
                        || filterRet.ExportingState == ExportingState.NOT_EXPORTED)
                    {
                        sqlHeft += string.Format(" AND Heftung.STAT_EXP_DMS = {0}", nState);
                    }

                    if ((filterRet.ExportingState == ExportingState.FIBU_EXPORTED || filterRet.ExportingState == ExportingState.DMS_FIBU_EXPORTED)
                        || filterRet.ExportingState == ExportingState.NOT_EXPORTED)
                    {
                        sqlHeft += string.Format(" AND Heftung.STAT_EXP_FIBU = {0}", nState);
                    }
                }

                // A single colour matches equal signal states; a pair of colours excludes the
                // third, so REDYELLOW gives SIGNAL_STATE <> GREEN. NONE adds no condition.
                switch (filterRet.SignalLightState)
                {
                    case StackFilterLightState.RED:
                    case StackFilterLightState.YELLOW:
                    case StackFilterLightState.GREEN:
                        {
                            sqlHeft += string.Format(" AND Heftung.SIGNAL_STATE = {0}", (int)filterRet.SignalLightState);
                            break;
                        }
                    case StackFilterLightState.REDYELLOW:
                        {
                            sqlHeft += string.Format(" AND Heftung.SIGNAL_STATE <> {0}", (int)ThumbSLightState.GREEN);
                            break;
                        }
                    case StackFilterLightState.REDGREEN:
                        {
                            sqlHeft += string.Format(" AND Heftung.SIGNAL_STATE <> {0}", (int)ThumbSLightState.YELLOW);
                            break;
                        }
                    case StackFilterLightState.GREENYELLOW:
                        {
                            sqlHeft += string.Format(" AND Heftung.SIGNAL_STATE <> {0}", (int)ThumbSLightState.RED);
                            break;
                        }
                }

                List<string> listDoc = null;
                // Custom filters narrow the count to the document ids they return; single quotes
                // are doubled inside each id literal.
                if (customFilters?.Count > 0)
                {
                    listDoc = CustomFilterHelper.GetFilteredDocIDs(baseSystemContext.ConContext.ConnStrUD, sStackUID, customFilters);
                    if (listDoc.Count > 0)
                    {
                        sqlHeft += " AND Heftung.ID IN (" + string.Join(",", listDoc.Select(x => "'" + x?.Replace("'", "''") + "'")) + ")";
                    }
                }

                // When custom filters return no ids the query is not run and the filtered count
                // stays 0.
                if (listDoc == null || listDoc.Count > 0)
                {
                    using (OdbcCommand cmd = new OdbcCommand(sqlHeft, con))
                    {
                        // A null stack id is bound as an empty string.
                        cmd.Parameters.AddWithValue("?", sStackUID ?? "");
                        object oValue = cmd.ExecuteScalar();
                        // A DBNull result leaves the filtered count at 0.
                        if (oValue != DBNull.Value)
                        {
                            nHeftungCountFiltered = Convert.ToInt32(oValue);
                        }
                    }
                }               

                // The total ignores every filter and is read on the same connection.
                nHeftungCountTotal = UAManagement.Capture.Stapel.GetDocCountFromDB(sStackUID, con);
            }

        }
    }
}
