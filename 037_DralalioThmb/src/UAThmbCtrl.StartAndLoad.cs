/*
 * Sets up and wires a thumbnail tree control with its tool strips and context menus. The
 * constructor builds the designer controls through InitializeUAThumb and flattens the tool strip
 * renderers. Start subscribes events, shows service-mode menu items and restyles the tree for
 * scan-client mode. The load handler attaches the draw filter, reads the preview zoom, builds the
 * context menus for the current module through BuildContextMenuStripsByModul (which runs
 * InitializeMenuStripsByModul before the visibility setters) and swaps in larger icons on high-DPI
 * screens. Other handlers remove or reinsert job-server menu items, show or hide the watcher
 * button by file count, and open one of two radial menus on touch-and-hold.
 */
using Infragistics.Win;
using Appearance = Infragistics.Win.Appearance;
using Infragistics.Win.UltraWinRadialMenu;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using UAManagement;

using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.Contract;
using Dralalio.Controls;
using Dralalio.Log;
using Dralalio.UACommonUD;
using Dralalio.Uas;
using Dralalio.UsL;
using Dralalio.Controls.Docking;
using common_cs;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        #region Schnittstelle IUAThmbCtrl

        /// <summary>
        /// Write-only: the value is only stored in _iSBAOption and cannot be read back through this
        /// interface.
        /// </summary>
        public int SBAOption
        {
            set { _iSBAOption = value; }
        }

        public CStackManager StapelManager
        {
            get { return _StackManager; }
            set { _StackManager = value; }
        }

        public UAThumbModus ThumbModus
        {
            get { return m_ThumbModus; }
            set { m_ThumbModus = value; }
        }

        public int StapelLOId
        {
            get { return m_StapelLOId; }
            set { m_StapelLOId = value; }
        }

        public CStack Stapel
        {
            get { return _stapel; }
            set { _stapel = value; }
        }

        public String StappelUId
        {
            get { return m_StappelUId; }
            set { m_StappelUId = value; }
        }

        public event EventHandler<CContextMenuEventArgs> ContextMenuAction;

        public event EventHandler ShowToolTipByPages_Changed;

        /// <summary>
        /// Keeps the dictionary and sums the file counts of all its lists. For example, two folders
        /// with 3 and 0 files give count 3, so the tooltip reads "... 3 Datei(en) ..." and the
        /// button is shown. An empty dictionary, or one whose lists are all empty, hides the button
        /// and clears its tooltip.
        /// </summary>
        public void AlertWatchFiles(Dictionary<string, List<string>> dicDirFiles)
        {
            _dicDirFiles = dicDirFiles;

            bool bVisible = true;
            string sTip = "";
            int count = 0;
            foreach (KeyValuePair<string, List<string>> kvp in dicDirFiles)
            {
                count = count + kvp.Value.Count;
            }

            if (count > 0)
            {
                sTip = string.Format("Überwachungspfade\n\n{0} Datei(en) zur Abholung bereit.", count);
                bVisible = true;
            }
            else
            {
                bVisible = false;
            }

            // With AutoToolTip left on, the item would show its Text as the tooltip, so it is
            // turned off for the file count text to appear.
            tsbWatcher.AutoToolTip = false;
            tsbWatcher.ToolTipText = sTip;
            tsbWatcher.Visible = bVisible;
            // Forces a repaint so the new visibility and tooltip take effect right away.
            tsbWatcher.Invalidate();
        }

        /// <summary>
        /// True as soon as the tree has at least one top-level node; nested nodes are not counted.
        /// </summary>
        public Boolean RootNodeExist
        {
            get
            {
                return (ThmbTree.Nodes.Count > 0);
            }
        }

        #endregion

        #region Memberdefinition

        #region AktivNode
        private List<String> m_strlOldAktivNodeKeys = new List<String>();
        private Point m_cmsTreeLocationPoint = new Point(0, 0);
        #endregion

        #region Objekt DropHightLightDrawfilter UltraTree_DropHightLight_DrawFilter
        /// <summary>
        /// Copied into the draw filter's EdgeSensitivity inside InitializeUAThumb, which the
        /// constructor runs after the field initializers. Changing this field later does not reach
        /// the filter.
        /// </summary>
        private int m_iRandSensit = 5;
        #endregion

        #region Drag Rectangle
        private System.Drawing.Point ptMouseDown = new System.Drawing.Point(0, 0);
        private System.Drawing.Point ptMouseDownOrig = new System.Drawing.Point(0, 0);
        /// Variable used to record the mouse's screen coordinates at mousedown
        private System.Drawing.Point ptMouseDownScreen = new Point(0, 0);
        /// Variable used to record the mouse's screen coordinates at mousemove
        private Point ptMouseMoveScreen = new Point(0, 0);
        #endregion

        #region Multi

        private TreeViewMultiSelect tvmsMultiSelect = TreeViewMultiSelect.Multi;
        private UltraTree_DropHightLight_DrawFilter_Class UltraTree_DropHightLight_DrawFilter = new UltraTree_DropHightLight_DrawFilter_Class();
        #endregion

        #region Skalierung

        /// <summary>
        /// Default preview zoom; the load handler replaces it with the user's PreviewZoom outside
        /// design mode.
        /// </summary>
        private int m_nFactor = 11;
        #endregion

        #region PreView

        private bool m_bThmbAllowRefresh = true;
        #endregion

        #endregion

        #region Utilities

        private Dictionary<string, Image> _dicMimeTypeImage = new Dictionary<string, Image>();
        private string m_lastToolTipNodeKey = "";
        /// <summary>
        /// One tooltip info object with empty text, attached to ThmbTree in InitializeUAThumb and
        /// shared for the whole tree rather than created per node.
        /// </summary>
        private UltraToolTipInfo m_tipInfo = new UltraToolTipInfo("", ToolTipImage.Default, "", DefaultableBoolean.True);

        #endregion

        #region Multiselection

        /// <summary>
        /// These dictionaries map string keys to tree nodes and all start empty.
        /// </summary>
        private Dictionary<String, UltraTreeNode> m_dic_currentSelection = new Dictionary<String, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedFolderExtra = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedFolderExtraReadOnly = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedDocumentsExtra = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedDocsExtraUnlocked = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedDocsExtraReadOnly = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedDocsExtraFixed = new Dictionary<string, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedPagesExtra = new Dictionary<String, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedPagesExtraUnlocked = new Dictionary<String, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedPagesExtraFixed = new Dictionary<String, UltraTreeNode>();
        private Dictionary<String, UltraTreeNode> m_dicSelectedPagesExtraReadOnly = new Dictionary<String, UltraTreeNode>();

        #endregion

        #region new Filter

        List<String> _lCustomFilterResult = new List<string>();

        #endregion

        #region RadialMenu

        private bool _bShowRadialMenu = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the two license models to the base component, then builds the controls. Rounded
        /// edges are turned off only for tool strips whose renderer is a
        /// ToolStripProfessionalRenderer; for any other renderer the cast gives null and the strip
        /// is left unchanged.
        /// </summary>
        public UAThmbCtrl() : base(new List<LicenseModel>{LicenseModel.TormelinPortal, LicenseModel.TormelinPortal_UDSearch}) 
        {
            this.InitializeUAThumb();
            ToolStripProfessionalRenderer ts;
            ts = toolStrip1.Renderer as ToolStripProfessionalRenderer;
            if (ts != null)
                ts.RoundedEdges = false;
            ts = toolStripCustomFilter.Renderer as ToolStripProfessionalRenderer;
            if (ts != null)
                ts.RoundedEdges = false;
        }

        #endregion

        #region Component Overrides & Standard Implements

        /// <summary>
        /// Subscribes events before anything else, then reads whether the user may view origins. In
        /// service mode, four otherwise hidden multi-select and document items are shown. In
        /// scan-client mode the control is restyled for touch use.
        /// </summary>
        protected override void Start()
        {
            SubscribeEvents();

            _bUserCanShowOrigin = CSysOrigin.CanViewOrigins(Context.UserContext);
            if (Context.SystemContext.Data.ServiceMode)
            {
                tsmiSetArchivedDoc_Mult.Visible = true;
                tsmiSetExportedDmsDoc_Mult.Visible = true;
                tsmiSetExportedFibuDoc_Mult.Visible = true;
                tsmiInserInToNewDocument_Doc.Visible = true;
            }

            if (Context.SystemContext.Data.ScanClientModusUD)
            {
                // The tool strip is removed from Controls and hidden between SuspendLayout and
                // ResumeLayout, so the layout is recalculated once rather than on each change.
                this.SuspendLayout();
                this.Controls.Remove(this.toolStrip1);
                toolStrip1.Visible = false;
                this.ResumeLayout();
                // Scan-client styling: a fuchsia hot-tracking border, 24x24 expansion images,
                // extra node spacing, a transparent selection background, no tree lines and
                // big-thumbnail mode.
                Appearance apper = new Appearance();
                ThmbTree.Override.HotTracking = DefaultableBoolean.True;
                apper.BorderColor = System.Drawing.Color.Fuchsia;
                ThmbTree.Override.HotTrackingNodeAppearance = apper;
                ThmbTree.ExpansionIndicatorImageCollapsed = global::Dralalio.Thmb.Properties.Resources.ColapsedDropBlau;
                ThmbTree.ExpansionIndicatorImageExpanded = global::Dralalio.Thmb.Properties.Resources.ExpadedDopBlau;
                ThmbTree.ExpansionIndicatorSize = new Size(24, 24);
                ThmbTree.Override.NodeSpacingAfter = 3;
                ThmbTree.Override.NodeSpacingBefore = 3;
                ThmbTree.Override.SelectedNodeAppearance.BackColor = System.Drawing.Color.Transparent;
                ThmbTree.ShowLines = false;
                // Sets the backing field directly; this has the same effect as the ThumbModus
                // property, whose setter only assigns.
                m_ThumbModus = UAThumbModus.BIGTHUMB;
                // The Leave and gesture handlers are attached only in scan-client mode. Because +=
                // adds a handler each time, running Start again would attach them twice.
                ThmbTree.Leave += new EventHandler(ThmbTree_Leave);
                this.ThmbTree.GestureStarting += new Infragistics.Win.Touch.GestureStartingHandler(this.ThmbTree_GestureStarting);
                this.ThmbTree.GestureQueryStatus += new Infragistics.Win.Touch.GestureQueryStatusHandler(this.ThmbTree_GestureQueryStatus);
                this.ThmbTree.GesturesEnabled = DefaultableBoolean.True;
            }
        }
        #endregion

        #region SystemContext_JobSrvAccessChanged

        private void SystemContext_WFSrvAccessChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region SystemContext_JobSrvAccessChanged
        /// <summary>
        /// When the job server is unreachable, all job-related items and their separators are
        /// removed and the method returns. Otherwise each item is put back only if it is missing,
        /// so repeated calls do not duplicate entries. Each job item's visibility follows whether
        /// its parent "send as" menu is enabled.
        /// </summary>
        private void SystemContext_JobSrvAccessChanged(object sender, EventArgs e)
        {
            if (!Context.SystemContext.Data.JobSrvAccessible)
            {
                RemooveToolStripItem(cmsFolderAlone, tsmiSendAsJob_Folder);
                RemooveToolStripItem(cmsDocumentAlone, tsmiSendAsJob_Doc);
                RemooveToolStripItem(cmsMultiSelect, tsmiSendAsJob_Doc_Mult);
                RemooveToolStripItem(cmsMultiSelect, tsmiSendAsJob_Folder_Mult);
                RemooveToolStripItem(cmsFolderAlone, tsmiJobServerFunctions_Folder);
                RemooveToolStripItem(cmsFolderAlone, tsSeparatorAfterJobServer_Folder);
                RemooveToolStripItem(cmsDocumentAlone, tsmiJobServerFunctions_Doc);
                RemooveToolStripItem(cmsDocumentAlone, tsSeparatorAfterJobServer_Doc);
                return;
            }

            // ContainsKey matches on the item's Name, so this check only works while the item is
            // named exactly as the literal string.
            if (!tsmiSendAs_Folder.DropDownItems.ContainsKey("tsmiSendAsJob_Folder"))
                this.tsmiSendAs_Folder.DropDownItems.Insert(1, this.tsmiSendAsJob_Folder);
            this.tsmiSendAsJob_Folder.Visible = this.tsmiSendAs_Folder.Enabled;

            if (!tsmiSendAs_Doc.DropDownItems.ContainsKey("tsmiSendAsJob_Doc"))
                this.tsmiSendAs_Doc.DropDownItems.Insert(1, this.tsmiSendAsJob_Doc);
            this.tsmiSendAsJob_Doc.Visible = this.tsmiSendAs_Doc.Enabled;

            if (!tsmiSendAs_Doc_Mult.DropDownItems.ContainsKey("tsmiSendAsJob_Doc_Mult"))
                this.tsmiSendAs_Doc_Mult.DropDownItems.Insert(1, this.tsmiSendAsJob_Doc_Mult);
            this.tsmiSendAsJob_Doc_Mult.Visible = this.tsmiSendAs_Doc_Mult.Enabled;

            // The function item and its separator are reinserted together, but only the function
            // item's presence is checked.
            if (!cmsFolderAlone.Items.ContainsKey(tsmiJobServerFunctions_Folder.Name))
            {
                // Both positions are read from tss02_Folder after the first insert. If
                // tss02_Folder is at index 5, the function item goes to 6, IndexOf still returns
                // 5, and the separator lands at 7, directly after it.
                cmsFolderAlone.Items.Insert(cmsFolderAlone.Items.IndexOf(tss02_Folder) + 1, tsmiJobServerFunctions_Folder);
                cmsFolderAlone.Items.Insert(cmsFolderAlone.Items.IndexOf(tss02_Folder) + 2, tsSeparatorAfterJobServer_Folder);
            }
            if (!cmsDocumentAlone.Items.ContainsKey(tsmiJobServerFunctions_Doc.Name))
            {
                cmsDocumentAlone.Items.Insert(cmsDocumentAlone.Items.IndexOf(tss03_Doc) + 1, tsmiJobServerFunctions_Doc);
                cmsDocumentAlone.Items.Insert(cmsDocumentAlone.Items.IndexOf(tss03_Doc) + 2, tsSeparatorAfterJobServer_Doc);
            }
        }
        #endregion

        #region InitializeUAThumb
        /// <summary>
        /// InitializeComponent must run first so the designer-created tree, tool strips and tooltip
        /// manager exist before they are configured.
        /// </summary>
        private void InitializeUAThumb()
        {
            this.InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif",
                   8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraToolTipManager1.SetUltraToolTip(this.ThmbTree, m_tipInfo);

            this.ThmbTree.Override.Multiline = DefaultableBoolean.True;
            // Only sets the sensitivity here; the filter itself is assigned to ThmbTree.DrawFilter
            // in the load handler, and only outside design mode.
            this.UltraTree_DropHightLight_DrawFilter.EdgeSensitivity = m_iRandSensit;

            ThmbTree.Font = new System.Drawing.Font("Microsoft Sans Serif",
                   8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Leaves the tree without a fixed context menu.
            ThmbTree.ContextMenuStrip = null;
        }//InitializeUAThumb

        #endregion

        #region ReactTouchAndHold
        /// <summary>
        /// Location must have a value, or .Value throws. The menu opens 200 px right of and 10 px
        /// above the given point, so (100, 300) becomes (300, 290). The other radial menu is hidden
        /// first if it is expanded, so at most one of the two is shown.
        /// </summary>
        private void ReactTouchAndHold(Point? Location, bool bIsDocNode)
        {
            Point ptLocation = new Point(Location.Value.X + 200, Location.Value.Y - 10);
            if (bIsDocNode)
            {
                if (radialMenuPage.Expanded)
                    radialMenuPage.Hide();
                radialMenuDocument.Expanded = true;
                radialMenuDocument.Show(ParentForm, ptLocation);
            }
            else
            {
                if (radialMenuDocument.Expanded)
                    radialMenuDocument.Hide();
                radialMenuPage.Expanded = true;
                radialMenuPage.Show(ParentForm, ptLocation);
            }
        }
        #endregion

        #region UAThmbCtrl_Load/OnUserContext_PropertyAppliedByView

        /// <summary>
        /// Reacts only to the "DocManLayout" property and reapplies the active appearance from the
        /// previously active nodes; any other property name is ignored.
        /// </summary>
        private void OnUserContext_PropertyAppliedByView(object sender, CContextPropertyAppliedEventArgs e)
        {
            if (e.PrpertyName == "DocManLayout")
            {
                SetActivAppreanceByOldAktive(true);
            }
        }

        private void UAThmbCtrl_Load(object sender, EventArgs e)
        {
            // The flag is set for the length of the load body and cleared at its end.
            _bIsInOnLoad = true;

            if (!DesignMode)
            {
                this.ThmbTree.DrawFilter = this.UltraTree_DropHightLight_DrawFilter;

                // Extended selection allows range and Ctrl selection of several nodes.
                ThmbTree.Override.SelectionType = SelectType.Extended;

                // Removes vertical spacing around nodes at the third level (index 2).
                ThmbTree.NodeLevelOverrides[2].NodeSpacingAfter = 0;
                ThmbTree.NodeLevelOverrides[2].NodeSpacingBefore = 0;

                m_nFactor = Context.UserContext.Data.PreviewZoom;
                // Needs the Modul value and the user context, so menus are built here in the load
                // handler rather than in the constructor.
                BuildContextMenuStripsByModul(Modul);

                // Replacement icons are set only when the factor is above 1, for example 1.5. At a
                // factor of 1 the designer icons stay as they are.
                float _magFactor = CDPI_AwareHelper.GetDPIFactor(this);

                if (_magFactor > 1)
                {
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.toolStripButtonClearCustomFilter, CDPI_AwareHelper.IconKey.FilterDel);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsb_Scannen, CDPI_AwareHelper.IconKey.Scanner);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsb_Hinzuladen, CDPI_AwareHelper.IconKey.Add);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbCollapseAll, CDPI_AwareHelper.IconKey.ArrowRight);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbExpandAll, CDPI_AwareHelper.IconKey.ArrowLinks);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsddb_ThumbSelect, CDPI_AwareHelper.IconKey.ToolTip);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbFilter, CDPI_AwareHelper.IconKey.FilterBlue);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbdJumpto, CDPI_AwareHelper.IconKey.JumpTo);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbWatcher, CDPI_AwareHelper.IconKey.FolderSearch);
                    CDPI_AwareHelper.SetIconByToolButton(_magFactor, this.tsbAppendSelectedToPreviousDoc, CDPI_AwareHelper.IconKey.PageAppend);
                }
            }

            _bIsInOnLoad = false;
        }

        /// <summary>
        /// The getter returns the stored flag. The setter also shows or hides the four matching
        /// menu items, so the flag and their visibility stay in step.
        /// </summary>
        public bool EnableKVK
        {
            get
            {
                return _EnableKVK;
            }

            set
            {
                _EnableKVK = value;
                tsmikVK_Doc.Visible = value;
                tsmikVK_Folder.Visible = value;
                tsmikVK_Stack.Visible = value;
                tsmikVK_Multi.Visible = value;
            }
        }

        #endregion

        #region InitializeMenuStripsByModul

        /// <summary>
        /// Users who may not send e-mail get every "send as e-mail" entry disabled, not hidden. The
        /// UD and UC modules then get their own labels and items.
        /// </summary>
        private void InitializeMenuStripsByModul(UniarchModul uaModul)
        {
            if (!Context.UserContext.Data.CanSendAsEMail)
            {
                tsmiSendAsEMail_Stack.Enabled = false;
                tsmiSendAsEMail_Folder.Enabled = false;
                tsmiSendAsEMail_Doc.Enabled = false;
                tsmiSendAsEMail_Page.Enabled = false;

                tsmiSendAsEMail_Folder_Mult.Enabled = false;
                tsmiSendAsEMail_Doc_Mult.Enabled = false;
                tsmiSendAsEMail_Page_Mult.Enabled = false;
            }

            if (uaModul == UniarchModul.UD)
            {
                // In UD the export labels refer to an index instead of the default wording.
                this.tsmiSetUnexportedFibuDoc_Mult.Text = "Exportkennung Index zurücksetzen";
                this.tsmiSetExportedFibuDoc_Mult.Text = "Exportkennung Index setzen";
                this.tsmi_FilterExportedFibu.Text = "Index exportiert";

                string strTXT = "Hinzufügen...";
                // In UD each "add" entry becomes a plain click item. Its dropdown opening handler
                // is unhooked and its sub-items are cleared, then it is wired to tsmiAdd_Click.
                tsmiAddPage_Stack.DropDownOpening -= this.tsmiAddPage_Stack_DropDownOpening;
                tsmiAddPage_Stack.DropDownItems.Clear();
                tsmiAddPage_Stack.Click += this.tsmiAdd_Click;
                tsmiAddPage_Stack.Text = strTXT;

                tsmiAdd_Folder.DropDownOpening -= this.tsmiAdd_Folder_DropDownOpening;
                tsmiAdd_Folder.DropDownItems.Clear();
                tsmiAdd_Folder.Click += this.tsmiAdd_Click;
                tsmiAdd_Folder.Text = strTXT;

                tsmiAdd_Doc.DropDownOpening -= this.tsmiAdd_Folder_DropDownOpening;
                tsmiAdd_Doc.DropDownItems.Clear();
                tsmiAdd_Doc.Click += this.tsmiAdd_Click;
                tsmiAdd_Doc.Text = strTXT;

                // The designer button is taken out and replaced by a new plain button at index 2,
                // named "tsddb_Hinzuladen", with the same click handler.
                this.toolStrip1.Items.Remove(this.tsb_Hinzuladen);
                ToolStripButton tsb = new ToolStripButton();
                tsb.DisplayStyle = ToolStripItemDisplayStyle.Image;
                tsb.Image = global::Dralalio.Thmb.Properties.Resources.Hinzuladen;
                tsb.ImageTransparentColor = System.Drawing.Color.Magenta;
                tsb.Name = "tsddb_Hinzuladen";
                tsb.Size = new System.Drawing.Size(29, 22);
                tsb.Text = "Dokument hinzuladen";
                tsb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                tsb.Click += this.tsb_Hinzuladen_Click;
                this.toolStrip1.Items.Insert(2, tsb);
            }

            if (uaModul == UniarchModul.UC)
            {
                if (Context.SystemContext.Data.OEM == OEM_TYPE.OEM_IMAKTIV)
                {
                    tsmiToAnalyze_Doc.Text = "Analysieren";
                    tsmiToAnalyze_Doc_Mult.Text = "Analysieren";
                    tsmiToAnalyzeActiveDoc_Page.Text = "Zugehörige Heftung analysieren";
                }

                // The stack transfer button is shown only when the user's transfer right is
                // neither NONE nor FROM_ALL.
                tsbtnStackTransfer.Visible = (Context.SystemContext.Data.StackTransferByUser != CSystemContextData.STACK_TRANSFER_RIGHTS.NONE)
                && (Context.SystemContext.Data.StackTransferByUser != CSystemContextData.STACK_TRANSFER_RIGHTS.FROM_ALL);
            }
        }

        #endregion

        #region BuildContextMenuStripsByModul

        /// <summary>
        /// Labels and enabled states are set first through InitializeMenuStripsByModul, then each
        /// of the five context menus gets its module-specific visibility; the document menu is
        /// built with false for its extra flag.
        /// </summary>
        private void BuildContextMenuStripsByModul(UniarchModul uaModul)
        {
            InitializeMenuStripsByModul(uaModul);
            SetContextMenuStripVisibilityByModul_cmsStack(uaModul);
            SetContextMenuStripVisibilityByModul_cmsFolderAlone(uaModul);
            SetContextMenuStripVisibilityByModul_cmsDocumentAlone(uaModul, false);
            SetContextMenuStripVisibilityByModul_cmsPageAlone(uaModul);
            SetContextMenuStripVisibilityByModul_cmsMultiSelect(uaModul);
        }

        #endregion
    }
}
