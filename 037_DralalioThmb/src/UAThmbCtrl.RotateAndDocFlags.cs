/*
 * Bulk context-menu actions for the thumbnail tree, applied to the current selection at stack,
 * folder, document or page level: deleting OCR text, rotating and saving pages, setting lock,
 * archive and export states, and removing blank pages. Most handlers only pass a UAContainerType
 * to a shared worker. The worker turns the selection into document or page tree nodes, looks their
 * keys up in _StackManager and acts on the CCapUDDocument or CPage it gets back. The page-changing
 * workers wrap their changes in _stapel.BeginUpdate and EndUpdate. The status handlers instead
 * finish by calling UpdateExtraDictsAndCMSs with ThmbTree.SelectedNodes.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using commonTypes;
using Infragistics.Win.UltraWinTree;
using UAManagement;
using Dralalio;
using Dralalio.Common;
using Dralalio.Common.Controls;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Dralalio.DralalioErgaenzungDatenManagement;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Removes OCR text for the chosen level. The stack is handled by one call on _stapel.
        /// Folders and documents delete per document, and pages delete only their OCR_Text file
        /// item. The folder, document and page branches each open one ODBC connection and share it
        /// across all their items.
        /// </summary>
        private void DeleteOcr(UAContainerType nodeType)
        {
            // With no stack manager or an empty selection, the method does nothing at all, not
            // even the cursor change.
            if (_StackManager != null && ThmbTree.SelectedNodes.Count > 0)
            {
                Cursor = Cursors.WaitCursor;
                _stapel.BeginUpdate();
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        // The stack level needs no selection lookup or connection; _stapel deletes
                        // the OCR text of the whole stack itself.
                        _stapel.DeleteOCRText();
                        break;
                    case UAContainerType.Folder:
                        using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            // The keys are document ids. Any id that _StackManager cannot resolve
                            // gives null, and the ?. call skips it.
                            foreach (string sItem in GetDictVisibleULDocsFromFolderSelection().Keys)
                            {
                                CCapUDDocument doc = _StackManager.GetDocumentFromID(sItem);
                                doc?.DeleteOCRText(conn);
                            }
                        }
                        break;
                    case UAContainerType.Document:
                        using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            // Only the selected documents collected in the unlocked dictionary are
                            // touched, so other selected documents keep their OCR text.
                            foreach (string sItem in m_dicSelectedDocsExtraUnlocked.Keys)
                            {
                                CCapUDDocument doc = _StackManager.GetDocumentFromID(sItem);
                                doc?.DeleteOCRText(conn);
                            }
                        }
                        break;
                    case UAContainerType.Page:
                        using (var conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            // Each value is a page tree node. Its own key is the page id passed to
                            // GetPageFromID.
                            foreach (UltraTreeNode uNext in m_dicSelectedPagesExtraUnlocked.Values)
                            {
                                CCapUDDocument document = _StackManager.GetDocumentFromID(uNext.Parent.Key);
                                CPage page = _StackManager.GetPageFromID(uNext.Key);
                                // Only the OCR_Text file item of the page is deleted, through the
                                // shared connection.
                                page?.DeleteFileItem(DOK_ART.OCR_Text, conn);
                            }
                        }
                        break;
                }

                _stapel.EndUpdate();
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// These four menu handlers differ only in the level they pass to DeleteOcr.
        /// </summary>
        private void tsmiDelOcr_Stack_Click(object sender, EventArgs e)
        {
            DeleteOcr(UAContainerType.Stack);
        }

        private void tsmiDelOcr_Folder_Click(object sender, EventArgs e)
        {
            DeleteOcr(UAContainerType.Folder);
        }

        private void tsmiDelOcr_Doc_Click(object sender, EventArgs e)
        {
            DeleteOcr(UAContainerType.Document);
        }

        private void tsmiDelOcr_Page_Click(object sender, EventArgs e)
        {
            DeleteOcr(UAContainerType.Page);
        }

        /// <summary>
        /// Stack and folder analysis both go to Analyse with the same false flag.
        /// </summary>
        private void tsmiToAnalyze_Stack_Click(object sender, EventArgs e)
        {
            Analyse(UAContainerType.Stack, false);
        }

        private void tsmiToAnalyze_Folder_Click(object sender, EventArgs e)
        {
            Analyse(UAContainerType.Folder, false);
        }

        /// <summary>
        /// At document level the analysis menu item runs DoDataExtraction instead of Analyse.
        /// </summary>
        private void tsmiToAnalyze_Doc_Click(object sender, EventArgs e)
        {
            DoDataExtraction(UAContainerType.Document);
        }

        private void tsmiDmsVorgangErstellen_Doc_Click(object sender, EventArgs e)
        {
            SendDms(UAContainerType.Document);
        }

        private void tsmiDmsVorgangErstellen_Folder_Click(object sender, EventArgs e)
        {
            SendDms(UAContainerType.Folder);
        }

        /// <summary>
        /// The multi-selection item behaves exactly like the single folder item.
        /// </summary>
        private void tsmiDmsVorgangErstellen_Folder_Mult_Click(object sender, EventArgs e)
        {
            SendDms(UAContainerType.Folder);
        }

        private void tsmiDoArchive_Stack_Click(object sender, EventArgs e)
        {
            Archivieren(UAContainerType.Stack);
        }

        private void tsmiDoArchive_Folder_Click(object sender, EventArgs e)
        {
            Archivieren(UAContainerType.Folder);
        }

        private void tsmiDoArchive_Doc_Click(object sender, EventArgs e)
        {
            Archivieren(UAContainerType.Document);
        }

        /// <summary>
        /// Rotates pages left or right and saves them, grouped by document. If any page in scope
        /// has an annotation file, it warns and rotates nothing at all. After the rotation it may
        /// move the active page to the last rotated page.
        /// </summary>
        private void RotateAndSaveByDirection(UAContainerType nodeType, RotateDirection direction)
        {
            if (ThmbTree.SelectedNodes.Count > 0)
            {
                string sActivePageUid = "";
                List<UltraTreeNode> ulDocs = new List<UltraTreeNode>();
                // Filled only in page mode. It maps a document id to that document's selected
                // pages, keyed by page id, so that each document gets one rotate call.
                Dictionary<string, Dictionary<string, UltraTreeNode>> dicPages = null;
                bool bAnno = false;
                if (nodeType == UAContainerType.Page)
                {
                    dicPages = new Dictionary<string, Dictionary<string, UltraTreeNode>>();
                    foreach (KeyValuePair<string, UltraTreeNode> wrkPage in m_dicSelectedPagesExtraUnlocked)
                    {
                        string sDocUid = wrkPage.Value.Parent.Key;
                        // Pages whose parent document is unknown to _StackManager are dropped
                        // before grouping.
                        if (_StackManager.GetDocumentFromID(sDocUid) != null)
                        {
                            if (!dicPages.ContainsKey(sDocUid))
                                dicPages.Add(sDocUid, new Dictionary<string, UltraTreeNode>());
                            if (!dicPages[sDocUid].ContainsKey(wrkPage.Key))
                            {
                                // An annotated page sets the flag and is left out of the group.
                                // Because the flag later aborts the whole action, one annotated
                                // page blocks the rotation of every other selected page too.
                                if (!string.IsNullOrEmpty(((PageNode) wrkPage.Value).AnnoFileUId))
                                {
                                    bAnno = true;
                                }
                                else
                                {
                                    dicPages[sDocUid].Add(wrkPage.Key, wrkPage.Value);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In the other modes the scope is whole documents: the visible documents of
                    // the stack, of the selected folders, or the selected unlocked documents.
                    switch (nodeType)
                    {
                        case UAContainerType.Stack:
                            ulDocs.AddRange(GetDictVisibleULDocsFromStack().Values);
                            break;
                        case UAContainerType.Folder:
                            ulDocs.AddRange(GetDictVisibleULDocsFromFolderSelection().Values);
                            break;
                        case UAContainerType.Document:
                            ulDocs.AddRange(m_dicSelectedDocsExtraUnlocked.Values);
                            break;
                    }
                    foreach (UltraTreeNode nextDoc in ulDocs)
                    {
                        if (nextDoc.HasNodes)
                        {
                            foreach (var next in nextDoc.Nodes)
                            {
                                // The flag is reassigned for each page, and both loops stop at the
                                // first annotated page. So it ends up true exactly when some page
                                // of some document in scope has an annotation.
                                bAnno = !string.IsNullOrEmpty(((PageNode)next).AnnoFileUId);
                                if (bAnno)
                                    break;
                            }
                            if (bAnno)
                                break;
                        }
                    }
                }
                // The check runs before the selection is cleared or anything is rotated, so a
                // blocked action leaves the tree as it was.
                if (bAnno)
                {
                    MessageBox.Show(sAnnoWarning, "Seiten drehen und speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The selection is cleared before the rotation. The page dictionaries used later
                // were built earlier, so they still hold the pages.
                ThmbTree.SelectedNodes.Clear();
                _stapel.BeginUpdate();
                if (nodeType == UAContainerType.Page)
                {
                    foreach (KeyValuePair<string, Dictionary<string, UltraTreeNode>> wrkDoc in dicPages)
                    {
                        CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                        // Page ids are copied into an array in dictionary order. Example: pages p1
                        // and p2 of document D1 give ["p1","p2"] and one call on D1.
                        string[] sFileUids = new string[wrkDoc.Value.Count];
                        int cnt = 0;
                        foreach (KeyValuePair<string, UltraTreeNode> wrkPage in wrkDoc.Value)
                        {
                            sFileUids[cnt] = wrkPage.Key;
                            // This is overwritten on every page, so after the loop it holds the
                            // last page id of the last document processed.
                            sActivePageUid = wrkPage.Key;
                            cnt++;
                        }
                        if (direction == RotateDirection.Right)
                        {
                            doc.DrehenRechtsUndSpeichern(sFileUids);
                        }
                        else
                        {
                            doc.DrehenLinksUndSpeichern(sFileUids);
                        }
                    }

                }
                else
                {
                    foreach (UltraTreeNode ulDoc in ulDocs)
                    {
                        // The value is reset for each document. It therefore ends as the last
                        // unannotated page of the last document in the list, or empty if that
                        // document was not found.
                        sActivePageUid = "";
                        CCapUDDocument doc = _StackManager.GetDocumentFromID(ulDoc.Key);
                        if (doc != null)
                        {
                            List<string> lFileUids = new List<string>();
                            foreach (var next in ulDoc.Nodes)
                            {
                                PageNode wrkIPageNode = next as PageNode;
                                if (wrkIPageNode != null)
                                {
                                    // The annotation filter is repeated here. A document with no
                                    // page nodes gets an empty array passed to the rotate call.
                                    bool bAnn = string.IsNullOrEmpty(wrkIPageNode.AnnoFileUId);
                                    if (bAnn)
                                    {
                                        lFileUids.Add(wrkIPageNode.Key);
                                        sActivePageUid = wrkIPageNode.Key;
                                    }
                                }
                            }
                            if (direction == RotateDirection.Right)
                            {
                                doc.DrehenRechtsUndSpeichern(lFileUids.ToArray());
                            }
                            else
                            {
                                doc.DrehenLinksUndSpeichern(lFileUids.ToArray());
                            }
                        }
                    }
                }
                _stapel.EndUpdate();
                // The active page is set only after EndUpdate, and only when some page was
                // collected.
                if (!string.IsNullOrEmpty(sActivePageUid))
                    _StackManager.ActivePageUid = sActivePageUid;
            }
        }

        private void tsmiRotateAndSaveRight_Stack_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Stack, RotateDirection.Right);
        }

        private void tsmiRotateAndSaveRight_Folder_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Folder, RotateDirection.Right);
        }

        private void tsmiRotateAndSaveRight_Doc_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Document, RotateDirection.Right);
        }

        private void tsmiRotateAndSaveRight_Page_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Page, RotateDirection.Right);
        }

        private void tsmiRotateAndSaveLeft_Stack_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Stack, RotateDirection.Left);
        }

        private void tsmiRotateAndSaveLeft_Folder_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Folder, RotateDirection.Left);
        }

        private void tsmiRotateAndSaveLeft_Doc_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Document, RotateDirection.Left);
        }

        private void tsmiRotateAndSaveLeft_Page_Click(object sender, EventArgs e)
        {
            RotateAndSaveByDirection(UAContainerType.Page, RotateDirection.Left);
        }

        /// <summary>
        /// Locks every selected document, using the full selection dictionary rather than only the
        /// unlocked one. Unknown ids are skipped.
        /// </summary>
        private void tsmiSetLockDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                if (doc != null)
                    doc.GesperrtStatus = EditingState.LOCKED;
            }
            // Runs after all states are set, so UpdateExtraDictsAndCMSs sees the new lock states
            // of the whole selection.
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Unlocking also reads the full selection dictionary. It has to, because the documents it
        /// unlocks are the locked ones.
        /// </summary>
        private void tsmiSetUnlockDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                if (doc != null)
                    doc.GesperrtStatus = EditingState.UNLOCKED;
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets every found selected document to ARCHIVED, whatever its state was before.
        /// </summary>
        private void tsmiSetArchivedDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                if (doc != null)
                    doc.ArchivStatus = ArchivingState.ARCHIVED;
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resets every found selected document to NOT_ARCHIVED, whatever its state was before.
        /// </summary>
        private void tsmiSetUnarchivedDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                if (doc != null)
                    doc.ArchivStatus = ArchivingState.NOT_ARCHIVED;
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        private void tsmiSetExportedFibuDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                // Each export action moves a document one step along the FIBU/DMS state pair: NA
                // or Nicht_Exportiert becomes Exportiert_FIBU, and Exportiert_DMS becomes
                // Exportiert_FIBU_DMS. Documents already carrying the FIBU flag are skipped. The
                // two weltador cannot both fire, because the value set by the first never matches the
                // second.
                if (doc != null && doc.ExportStatus != ExportingState.FIBU_EXPORTED && doc.ExportStatus != ExportingState.DMS_FIBU_EXPORTED)
                {
                    if (doc.ExportStatus == ExportingState.NONE || doc.ExportStatus == ExportingState.NOT_EXPORTED)
                        doc.ExportStatus = ExportingState.FIBU_EXPORTED;
                    if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
                        doc.ExportStatus = ExportingState.DMS_FIBU_EXPORTED;
                }
            }
            // The refresh happens once, after the loop, not per document.
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Undoes only the FIBU half of the export state. FIBU_EXPORTED becomes NOT_EXPORTED and
        /// DMS_FIBU_EXPORTED becomes DMS_EXPORTED. NONE, NOT_EXPORTED and DMS_EXPORTED are left
        /// unchanged.
        /// </summary>
        private void tsmiSetUnexportedFibuDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                // The guard only excludes states without the FIBU part. The two assignments below
                // cannot chain, because NOT_EXPORTED never matches the second test.
                if (doc != null && doc.ExportStatus != ExportingState.NONE && doc.ExportStatus != ExportingState.DMS_EXPORTED && doc.ExportStatus != ExportingState.NOT_EXPORTED)
                {
                    if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                        doc.ExportStatus = ExportingState.NOT_EXPORTED;
                    if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                        doc.ExportStatus = ExportingState.DMS_EXPORTED;
                }
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Mirror of the FIBU export for DMS. NONE or NOT_EXPORTED becomes DMS_EXPORTED, and
        /// FIBU_EXPORTED becomes DMS_FIBU_EXPORTED. States that already carry DMS are skipped.
        /// </summary>
        private void tsmiSetExportedDmsDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                // The first assignment yields DMS_EXPORTED, which the second test does not match,
                // so each document moves at most one step.
                if (doc != null && doc.ExportStatus != ExportingState.DMS_EXPORTED && doc.ExportStatus != ExportingState.DMS_FIBU_EXPORTED)
                {
                    if (doc.ExportStatus == ExportingState.NONE || doc.ExportStatus == ExportingState.NOT_EXPORTED)
                        doc.ExportStatus = ExportingState.DMS_EXPORTED;
                    if (doc.ExportStatus == ExportingState.FIBU_EXPORTED)
                        doc.ExportStatus = ExportingState.DMS_FIBU_EXPORTED;
                }
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Undoes only the DMS half. DMS_EXPORTED becomes NOT_EXPORTED rather than NONE, and
        /// DMS_FIBU_EXPORTED becomes FIBU_EXPORTED.
        /// </summary>
        private void tsmiSetUnexportedDmsDoc_Mult_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (KeyValuePair<string, UltraTreeNode> wrkDoc in m_dicSelectedDocumentsExtra)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(wrkDoc.Key);
                // The guard excludes the states without a DMS part. FIBU_EXPORTED, set by the
                // first branch, never matches the second test.
                if (doc != null && doc.ExportStatus != ExportingState.NONE && doc.ExportStatus != ExportingState.NOT_EXPORTED && doc.ExportStatus != ExportingState.FIBU_EXPORTED)
                {
                    if (doc.ExportStatus == ExportingState.DMS_EXPORTED)
                        doc.ExportStatus = ExportingState.NOT_EXPORTED;
                    if (doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                        doc.ExportStatus = ExportingState.FIBU_EXPORTED;
                }
            }
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// The single and multi-selection items for pages and for documents call StapleDocs with
        /// the same level, so each pair behaves the same.
        /// </summary>
        private void tsmiInserInToNewDocument_Page_Mult_Click(object sender, EventArgs e)
        {
            StapleDocs(UAContainerType.Page);
        }

        private void tsmiInserInToNewDocument_Doc_Click(object sender, EventArgs e)
        {
            StapleDocs(UAContainerType.Document);
        }

        private void tsmiInserInToNewDocument_Doc_Mult_Click(object sender, EventArgs e)
        {
            StapleDocs(UAContainerType.Document);
        }

        private void tsmiInserInToNewDocument_Page_Click(object sender, EventArgs e)
        {
            StapleDocs(UAContainerType.Page);
        }

        /// <summary>
        /// Removes blank pages from the documents in scope and deletes any document left with no
        /// pages. Before the removal, it finds a visible node outside the scope so that something
        /// stays active afterwards.
        /// </summary>
        private void DelEmptyPages(UAContainerType nodeType)
        {
            Cursor = Cursors.WaitCursor;
            // The wait cursor and BeginUpdate are set before the selection check, so EndUpdate
            // runs on both paths.
            _stapel.BeginUpdate();
            if (ThmbTree.SelectedNodes.Count > 0)
            {
                List<UltraTreeNode> ulDocs = new List<UltraTreeNode>();
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        foreach (UltraTreeNode wrkDoc in GetDictVisibleULDocsFromStack().Values)
                        {
                            ulDocs.Add(wrkDoc);
                        }
                        break;
                    case UAContainerType.Folder:
                        foreach (UltraTreeNode wrkDoc in GetDictVisibleULDocsFromFolderSelection().Values)
                        {
                            ulDocs.Add(wrkDoc);
                        }
                        break;
                    case UAContainerType.Document:
                        foreach (UltraTreeNode wrkDoc in m_dicSelectedDocsExtraUnlocked.Values)
                        {
                            ulDocs.Add(wrkDoc);
                        }
                        break;
                }
                // With no documents in scope, nothing is removed and the active node is not
                // changed.
                if (ulDocs.Count > 0)
                {
                    // search next visible doc node
                    UltraTreeNode uLast = ulDocs.Last();
                    // Keyed by document id. It lets GetNextVisbleNode know which nodes are about
                    // to be processed, since they may be deleted.
                    Dictionary<string, UltraTreeNode> dDocs = new Dictionary<string, UltraTreeNode>();
                    foreach (var doc in ulDocs)
                    {
                        dDocs.Add(doc.Key, doc);
                    }

                    // This must run before RemoveBlanksAndEmptyDoc. Once a document is deleted,
                    // its node can no longer be used to find a neighbour.
                    UltraTreeNode uNext = GetNextVisbleNode(uLast, dDocs);
                    // remove pages and hefting
                    RemoveBlanksAndEmptyDoc(ulDocs);

                    // set actives
                    SetActiveFromNode(uNext);
                }
            }

            // The cursor is reset before EndUpdate here, the opposite order from the other
            // workers.
            Cursor = Cursors.Default;
            _stapel.EndUpdate();

        }

        /// <summary>
        /// Runs the per-document removal for the list and drives the shared progress display, when
        /// it exists: one bar with a range of 0 to the list count, one step per document, and a
        /// stop at the end.
        /// </summary>
        private void RemoveBlanksAndEmptyDoc(List<UltraTreeNode> lDocs2RemBlankPagesAndEptyDoc)
        {
            if (Context.SystemContext.Resources != null && Context.SystemContext.Resources.ProgressInfo != null)
            {
                // The progress calls are all guarded by the same null test, so the removal also
                // works without a progress display.
                Context.SystemContext.Resources.ProgressInfo.BarCount = 1;
                Context.SystemContext.Resources.ProgressInfo.Start(0, lDocs2RemBlankPagesAndEptyDoc.Count, "Leerseiten löschen", true);
            }
            foreach (UltraTreeNode docNode in lDocs2RemBlankPagesAndEptyDoc)
            {
                if (Context.SystemContext.Resources != null && Context.SystemContext.Resources.ProgressInfo != null)
                    Context.SystemContext.Resources.ProgressInfo.Step(-1, $"Untersuche Heftung: {docNode.Text}", true);
                RemoveBlanksAndEmptyDoc(docNode);
            }
            if (Context.SystemContext.Resources != null && Context.SystemContext.Resources.ProgressInfo != null)
                Context.SystemContext.Resources.ProgressInfo.Stop();
        }

        /// <summary>
        /// Resolves the node key to a document, asks it to remove its blank pages, and deletes the
        /// whole document if it then has no items. Example: a document whose three pages are all
        /// blank ends with zero items and is deleted.
        /// </summary>
        private void RemoveBlanksAndEmptyDoc(UltraTreeNode docNode)
        {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(docNode.Key);
                doc?.RemoveBlankPages();
                // The count is read after RemoveBlankPages, so only documents emptied by the
                // removal, or already empty, are deleted.
                if (doc != null && doc.ItemCollection.Count == 0)
                {
                    // Deletion uses the document's own Guid, not the tree node key.
                    _StackManager.DeleteDocumentFromID(doc.Guid);
                }
        }

        /// <summary>
        /// Each of these three handlers passes its level to DelEmptyPages.
        /// </summary>
        private void tsmiDelEmptyPage_Stack_Click(object sender, EventArgs e)
        {
            DelEmptyPages(UAContainerType.Stack);
        }

        private void tsmiDelEptyPages_Folder_Click(object sender, EventArgs e)
        {
            DelEmptyPages(UAContainerType.Folder);
        }

        private void tsmiDelEptyPages_Doc_Click(object sender, EventArgs e)
        {
            DelEmptyPages(UAContainerType.Document);
        }
    }
}
