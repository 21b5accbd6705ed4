/*
 * Implements the thumbnail tree's print, rotate, image, analyse and delete menu actions, together
 * with the selection bookkeeping those actions read. Each selection change goes through
 * ThmbTree_AfterSelect into buildExtraDictionarys, which rebuilds per-type dictionaries of
 * selected folder, document and page nodes, plus subsets keyed by lock, read-only and fixed state.
 * Most action handlers work from these dictionaries rather than from ThmbTree.SelectedNodes
 * directly. Deletion removes pages, then documents, then folders through the owning CStackManager,
 * rebuilds the tree and moves the active element to a node that still exists. The GetDictVisible
 * helpers derive document and page sets from the selected folders, from the selected unlocked
 * documents or from every stack under the root node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using common_cs;
using common_cs.UAConnection;
using Ionic.Zip;
using Infragistics.Win.UltraWinRadialMenu;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;

using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Dlg;
using Dralalio.UACommonUD.UADocPrinter;
using Dralalio.UACommonUD.UAInterfaces;
using UAManagement;
using Dralalio.UACommonUD.UALock;
using Dralalio.UACommonUD.UAPaging;
using Dralalio.UACommonUD.UAStack;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : IDocumentIDsSelectable
    {
        #region Print
        /// <summary>
        /// Prints the current selection according to nodeTyp, and does nothing when the tree has no
        /// selected node. The Stack case prints the stack of the node the context menu was opened
        /// on (m_cmsTreeOpenningNode), not the selection. The other cases read the selection
        /// dictionaries that buildExtraDictionarys filled.
        /// </summary>
        private void Print(UAContainerType nodeTyp)
        {
            if (this.ThmbTree.SelectedNodes.Count > 0)
            {
                switch (nodeTyp)
                {
                    case UAContainerType.NONE:
                        break;
                    case UAContainerType.Stack:
                        CStack s = StapelManager.GetStackFromID(this.m_cmsTreeOpenningNode.Key);
                        s.PrintStapling(this.Handle, new System.Drawing.Printing.PrinterSettings());
                        break;
                    // Every document of every selected folder is collected into one list, so a
                    // single print job covers all selected folders.
                    case UAContainerType.Folder:
                        {
                            PrintingModus pm = DlgPrintOptionss.GetUserPrintFilterSettings(this.Context.UserContext, this.Modul, false, false);

                            List<CCapUDDocument> cuds = new List<CCapUDDocument>();

                            foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                            {
                                CFolder f = StapelManager.GetFolderFromID(utn.Key);

                                foreach (CCapUDDocument ccud in f.ItemCollection)
                                {
                                    cuds.Add(ccud);
                                }
                            }

                            CExport exp = new CPrinter(Context.UserContext, pm, null, this.Handle, Modul);
                            exp.ExpDocuments(cuds.ToArray());
                        }
                        break;
                    case UAContainerType.Document:
                        {
                            PrintingModus pm = DlgPrintOptionss.GetUserPrintFilterSettings(this.Context.UserContext, this.Modul, false, false);
                            List<CCapUDDocument> cuds = new List<CCapUDDocument>();
                            foreach (UltraTreeNode node in m_dicSelectedDocumentsExtra.Values)
                            {
                                CCapUDDocument cud = StapelManager.GetDocumentFromID(node.Key);
                                cuds.Add(cud);
                            }
                            CExport exp = new CPrinter(this.Context.UserContext, pm, null, this.Handle, Modul);
                            exp.ExpDocuments(cuds.ToArray());
                        }
                        break;
                    // Pages are printed as PAGE_UNION values through ExpPageUnions instead of as
                    // whole documents. The print options dialog is called with true as its third
                    // argument here, while the folder and document cases pass false.
                    case UAContainerType.Page:
                        {
                            PrintingModus pm = DlgPrintOptionss.GetUserPrintFilterSettings(this.Context.UserContext, this.Modul, true, false);
                            {
                                List<PAGE_UNION> pus = new List<PAGE_UNION>();
                                foreach (UltraTreeNode node in m_dicSelectedPagesExtra.Values)
                                {
                                    CPage p = StapelManager.GetPageFromID(node.Key);
                                    pus.Add(p.GetAs_PAGE_UNION());
                                }

                                CPrinter exp = new CPrinter(this.Context.UserContext, pm, null, this.Handle, Modul);
                                exp.ExpPageUnions(pus.ToArray());
                            }
                        }
                        break;
                }
            }
        }
        #endregion Print

        #region Analyse
        private void tsmi_EntzerrenSpeichern_Click(object sender, EventArgs e)
        { 
            
        }

        /// <summary>
        /// Each selected page's parent document key becomes a group key. With pages A1, A2 of
        /// document A and B1 of document B, A receives DrehenLinksUndSpeichern with two uids and B
        /// with one. Documents not found by _StackManager are skipped.
        /// </summary>
        private void tsmi_DrehenUndSpeichern_Click(object sender, EventArgs e)
        {
            if (m_dicSelectedPagesExtra.Count > 0)
            {
                // The selected page uids are grouped by their parent document, and each document
                // receives only its own pages.
                foreach (IGrouping<string, UltraTreeNode> grp in m_dicSelectedPagesExtra.Values.GroupBy(n => n.Parent.Key))
                {
                    List<string> seitenuids = grp.Select(n => n.Key).ToList();
                    CCapUDDocument doc = _StackManager.GetDocumentFromID(grp.Key);
                    if (doc != null) doc.DrehenLinksUndSpeichern(seitenuids.ToArray());
                }
            }
        }

        /// <summary>
        /// Acts only if the manager's active page is among the selected pages. Other selected pages
        /// are ignored, and if the active page is not selected, no event is raised.
        /// </summary>
        private void tsmi_BildSpeichern_Click(object sender, EventArgs e)
        {
            if (m_dicSelectedPagesExtra.Count > 0)
            {
                string seitenuid = string.Empty;
                foreach (UltraTreeNode utn in m_dicSelectedPagesExtra.Values)
                {
                    if (_StackManager.ActivePageUid.Equals(utn.Key))
                    {
                        seitenuid = utn.Key;
                        break;
                    }
                }
                if (!String.IsNullOrEmpty(seitenuid))
                {
                    // Pending window messages are processed before ContextMenuAction is raised
                    // with the active page uid and the Page container type.
                    Application.DoEvents(); //brauch ich hier

                    if (ContextMenuAction != null)
                    {
                        ContextMenuAction(sender, new CContextMenuEventArgs(seitenuid, UAContainerType.Page));
                    }
                }
            }
        }
        /// <summary>
        /// Same grouping as tsmi_DrehenUndSpeichern_Click: one DrehenRechtsUndSpeichern call per
        /// parent document, carrying only that document's selected page uids.
        /// </summary>
        private void tsmi_DrehenRechtsUndSpeichern_Click(object sender, EventArgs e)
        {
            if (m_dicSelectedPagesExtra.Count > 0)
            {
                foreach (IGrouping<string, UltraTreeNode> grp in m_dicSelectedPagesExtra.Values.GroupBy(n => n.Parent.Key))
                {
                    List<string> seitenuids = grp.Select(n => n.Key).ToList();
                    CCapUDDocument doc = _StackManager.GetDocumentFromID(grp.Key);
                    if (doc != null) doc.DrehenRechtsUndSpeichern(seitenuids.ToArray());
                }
            }
        }
        /// <summary>
        /// Analyses the current folder only when the parent of the context-menu node is the active
        /// folder. Otherwise the click has no effect.
        /// </summary>
        private void tsmi_AktiveMappeAnalysieren_Click(object sender, EventArgs e)
        {
            if (this.m_cmsTreeOpenningNode.Parent.Key.Equals(_StackManager.ActiveFolderUid))
            {
                _StackManager.GetCurrentFolder().Analyse();
            }
        }
        #endregion Analyse

        #region Delete
        /// <summary>
        /// Deletes every selected folder, document and page after a Yes/No confirmation that
        /// defaults to No. Nothing happens unless _stapel's parent is a CStackManager and at least
        /// one node is selected. The last node in the selection is kept as the anchor for choosing
        /// the next active element.
        /// </summary>
        private void tsmi_Delete_Click(object sender, System.EventArgs e)
        {
            if (_stapel.Parent != null && _stapel.Parent is CStackManager)
            {
                CStackManager osm = _stapel.Parent as CStackManager;

                if (ThmbTree.SelectedNodes.Count > 0)
                {
                    string strDocUid = ThmbTree.SelectedNodes[ThmbTree.SelectedNodes.Count - 1].Key;
                    UltraTreeNode utnDeleteNode = ThmbTree.SelectedNodes[ThmbTree.SelectedNodes.Count - 1];
                   
                    if (MessageBox.Show(this, "Sind Sie Sicher?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // Keys are copied into arrays before any deletion starts, so the delete
                        // calls work from fixed lists and not from the dictionaries.
                        string[] folders = new string[m_dicSelectedFolderExtra.Count];
                        int counter = 0;

                        foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                        {
                            folders[counter] = utn.Key;
                            counter++;
                        }

                        string[] documents = new string[m_dicSelectedDocumentsExtra.Count];
                        counter = 0;

                        foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
                        {
                            documents[counter] = utn.Key;
                            counter++;
                        }

                        string[] pages = new string[m_dicSelectedPagesExtra.Count];
                        counter = 0;

                        foreach (UltraTreeNode utn in m_dicSelectedPagesExtra.Values)
                        {
                            pages[counter] = utn.Key;
                            counter++;
                        }

                        // The flag is cleared for the duration of the three delete calls and set
                        // again before SetNextActive rebuilds the tree.
                        m_bThmbAllowRefresh = false;

                        // Pages go first, then documents, then folders. Each call is skipped when
                        // its array is empty.
                        if (pages.Length > 0) osm.DeletePagesFromId(pages);
                        if (documents.Length > 0) osm.DeleteDocumentFromID(documents);
                        if (folders.Length > 0) osm.DeleteFolderFromID(folders);

                        m_bThmbAllowRefresh = true;
                        SetNextActive(utnDeleteNode);
                    }
                }
            }
        }

        /// <summary>
        /// Setzt nach dem Löschen ein weiteres Dokument auf active
        /// </summary>
        private void SetNextActive(UltraTreeNode selNode)
        {
            // The next node is searched for only when the active page, document or folder was part
            // of the deleted selection. Otherwise the active element is left as it was.
            UltraTreeNode utnNext = null;

            if (m_dicSelectedPagesExtra.ContainsKey(_StackManager.ActivePageUid)
                || m_dicSelectedDocumentsExtra.ContainsKey(_StackManager.ActiveDocumentUid)
                || m_dicSelectedFolderExtra.ContainsKey(_StackManager.ActiveFolderUid))
            {
                // FindNextNode runs before buildTree because it needs the node positions of the
                // tree as it was before the rebuild.
                utnNext = FindNextNode(selNode);

            }
            buildTree();

            UltraTreeNode utn = null;

            if (utnNext != null)
            {
                // The rebuilt tree holds new node objects, so the old node's key is looked up
                // again. If that key is gone, the search moves up to its parent's key and repeats;
                // for example, a deleted page falls back to its document, then to its folder.
                while (utn == null)
                {
                    utn = ThmbTree.GetNodeByKey(utnNext.Key);
                    if (utn == null && utnNext.Parent != null)
                    {
                        utnNext = utnNext.Parent;
                    }
                }
            }

            if (utn != null)
            {
                // The found node's type decides which active uid on _StackManager is set. Only the
                // property matching that node type changes.
                if (utn is FolderNode) _StackManager.ActiveFolderUid = utn.Key;
                if (utn is DocumentNode) _StackManager.ActiveDocumentUid = utn.Key;
                if (utn is PageNode) _StackManager.ActivePageUid = utn.Key;
                if (utn is StapelNode) _StackManager.ActiveStackUid = utn.Key;
            }
        }

        private void tsmi_DeleteOcr_Click(object sender, System.EventArgs e)
        {
        }
        #endregion Delete

        
        private void ThmbTree_BeforeSelect(object sender, BeforeSelectEventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the selection dictionaries, the context menus and the append button first, so
        /// that handlers of DocumentsSelected see the new state.
        /// </summary>
        private void ThmbTree_AfterSelect(object sender, SelectEventArgs e)
        {
            SelectedNodesCollection selColl = e.NewSelections;
            UpdateExtraDictsAndCMSs(selColl);

            DocumentsSelected?.Invoke(this, new DocumentsSelectedEventArgs(GetSelectedDocIDs()));
        }

        /// <summary>
        /// The order matters: SetContextMenuStrip and the append-button check both read the
        /// dictionaries that buildExtraDictionarys has just rebuilt.
        /// </summary>
        private void UpdateExtraDictsAndCMSs(SelectedNodesCollection selCollection)
        {
            buildExtraDictionarys(selCollection);
            SetContextMenuStrip();
            tsbAppendSelectedToPreviousDoc.Enabled = CheckSelection4AppendSelectedToPreviousDoc();
        }

        /// <summary>
        /// Replaces all selection dictionaries with new instances and resets the four selection
        /// flags, then classifies each selected node by its container type. Every node, whatever
        /// its type, also goes into m_dic_currentSelection.
        /// </summary>
        private void buildExtraDictionarys(SelectedNodesCollection selColl)
        {
            try
            {
                // Sorting puts the nodes in tree order, which fixes the insertion order of the
                // dictionaries. If sorting throws, the exception is swallowed and the unsorted
                // order is used; in debug mode the collection is written to the console.
                selColl.SortByPosition();
            }
            catch (Exception)
            {
                if (CHelpers.IsThisDebugMode()) 
                {
                    Console.WriteLine("---buildExtraDictionarys---");
                    Console.WriteLine(selColl.ToString());
                }
            }

            // The loop runs over a clone, which is disposed at the end of the method.
            SelectedNodesCollection utns = selColl.Clone() as SelectedNodesCollection;


            m_dicSelectedFolderExtra = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedDocumentsExtra = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedPagesExtra = new Dictionary<string, UltraTreeNode>();
            m_dic_currentSelection = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedDocsExtraUnlocked = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedPagesExtraUnlocked = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedFolderExtraReadOnly = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedDocsExtraReadOnly = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedPagesExtraReadOnly = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedDocsExtraFixed = new Dictionary<string, UltraTreeNode>();
            m_dicSelectedPagesExtraFixed = new Dictionary<string, UltraTreeNode>();
            m_bDocsSelectionAllLocked = false;
            m_bPagesSelectionAllFromLocked = false;
            m_bJobWorkFolderSelected = false;
            m_bJobWorkDocSelected = false;

            foreach (UltraTreeNode node in utns)
            {
                switch (((IEventNode)node).EventNodeType)
                {
                    case UAContainerType.Folder:
                        {
                            // Folders of type ft_korb_AbandonedStuff are recorded as read-only. A
                            // JOB_WORKING folder sets m_bJobWorkFolderSelected.
                            if ((node as FolderNode).FolderType == FolderTypes.ft_korb_AbandonedStuff
                                && !m_dicSelectedFolderExtraReadOnly.ContainsKey(node.Key)
                                )
                            {
                                m_dicSelectedFolderExtraReadOnly.Add(node.Key, node);
                            };
                            if (!m_dicSelectedFolderExtra.ContainsKey(node.Key)) { m_dicSelectedFolderExtra.Add(node.Key, node); }
                            if ((node as FolderNode).FolderType == FolderTypes.JOB_WORKING)
                            {
                                m_bJobWorkFolderSelected = true;
                            }
                        }
                        break;
                    case UAContainerType.Document:
                        {
                            // A document counts as unlocked when its LockedStat is neither 1 nor
                            // 2. Read-only and ThumbDocFix documents go into their own subsets in
                            // addition to the main dictionary.
                            if (!IsDocLockedIntern(node))
                            {
                                if (!m_dicSelectedDocsExtraUnlocked.ContainsKey(node.Key))
                                {
                                    m_dicSelectedDocsExtraUnlocked.Add(node.Key, node);
                                }
                            }
                            if ((node as DocumentNode).ReadOnly && !m_dicSelectedDocsExtraReadOnly.ContainsKey(node.Key))
                            {
                                m_dicSelectedDocsExtraReadOnly.Add(node.Key, node);
                            }
                            if ((node as DocumentNode).ThumbDocFix && !m_dicSelectedDocsExtraFixed.ContainsKey(node.Key))
                            {
                                m_dicSelectedDocsExtraFixed.Add(node.Key, node);
                            }
                            if (!m_dicSelectedDocumentsExtra.ContainsKey(node.Key))
                            {
                                m_dicSelectedDocumentsExtra.Add(node.Key, node);
                            }
                            // A disabled document node is what sets m_bJobWorkDocSelected.
                            if (node.Enabled == false)
                            {
                                m_bJobWorkDocSelected = true;
                            }                            
                        }
                        break;
                    case UAContainerType.Page:
                        {
                            // A page takes its unlocked, read-only and fixed classification from
                            // its parent document node, so the parent must be a DocumentNode.
                            if (!IsDocLockedIntern(node.Parent) && !m_dicSelectedPagesExtraUnlocked.ContainsKey(node.Key))
                            {
                                m_dicSelectedPagesExtraUnlocked.Add(node.Key, node);
                            }

                            if ((node.Parent as DocumentNode).ReadOnly && !m_dicSelectedPagesExtraReadOnly.ContainsKey(node.Key))
                            {
                                m_dicSelectedPagesExtraReadOnly.Add(node.Key, node);
                            }                            
                            if ((node.Parent as DocumentNode).ThumbDocFix && !m_dicSelectedPagesExtraFixed.ContainsKey(node.Key))
                            {
                                m_dicSelectedPagesExtraFixed.Add(node.Key, node);
                            }
                            if (!m_dicSelectedPagesExtra.ContainsKey(node.Key))
                            {
                                m_dicSelectedPagesExtra.Add(node.Key, node);
                            }
                        }
                        break;
                    case UAContainerType.NONE:
                        break;
                    case UAContainerType.Stack:
                        break;
                }

                if (!m_dic_currentSelection.ContainsKey(node.Key))
                {
                    m_dic_currentSelection.Add(node.Key, node);
                }
            }

            // The flag is set only when documents are selected and none of them is unlocked. With
            // three locked documents it becomes true; with no documents selected it stays false.
            if (m_dicSelectedDocumentsExtra.Count > 0 && m_dicSelectedDocsExtraUnlocked.Count == 0)
            {
                m_bDocsSelectionAllLocked = true;
            }
            if (m_dicSelectedPagesExtra.Count > 0 && m_dicSelectedPagesExtraUnlocked.Count == 0)
            {
                m_bPagesSelectionAllFromLocked = true;
            }

            utns.Dispose();
        }

        /// <summary>
        /// Collects the visible child nodes of each selected folder. Dictionary.Add throws if the
        /// same key appears under two selected folders.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleDocsFromFolderSelection()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode utn in this.m_dicSelectedFolderExtra.Values)
            {
                foreach (UltraTreeNode nodDoc in utn.Nodes)
                {
                    if (nodDoc.Visible)
                    {
                        utns.Add(nodDoc.Key, nodDoc);
                    }
                }
            }

            return utns;
        }

        /// <summary>
        /// Narrows the visible documents of the selected folders to those that IsDocLockedIntern
        /// reports as unlocked.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleULDocsFromFolderSelection()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode nodeDoc in this.GetDictVisibleDocsFromFolderSelection().Values)
            {
                if (!IsDocLockedIntern(nodeDoc))
                {
                    utns.Add(nodeDoc.Key, nodeDoc);
                }
            }
            return utns;
        }

        /// <summary>
        /// Collects every child page of the visible unlocked documents in the selected folders.
        /// Page visibility is not checked, and a repeated page key is skipped instead of throwing.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleULPagesFromFolderSelection()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode nodDoc in GetDictVisibleULDocsFromFolderSelection().Values)
            {
                foreach (UltraTreeNode nodPage in nodDoc.Nodes)
                {
                    if (!utns.ContainsKey(nodPage.Key))
                    {
                        utns.Add(nodPage.Key, nodPage);
                    }
                }
            }
            return utns;
        }

        /// <summary>
        /// Takes every child page of each selected unlocked document. No Visible check is made on
        /// either documents or pages.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleULPagesFromULDocsSelection()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode utn in this.m_dicSelectedDocsExtraUnlocked.Values)
            {
                foreach (UltraTreeNode nodPage in utn.Nodes)
                {
                    utns.Add(nodPage.Key, nodPage);
                }
            }
            return utns;
        }

        /// <summary>
        /// Walks two levels below m_StapelRootNode: each child is treated as a stack and its
        /// visible children as documents.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleDocsFromStack()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode nodStapel in this.m_StapelRootNode.Nodes)
            {
                foreach (UltraTreeNode nodDoc in nodStapel.Nodes)
                {
                    if (nodDoc.Visible)
                    {
                        utns.Add(nodDoc.Key, nodDoc);
                    }
                }
            }
            return utns;
        }

        /// <summary>
        /// Narrows the visible stack documents to those not locked according to IsDocLockedIntern.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleULDocsFromStack()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode nodeDoc in this.GetDictVisibleDocsFromStack().Values)
            {
                if (!IsDocLockedIntern(nodeDoc))
                {
                    utns.Add(nodeDoc.Key, nodeDoc);
                }
            }
            return utns;
        }

        /// <summary>
        /// Collects all child pages of the visible unlocked stack documents. A key repeated across
        /// documents would make Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, UltraTreeNode> GetDictVisibleULPagesFromStack()
        {
            Dictionary<string, UltraTreeNode> utns = new Dictionary<string, UltraTreeNode>();

            foreach (UltraTreeNode nodDoc in this.GetDictVisibleULDocsFromStack().Values)
            {
                foreach (UltraTreeNode nodPage in nodDoc.Nodes)
                {
                    utns.Add(nodPage.Key, nodPage);
                }
            }
            return utns;
        }

        /// <summary>
        /// LockedStat values 1 and 2 both count as locked. The node must be a DocumentNode, because
        /// the cast yields null for any other node type.
        /// </summary>
        private bool IsDocLockedIntern(UltraTreeNode utn)
        {
            return (utn as DocumentNode).LockedStat == 1 || (utn as DocumentNode).LockedStat == 2;
        }

        /// <summary>
        /// Only ArchivStat equal to 1 counts as archived. The node must be a DocumentNode.
        /// </summary>
        private bool IsDocArchivedIntern(UltraTreeNode utn)
        {
            return (utn as DocumentNode).ArchivStat == 1;
        }

        /// <summary>
        /// Unlike the Intern check, this one reads the document's state through _stapel, and treats
        /// both LOCKED and READONLY as locked.
        /// </summary>
        private bool IsDocLockedExtern(string strDocUId)
        {
            CCapUDDocument doc = _stapel.GetDocumentFromID(strDocUId);
            return (doc.GesperrtStatus == EditingState.LOCKED || doc.GesperrtStatus == EditingState.READONLY);
        }
    }
}
