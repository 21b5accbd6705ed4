/*
 * Hosts a page viewer: an Infragistics explorer bar (HeftungsBar) lists the page files of one
 * stapling, documentControl1 shows the selected page, and an annotation toolbar sits in a dock
 * pane managed by ultraDockManager1. CreateStaplingDirs or CreateDirLoadData first lays out a
 * working folder tree (_ocrin, _ocrout, thmb, rdata) and stores its paths in the path fields,
 * which the page, export and OCR methods read. Pages arrive through AddFile, Scannen or LoadPages.
 * Selecting one runs HeftungsBar_ItemClick, which fetches a missing page from the archive via
 * Index.dat, loads the file, its .ann notes and OCR text, and repaints the thumbnail marks. Start
 * must run before annotation or printing work, because it creates AnnoManagement and AnnoToolBar
 * and applies the start parameters to the dock panes; the remaining methods export the page list
 * by mail, ZIP, PDF or print, run OCR, and persist the list to PAGES.XML.
 */
using Infragistics.Win.AppStyling;
namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    using System;
    using System.Data.Odbc;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinProgressBar;
    using System.IO;
    using System.Collections;
    using common_cs;
    using Dralalio.Common;
    using System.Drawing.Printing;
    using Dralalio.UACommonUD;
    using Dralalio.UACommonUD.UADocPrinter;
    using UAManagement;
    using Dralalio.Common.Dlg;
    
    using System.ComponentModel;
    using Dralalio.UAAnnotations;
    using UAManagement.Interfaces;
    using UAManagement.Helpers;
    using Dralalio.UACommon;
    using System.Collections.Generic;
    using System.Linq;
    using GdPicture;
    using System.Xml.Xsl;

    public partial class DocViewerBase : UVComponent
    {
        #region private members
        private delegate void UpdateDelegate();
        /// <summary>
        /// Backing store of StrDockViewerDMUserConfig.
        /// </summary>
        private String m_strDockManagerDockViewerConfig;
        /// <summary>
        /// Creation time of the first file added to an empty page bar. AddFile records it through
        /// the virtual SetFirstFileCreateTime, so derived viewers can override how it is kept.
        /// </summary>
        protected DateTime _dtFirstFileCreationTime;
        /// <summary>
        /// Start-up window layout. ApplyStartParamOnWindows, called at the end of Start, reads its
        /// members without a null check, so WindowStartParams must be assigned before Start runs.
        /// </summary>
        protected DocViewerStartParam _startParam;
        /// <summary>
        /// When true, CreateDropDownMenuOrigins returns the bar's menu without adding the origin
        /// entry.
        /// </summary>
        protected bool _DisableItemContextMenu;
        /// <summary>
        /// Page limit for scanning: Scannen stops acquiring once the bar holds exactly this many
        /// items. The constructor appends this value to strMessage_MAX_FILES once, so a later
        /// change is not reflected in the message.
        /// </summary>
        protected int MAX_FILES = 2000;
        /// <summary>
        /// Text shown when the limit is hit; after construction it ends with the limit in
        /// parentheses, for example "(2000)".
        /// </summary>
        protected String strMessage_MAX_FILES = "Die maximale Anzahl von Dokumenten ist erreicht.";
        /// <summary>
        /// File name suffix for the dock layout configuration, exposed through DockManagerConfig.
        /// </summary>
        protected string _DockManagerConfig = "_DMdv.config";
        private ArrayList alFiles = new ArrayList();
        /// <summary>
        /// Raised with this viewer as sender when the mouse pointer enters the annotation toolbar.
        /// </summary>
        public event DocViewerBase.AnnotationWndSelected AnnoWndSelected;
        /// <summary>
        /// Raised with false when the annotation pane is hidden, and with true or false when a page
        /// is selected, depending on the loaded file type.
        /// </summary>
        public event DocViewerBase.AnnotationWndStatus AnnoWndStatus;

        /// <summary>
        /// Backing flag of EnableHighlight.
        /// </summary>
        private bool m_bEnableHighlight;
        /// <summary>
        /// Index field values that EnableHighlight and HeftungsBar_ItemClick mark in the page; null
        /// means nothing is highlighted.
        /// </summary>
        protected List<string> m_selIndexFieldsValue;
        /// <summary>
        /// HeftID (ohne Ext_).
        /// </summary>
        protected string m_strHeftID = string.Empty;
        /// <summary>
        /// Root of the working folder tree for the current stapling. CreateStaplingDirs and
        /// CreateDirLoadData set it and derive the other path fields from it.
        /// </summary>
        protected string strHeftRootDir = string.Empty;
        /// <summary>
        /// Thumbnail folder (root\thmb). It also holds Index.dat, the ordered page list that
        /// GetFileFromName reads.
        /// </summary>
        private string m_strThmbPath = string.Empty;
        /// <summary>
        /// OCR text folder (root\_ocrout), with one .txt per page, named after the page file.
        /// </summary>
        protected string m_strTxtPath = string.Empty;
        /// <summary>
        /// Index data folder (root\rdata); DeleteCurrentFile removes a page's .ix2 file from here.
        /// </summary>
        protected string m_strIdxPath = string.Empty;
        /// <summary>
        /// Page file folder (root\_ocrin). CreateDirLoadData leaves a trailing backslash on it, and
        /// the plain string concatenations in LoadPages, GetDocListDisplay and
        /// GetCurrentImageFileName rely on that backslash.
        /// </summary>
        protected string m_strDokPath = string.Empty;
        /// <summary>
        /// Folder that holds PAGES.XML for SavePages, LoadPages and Unload.
        /// </summary>
        private string m_sBaseDir = string.Empty;
        /// <summary>
        /// Annotation folder; both directory builders point it at the same rdata folder as
        /// m_strIdxPath.
        /// </summary>
        private string m_strAnnPath = string.Empty;
        protected string strFilename = string.Empty;
        List<String> strlFilesIndexDat = new List<string>();
        protected bool isDirty;
        /// <summary>
        /// Area OCR selection; Viewer_KeyUp aborts and drops it once it is no longer in selection
        /// mode.
        /// </summary>
        private ImageTextRipper m_AreaOCR;
        /// <summary>
        /// Created in Start together with the annotation toolbar. It is null before Start, which is
        /// why ClearAnnotations and DesignMode check for null.
        /// </summary>
        protected Dralalio.UAAnnotations.UAAnnoManagement annoManagement;
        /// <summary>
        /// Toolbar made by annoManagement.CreateDefaultToolbar and docked to fill the Annotations
        /// container.
        /// </summary>
        protected Dralalio.UAAnnotations.UAAnnoToolBar AnnoToolBar;
        /// <summary>
        /// Stamp image folder; Start appends "Res\Stamp\" to whatever value it holds at that
        /// moment.
        /// </summary>
        protected string strStampPicturePath;
        protected PrintDocument _printDocument;
        /// <summary>
        /// Archive document ID. HeftungsBar_ItemClick uses it to fetch index XML data that it
        /// passes to the viewer together with the page.
        /// </summary>
        protected string _DocUID;
        /// <summary>
        /// Folder that scanned images are written to; Scannen sets it on every call.
        /// </summary>
        protected string ScanPath;
        /// <summary>
        /// Created empty in Start.
        /// </summary>
        protected List<string> strScanFiles;
        /// <summary>
        /// Backing flag of ScanAutoRemoveBlanks.
        /// </summary>
        protected bool _ScanAutoRemoveBlanks;
        /// <summary>
        /// Origin records for the pages. Their Result entries carry a 1-based Page_Pos, which
        /// UpdateControl, UpdateControls and the context menu handler compare with the item index +
        /// 1.
        /// </summary>
        protected SysOriginInfos[] _originInfos;
        /// <summary>
        /// Must be true for the group context menu to offer the origin entry.
        /// </summary>
        protected bool CanViewOrigins;
        /// <summary>
        /// Index of the item under the last group right-click, kept for the origin lookup.
        /// </summary>
        private int _nClickedItem;
#region public properties
        public DocViewerStartParam WindowStartParams
        {
            get { return _startParam; }
            set { _startParam = value; }
        }
        public void DisableTabMoving()
        {
            documentControl1.DisableTabMoving();
        }
        /// <summary>
        /// The only effect in this class is that, when true, CreateDropDownMenuOrigins does not add
        /// the origin entry. Right-clicks on item areas get no menu regardless of this flag.
        /// </summary>
        [System.ComponentModel.Category("Viewer")]
        [System.ComponentModel.Description("Ruft die Eigenschaft DisableItemContextMenu ab oder legt diese fest. Steuert das Verhalten ob das Contextmenu bei einem rechts Klick angezeigt wird. (Die Benutzerrechte überlagern diese Einstellung: CanSendAsEMail, CanExport, Originale)")]
        [System.ComponentModel.Browsable(true)]
        public bool DisableItemContextMenu
        {
            get
            {
                return _DisableItemContextMenu;
            }
            set
            {
                _DisableItemContextMenu = value;
            }
        }
        /// <summary>
        /// Ruft ab oder legt fest, ob der Index mit Hintergrundfarbe hinterlegt wird.
        /// </summary>
        public bool EnableHighlight
        {
            get { return m_bEnableHighlight; }
            set 
            { 
                m_bEnableHighlight = value;
                // Setting true redraws the highlights at once from m_selIndexFieldsValue, with a
                // null file argument so that the checked page's text file is used. With a null
                // list this only clears earlier highlights.
                if (value)
                    HighlightIndexFieldValues(m_selIndexFieldsValue, null);
                else
                    DeleteHighlightedIndexFields();
            }
        }
        [System.ComponentModel.Browsable(false)]
        public Dralalio.UAAnnotations.UAAnnoManagement AnnoManagement
        {
            get
            {
                return annoManagement;
            }
            set
            {
                annoManagement = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public ImageViewerControl.FindDialog FindDialog
        {
            get
            {
                return documentControl1.FindDialog;
            }
        }
#endregion

        /// <summary>
        /// Raises AnnoWndSelected with this control as sender, but only when there is a subscriber.
        /// </summary>
        protected void OnAnnoWndSelected()
        {
            if (AnnoWndSelected != null)
                AnnoWndSelected(this);
        }

        /// <summary>
        /// Reflects the annotation manager's Design flag rather than the designer-hosting state. It
        /// reads false, and ignores writes, while AnnoManagement is null, that is before Start.
        /// ViewFilter consults it to skip fitting while annotations are being designed.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return null != AnnoManagement && AnnoManagement.Design;
            }
            set
            {
                if (null != AnnoManagement)
                    AnnoManagement.Design = value;	
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string DockManagerConfig
        {
            get
            {
                return _DockManagerConfig;
            }
            set
            {
                _DockManagerConfig = value;
            }
        }

        protected String StampPicturePath
        {
            get
            {
                return strStampPicturePath;
            }
            set
            {
                strStampPicturePath = value;
            }
        }
        protected String[] strAnnotationsMenuItems = new string[] {	"Genehmigt",
																	 "Zugeordnet",
																	 "Geprüft",
                                                                     "Anwaltsgeheimnis",
																	 "Kopie",
																	 "Entwurf",
																	 "Verlängert",
																	 "Fax",
																	 "Gefaxt",
																	 "Wichtig",
																	 "Rechnung",
																	 "Notiz",
																	 "Amtlich",
																	 "Archiviert",
																	 "Bezahlt",
																	 "Übermittelt",
																	 "Ausstehend",
																	 "Verarbeitet",
																	 "Erhalten",
																	 "Abgelehnt",
																	 "Freigabe",
																	 "Geschickt",
																	 "Geliefert",
																	 "Einspruch",
																	 "Dringend",
																	 "Ungültig"};
        [System.ComponentModel.Browsable(false)]
        public bool IsDirty {
            get {
                return isDirty;
            }
            set {
                isDirty = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string StrHeftID {
            get {
                return m_strHeftID;
            }
            set {
                m_strHeftID = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrHeftRootDir {
            get {
                return strHeftRootDir;
            }
            set {
                strHeftRootDir = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string StrThmbPath {
            get {
                return m_strThmbPath;
            }
            set {
                m_strThmbPath = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrTxtPath {
            get {
                return m_strTxtPath;
            }
            set {
                m_strTxtPath = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        protected string StrIdxPath {
            get {
                return m_strIdxPath;
            }
            set {
                m_strIdxPath = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrDokPath {
            get {
                return m_strDokPath;
            }
            set {
                m_strDokPath = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrBaseDir {
            get {
                return m_sBaseDir;
            }
            set {
                m_sBaseDir = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrAnnPath {
            get {
                return m_strAnnPath;
            }
            set {
                m_strAnnPath = value;
            }
        }
        [System.ComponentModel.Category("Viewer")]
        [System.ComponentModel.Description("Get/Set ob das angezeigte File an der Mausposition gezoomt wird.")]
        [System.ComponentModel.Browsable(true)]
        public bool ZoomMode {
            get
            {
                return documentControl1.ZoomMode;
            }
            set
            {
                documentControl1.ZoomMode=value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int HeftCount {
            get
            {
                return m_nHeftCount;
            }
            set
            {
                m_nHeftCount=value;
            }
        }
        private int m_nHeftCount;
        /// <summary>
        /// Index of the selected bar item. HeftungsBar_ItemClick, AddFile and SetActiveFile update
        /// it, and DeleteCurrentFile removes that item.
        /// </summary>
        protected int m_nSelectedItem;
        protected int nSelectedItem {
            get {
                return m_nSelectedItem;
            }
            set {
                m_nSelectedItem = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public String CurrentFilename {
            get
            {
                return documentControl1.Filename;
            }
        }

        protected bool bEditMode;
        /// <summary>
        /// Set by the folder builders when the working folder was kept rather than freshly created.
        /// CreateDirLoadData then skips the archive download, and Dispose leaves the thumbnails
        /// alone.
        /// </summary>
        protected bool bAlreadyExists;
        /// <summary>
        /// When true, CreateDirLoadData strips "Ext_" from the ID before the archive calls.
        /// </summary>
        protected bool bOpenExtern;
        protected bool bSTRGPressed;
        /// <summary>
        /// The setter switches drag, edit and drop in the bar together with the viewer's save tool.
        /// Edit mode also gates item creation in AddFile, the change lists in GetDocListDisplay and
        /// GetDocListFromArchive, and whether LoadAnnotations keeps the manager's Design flag.
        /// </summary>
        [System.ComponentModel.Category("Heftung")]
        [System.ComponentModel.Description("Gibt an ob die Heftung Editable ist oder nicht.")]
        [System.ComponentModel.Browsable(true)]
        public bool IsEditMode
        {
            get
            {

                return bEditMode;
            }
            set
            {
                bEditMode = value;
                if (bEditMode)
                {
                    HeftungsBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.True;
                    HeftungsBar.GroupSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.True;
                    HeftungsBar.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.True;
                    documentControl1.ToolSaveVisibility = true;
                }
                else
                {
                    HeftungsBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
                    HeftungsBar.GroupSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
                    HeftungsBar.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
                    documentControl1.ToolSaveVisibility = false;
                }

            }
        }
        [System.ComponentModel.Category("Heftung")]
        [System.ComponentModel.Description("Wird gesetzt wenn die Heftung sich schon in der Anzeige befindet.")]
        public bool AlreadyExists
        {
            get
            {
                return bAlreadyExists;
            }
            set
            {
                bAlreadyExists = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool OpenStaplingExternal
        {
            get
            {
                return bOpenExtern;
            }
            set
            {
                bOpenExtern = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool STRGPressed
        {
            get
            {
                return bSTRGPressed;
            }
            set
            {
                bSTRGPressed = value;
            }
        }
        /// <summary>
        /// When this is on, Scannen drops acquired files that are smaller than LenBlankPages bytes.
        /// </summary>
        [System.ComponentModel.Category("Scannen")]
        [System.ComponentModel.Description("Get/Set ob die Leerseiten automatisch beim einscannen gelöscht werden.")]
        public bool ScanAutoRemoveBlanks
        {
            get
            {
                return _ScanAutoRemoveBlanks;
            }
            set
            {
                _ScanAutoRemoveBlanks = value;
            }
        }
        public DocumentViewer.DocumentControl DocView
        {
            get
            {
                return documentControl1;
            }
        }
#region members window startparam
        private Dralalio.Common.StandardView m_StandardViewStyle = StandardView.FITHEIGHT;
        private Dralalio.Common.StandardView m_ViewStyle = StandardView.NORMAL;
        private Dralalio.Common.Bitonal m_BitonalFilter = Bitonal.GRAYSCALE;
        protected Tool m_activeTool = Tool.ZOOM;
        private Dralalio.Common.PrintingModus m_PrintFilter;
#endregion
#region public properties
        
        /// <summary>
        /// Getter and setter delegate to documentControl1.ViewFilter when the component is
        /// registered and that filter exists; in that case the setter returns without fitting.
        /// Otherwise the value is kept locally and the matching fit is applied at once.
        /// </summary>
        [System.ComponentModel.Description("Bestimmt die Anzeige des Files.")]
        [System.ComponentModel.Category("Filter")]
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dralalio.Common.StandardView StandardViewFilter
        {
            get
            {
                if (base.SuccessfullRegistered)
                    if (null != documentControl1.ViewFilter)
                        return documentControl1.ViewFilter.StandardViewFilter;
                return m_StandardViewStyle;
            }
            set
            {
                if (base.SuccessfullRegistered)
                    if (null != documentControl1.ViewFilter)
                    {
                        documentControl1.ViewFilter.StandardViewFilter = value;
                        return;
                    }
            
                m_StandardViewStyle = value;
                switch (value)
                {
                    case StandardView.NORMAL:
                        FitNormal();
                        break;
                    case StandardView.FITWIDTH:
                        FitWidth();
                        break;
                    case StandardView.FITHEIGHT:
                        FitHeight();
                        break;
                    case StandardView.FITIFLARGER:
                        FitIfLarger();
                        break;
                    case StandardView.STRETCH:
                        FitStretch();
                        break;
                }
            }
        }
        /// <summary>
        /// The setter always stores the value but applies the fit only while annotations are not in
        /// design mode. StandardViewFilterChanged_ routes toolbar choices here.
        /// </summary>
        [System.ComponentModel.Category("Filter")]
        [System.ComponentModel.Browsable(false)]
        public Dralalio.Common.StandardView ViewFilter
        {
            get
            {
                return m_ViewStyle;
            }
            set
            {
                m_ViewStyle = value;
                if (!DesignMode)
                {
                    switch (m_ViewStyle)
                    {
                        case StandardView.NORMAL:
                            FitNormal();
                            break;
                        case StandardView.FITWIDTH:
                            FitWidth();
                            break;
                        case StandardView.FITHEIGHT:
                            FitHeight();
                            break;
                        case StandardView.FITIFLARGER:
                            FitIfLarger();
                            break;
                        case StandardView.STRETCH:
                            FitStretch();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Setzt den Anzeigefilter für den Viewer
        /// </summary>
        [System.ComponentModel.Category("Filter")]
        [System.ComponentModel.Description("Setzt den Filter für die Anzeige (GrayScale usw)")]
        [System.ComponentModel.Browsable(false)]
        public Dralalio.Common.Bitonal BitonalFilter
        {
            get
            {
                return m_BitonalFilter;
            }
            set
            {
                // While the component is unregistered, the setter returns before storing, so the
                // getter keeps the previous value.
                if (!base.SuccessfullRegistered)
                    return;
                m_BitonalFilter=value;
                switch (m_BitonalFilter)
                {
                    case Bitonal.NORMAL:
                        PrefBitnormal();
                        break;
                    case Bitonal.BLACK:
                        PrefBitfavor();
                        break;
                    case Bitonal.GRAYSCALE:
                        PrefBitScaleGray();
                        break;
                }
            }
        }

        /// <summary>
        /// Flags value; PrintStapling combines bits into it with |=.
        /// </summary>
        [System.ComponentModel.Category("Filter")]
        [System.ComponentModel.Description("Gibt an welche Daten beim Drucken mitgedruckt werden.")]
        [System.ComponentModel.Browsable(true)]
        public Dralalio.Common.PrintingModus PrintFilter
        {
            get
            {
                return m_PrintFilter;
            }
            set
            {
                if (m_PrintFilter == value)
                    return;
                m_PrintFilter=value;
            }
        }

        [System.ComponentModel.Category("Viewer")]
        [System.ComponentModel.Description("Get/Set das aktuelle Tool des Viewers.")]
        [System.ComponentModel.Browsable(true)]
        public Tool ActiveTool
        {
            get
            {
                return m_activeTool;
            }
            set
            {
                m_activeTool = value;
                // bZoom is cleared first so that only the ZOOM case leaves it set; the Tool*
                // helpers also write m_activeTool themselves.
                this.documentControl1.bZoom = false;
                switch (value)
                {
                    case Tool.NONE:
                        this.ToolNone();
                        break;
                    case Tool.ZOOM:
                        documentControl1.bZoom=true;
                        this.ToolZoom();
                        break;
                    case Tool.ZOOMTO:
                        this.ToolZoomTo();
                        break;
                    case Tool.IMAGESLIDE:
                        this.ToolImageSlide();
                        break;
                    case Tool.MAGNIFYGLASS:
                        this.ToolMagnifyGlass();
                        break;
                    case Tool.SCALE:
                        this.ToolScale();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Setzt einen Progress-Ctrl für den Viewer unterhalb der Anzeige.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public UltraProgressBar ProgressBar
        {
            get
            {
                return documentControl1.Progressbar;
            }
            set
            {
                documentControl1.Progressbar = value;
            }
        }

        private bool m_bShowAnnotationWindow = true;

        /// <summary>
        /// Showing the pane also switches annotations into design mode, and hiding it switches
        /// design mode off. Exceptions from either step are swallowed, so the flag can say visible
        /// while no pane is shown.
        /// </summary>
        [System.ComponentModel.Category("Annotations")]
        [System.ComponentModel.Description("Zeigt oder Versteckt das AnnotationWindow")]
        [System.ComponentModel.Browsable(false)]
        public bool AnnotationWindowVisible
        {
            get
            {
                return m_bShowAnnotationWindow;
            }
            set
            {
                m_bShowAnnotationWindow = value;
                if (m_bShowAnnotationWindow)
                {
                    try
                    {
                        ShowAnnotationWindow();
                        this.DesignMode = true;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        HideAnnotationWindow();
                        this.DesignMode = false;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        [System.ComponentModel.Category("Windows_Tabs")]
        [System.ComponentModel.Description("Zeigt oder Versteckt das Panel-Window.")]
        [System.Obsolete("Die Eigenschaft ist veraltet. Bitte entfernen Sie alle Referenzen.")]
        [System.ComponentModel.Browsable(false)]
        public bool PanWindowVisible
        {
            set
            {
                this.documentControl1.PanWindowVisible = value;
            }
            get
            {
                return this.documentControl1.PanWindowVisible;
            }
        }
#endregion


#endregion

        /// <summary>
        /// The base constructor receives the license models this control accepts. The font is set
        /// after InitializeComponent, so it replaces the designer value. The view filter event is
        /// wired here so that toolbar changes reach ViewFilter from the start.
        /// </summary>
        public DocViewerBase()
            : base(new List<LicenseModel>() { LicenseModel.UD, LicenseModel.UD_BASE, LicenseModel.UV })
        {
            InitializeComponent();
                
            this.Font = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            strMessage_MAX_FILES = strMessage_MAX_FILES+ "(" + MAX_FILES.ToString() + ")";
            // Events für die Anzeige registrieren
            documentControl1.ToolClickStandardViewFilterChanged += StandardViewFilterChanged_;
        }

        #region public methods
        /// <summary>
        /// Routes the viewer toolbar's fit choice into ViewFilter, which applies it.
        /// </summary>
        protected void StandardViewFilterChanged_(object sender, ImageViewerControl.StandardViewFilterChangedEventArgs e)
        {
            ViewFilter = e.View;
        }

        /// <summary>
        /// Any key release ends the multi-selection that Ctrl turned on in Viewer_KeyDown. The
        /// handler needs AnnoManagement, which Start creates before it subscribes this handler.
        /// </summary>
        private void Viewer_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.AnnoManagement.Manager.MultiSelectionMode = false;

            if(m_AreaOCR != null && !m_AreaOCR.SelectionMode)
            {
                m_AreaOCR.AbortSelection();
                m_AreaOCR = null;
            }
        }
        /// <summary>
        /// Delete removes the selected notes both from the drawing manager and from the annotation
        /// store. Holding Ctrl enables multi-selection until the next key release.
        /// </summary>
        protected virtual void Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                List<Dralalio.UAAnnotations.Layer> layers = annoManagement.Manager.SelectedNotes;

                annoManagement.Manager.RemoveLayer(layers);
                annoManagement.RemoveAnnotations(layers);
            }
            if (e.KeyCode == Keys.ControlKey)
            {
                annoManagement.Manager.MultiSelectionMode = true;
            }
        }

        /// <summary>
        /// Forwards to AnnoWndSelected so a host can react when the pointer enters the annotation
        /// toolbar.
        /// </summary>
        private void AnnoToolBar_MouseEnter(object sender, EventArgs e)
        {
            if (null != AnnoWndSelected)
                AnnoWndSelected(this);
        }

        public void SetBackColorAnnoToolBar(Color color)
        {
            AnnoToolBar.BackColor = color;
        }
        /// <summary>
        /// The order matters. AnnoManagement must exist before CreateDefaultToolbar, the toolbar
        /// must be in the Annotations container before ApplyStartParamOnWindows shows or pins its
        /// pane, and the key handlers assume AnnoManagement is set. Without a system context, the
        /// annotation manager is built with the AnnoFixed argument false.
        /// </summary>
        protected override void Start()
        {
            string fullName = String.Empty;
            if (base.Context.UserContext != null)
            {
                 // Combined user string passed to the annotation manager; it stays empty without a
                 // user context.
                 fullName = base.Context.UserContext.Data.GetCombinedUserString();
            }
            
            IStampFileProvider stampTextProvider = null;

            if (Context.SystemContext != null)
            {
                
                stampTextProvider = Dralalio.UAAnnotations.StampProviderFactory.CreateStampFileProvider(Context.SystemContext.Data.GetBaseSystemContext(), null);
                AnnoManagement = new Dralalio.UAAnnotations.UAAnnoManagement(documentControl1.Viewer, fullName, Context.SystemContext.Data.AnnoFixed, stampTextProvider);
            }
            else
            {
                // Reached only when SystemContext is null, so the stamp factory receives null
                // here.
                stampTextProvider = Dralalio.UAAnnotations.StampProviderFactory.CreateStampFileProvider(Context.SystemContext, null);
                AnnoManagement = new Dralalio.UAAnnotations.UAAnnoManagement(documentControl1.Viewer, fullName, false, stampTextProvider);
            }
            if (Context.SystemContext != null)
                Context.SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(this);

            documentControl1.Viewer.KeyDown += new KeyEventHandler(Viewer_KeyDown);
            documentControl1.Viewer.KeyUp += new KeyEventHandler(Viewer_KeyUp);
            
            AnnoToolBar = AnnoManagement.CreateDefaultToolbar(new UAGdViewer());

            // User-defined stamps from DEF_DATA\UserStamps are attached to the toolbar only
            // outside the UD module.
            if(Modul != UniarchModul.UD_MODULE)
                AnnoManagement.AttachUserDefinedStamps(AnnoToolBar, Context.SystemContext.Data.DirectoryContext.DEF_DATA + "\\" + "UserStamps");

            AnnoToolBar.MouseEnter += AnnoToolBar_MouseEnter;
            AnnoToolBar.Dock = DockStyle.Fill;
            Annotations.Controls.Add(AnnoToolBar);

            // -1 marks an empty page bar; see HeftCount.
            HeftCount = -1;
            CHelpers.SetInfragisticsCtrlGermanLanguage();
            strScanFiles = new List<string>();
            StampPicturePath = StampPicturePath + "Res\\Stamp\\";
            // The print filter comes from the user's setting for this module and defaults to
            // annotations only.
            if (null != Context.UserContext)
                PrintFilter = (Dralalio.Common.PrintingModus)Context.UserContext.Data.GetPrintModus(Modul);
            else
                PrintFilter = Dralalio.Common.PrintingModus.ANNOTATIONS;

            ApplyStartParamOnWindows();
        }

        /// <summary>
        /// Batches all pane changes between BeginUpdate and EndUpdate. For the annotation, compound
        /// (page bar) and document panes, SHOW_PIN and SHOW_UNPIN first show the pane and then pin
        /// or unpin it. HIDE_PIN, HIDE_UNPIN and USER_DEFINED leave the pane as the loaded layout
        /// left it.
        /// </summary>
        private void  ApplyStartParamOnWindows()
        {
 	        SuspendLayout();
            ultraDockManager1.BeginUpdate();
            switch (_startParam.AnnoWindow)
            {
                case DocViewerWindowStatus.PIN: this.PinAnnotationWindow();
                    break;
                case DocViewerWindowStatus.UNPIN: this.UnpinAnnotationWindow();
                    break;
                case DocViewerWindowStatus.SHOW: this.AnnotationWindowVisible = true;
                    break;
                case DocViewerWindowStatus.SHOW_PIN: this.AnnotationWindowVisible = true;
                    this.PinAnnotationWindow();
                    break;
                case DocViewerWindowStatus.SHOW_UNPIN: this.AnnotationWindowVisible = true;
                    this.UnpinAnnotationWindow();
                    break;
                case DocViewerWindowStatus.HIDE: this.AnnotationWindowVisible = false;
                    break;
                case DocViewerWindowStatus.HIDE_PIN:
                    break;
                case DocViewerWindowStatus.HIDE_UNPIN:
                    break;
                case DocViewerWindowStatus.USER_DEFINED:
                    break;
                default:
                    break;
            }
            switch (_startParam.CaptureWindow)
            {
                case DocViewerWindowStatus.PIN:
                    break;
                case DocViewerWindowStatus.UNPIN:
                    break;
                case DocViewerWindowStatus.SHOW:
                    break;
                case DocViewerWindowStatus.SHOW_PIN:
                    break;
                case DocViewerWindowStatus.SHOW_UNPIN:
                    break;
                case DocViewerWindowStatus.HIDE:
                    break;
                case DocViewerWindowStatus.HIDE_PIN:
                    break;
                case DocViewerWindowStatus.HIDE_UNPIN:
                    break;
                default:
                    break;
            }

            switch (_startParam.CompoundWindow)
            {
                case DocViewerWindowStatus.PIN: this.PinCompoundDockPanel();
                    break;
                case DocViewerWindowStatus.UNPIN: this.UnpinCompoundDockPanel();
                    break;
                case DocViewerWindowStatus.SHOW: this.ShowCompoundWindow();
                    break;
                case DocViewerWindowStatus.SHOW_PIN: this.ShowCompoundWindow();
                    this.PinCompoundDockPanel();
                    break;
                case DocViewerWindowStatus.SHOW_UNPIN: 
                    this.ShowCompoundWindow();
                    this.UnpinCompoundDockPanel();
                    break;
                case DocViewerWindowStatus.HIDE: this.HideCompoundWindow();
                    break;
                case DocViewerWindowStatus.HIDE_PIN:
                    break;
                case DocViewerWindowStatus.HIDE_UNPIN:
                    break;
                case DocViewerWindowStatus.USER_DEFINED:
                    break;
                default:
                    break;
            }
            switch (_startParam.DocViewWindow)
            {
                case DocViewerWindowStatus.PIN: this.PinDocViewPanel();
                    break;
                case DocViewerWindowStatus.UNPIN: this.UnpinDocViewDockPanel();
                    break;
                case DocViewerWindowStatus.SHOW: this.ShowDocViewWindow();
                    break;
                case DocViewerWindowStatus.SHOW_PIN: this.ShowDocViewWindow();
                    this.PinDocViewPanel();
                    break;
                case DocViewerWindowStatus.SHOW_UNPIN: 
                    this.ShowDocViewWindow();
                    this.UnpinDocViewDockPanel();
                    break;
                case DocViewerWindowStatus.HIDE: this.HideDocViewWindow();
                    break;
                case DocViewerWindowStatus.HIDE_PIN:
                    break;
                case DocViewerWindowStatus.HIDE_UNPIN:
                    break;
                case DocViewerWindowStatus.USER_DEFINED:
                    break;
                default:
                    break;
            }
            ultraDockManager1.EndUpdate();
            ResumeLayout(false);
        }
        
        /// <summary>
        /// The null check skips a control that has no dock pane; the three other show/hide helpers
        /// below follow the same pattern.
        /// </summary>
        protected void HideDocViewWindow()
        {
            DockableControlPane cP = ultraDockManager1.ControlPanes[documentControl1];
            if (null != cP)
                cP.Closed = true;
        }

        protected void ShowDocViewWindow()
        {
            DockableControlPane cP = ultraDockManager1.ControlPanes[documentControl1];
            if (null != cP)
                cP.Closed = false;
        }

        protected void HideCompoundWindow()
        {
            DockableControlPane cP = ultraDockManager1.ControlPanes[HeftungsBar];
            if (null != cP)
                cP.Closed = true;
        }

        protected void ShowCompoundWindow()
        {
            DockableControlPane cP = ultraDockManager1.ControlPanes[HeftungsBar];
            if (null != cP)
                cP.Closed = false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unless the stapling was already open, the thumbnail images are detached first.
            // GC.Collect followed by WaitForPendingFinalizers runs the finalizers of released
            // objects before base disposal. Any exception from disposing documentControl1
            // afterwards is ignored.
            if (!bAlreadyExists)
            {
                HeftungsBar.BeginUpdate();
                Image img = null;
                for (int i = 0; i < HeftungsBar.Groups[0].Items.Count; i++)
                {
                    HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = img;
                }
                HeftungsBar.EndUpdate();
            }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                base.Dispose(disposing);
                try
                {
                    documentControl1.Dispose();
                }
                catch (Exception)
                {
                }
        }
        #endregion
        #region methods
        /// <summary>
        /// Attaches each listed path, after GetListFromStaplingView has fetched missing pages from
        /// the archive; the stapling ID becomes the subject and the body is empty. Returns -1 when
        /// the bar is empty and 0 after handing the mail over.
        /// </summary>
        public virtual int SendStapling(bool bSendOptionIndex, bool bSendOptionDMS)
        {
            Email email = new Email();
            email.Login(this.Handle);

            string strHeftung = string.Empty;
            List<String> strFiles = this.GetListFromStaplingView();

            if (strFiles.Count == 0)
                return -1;

            foreach (string strFile in strFiles)
                email.AddAttachment(strFile);

            // Betreff und Body setzen
            email.Send(m_strHeftID, "", Email.MailFlag.CREATE_FLAG | Email.MailFlag.ASYNC_FLAG | Email.MailFlag.OAFW);
            email.Logout();
            return 0;
        }
        public bool IsProgressBarPresent()
        {
            return documentControl1.IsProgressBarPresent();
        }

        /// <summary>
        /// For each existing path, the image is loaded, written back over the same file as a CCITT4
        /// TIFF, and then appended as a PDF page, so the input files are rewritten in place. Paths
        /// that do not exist, including null entries, are skipped. Progress runs from 0 to the list
        /// count with one step per added page, and DoEvents keeps the window responsive.
        /// </summary>
        protected void CreatePDF(string strPDFName, List<string> lstFiles, string sAuthor)
        {
            GdPicture.GdPictureImaging Imaging = new GdPicture.GdPictureImaging();
            GdPicture.GdPicturePDF GdPicturePDF = new GdPicture.GdPicturePDF();
            GdPicturePDF.NewPDF();
            GdPicturePDF.SetTitle(this.StrHeftID);
            GdPicturePDF.SetAuthor(sAuthor);
            GdPicturePDF.SetSubject("Tif zu PDF für Heftung : " + this.StrHeftID);
            GdPicturePDF.SetCreator(sAuthor);
            int nCountPages=0;
            this.Context.SystemContext.Resources.ProgressInfo.Start(0, lstFiles.Count, "PDF wird erstellt", true);
            for (int i = 0; i < lstFiles.Count; i++)
            {
                if (File.Exists(lstFiles[i]))
                {
                    int gImg = Imaging.CreateGdPictureImageFromFile(lstFiles[i].ToString());
                    Imaging.SaveAsTIFF(gImg, lstFiles[i].ToString(), GdPicture.TiffCompression.TiffCompressionCCITT4);
                    GdPicturePDF.AddImageFromGdPictureImage(gImg, false, true);
                    Imaging.ReleaseGdPictureImage(gImg);
                    this.Context.SystemContext.Resources.ProgressInfo.Step(-1, System.IO.Path.GetFileName(lstFiles[i].ToString()));
                    nCountPages++;
                    Application.DoEvents();
                }
            }
            GdPicturePDF.SaveToFile(strPDFName);
            GdPicturePDF.CloseDocument();
            Imaging.Dispose();
            this.Context.SystemContext.Resources.ProgressInfo.Stop();
        }

        /// <summary>
        /// The PDF is built from the archive copy of the stapling in DEF_TMP\ARCVIEW\ArcTmp_&lt;six
        /// digits&gt;. The attachments are that PDF plus every page that is not a TIF. Returns -1
        /// with no pages, -2 when cleanup of the PDF, the temp folder or the .txt beside the PDF
        /// fails, and 0 otherwise.
        /// </summary>
        public int SendStaplingAsPDF()
        {
            Archive archive = new Archive(this.Context.SystemContext, this.Context.UserContext);
            string sTempDir = string.Format("{0}\\ARCVIEW\\ArcTmp_{1}", this.Context.UserContext.Data.DEF_TMP, GenerateRandomCode());
            UADocument doc = archive.GetDocument(this.StrHeftID, sTempDir);
            string sPdfPath = archive.BuildPDF(doc);
            Console.WriteLine(sPdfPath);
            Email email = new Email();
            email.Login(this.Handle);
            if (System.IO.File.Exists(sPdfPath))
                email.AddAttachment(sPdfPath);

            List<string> strFiles = this.GetListFromStaplingView();
            if (strFiles.Count == 0)
                return -1;

            foreach (string strFile in strFiles)
            {
                if (System.IO.Path.GetExtension(strFile).Replace(".", "").ToUpper() != "TIF")
                    email.AddAttachment(strFile);

            }
            email.Send(m_strHeftID, "", Email.MailFlag.CREATE_FLAG | Email.MailFlag.ASYNC_FLAG | Email.MailFlag.OAFW);
            email.Logout();

            //remove PDF files
            try
            {
                System.IO.File.Delete(sPdfPath);
                Directory.Delete(sTempDir, true);
                File.Delete(Path.ChangeExtension(sPdfPath, "txt"));
            }
            catch (Exception)
            {
                return -2;
            }

            return 0;
        }


        /// <summary>
        /// Strips "Ext_" from StrHeftID, fetches missing pages into _ocrin, copies the whole
        /// working tree into strTmpDir and collects the TIF pages from that copy. A TIF whose copy
        /// is missing is passed as null, which CreatePDF skips. The PDF name is sAuthor, then
        /// "PD_", then the current day, month, year, hour, minute and second, joined without
        /// separators or padding.
        /// </summary>
        private string CreatePDFFromView(string strTmpDir, string sAuthor)
        {
            List<string> lstFiles = new List<string>();
            StrHeftID = StrHeftID.Replace("Ext_", "");
            List<String> strHeftungItems = GetPageList();
            GetFilesFromNames(strHeftungItems);
            CopyFolder(StrHeftRootDir, strTmpDir);

            lstFiles.Clear();
            //alle OCR-Eingabepfade gefüllt?
            foreach (String sPageName in strHeftungItems)
            {
                string sOcrInPath = strTmpDir + @"\_ocrin\" + sPageName;
                if (CheckFileExist(sOcrInPath) == false)
                    sOcrInPath = null;

                if (Path.GetExtension(sPageName).Replace(".", "").ToUpper() == "TIF")
                    lstFiles.Add(sOcrInPath);
            }

            string strPDFName = strTmpDir + "\\" + sAuthor + @"PD_" + DateTime.Now.Day + DateTime.Now.Month + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".pdf";
            CreatePDF(strPDFName, lstFiles, sAuthor);
            return strPDFName;
        }

        /// <summary>
        /// Sends the PDF from CreatePDFFromView plus the non-TIF pages from the temporary copy as
        /// one list, with each entry followed by ";". If the PDF file is missing, the list starts
        /// with the pages, because concatenating a null string yields just the rest. Returns -3 for
        /// an empty PDF name, -2 when cleanup fails, and 0 otherwise.
        /// </summary>
        public int SendStaplingAsPDFFromView(string sAuthor)
        {
            List<String> strHeftungItems = GetPageList();

            string strTmpDir = System.IO.Path.Combine(Path.GetTempPath(), @"ArcTmp_" + GenerateRandomCode());
            string strPDFName = CreatePDFFromView(strTmpDir, sAuthor);
            if (strPDFName == null || strPDFName.Equals(string.Empty))
            {
                if (Directory.Exists(strTmpDir))
                    Directory.Delete(strTmpDir, true);
                return -3;
            }
            String strFiles = null;
            if (System.IO.File.Exists(strPDFName))
                strFiles = strPDFName + ";";
            foreach (string strPageName in strHeftungItems)
            {
                if (System.IO.Path.GetExtension(strPageName).Replace(".", "").ToUpper() != "TIF")
                    strFiles = strFiles + strTmpDir + @"\_ocrin\" + strPageName + ";";
            }
            SendFiles(strFiles);
            //remove PDF files
            try
            {
                System.IO.File.Delete(strPDFName);
                Directory.Delete(strTmpDir,true);
            }
            catch (Exception)
            {
                return -2;
            }

            return 0;
        }
       
        /// <summary>
        /// Errors are swallowed per page so one failing entry does not stop the others.
        /// </summary>
        protected void GetFilesFromNames(List<string> strlHeftungItems)
        {
            foreach (string strPageName in strlHeftungItems)
            {
                try
                {
                    GetFileFromName(strPageName);
                }
                catch (Exception)
                {

                }
            }
        }
       
        /// <summary>
        /// strFilesToSend is one string; callers pass either semicolon-separated paths or a single
        /// file name.
        /// </summary>
        protected void SendFiles(string strFilesToSend)
        {
            Email email = new Email();
            email.Login(this.Handle);
            email.SendDocuments(strFilesToSend);
            email.Logout();
        }

        /// <summary>
        /// Pages are added with StrHeftID as the second argument. The archive is written to
        /// root\&lt;StrHeftID&gt;.zip while zip_SaveProgress drives the progress bar, then mailed
        /// and deleted. Returns -1 for an empty bar, -2 if the ZIP cannot be deleted, and 0
        /// otherwise.
        /// </summary>
        public virtual int SendStaplingAsZip(bool bSendOptionIndex, bool bSendOptionDMS)
        {
            Zipper z = new Zipper();
            List<String> strFiles = this.GetListFromStaplingView();
            if (strFiles.Count == 0)
                return -1;

            foreach (String strFile in strFiles)
                z.AddItem(strFile, StrHeftID);

            if (this.IsProgressBarPresent())
                this.ProgressBar.Value = 0;
            string zipFile = System.IO.Path.Combine(StrHeftRootDir, StrHeftID + ".zip");
            if (this.IsProgressBarPresent())
                this.ProgressBar.Minimum = 0;
            z.SaveProgress += new EventHandler<Ionic.Zip.SaveProgressEventArgs>(zip_SaveProgress);
            z.Save(zipFile);

            String strZipFile = zipFile;

            Email email = new Email();
            email.Login(this.Handle);
            email.AddAttachment(strZipFile);

            // Betreff und Body setzen
            email.Send(m_strHeftID, "", Email.MailFlag.CREATE_FLAG | Email.MailFlag.ASYNC_FLAG | Email.MailFlag.OAFW);
            email.Logout();

            try
            {
                System.IO.File.Delete(zipFile);
            }
            catch (Exception)
            {
                return -2;
            }

            return 0;
        }

        /// <summary>
        /// The bar maximum follows the total byte count on each event; Convert.ToInt32 throws an
        /// OverflowException for totals above Int32.MaxValue bytes.
        /// </summary>
        private void zip_SaveProgress(object sender, Ionic.Zip.SaveProgressEventArgs e)
        {
            if (this.IsProgressBarPresent())
            {
                this.ProgressBar.Maximum = Convert.ToInt32(e.TotalBytesToTransfer);
                this.ProgressBar.Value = Convert.ToInt32(e.BytesTransferred);
                ProgressBar.Update();
            }
        }

        /// <summary>
        /// Returns full paths in bar order. A page not yet in StrDokPath is fetched by its 1-based
        /// position (item index + 1), so the third item is fetched as page 3. The path is added
        /// whether or not the fetch produced the file, and StrHeftID is stored back without "Ext_"
        /// as a side effect.
        /// </summary>
        private List<String> GetListFromStaplingView()
        {
            List<String> strStaplingItem = new List<String>();

            foreach (UltraExplorerBarItem i in HeftungsBar.Groups[0].Items)
            {
                // The check uses the file on disk, so pages that were already fetched are not
                // downloaded again.
                if (!new FileInfo(Path.Combine(StrDokPath,i.Text.ToString())).Exists)
                {
                    this.StrHeftID = StrHeftID.Replace("Ext_", "");
                    documentControl1.GetDocumentFromID(this.Context.SystemContext, StrHeftID, i.Index+1, StrDokPath, null, null,null,null);
                }
                strStaplingItem.Add(Path.Combine(StrDokPath, i.Text));
            }

            return strStaplingItem;
        }
        public void SendDocument()
        {
            Email email = new Email();
            email.Login(this.Handle);
            email.SendDocuments(documentControl1.Filename);
            email.Logout();
        }

        /// <summary>
        /// Bits only accumulate unless bWithAnnotations is true, which first resets the filter to
        /// ANNOTATIONS. With a previous ANNOTATIONS value, the call (false, true, false) yields
        /// ANNOTATIONS | INDEX. PrintStapling2 then takes its filter from the user print settings.
        /// </summary>
        public virtual void PrintStapling(bool bWithAnnotations, bool bWithIndex, bool bWithDMS)
        {
            if (bWithAnnotations)
                PrintFilter = PrintingModus.ANNOTATIONS;
            if (bWithIndex)
                PrintFilter |= PrintingModus.INDEX;
            if (bWithDMS)
                PrintFilter |= PrintingModus.DMS;
            
            PrintStapling2();
        }
        /// <summary>
        /// Builds one document page per bar item with the page, .TXT, .BMP and .ANN paths, passing
        /// null for each companion file that does not exist, and hands the document to CPrinter.
        /// </summary>
        public virtual void PrintStapling2()
        {
            Dralalio.Common.UADocument doc = new Dralalio.Common.UADocument();
            foreach (UltraExplorerBarItem i in HeftungsBar.Groups[0].Items)
            {
                // Path.Combine adds a separator when StrDokPath has none.
                String item = Path.Combine(StrDokPath, i.Text.ToString());
                // GetFileFromName receives the item's display string here. A page that is not
                // listed in Index.dat stays missing, and its path is still passed on.
                if (!File.Exists(item))
                    GetFileFromName(i.ToString());
                String itemTXT = StrTxtPath + "\\" + Path.ChangeExtension(i.Text.ToString(), ".TXT");
                if (!File.Exists(itemTXT))
                    itemTXT = null;
                String itemThmb = StrThmbPath + "\\" + Path.ChangeExtension(i.Text.ToString(), ".BMP");
                if (!File.Exists(itemThmb))
                    itemThmb = null;
                String itemANN = Path.ChangeExtension(StrAnnPath + "\\" + i.Text.ToString(), ".ANN");
                if (!File.Exists(itemANN))
                    itemANN = null;
                
                doc.AddPage(item, itemTXT, null, itemThmb, itemANN);

            }
            doc.DocPath = StrHeftRootDir;
            PrintingModus filter = Dralalio.Common.Dlg.DlgPrintOptionss.GetUserPrintFilterSettings(Context.UserContext, Modul, false, false);
            CPrinter uaPrinter = new CPrinter(Context.UserContext, filter, null, this.Handle, Modul);
            uaPrinter.ExpDocument(doc);
        }
        
        protected void FitWidth()
        {
            documentControl1.FitWidth();
        }
        protected void FitHeight()
        {
            documentControl1.FitHeight();
        }
        protected void FitNormal()
        {
            documentControl1.FitNormal();
        }
        public void ResizeImage()
        {
            documentControl1.Resize();
        }
        public void AutoTrim()
        {
            documentControl1.AutoTrim();
        }
        public void Smooth()
        {
            documentControl1.Smooth();
        }
        public void HistrogrammEqualize()
        {
            documentControl1.HistrogrammEqualize();
        }
        public void ImageShear()
        {
            documentControl1.ImageShear();
        }
        public void Rotate()
        {
            documentControl1.Rotate();
        }
        public ImageViewerControl.ImageViewer.ImageViewerResult Rotate(System.Drawing.RotateFlipType flipType)
        {
           return documentControl1.Rotate(flipType);
        }
        public void Stretch()
        {
            documentControl1.Stretch();
        }
        public void Rot270()
        {
            documentControl1.Rot270();
        }
        public void Rot180()
        {
            documentControl1.Rot180();
        }
        public void Rot90Right()
        {
            documentControl1.Rot90Right();
        }
        /// <summary>
        /// Same effect as Rot90Right.
        /// </summary>
        public void Rot90()
        {
            documentControl1.Rot90Right();
        }
        public void Rot90Left()
        {
            documentControl1.Rot90Left();
        }
        public void FlipVertikal()
        {
            documentControl1.FlipVertikal();
        }
        public void FlipHorizontal()
        {
            documentControl1.FlipHorizontal();
        }
        public void InvertedText()
        {
            documentControl1.InvertedText();
        }
        public void Invert()
        {
            documentControl1.Invert();
        }
        public void HolePunch()
        {
            documentControl1.HolePunch();
        }
        public void BorderRemove()
        {
            documentControl1.BorderRemove();
        }
        public void DotRemove()
        {
            documentControl1.DotRemove();
        }
        public void LineRemove()
        {
            documentControl1.LineRemove();
        }
        protected void PanWindow()
        {
            documentControl1.PanWindow();
        }
        /// <summary>
        /// Each Tool* helper records its tool in m_activeTool, so the ActiveTool getter matches
        /// calls that bypass the setter.
        /// </summary>
        protected void ToolNone()
        {
            documentControl1.ToolNone();
            this.m_activeTool = Tool.NONE;
        }
        protected void ToolZoom()
        {
            documentControl1.ToolZoom();
            this.m_activeTool = Tool.ZOOM;
        }
        protected void ToolZoomTo()
        {
            documentControl1.ToolZoomTo();
            this.m_activeTool = Tool.ZOOMTO;
        }
        protected void ToolImageSlide()
        {
            documentControl1.ToolImageSlide();
            this.m_activeTool = Tool.IMAGESLIDE;
        }
        protected void ToolMagnifyGlass()
        {
            documentControl1.ToolMagnifyGlass();
            this.m_activeTool = Tool.MAGNIFYGLASS;
        }
        protected void SetProgressBar(Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar)
        {
            documentControl1.Progressbar = progressBar;
        }
        protected void PrefBitnormal()
        {
            documentControl1.PrefBitnormal();
        }
        protected void PrefBitScaleGray()
        {
            documentControl1.PrefBitScaleGray();
        }
        protected void PrefBitfavor()
        {
            documentControl1.PrefBitfavor();
        }
        public void SetDitheringOrdered()
        {
            documentControl1.SetDitheringOrdered();
        }
        public void SetPaletteFixed()
        {
            documentControl1.SetPaletteFixed();
        }
        public void SetPaletteNetscape()
        {
            documentControl1.SetPaletteNetscape();
        }
        public void Deskew()
        {
            documentControl1.Deskew();
        }
        public void DeskewExtendend()
        {
            documentControl1.DeskewExtendend();
        }
        /// <summary>
        /// Uses the viewer's Stretch, the same call that Stretch() makes.
        /// </summary>
        protected void FitStretch()
        {
            documentControl1.Stretch();
        }

        protected void FitIfLarger()
        {
            documentControl1.FitIfLarger();
        }
        public void PrefHalftone()
        {
            documentControl1.PrefHalftone();
        }
        public void ColorResolution()
        {
            documentControl1.ColorResolution();
        }
        public void Brightness()
        {
            documentControl1.Brightness();
        }
        public void Gamma()
        {
            documentControl1.Gamma();
        }
        public void Contrast()
        {
            documentControl1.Contrast();
        }
        public void Convert8Bit()
        {
            documentControl1.Convert8Bit();
        }
        public void Convert12Bit()
        {
            documentControl1.Convert12Bit();
        }
        public void Convert16Bit()
        {
            documentControl1.Convert16Bit();
        }
        public void IntensityDetect()
        {
            documentControl1.IntensityDetect();
        }
        protected void ToolScale()
        {
            documentControl1.ToolScale();
        }

        /// <summary>
        /// Only the file name part of strStylistFile is used; the bytes come from the configuration
        /// provider. Afterwards, the first pane of each dock area gets the title
        /// "Dokumentenansicht" when it carries one of the listed titles. The second loop is outside
        /// the try, so titles are adjusted even without a system context or after a load error.
        /// </summary>
        public void LoadDockManagerFromXML(string strStylistFile)
        {
            try
            {
                if (Context.SystemContext != null)
                {
                    string sUserName = string.Empty;
                    if (Context.UserContext != null)
                        sUserName = Context.UserContext.Data.StrKuerzel;
                    byte[] config = CHelpers.CreateConfigFileProvider(Context.SystemContext, Path.GetFileName(strStylistFile)).Load();
                    // Empty configuration bytes mean nothing is stored yet, and the designer
                    // layout stays.
                    if (config.Length > 0)
                    {
                        using (MemoryStream buffer = new MemoryStream(config))
                        {
                            ultraDockManager1.LoadFromXML(buffer);
                        }
                    }
                

                foreach (DockAreaPane pane in ultraDockManager1.DockAreas)
                {
                    if (pane.DockAreaPane.Panes.Count > 0)
                    {
                        Console.WriteLine("DockPane-Text  : {0}", pane.DockAreaPane.Panes[0].Text);
                        if (pane.DockAreaPane.Panes[0].Text.Equals("Dokumentenansicht") ||
                            pane.DockAreaPane.Panes[0].Text.Equals("documentControl1") ||
                            pane.DockAreaPane.Panes[0].Text.Equals("Document"))
                            pane.DockAreaPane.Panes[0].Text = "Dokumentenansicht";
                    }
                }
                }
            }
            catch (Exception)
            {
            }

            ultraDockManager1.DragWindowStyle = DragWindowStyle.WindowsXP;

            foreach (DockAreaPane pane in ultraDockManager1.DockAreas)
            {
                if (pane.DockAreaPane.Panes.Count > 0)
                {
                    Console.WriteLine("DockPane-Text  : {0}", pane.DockAreaPane.Panes[0].Text);
                    if (pane.DockAreaPane.Panes[0].Text.Equals("Dokumentenansicht") || pane.DockAreaPane.Panes[0].Text.Equals("documentControl1"))
                        pane.DockAreaPane.Panes[0].Text = "Dokumentenansicht";
                }
            }
        }
        /// <summary>
        /// The provider receives strStyleListFile as passed. Errors are swallowed, so a failed save
        /// is silent.
        /// </summary>
        public void SaveDockManagerAsXML(string strStyleListFile)
        {
            try
            {
                if (null != Context.SystemContext)
                {
                    string sUserName = string.Empty;
                    if (null != Context.UserContext)
                        sUserName = Context.UserContext.Data.StrKuerzel;
                    IUserConfigProvider provider = CHelpers.CreateConfigFileProvider(Context.SystemContext, strStyleListFile);
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        ultraDockManager1.SaveAsXML(buffer);
                        provider.Save(buffer);
                    }
                }            
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fixed three-entry menu holding the first three stamp texts of strAnnotationsMenuItems.
        /// </summary>
        private ContextMenu CreateDropDownMenu()
        {
            ContextMenu contextMenu1 = new ContextMenu();
            MenuItem menuItem1 = new MenuItem();
            MenuItem menuItem2 = new MenuItem();
            MenuItem menuItem3 = new MenuItem();
            contextMenu1.MenuItems.AddRange(new MenuItem[] { menuItem1, menuItem2, menuItem3 });

            // Set up the MenuItems.
            menuItem1.Index = 0;
            menuItem1.Text = "Genehmigt";

            menuItem2.Index = 1;
            menuItem2.Text = "Zugeordnet";

            menuItem3.Index = 2;
            menuItem3.Text = "Geprüft";

            return contextMenu1;
        }

        /// <summary>
        /// Unless item menus are disabled, inserts an "Original..." entry at the top of the bar's
        /// shared context menu, tagged with the origin ID. The same menu object is returned either
        /// way.
        /// </summary>
        private System.Windows.Forms.ContextMenu CreateDropDownMenuOrigins(string sOrigin_Id)
        {
            if (!_DisableItemContextMenu)
            {
                MenuItem _Menuorginale = new MenuItem();
                _Menuorginale.Click += orginale_Click;
                _Menuorginale.Tag = sOrigin_Id;
                HeftungsBar.ContextMenu.MenuItems.AddRange(new MenuItem[] { _Menuorginale });
                _Menuorginale.Index = 0;
                _Menuorginale.Text = "Original...";
            }

            return HeftungsBar.ContextMenu;
        }

        /// <summary>
        /// Looks the origins up by the stapling ID without "Ext_", over an ODBC connection that the
        /// using block closes. The dialog opens modally, with this control as owner, only when
        /// records come back.
        /// </summary>
        void orginale_Click(object sender, EventArgs e)
        {
            SysOriginInfos[] orginalInfo = null;
            using (OdbcConnection Conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                Conn.Open();
                orginalInfo = CSysOrigin.GetById(m_strHeftID.Replace("Ext_", ""), Conn);
            }
           
            if(orginalInfo != null)
            {
                Dralalio.UACommonDlg.DlgOrigins Dlg = new Dralalio.UACommonDlg.DlgOrigins(orginalInfo, Context.UserContext);
                Dlg.ShowDialog(this);
            }
        }
        /// <summary>
        /// Acts only after Start and raises AnnoWndStatus(false) after closing the pane. Any
        /// exception, such as a missing "AnnotationWindow" pane, is swallowed.
        /// </summary>
        protected void HideAnnotationWindow()
        {
            if (null != AnnoManagement)
            {
                try
                {
                    ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = true;
                    if (null != AnnoWndStatus)
                        AnnoWndStatus(false);
                }
                catch (Exception)
                {
                }
            }
        }

        private void CheckDockManagerWindows()
        {


        }
        private void ShowRulesWindow()
        {

        }
        private void HideRulesWindow()
        {
        }
        /// <summary>
        /// Unlike HideAnnotationWindow, this raises no AnnoWndStatus event.
        /// </summary>
        protected void ShowAnnotationWindow()
        {
            try
            {
                ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = false;
            }
            catch (Exception)
            { 
            }
        }
        /// <summary>
        /// The pane is reopened before unpinning, so a closed pane ends up visible and unpinned.
        /// </summary>
        protected void UnpinAnnotationWindow()
        {
            try
            {
                ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = false;
                DockableControlPane NewPane = ultraDockManager1.ControlPanes[AnnoToolBar];
                ultraDockManager1.PaneFromKey("AnnotationWindow").Unpin();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The pane is reopened before pinning, so a closed pane ends up visible and pinned.
        /// </summary>
        protected void PinAnnotationWindow()
        {
            try
            {
                ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = false;
                ultraDockManager1.PaneFromKey("AnnotationWindow").Pin();    
            }
            catch (Exception)
            {
            }
        }
       
        
        /// <summary>
        /// Paints marks in place on item i's current thumbnail. The extension after the last dot
        /// picks the case, so "scan.01.tif" gives TIF, while a name without a dot falls to default
        /// and is left alone. For image types, an existing .ann paints the annotation mark top
        /// left; otherwise the thumbnail is reloaded from thmb. Every handled type then gets a text
        /// mark top right when _ocrout holds its .txt, and an origin mark bottom left when an
        /// origin record has Page_Pos i + 1.
        /// </summary>
        public void UpdateControl(int i)
        {
            HeftungsBar.BeginUpdate();
            String strExtension = HeftungsBar.Groups[0].Items[i].Text.ToUpper();
            string[] tabFileType = HeftungsBar.Groups[0].Items[i].Text.Split('.');
            String m_ext = tabFileType[tabFileType.Length - 1].ToUpper();
            ImageHelper imgHelper = new ImageHelper();
            switch (m_ext)
            {
                case "JPG":
                case "JPEG":
                case "PNG":
                case "BMP":
                case "XPM":
                case "XBM":
                case "GIF":
                case "TIF":
                    if (new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrAnnPath + "\\" + HeftungsBar.Groups[0].Items[i].Text, ".ann")).Exists)
                    {
                        Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                        Image paintimg = Properties.Resources.anno.ToBitmap();
                        if(img != null)
                        { 
                            imgHelper.PaintOverlayImage(img, paintimg, PaintProps.TopLeft);
                            // The replacement is a 40x56 copy of the marked image, so the mark
                            // carries over into the bar.
                            HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(img, new Size(40, 56));
                            using (Pen p = new Pen(Color.Black, 0))
                            {
                                imgHelper.PaintThumbFrame(img, p);
                            }
                        }

                    }
                    else
                    {
                        String strThumbPath = System.IO.Path.ChangeExtension(StrThmbPath + "\\" + HeftungsBar.Groups[0].Items[i].Text, ".bmp");
                        Image tmpImg = null;
                        // Reached when the thumbnail file is missing or unreadable: a fresh
                        // thumbnail is made from the page file, saved as thmb\<name>.bmp for next
                        // time, and shown. If the page file itself is missing, tmpImg stays null
                        // and the item image is left unchanged.
                        try
                        {
                            tmpImg = new Bitmap(strThumbPath);
                        }
                        catch(Exception)
                        {
                            
                            CHelpers hp = new CHelpers();
                            string sDoc = StrDokPath + "\\" + HeftungsBar.Groups[0].Items[i].Text;
                            if(new System.IO.FileInfo(sDoc).Exists)
                            { 
                            hp.GetThumb(sDoc, 50, 50, out tmpImg, true);
                            string sbmpName = System.IO.Path.ChangeExtension(HeftungsBar.Groups[0].Items[i].Text, "bmp");
                            tmpImg.Save(StrThmbPath + "\\" + sbmpName, System.Drawing.Imaging.ImageFormat.Bmp);
                            HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(tmpImg);
                            using (Pen p = new Pen(Color.Black, 0))
                            {
                                imgHelper.PaintThumbFrame(tmpImg, p);
                            }
                            }
                            HeftungsBar.EndUpdate();
                            HeftungsBar.Refresh();
                        }
                        if (tmpImg != null)
                        {
                            HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(tmpImg, new Size(40, 56));
                            using (Pen p = new Pen(Color.Black, 0))
                            {
                                imgHelper.PaintThumbFrame(tmpImg, p);
                            }
                            tmpImg.Dispose();
                        }
                    }

                    System.IO.FileInfo anno = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                    { 
                        if (anno.Exists)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            var imgOyahaye = Properties.Resources.text.ToBitmap();

                            Image paintimg = imgOyahaye;
                            if (img != null)
                            {
                                imgHelper.PaintOverlayImage(img, paintimg, PaintProps.TopRight);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }
                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                    {
                        // Flattens the Result entries of every origin record and checks whether
                        // any of them refers to this page. The index is 0-based and Page_Pos is
                        // 1-based, so item 0 matches Page_Pos 1.
                        if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image paintimg = Properties.Resources.origin2.ToBitmap();
                            if (img != null)
                            {
                                imgHelper.PaintOverlayImage(img, paintimg, PaintProps.BottomLeft);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }
                    break;
                // PDF pages receive only the text and origin marks; no annotation mark is painted
                // for them.
                case "PDF":
                    System.IO.FileInfo anno_pdf = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                    {
                        if (anno_pdf.Exists)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image paintimg = Properties.Resources.text.ToBitmap();
                            if (img != null)
                            { 
                                imgHelper.PaintOverlayImage(img, paintimg, PaintProps.TopRight);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }

                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                    {
                        if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image paintimg = Properties.Resources.origin2.ToBitmap();
                            if (img != null)
                            { 
                            imgHelper.PaintOverlayImage(img, paintimg, PaintProps.BottomLeft);
                            using (Pen p = new Pen(Color.Black, 0))
                            {
                                imgHelper.PaintThumbFrame(img, p);
                            }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }
                    break;
                // Text, source, office and audio types get the same treatment as PDF, on whatever
                // icon the item already shows.
                case "TXT":
                case "CPP":
                case "H":
                case "CS":
                case "VB":
                case "XML":
                case "HTM":
                case "HTML":
                case "XSD":
                case "VSD":
                case "PPT":
                case "PPTX":
                case "DOC":
                case "DOCX":
                case "XLS":
                case "XLSX":
                case "RTF":
                case "WAV":
                    anno_pdf = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                    {
                        if (anno_pdf.Exists)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image paintimg = Properties.Resources.text.ToBitmap();
                            if (img != null)
                            {
                                imgHelper.PaintOverlayImage(img, paintimg, PaintProps.TopRight);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }
                    if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                    {
                        if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image paintimg = Properties.Resources.origin2.ToBitmap();
                            if (img != null)
                            { 
                                imgHelper.PaintOverlayImage(img, paintimg, PaintProps.BottomLeft);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        PaintDocFrame(i, imgHelper);
                    }
                    break;
                default:
                    break;
            }
            HeftungsBar.EndUpdate();
        }
        
        /// <summary>
        /// Runs the same marking as UpdateControl for every item inside one BeginUpdate/EndUpdate
        /// pair. The differences are that the thumbnail is loaded via Image.FromFile and scaled to
        /// 40x56 on load, and that with an .ann present the marked image is copied without
        /// rescaling.
        /// </summary>
        public void UpdateControls()
        {
            HeftungsBar.BeginUpdate();
            for (int i = 0; i < HeftungsBar.Groups[0].Items.Count; i++)
            {
                String strExtension = HeftungsBar.Groups[0].Items[i].Text.ToUpper();
                string[] tabFileType = HeftungsBar.Groups[0].Items[i].Text.Split('.');
                String m_ext = tabFileType[tabFileType.Length - 1].ToUpper();
                ImageHelper imgHelper = new ImageHelper();
                
                switch (m_ext)
                {
                    case "JPG":
                    case "JPEG":
                    case "PNG":
                    case "BMP":
                    case "XPM":
                    case "XBM":
                    case "GIF":
                    case "TIF":
                        
                        if (new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrAnnPath + "\\" + HeftungsBar.Groups[0].Items[i].Text, ".ann")).Exists)
                        {
                            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                            Image imgSrc = Properties.Resources.anno.ToBitmap();
                            if (img != null)
                            {
                                imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.TopLeft);
                                HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(img);
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(img, p);
                                }
                            }
                        }
                        else
                        {
                            String strThumbPath = System.IO.Path.ChangeExtension(StrThmbPath + "\\" + HeftungsBar.Groups[0].Items[i].Text, ".bmp");
                            Image tmpImg = null;
                            try
                            {
                                tmpImg = new Bitmap(Image.FromFile(strThumbPath), new Size(40,56));
                            }
                            catch (Exception)
                            {
                                CHelpers hp = new CHelpers();
                                string sDoc = StrDokPath + "\\" + HeftungsBar.Groups[0].Items[i].Text;
                                if (new System.IO.FileInfo(sDoc).Exists)
                                {
                                    hp.GetThumb(sDoc, 50, 50, out tmpImg, true);
                                    string sbmpName = System.IO.Path.ChangeExtension(HeftungsBar.Groups[0].Items[i].Text, "bmp");
                                    tmpImg.Save(StrThmbPath + "\\" + sbmpName, System.Drawing.Imaging.ImageFormat.Bmp);
                                    HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(tmpImg);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(tmpImg, p);
                                    }
                                }
                                HeftungsBar.EndUpdate();
                                HeftungsBar.Refresh();
                            }
                            if (tmpImg != null)
                            {
                                HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = new Bitmap(tmpImg, new Size(40, 56));
                                using (Pen p = new Pen(Color.Black, 0))
                                {
                                    imgHelper.PaintThumbFrame(tmpImg, p);
                                }
                                tmpImg.Dispose();
                            }
                        }
                        
                        System.IO.FileInfo anno = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                        { 
                            if (anno.Exists)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.text.ToBitmap();
                                if (img != null)
                                { 
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.TopRight);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                        {
                            if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.origin2.ToBitmap();
                                if (img != null)
                                {
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.BottomLeft);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        break;
                    case "PDF":
                        System.IO.FileInfo anno_pdf = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                        { 
                            if (anno_pdf.Exists)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.text.ToBitmap();
                                if (img != null)
                                {
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.TopRight);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                        {
                            if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.origin2.ToBitmap();
                                if (img != null)
                                {
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.BottomLeft);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        break;
                    case "TXT":
                    case "CPP":
                    case "H":
                    case "CS":
                    case "VB":
                    case "XML":
                    case "HTM":
                    case "HTML":
                    case "XSD":
                    case "VSD":
                    case "PPT":
                    case "PPTX":
                    case "DOC":
                    case "DOCX":
                    case "XLS":
                    case "XLSX":
                    case "RTF":
                    case "WAV":
                        anno_pdf = new System.IO.FileInfo(System.IO.Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[i].Text, ".txt"));
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null)
                        {
                            if (anno_pdf.Exists)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.text.ToBitmap();
                                if (img != null)
                                { 
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.TopRight);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        if (HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image != null && _originInfos != null)
                        {
                            if (_originInfos.SelectMany(c => c.Result, (c, d) => new { c, d }).Where(c => c.d.Page_Pos == i + 1).Select(c => c.d).FirstOrDefault() != null)
                            {
                                Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
                                Image imgSrc = Properties.Resources.origin2.ToBitmap();
                                if (img != null)
                                { 
                                    imgHelper.PaintOverlayImage(img, imgSrc, PaintProps.BottomLeft);
                                    using (Pen p = new Pen(Color.Black, 0))
                                    {
                                        imgHelper.PaintThumbFrame(img, p);
                                    }
                                }
                            }
                            PaintDocFrame(i, imgHelper);
                        }
                        break;
                    default:
                        break;
                }
            }
            HeftungsBar.EndUpdate();
        }
        /// <summary>
        /// A pen width of 0 draws a one-pixel line in GDI+. Callers check the item image for null
        /// before calling.
        /// </summary>
        private void PaintDocFrame(int i, ImageHelper imgHelper)
        {
            Image img = (Image)HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image;
            using (Pen p = new Pen(Color.Black, 0))
            {
                imgHelper.PaintThumbFrame(img, p);
            }
        }

        /// <summary>
        /// Removes every note first so that notes from the previous page never stay on screen. Load
        /// errors show the exception text in a message box instead of propagating. Outside edit
        /// mode, the manager's Design flag is cleared after loading.
        /// </summary>
        protected void LoadAnnotations(string fileName, common_cs.UAGdViewer container)
        {

            annoManagement.Manager.RemoveLayer(annoManagement.Manager.Notes);
            try
            {
                string strFileName = fileName;
                try
                {
                    annoManagement.Load(strFileName, this.Handle);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            if (!IsEditMode)
                annoManagement.Design = false;
        }

        /// <summary>
        /// For example, "page.tif" gives "page.ann".
        /// </summary>
        protected string GetAnnotationsFileName(String fileName)
        {
            return Path.ChangeExtension(fileName, "ann");
        }

        /// <summary>
        /// Acts only on a docked pane; floating or missing panes are left alone, and errors from
        /// Pin are swallowed. The other three pin helpers follow the same rule.
        /// </summary>
        public void PinCompoundDockPanel()
        {
            DockableControlPane pane = ultraDockManager1.ControlPanes[HeftungsBar];
            if (null != pane && pane.DockedState == DockedState.Docked)
            {
                try
                {
                    pane.Pin();
                }
                catch (Exception)
                {
                }
            }
        }
        public void UnpinCompoundDockPanel()
        {
            DockableControlPane pane = ultraDockManager1.ControlPanes[HeftungsBar];
            if (null != pane && pane.DockedState == DockedState.Docked)
            {
                try
                {
                    pane.Unpin();
                }
                catch (Exception)
                {
                }
            }
        }

        public bool StatusPinCompoundDockPanel()
        {
            return ultraDockManager1.ControlPanes[HeftungsBar].Pinned;
        }
        public void PinDocViewPanel()
        {
            DockableControlPane pane = ultraDockManager1.ControlPanes[documentControl1];
            if (null != pane && pane.DockedState == DockedState.Docked)
            {
                try
                {
                    pane.Pin();
                }
                catch (Exception)
                {
                }
            }
        }
        public void UnpinDocViewDockPanel()
        {
            DockableControlPane pane = ultraDockManager1.ControlPanes[documentControl1];
            if (null != pane && pane.DockedState == DockedState.Docked)
            {
                try
                {
                    pane.Unpin();
                }
                catch (Exception)
                {
                }
            }
        }

        public bool StatusPinDocViewDockPanel()
        {
            return ultraDockManager1.ControlPanes[documentControl1].Pinned;
        }

        public void ReleaseFile()
        {
            documentControl1.ReleaseFile();
        }
        /// <summary>
        /// Detaching the image and forcing a collection lets the unreferenced bitmap be finalized
        /// before the caller deletes or replaces files.
        /// </summary>
        protected void ReleaseThumb(int index)
        {
            Image img = null;
            HeftungsBar.BeginUpdate();
            HeftungsBar.Groups[0].Items[index].Settings.AppearancesSmall.Appearance.Image = img;

            HeftungsBar.EndUpdate();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Each call must be paired with EndUpdate, because the bar holds back repainting until
        /// then.
        /// </summary>
        public void BeginUpdate()
        {
            HeftungsBar.BeginUpdate();
        }
        public void EndUpdate()
        {
            HeftungsBar.EndUpdate();
        }
        /// <summary>
        /// Returns sFile as it is when nothing exists there. Otherwise it raises n and builds a
        /// candidate with Path.Combine from the directory, the name without extension, "[n]" and
        /// the extension. A free candidate receives the moved file and is returned; a taken one
        /// leads to a recursive try with the next n.
        /// </summary>
        private String CheckExist(String sFile, int n)
        {
            if (System.IO.File.Exists(sFile) == false)
            {
                return sFile;
            }
            n= n + 1;
            String sNewFile = System.IO.Path.Combine(Path.GetDirectoryName(sFile), System.IO.Path.GetFileNameWithoutExtension(sFile), String.Format("[{0}]", n), Path.GetExtension(sFile));
            if (System.IO.File.Exists(sNewFile) == false)
            {
                FileInfo fi = new System.IO.FileInfo(sFile);
                fi.MoveTo(sNewFile);
                return sNewFile;
            }
            return CheckExist(sFile, n);
        }

        protected virtual void SetFirstFileCreateTime(DateTime dt)
        {
            _dtFirstFileCreationTime = dt;
        }
        /// <summary>
        /// Returns the item keys reduced to bare names, so a key ending "\_ocrin\scan(01).tif"
        /// gives "scan(01)". AddFile compares new names against this list.
        /// </summary>
        private String[] GetFileList()
        {
            List<String> items = new List<String>();
            foreach (UltraExplorerBarItem item in HeftungsBar.Groups[0].Items)
            {
                items.Add(Path.GetFileNameWithoutExtension(item.Key));
            }
            return items.ToArray();
        }
        /// <summary>
        /// Adds one file, or one file per page when strFilename is a multi-page TIFF, which is
        /// first split into grayscale files in a temporary folder. Each file is copied into
        /// StrDokPath under a name unique both on disk and in the bar, and in edit mode a bar item
        /// with a thumbnail and a tooltip is appended. At the end the temporary folder is removed
        /// and the page list saved; an error while copying shows a message and returns before both.
        /// </summary>
        public void AddFile(string strFilename)
        {
            ClearAnnotations();
          
            String[] tabBasicString = strFilename.Split('\\');
            String strName = Path.GetFileName(strFilename);

            // m_ext comes from the original file, so all split pages share its picture check.
            String m_ext = Path.GetExtension(strName);
            m_ext = m_ext.Replace(".", "");

            var fils = new List<string>();

            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // The progress display is used for splitting only when a system context exists.
            if (ImageHelper.IsMultiTIFF(strFilename))
            {
                if (Context.SystemContext != null)
                    fils.AddRange(ImageHelper.ConvertMultiTiff(tempPath, strFilename, Context.SystemContext.Resources.ProgressInfo, AdjustColorType.Grayscale));
                else
                    fils.AddRange(ImageHelper.ConvertMultiTiff(tempPath, strFilename, AdjustColorType.Grayscale));
            }
            else
            {
                fils.Add(strFilename);
            }
            
            foreach (var file in fils)
            {
                strName = CHelpFunctions.GetFreeFileName(StrDokPath, Path.GetFileName(file));
                
                string strExt = Path.GetExtension(strName);
                string strMain = Path.GetFileNameWithoutExtension(strName);

                string sNewName = strMain;

                var itFile = new List<string>(GetFileList());
                int k = 0;
                // Name clashes with bar items are compared case-insensitively and resolved with a
                // two-digit suffix counted from the base name. With "scan" and "scan(01)" present,
                // "scan.tif" becomes "scan(02).tif".
                while (!String.IsNullOrEmpty(itFile.Find(delegate (string f) { return f.ToUpper() == sNewName.ToUpper(); })))
                    sNewName = String.Format("{0}({1})", strMain, (++k).ToString("00"));

                strName = sNewName + strExt;

                if (String.IsNullOrEmpty(strName))
                {
                    MessageBox.Show(String.Format(DocViewerRessourceStrings.FileAlreadyLoaded, file), "Datei", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                String[] tabstrFilePath = file.Split('\\');
                try
                {
                    // Copy never overwrites an existing target. File.Copy carries the source
                    // attributes over, so they are reset to Normal afterwards.
                    System.IO.File.Copy(file, System.IO.Path.Combine(StrDokPath, strName), false);
                    CHelpers.SetFileAttribute(Path.Combine(StrDokPath, strName), System.IO.FileAttributes.Normal);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                    return;
                }
                strFilename = System.IO.Path.Combine(StrDokPath, Path.GetFileName(file));
                if(IsEditMode)
                { 
                Image itemImg= null;
                // Picture files get a 40x56 thumbnail stored as thmb\<name>.bmp; other types show
                // a MIME icon.
                if (CHelpers.IsPicture(m_ext))
                {
                    string sbmpName = System.IO.Path.ChangeExtension(strName, ".bmp");
                    CHelpers hp = new CHelpers();
                    hp.GetThumb(file, 40, 56, out itemImg, true);
                    itemImg.Save(StrThmbPath + "\\" + sbmpName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                else
                { 
                itemImg= CHelpers.GetMimeThmbUA(m_ext);
                }

                UltraExplorerBarItem ubi = new UltraExplorerBarItem();
                ubi.Text = Path.GetFileName(strName);

                ubi.Key = System.IO.Path.Combine(StrDokPath, Path.GetFileName(strName));
                // "new" marks items added in this session, while LoadPages marks restored items
                // "heftung". DeleteCurrentFile re-fetches a neighbour from the archive only for
                // "heftung" items.
                ubi.Tag = "new";

                FileInfo file_info = new System.IO.FileInfo(file);
                long file_size_in_bytes = file_info.Length;

                // For example, 2048 bytes shows as "2.00" KB in the tooltip.
                float file_size_in_KB = file_info.Length / 1024f;

                HeftungsBar.BeginUpdate();
                ImageHelper imgHelper = new ImageHelper();
                using (Pen p = new Pen(Color.Black, 0))
                {
                    imgHelper.PaintThumbFrame(itemImg, p);
                }
                // Checked before the item is added, so only the first page of an empty bar sets
                // the time.
                if (GetHeftungsBarDocCount() == 0)
                {
                    SetFirstFileCreateTime(file_info.CreationTime);
                }
                HeftungsBar.Groups[0].Items.Add(ubi);
                HeftungsBar.Groups[0].Items[HeftungsBar.Groups[0].Items.Count - 1].Settings.AppearancesSmall.Appearance.Image = new Bitmap(itemImg);
                HeftungsBar.EndUpdate();

                ubi.ToolTipText = string.Format("Name: {0}\nDatum: {1}\nGröße: {2}[kb]\n", file_info.Name, file_info.CreationTime.ToString(), file_size_in_KB.ToString("0.00"));
                }


                // These are updated even outside edit mode, where no item was added.
                HeftCount = HeftCount + 1;
                nSelectedItem = HeftungsBar.Groups[0].Items.Count - 1;
            }
            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);
            this.SavePages();

        }
        /// <summary>
        /// Reads thmb\Index.dat line by line in the system default encoding; the line number is the
        /// 1-based page number. On the first line equal to strFilename (case-sensitive) whose file
        /// is not yet in _ocrin, the page is fetched from the archive into _ocrin, with its text
        /// into _ocrout and its index data into rdata. A matching line whose file already exists is
        /// passed over, and File.OpenRead throws when Index.dat is absent.
        /// </summary>
        public void GetFileFromName(string strFilename)
        {
            string sHeftID = StrHeftID.Replace("Ext_", "");
            using (System.IO.StreamReader myFile = new System.IO.StreamReader(System.IO.File.OpenRead(String.Format("{0}\\{1}", StrThmbPath, "Index.dat")), System.Text.Encoding.Default))
            {
                string sHeftPage;
                int nPage = 0;
                while ((sHeftPage = myFile.ReadLine()) != null)
                {
                    nPage++;
                    if (sHeftPage.Equals(strFilename) && !new System.IO.FileInfo(String.Format("{0}\\{1}\\{2}", StrHeftRootDir, "_ocrin", sHeftPage)).Exists)
                    {
                        documentControl1.GetDocumentFromID(Context.SystemContext, sHeftID, nPage, String.Format("{0}\\{1}", StrHeftRootDir, "_ocrin"), StrTxtPath, null, null, StrIdxPath);
                        break;
                    }
                }
            }
        }

        public int GetHeftungsBarDocCount()
        {
            return HeftungsBar.Groups[0].Items.Count;
        }

        /// <summary>
        /// Values below 0 are clamped to 0. An index outside the bar loads nothing.
        /// </summary>
        public void SetActiveFile(int nIndex)
        {
            ultraDockManager1.BeginUpdate();
            HeftungsBar.BeginUpdate();
            HeftungsBar.Groups[0].Expanded = true;
            if (nIndex < 0)
                nIndex = 0;
            if (HeftungsBar.Groups[0].Items.Count > nIndex)
            {
                HeftungsBar.Groups[0].Items[nIndex].Checked = true;
                nSelectedItem = HeftungsBar.Groups[0].Items[nIndex].Index;
                documentControl1.LoadFile(HeftungsBar.Groups[0].Items[nIndex].Key.ToString());

                String strANNO = StrAnnPath + "\\" + Path.ChangeExtension(HeftungsBar.Groups[0].Items[nIndex].Text, ".ann");
                LoadAnnotations(strANNO, documentControl1.Viewer);


            // The OCR text tab is shown only when _ocrout holds a .txt for this page; its contents
            // are read in the system default encoding.
            var pathToTxt = Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + HeftungsBar.Groups[0].Items[nIndex].Text, ".txt");
            if (new System.IO.FileInfo(pathToTxt).Exists)
            {
                documentControl1.txtOCRText.Text = File.ReadAllText(pathToTxt, System.Text.Encoding.Default);
                documentControl1.FullTextTabVisible = true;
            }
            else
                documentControl1.FullTextTabVisible = false;
            }

            HeftungsBar.EndUpdate();
            ultraDockManager1.EndUpdate();
        }
        /// <summary>
        /// Reapplies the stored filter to the page just loaded; unlike the BitonalFilter setter,
        /// this does not check registration.
        /// </summary>
        public void SetBitonalFilterOnDocument()
        {
            switch (BitonalFilter)
            {
                case Dralalio.Common.Bitonal.NORMAL:
                    PrefBitnormal();
                    break;
                case Dralalio.Common.Bitonal.BLACK:
                    PrefBitfavor();
                    break;
                case Dralalio.Common.Bitonal.GRAYSCALE:
                    PrefBitScaleGray();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Releases the thumbnail image and the viewer's file first so they can be deleted. It then
        /// removes the item, the page file, and the .ix2, .txt, .bmp, .ann and .ann2 files, each
        /// deletion guarded separately so one failure does not skip the rest. Afterwards the
        /// previous item becomes active, or, when the first item was removed, the item that moved
        /// into its slot. An empty bar gets the start picture, and the page list is saved in every
        /// case.
        /// </summary>
        public void DeleteCurrentFile()
        {
            if (GetHeftungsBarDocCount() > 0)
            {
                ReleaseThumb(nSelectedItem);
            string strFile = HeftungsBar.Groups[0].Items[nSelectedItem].Text;
            ReleaseFile();
            int nSelIndex = nSelectedItem;
            // Removing the item shifts later items down by one, which the neighbour selection
            // below relies on.
            HeftungsBar.Groups[0].Items.Remove(HeftungsBar.Groups[0].Items[nSelectedItem]);
            try
            {   File.Delete(Path.Combine(StrDokPath, strFile));}
            catch (Exception)
            {}
            try
            {
                File.Delete(StrIdxPath + "\\" + Path.ChangeExtension(strFile, ".ix2"));
            }
            catch (Exception)
            { }
            try
            {   File.Delete(StrTxtPath + "\\" + Path.ChangeExtension(strFile, ".txt"));}
            catch (Exception)
            { }
            try
            {   File.Delete(Path.Combine(StrThmbPath, Path.ChangeExtension(strFile, ".bmp")));}
            catch (Exception)
            { }
            try
            { 
                string f = Path.Combine(StrAnnPath, Path.ChangeExtension(strFile, ".ann"));
                if (File.Exists(f))
                    File.Delete(f);
                // The .ann2 companion is removed as well when present.
                f = Path.Combine(StrAnnPath, Path.ChangeExtension(strFile, ".ann2"));
                if (File.Exists(f))
                    File.Delete(f);
            }
            catch (Exception)
            { }

            string sHeftID = StrHeftID.Replace("Ext_", "");
            bool bIsLoaded = false;

            if (nSelIndex != 0)
            {
                // For a restored item, the archive page is fetched again. nSelIndex is the deleted
                // item's 0-based index and equals the 1-based page number of the item before it,
                // so deleting index 3 re-fetches page 3 for item 2.
                if (Context.SystemContext != null)
                {
                    // held sich schon geladen? dann muss der alte Ausgangszustand wieder laden
                    if (HeftungsBar.Groups[0].Items[nSelIndex - 1].Tag.ToString() == "heftung")
                        documentControl1.GetDocumentFromID(Context.SystemContext, sHeftID, nSelIndex, String.Format("{0}\\{1}", StrHeftRootDir, "_ocrin"), StrTxtPath, null, null, StrIdxPath);
                }
                SetActiveFile(nSelIndex - 1);

                String strANNO = StrAnnPath + "\\" + Path.ChangeExtension(HeftungsBar.Groups[0].Items[nSelIndex - 1].Text, ".ann");
                LoadAnnotations(strANNO, documentControl1.Viewer);
                    
                bIsLoaded = true;

            }
            if (!bIsLoaded)
                if (HeftungsBar.Groups[0].Items.Count > 0)
                {
                    GetFileFromName(HeftungsBar.Groups[0].Items[nSelIndex].Text.ToString());

                    SetActiveFile(nSelIndex);

                    String strANNO = StrAnnPath + "\\" + Path.ChangeExtension(HeftungsBar.Groups[0].Items[nSelIndex].Text, ".ann");
                    LoadAnnotations(strANNO, documentControl1.Viewer);
                }
            // HeftCount drops by one, and returns to -1 when the bar empties.
            HeftCount = HeftCount - 1;
            if(HeftungsBar.Groups[0].Items.Count == 0)
            {
                nSelIndex = 0;
                HeftCount = -1;
            }
            }
            // Checked outside the block above, so an already empty bar also resets the viewer.
            if (GetHeftungsBarDocCount() == 0)
            {
                ClearAnnotations();
                HideAnnotationWindow();
                LoadStartPicture();
            }
            SavePages();
        }

        public string GetFilename()
        {
            return documentControl1.Filename;
        }

        public void LoadFile(string strFilename)
        {
            documentControl1.LoadFile(strFilename);
        }

        /// <summary>
        /// Requires at least one item, because Items[0] throws on an empty bar.
        /// </summary>
        public void LoadFirstFile()
        {
            documentControl1.LoadFile(HeftungsBar.Groups[0].Items[0].Key.ToString());
        }

        /// <summary>
        /// Null-safe, so it can run before Start.
        /// </summary>
        protected void ClearAnnotations()
        {
            if (null != annoManagement)
                annoManagement.Manager.RemoveLayer(annoManagement.Manager.Notes);
        }

        /// <summary>
        /// Saves the image, then writes the current notes to rdata\&lt;name&gt;.ann, or deletes
        /// that file when no note is left, and finally refreshes the thumbnail marks.
        /// </summary>
        public void SaveCurrentFile()
        {
            documentControl1.SaveFile();
            if (annoManagement.Manager.Notes.Count > 0)
            {
                String strAnnPath = StrAnnPath + "\\" + Path.ChangeExtension(Path.GetFileName(CurrentFilename), ".ann");
                
                annoManagement.Save(strAnnPath);

            }
            else if(annoManagement.Manager.Notes.Count == 0)
            {
                System.IO.File.Delete(StrAnnPath + "\\" + Path.ChangeExtension(Path.GetFileName(CurrentFilename), ".ann"));
            }

            UpdateControls();
        }

        public void SaveCurrentFileAs(string strNewPath)
        {
            documentControl1.SaveFileAs(strNewPath);
        }
        /// <summary>
        /// Sets StrHeftID without the prefix but names the folder "Ext_" + ID. With a system
        /// context the tree lives under DEF_TMP\ARCVIEW; otherwise it lives under the roaming
        /// application-data folder, DirName and strKuerzel, and that path also becomes StrBaseDir.
        /// The subfolders and an empty Index.dat are created as needed.
        /// </summary>
        public void CreateStaplingDirs(string strHeftID, string strKuerzel, string DirName)
        {
            StrHeftID = strHeftID;
            strHeftID = "Ext_" + strHeftID;

            if (Context.SystemContext != null)
            {
                StrDokPath = String.Format("{0}\\ARCVIEW\\", Context.UserContext.Data.DEF_TMP);
            }
            else
            {
                StrDokPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORDALIO" ,DirName, strKuerzel);
                StrBaseDir = StrDokPath;
            }

            // For ID "4711" and DEF_TMP "T:\tmp", this gives T:\tmp\ARCVIEW\Ext_4711, and
            // StrDokPath below becomes T:\tmp\ARCVIEW\Ext_4711\_ocrin.
            StrHeftRootDir = Path.Combine(StrDokPath, strHeftID);

            DirectoryInfo di = new DirectoryInfo(StrHeftRootDir);
            if (!di.Exists)
            {
                di.Create();
                bAlreadyExists = false;
            }
            else
            {
                // Outside the UD module, an existing folder is kept only when one of its _ocrin
                // files is locked; otherwise it is deleted and recreated. In the UD module it is
                // kept untouched.
                if (Modul != UniarchModul.UD_MODULE)
                {
                    if (GetExclusiveAccess())
                    {
                        Directory.Delete(StrHeftRootDir, true);
                        try
                        {
                            di.Create();
                        }
                        catch (Exception)
                        {
                            bAlreadyExists = true;
                        }
                        
                    }
                    else
                    {
                        bAlreadyExists = true;
                    }
                }
                else
                {
                    bAlreadyExists = true;
                }
            }

            StrDokPath = Path.Combine(StrDokPath, strHeftID, "_ocrin");

            DirectoryInfo diDok = new DirectoryInfo(StrDokPath);
            if (!diDok.Exists)
            {
                diDok.Create();
            }

            StrTxtPath = string.Empty;
            StrTxtPath = Path.Combine(StrHeftRootDir, "_ocrout");

            DirectoryInfo diTxt = new DirectoryInfo(StrTxtPath);
            if (!diTxt.Exists)
            {
                diTxt.Create();
            }

            StrThmbPath = string.Empty;
            StrThmbPath = Path.Combine(StrHeftRootDir, "thmb");

            DirectoryInfo diThmb = new DirectoryInfo(StrThmbPath);
            if (!diThmb.Exists)
            {
                diThmb.Create();
            }
            StrIdxPath = string.Empty;
            StrIdxPath = Path.Combine(StrHeftRootDir, "rdata");

            DirectoryInfo diIdx = new DirectoryInfo(StrIdxPath);
            if (!diIdx.Exists)
            {
                diIdx.Create();
            }
            StrAnnPath = string.Empty;
            // Annotations share the rdata folder with the index files.
            StrAnnPath = Path.Combine(StrHeftRootDir, "rdata");

            // Created empty so that GetFileFromName can open it before any page list is written.
            String strIndexDatPath = StrThmbPath + "\\Index.dat";
            if (new System.IO.FileInfo(strIndexDatPath).Exists == false)
            {
                try
                {
                    using (File.Create(strIndexDatPath)) { }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Each read resets HeftCount to -1 and returns a new GUID as 32 hex digits without
        /// hyphens.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string NewGuid
        {
            get 
            {
                this.HeftCount = -1;
                return Guid.NewGuid().ToString("N");
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StrDockViewerDMUserConfig
        {
            get { return m_strDockManagerDockViewerConfig; }
            set { m_strDockManagerDockViewerConfig = value; }
        }

        /// <summary>
        /// Applies the style file only for one OEM type; for any other type nothing is loaded.
        /// </summary>
        public void LoadStyle(string strStyleFile)
        {
            if (base.Context.SystemContext.Data.OEM == OEM_TYPE.ADEN)
                Infragistics.Win.AppStyling.StyleManager.Load(strStyleFile);
        }

        /// <summary>
        /// Opens every file in StrHeftRootDir\_ocrin once with FileShare.None. The first file that
        /// cannot be opened exclusively, for example because another process holds it, yields
        /// false. Without a system context the check is skipped and true is returned.
        /// EnumerateFiles throws DirectoryNotFoundException when _ocrin does not exist.
        /// </summary>
        private bool GetExclusiveAccess()
        {
            string strFilename = "";
            if (Context.SystemContext == null)
                return true;

            if (Context.SystemContext != null)
            {
                if (bOpenExtern)
                    strFilename = Path.Combine(StrHeftRootDir, "_ocrin");
                else
                    strFilename = Path.Combine(StrHeftRootDir, "_ocrin");
            }
            else
            {
                strFilename = StrDokPath;
            }

            foreach (string viewFileName in Directory.EnumerateFiles(strFilename))
            {
                try
                {
                    var fStr = File.Open(viewFileName, FileMode.Open, FileAccess.Read, FileShare.None);
                    fStr.Close();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the same tree as CreateStaplingDirs, but names the folder with strHeftID as
        /// passed and always places it under DEF_TMP\ARCVIEW, so a user context is required.
        /// Outside the UD module it returns false when an existing folder is locked or cannot be
        /// recreated. Otherwise it downloads the stapling unless the folder was kept.
        /// </summary>
        public bool CreateDirLoadData(string strHeftID, string strKuerzel)
        {
            StrHeftID = strHeftID;

            StrDokPath = String.Format("{0}\\ARCVIEW\\", Context.UserContext.Data.DEF_TMP);
            StrBaseDir = StrDokPath;

            StrHeftRootDir = String.Format("{0}{1}", StrDokPath, strHeftID);

            DirectoryInfo di = new DirectoryInfo(StrHeftRootDir);
            if (!di.Exists)
            {
                di.Create();
                bAlreadyExists = false;
            }
            else
            {
                if (Modul != UniarchModul.UD_MODULE)
                {

                    if (GetExclusiveAccess())
                    {
                        Directory.Delete(StrHeftRootDir, true);
                        try
                        {
                            di.Create();
                        }
                        catch (Exception)
                        {
                            bAlreadyExists = true;
                            return false;
                        }
                    }
                    else
                    {
                        bAlreadyExists = true;
                        return false;
                    }
                }
                else
                {
                    bAlreadyExists = true;
                }
            }

            // The result keeps a trailing backslash, as in ...\ARCVIEW\4711\_ocrin\, which the
            // string concatenations in LoadPages, GetDocListDisplay and GetCurrentImageFileName
            // rely on.
            StrDokPath = String.Format("{0}{1}\\{2}\\", StrDokPath, strHeftID, "_ocrin");

            DirectoryInfo diDok = new DirectoryInfo(StrDokPath);
            if (!diDok.Exists)
            {
                diDok.Create();
            }

            StrTxtPath = string.Empty;
            StrTxtPath = String.Format("{0}\\{1}", StrHeftRootDir, "_ocrout");

            DirectoryInfo diTxt = new DirectoryInfo(StrTxtPath);
            if (!diTxt.Exists)
            {
                diTxt.Create();
            }

            StrThmbPath = string.Empty;
            StrThmbPath = String.Format("{0}\\{1}", StrHeftRootDir, "thmb");

            DirectoryInfo diThmb = new DirectoryInfo(StrThmbPath);
            if (!diThmb.Exists)
            {
                diThmb.Create();
            }
            StrIdxPath = string.Empty;
            StrIdxPath = String.Format("{0}\\{1}", StrHeftRootDir, "rdata");
            
            DirectoryInfo diIdx = new DirectoryInfo(StrIdxPath);
            if (!diIdx.Exists)
            {
                diIdx.Create();
            }

            StrAnnPath = string.Empty;
            StrAnnPath = String.Format("{0}\\{1}", StrHeftRootDir, "rdata");
            
            // The folder keeps the full name; only the archive calls receive the ID without
            // "Ext_".
            if (bOpenExtern)
                strHeftID = strHeftID.Replace("Ext_","");
            if (!bAlreadyExists)
            {
                try
                {
                    // The page-0 call passes no document folder and fills the text, thumbnail,
                    // annotation and index folders; the second call fetches page 1 into _ocrin. On
                    // failure the whole tree is deleted and the error shown, and the method then
                    // returns true.
                    documentControl1.GetDocumentFromID(Context.SystemContext, strHeftID, 0, null, StrTxtPath, StrThmbPath, StrAnnPath, StrIdxPath);
                    documentControl1.GetDocumentFromID(Context.SystemContext, strHeftID, 1, StrDokPath, StrTxtPath, StrThmbPath,StrAnnPath, StrIdxPath);

                }
                catch (Exception e)
                {
                    di.Refresh();
                    if (di.Exists)
                    {
                        di.Delete(true);
                        di.Refresh();
                    }
                    MessageBox.Show(e.ToString());

                }
            }


            return true;
        }

        /// <summary>
        /// Applies the StandardViewFilter getter's value, which may come from the viewer's own
        /// filter.
        /// </summary>
        protected void SetStandardFilterDocument()
        {
            switch (StandardViewFilter)
            {
                case StandardView.NORMAL:
                    FitNormal();
                    break;
                case StandardView.FITWIDTH:
                    FitWidth();
                    break;
                case StandardView.FITHEIGHT:
                    FitHeight();
                    break;
                case StandardView.FITIFLARGER:
                    FitIfLarger();
                    break;
                case StandardView.STRETCH:
                    FitStretch();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Item texts in bar order; the OCR and export methods use them as file names under _ocrin.
        /// </summary>
        public List<String> GetPageList()
        {
            List<String> strlHeftungItems = new List<String>();
            foreach (UltraExplorerBarItem i in HeftungsBar.Groups[0].Items)
            {
                strlHeftungItems.Add(i.Text);
            }
            return strlHeftungItems;
        }

        /// <summary>
        /// Maps each full path (item key) to its file name; Dictionary.Add throws ArgumentException
        /// if two items share a key.
        /// </summary>
        public Dictionary<String, String> GetPageListWithPath()
        {
            Dictionary<String, String> strlHeftungItems = new Dictionary<String, String>();
            foreach (UltraExplorerBarItem i in HeftungsBar.Groups[0].Items)
            {
                strlHeftungItems.Add(i.Key, i.Text);
            }
            return strlHeftungItems;
        }
        /// <summary>
        /// Stored in upper case.
        /// </summary>
        public void AddToExtensionList(string strExtension)
        {
            documentControl1.ExternExtensionList.Add(strExtension.ToUpper());
        }
        /// <summary>
        /// Writes only in the UD module and returns 0 elsewhere. The old PAGES.XML in StrBaseDir is
        /// deleted, and one row per item is written with its position, its name, and the names of
        /// an existing .txt and .ann. For example, "page.tif" with only page.ann gives (0,
        /// "page.tif", "", "page.ann"). With no items no file is written. Returns the row count.
        /// </summary>
        public int SavePages()
        {
            if(Context.Modul != UniarchModul.UD_MODULE)
                return 0;

            DocViewerBaseDS dsJobData = new DocViewerBaseDS();

            String strFilename_b = Path.Combine(StrBaseDir, "PAGES.XML");
            // Deletion errors are shown but do not stop the rewrite.
            if (File.Exists(strFilename_b))
            {
                try
                {
                    System.IO.File.Delete(strFilename_b);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Job speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            dsJobData.JC_PAGES.Rows.Clear();
            int Index = 0;
            foreach (UltraExplorerBarItem i in HeftungsBar.Groups[0].Items)
            {
                string extensionlessFName = Path.GetFileNameWithoutExtension(i.Text);
                string sANN = string.Empty;
                if (File.Exists(Path.Combine(StrAnnPath, extensionlessFName + ".ann")))
                    sANN = extensionlessFName + ".ann";

                string sTXT = string.Empty;
                if (File.Exists(Path.Combine(StrTxtPath, extensionlessFName + ".txt")))
                    sTXT = extensionlessFName + ".txt";

                //Add OCR and Ann information into data table.
                dsJobData.JC_PAGES.AddJC_PAGESRow(Index, i.Text, sTXT, sANN, "", "", "", "", "");
                Index++;
            }
            
            //write data table out to xml foramted file at data folder 
            if (dsJobData.JC_PAGES.Rows.Count > 0)
                dsJobData.JC_PAGES.WriteXml(strFilename_b);

            Console.WriteLine("Modul : {0}", Context.Modul.ToString());
            return dsJobData.JC_PAGES.Rows.Count;
        }
        /// <summary>
        /// Rebuilds the bar from PAGES.XML; an unreadable file is reported, deleted, and 0
        /// returned. Each row becomes an item tagged "heftung", keyed by its path under StrDokPath,
        /// with a tooltip, a thumbnail and a frame. HeftCount is then set to the row count, the
        /// first page is loaded and checked, and a click on it is simulated so that annotations,
        /// text and marks follow. Returns 0 when there is no file.
        /// </summary>
        public int LoadPages()
        {
            DocViewerBaseDS dsJobData = new DocViewerBaseDS();
            
            String strFilename_b = Path.Combine(StrBaseDir, "PAGES.XML");
            if (File.Exists(strFilename_b))
            {
                try
                {
                    dsJobData.JC_PAGES.ReadXml(strFilename_b);
                }
                catch
                {
                    MessageBox.Show("Ein vorhergehender Job konnte nicht gelesen werden. Die Daten werden bereinigt.", "Job laden", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    File.Delete(strFilename_b);
                    return 0;
                }
                bool bFirstItem = false;
                String strFilename = string.Empty;
                int i = 0;
                HeftungsBar.BeginUpdate();
                ((ISupportInitialize)HeftungsBar).BeginInit();
                SuspendLayout();
                Bitmap b = null;
                if (File.Exists(strFilename_b))
                {
                    foreach (DocViewerBaseDS.JC_PAGESRow row in dsJobData.JC_PAGES.Rows)
                    {
                        String strFullPath = Path.Combine(StrDokPath, row.DOK);
                        if (bFirstItem == false)
                        {
                            strFilename = row.DOK;
                            bFirstItem = true;
                        }
                        //Views
                        UltraExplorerBarItem ubi = new UltraExplorerBarItem();
                        ubi.Text = row.DOK;
                        ubi.Key = strFullPath;
                        ubi.Tag = "heftung";


                        // new tooltip
                        FileInfo fi;
                        if (File.Exists(ubi.Key))
                        {
                            fi = new FileInfo(strFullPath);
                            long fileSizeInBytes = fi.Length;
                            // This is integer division of a long, so 1536 bytes shows as 1 KB.
                            float fileSizeInKB = fi.Length / 1024;
                            Console.WriteLine("File Size: " + fileSizeInBytes.ToString() + " bytes (" + fileSizeInKB.ToString() + " KB)");
                            ubi.ToolTipText = string.Format("Name: {0}\nDatum: {1}\nGröße: {2}KB ({3} Bytes)\n", fi.Name, fi.CreationTime.ToString(), fileSizeInKB.ToString(), fi.Length.ToString());
                        }
                        HeftungsBar.Groups[0].Items.Add(ubi);

                        String strExt;
                        String m_ext;
                        String strThmbFullPath;

                        //Views
                        strExt = Path.GetFileNameWithoutExtension(strFullPath);
                        m_ext = Path.GetExtension(strFullPath).ToUpper();
                        strThmbFullPath = null;
                        // A stored thumbnail name is renamed to <page base name>.bmp, the name the
                        // thumbnail lookup expects.
                        if (row.THUMB != "")
                        {
                            var file = new System.IO.FileInfo(Path.Combine(StrThmbPath, row.THUMB));
                            file.MoveTo(Path.Combine(StrThmbPath, strExt + ".bmp"));
                        }

                        GetThmbForFileExt(i, ref b, strExt, m_ext, ref strThmbFullPath);

                        ImageHelper imgHelper = new ImageHelper();
                        PaintDocFrame(i, imgHelper);
                        i++;
                    }
                }
                HeftCount = i;
                HeftungsBar.Groups[0].Text = "Seiten";

                HeftungsBar.EndUpdate();
                ((ISupportInitialize)HeftungsBar).EndInit();
                ResumeLayout();

                String sFirstFileName = String.Format("{0}{1}", StrDokPath, strFilename);
                documentControl1.LoadFile(sFirstFileName);
                // Items[0] assumes at least one row; SavePages only writes the file when it has
                // rows.
                HeftungsBar.Groups[0].Items[0].Checked = true;
                SetStandardFilterDocument();
                // b may be null, or already disposed by GetThmbForFileExt. A null b throws here,
                // and that exception is ignored.
                try
                {
                    b.Dispose();
                }
                catch (Exception)
                { }
                UpdateControls();
                HeftungsBar_ItemClick(this, new ItemEventArgs(HeftungsBar.Groups[0].Items[0]));
                return m_nHeftCount;
                
            }
            return 0;
            
        }

        /// <summary>
        /// For picture types it takes root\thmb\&lt;strFile&gt;.bmp, or builds a thumbnail from the
        /// extension when that file is missing, scales it to 40x56 and gives the item a copy; any
        /// failure leaves the item without an image. Other types get a MIME icon, which stays
        /// referenced in myBMP for the caller to dispose.
        /// </summary>
        protected void GetThmbForFileExt(int nIndex, ref Bitmap myBMP, string strFile, string m_ext, ref String strThmbFullPath)
        {
            if (CHelpers.IsPicture(m_ext))
            {
                strThmbFullPath= String.Format("{0}\\{1}\\{2}{3}", StrHeftRootDir, "thmb", strFile, ".bmp");
                try
                {
                    System.Drawing.Size newSize = new System.Drawing.Size(40, 56);
                    Image img = null;
                    if(! File.Exists(strThmbFullPath))
                        img = (new CHelpers()).GetThumbFromExtension(new System.IO.FileInfo(strFile),true, true);
                    else
                        // read through the file system (Mono's image loader takes the joined path as it is)
                        img = Image.FromStream(new MemoryStream(File.ReadAllBytes(strThmbFullPath)));
                    myBMP = new System.Drawing.Bitmap(img, newSize);
                    HeftungsBar.Groups[0].Items[nIndex].Settings.AppearancesSmall.Appearance.Image = new Bitmap(myBMP);
                    myBMP.Dispose();
                }
                catch (Exception){}
            }
            else
            {
                myBMP = (Bitmap)CHelpers.GetMimeThmbUA(m_ext);

                HeftungsBar.Groups[0].Items[nIndex].Settings.AppearancesSmall.Appearance.Image = new Bitmap(myBMP);
            }

        }

        protected void ReadAnnoXML(String strANNO, bool bLoadFile)
        {
            LoadAnnotations(strANNO, documentControl1.Viewer);
        }
        
        /// <summary>
        /// With a system context the start picture comes from DEF_SYNC. A start.bmp in the current
        /// working directory, if present, is loaded afterwards and replaces it.
        /// </summary>
        public void LoadStartPicture()
        {
            
            if (Context.SystemContext != null)
            {
                string strPath = Context.SystemContext.Data.DirectoryContext.DEF_SYNC + "\\" + "start.bmp";
                documentControl1.LoadFile(strPath);
                documentControl1.FitWidth();
            }
            if (File.Exists("start.bmp"))
            {
                documentControl1.LoadFile("start.bmp");
                documentControl1.FitWidth();
            }
        }
        /// <summary>
        /// Löscht Bilddateien und Pages
        /// </summary>
        public void Unload()
        {
            // Unloads first so that no viewer or thumbnail still refers to the files, then removes
            // the working tree and PAGES.XML.
            UnloadStaplingWithoutDelete();

            if (Directory.Exists(StrHeftRootDir))
                Directory.Delete(StrHeftRootDir, true);

            if (File.Exists(Path.Combine(StrBaseDir, "PAGES.XML")))
                File.Delete(Path.Combine(StrBaseDir, "PAGES.XML"));
        }
        /// <summary>
        /// Thumbnails are detached and items unchecked before the items are cleared, and a forced
        /// collection follows the viewer unload. HeftCount ends at the item count, which is 0 here,
        /// not -1.
        /// </summary>
        public void UnloadStaplingWithoutDelete()
        {
            HeftungsBar.Groups[0].Text = String.Format("Seiten");
            Image img = null;
            for (int i = 0; i < HeftungsBar.Groups[0].Items.Count; i++)
            {
                HeftungsBar.Groups[0].Items[i].Settings.AppearancesSmall.Appearance.Image = img;
                HeftungsBar.Groups[0].Items[i].ResetChecked();
            }
            HeftungsBar.BeginUpdate();
            if (HeftungsBar.Groups[0].Items.Count > 0)
                if (null != HeftungsBar.Groups[0].Items)
                    HeftungsBar.Groups[0].Items.Clear();
            HeftungsBar.EndUpdate();
           
            documentControl1.UnloadDocument();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            
           
             ClearAnnotations();
            HeftCount = GetHeftungsBarDocCount();
        }

        /// <summary>
        /// Fetches all pages and copies the working tree to DEF_TMP\ARCVIEW\ArcTmpPDF_&lt;six
        /// digits&gt;. It builds a document from the copy, with null for each missing companion
        /// file, and asks the archive to build a PDF, advancing the progress bar one step per page.
        /// Returns true when no exception occurs.
        /// </summary>
        public bool HeftungToPdf()
        {
            List<String> strHeftungItems = GetPageList();
            StrHeftID = StrHeftID.Replace("Ext_", "");
            Dralalio.Common.UADocument doc = new UADocument(StrHeftID);

            foreach (string strPageName in strHeftungItems)
            {
                GetFileFromName(strPageName);
            }
            string strTmpDir = this.Context.UserContext.Data.DEF_TMP + @"\ARCVIEW\" + @"ArcTmpPDF_" + this.GenerateRandomCode();
            CopyFolder(StrHeftRootDir, strTmpDir);
            if (this.IsProgressBarPresent())
            {
                this.ProgressBar.Value = 0;
                this.ProgressBar.Minimum = 0;
                this.ProgressBar.Maximum = strHeftungItems.Count;
            }
            foreach (string strPageName in strHeftungItems)
            {
                string sOcrInPath = strTmpDir + @"\_ocrin\" + strPageName;
                string sOcrOutPath = strTmpDir + @"\_ocrout\" + Path.ChangeExtension(strPageName, ".txt");
                string sThmbPath = strTmpDir + @"\thmb\" + Path.ChangeExtension(strPageName, ".bmp");
                string sAnnPath = strTmpDir + @"\rdata\" + Path.ChangeExtension(strPageName, ".ann");
                if (CheckFileExist(sOcrInPath) == false)
                    sOcrInPath = null;

                if (CheckFileExist(sOcrOutPath) == false)
                    sOcrOutPath = null;

                if (CheckFileExist(sThmbPath) == false)
                    sThmbPath = null;

                if (CheckFileExist(sAnnPath) == false)
                    sAnnPath = null;
                var p = doc.AddPage(sOcrInPath, sOcrOutPath, null, sThmbPath, sAnnPath);
                if (this.IsProgressBarPresent())
                {
                    this.ProgressBar.Value = this.ProgressBar.Value + 1;
                    this.ProgressBar.Update();
                }
            }
            Archive a = new Archive(this.Context.SystemContext, this.Context.UserContext);
            var s = a.BuildPDF(doc);
            
            return true;
        }
        private bool GetStatusPrintDMSData()
        {
            return this.Context.UserContext.Data.UVDruckOptionenDMSDaten;
        }
        /// <summary>
        /// These helpers read or write the print options in the user settings;
        /// GetPrintFilterFromUserIni turns them into a PrintingModus.
        /// </summary>
        private void PrintEnableNotices()
        {
            this.Context.UserContext.Data.UVDruckOptionenBemerkungen = true;

        }
        private void PrintDisableNotices()
        {
            this.Context.UserContext.Data.UVDruckOptionenBemerkungen = false;
        }
        private bool GetStatusPrintNotices()
        {
            return this.Context.UserContext.Data.UVDruckOptionenBemerkungen;
        }
        private void PrintEnableIndexData()
        {
            this.Context.UserContext.Data.UVDruckOptionenIndexdaten = true;
        }
        private void PrintDisableIndexData()
        {
            this.Context.UserContext.Data.UVDruckOptionenIndexdaten = false;
        }
        private bool GetStatusPrintIndexData()
        {
            return this.Context.UserContext.Data.UVDruckOptionenIndexdaten;
        }

        private void PrintEnableDMSData()
        {
            this.Context.UserContext.Data.UVDruckOptionenDMSDaten = true;
        }
        private void PrintDisableDMSData()
        {
            this.Context.UserContext.Data.UVDruckOptionenDMSDaten = false;
        }

        /// <summary>
        /// Probes the default TWAIN source with error messages off. The source is opened only while
        /// the TWAIN state is below 4, meaning no source is open, and it is closed again either
        /// way. Returns true only when that open succeeded, so a source that is already open
        /// reports false.
        /// </summary>
        public bool TwainAvailable()
        {
            documentControl1.Imaging1.TwainSetHideUI(false);
            bool bStatus = false;
            documentControl1.Imaging1.TwainSetErrorMessage(false);
            if (Convert.ToDouble(documentControl1.Imaging1.TwainGetState()) < 4)
            {
                bStatus = documentControl1.Imaging1.TwainOpenDefaultSource(this.Handle);
            }
            if (!bStatus)
            {
                documentControl1.Imaging1.TwainCloseSource();
                return false;
            }
            documentControl1.Imaging1.TwainCloseSource();
            return true;
        }
        /// <summary>
        /// The scan folder sits under DEF_TMP\ARCVIEW, or under StrBaseDir without a system
        /// context. After the probe, the default source is opened again with messages on, and
        /// automatic feed and scan are enabled. Each acquired image is saved as a CCITT4 TIFF and
        /// handed to AddFile unless it counts as blank. Its scan copy is deleted after a one-second
        /// pause, and the last item is selected at the end.
        /// </summary>
        public bool Scannen()
        {
            if (Context.SystemContext != null)
            {
                ScanPath = Context.UserContext.Data.DEF_TMP + @"\ARCVIEW\Scans";
            }
            else
            {
                ScanPath = StrBaseDir + @"\Scans";
            }
            DirectoryInfo di = new DirectoryInfo(ScanPath);
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Konnte ScanDirectory nicht erstellen !","Directory");
                    return false;
                }
            }

            if (!TwainAvailable())
            {
                System.Windows.Forms.MessageBox.Show(DocViewerRessourceStrings.NoScannerAvailable, "Scannen");
                return false;
            }
            bool bStatus = false;
            documentControl1.Imaging1.TwainSetErrorMessage(true);
            if (Convert.ToDouble(documentControl1.Imaging1.TwainGetState()) < 4) 
            {
                bStatus = documentControl1.Imaging1.TwainOpenDefaultSource(this.Handle);
            }
            if (!bStatus)
            {
                System.Windows.Forms.MessageBox.Show(DocViewerRessourceStrings.NoScannerAvailable,"Scannen");
                return false;
            }
            documentControl1.Imaging1.TwainSetAutoFeed(true);
            documentControl1.Imaging1.TwainSetAutoScan(true);
            Int32 m_gdpImage2;
            string strFilename = "";
            List<String> strlScannedFiles = new List<String>();
            
            // The loop runs while the TWAIN state stays above 5, where states 6 and 7 mean a
            // transfer is ready or in progress. An acquired handle of 0 means no image arrived in
            // that round.
            do
            {
                
                m_gdpImage2 = documentControl1.Imaging1.TwainAcquireToGdPictureImage(this.Handle);
                if (m_gdpImage2 != 0)
                {
                    ScanImageCount=ScanImageCount+1;
                    // The counter is static and therefore shared across instances: with
                    // ScanImageCount at 41, the next file is Scans00042.tif.
                    strFilename = String.Format("{0}\\Scans{1}", ScanPath, ScanImageCount.ToString("00000") + ".tif");
                    documentControl1.Imaging1.SaveAsTIFF(m_gdpImage2, strFilename, GdPicture.TiffCompression.TiffCompressionCCITT4);
                    documentControl1.Imaging1.ReleaseGdPictureImage(m_gdpImage2);
                    // Checked after the image is saved; at the limit the loop stops without adding
                    // this page.
                    if (GetHeftungsBarDocCount() == MAX_FILES)
                    {
                        MessageBox.Show(strMessage_MAX_FILES,"Anzahl Dokumente",MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                    strlScannedFiles.Add(strFilename);
                    FileInfo fi = new System.IO.FileInfo(strFilename);
                    // With blank removal on, files smaller than LenBlankPages bytes are dropped; a
                    // threshold of 0 lets every file pass.
                    if (ScanAutoRemoveBlanks == false || fi.Length >= LenBlankPages)
                        AddFile(strFilename);
                }
            } while (Convert.ToInt32(documentControl1.Imaging1.TwainGetState()) > 5);
            documentControl1.Imaging1.TwainCloseSource();
            System.Threading.Thread.Sleep(1000);
            foreach (string s in strlScannedFiles)
            {
                try
                {
                    File.Delete(s);
                }
                catch (Exception)
                {
                    Console.WriteLine("__File : " + s);
                }
            }
            if (strlScannedFiles.Count > 0)
                SetActiveFile(HeftungsBar.Groups[0].Items.Count - 1);
            return true;
        }
        /// <summary>
        /// Returns false both when Cancel is clicked and when the selection dialog throws, the
        /// latter with a message.
        /// </summary>
        public bool SelectTwainSource()
        {
            // false returned if Cancel is clicked 
            bool result = false;
            try
            {
                result = documentControl1.Imaging1.TwainSelectSource(this.Handle);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(DocViewerRessourceStrings.NoScannerAvailable, "Scannen");
                return false;
            }
            return result;
        }
        /// <summary>
        /// Reads the number from LSNR.DAT in the start-up folder; a missing or unreadable file
        /// yields 1, which is written back. An empty file reads as 0, since Convert.ToInt32 of a
        /// null string returns 0.
        /// </summary>
        private long readLastScanNr()
        {
            long nr;
            try
            {
                
                StreamReader sr = new StreamReader(Application.StartupPath + @"\LSNR.DAT");
                nr = Convert.ToInt32(sr.ReadLine());
                sr.Close();
            }
            catch (Exception)
            {
                nr = 1;
                writeLastScanNr(nr);
            }
            return nr;
        }
        /// <summary>
        /// Overwrites LSNR.DAT with the single number.
        /// </summary>
        private void writeLastScanNr(long nr)
        {
            StreamWriter sw = new StreamWriter(Application.StartupPath + @"\LSNR.DAT");
            sw.WriteLine(nr.ToString());
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Threshold in bytes: Scannen and RemoveBlanksInStapling treat smaller files as blank, and
        /// 0 disables RemoveBlanksInStapling.
        /// </summary>
        [System.ComponentModel.Category("Scannen")]
        [System.ComponentModel.Description("Get/Set die Größe der Leerseiten beim Scannen.")]
        [System.ComponentModel.Browsable(true)]
        public long LenBlankPages
        {
            get
            {
                return _nLenLeerseiten;
            }
            set
            {
                _nLenLeerseiten = value;
            }
        }

        private long _nLenLeerseiten;
        /// <summary>
        /// Static, so all viewers in the process number their scans from one sequence; nothing in
        /// this class resets it.
        /// </summary>
        private static int _nScanImageCount;

        public static int ScanImageCount
        {
            get { return DocViewerBase._nScanImageCount; }
            set { DocViewerBase._nScanImageCount = value; }
        }

        [System.ComponentModel.Category("Windows_Tabs")]
        [System.ComponentModel.Browsable(true)]
        public bool FullTextTabVisible
        {
            get
            {
                return documentControl1.FullTextTabVisible;
            }
            set
            {
                documentControl1.FullTextTabVisible = value;
            }
        }
        /// <summary>
        /// Gibt das Volltext-Tab zurück.
        /// </summary>
        [System.ComponentModel.Category("Windows_Tabs")]
        [System.ComponentModel.Description("Gibt das Volltext-Tab zurück.")]
        public UltraTab FullTextTab
        {
            get
            {
                return documentControl1.FullTextTab;
            }
        }
        /// <summary>
        /// A null path gives false instead of an exception. A directory path also gives false,
        /// since FileInfo.Exists is true only for files.
        /// </summary>
        internal bool CheckFileExist(string strFullPath)
        {
            if (strFullPath == null)
                return false;

            FileInfo fInfo = new FileInfo(strFullPath);
            if(fInfo.Exists)
                return true;
            
            return false;
        }
        private void UpdateImageViewer()
        {
        }
        /// <summary>
        /// Six decimal digits, such as "047193"; leading zeros are kept because each digit is
        /// appended as a string.
        /// </summary>
        protected string GenerateRandomCode()
        {
            var r = new Random();
            string s = "";
            for (int i = 0; i < 6; i++)
            {
                s += r.Next(10).ToString();
            }
            return s;
        }

        /// <summary>
        /// Copies the files with overwrite, then recurses into subfolders, mapping each one by
        /// replacing the source prefix. Under source "R" and target "T", "R\_ocrin" becomes
        /// "T\_ocrin". Target folders are created as needed.
        /// </summary>
        protected static void CopyFolder(string sourceFolder, string targetFolder)
        {
            System.IO.Directory.CreateDirectory(targetFolder);
            foreach (string file in System.IO.Directory.GetFiles(sourceFolder))
            {
                string dest = System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(file));
                System.IO.File.Copy(file, dest, true);//true == overwrite

            }
            foreach (string folder in System.IO.Directory.GetDirectories(sourceFolder))
            {
                string dest = folder.Replace(sourceFolder, targetFolder);
                CopyFolder(folder, dest);
            }
        }
        #endregion

        /// <summary>
        /// Pair each call with EndUpdateRasterImageViewer.
        /// </summary>
        public void BeginUpdateRasterImageViewer()
        {
            documentControl1.BeginUpdateRasterImageViewer();
        }

        public void EndUpdateRasterImageViewer()
        {
            documentControl1.EndUpdateRasterImageViewer();
        }

        private void Viewer_DoubleClick(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Item areas get no menu. A group right-click records the item index. When that page
        /// (index + 1) has an origin record and origins may be viewed, the bar menu is shown with
        /// the origin entry added; otherwise the bar's default menu is shown.
        /// </summary>
        private void ultraExplorerBar1_ContextMenuInitializing(object sender, CancelableContextMenuInitializingEventArgs e)
        {
            switch (e.ClickArea)
            {
                case Infragistics.Win.UltraWinExplorerBar.ClickArea.ItemPart1:
                case Infragistics.Win.UltraWinExplorerBar.ClickArea.ItemPart2:
                case Infragistics.Win.UltraWinExplorerBar.ClickArea.ItemPart3:

                    e.ContextMenu = null;
                    break;
                case Infragistics.Win.UltraWinExplorerBar.ClickArea.Group:
                    this._nClickedItem = e.Item.Index;
                    if (this._originInfos != null && this._originInfos.Length > 0)
                    {
                        var origInfo = this._originInfos.SelectMany(c => c.Result, (c, d) => new { c, d })
                        .Where(c => c.d.Page_Pos == this._nClickedItem + 1).Select(c => c.d).FirstOrDefault();
                        if (origInfo != null && CanViewOrigins)
                        {
                            HeftungsBar.ResetGroupHeaderContextMenu();
                            e.ContextMenu = CreateDropDownMenuOrigins(origInfo.Origin_Id);
                        }
                        else
                            e.ContextMenu = HeftungsBar.ContextMenu;
                    }
                    else
                        e.ContextMenu = HeftungsBar.ContextMenu;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wires the bar's context menu handler and turns off the viewer's own menu.
        /// </summary>
        private void DocViewer_Load(object sender, EventArgs e)
        {
            HeftungsBar.ContextMenuInitializing += ultraExplorerBar1_ContextMenuInitializing;
            documentControl1.Viewer.EnableMenu = false;
            HideRulesWindow();
        }

        private void HeftungsBar_SizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine("HeftungsBar - IsUpdating : " + ultraDockManager1.IsUpdating.ToString() );
        }

        private void erfassungCtrlUltra1_SizeChanged(object sender, EventArgs e)
        {
                       
        }

        private void ultraDockManager1_AfterToggleDockState(object sender, PaneEventArgs e)
        {
           
        }

        private void HeftungsBar_ItemDropped(object sender, ItemDroppedEventArgs e)
        {
           
        }

        private void ultraDockManager1_AfterDockChange(object sender, PaneEventArgs e)
        {
            
        }

        /// <summary>
        /// In edit mode, fetches every page and records its name, its folder and the MD5 of
        /// StrDokPath + name. UA_FILE is a struct, since its fields are assigned without new, so
        /// each Add stores a copy and reusing the local is harmless.
        /// </summary>
        private List<UA_FILE> GetDocListDisplay()
        {
            var returnList = new List<UA_FILE>();
            UA_FILE file;
            if (IsEditMode)
            {

                foreach (string pageName in GetPageList())
                {
                    GetFileFromName(pageName);
                    string ss = new MD5Std().MD5FileChecksum(StrDokPath + pageName);
                    file.strName = pageName;
                    file.strPath = StrDokPath;
                    file.strHash = ss;
                    returnList.Add(file);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Reads the name, storage path and MD5 of the archived pages of this stapling (ART = 0).
        /// Returns null when the connection or the query fails. A read error stops the loop and
        /// keeps the rows read so far.
        /// </summary>
        private List<UA_FILE> GetDocListFromArchive()
        {
            var returnList = new List<UA_FILE>();
            UA_FILE file;
            if (IsEditMode)
            {
                OdbcConnection conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                var selHeftId = StrHeftID.Replace("Ext_", "");
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("select SYS_DOKUMENTE.LO_ID,SYS_LAGERORTE.PATH,  DATEINAME, MD5 from SYS_DOKUMENTE  left join SYS_LAGERORTE on (SYS_LAGERORTE.LO_ID = SYS_DOKUMENTE.LO_ID) where HEFT_ID=? and ART=0", conn);
                // ODBC binds the ? marker by position, so the parameter name plays no part in
                // matching.
                cmd.Parameters.AddWithValue("@HEFT_ID", selHeftId);

                OdbcDataReader myReader = null;
                try
                {
                    conn.Open();
                    myReader = cmd.ExecuteReader();
                }
                catch (OdbcException e)
                {
                    MessageBox.Show(e.ToString());
                    return null;
                }
                try
                {
                    while (myReader.Read())
                    {
                        // "Dateiname" finds DATEINAME because the reader falls back to a
                        // case-insensitive column lookup.
                        file.strName = myReader["Dateiname"].ToString();
                        file.strPath = myReader["PATH"].ToString();
                        file.strHash = myReader["MD5"].ToString();
                        returnList.Add(file);
                    }
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    myReader.Close();
                    conn.Close();
                }
            }
            return returnList;
        }

        /// <summary>
        /// Compares the displayed pages with the archive. Fewer displayed pages than archived ones,
        /// a displayed name missing from the archive, or a differing MD5 each return
        /// StaplingWithModifedContent at once. Find on a struct list returns a default value whose
        /// name is null, which the IsNullOrEmpty check treats as not found.
        /// </summary>
        private StateStapling CheckChangesDocuments()
        {
            var returnList = new List<UA_FILE>();
            UA_FILE tmpFile;
            if (IsEditMode)
            {
                var listToCheck = GetDocListDisplay();
                var listFromArchive = GetDocListFromArchive();
                if (listToCheck.Count < listFromArchive.Count)
                    return StateStapling.StaplingWithModifedContent;

                foreach (var inViewItem in listToCheck)
                {
                    tmpFile.strHash = "";
                    tmpFile.strName = "";
                    tmpFile.strPath = "";
                    tmpFile = listFromArchive.Find(file => file.strName == inViewItem.strName);
                    if (!String.IsNullOrEmpty(tmpFile.strName))
                    {
                        //OK Item found in Archive - check md5 hash
                        if (tmpFile.strHash != inViewItem.strHash)
                        {
                            returnList.Add(inViewItem);
                            return StateStapling.StaplingWithModifedContent;
                        }
                    }
                    else
                    {
                        returnList.Add(inViewItem);
                        return StateStapling.StaplingWithModifedContent;

                    }
                }
                String strFiles = "";
                foreach (var f in returnList)
                {
                    strFiles = strFiles + "\t" + f.strName;
                    strFiles += "\n";
                }
            }
            return StateStapling.StaplingWithModifedContent;
        }

        /// <summary>
        /// Handles every page selection, including those from ActiveItemChanged and LoadPages. It
        /// fetches the page if missing, reapplies the bitonal filter, loads the .ann notes and the
        /// file (with index XML when available), adapts the annotation pane to the file type,
        /// applies the fit, shows the OCR text and repaints the marks. Errors in the loading part
        /// are swallowed.
        /// </summary>
        protected void HeftungsBar_ItemClick(object sender, ItemEventArgs e)
        {
            HeftungsBar.SuspendLayout();
            this.nSelectedItem = e.Item.Index;

            string sHeftId = StrHeftID.Replace("Ext_", "");
            try
            {
                // The inner catch lets loading continue when the archive fetch or the filter
                // fails.
                try
                {
                    this.GetFileFromName(e.Item.ToString());
                    this.SetBitonalFilterOnDocument();
                }
                catch (Exception)
                {

                }
                // When the page is still missing and the file named in sOrigFileMerge exists in
                // StrDokPath, the item is switched to that file and its tooltip keeps the original
                // name.
                if (System.IO.File.Exists(System.IO.Path.Combine(this.StrHeftRootDir, "_ocrin", e.Item.Text)) == false)
                {
                    string sOrigFileMerge = "Wiederhergestellter Volltext.txt";
                    if (System.IO.File.Exists(this.StrDokPath + @"\" + sOrigFileMerge))
                    {
                        e.Item.ToolTipText = $"Ursprünglicher Dateiname : \"{e.Item.Text}\"";
                        e.Item.Text = sOrigFileMerge;
                        e.Item.Key = this.StrDokPath + e.Item.Text;
                    }
                }

                HeftungsBar.ResumeLayout();

                if (null != this.AnnoManagement)
                    this.AnnoManagement.Manager.RemoveLayer(this.AnnoManagement.Manager.Notes);

                    String strName = e.Item.Text;

                    // Cuts at the last dot only when the dot is not the first character: "a.b.tif"
                    // gives "a.b.ann", while ".tif" keeps its full name and looks for ".tif.ann".
                    int j = strName.LastIndexOf('.');
                    if (j > 0)
                        strName = strName.Substring(0, j);
                    String strANNO = Path.Combine(StrAnnPath, String.Format("{0}.ann", strName));
                    if (new System.IO.FileInfo(strANNO).Exists)
                    {
                        ReadAnnoXML(strANNO, true);
                    }
                ImageViewerControl.XRechnungViewSetting xrechMode = null;
                string tempDocXML = string.Empty;
                if (Context.SystemContext != null)
                {
                    // The index object is built for _DocUID, and its XML is used only when the
                    // transfer from the archive succeeds and the XML is not blank.
                    Dralalio.UACommon.ZUGPFeRDIndex cpmod = new UACommon.ZUGPFeRDIndex(Context.SystemContext.Data.GetBaseSystemContext(), _DocUID);
                    if (cpmod.TransferFromArchive(this._DocUID))
                    {
                        var indexData = cpmod.GetInfoData();

                        if(indexData != null && !string.IsNullOrWhiteSpace(indexData.XMLData))
                        {
                            // GetTempFileName already returns a rooted path, so Path.Combine
                            // returns it unchanged and ".xml" is appended. The XML file is deleted
                            // right after LoadFile.
                            tempDocXML = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName() + ".xml");
                            File.WriteAllText(tempDocXML, indexData.XMLData);
                            xrechMode = new ImageViewerControl.XRechnungViewSetting(tempDocXML,
                                Dralalio.Context.CUserContext.GetSecondaryViewPosFromSettings(Context.UserContext.Data.StrKuerzel, UniarchModul.ANNDOCVIEWER_MODULE, Context.SystemContext.Data.DBContext.ConnStrUD),
                                _DocUID,
                                Context.UserContext.Data.StrKuerzel,
                                Context.MandantContext.Data.MandantNr,
                                Context.MandantContext.Data.Kanzlei,
                                Context.MandantContext.Data.GlbBetriebNr,
                                Context.SystemContext.Data.Fibu,
                                Context.SystemContext.Data.UKNR_InUse,
                                Context.SystemContext.Data.KoSITWarningsAsError,
                                false);
                        }
                    }
                }
                documentControl1.LoadFile(Path.Combine(StrDokPath, e.Item.Text), xrechMode);

                if (!string.IsNullOrWhiteSpace(tempDocXML) && File.Exists(tempDocXML))
                    File.Delete(tempDocXML);

                if(Context.SystemContext != null)
                    documentControl1.OrderTabsByTabOrderString(Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UA);
            }
            catch(Exception)
            {
                
            }
            // Text, office and PDF files hide the annotation pane and report false. TIF reports
            // true without reopening the pane, and other types leave the pane as it is.
            switch (documentControl1.Ext)
            {
                case "TXT":
                case "CPP":
                case "H":
                case "CS":
                case "VB":
                case "XML":
                case "HTM":
                case "HTML":
                case "XSD":
                case "PDF":
                case "VSD":
                case "PPT":
                case "PPTX":
                case "DOC":
                case "DOCX":
                case "XLS":
                case "XLSX":
                case "RTF":
                    if (null != AnnoWndStatus)
                        AnnoWndStatus(false);
                    HideAnnotationWindow();
                    break;
                case "TIF":
                    if (null != AnnoWndStatus)
                        AnnoWndStatus(true);
                    break;
                default:
                    break;
            }
            SetStandardFilterDocument();

            
            String pathToTxt = Path.ChangeExtension(StrHeftRootDir + "\\_ocrout\\" + e.Item.Text, ".txt");
            if (new System.IO.FileInfo(pathToTxt).Exists)
            {
                documentControl1.txtOCRText.Text = File.ReadAllText(pathToTxt, System.Text.Encoding.Default);

                documentControl1.FullTextTabVisible = true;
            }
            else
                documentControl1.FullTextTabVisible = false;
            // Repaints the marks of the clicked item only.
            UpdateControl(e.Item.Index);

            if (EnableHighlight)
                HighlightIndexFieldValues(m_selIndexFieldsValue, pathToTxt);

        }

        /// <summary>
        /// Runs OCR on every page in GetPageListWithPath order, writing _ocrout\&lt;base&gt;.txt
        /// and skipping DOC and DOCX files. Each page is fetched first, errors are counted instead
        /// of thrown, and UpdateControl adds the text mark as the loop goes. Afterwards the first
        /// page is selected. Returns the number of failed pages; nothing runs while HeftCount is
        /// below 0.
        /// </summary>
        public int OcrAll()
        {
            DateTime dTiStartOCR = DateTime.Now;
            OCR ocr = new OCR();
            if(Context.SystemContext != null)
            {
                Context.SystemContext.Resources.ProgressInfo.BarCount = 1;
                Context.SystemContext.Resources.ProgressInfo.Start(0, HeftCount + 1, "Texterkennung", true);
            }
            int nErrCount = 0;
            
            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            if (this.HeftCount >= 0)
            {
                int i = 0;
                foreach (KeyValuePair<String, String> kv in GetPageListWithPath())
                {
                    GetFileFromName(kv.Value);
                    String outFile = this.StrHeftRootDir + "\\_ocrout\\" + Path.GetFileNameWithoutExtension(kv.Value) + ".txt";
                    try
                    {
                        Application.DoEvents();
                        String strEX = System.IO.Path.GetExtension(kv.Key).Replace(".", "").ToUpper();
                        // The extension comes from the full path key and is compared in upper
                        // case.
                        if(!strEX.Equals("DOC") && !strEX.Equals("DOCX"))
                            OCR.DoOCR(kv.Key, outFile, tempPath, null);
                    }
                    catch (Exception)
                    {
                        ++nErrCount;
                    }
                    if (Context.SystemContext != null)
                        Context.SystemContext.Resources.ProgressInfo.Step(-1, Path.GetFileName(kv.Key));
                    UpdateControl(i++);
                }

                if (Context.SystemContext != null)
                    Context.SystemContext.Resources.ProgressInfo.Stop();
                SetActiveFile(0);
            }
            TimeSpan ts = DateTime.Now - dTiStartOCR;


            return nErrCount;
        }

        /// <summary>
        /// Same loop without progress reporting. It uses the OCR mode, the external program and the
        /// data folder from the system context, plus the language list "deu+eng", so it requires a
        /// system context.
        /// </summary>
        public int OcrAll(OCR_Mode ocrMode)
        {
            OCR ocr = new OCR();
            int nErrCount = 0;

            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            if (this.HeftCount >= 0)
            {
                int i = 0;
                foreach (KeyValuePair<String, String> kv in GetPageListWithPath())
                {
                    GetFileFromName(kv.Value);
                    String outFile = this.StrHeftRootDir + "\\_ocrout\\" + Path.GetFileNameWithoutExtension(kv.Value) + ".txt";
                    try
                    {
                        Application.DoEvents();
                        String strEX = System.IO.Path.GetExtension(kv.Key).Replace(".", "").ToUpper();
                        if (!strEX.Equals("DOC") && !strEX.Equals("DOCX"))
                            OCR.DoOCR(Context.SystemContext.Data.OcrMode, kv.Key, outFile, tempPath, new FileInfo(Context.SystemContext.Data.DirectoryContext.Exe.P2TB), "deu+eng", Context.SystemContext.Data.DirectoryContext.P2TB_DATA);
                    }
                    catch (Exception)
                    {
                        ++nErrCount;
                    }
                    UpdateControl(i++);
                }

                SetActiveFile(0);
            }
            return nErrCount;
        }
        private void documentControl1_SizeChanged(object sender, EventArgs e)
        {
           
        }

        private void ultraDockManager1_AfterPaneButtonClick(object sender, CancelablePaneButtonEventArgs e)
        {
        }
        
        /// <summary>
        /// Each enabled user option adds its flag, so notes and DMS data on gives ANNOTATIONS |
        /// DMS.
        /// </summary>
        private PrintingModus GetPrintFilterFromUserIni()
        {
            PrintingModus modus = PrintingModus.NONE;
            modus = PrintingModus.NONE;
            if (this.Context.UserContext.Data.UVDruckOptionenBemerkungen == true)
                modus |= PrintingModus.ANNOTATIONS;
            if (this.Context.UserContext.Data.UVDruckOptionenIndexdaten == true)
                modus |= PrintingModus.INDEX;
            if (this.Context.UserContext.Data.UVDruckOptionenDMSDaten == true)
                modus |= PrintingModus.DMS;
            return modus;
        }

        private void ultraDockManager1_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
        {
            Console.WriteLine("_____AfterPaneButtonClick_____");
        }
       
        
        private void HeftungsBar_ItemEnteredEditMode(object sender, ItemEventArgs e)
        {
        }

        /// <summary>
        /// A null item, reported when the active item is cleared, is ignored.
        /// </summary>
        private void HeftungsBar_ActiveItemChanged(object sender, ItemEventArgs e)
        {
            if (e.Item != null)
                HeftungsBar_ItemClick(sender, e);
        }

        #region SEARCH AND HIGHLIGHTING

        public void DeleteHighlightedIndexFields()
        {
            documentControl1.DeleteHighlightAreas(null);
        }

        /// <summary>
        /// Values shorter than two characters after trimming are skipped, such as " A ". A null
        /// file name means the checked page's text file. Up to 100 occurrences are marked: a result
        /// of 1 means found, and the rectangle is turned into position and size, so left 100 and
        /// right 250 give width 150. fromRel then moves to toRel so the next search starts after
        /// the match.
        /// </summary>
        public void HighlightIndexFieldValue(string idxFieldValue, string fullTextFile)
        {
            int top = 0, bottom = 0, left = 0, right = 0;
            idxFieldValue = idxFieldValue.Trim();
            if (idxFieldValue.Length < 2)
                return;

            if (fullTextFile == null)
                fullTextFile = this.GetCurrentTextFileName();

            int fromRel = 0, toRel = 0;

            for (int i = 0; i < 100; i++)
            {
                int result = CHelpers.GetIndexFieldRectFromDocExt(idxFieldValue,
                    -1, fullTextFile, out left, out top, out right, out bottom, ref fromRel, ref toRel);
                if (result != 1)
                    break;

                documentControl1.HighlightArea(left, top, right - left, bottom - top, Color.Yellow, true);
                fromRel = toRel;
            }
        }
        /// <summary>
        /// Uses the checked item or, with none checked, the first, so "page.tif" gives
        /// _ocrout\page.txt. Items[0] throws on an empty bar.
        /// </summary>
        protected string GetCurrentTextFileName()
        {
            string strItem;
            if (HeftungsBar.Groups[0].CheckedItem == null)
                strItem = HeftungsBar.Groups[0].Items[0].ToString();
            else
                strItem = HeftungsBar.Groups[0].CheckedItem.ToString();
            return m_strTxtPath + "\\" + Path.ChangeExtension(strItem, ".txt");
        }
        /// <summary>
        /// Plain concatenation, so m_strDokPath must end with a separator.
        /// </summary>
        protected string GetCurrentImageFileName()
        {
            string strItem;
            if (HeftungsBar.Groups[0].CheckedItem == null)
                strItem = HeftungsBar.Groups[0].Items[0].ToString();
            else
                strItem = HeftungsBar.Groups[0].CheckedItem.ToString();
            return m_strDokPath + strItem;
        }
        /// <summary>
        /// Clears old highlights first, so a null list just removes them.
        /// </summary>
        public void HighlightIndexFieldValues(List<string> values, string fullTextFile)
        {
            this.DeleteHighlightedIndexFields();
            if (values == null)
                return;

            foreach (string idxFieldValue in values)
                HighlightIndexFieldValue(idxFieldValue, fullTextFile);
        }
        #endregion
        private void ultraDockManager1_PaneDisplayed(object sender, PaneDisplayedEventArgs e)
        {
        }

        private void ultraDockManager1_PropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
        {
           
        }

        private void ultraDockManager1_BeforeShowFlyout(object sender, CancelableControlPaneEventArgs e)
        {
        }

        private void ultraDockManager1_PaneActivate(object sender, ControlPaneEventArgs e)
        {
        }

        public string CurrentStaplingID()
        {
            return StrHeftID.ToString();
        }

        /// <summary>
        /// Pages smaller than LenBlankPages bytes lose their thumbnail and page file. Items are
        /// gathered in a separate collection and removed after the loop, since removing them inside
        /// the foreach would change the collection being enumerated. Afterwards the first remaining
        /// page is selected, or the start picture is shown. A threshold of 0 removes nothing.
        /// </summary>
        public void RemoveBlanksInStapling()
        {
            UltraExplorerBarItemsCollection itemsToRemove = new UltraExplorerBarItemsCollection(HeftungsBar.Groups[0]);
            foreach (UltraExplorerBarItem item in HeftungsBar.Groups[0].Items)
            {
                string strFile = Path.Combine(StrDokPath, item.Text);
                if (LenBlankPages > 0)
                {
                    FileInfo fi = new FileInfo(strFile);
                    GetFileFromName(item.Text);
                    if (fi.Length < LenBlankPages)
                    {
                        try
                        {
                            File.Delete(StrThmbPath + "\\" + Path.ChangeExtension(item.Text, ".bmp"));
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            File.Delete(Path.Combine(StrDokPath, item.Text));
                        }
                        catch (Exception)
                        {
                        }
                        itemsToRemove.Add(item);
                    }
                }
            }
            HeftungsBar.BeginUpdate();
            foreach (UltraExplorerBarItem item in itemsToRemove)
            {
                HeftungsBar.Groups[0].Items.Remove(item);
            }
            HeftungsBar.EndUpdate();
            // HeftCount is not reduced for removed pages, so this check uses the item count after
            // removal.
            if (GetHeftungsBarDocCount() > 0)
            {
                SetActiveFile(0);
                return;
            }
            LoadStartPicture();
        }

        /// <summary>
        /// Signature of AnnoWndSelected; the sender is the viewer.
        /// </summary>
        public delegate void AnnotationWndSelected(object sender);
        /// <summary>
        /// Signature of AnnoWndStatus: true after a TIF page is loaded, false when the pane is
        /// hidden or a text, office or PDF page is loaded.
        /// </summary>
        public delegate void AnnotationWndStatus(bool bStatus);
    }
}
