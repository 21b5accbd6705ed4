// Own code that the tree lacks: UADocManagerCtrl.UADocManager, the stack navigator of the capture
// instances (UCInstance, UDInstance: property UADocManager). Written from what those two call. It
// is the thumbnail tree Dralalio.Thmb.UAThmbCtrl (037) filled with the current stack of the stack
// manager: the members the instances call are the tree's own (IUAThmbCtrl) under the names they
// use, plus showing the current stack and keeping the tree's view mode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.Thmb;
using Dralalio.UACommonUD;

namespace UADocManagerCtrl
{
    public class UADocManager : UVComponent
    {
        private readonly UVComponent _TreeCtrl;
        private readonly IUAThmbCtrl _Tree;

        public UADocManager() : this(new UAThmbCtrl())
        {
        }

        // The navigator is allowed where its tree is.
        private UADocManager(UVComponent tree) : base(tree.AllowedLicenseModels.ToList())
        {
            _TreeCtrl = tree;
            _Tree = (IUAThmbCtrl)tree;
            _TreeCtrl.Dock = DockStyle.Fill;
        }

        public CStackManager StapelManager
        {
            get { return _Tree.StapelManager; }
            set { _Tree.StapelManager = value; }
        }

        public event EventHandler<CContextMenuEventArgs> ContextMenuAction
        {
            add { _Tree.ContextMenuAction += value; }
            remove { _Tree.ContextMenuAction -= value; }
        }

        public event EventHandler<CBeforeDocProcessingEventArgs> BeforeDocProcessing
        {
            add { _Tree.BeforeDocProcessing += value; }
            remove { _Tree.BeforeDocProcessing -= value; }
        }

        public event EventHandler<DocumentsSelectedEventArgs> DocumentsSelected
        {
            add { _Tree.DocumentsSelected += value; }
            remove { _Tree.DocumentsSelected -= value; }
        }

        /// <summary>Registered: the tree gets the same contexts, is shown (its loading reads the user's
        /// settings) and shows the current stack.</summary>
        protected override void Start()
        {
            // the tree knows the capture (UC) and the invoice stacks (UD; UDInstance registers it as UM_DOCAKT)
            _TreeCtrl.SetContext(Modul == UniarchModul.UC ? UniarchModul.UC : UniarchModul.UD, Context.SystemContext, Context.UserContext, Context.MandantContext);
            // the tree's loading reads its stack's type
            _Tree.Stapel = StapelManager?.GetCurrentStack();
            Controls.Add(_TreeCtrl);
            UpdateCurrentStapel();
        }

        /// <summary>Rebuilds the tree from the stack manager's current stack (empty without one).</summary>
        public void UpdateCurrentStapel()
        {
            CStack stack = StapelManager?.GetCurrentStack();
            _Tree.Stapel = stack;
            _Tree.StappelUId = stack?.Guid;
            _Tree.buildTree();
        }

        /// <summary>Keeps the tree's view mode in the user's settings.</summary>
        public void SaveNaviViewSettings()
        {
            if (SuccessfullRegistered && Context.UserContext != null)
                Context.UserContext.Data.THMB_ViewFilter = _Tree.ThumbModus.ToString();
        }

        public void OnStackCreated(string sStackUID)
        {
            if (StapelManager != null && sStackUID == StapelManager.ActiveStackUid)
                UpdateCurrentStapel();
        }

        /// <summary>Another stack shows that stack; then folder, document and page are selected.</summary>
        public void OnActiveObjectChangedArgs(ActiveObjectChangedArgs e)
        {
            if (!string.IsNullOrEmpty(e.StackUID) && e.StackUID != _Tree.StappelUId)
                UpdateCurrentStapel();
            _Tree.SetAktive(e.FolderUID, e.DocUID, e.PagePos);
        }

        public void OnDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            _Tree.TreeDocStateUpdate(e);
        }

        public void UpdateManager(StackChangedEventArgs e)
        {
            _Tree.UpdateTreeFromChangeArgs(e);
        }

        public void WatchFilesAlert(Dictionary<string, List<string>> dicDirFiles)
        {
            _Tree.AlertWatchFiles(dicDirFiles);
        }

        public bool CurrentStackHasFilteredDoc()
        {
            return _Tree.StackHasFilteredDoc();
        }

        public void ActiveStackResetSelection()
        {
            _Tree.ResetSelection();
        }

        public void SetNextVisibleDoc()
        {
            _Tree.SetNextVisableDoc();
        }

        public void SetNextVisibleUnlockedDoc()
        {
            _Tree.SetNextVisableUnlockedDoc();
        }

        public bool SetNextVisualPage(bool autoChangeDoc)
        {
            return _Tree.SetNextVisualPage(autoChangeDoc);
        }

        public bool SetPreviousVisualPage(bool autoChangeDoc)
        {
            return _Tree.SetPreviousVisualPage(autoChangeDoc);
        }

        public void SelectedDocsAsJobSenden()
        {
            _Tree.SelectedDocsAsJobSenden();
        }

        public bool SetSelectedDocs(List<string> strlDocIDs, bool bAddToCurrentSelection)
        {
            return _Tree.SetSelectedDocs(strlDocIDs, bAddToCurrentSelection);
        }

        public bool SetSelectedFolder(List<string> strlFolderIDs, bool bAddToCurrentSelection)
        {
            return _Tree.SetSelectedFolder(strlFolderIDs, bAddToCurrentSelection);
        }

        public bool SetSelectedPages(List<string> strlPageIDs, bool bAddToCurrentSelection)
        {
            return _Tree.SetSelectedPages(strlPageIDs, bAddToCurrentSelection);
        }

        public string[] GetSelectedDocIDs()
        {
            return _Tree.GetSelectedDocIDs();
        }

        public string[] GetSelectedFolderIDs()
        {
            return _Tree.GetSelectedFolderIDs();
        }

        public string[] GetSelectedPageIDs()
        {
            return _Tree.GetSelectedPageIDs();
        }

        public void SelectFirstDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            _Tree.SelectFirstDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectLastDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            _Tree.SelectLastDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectNextDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            _Tree.SelectNextDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }

        public void SelectPreviousDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            _Tree.SelectPreviousDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
        }
    }
}
