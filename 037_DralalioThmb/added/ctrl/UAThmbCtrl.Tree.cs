// Part of UAThmbCtrl that the first commit lacks: building the tree of stack, folders, documents and
// pages from the CStack, the look of document and page nodes, the document filter and the stored view
// mode. Written from the callers in the other UAThmbCtrl files (buildTree, TreeDocStateUpdate,
// SetNodeTordalioActive/Unactive, ThmbTree_MouseEnterElement, ThmbTree_KeyDown, Start).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using common_cs;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ToolTipLegende;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl
    {
        /// <summary>
        /// Builds the whole tree from the current stack: stack node, one folder node per CFolder, one
        /// document node per CCapUDDocument and one page node per CPage. Filtered documents are
        /// kept but hidden. Folders, documents and pages with a running job are disabled.
        /// </summary>
        private void buildTreePriv()
        {
            // A stack whose structure is not loaded yet (files added to it) is loaded before it is shown.
            if (_stapel != null && !_stapel.IsStructLoaded)
                _stapel.Reload();
            // The expansion of the nodes survives the rebuild; new folders are shown open.
            HashSet<string> known = new HashSet<string>();
            HashSet<string> expanded = new HashSet<string>();
            NodeEnumerator oldNodes = new NodeEnumerator(ThmbTree.Nodes);
            while (oldNodes.MoveNext())
            {
                known.Add(oldNodes.Current.Key);
                if (oldNodes.Current.Expanded)
                    expanded.Add(oldNodes.Current.Key);
            }
            ThmbTree.Nodes.Clear();
            m_StapelRootNode = null;
            _nUnvisibleDocCounter = 0;
            if (_stapel == null)
                return;

            StapelNode stackNode = new StapelNode();
            stackNode.Key = _stapel.Guid;
            stackNode.DBUId = _stapel.Guid;
            stackNode.Text = _stapel.Name ?? "";
            ThmbTree.Nodes.Add(stackNode);
            m_StapelRootNode = stackNode;

            int nFolders = 0, nDocs = 0;
            foreach (object oFolder in _stapel.ItemCollection)
            {
                CFolder folder = oFolder as CFolder;
                if (folder == null)
                    continue;
                nFolders++;
                FolderNode folderNode = new FolderNode();
                folderNode.Key = folder.Guid;
                folderNode.DBUId = folder.Guid;
                folderNode.Text = folder.Name ?? "";
                folderNode.FolderType = folder.FolderType;
                folderNode.HasError = folder.ERROR_FLAG != 0;
                folderNode.Enabled = string.IsNullOrEmpty(folder.WORKING_JOB_ID);
                stackNode.Nodes.Add(folderNode);

                foreach (object oDoc in folder.ItemCollection)
                {
                    CCapUDDocument doc = oDoc as CCapUDDocument;
                    if (doc == null)
                        continue;
                    nDocs++;
                    DocumentNode docNode = new DocumentNode();
                    docNode.Key = doc.Guid;
                    docNode.DBUId = doc.Guid;
                    docNode.Text = doc.Name ?? "";
                    docNode.ThumbDocFix = doc.DOCFIX;
                    docNode.ReadOnly = doc.ReadOnly;
                    docNode.Enabled = string.IsNullOrEmpty(doc.WORKING_JOB_ID);
                    folderNode.Nodes.Add(docNode);
                    if (doc.ReadOnly || (int)doc.GesperrtStatus == (int)EditingState.LOCKED)
                        folderNode.HasLocked = true;
                    DrowDocState(docNode, doc);
                    docNode.Visible = !DocIsFiltered(doc);

                    foreach (object oPage in doc.ItemCollection)
                    {
                        CPage page = oPage as CPage;
                        if (page == null || page.Data == null)
                            continue;
                        PageNode pageNode = new PageNode();
                        pageNode.Key = page.Data.SYS_ID;
                        pageNode.DBUId = page.Data.SYS_ID;
                        docNode.Nodes.Add(pageNode);
                        InitPageNode(pageNode, page);
                    }
                    if (expanded.Contains(docNode.Key) && docNode.HasNodes)
                        docNode.Expanded = true;
                }
                if ((!known.Contains(folderNode.Key) || expanded.Contains(folderNode.Key)) && folderNode.HasNodes)
                    folderNode.Expanded = true;
            }
            stackNode.MappenCounter = nFolders;
            stackNode.DokCounter = nDocs;
            stackNode.Expanded = true;
            recalcUnvisibleDocCounter();
            SetStackNodeText();
        }

        /// <summary>
        /// Sets text, tooltip data and image of the page node of page. The image is the thumbnail
        /// (small or big by m_nFactor) in the thumbnail modes, the page legend otherwise.
        /// </summary>
        private void InitPageNode(CPage page)
        {
            if (page == null || page.Data == null)
                return;
            InitPageNode(ThmbTree.GetNodeByKey(page.Data.SYS_ID) as PageNode, page);
        }

        private void InitPageNode(PageNode pageNode, CPage page)
        {
            if (pageNode == null)
                return;
            string sFileName = "";
            string sExt = "";
            if (page.DocFile != null && page.DocFile.Data != null)
            {
                sFileName = page.DocFile.Data.DATEINAME ?? "";
                sExt = page.DocFile.Data.EXTENSION ?? "";
                if (sExt.Length > 0 && !sExt.StartsWith("."))
                    sExt = "." + sExt;
                pageNode.ModifyDate = page.DocFile.Data.ERSTELLT;
                pageNode.SizeKB = (page.DocFile.Data.FILESIZE / 1024).ToString();
            }
            if (string.IsNullOrEmpty(Path.GetExtension(sFileName)))
                sFileName += sExt;
            pageNode.Extiension = sExt;
            pageNode.PagesDocFileName = sFileName;
            pageNode.Text = sFileName;
            pageNode.ThumbUId = page.ThumbFile != null && page.ThumbFile.Data != null ? page.ThumbFile.Data.SYS_ID : "";
            pageNode.FullTextFileUId = page.FullTextFile != null && page.FullTextFile.Data != null ? page.FullTextFile.Data.SYS_ID : "";
            pageNode.AnnoFileUId = page.AnnoFile != null && page.AnnoFile.Data != null ? page.AnnoFile.Data.SYS_ID : "";

            Image img = null;
            if (m_ThumbModus == UAThumbModus.NOTHUMB)
            {
                bool? bOrigin = null;
                if (_bUserCanShowOrigin)
                    bOrigin = !string.IsNullOrEmpty(page.Data.ORGINAL);
                img = CStateBox.BuildPageLegendeImg(this, bOrigin, !string.IsNullOrEmpty(pageNode.FullTextFileUId),
                    !string.IsNullOrEmpty(pageNode.AnnoFileUId), false);
            }
            else
            {
                int nFactor = m_ThumbModus == UAThumbModus.BIGTHUMB ? m_nFactor * 2 : m_nFactor;
                Image imgThmb = CHelpers.IsPicture(sExt) ? GetThumbFromUId(page.Data.SYS_ID, pageNode.Parent != null ? pageNode.Parent.Key : "") : null;
                if (imgThmb != null)
                    new CHelpers().GetThumb(imgThmb, 10 * nFactor, 14 * nFactor, out img);
                else if (!string.IsNullOrEmpty(sExt))
                    img = CHelpers.GetMimeThmb(sExt);
            }
            pageNode.Override.NodeAppearance.Image = img;
        }

        /// <summary>
        /// Copies the states of doc to the document node and draws its legend image (signal light,
        /// lock, export, archive, chain and the optional e-invoice, SEPA and error boxes).
        /// </summary>
        private void DrowDocState(UltraTreeNode node, CCapUDDocument doc)
        {
            DocumentNode docNode = node as DocumentNode;
            if (docNode == null || doc == null)
                return;
            docNode.LockedStat = (int)doc.GesperrtStatus;
            docNode.ArchivStat = (int)doc.ArchivStatus;
            docNode.ExportFibuStat = (doc.ExportStatus == ExportingState.FIBU_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) ? 1 : 0;
            docNode.ExportDMSStat = (doc.ExportStatus == ExportingState.DMS_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) ? 1 : 0;
            docNode.LightState = doc.SignalLightState;
            docNode.ReadOnly = doc.ReadOnly;
            docNode.ThumbDocFix = doc.DOCFIX;
            docNode.TipInfoText = doc.ERROR_FLAG != 0 ? "Das Dokument ist fehlerhaft." : "";

            ParamDocLegende legend = new ParamDocLegende();
            legend.nSignalState = (int)doc.SignalLightState;
            legend.nGesp = doc.ReadOnly ? 2 : ((int)doc.GesperrtStatus == (int)EditingState.LOCKED ? 1 : 0);
            legend.nExport = (int)doc.ExportStatus < 0 ? 0 : (int)doc.ExportStatus;
            legend.nArchiv = doc.ArchivStatus == ArchivingState.ARCHIVED ? 1 : 0;
            legend.bFixed = doc.DOCFIX;
            legend.bReadOnly = doc.ReadOnly;
            legend.bIsUC = Modul == UniarchModul.UC;
            legend.bChain = doc.HasChain;
            legend.WF_Anmerkung = doc.WF_HAS_USERNOTE ? (bool?)true : null;
            legend.ZUGFeRD = doc.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD ? (bool?)true : null;
            legend.XRechnung = doc.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG ? (bool?)true : null;
            if (doc.KositCountErr.HasValue || doc.KositCountWarn.HasValue)
                legend.KositCheck = doc.KositCountErr > 0 ? 1 : (doc.KositCountWarn > 0 ? 2 : 3);
            if (doc.SepaStatus != SEPA_State.UNDEFINED)
                legend.Sepa = (int)doc.SepaStatus;
            legend.ERAnno = doc.HasERAnno ? (bool?)true : null;
            legend.Error = doc.ERROR_FLAG != 0 ? (bool?)true : null;
            docNode.Override.NodeAppearance.Image = CStateBox.BuildDocLegendeImg(legend);
        }

        /// <summary>
        /// True when the document filter hides doc. The filter shows only the documents that have
        /// the checked states (as in CStack.GetStackStatistic); with the index filter on and a
        /// filter value typed, only documents of its result are shown.
        /// </summary>
        private bool DocIsFiltered(CCapUDDocument doc)
        {
            if (doc == null || _DocFilter == null)
                return false;

            if (_DocFilter.ArchivingState != ArchivingState.NONE && doc.ArchivStatus != _DocFilter.ArchivingState)
                return true;

            if (_DocFilter.ExportingState != ExportingState.NONE)
            {
                bool bFibu = doc.ExportStatus == ExportingState.FIBU_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED;
                bool bDms = doc.ExportStatus == ExportingState.DMS_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED;
                switch (_DocFilter.ExportingState)
                {
                    case ExportingState.NOT_EXPORTED: if (bFibu || bDms) return true; break;
                    case ExportingState.FIBU_EXPORTED: if (!bFibu) return true; break;
                    case ExportingState.DMS_EXPORTED: if (!bDms) return true; break;
                    case ExportingState.DMS_FIBU_EXPORTED: if (!bFibu || !bDms) return true; break;
                }
            }

            // Bits of the editing filter: 1 locked, 2 read-only, 4 fixed; a document with one of the
            // checked states is shown.
            int nEdit = (int)_DocFilter.EditingState;
            if (nEdit > 0)
            {
                bool bShow = ((nEdit & 1) != 0 && (int)doc.GesperrtStatus == (int)EditingState.LOCKED)
                    || ((nEdit & 2) != 0 && doc.ReadOnly)
                    || ((nEdit & 4) != 0 && doc.DOCFIX);
                if (!bShow)
                    return true;
            }

            switch (_DocFilter.SignalLightState)
            {
                case StackFilterLightState.RED:
                case StackFilterLightState.YELLOW:
                case StackFilterLightState.GREEN:
                    if ((int)doc.SignalLightState != (int)_DocFilter.SignalLightState) return true;
                    break;
                case StackFilterLightState.REDYELLOW:
                    if (doc.SignalLightState == ThumbSLightState.GREEN) return true;
                    break;
                case StackFilterLightState.REDGREEN:
                    if (doc.SignalLightState == ThumbSLightState.YELLOW) return true;
                    break;
                case StackFilterLightState.GREENYELLOW:
                    if (doc.SignalLightState == ThumbSLightState.RED) return true;
                    break;
            }

            if (_DocFilter.DocContainerType.HasValue)
            {
                bool bZugferd = doc.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD;
                bool bXRechnung = doc.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG;
                switch (_DocFilter.DocContainerType.Value)
                {
                    case StackFilterDocContainerArt.ZUGFeRD: if (!bZugferd) return true; break;
                    case StackFilterDocContainerArt.XRechnung: if (!bXRechnung) return true; break;
                    case StackFilterDocContainerArt.Both: if (!bZugferd && !bXRechnung) return true; break;
                }
            }

            if (_DocFilter.ShowCustomFilter && !string.IsNullOrWhiteSpace(toolStripTextBoxCustomFilter.Text)
                && !_lCustomFilterResult.Contains(doc.Guid))
                return true;

            return false;
        }

        /// <summary>
        /// Counts the hidden document nodes of the tree.
        /// </summary>
        private void recalcUnvisibleDocCounter()
        {
            int nCount = 0;
            foreach (UltraTreeNode node in GetDictAllDocsFromStack().Values)
            {
                if (!node.Visible)
                    nCount++;
            }
            _nUnvisibleDocCounter = nCount;
        }

        /// <summary>
        /// Stack node text: stack name and, when the filter hides documents, how many.
        /// </summary>
        private void SetStackNodeText()
        {
            if (m_StapelRootNode == null || _stapel == null)
                return;
            string sText = _stapel.Name ?? "";
            if (_nUnvisibleDocCounter > 0)
                sText += string.Format(" ({0} ausgeblendet)", _nUnvisibleDocCounter);
            m_StapelRootNode.Text = sText;
        }

        /// <summary>
        /// Loads the thumbnail of the page dbuid from its thumb file item; null if there is none.
        /// </summary>
        private Image GetThumbFromUId(string dbuid, string folderUid)
        {
            CPage page = _StackManager != null ? _StackManager.GetPageFromID(dbuid) : null;
            if (page == null || page.ThumbFile == null)
                return null;
            try
            {
                UA_BYTEFILE file = page.ThumbFile.GetFile();
                if (file == null || file.FileBytes == null || file.FileBytes.Length == 0)
                    return null;
                using (MemoryStream ms = new MemoryStream(file.FileBytes))
                using (Image img = Image.FromStream(ms))
                    return new Bitmap(img);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Selects every visible folder, document and page node (Ctrl+A).
        /// </summary>
        private void SelectAllVisible()
        {
            if (m_StapelRootNode == null)
                return;
            List<UltraTreeNode> nodes = new List<UltraTreeNode>();
            NodeEnumerator enumerator = new NodeEnumerator(m_StapelRootNode.Nodes);
            while (enumerator.MoveNext())
            {
                UltraTreeNode node = enumerator.Current;
                if (node.Visible && node.Enabled && (node.Parent == null || node.Parent.Visible))
                    nodes.Add(node);
            }
            ThmbTree.SelectedNodes.AddRange(nodes, true);
            UpdateExtraDictsAndCMSs(ThmbTree.SelectedNodes);
        }

        /// <summary>
        /// Reads the stored view mode (THMB_ViewFilter) and checks the matching menu item.
        /// </summary>
        private void LoadThmbViewFilter()
        {
            UAThumbModus modus;
            if (!Enum.TryParse(Context.UserContext.Data.THMB_ViewFilter ?? "", true, out modus))
                modus = m_ThumbModus;
            // The scan client always shows big thumbnails (set in Start).
            if (!Context.SystemContext.Data.ScanClientModusUD)
                m_ThumbModus = modus;
            bool bToolTips = Context.UserContext.Data.ShowToolTipByPages;
            tsmi_WithBigThumb.Checked = m_ThumbModus == UAThumbModus.BIGTHUMB;
            tsmi_WhithSmallThumb.Checked = m_ThumbModus == UAThumbModus.SMALLTHUMB;
            tsmi_Without_Thmb.Checked = m_ThumbModus == UAThumbModus.NOTHUMB && bToolTips;
            tsmi_Without_Thmb_Without_Tooltip.Checked = m_ThumbModus == UAThumbModus.NOTHUMB && !bToolTips;
        }

        /// <summary>
        /// Hooks the control to the context events it reacts to (job and workflow server access,
        /// applied user layout).
        /// </summary>
        private void SubscribeEvents()
        {
            Context.SystemContext.JobSrvAccessChanged += SystemContext_JobSrvAccessChanged;
            Context.SystemContext.WFSrvAccessChanged += SystemContext_WFSrvAccessChanged;
            Context.UserContext.PropertyAppliedByView += OnUserContext_PropertyAppliedByView;
        }
    }
}
