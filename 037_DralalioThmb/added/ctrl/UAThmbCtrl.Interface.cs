// Part of UAThmbCtrl that the first commit lacks: the members of IUAThmbCtrl and
// IDocumentIDsSelectable that no file implements (selection by IDs, document and page navigation,
// classify, single page update, disposal of the event hooks). Written from the interface comments and
// from how the other UAThmbCtrl files move the active item (SetActiveFromNode, Jump2FirstPageIn).
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl
    {
        public event EventHandler<DocumentsSelectedEventArgs> DocumentsSelected;

        #region Selection by IDs

        public string[] GetSelectedDocIDs()
        {
            return GetSelectedKeys<DocumentNode>();
        }

        public string[] GetSelectedFolderIDs()
        {
            return GetSelectedKeys<FolderNode>();
        }

        public string[] GetSelectedPageIDs()
        {
            return GetSelectedKeys<PageNode>();
        }

        private string[] GetSelectedKeys<T>() where T : UltraTreeNode
        {
            List<string> keys = new List<string>();
            foreach (UltraTreeNode node in ThmbTree.SelectedNodes)
            {
                if (node is T)
                    keys.Add(node.Key);
            }
            return keys.ToArray();
        }

        public bool SetSelectedDocs(List<string> strlDocIDs, bool bAddToCurrentSelection)
        {
            return SetSelectedNodes<DocumentNode>(strlDocIDs, bAddToCurrentSelection);
        }

        public bool SetSelectedFolder(List<string> strlFolderIDs, bool bAddToCurrentSelection)
        {
            return SetSelectedNodes<FolderNode>(strlFolderIDs, bAddToCurrentSelection);
        }

        public bool SetSelectedPages(List<string> strlPageIDs, bool bAddToCurrentSelection)
        {
            return SetSelectedNodes<PageNode>(strlPageIDs, bAddToCurrentSelection);
        }

        /// <summary>
        /// Selects the visible nodes of kind T with the given keys; without bAddToCurrentSelection
        /// they replace the selection. True when at least one node was selected.
        /// </summary>
        private bool SetSelectedNodes<T>(List<string> keys, bool bAddToCurrentSelection) where T : UltraTreeNode
        {
            List<UltraTreeNode> nodes = new List<UltraTreeNode>();
            if (bAddToCurrentSelection)
                nodes.AddRange(ThmbTree.SelectedNodes.Cast<UltraTreeNode>());
            bool bFound = false;
            if (keys != null)
            {
                foreach (string key in keys)
                {
                    UltraTreeNode node = ThmbTree.GetNodeByKey(key);
                    if (node is T && node.Visible && !nodes.Contains(node))
                    {
                        nodes.Add(node);
                        bFound = true;
                    }
                }
            }
            if (!bFound && bAddToCurrentSelection)
                return false;
            if (nodes.Count == 0)
                ThmbTree.SelectedNodes.Clear();
            else
                ThmbTree.SelectedNodes.AddRange(nodes, true);
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
            if (nodes.Count > 0)
                nodes[nodes.Count - 1].BringIntoView();
            return bFound;
        }

        /// <summary>
        /// Marks the documents another view selected; a request this control sent itself is
        /// ignored.
        /// </summary>
        public void MarkDocumentsAsSelected(object sender, string[] documentIDs, bool bAddToCurrentSelection)
        {
            if (sender == this || documentIDs == null)
                return;
            SetSelectedDocs(documentIDs.ToList(), bAddToCurrentSelection);
        }

        public void ResetSelection()
        {
            ThmbTree.SelectedNodes.Clear();
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
        }

        #endregion

        #region Document navigation

        /// <summary>
        /// Visible document nodes in tree order.
        /// </summary>
        private List<UltraTreeNode> GetVisibleDocNodes()
        {
            List<UltraTreeNode> docs = new List<UltraTreeNode>();
            if (m_StapelRootNode == null)
                return docs;
            foreach (UltraTreeNode folder in m_StapelRootNode.Nodes)
            {
                if (!folder.Visible)
                    continue;
                foreach (UltraTreeNode doc in folder.Nodes)
                {
                    if (doc is DocumentNode && doc.Visible)
                        docs.Add(doc);
                }
            }
            return docs;
        }

        private bool IsDocSkipped(UltraTreeNode node, bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            DocumentNode doc = node as DocumentNode;
            if (doc == null || !doc.Enabled)
                return true;
            return (bSkipStateGreen && doc.LightState == ThumbSLightState.GREEN)
                || (bSkipArchived && IsDocArchivedIntern(doc))
                || (bSkipStateLocked && IsDocLockedIntern(doc))
                || (bSkipFibuExported && doc.ExportFibuStat == 1)
                || (bSkipDMSExported && doc.ExportDMSStat == 1);
        }

        /// <summary>
        /// Makes docNode the selected and active document and its first page the active page.
        /// </summary>
        private void ActivateDocNode(UltraTreeNode docNode)
        {
            if (docNode == null)
                return;
            ThmbTree.SelectedNodes.Clear();
            docNode.Selected = true;
            if (docNode.Parent != null && _StackManager.ActiveFolderUid != docNode.Parent.Key)
                _StackManager.ActiveFolderUid = docNode.Parent.Key;
            _StackManager.ActiveDocumentUid = docNode.Key;
            if (docNode.HasNodes)
                _StackManager.ActivePageUid = docNode.Nodes[0].Key;
            docNode.BringIntoView();
        }

        /// <summary>
        /// Selects a visible document that no skip flag excludes: the first or last one, or the next
        /// or previous one from the active document (step +1 or -1).
        /// </summary>
        private void SelectDocument(int nStart, int nStep, bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            List<UltraTreeNode> docs = GetVisibleDocNodes();
            for (int i = nStart; i >= 0 && i < docs.Count; i += nStep)
            {
                if (!IsDocSkipped(docs[i], bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported))
                {
                    ActivateDocNode(docs[i]);
                    return;
                }
            }
        }

        private int IndexOfActiveDoc(List<UltraTreeNode> docs)
        {
            string sActive = _StackManager.ActiveDocumentUid;
            return docs.FindIndex(n => n.Key == sActive);
        }

        public void SelectFirstDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            SelectDocument(0, 1, bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectLastDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            SelectDocument(GetVisibleDocNodes().Count - 1, -1, bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectNextDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            SelectDocument(IndexOfActiveDoc(GetVisibleDocNodes()) + 1, 1, bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectPreviousDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            List<UltraTreeNode> docs = GetVisibleDocNodes();
            int nActive = IndexOfActiveDoc(docs);
            SelectDocument(nActive < 0 ? docs.Count - 1 : nActive - 1, -1, bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SetNextVisableDoc()
        {
            SelectNextDocument(false, false, false, false, false);
        }

        public void SetNextVisableUnlockedDoc()
        {
            SelectNextDocument(false, false, true, false, false);
        }

        public void SetPrevousVisualDoc()
        {
            SelectPreviousDocument(false, false, false, false, false);
        }

        #endregion

        #region Page navigation

        public void SetNextVisualPage()
        {
            SetNextVisualPage(true);
        }

        public void SetPreviousVisualPage()
        {
            SetPreviousVisualPage(true);
        }

        public bool SetNextVisualPage(bool autoChangeDoc)
        {
            return MoveActivePage(1, autoChangeDoc);
        }

        public bool SetPreviousVisualPage(bool autoChangeDoc)
        {
            return MoveActivePage(-1, autoChangeDoc);
        }

        public void PageDown()
        {
            SetNextVisualPage(true);
        }

        public void PageUp()
        {
            SetPreviousVisualPage(true);
        }

        /// <summary>
        /// Moves the active page one page forward (+1) or back (-1). At the end of the document it
        /// goes on to the first (or last) page of the neighbouring visible document when
        /// autoChangeDoc is set. True when the active page changed.
        /// </summary>
        private bool MoveActivePage(int nStep, bool autoChangeDoc)
        {
            UltraTreeNode page = string.IsNullOrEmpty(_StackManager.ActivePageUid) ? null : ThmbTree.GetNodeByKey(_StackManager.ActivePageUid);
            UltraTreeNode doc = page != null ? page.Parent : (string.IsNullOrEmpty(_StackManager.ActiveDocumentUid) ? null : ThmbTree.GetNodeByKey(_StackManager.ActiveDocumentUid));
            if (doc == null)
                return false;

            int nIndex = page != null ? page.Index + nStep : (nStep > 0 ? 0 : doc.Nodes.Count - 1);
            if (nIndex >= 0 && nIndex < doc.Nodes.Count)
            {
                _StackManager.ActivePageUid = doc.Nodes[nIndex].Key;
                doc.Nodes[nIndex].BringIntoView();
                return true;
            }
            if (!autoChangeDoc)
                return false;

            List<UltraTreeNode> docs = GetVisibleDocNodes();
            for (int i = docs.IndexOf(doc) + nStep; i >= 0 && i < docs.Count; i += nStep)
            {
                UltraTreeNode next = docs[i];
                if (!next.HasNodes)
                    continue;
                if (next.Parent != null && _StackManager.ActiveFolderUid != next.Parent.Key)
                    _StackManager.ActiveFolderUid = next.Parent.Key;
                _StackManager.ActiveDocumentUid = next.Key;
                UltraTreeNode target = nStep > 0 ? next.Nodes[0] : next.Nodes[next.Nodes.Count - 1];
                _StackManager.ActivePageUid = target.Key;
                target.BringIntoView();
                return true;
            }
            return false;
        }

        #endregion

        #region Updates

        /// <summary>
        /// Classifies the stack, the selected folders or the selected unlocked documents.
        /// </summary>
        public void Classify(UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
                return;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        _stapel.Classify();
                        break;
                    case UAContainerType.Folder:
                        foreach (string sFolderUid in m_dicSelectedFolderExtra.Keys.ToArray())
                        {
                            CFolder folder = _stapel.GetFolderFromID(sFolderUid);
                            if (folder != null)
                                folder.Classify();
                        }
                        break;
                    case UAContainerType.Document:
                        foreach (string sDocUid in m_dicSelectedDocsExtraUnlocked.Keys.ToArray())
                        {
                            CCapUDDocument doc = _stapel.GetDocumentFromID(sDocUid);
                            if (doc != null)
                                doc.Classify();
                        }
                        break;
                }
            }
            finally
            {
                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Redraws the node of one page from its CPage. False when the page or its node is unknown.
        /// </summary>
        public bool UpdatePage(string sPageUid)
        {
            if (string.IsNullOrEmpty(sPageUid) || _StackManager == null || ThmbTree.GetNodeByKey(sPageUid) == null)
                return false;
            CPage page = _StackManager.GetPageFromID(sPageUid);
            if (page == null)
                return false;
            InitPageNode(page);
            return true;
        }

        /// <summary>
        /// Rebuilds the tree after a change of the stack and marks the active nodes again. A change
        /// of another stack of the manager leaves the tree as it is.
        /// </summary>
        public void UpdateTreeFromChangeArgs(StackChangedEventArgs evArgs)
        {
            if (evArgs != null && _stapel != null && _StackManager != null && !string.IsNullOrEmpty(evArgs.UID)
                && evArgs.UID != _stapel.Guid && _StackManager.GetStackFromID(evArgs.UID) != null)
                return;
            buildTree();
            SetActivAppreanceByOldAktive(true);
        }

        /// <summary>
        /// Reloads the folders whose automatic job function changed and rebuilds the tree, so their
        /// nodes are enabled or disabled by the job state.
        /// </summary>
        public void RebuildFoldersWithWorkingAutoJobFunc(string[] sArrFoldersIDs)
        {
            if (sArrFoldersIDs == null || _stapel == null)
                return;
            foreach (string sFolderId in sArrFoldersIDs)
            {
                CFolder folder = _stapel.GetFolderFromID(sFolderId);
                if (folder != null)
                    folder.Reload();
            }
            buildTree();
            SetActivAppreanceByOldAktive(true);
        }

        /// <summary>
        /// Sets the view menu to the page tooltip setting of the user.
        /// </summary>
        public void UpdateTreeShowToolTipByPages()
        {
            bool bToolTips = Context.UserContext.Data.ShowToolTipByPages;
            if (m_ThumbModus == UAThumbModus.NOTHUMB)
            {
                tsmi_Without_Thmb.Checked = bToolTips;
                tsmi_Without_Thmb_Without_Tooltip.Checked = !bToolTips;
            }
            if (!bToolTips)
            {
                m_lastToolTipNodeKey = "";
                ultraToolTipManager1.HideToolTip();
            }
        }

        /// <summary>
        /// Unhooks the context events SubscribeEvents attached.
        /// </summary>
        public void DisposeRessources()
        {
            if (Context == null)
                return;
            if (Context.SystemContext != null)
            {
                Context.SystemContext.JobSrvAccessChanged -= SystemContext_JobSrvAccessChanged;
                Context.SystemContext.WFSrvAccessChanged -= SystemContext_WFSrvAccessChanged;
            }
            if (Context.UserContext != null)
                Context.UserContext.PropertyAppliedByView -= OnUserContext_PropertyAppliedByView;
        }

        #endregion
    }
}
