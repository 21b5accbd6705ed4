/*
 * Declares a control contract built around Infragistics UltraTree nodes. It exposes the current
 * stack object, its manager and identifiers, a multi-select mode and a thumb mode. It raises five
 * events, for document processing, context-menu actions, document selection, tooltip changes and
 * stack transfer. Its methods build and update the tree, move between documents and pages, and get
 * or set selected IDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb {
    public interface IUAThmbCtrl {
        bool EnableKVK { get; set; }
        /// <summary>
        /// Read-only here; its values come from TreeViewMultiSelect.
        /// </summary>
        TreeViewMultiSelect MultiSelect { get; }
        bool RootNodeExist { get; }
        /// <summary>
        /// Has only a setter, so callers cannot read the value back through this interface.
        /// </summary>
        int SBAOption { set; }
        CStack Stapel { get; set; }
        int StapelLOId { get; set; }
        CStackManager StapelManager { get; set; }
        string StappelUId { get; set; }

        UAThumbModus ThumbModus { get; set; }

        event EventHandler<CBeforeDocProcessingEventArgs> BeforeDocProcessing;

        event EventHandler<CContextMenuEventArgs> ContextMenuAction;

        event EventHandler<DocumentsSelectedEventArgs> DocumentsSelected;

        event EventHandler ShowToolTipByPages_Changed;

        event EventHandler OnStackTransfer;

        /// <summary>
        /// Takes string keys, each mapped to a list of strings.
        /// </summary>
        void AlertWatchFiles(Dictionary<string, List<string>> dicDirFiles);

        void buildTree();

        void Classify(UAContainerType nodeType);

        void DisposeRessources();

        /// <summary>
        /// These three getters return the selected IDs as string arrays, one per node kind.
        /// </summary>
        string[] GetSelectedDocIDs();

        string[] GetSelectedFolderIDs();

        string[] GetSelectedPageIDs();

        bool IsTreeNodeSelected(UltraTreeNode tn);

        void Jump2FirstPageIn(UAContainerType nodeType);

        void Jump2LastPageIn(UAContainerType nodeType);

        /// <summary>
        /// Unlike the SetSelected methods, this takes an array plus the sender and returns nothing.
        /// </summary>
        void MarkDocumentsAsSelected(object sender, string[] documentIDs, bool bAddToCurrentSelection);

        void PageDown();

        void PageUp();

        void RebuildFoldersWithWorkingAutoJobFunc(string[] sArrFoldersIDs);

        void ReloadDocFilter();

        void ResetSelection();

        void SelectedDocsAsJobSenden();

        /// <summary>
        /// The four Select*Document methods share these five skip flags, in the same order.
        /// </summary>
        void SelectFirstDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported);

        void SelectLastDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported);

        void SelectNextDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported);

        void SelectPreviousDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported);

        void SetAktive(string FoderUId, string DocUId, int PagePos);

        void SetNextVisableDoc();

        void SetNextVisableUnlockedDoc();

        void SetNextVisualPage();

        /// <summary>
        /// This overload takes autoChangeDoc and returns a bool; the parameterless overload returns
        /// nothing.
        /// </summary>
        bool SetNextVisualPage(bool autoChangeDoc);

        bool SetPreviousVisualPage(bool autoChangeDoc);

        void SetPreviousVisualPage();

        void SetPrevousVisualDoc();

        /// <summary>
        /// Each SetSelected method takes a list of IDs and a flag for adding to the current
        /// selection, and returns a bool.
        /// </summary>
        bool SetSelectedDocs(List<string> strlDocIDs, bool bAddToCurrentSelection);

        bool SetSelectedFolder(List<string> strlFolderIDs, bool bAddToCurrentSelection);

        bool SetSelectedPages(List<string> strlPageIDs, bool bAddToCurrentSelection);

        bool StackHasFilteredDoc();

        bool StapelHasChildren();

        /// <summary>
        /// The update methods take the event-args types for document-state changes, stack changes
        /// and object moves.
        /// </summary>
        void TreeDocStateUpdate(DocStateChangedEventArgs args);

        void TreeModifiUpdate(StackChangedEventArgs args);

        void TreeMoveUpdate(ObjectMovedEventArgs args);

        bool UpdatePage(string sPageUid);

        void UpdateTreeFromChangeArgs(StackChangedEventArgs evArgs);

        void UpdateTreeShowToolTipByPages();
    }
}
