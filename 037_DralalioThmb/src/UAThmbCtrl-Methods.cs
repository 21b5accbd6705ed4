/*
 * Manages the thumbnail tree (an UltraTree) that shows a stack of folders, documents and pages,
 * and keeps it in step with the stack objects held in _stapel and _StackManager. The tree stores
 * nodes by the stack ids, so methods find nodes with GetNodeByKey and find stack objects with the
 * same ids. Highlighting of the active folder, document and page goes through
 * m_strlOldAktivNodeKeys: the old keys are restyled as inactive, the list is refilled, and the new
 * keys are styled and scrolled into view. Context-menu and stack-event handlers work on the
 * selection dictionaries (m_dicSelected…Extra). They staple, unstaple, analyse or extract data
 * through _stapel, then rebuild the tree or restore the active page. CheckBeforDocProcessing lets
 * subscribers veto processing of the affected documents before such an action.
 */
namespace Dralalio.Thmb
{
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using common_cs;
    using Dralalio;
    using Dralalio.Common;
    using Dralalio.Context;
    using Dralalio.Job;
    using Dralalio.LogService.Logger;
    using Dralalio.UACMMNDD;
    using Dralalio.UACommon;
    using Dralalio.UACommonThmb;
    using Dralalio.UACommonUD;
    using Dralalio.UDConnection;
    using Dralalio.UDWorker;
    using Dralalio.Utilities;

    public partial class UAThmbCtrl : UVComponent, IUAThmbCtrl, IDocumentIDsSelectable
    {
        /// <summary>
        /// Collects the DBUIds of the documents that an action on nodeType would touch, then raises
        /// BeforeDocProcessing for each one. The result is true when nothing cancels, or when the
        /// user agrees to go on after a cancel for unsaved data.
        /// </summary>
        private bool CheckBeforDocProcessing(UAContainerType nodeType)
        {
            bool bReturn = true;

            // With no subscriber nothing is collected and the result stays true, even for NONE.
            if (BeforeDocProcessing != null)
            {
                List<string> DocUIDs = new List<string>();
                switch (nodeType)
                {
                    // NONE returns false at once, so no event is raised.
                    case UAContainerType.NONE:
                        {
                            bReturn = false;
                            return bReturn;
                        }
                    case UAContainerType.Stack:
                        {
                            // Stack: every DocumentNode that is a direct child of a FolderNode
                            // under the stack root is collected. Non-folder children of the root
                            // are skipped.
                            if (m_StapelRootNode != null && m_StapelRootNode.HasNodes)
                            {
                                foreach (UltraTreeNode utnFolder in m_StapelRootNode.Nodes)
                                {
                                    if (utnFolder is FolderNode && utnFolder.HasNodes)
                                        foreach (UltraTreeNode utnDoc in utnFolder.Nodes)
                                        {
                                            if (utnDoc is DocumentNode)
                                                DocUIDs.Add((utnDoc as DocumentNode).DBUId);
                                        }
                                }
                            }
                            break;
                        }
                    case UAContainerType.Folder:
                        {
                            // Folder: only the folders in m_dicSelectedFolderExtra are walked, and
                            // only their direct DocumentNode children are collected.
                            if (m_dicSelectedFolderExtra.Count > 0)
                            {
                                foreach (KeyValuePair<string, UltraTreeNode> itm in m_dicSelectedFolderExtra)
                                {
                                    if (itm.Value is FolderNode && itm.Value.HasNodes)
                                        foreach (UltraTreeNode utnDoc in itm.Value.Nodes)
                                        {
                                            if (utnDoc is DocumentNode)
                                                DocUIDs.Add((utnDoc as DocumentNode).DBUId);
                                        }
                                }
                            }
                            break;
                        }
                    case UAContainerType.Document:
                        {
                            // Document: the ids come from GetSelectedDocIDs, copied into a new
                            // list.
                            DocUIDs = new List<string>(GetSelectedDocIDs());
                            break;
                        }
                    case UAContainerType.Page:
                        {
                            if (m_dicSelectedPagesExtra.Count > 0)
                            {
                                foreach (KeyValuePair<string, UltraTreeNode> itm in m_dicSelectedPagesExtra)
                                {
                                    // Page: the DBUId of each PageNode in m_dicSelectedPagesExtra
                                    // is added, one entry per selected page.
                                    DocUIDs.Add((itm.Value as PageNode).DBUId);
                                }
                            }
                            break;
                        }
                }
                CBeforeDocProcessingEventArgs.CancelReasonEn reasonEn = CBeforeDocProcessingEventArgs.CancelReasonEn.NONE;
                bool bCanceled = false;
                // Each id gets its own event args. The loop stops at the first handler that sets
                // Cancel, so later ids are not raised, and that first CancelReason decides the
                // outcome.
                foreach (string itm in DocUIDs)
                {
                    CBeforeDocProcessingEventArgs cBDPEventArgs = new CBeforeDocProcessingEventArgs(itm);
                    BeforeDocProcessing(this, cBDPEventArgs);
                    if (cBDPEventArgs.Cancel)
                    {
                        reasonEn = cBDPEventArgs.CancelReason;
                        bCanceled = true;
                        break;
                    }
                }
                if (bCanceled)
                {
                    // Only the two unsaved-data reasons change the result. A cancel with reason
                    // NONE, ERROR or any other value leaves bReturn true.
                    switch (reasonEn)
                    {
                        case CBeforeDocProcessingEventArgs.CancelReasonEn.NONE:
                            break;
                        case CBeforeDocProcessingEventArgs.CancelReasonEn.ERROR:
                            break;
                        case CBeforeDocProcessingEventArgs.CancelReasonEn.AKTIV_DOCIDX_NOT_SAVED:
                            // Asks whether to continue although the capture holds unsaved data.
                            // The default button is No, so pressing Enter returns false.
                            bReturn = (MessageBox.Show("Es befinden sich nicht gespeicherte Daten in der " +
                                "Erfassung.\n\nSoll der Vorgang fortgesetzt werden?", Application.ProductName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) ==
                                System.Windows.Forms.DialogResult.Yes);
                            break;
                        case CBeforeDocProcessingEventArgs.CancelReasonEn.ANNOTATION_NOT_SAVED:
                            // Same question for unsaved annotations on the document. Only Yes
                            // keeps the result true.
                            bReturn = (MessageBox.Show("Es befinden sich nicht gespeicherte Anmerkungen auf dem " +
                                "Dokument.\n\nSoll der Vorgang fortgesetzt werden?", Application.ProductName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) ==
                                System.Windows.Forms.DialogResult.Yes);
                            break;
                        default:
                            break;
                    }
                }
            }
            return bReturn;
        }

        #region Methoden

        /// <summary>
        /// SetActivAppreanceByOldAktive
        /// </summary>
        private void SetActivAppreanceByOldAktive(bool setActivAppreance)
        {
            // jede gemerkte Node (Ordner, Dokument, Seite) suchen und
            // an dieser das Aussehen für Aktive bzw. nicht Aktive setzen
            string strNodeBscrollIntoView = "";
            // Restyles every remembered key. Keys whose node is no longer in the tree are skipped.
            // The last node found is the one scrolled to, which is the page when folder, document
            // and page were all stored in that order.
            foreach (string itm in m_strlOldAktivNodeKeys)
            {
                UltraTreeNode node = ThmbTree.GetNodeByKey(itm);
                if (node != null)
                {
                    if (setActivAppreance)
                    {
                        SetNodeTordalioActive(node);
                        strNodeBscrollIntoView = node.Key;
                    }
                    else
                    {
                        SetNodeTordalioUnactive(node);
                    }
                }
            }
            // Scrolling happens only when activating, and only if at least one remembered node
            // still exists.
            if (setActivAppreance && !string.IsNullOrEmpty(strNodeBscrollIntoView))
            {
                UltraTreeNode node = ThmbTree.GetNodeByKey(strNodeBscrollIntoView);
                if (node != null)
                {
                    // bDocSelectionIndikator = false
                    if (!_bDocSelectionIndikator)
                    {
                        // Mausklick/ Thmb-Button/ TAB-Key
                        int showCount = 0;
                        // Visible thumbnails per screen: 20 for small, 4 for big. Any other mode
                        // leaves 0, so the PageNode branch below is never taken because no Count
                        // is below 0.
                        switch (m_ThumbModus)
                        {
                            case UAThumbModus.SMALLTHUMB:
                                showCount = 20;
                                break;
                            case UAThumbModus.BIGTHUMB:
                                showCount = 4;
                                break;
                        }
                        // Example: a page of a 3-page document in BIGTHUMB gives 3 < 4. The whole
                        // document node is then scrolled into view, so its header and footer rows
                        // show too, instead of only the page.
                        if (node is PageNode && node.Parent.Nodes.Count < showCount)
                        {   // kleine Abbildung und wenige Seiten im Dokument
                            // Kopf- oder Fußzeile könnte vom Dokument nicht sichtbar sein
                            if (!node.Parent.IsInView)
                            {
                                node.Parent.BringIntoView(true);
                                // Returns after the first scroll. When the node is already
                                // visible, nothing moves.
                                return;
                            }
                        }
                        else
                        {
                            if (!node.IsInView)
                            {
                                node.BringIntoView(true);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // bDocSelectionIndikator = true
                        if (node is PageNode && !node.IsInView)
                        {                               // Selektion der ersten Dokument-Seiten
                            // When the active document was chosen by document selection (PagePos
                            // -2), the document node and then its last child are brought into
                            // view. This shows as much of the document block as fits before the
                            // page itself is checked.
                            node.Parent.BringIntoView(true);
                            // The last child of the document, taken as the footer end of the
                            // block.
                            UltraTreeNode fnode = node.Parent.Nodes[node.Parent.Nodes.Count - 1];
                            if (!fnode.IsInView)
                                fnode.BringIntoView(true);

                            if (!node.IsInView)
                            {
                                // Only if the first page is still hidden after those two scrolls
                                // is it scrolled to directly.
                                node.BringIntoView(true);
                                return;
                            }
                        }
                        else
                        {
                            // Selektion des Fußzeilen Dokumentes
                            if (node is DocumentNode && !node.IsInView)
                                node.BringIntoView(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Color.Empty and Bold False drop the per-node overrides, so the tree's default appearance
        /// applies again.
        /// </summary>
        private void SetNodeTordalioUnactive(UltraTreeNode utn)
        {
            utn.Override.NodeAppearance.BackColor = Color.Empty;
            utn.Override.NodeAppearance.ForeColor = Color.Empty;
            utn.Override.SelectedNodeAppearance.BackColor = Color.Empty;
            utn.Override.SelectedNodeAppearance.ForeColor = Color.Empty;
            utn.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            utn.Override.SelectedNodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            // In ScanClientModusUD a page node is rebuilt from its CPage, looked up by the node
            // key, after the reset. Nothing is done when the page is not found.
            if (Context.SystemContext.Data.ScanClientModusUD && utn is PageNode)
            {
                CPage subFolder = _StackManager.GetPageFromID(utn.Key);
                if (subFolder != null)
                    InitPageNode(subFolder);
            }
        }
        private void SetNodeTordalioActive(UltraTreeNode utn)
        {
            // In ScanClientModusUD a page node is re-initialised from its CPage instead of getting
            // the layout colors. Folder and document nodes still take the colored branch.
            if (Context.SystemContext.Data.ScanClientModusUD && utn is PageNode)
            {
                CPage subFolder = _StackManager.GetPageFromID(utn.Key);
                if (subFolder != null)
                    InitPageNode(subFolder);
            }
            else
            {
                CTordalioNodeAppreance appreanceUpServer, appreanceDownServer;
                // The first out value styles the node when not selected and the second when
                // selected. The module decides which user layout they come from.
                GetTordalioNodeAppreances(out appreanceUpServer, out appreanceDownServer);
                utn.Override.NodeAppearance.ForeColor = appreanceUpServer.ForeColor_DMAE;
                utn.Override.NodeAppearance.BackColor = appreanceUpServer.BackGroundColor_DMAE;
                utn.Override.SelectedNodeAppearance.ForeColor = appreanceDownServer.ForeColor_DMAE;
                utn.Override.SelectedNodeAppearance.BackColor = appreanceDownServer.BackGroundColor_DMAE;
                // The bool from the layout is mapped to DefaultableBoolean. A false value sets
                // Bold False explicitly rather than leaving the default.
                utn.Override.NodeAppearance.FontData.Bold = appreanceUpServer.FontBold_DMAE ?
                    Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
                utn.Override.SelectedNodeAppearance.FontData.Bold = appreanceDownServer.FontBold_DMAE ?
                    Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
            }
        }
        private void GetTordalioNodeAppreances(out CTordalioNodeAppreance appreanceDefault, out CTordalioNodeAppreance appreanceSelected)
        {
            // Only the Dralalio module reads the UD layout. Every other module reads the UC
            // layout.
            if (Modul == UniarchModul.Dralalio)
            {
                appreanceDefault = Context.UserContext.Data.DocManLayoutUD.TordalioNodeAppreanceUD;
                appreanceSelected = Context.UserContext.Data.DocManLayoutUD.TordalioNodeAppreanceSelUD;
            }
            else
            {
                appreanceDefault = Context.UserContext.Data.DocManLayoutUC.TordalioNodeAppreanceUC;
                appreanceSelected = Context.UserContext.Data.DocManLayoutUC.TordalioNodeAppreanceSelUC;
            }
        }

        /// <summary>
        /// SetAktive ordnet eine Ordner-/ Dokument- und Seiten-Node als Aktive im Stapel zu.
        /// SetAktiv selektiert die erste Seite oder kopf-/fußzeilen Node des Aktiven Dokumentes.
        /// </summary>
        public void SetAktive(string FoderUId, string DocUId, int PagePos)
        {   // (Schnittstelle zum Bildbetrachter)
            // bDocSelectionIndikator = false
            // alteGemerkeNodes aushängen und Aussehen ridigieren
            // neue Node suchen, merken, aufhängen, Aussehen setzen
            // Node auf der Oberfläche anzeigen
            _bDocSelectionIndikator = false;
            // The old nodes must be restyled before the key list is cleared, otherwise they would
            // keep the active look.
            SetActivAppreanceByOldAktive(false);
            m_strlOldAktivNodeKeys.Clear();
            // Painting is suspended until EndUpdate, so the restyling and scrolling appear as one
            // change.
            ThmbTree.BeginUpdate();

            UltraTreeNode nFolder = ThmbTree.GetNodeByKey(FoderUId);
            // A key is stored only if the node found has the expected EventNodeType, so a document
            // id passed as folder id is ignored.
            if (nFolder != null && (nFolder as IEventNode).EventNodeType == UAContainerType.Folder)
            {
                m_strlOldAktivNodeKeys.Add(nFolder.Key);
            }
            UltraTreeNode nDoc = ThmbTree.GetNodeByKey(DocUId);
            if (nDoc != null && (nDoc as IEventNode).EventNodeType == UAContainerType.Document)
            {
                m_strlOldAktivNodeKeys.Add(nDoc.Key);
                int iPagePosIndexBase0 = -1;
                // PagePos -2 marks selection by document: it sets _bDocSelectionIndikator, which
                // changes the scrolling in SetActivAppreanceByOldAktive, and targets the first
                // page. Other values are 1-based, e.g. PagePos 3 gives index 2.
                if (PagePos == -2)
                {   // DTXLG selektiert/ fokussiert das aktive Dokument
                    _bDocSelectionIndikator = true;
                    iPagePosIndexBase0 = 0;
                }
                else
                {   // Schreibtisch
                    iPagePosIndexBase0 = PagePos - 1;
                }
                // Out-of-range positions store no page. Example: PagePos 5 on a 2-page document
                // gives index 4 > 1, and PagePos 0 gives -1, so only the folder and document are
                // highlighted.
                if (nDoc.HasNodes && iPagePosIndexBase0 <= nDoc.Nodes.Count - 1 && iPagePosIndexBase0 >= 0)
                {
                    UltraTreeNode nPage = nDoc.Nodes[iPagePosIndexBase0];
                    m_strlOldAktivNodeKeys.Add(nPage.Key);
                }


                // With DocSelectionBySetAktiv the tree selection is replaced by the document node
                // alone.
                if (Context.SystemContext.Data.DocSelectionBySetAktiv)
                { 
                    ThmbTree.SelectedNodes.Clear();
                    nDoc.Selected = true;
                }
            }

            // Styles the new keys and scrolls to the last one found.
            SetActivAppreanceByOldAktive(true);
            ThmbTree.EndUpdate();
        }

        /// <summary>
        /// SetAktive ordnet eine Ordner-/ Dokument- und Seiten-Node als Aktive im Stapel zu.
        /// </summary>
        private void SetAktive(string FoderUId, string DocUId, string PageUId)
        {   // (Schnittstelle zur Datenerfassung)
            // alteGemerkeNodes aushängen und Aussehen ridigieren
            // neue Node suchen, merken, aufhängen, Aussehen setzen
            // Node auf der Oberfläche anzeigen
            SetActivAppreanceByOldAktive(false);
            // Same sequence as the public overload, but the page is looked up by its own id.
            // _bDocSelectionIndikator is not reset here, so the scrolling follows the value left
            // by the last public call.
            m_strlOldAktivNodeKeys.Clear();
            ThmbTree.BeginUpdate();

            UltraTreeNode nFolder = ThmbTree.GetNodeByKey(FoderUId);
            if (nFolder != null && (nFolder as IEventNode).EventNodeType == UAContainerType.Folder)
            {
                m_strlOldAktivNodeKeys.Add(nFolder.Key);
            }
            UltraTreeNode nDoc = ThmbTree.GetNodeByKey(DocUId);
            if (nDoc != null && (nDoc as IEventNode).EventNodeType == UAContainerType.Document)
            {
                m_strlOldAktivNodeKeys.Add(nDoc.Key);
            }
            // The page key is stored only if the node really is a page.
            UltraTreeNode nPage = ThmbTree.GetNodeByKey(PageUId);
            if (nPage != null && (nPage as IEventNode).EventNodeType == UAContainerType.Page)
            {
                m_strlOldAktivNodeKeys.Add(nPage.Key);
            }

            SetActivAppreanceByOldAktive(true);
            ThmbTree.EndUpdate();
        }

        /// <summary>
        /// tsmi_StaplePages_Click ist Kontextmenu des Stapel und des Folders, die Selektierten Seiten werden als Dokument zusammengefasst.
        /// </summary>
        private void tsmi_StaplePages_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// tsmi_UnstapleDocs_Click ist Kontextmenu des einzelnen Dokumentes.
        /// </summary>
        private void tsmi_UnstapleDocs_Click(object sender, EventArgs e)
        {
            // Splits each selected document into single-page documents via UnstapleDocs.
            UnstapleDocs();
        }

        /// <summary>
        /// tsmiSplitDokument_Doc_Mult_Click ist Kontextmenu des Dokumentes bei Multiselection.
        /// </summary>
        private void tsmiSplitDokument_Doc_Mult_Click(object sender, EventArgs e)
        {
            UnstapleDocs();
        }

        /// <summary>
        /// UnstapleDocs, die selektierten Dokumente werden aus der Klammer genommen.
        /// </summary>
        private void UnstapleDocs()
        {
            // The active page id is remembered before the stack changes, so it can be restored
            // after the tree is rebuilt.
            Cursor = Cursors.WaitCursor;
            string strLastActivePageUId = _StackManager.ActivePageUid;
            // All splits run inside one BeginUpdate/EndUpdate of the stack, and the tree is
            // rebuilt once afterwards.
            _stapel.BeginUpdate();
            foreach (var itm in m_dicSelectedDocumentsExtra)
            {
                // The per-document result is discarded. Documents that cannot be split are simply
                // left as they are.
                _ = UnstapleDoc(itm.Value as DocumentNode);
            }
            _stapel.EndUpdate();
            buildTree();
            // The remembered page is restored only when both the current and the remembered active
            // page ids are non-empty.
            if (!string.IsNullOrEmpty(_StackManager.ActivePageUid) &&
                    !string.IsNullOrEmpty(strLastActivePageUId))
                _StackManager.ActivePageUid = strLastActivePageUId;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// UnstapleDoc ist Kontextmenu des einzelnen Dokumentes.
        /// </summary>
        private bool UnstapleDoc(DocumentNode docNode)
        {
            // A document with no pages or only one page cannot be split, so false is returned and
            // the stack is not touched.
            if (!docNode.HasNodes || docNode.Nodes.Count == 1 || docNode.Nodes.Count == 0)
            {
                return false;
            }
            Stopwatch stopWatchGesamt = new Stopwatch();
            stopWatchGesamt.Start();
            // The folder is found by the position of the document's parent node in
            // _stapel.ItemCollection. Tree folder order and collection order therefore have to
            // match.
            _stapel.SplitDocument((((IList<object>)_stapel.ItemCollection)[docNode.Parent.Index] as CFolder).Guid, docNode.DBUId);
            stopWatchGesamt.Stop();
            TimeSpan ElapsedTimeGesamt = stopWatchGesamt.Elapsed;
            // Formats the elapsed time as hh:mm:ss plus hundredths, e.g. 1234 ms gives
            // Milliseconds/10 = 23 and the text "00:00:01.23".
            string strZeit = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ElapsedTimeGesamt.Hours, ElapsedTimeGesamt.Minutes,
                ElapsedTimeGesamt.Seconds, ElapsedTimeGesamt.Milliseconds / 10);
            return true;
        }

        /// <summary>
        /// Combines pages into one document. For Document the visible pages of the selected
        /// documents are used, and for Page the unlocked selected pages. Other node types leave the
        /// dictionary empty and return early.
        /// </summary>
        private void StapleDocs(UAContainerType nodeType)
        {
            Cursor = Cursors.WaitCursor;
            string strLastActivePageUId = _StackManager.ActivePageUid;

            Dictionary<string, UltraTreeNode> pagesToStapleExtra = new Dictionary<string, UltraTreeNode>();

            switch (nodeType)
            {
                case UAContainerType.Document:
                    pagesToStapleExtra = GetDictVisibleULPagesFromULDocsSelection();
                    break;
                case UAContainerType.Page:
                    // This assigns the field itself, not a copy, so the Clear below also empties
                    // m_dicSelectedPagesExtraUnlocked.
                    pagesToStapleExtra = m_dicSelectedPagesExtraUnlocked;
                    break;
                case UAContainerType.NONE:
                    break;
                case UAContainerType.Stack:
                    break;
                case UAContainerType.Folder:
                    break;
                default:
                    break;
            }
            Stopwatch stopWatchGesamt = new Stopwatch();
            stopWatchGesamt.Start();
            // The keys are copied to an array before the dictionary is cleared, because
            // CombinePages needs them afterwards.
            string[] strarrKeys = new string[pagesToStapleExtra.Keys.Count];
            pagesToStapleExtra.Keys.CopyTo(strarrKeys, 0);
            if (strarrKeys.Length == 0)
            {
                Cursor = Cursors.Default;
                return;
            }
            pagesToStapleExtra.Clear();
            pagesToStapleExtra = null;
            // The tree selection is cleared before the stack changes.
            ThmbTree.SelectedNodes.Clear();
            _stapel.BeginUpdate();
            _stapel.CombinePages(strarrKeys);
            _stapel.EndUpdate();
            stopWatchGesamt.Stop();
            TimeSpan ts = stopWatchGesamt.Elapsed;
            string strZeit = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
            // The remembered active page is set back unconditionally, even if it was empty.
            _StackManager.ActivePageUid = strLastActivePageUId;
            Cursor = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// tsmi_Analyse_Click ist Kontextmenu des Folders
        /// </summary>
        private void tsmi_Analyse_Click(object sender, EventArgs e)
        {
            // Runs only when the context menu was opened on a node.
            if (m_cmsTreeOpenningNode != null)
            {
                UAContainerType tagTyp = (m_cmsTreeOpenningNode as IEventNode).EventNodeType;
                if (tagTyp == UAContainerType.Folder)
                {
                    // For a folder, the selection dictionary is replaced by one holding only the
                    // clicked folder, so the analysis covers exactly that folder.
                    m_dicSelectedFolderExtra = new Dictionary<string, UltraTreeNode>();
                    m_dicSelectedFolderExtra.Add(m_cmsTreeOpenningNode.Key, m_cmsTreeOpenningNode);
                }
                Analyse(tagTyp);
            }
        }
        private void Analyse(UAContainerType nodeType, bool bWithJob = false)
        {
            // Nothing happens unless at least one tree node is selected, whatever nodeType says.
            if (ThmbTree.SelectedNodes.Count > 0)
            {
                string strLastActivePageUId = _StackManager.ActivePageUid;
                switch (nodeType)
                {
                    case UAContainerType.NONE:
                        break;
                    case UAContainerType.Stack:
                        if (bWithJob)
                        {
                            // The job variant sends the Guid of every folder in the stack. The
                            // direct variant lets _stapel analyse everything itself.
                            string[] strFolderIds = ((IList<object>)_stapel.ItemCollection).Select(f => (f as CFolder).Guid).ToArray();
                            DoAnalyseFolderThroughJobSrv(strFolderIds);
                        }
                        else
                        {
                            _stapel.Analyse();
                        }
                        break;
                    case UAContainerType.Folder:
                        List<CFolder> folders = new List<CFolder>();
                        foreach (var itm in m_dicSelectedFolderExtra)
                        {
                            // Selected ids without a matching folder in the stack are skipped.
                            CFolder folder = _StackManager.GetFolderFromID(itm.Key);
                            if (folder != null)
                            {
                                folders.Add(folder);
                            }
                        }
                        if (bWithJob)
                        {
                            DoAnalyseFolderThroughJobSrv(folders.Select(f => f.Guid).ToArray());
                        }
                        else
                        {
                            _stapel.Analyse(folders.ToArray());
                        }
                        break;
                    case UAContainerType.Document:
                        break;
                    default:
                        break;
                }
            }
        }
        private void AnalyseWithJobs(UAContainerType nodeType)
        {
            // Same as Analyse, but stack and folder work goes to the job server through
            // DoAnalyseFolderThroughJobSrv.
            Analyse(nodeType, true);
        }
        private void DoDataExtraction(UAContainerType nodeType)
        {
            if (ThmbTree.SelectedNodes.Count > 0)
            {
                string strLastActivePageUId = _StackManager.ActivePageUid;
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        _stapel.DataExtraction();
                        break;
                    case UAContainerType.Folder:
                        // Folder extraction runs only when exactly one folder is selected and it
                        // is not of type DROP. That folder then becomes the active folder.
                        if (m_dicSelectedFolderExtra.Count == 1)
                        {
                            KeyValuePair<string, UltraTreeNode> itm = m_dicSelectedFolderExtra.First();
                            if (itm.Value is FolderNode && (itm.Value as FolderNode).FolderType != UAManagement.FolderTypes.DROP)
                            {
                                string strFolderUId = itm.Key;
                                CFolder folder = _stapel.GetFolderFromID(strFolderUId);
                                if (folder != null)
                                {
                                    folder.DataExtraction();
                                    _StackManager.ActiveFolderUid = strFolderUId;
                                }
                            }
                        }
                        break;
                    case UAContainerType.Document:
                        {
                            // Only unlocked selected documents are processed. With none, the
                            // method returns before any progress bar is started.
                            if (m_dicSelectedDocsExtraUnlocked.Count == 0)
                            {
                                return;
                            }
                            // The position and folder of the first selected document are
                            // remembered, so a document can be re-activated after processing.
                            int iDocIndexInFolder = 0;
                            string strFolderUId = "";
                            UltraTreeNode node = m_dicSelectedDocsExtraUnlocked.First().Value;
                            iDocIndexInFolder = node.Index;
                            strFolderUId = node.Parent.Key;
                            // The progress bar counts from 0 to the number of documents. Its id is
                            // needed for Step and Stop.
                            int iPbId = _StackManager.SystemContext.Resources.ProgressInfo.Start(2, 0, m_dicSelectedDocsExtraUnlocked.Count,
                                "Verarbeite Dokument", false);
                            foreach (var item in m_dicSelectedDocsExtraUnlocked)
                            {
                                CCapUDDocument doc = _StackManager.GetDocumentFromID(item.Key);
                                if (doc != null)
                                {
                                    doc.Analyse();
                                    // Cancel is checked after each document. The notice is shown
                                    // and the flag reset only when the bar id is 0, and the bar is
                                    // stopped before returning.
                                    if (_StackManager.SystemContext.Resources.ProgressInfo.CancelOperation)
                                    {
                                        if (iPbId == 0)
                                        {
                                            _StackManager.SystemContext.Resources.ProgressInfo.CancelOperation = false;
                                            _StackManager.SystemContext.Resources.MessageBox.Show("Die Datenextraktion wurde abgebrochen.", "Datenextraktion",
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        _StackManager.SystemContext.Resources.ProgressInfo.Stop(iPbId);
                                        return;
                                    }
                                    _StackManager.SystemContext.Resources.ProgressInfo.Step(iPbId, -1, doc.Name, true);
                                }
                            }
                            _StackManager.SystemContext.Resources.ProgressInfo.Stop(iPbId);
                            // Lets the UI process pending messages before the active document
                            // changes.
                            Application.DoEvents();
                            if (!string.IsNullOrEmpty(strFolderUId))
                            {
                                CFolder parent = _StackManager.GetFolderFromID(strFolderUId);
                                // The document now at the remembered index becomes active.
                                // Example: if the first selected document sat at index 2, the item
                                // at index 2 of that folder is activated after processing.
                                if (parent != null && iDocIndexInFolder >= 0 && iDocIndexInFolder < ((IList<object>)parent.ItemCollection).Count)
                                {
                                    CCapUDDocument doc = ((IList<object>)parent.ItemCollection)[iDocIndexInFolder] as CCapUDDocument;
                                    _StackManager.ActiveDocumentUid = doc.Guid;
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        public void TreeMoveUpdate(ObjectMovedEventArgs args)
        {
        }
        /// <summary>
        /// TreeModifiUpdate baut den Baum neu auf.
        /// </summary>
        public void TreeModifiUpdate(StackChangedEventArgs args)
        {
            buildTree();
        }
        /// <summary>
        /// TreeDocStateUpdate aktualisiert Zustand und Sichtbarkeit der Dokument-Node.
        /// </summary>
        public void TreeDocStateUpdate(DocStateChangedEventArgs args)
        {
            // Only nodes that exist and are documents are updated. Other ids are ignored.
            UltraTreeNode node = ThmbTree.GetNodeByKey(args.DocUID);
            if (node != null && (node as IEventNode).EventNodeType == UAContainerType.Document)
            {
                // The document state is read from the stack by the same id and copied onto the
                // node before it is redrawn.
                CCapUDDocument doc = _stapel.StackManager.GetDocumentFromID(args.DocUID);
                ThmbTree.BeginUpdate();
                (node as DocumentNode).ThumbDocFix = doc.DOCFIX;
                (node as DocumentNode).ReadOnly = doc.ReadOnly;
                DrowDocState(node, doc);
                // Filtered documents are hidden rather than removed, so the node and its key stay
                // in the tree.
                if (DocIsFiltered(doc))
                {
                    node.Visible = false;
                }
                else
                {
                    node.Visible = true;
                }
                // After a visibility change the hidden-document counter and the stack node text
                // are recalculated, inside the same update block.
                recalcUnvisibleDocCounter();
                SetStackNodeText();
                ThmbTree.EndUpdate();
            }
        }
        private void tsmi_SendDms_Click(object sender, EventArgs e)
        {
            // Sends the selected folders first, then the selected documents.
            SendDms(UAContainerType.Folder);
            SendDms(UAContainerType.Document);
        }
    }
}
