/*
 * A WinForms user control that stacks two document viewers in the same area: one shown from the
 * start and an archive viewer created hidden. InitializeControl must be called with a user context
 * before GetFolder runs, because GetFolder reads that stored context to build its stack managers.
 * On load, the visible viewer activates its first stapled document when it holds any. A helper
 * finds a file name not yet present in a directory by appending a three-digit counter. A loader
 * fetches a folder by container id from one module's system stack, then retries with module 1 if
 * the first try used module 0, or with module 0 otherwise.
 */
namespace WorkflowMonitorCtrl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Dralalio.Context;
    using Dralalio.UACommonUD;
    using Dralalio.Viewer.Controls.DocViewerCtrl;
    using Dralalio.Viewer.Controls.DocViewerCtrl.DocMultiView;

    using uidm = Intelligent.ImageDokuManagement;
    using Dralalio.UAExtFunctions;

    using Dralalio.UAAnnotations;
    using Dralalio.UAUtility;
    using uiwc = intelligent.Web.Common;

    public partial class CtrlWorkflowHeftViewer : UserControl
    {
        /// <summary>
        /// Set only by InitializeControl; GetFolder dereferences it.
        /// </summary>
        private CUserContext _usrContext;
        private readonly object _lock = new object();
        private WorkflowContainerInfo _info;

        private Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase _currentDocViewer;

        private System.ComponentModel.IContainer components;
        private Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase DocViewer;
        private Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer docViewerArchiv;

        /// <summary>
        /// Initializes a new instance of the <see cref="CtrlWorkflowHeftViewer"/> class.
        /// </summary>
        public CtrlWorkflowHeftViewer()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.CtrlWorkflowHeftViewer_Load);
        }

        private void CtrlWorkflowHeftViewer_Load(object sender, EventArgs e)
        {
            // SetActiveFile(0) is only called when at least one document exists; an empty viewer
            // is left untouched.
            if (this.DocViewer.GetHeftungsBarDocCount() > 0)
            {
                this.DocViewer.SetActiveFile(0);
            }
        }

        public void InitializeControl(common_cs.UniarchModul modul, CUserContext userContext)
        {
            _usrContext = userContext;

            // The visible viewer gets the SDEV module with no system or user context, yet its view
            // filter below uses the user context and ARCHIV; the archive viewer gets full context.
            this.DocViewer.SetContext(common_cs.UniarchModul.SDEV, null, null);
            this.DocViewer.AnnotationWindowVisible = false;
            this.DocViewer.IsEditMode = false;
            this.DocViewer.DocView.ShowPictureToolStrip = true;
            this.DocViewer.DocView.ToolSaveVisibility = false;
            this.DocViewer.DocView.ViewFilter = new DocumentViewer.ViewerFilter(this.DocViewer.DocView, userContext, common_cs.UniarchModul.ARCHIV);

            this.docViewerArchiv.SetContext(common_cs.UniarchModul.ARCHIV, userContext.Data.SystemContext, userContext);
            this.docViewerArchiv.AnnotationWindowVisible = false;
            this.docViewerArchiv.IsEditMode = false;
            this.docViewerArchiv.DocView.ShowPictureToolStrip = true;
            this.docViewerArchiv.DocView.ToolSaveVisibility = false;
            this.docViewerArchiv.DocView.ViewFilter = new DocumentViewer.ViewerFilter(this.docViewerArchiv.DocView, userContext, common_cs.UniarchModul.ARCHIV);
        }

        public WorkflowContainerInfo Info
        {
            get { return _info; }
            private set
            {
                _info = value;
            }
        }

        public DocViewerBase CurrentDocViewer
        {
            get { return _currentDocViewer; }
        }

        public string GetUniqueFileName(string DestinationName, string sDestinationDir)
        {
            return GetUniqueFileName(DestinationName, sDestinationDir, 0);
        }
        /// <summary>
        /// Recursive: builds a candidate, scans the directory, and on a match retries with index +
        /// 1. Example: with a.pdf and a(001).pdf present, "a.pdf" yields "a(002).pdf".
        /// Directory.GetFiles throws if the directory does not exist.
        /// </summary>
        public string GetUniqueFileName(string DestinationName, string sDestinationDir, int nStartIndex)
        {
            string resFileName = DestinationName;
            bool bExists = false;

            if (nStartIndex > 0)
            {
                // Only the bare file name is kept here, so any path in DestinationName is dropped
                // from index 1 on; "000" pads to three digits, so 7 gives "(007)".
                resFileName = Path.GetFileNameWithoutExtension(DestinationName) + "(" + nStartIndex.ToString("000") + ")" + Path.GetExtension(DestinationName);
            }

            foreach (string file in Directory.GetFiles(sDestinationDir))
            {
                // Plain == is an exact, case-sensitive comparison of file names.
                if (Path.GetFileName(file) == Path.GetFileName(resFileName))
                {
                    bExists = true;
                    break;
                }
            }
            if (bExists)
            {
                return GetUniqueFileName(DestinationName, sDestinationDir, nStartIndex + 1);
            }
            return resFileName;
        }

        private CFolder GetFolder(WorkflowContainerInfo info)
        {
            int iModulStack = -1;
            // When WF_MODUL equals 9, the stack module comes from SOURCE_MODUL instead.
            if (info.WF_MODUL == 9)
            {
                iModulStack = info.SOURCE_MODUL;
            }
            else
            {
                iModulStack = info.WF_MODUL;
            }

            CSystemStackManager f = new CSystemStackManager(_usrContext.Data.SystemContext, "5973916284575656", (common_cs.UniarchModul)iModulStack);
            CStack newLoadedStack = f.GetSystemStack(false);

            // The stack is registered, marked as structure-loaded and made active before the
            // folder is reloaded from the database.
            f.Add(newLoadedStack, true);
            newLoadedStack.IsStructLoaded = true;
            f.ActiveStackUid = newLoadedStack.Guid;

            if (newLoadedStack == null)
                throw new Exception("SystemStack nicht Initialisiert.");

            CFolder loadResult = newLoadedStack.ReloadFolderFromDB(info.CONTAINER_ID);

            // Second attempt with the other of modules 0 and 1, rebuilding the manager and stack
            // the same way.
            if (loadResult == null)
            {
                if (iModulStack == 0)
                    iModulStack = 1;
                else
                    iModulStack = 0;
                CSystemStackManager f1 = new CSystemStackManager(_usrContext.Data.SystemContext, "5973916284575656", (common_cs.UniarchModul)iModulStack);

                newLoadedStack = f1.GetSystemStack(false);

                f1.Add(newLoadedStack, true);
                newLoadedStack.IsStructLoaded = true;
                f1.ActiveStackUid = newLoadedStack.Guid;

                if (newLoadedStack == null)
                    throw new Exception("SystemStack nicht Initialisiert.");

                loadResult = newLoadedStack.ReloadFolderFromDB(info.CONTAINER_ID);
            }
            // Can be null when neither lookup found the container, so callers must handle null.
            return loadResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Runs whether disposing is true or false, before base disposal.
            this.DocViewer.Unload();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Both viewers fill the whole control; the archive viewer is added first and starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.DocViewer = new Dralalio.Viewer.Controls.DocViewerCtrl.DocViewerBase();
            this.docViewerArchiv = new Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer();
            this.SuspendLayout();
            // 
            // DocViewer
            // 
            this.DocViewer.ActiveTool = Dralalio.Common.Tool.IMAGESLIDE;
            this.DocViewer.AllowDrop = true;
            this.DocViewer.AlreadyExists = false;
            this.DocViewer.AnnoManagement = null;
            this.DocViewer.AnnotationWindowVisible = true;
            this.DocViewer.BitonalFilter = Dralalio.Common.Bitonal.GRAYSCALE;
            this.DocViewer.DesignMode = false;
            this.DocViewer.DisableItemContextMenu = false;
            this.DocViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocViewer.DockManagerConfig = "_DMdv.config";
            this.DocViewer.EnableHighlight = false;
            this.DocViewer.FullTextTabVisible = true;
            this.DocViewer.HeftCount = 0;
            this.DocViewer.IsDirty = false;
            this.DocViewer.IsEditMode = false;
            this.DocViewer.LenBlankPages = ((long)(0));
            this.DocViewer.Location = new System.Drawing.Point(0, 0);
            this.DocViewer.Modul = common_cs.UniarchModul.ANNO;
            this.DocViewer.Name = "DocViewer";
            this.DocViewer.OpenStaplingExternal = false;
            this.DocViewer.PanWindowVisible = false;
            this.DocViewer.PrintFilter = Dralalio.Common.PrintingModus.ANNOTATIONS;
            this.DocViewer.ProgressBar = null;
            this.DocViewer.ScanAutoRemoveBlanks = false;
            this.DocViewer.Size = new System.Drawing.Size(688, 531);
            this.DocViewer.StrAnnPath = "";
            this.DocViewer.StrBaseDir = "";
            this.DocViewer.StrDockViewerDMUserConfig = null;
            this.DocViewer.StrDokPath = "";
            this.DocViewer.STRGPressed = false;
            this.DocViewer.StrHeftID = "";
            this.DocViewer.StrHeftRootDir = "";
            this.DocViewer.StrThmbPath = "";
            this.DocViewer.StrTxtPath = "";
            this.DocViewer.TabIndex = 1;
            this.DocViewer.ViewFilter = Dralalio.Common.StandardView.NORMAL;
            this.DocViewer.ZoomMode = false;
            // 
            // docViewerArchiv
            // 
            this.docViewerArchiv.ActiveTool = Dralalio.Common.Tool.IMAGESLIDE;
            this.docViewerArchiv.AllowDrop = true;
            this.docViewerArchiv.AlreadyExists = false;
            this.docViewerArchiv.AnnoManagement = null;
            this.docViewerArchiv.AnnotationWindowVisible = true;
            this.docViewerArchiv.BitonalFilter = Dralalio.Common.Bitonal.GRAYSCALE;
            this.docViewerArchiv.DesignMode = false;
            this.docViewerArchiv.DisableItemContextMenu = false;
            this.docViewerArchiv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docViewerArchiv.DockManagerConfig = "_DMdv.config";
            this.docViewerArchiv.EnableHighlight = false;
            this.docViewerArchiv.FullTextTabVisible = true;
            this.docViewerArchiv.HeftCount = -1;
            this.docViewerArchiv.IsDirty = false;
            this.docViewerArchiv.IsEditMode = false;
            this.docViewerArchiv.LenBlankPages = ((long)(0));
            this.docViewerArchiv.Location = new System.Drawing.Point(0, 0);
            this.docViewerArchiv.Modul = common_cs.UniarchModul.ANNO;
            this.docViewerArchiv.Name = "docViewerArchiv";
            this.docViewerArchiv.OpenStaplingExternal = false;
            this.docViewerArchiv.PanWindowVisible = false;
            this.docViewerArchiv.PrintFilter = Dralalio.Common.PrintingModus.ANNOTATIONS;
            this.docViewerArchiv.ProgressBar = null;
            this.docViewerArchiv.ScanAutoRemoveBlanks = false;
            this.docViewerArchiv.Size = new System.Drawing.Size(688, 531);
            this.docViewerArchiv.StrAnnPath = "";
            this.docViewerArchiv.StrBaseDir = "";
            this.docViewerArchiv.StrDockViewerDMUserConfig = null;
            this.docViewerArchiv.StrDokPath = "";
            this.docViewerArchiv.STRGPressed = false;
            this.docViewerArchiv.StrHeftID = "";
            this.docViewerArchiv.StrHeftRootDir = "";
            this.docViewerArchiv.StrThmbPath = "";
            this.docViewerArchiv.StrTxtPath = "";
            this.docViewerArchiv.TabIndex = 2;
            this.docViewerArchiv.ViewFilter = Dralalio.Common.StandardView.NORMAL;
            this.docViewerArchiv.Visible = false;
            this.docViewerArchiv.ZoomMode = false;
            // 
            // CtrlWorkflowHeftViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.docViewerArchiv);
            this.Controls.Add(this.DocViewer);
            this.Name = "CtrlWorkflowHeftViewer";
            this.Size = new System.Drawing.Size(688, 531);
            this.ResumeLayout(false);
        }
    }
}
