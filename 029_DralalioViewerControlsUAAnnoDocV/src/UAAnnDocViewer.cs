/*
 * A WinForms user control that shows one archived page at a time in a DocumentControl, docks an
 * annotation toolbar beside it with an Infragistics dock manager, and writes image, note and
 * full-text changes back through the page object over ODBC. Start must run before most members,
 * because it builds the annotation window, the view filter and the per-user layout file name.
 * ShowPage pulls the page's document, full-text and note files into a per-control temp folder,
 * loads them into the viewer and the note manager, and raises PageDisplayed; SaveCurrentFile sends
 * changes back the other way and raises PageModified. Shift-key handlers start area text capture
 * from the full-text file, the F key opens a search dialog, and two radial menus create and edit
 * notes by touch. The dock layout is saved to and loaded from per-user config files as panes move,
 * toggle or resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.Odbc;

using common_cs;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinDock;
using ImageViewerControl;
using static UAManagement.Capture.Stapel;
using UAManagement;
using Dralalio.Common;
using Dralalio.UAAnnotations;
using Dralalio.UACommon;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.OCRView;
using Dralalio.UACommon.ExtendedDocIndex;
using Infragistics.Win.UltraWinRadialMenu;
using Dralalio.UAAnnotations.Stamps;
using UAManagement.Interfaces;
using UaAnnotations;
using DocumentViewer;
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
	/// <summary>
	/// Serves IUAAnnDocViewer, the layout-management interface and IBuWkDocViewer; the last is met
	/// by Update, which paints marks from a BuWkViewerModel onto the page that is currently shown.
	/// </summary>
	[System.ComponentModel.DesignerCategory("UserControl")]
	[System.ComponentModel.Designer(typeof(UsrControlDesigner))]
	[System.ComponentModel.Description("Ermöglicht die Anzeige von TIF, JPG, GIF, XLS, DOC, DOCX etc Dateien.")]
	public class UAAnnDocViewer : UVComponent, IUAAnnDocViewer, common_cs.Layout.ILayoutManagment, Dralalio.UACommonDlg.Wawi.BuWkMng.IBuWkDocViewer
	{
		private bool _AutoFocus = true;
		public bool AllowLoadUserConfig = true;
		public bool AllowShowHelpButton = true;
		/// <summary>
		/// Backing flag for AnnotationWindowVisible; Start sets the property to false, and scan
		/// client mode sets it to false a second time.
		/// </summary>
		private bool m_bShowAnnotationWindow = true;
		/// <summary>
		/// Created in Start, so IsAnnoViewDirty, ShowPage, SaveCurrentFile, the DesignMode setter
		/// and the radial menu handlers all need Start to have run; only the DesignMode getter and
		/// HasAnnotation tolerate it being null.
		/// </summary>
		private AnnoWindow annoWindow;
		private string _strHeftId = string.Empty;
		/// <summary>
		/// Value that ActiveTool returns until it is first assigned; only assigning the property,
		/// not this field, switches the viewer's tool.
		/// </summary>
		private Dralalio.Common.Tool m_activeTool = Dralalio.Common.Tool.ZOOM;
		/// <summary>
		/// Tool in force before an area text capture began; ActivateAreaOCR stores it, and
		/// AreaOCR_AreaSelected or DeaktivateAreaOCR assign it back to ActiveTool.
		/// </summary>
		private Dralalio.Common.Tool _OldTool;
		/// <summary>
		/// Non-null exactly while an area text capture is running, so it also acts as the guard
		/// that keeps a second capture from starting.
		/// </summary>
		private Dralalio.UACommonUD.ImageTextRipper _TextRipper;
		private Dralalio.UACommonUD.CStackManager _StackManager;
		/// <summary>
		/// Page currently shown, set by both ShowPage overloads; null means the start picture is
		/// shown. SaveCurrentFile, Update and the split-area mouse handler read it.
		/// </summary>
		private Dralalio.UACommonUD.CPage _cpage;
		/// <summary>
		/// Per-control folder for extracted page files, created by CheckTmpDir on first need and
		/// deleted recursively in Dispose and in the finalizer.
		/// </summary>
		private string _TempDir = string.Empty;
		/// <summary>
		/// Path of the shown page's extracted full text, or null; area text capture, the F-key
		/// search and Update all stop when File.Exists is false for it.
		/// </summary>
		private string _fullTextFile;
		/// <summary>
		/// SYS_ID of the last page shown; ShowPage reuses the already loaded file instead of
		/// extracting it again when the same non-picture page comes back.
		/// </summary>
		private string _sPageUID_Old = "";
		/// <summary>
		/// Created on first use by GetOffscreenViewer and shared by the text seeker and the image
		/// extractor below.
		/// </summary>
		private UAChromiumOffscreenViewer _OffscreenViewer;
		private ChromiumDocTextSeeker _ChromiumDocTextSeeker;
		private ChromiumDocImageExtractor _ChromiumDocTextImageExtractor;

		/// <summary>
		/// Both constructors pass the same licence list to the base class; the annotation window is
		/// not built here but later, in Start.
		/// </summary>
		public UAAnnDocViewer(UniarchModul modul)
			: base(new List<LicenseModel>() { LicenseModel.MODTYP_UNIDES, LicenseModel.MODTYP_UNICAP })
		{
			this.InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// Must follow InitializeComponent, because it subscribes to events of documentControl1
			// and its Viewer, which InitializeComponent creates.
			InitializeAnnDocViewer();
			this.documentControl1.ToolClickStandardViewFilterChanged += new EventHandler<ImageViewerControl.StandardViewFilterChangedEventArgs>(StandardViewFilterChanged_);
		}

		/// <summary>
		/// Copies the view picked on the document toolbar into the view filter; ShowPage later
		/// reads it through StandardViewFilter to fit, stretch or size the page.
		/// </summary>
		protected void StandardViewFilterChanged_(object sender, ImageViewerControl.StandardViewFilterChangedEventArgs e)
		{
			this.ViewerFilter.StandardViewFilter = e.View;
		}

		/// <summary>
		/// Passes only the page UID on to PageChanged subscribers; with none attached nothing
		/// happens.
		/// </summary>
		protected void FirePageChanged(object sender, Dralalio.UACommonUD.PageChangedEventArgs e)
		{
			if (this.PageChanged != null)
			{
				this.PageChanged(e.PageUID);
			}
		}

		/// <summary>
		/// Calls CheckTmpDir first so the offscreen viewer is given a folder that exists; later
		/// calls return the same instance.
		/// </summary>
		private UAChromiumOffscreenViewer GetOffscreenViewer()
		{
			if (_OffscreenViewer == null)
			{
				CheckTmpDir();
				_OffscreenViewer = new UAChromiumOffscreenViewer(_TempDir);
			}
			return _OffscreenViewer;
		}

		/// <summary>
		/// Lazily built on the shared offscreen viewer; repeated calls hand back the same seeker.
		/// </summary>
		public ChromiumDocTextSeeker GetChromiumDocTextSeeker()
		{
			if (_ChromiumDocTextSeeker == null)
				_ChromiumDocTextSeeker = new ChromiumDocTextSeeker(GetOffscreenViewer());

			return _ChromiumDocTextSeeker;

		}
		/// <summary>
		/// Same lazy pattern as the seeker, on the same offscreen viewer, so both work against one
		/// Chromium instance.
		/// </summary>
		public ChromiumDocImageExtractor GetChromiumDocTextImageExtractor()
		{

			if (_ChromiumDocTextImageExtractor == null)
				_ChromiumDocTextImageExtractor = new ChromiumDocImageExtractor(GetOffscreenViewer());

			return _ChromiumDocTextImageExtractor;
		}

		#region IUAAnnDocViewer-Member
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public DocumentViewer.ViewerFilter ViewerFilter
		{
			get { return this.documentControl1.ViewFilter; }
			set { this.documentControl1.ViewFilter = value; }
		}
		/// <summary>
		/// Reads the dirty flag of the note manager; CanCancel uses it to decide whether to ask
		/// about unsaved notes. Needs Start to have created annoWindow.
		/// </summary>
		public bool IsAnnoViewDirty
		{
			get { return this.annoWindow.AnnoManagement.IsDirty; }
		}
		[Category("Annotations"), Description("Get/Set die DesignMode der Anmerkungen.")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(false)]
		public bool DesignMode
		{
			get
			{
				// Before Start no annotation window exists, and the getter answers false instead
				// of failing.
				if (this.annoWindow == null)
				{
					return false;
				}
				return this.annoWindow.AnnoManagement.Design;
			}
			set
			{
				// Unlike the getter this dereferences annoWindow without a check, so assigning it
				// before Start throws.
				this.annoWindow.AnnoManagement.Design = value;
			}
		}
		public bool AutoFocus
		{
			get { return _AutoFocus; }
			set
			{
				_AutoFocus = value;
			}
		}

		UaAnnoTextHighlighter _UaAnnoTextHighlighter;

		/// <summary>
		/// Reports false while no highlighter exists; the highlighter is created in
		/// InitializeAnnDocViewer, so after construction the value comes from it.
		/// </summary>
		public bool EnableHighlight
		{
			get { return _UaAnnoTextHighlighter != null ? _UaAnnoTextHighlighter.EnableHighlight : false; }
			set
			{
				if (_UaAnnoTextHighlighter != null)
					_UaAnnoTextHighlighter.EnableHighlight = value;

				// Switching highlighting off also removes the text already highlighted; switching
				// it on does not redraw anything.
				if (value == false)
					_UaAnnoTextHighlighter?.DeleteHighlightedText();
			}
		}

		[Category("Viewer"), Description("Get/Set ob das angezeigte File an der Mausposition gezoomt wird.")]
		[Browsable(true)]
		public bool ZoomMode
		{
			get { return this.documentControl1.ZoomMode; }
			set
			{
				this.documentControl1.ZoomMode = value;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Annotations"), Description("Zeigt oder Versteckt das AnnotationWindow")]
		public bool AnnotationWindowVisible
		{
			// Showing the window also switches notes into design mode and hiding it switches
			// design mode off, so both paths need annoWindow from Start.
			get { return this.m_bShowAnnotationWindow; }
			set
			{
				this.m_bShowAnnotationWindow = value;
				if (this.m_bShowAnnotationWindow)
				{
					ShowAnnotationWindow();
					this.DesignMode = true;
				}
				else
				{
					HideAnnotationWindow();
					this.DesignMode = false;
				}
			}
		}
		public CStackManager StapelManager
		{
			get { return _StackManager; }
			set { _StackManager = value; }
		}

		public DocumentControl Viewer
		{
			get { return this.documentControl1; }
		}
		public UAGdViewer GdViewer
		{
			get { return this.documentControl1.Viewer; }
		}

		public IOcrTransmitter GetOCRTransmitter()
		{
			return this.documentControl1.GetOCRTransmitter();
		}
		public event System.EventHandler<OcrTextReceivedEventArgs> OCRTextCreated;
		public event System.EventHandler<SearchTextInDocPressedEventArgs> SearchTextInDocPressed;
		public string StrHeftId
		{
			get { return _strHeftId; }
		}

		/// <summary>
		/// Event wird gefeuert, wenn ein Tool aktiviert wird.
		/// </summary>
		public event System.EventHandler<ToolActivatedEventArgs> ToolActivated;
		[Category("Viewer"), Description("Get/Set das aktuelle Tool des Viewers."), Browsable(true)]
		public Dralalio.Common.Tool ActiveTool
		{
			get { return m_activeTool; }
			// Setting a tool raises ToolActivated, syncs the annotation toolbar, and switches the
			// viewer tool through DocumentControl.
			set
			{
				// Raised before the field changes, so a handler that reads ActiveTool still sees
				// the previous tool.
				if (this.ToolActivated != null)
					this.ToolActivated(this, new ToolActivatedEventArgs(value));

				m_activeTool = value;
				if (annoWindow != null && this.AnnotationWindowVisible)
				{
					// Any real viewer tool takes the toolbar out of design mode and checks its POS
					// entry; NONE puts the toolbar back into design mode so notes get the mouse.
					if (value != Dralalio.Common.Tool.NONE)
					{
						annoWindow.AnnoToolBar.CheckItem(UAManagement.Interfaces.ANNENUM.POS);
						annoWindow.AnnoToolBar.DesignMode = false;
					}
					else
						annoWindow.AnnoToolBar.DesignMode = true;

				}
				// Cleared for every tool and set again only in the ZOOM case, so the flag is true
				// exactly while ZOOM is active.
				this.documentControl1.bZoom = false;


				// Tool values without a case here leave the viewer's current tool as it was.
				switch (value)
				{
					case Dralalio.Common.Tool.NONE:
						this.Viewer.ToolNone();
						break;
					case Dralalio.Common.Tool.ZOOM:
						this.documentControl1.bZoom = true;
						this.Viewer.ToolZoom();
				
						break;
					case Dralalio.Common.Tool.ZOOMTO:
						this.Viewer.ToolZoomTo();
						break;
					case Dralalio.Common.Tool.IMAGESLIDE:
						this.Viewer.ToolImageSlide();
						break;
					case Dralalio.Common.Tool.MAGNIFYGLASS:
						this.Viewer.ToolMagnifyGlass();
						break;
					case Dralalio.Common.Tool.SCALE:
						this.Viewer.ToolScale();
						break;
				}
			}
		}

		public IDocTextHighlighter GetTextHighlighter()
		{
			return _UaAnnoTextHighlighter;
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dralalio.Common.StandardView StandardViewFilter
		{
			get { return this.documentControl1.ViewFilter.StandardViewFilter; }
			set { this.documentControl1.ViewFilter.StandardViewFilter = value; }
		}

		[Category("Filter"), Description("Setzt den Filter für die Anzeige (GrayScale usw)"), Browsable(true)]
		public Dralalio.Common.Bitonal BitonalFilter
		{
			// With no view filter yet the getter reports GRAYSCALE.
			get
			{
				if (this.documentControl1 != null && this.documentControl1.ViewFilter != null)
				{
					return this.documentControl1.ViewFilter.BitonalFilter;
				}
				return Dralalio.Common.Bitonal.GRAYSCALE;
			}
			set
			{
				// Acts only when the value differs, so assigning the current filter again makes no
				// viewer call; NORMAL, BLACK and GRAYSCALE each map to one viewer preference call.
				if (this.documentControl1.ViewFilter != null && this.documentControl1.ViewFilter.BitonalFilter != value)
				{
					this.documentControl1.ViewFilter.BitonalFilter = value;
					switch (this.documentControl1.ViewFilter.BitonalFilter)
					{
						case Dralalio.Common.Bitonal.NORMAL:
							this.Viewer.PrefBitnormal();
							break;
						case Dralalio.Common.Bitonal.BLACK:
							this.Viewer.PrefBitfavor();
							break;
						case Dralalio.Common.Bitonal.GRAYSCALE:
							this.Viewer.PrefBitScaleGray();
							break;
					}
				}
			}

		}

		public event PageChangedEventHandler PageChanged;

		public event System.EventHandler<ExtCustomStempCreatingArgs> ExtCustomStempCreating;

		public event System.EventHandler<EInvoicePositionsExtractedArgs> EInvoicePositionsExtracted;

		public event System.EventHandler<UACommonDlg.XRechnung.AnnoIndexChangedArgs> PosCtrlAnnoIndexChanged;

		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SaveWindowSettings
		{
			set { _bSaveWindowSettings = value; }
			get { return _bSaveWindowSettings; }
		}
		public bool ShowWareneingang
		{
			set { this._bShowWareneingang = value; }
			get { return this._bShowWareneingang; }
		}
		public event System.EventHandler<PageModifiedEventArgs> PageModified;
		public event PageDisplayedEventHandler PageDisplayed;
		public event System.EventHandler<UACommonDlg.Wawi.BuWkMng.SplitAreaMarkedArgs> SplitAreaMarked;
		public event System.EventHandler<System.EventArgs> InvalidView;

		/// <summary>
		/// Explicit interface member that hands out the module kept by the base class.
		/// </summary>
		UniarchModul IUAAnnDocViewer.Modul
		{
			get { return base.Modul; }
		}

		#endregion


		public bool FullTextTabVisible
		{
			// Both accessors tolerate a missing documentControl1; the getter then reports false.
			set
			{
				if (this.documentControl1 != null)
				{
					this.documentControl1.FullTextTabVisible = value;
				}
			}
			get
			{
				return this.documentControl1 != null ? this.documentControl1.FullTextTabVisible : false;
			}
		}

		private bool _bSaveWindowSettings = true;
		private bool _bShowWareneingang = true;

		/// <summary>
		/// Start does not change this; ShowAnnotationWindow casts it to int and uses the result as
		/// the width of the document docking area.
		/// </summary>
		Dralalio.Common.AnnotationBarStyles _annoStyle = Dralalio.Common.AnnotationBarStyles.ONE_COLUMN;
		public Dralalio.Common.AnnotationBarStyles AnnotationBarStyle
		{
			get { return _annoStyle; }
			set { _annoStyle = value; }
		}


		/// <summary>
		/// Name of the per-user layout file; empty until Start builds it from the user short name
		/// and the OEM type.
		/// </summary>
		string strStylistFile = String.Empty;

		/// <summary>
		/// Default contructor
		/// </summary>
		public UAAnnDocViewer()
			: base(new List<LicenseModel>() { LicenseModel.MODTYP_UNIDES, LicenseModel.MODTYP_UNICAP })
		{
			// Same setup as the module constructor, plus routing the document toolbar's save click
			// to SaveCurrentFile.
			InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			InitializeAnnDocViewer();

			this.documentControl1.ToolClickStandardViewFilterChanged += new EventHandler<ImageViewerControl.StandardViewFilterChangedEventArgs>(StandardViewFilterChanged_);
			this.documentControl1.ToolClickSave += new EventHandler<EventArgs>(this.SaveRequest);
		}

		private void ToolClickZoomRahmen(object sender, EventArgs e)
		{
		}

		private void ToolClickZoomMouse(object sender, EventArgs e)
		{
		}

		private void ToolClickNone(object sender, EventArgs e)
		{
		}

		protected void ToolClickImageSlide(object sender, EventArgs e)
		{
		}

		protected void SaveRequest(object sender, EventArgs e)
		{
			this.SaveCurrentFile();
		}

		/// <summary>
		/// Wires key and mouse handlers of the inner viewer that drive area text capture,
		/// split-area marks and radial menu closing, and forwards the e-invoice events.
		/// </summary>
		private void InitializeAnnDocViewer()
		{
			this.documentControl1.Viewer.KeyDown += Viewer_KeyDown;
			this.documentControl1.Viewer.KeyUp += Viewer_KeyUp;
			this.documentControl1.Viewer.MouseDown += Viewer_MouseDown;
			this.documentControl1.Viewer.MouseEnter += Viewer_MouseEnter;
			this.documentControl1.Viewer.MouseMove += Viewer_MouseMove;
			this.documentControl1.BeforeCoordinatesManipulated += documentControl1_BeforeCoordinatesManipulated;
			this.documentControl1.PosCtrlAnnoIndexChanged += DocumentControl1_PosCtrlAnnoIndexChanged;
			this.documentControl1.EInvoicePositionsExtracted += DocumentControl1_EInvoicePositionsExtracted;

			// Created here, so the highlighter exists for the whole life of the control; ShowPage
			// calls it without null checks.
			_UaAnnoTextHighlighter = new UaAnnoTextHighlighter(documentControl1);
		}

		private void DocumentControl1_EInvoicePositionsExtracted(object sender, EInvoicePositionsExtractedArgs e)
		{
			if (this.EInvoicePositionsExtracted != null)
			{
				EInvoicePositionsExtracted(sender, e);
			}
		}

		private void DocumentControl1_PosCtrlAnnoIndexChanged(object sender, UACommonDlg.XRechnung.AnnoIndexChangedArgs e)
		{
			if (this.PosCtrlAnnoIndexChanged != null)
			{
				this.PosCtrlAnnoIndexChanged(sender, e);
			}
		}


		/// <summary>
		/// Stores the tab keys joined by semicolons, for example keys A, B and C become "A;B;C";
		/// ShowPage feeds the same string back to OrderTabsByTabOrderString. Modules other than UD
		/// and UC keep no order.
		/// </summary>
		private void DocumentControl1_OnTabMoved(object sender, ImageViewerTabMovedEventArgs e)
		{
			if (base.Context.Modul == UniarchModul.UD)
			{
				base.Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UD = string.Join(";", e.TabKeys);
			}
			else if (base.Context.Modul == UniarchModul.UC)
			{
				base.Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UC = string.Join(";", e.TabKeys);
			}
		}

		/// <summary>
		/// A touch on empty space, or on a note that is hidden or not in design mode, opens the
		/// creation menu; a touch on an editable note selects it and opens the settings menu.
		/// </summary>
		private void Viewer_OnTouchContext(object sender, TouchEventArgs e)
		{

			Layer layer = annoWindow.AnnoManagement.Manager.GetClickedLayer(this.documentControl1.PointToClient(e.Position));
			if (layer == null || !layer.DesignMode || !layer.Visible)
			{
				annoCreationRadialMenu.UAShow(e.Position, this.ParentForm);
			}
			else
			{
				layer.Selected = true;
				annoSettingsRadialMenue.UAShow(e.Position, this.ParentForm);
			}

		}

		#region Code of the Viewer
		/// <summary>
		/// Coordinate edits are refused while notes exist, because the notes would no longer line
		/// up with the page. The flag is set only when the edit goes ahead, so the next save
		/// deletes the full text.
		/// </summary>
		void documentControl1_BeforeCoordinatesManipulated(object sender, CancelEventArgs e)
		{
			if (this.annoWindow.AnnoManagement.Manager.Notes.Count > 0)
			{
				e.Cancel = true;
				string text = "Der Vorgang kann nicht für ein Bild mit Anmerkungen durchgeführt werden.";

				MessageBox.Show(this, text, "Bild bearbeiten", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			_CoordinatesManipulated = true;

		}

		private void Viewer_MouseEnter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Initializes the annotation window
		/// </summary>
		protected override void Start()
		{
			// Builds everything that needs the user and system context, which is not there when
			// the constructors run.
			common_cs.CHelpers.SetInfragisticsCtrlGermanLanguage();
			this.documentControl1.SetCtrlE_RechPositionsVisibility(this.Context.SystemContext.Data.EnableInvoicePositionForInstance, false);
			// The lambda ignores its key and asks ExtCustomStempCreating subscribers for
			// placeholder values each time a custom stamp is built.
			IStampFileProvider sp = StampProviderFactory.CreateStampFileProvider(base.Context.SystemContext, new LoadDocIndexDelegate(key => this.OnExtCustomStampCreation()));
			this.annoWindow = new AnnoWindow(base.Context.SystemContext, base.Context.UserContext, this.documentControl1.Viewer, sp);



			// The annotation toolbar lives inside the Annotations panel, the control docked under
			// the key "AnnotationWindow".
			this.Annotations.Controls.Add(this.annoWindow.AnnoToolBar);

			this.annoWindow.AnnoToolBar.ToolActivated += new EventHandler<EventArgs>(this.AnnoToolBar_ToolActivated);
			this.LoadStartPicture();
			// The view filter is created only now, so BitonalFilter and StandardViewFilter work
			// through it from here on.
			this.documentControl1.ViewFilter = new DocumentViewer.ViewerFilter(this.documentControl1, base.Context.UserContext, this.Modul);
			this.documentControl1.SizeChanged += documentControl1_SizeChanged;

			this.documentControl1.OnTabMoved += DocumentControl1_OnTabMoved;
			// Hides the annotation pane and turns note design mode off; this needs annoWindow,
			// which is why it comes after its creation.
			this.AnnotationWindowVisible = false;
			this.documentControl1.FullTextTabVisible = false;
			this.documentControl1.Tag = CHelpers.GetModuleHelpString(this.Context.Modul, this.Context.SystemContext, this);
			this.Tag = this.documentControl1.Tag;
			// The layout file name is the user short name plus an OEM-specific suffix; for short
			// name "abc" with the standard OEM it becomes "abc_DMadv.config".
			if (this.Context.SystemContext.Data.OEM == OEM_TYPE.OEM1)
			{
				this.strStylistFile = string.Format("{0}_SBA_DMadv.config", this.Context.UserContext.Data.StrKuerzel);
			}
			else if (this.Context.SystemContext.Data.OEM == OEM_TYPE.OEM2)
			{
				this.strStylistFile = string.Format("{0}_OEM_DMadv.config", this.Context.UserContext.Data.StrKuerzel);
			}
			else
			{
				this.strStylistFile = string.Format("{0}_DMadv.config", this.Context.UserContext.Data.StrKuerzel);
			}

			//View for scanner mobilo
			if (this.Context.SystemContext.Data.ScanClientModusUD)
			{
				PrepareUDSC(Color.FromArgb(159, 159, 159));
				this.AnnotationWindowVisible = false;
				AllowLoadUserConfig = false;
				AllowShowHelpButton = false;
				this.Viewer.EnableTouch = true;
				this.annoWindow.AnnoManagement.Manager.ContextMenueEnabled = false;
				this.documentControl1.Viewer.OnTouchContext += Viewer_OnTouchContext;
			}

			// The saved layout is loaded only when settings are saved and not in scan client mode.
			if (this.SaveWindowSettings && this.Context.SystemContext.Data.ScanClientModusUD == false)
			{
				LoadLayout();
			}


			// Hooked last, so each later dock state toggle saves the layout through SaveLayout.
			this.ultraDockManager1.AfterToggleDockState += ultraDockManager1_AfterToggleDockState;
		}

		/// <summary>
		/// Returns the placeholder dictionary only when a subscriber filled it with at least one
		/// entry; no subscriber, a null dictionary or an empty one all give null.
		/// </summary>
		private Dictionary<string,string> OnExtCustomStampCreation() 
		{
			//Throw a event here to gather the Data of for the Custom Stamp Values
			if (this.ExtCustomStempCreating != null)
			{
				ExtCustomStempCreatingArgs args = new ExtCustomStempCreatingArgs();
				ExtCustomStempCreating?.Invoke(this, args);
				if(args.StempPlaceHolderDocIdxData?.Count>0)
				{
					return args.StempPlaceHolderDocIdxData;
				}
			}

			return null;
		}

		public void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
		{
			this.documentControl1.OnDocStateChanged(sender, args);
		}

		/// <summary>
		/// Erzeugt einen temporären Ordner für die Dateien der angezeigten Seite
		/// </summary>
		void CheckTmpDir()
		{
			// Runs once per control; a later call sees the stored path and does nothing. The name
			// is a new GUID without dashes in upper case, 32 hex digits under DEF_TMP.
			if (string.IsNullOrWhiteSpace(this._TempDir))
			{
				_TempDir = base.Context.UserContext.Data.DEF_TMP + "\\" + Guid.NewGuid().ToString().Replace("-", "").ToUpper();
				if (!Directory.Exists(_TempDir)) Directory.CreateDirectory(_TempDir);
			}
		}
		private void ultraDockManager1_AfterToggleDockState(object sender, PaneEventArgs e)
		{
			if (this.SaveWindowSettings)
			{
				this.SaveLayout();
			}

		}

		/// <summary>
		/// Returns true without saving when user configs are disabled, saves only once the base
		/// reports successful registration, and turns any exception into false.
		/// </summary>
		private bool SaveDockManagerAsXML(string strStyleListFile)
		{
			if (!this.AllowLoadUserConfig)
			{
				return true;
			}
			try
			{
				if (base.SuccessfullRegistered)
				{
					using (MemoryStream ms = new MemoryStream())
					{
						ultraDockManager1.SaveAsXML(ms);

						CConfigFileProvider cp = CHelpers.CreateConfigFileProvider(this.Context.SystemContext, strStyleListFile);
						cp.Save(ms);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Saves the actual Layout
		/// </summary>
		/// <returns></returns>
		public bool SaveLayout()
		{
			return this.SaveDockManagerAsXML(this.strStylistFile);
		}

		public bool SaveLayout(string sStyleListFile)
		{
			return this.SaveDockManagerAsXML(sStyleListFile);
		}

		/// <summary>
		/// Loads the shared default layout, deletes the user's own layout file, and gives the
		/// document pane its German caption again.
		/// </summary>
		public void ResetLayout()
		{
			////Loads the Default xml file and apply it
			byte[] xmlData = CHelpers.CreateConfigFileProvider(this.Context.SystemContext, "defaultDMadv.config").Load();
			// An empty default file leaves the current layout unchanged, but the user file is
			// still deleted below.
			if (xmlData.Length > 0)
			{
				using (MemoryStream ms = new MemoryStream(xmlData))
				{
					ultraDockManager1.LoadFromXML(ms);
				}
			}

			////remove the user saved Key
			CHelpers.CreateConfigFileProvider(this.Context.SystemContext, this.strStylistFile).Delete();

			// Any dock area whose first pane carries one of the three known document captions is
			// renamed to "Dokumentenansicht".
			foreach (var dockarea in ultraDockManager1.DockAreas)
			{
				if (dockarea.Panes.Count > 0)
				{
					Console.WriteLine(string.Format("DockPane-Text  : {0}", dockarea.Panes[0].Text));
					if (dockarea.Panes[0].Text.Equals("Dokumentenansicht") || dockarea.Panes[0].Text.Equals("documentControl1") || dockarea.Panes[0].Text.Equals("Document"))
					{
						dockarea.Panes[0].Text = "Dokumentenansicht";
					}
				}
			}
		}

		/// <summary>
		/// Deletes the user's layout file and then applies the given layout file in its place.
		/// </summary>
		public void ResetLayout(string sDefaultStyle)
		{
			////remove the user saved Key
			CHelpers.CreateConfigFileProvider(this.Context.SystemContext, this.strStylistFile).Delete();
			LoadLayout(sDefaultStyle);
		}

		private void ultraDockManager1_AfterDockChange(object sender, PaneEventArgs e)
		{
			if (this.SaveWindowSettings)
			{
				this.SaveLayout();
			}
		}

		/// <summary>
		/// Loads the saved dock layout of the user, if it exists
		/// </summary>
		/// <returns></returns>
		public bool LoadLayout()
		{
			// Wraps the load so that a failure returns false; LoadDockManagerFromXML itself
			// already catches load errors.
			try
			{
				return LoadDockManagerFromXML(this.strStylistFile);
			}
			catch (Exception)
			{
				return false;
			}
		}
		public bool LoadLayout(string sStylistFile)
		{
			return LoadDockManagerFromXML(sStylistFile);
		}

		/// <summary>
		/// Returns true when user configs are disabled and also after a failed load; an empty file
		/// applies nothing.
		/// </summary>
		public bool LoadDockManagerFromXML(string strStylistFile)
		{
			if (!this.AllowLoadUserConfig)
			{
				return true;
			}
			try
			{
				byte[] xmlData = CHelpers.CreateConfigFileProvider(this.Context.SystemContext, strStylistFile).Load();
				if (xmlData.Length > 0)
				{
					using (MemoryStream ms = new MemoryStream(xmlData))
					{
						ultraDockManager1.LoadFromXML(ms);
					}
				}
			}
			catch (Exception)
			{
				// After a failed load the file named from the user short name with the plain
				// "_DMadv.config" suffix is deleted, so the next start falls back to the designed
				// layout.
				CHelpers.CreateConfigFileProvider(this.Context.SystemContext, this.Context.UserContext.Data.StrKuerzel + "_DMadv.config").Delete();
			}

			return true;
		}
		#endregion
		#region Anno Window
		/// <summary>
		/// Event raised, when a tool is deactivate
		/// </summary>
		private void AnnoToolBar_ToolActivated(object sender, System.EventArgs e)
		{
			// Picking an annotation tool sets the viewer tool to NONE, which through ActiveTool
			// also puts the annotation toolbar into design mode.
			this.ActiveTool = Dralalio.Common.Tool.NONE;
		}

		/// <summary>
		/// Hides the AnnotationWindow
		/// </summary>
		private void HideAnnotationWindow()
		{
			try
			{
				// Failures such as a missing pane key are swallowed, so hiding never throws.
				this.ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = true;
			}
			catch (Exception)
			{

			}

		}
		/// <summary>
		/// Shows the AnnotationsWindow
		/// </summary>
		private void ShowAnnotationWindow()
		{
			try
			{
				// Makes the annotation pane as tall as this control while keeping its current
				// width, then sizes the document area before reopening the pane.
				this.ultraDockManager1.ControlPanes[this.Annotations].Size = new Size(this.ultraDockManager1.PaneFromKey("AnnotationWindow").ActualSize.Width, this.Height);
				this.windowDockingArea2.SuspendLayout();
				this.windowDockingArea2.Size = new System.Drawing.Size((int)_annoStyle, this.Height);
				this.windowDockingArea2.ResumeLayout();
				this.ultraDockManager1.PaneFromKey("AnnotationWindow").Closed = false;
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Loads the user style
		/// </summary>
		private void LoadStyle()
		{
			try
			{
				// The user style is applied only for the standard OEM; load errors are ignored.
				if (this.Context.SystemContext.Data.OEM == OEM_TYPE.StandardOEM)
				{
					StyleManager.Load(this.Context.UserContext.Data.VIEW_UASTYLE);
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		public bool ShowPictureToolStrip
		{
			get
			{
				return documentControl1.ShowPictureToolStrip;
			}

			set
			{
				documentControl1.ShowPictureToolStrip = value;
			}
		}

		/// <summary>
		/// Reset by every ShowPage and set only when a coordinate edit goes ahead; SaveCurrentFile
		/// then deletes the page's full text.
		/// </summary>
		private bool _CoordinatesManipulated = false;
		public bool CoordinatesManipulated { get { return _CoordinatesManipulated; } }

        #region UDSC Ansicht

        /// <summary>
        /// Builds one appearance in which back, fore and disabled colours all take the given
        /// colour, and applies it to the document pane and the active pane defaults.
        /// </summary>
        public void PrepareUDSC(Color color)
        {
            this.documentControl1.PrepareUDSC();

            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.BackColor2 = color;
            appearance.BackColor = color;
            appearance.BackColorDisabled = color;
            appearance.BackColorDisabled2 = color;
            appearance.ForeColor = color;
            appearance.ForeColorDisabled = color;

            try
            {
                // The cast and index can fail for other dock layouts; the catch below swallows
                // that and leaves the panes as they were.
                if (ultraDockManager1.DockAreas.Count > 0 && ((Infragistics.Win.UltraWinDock.DockableGroupPane)ultraDockManager1.DockAreas[1]).Panes.Count > 0)
                {
                    ((Infragistics.Win.UltraWinDock.DockableGroupPane)ultraDockManager1.DockAreas[1]).Panes[0].Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
                    ((Infragistics.Win.UltraWinDock.DockableGroupPane)ultraDockManager1.DockAreas[1]).Panes[0].Settings.Appearance = appearance;
                    ultraDockManager1.DefaultPaneSettings.ActivePaneAppearance = appearance;
                    ultraDockManager1.DefaultPaneSettings.ActiveCaptionAppearance = appearance;
                    ultraDockManager1.DefaultPaneSettings.ActiveTabAppearance = appearance;
                }
            }
            catch (Exception)
            {


            }
        }
        #endregion

        #region Seitenanzeige

        public void LoadStartPicture()
        {
            // Shows the default start image fitted to the width; used at start and whenever no
            // page is shown.
            this.documentControl1.LoadDefaultStartBmp();
            this.documentControl1.FitWidth();
        }

        /// <summary>
        /// Saves the current File and Annotation information
        /// </summary>
        public void SaveCurrentFile()
        {
            // The file length before and after SaveFile tells whether the viewer wrote a changed
            // image; only then, or in scan client mode, is the binary sent back to the page.
            PageModifiedEventArgs pageModifiedArgs = null;
            FileInfo docFile = new FileInfo(this.documentControl1.Filename);
            long lengthBefore = docFile.Length;
            this.documentControl1.SaveFile();
            docFile = new FileInfo(this.documentControl1.Filename);
            long lengthAfter = docFile.Length;
            using (OdbcConnection connection = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();
                // Without a current page, or when the stack manager knows no document for its
                // HEFT_ID, only the viewer file is saved and no event is raised.
                if (_cpage != null)
                {
                    CCapUDDocument document = _StackManager.GetDocumentFromID(_cpage.Data.HEFT_ID);
                    if (document != null)
                    {
                        // BeginUpdate and EndUpdate bracket all file-item changes. The early
                        // returns below call EndUpdate first, and PageModified is then not
                        // raised.
                        document.BeginUpdate();
                        if (docFile.Exists)
                        {
                            if (lengthBefore != lengthAfter || base.Context.SystemContext.Data.ScanClientModusUD)
                            {
                                string caption = "Dokument speichern";
                                // On a failed upload the user is told, the update bracket is
                                // closed, and notes are not saved.
                                if (!_cpage.UpdateFileItemBinary(docFile, DOK_ART.DOKUMENT, base.Context.UserContext.Data.StrKuerzel, connection))
                                {
                                    string text = "Das Dokument konnte nicht gespeichert werden.";
                                    MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    document.EndUpdate();
                                    return;
                                }
                                // An image change claims the event first; later note branches fill
                                // the arguments only when they are still null.
                                pageModifiedArgs = new PageModifiedEventArgs(_cpage.Data.SYS_ID, new Dralalio.UACommonUD.PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.IMAGE_CHANGED, _cpage.Data.SYS_ID, _cpage.DocFile.Data.SYS_ID));
                            }
                        }
                        // Notes exist: they are written to a temp .ann file under DEF_TMP, added
                        // to the page when it has none yet or updated otherwise, and the temp file
                        // is deleted.
                        if (annoWindow.AnnoManagement.Manager.Notes.Count > 0)
                        {
                            string annoPath = Path.Combine(base.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N") + ".ann");
                            FileInfo annoFile = annoWindow.AnnoManagement.Save(annoPath);
                            // A null result from Save stops the whole save after closing the
                            // bracket, so the dirty flag is not recalculated.
                            if (annoFile == null)
                            {
                                document.EndUpdate();
                                return;
                            }
                            if (annoFile.Exists)
                            {
                                bool success = true;
                                if (_cpage.AnnoFile == null)
                                {
                                    if (!_cpage.AddFileItem(annoFile, DOK_ART.ANNOTATION, this.StapelManager.UserContext.Data.StrKuerzel))
                                    {
                                        success = false;
                                    }
                                }
                                else if (!_cpage.UpdateFileItemBinary(annoFile, DOK_ART.ANNOTATION, this.StapelManager.UserContext.Data.StrKuerzel, connection))
                                {
                                    success = false;
                                }
                                if (!success)
                                {
                                    MessageBox.Show("Fehler beim hinzufügen der Notiz.", "Notiz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                if (pageModifiedArgs == null && _cpage.AnnoFile != null)
                                {
                                    pageModifiedArgs = new PageModifiedEventArgs(_cpage.Data.HEFT_ID, new Dralalio.UACommonUD.PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.ANNOTATION_CHANGED, _cpage.Data.HEFT_ID, _cpage.AnnoFile.Data.SYS_ID));
                                }
                                annoFile.Delete();
                            }
                        }
                        else if (annoWindow.AnnoManagement.Manager.Notes.Count == 0 && _cpage.AnnoFile != null)
                        {
                            try
                            {
                                string annoFileUID = _cpage.AnnoFile.Data.SYS_ID;
                                using (OdbcConnection deleteConnection = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    deleteConnection.Open();
                                    if (_cpage.AnnoFile != null && !_cpage.DeleteFileItem(DOK_ART.ANNOTATION, deleteConnection))
                                    {
                                        MessageBox.Show("Fehler beim Löschen der Notiz.", "Notiz", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (pageModifiedArgs == null)
                                {
                                    pageModifiedArgs = new PageModifiedEventArgs(_cpage.Data.HEFT_ID, new Dralalio.UACommonUD.PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.ANNOTATION_DELETED, _cpage.Data.HEFT_ID, annoFileUID));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Recalculated after writing, so IsAnnoViewDirty reads false again once
                        // the saved notes match the manager.
                        annoWindow.AnnoManagement.RecalcDirtyFlag();
                        // A coordinate edit means the stored full text no longer matches the
                        // image, so the full-text item is deleted.
                        if (_CoordinatesManipulated)
                        {
                            using (OdbcConnection fullTextConnection = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
                            {
                                fullTextConnection.Open();
                                if (_cpage.FullTextFile != null && !_cpage.DeleteFileItem(DOK_ART.VOLLTEXT, fullTextConnection))
                                {
                                    MessageBox.Show("Fehler beim Löschen des Volltextes.", "Volltext", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        document.EndUpdate();
                        // Raised only after EndUpdate and only when one of the branches above
                        // recorded a change.
                        if (this.PageModified != null && _cpage != null && pageModifiedArgs != null)
                        {
                            this.PageModified(this, pageModifiedArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty or null pageUID shows the start picture and keeps the last HEFT id; otherwise
        /// the page is looked up in the stack manager.
        /// </summary>
        public void ShowPage(string docUID, string pageUID)
        {
            if (!string.IsNullOrEmpty(pageUID))
            {
                _strHeftId = docUID;
                _cpage = StapelManager.GetPageFromID(pageUID);
            }
            else
            {
                _cpage = null;
            }
            // A hidden parent of the document control is made visible before the page is shown.
            if (this.documentControl1 != null && this.documentControl1.Parent != null && !this.documentControl1.Parent.Visible)
            {
                this.documentControl1.Parent.Visible = true;
            }
            ShowPage(_cpage);
        }

        /// <summary>
        /// Returns false when the user chose Yes (notes saved) or No (changes dropped), and true
        /// when nothing was dirty or the user chose Cancel. Scan client mode always answers Yes
        /// without asking.
        /// </summary>
        public bool CanCancel()
        {
            bool cancel = true;
            if (this.IsAnnoViewDirty)
            {
                DialogResult result;
                if (base.Context.SystemContext.Data.ScanClientModusUD)
                {
                    result = DialogResult.Yes;
                }
                else
                {
                    // Cancel is the default button, so pressing Enter keeps the unsaved notes in
                    // place.
                    result = MessageBox.Show("Es befinden sich nicht gespeicherte Anmerkungen auf dem aktiven Dokument.\n\nSollen die Änderungen übernommen werden?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3);
                }
                switch (result)
                {
                    case DialogResult.Yes:
                        cancel = false;
                        SaveCurrentFile();
                        break;
                    case DialogResult.No:
                        annoWindow.AnnoManagement.RecalcDirtyFlag();
                        cancel = false;
                        break;
                    case DialogResult.Cancel:
                        cancel = true;
                        break;
                }
            }
            return cancel;
        }

        /// <summary>
        /// Displays a page and the according Metadata
        /// </summary>
        /// <param name="page_union"></param>
        public void ShowPage(Dralalio.UACommonUD.CPage page_union)
        {
            // Per-page state is reset before anything loads, so a failure further down never
            // leaves the previous page's full text or coordinate flag active.
            _fullTextFile = null;
            _UaAnnoTextHighlighter.SetFulltextFile(_fullTextFile);
            _CoordinatesManipulated = false;
            _UaAnnoTextHighlighter.SetPage(page_union);
            // No page: notes are removed, the toolbar is cleared and disabled, highlights and the
            // full-text tab go away, and PageDisplayed still fires with an empty page id.
            if (page_union == null)
            {
                _sPageUID_Old = "";
                annoWindow.AnnoManagement.Manager.RemoveLayer(annoWindow.AnnoManagement.Manager.Notes);
                annoWindow.AnnoManagement.RecalcDirtyFlag();
                annoWindow.AnnoManagement.UAAnnoToolBar.UncheckAll();
                this.Annotations.Enabled = false;
                this.documentControl1.DeleteHighlightAreas(null);
                this.documentControl1.FullTextTabVisible = false;
                LoadStartPicture();
                if (this.PageDisplayed != null)
                {
                    this.PageDisplayed(this, new PageDisplayedEventArgs(_strHeftId, string.Empty));
                }
                return;
            }
            _cpage = page_union;
            string fileName = "";
            // Re-showing the same page reuses the viewer's current file unless the extension is a
            // picture, which is always read fresh from the page.
            if (string.Equals(_cpage.Data.SYS_ID, _sPageUID_Old) && !CHelpers.IsPicture(page_union.DocFile?.Data.EXTENSION))
            {
                fileName = this.documentControl1.CurrentFilename;
            }
            else
            {
                CheckTmpDir();
                FileInfo docFile = page_union.DocFile?.GetFile(_TempDir);
                // A page whose document file cannot be produced shows BadPage.tif from the sync
                // folder, written from the embedded error image the first time it is needed.
                if (docFile == null)
                {
                    string badPageFile = Path.Combine(base.Context.SystemContext.Data.DirectoryContext.DEF_SYNC, "BadPage.tif");
                    if (!File.Exists(badPageFile))
                    {
                        Resource1.ErrorPage.Save(badPageFile, ImageFormat.Tiff);
                    }
                    fileName = badPageFile;
                }
                else
                {
                    fileName = docFile.FullName;
                }
            }
            _sPageUID_Old = _cpage.Data.SYS_ID;
            // The full-text tab is shown only when a full-text file could be extracted; otherwise
            // it is hidden.
            if (page_union.FullTextFile != null)
            {
                CheckTmpDir();
                FileInfo fullTextFile = page_union.FullTextFile.GetFile(_TempDir);
                if (fullTextFile != null && fullTextFile.FullName.Length > 0)
                {
                    _fullTextFile = fullTextFile.FullName;
                    _UaAnnoTextHighlighter.SetFulltextFile(_fullTextFile);
                    // The builder starts out holding the file path and each kept line is appended
                    // after it; read errors are ignored, so the text may stop early.
                    StringBuilder ocrText = new StringBuilder(fullTextFile.FullName);
                    try
                    {
                        foreach (string line in File.ReadAllLines(fullTextFile.FullName, Encoding.Default))
                        {
                            // Lines containing this marker are left out of the text shown in the
                            // tab.
                            if (!line.Contains(":::::~~~~~S2D~~~~~:::::"))
                            {
                                ocrText.AppendLine(line);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    SetOcrText(ocrText.ToString());
                }
                else
                {
                    this.documentControl1.FullTextTabVisible = false;
                }
            }
            else
            {
                this.documentControl1.FullTextTabVisible = false;
            }
            // A stored note file replaces the current notes; without one, the notes layer is
            // removed and the dirty flag is recalculated.
            if (page_union.AnnoFile != null)
            {
                annoWindow.AnnoManagement.Clear();
                CheckTmpDir();
                FileInfo annoFile = page_union.AnnoFile.GetFile(_TempDir);
                if (annoFile != null)
                {
                    string annoPath = annoFile.FullName;
                    annoWindow.AnnoManagement.Load(annoPath, this.Handle);
                    if (annoWindow?.AnnoToolBar != null)
                    {
                        // Design mode follows the toolbar's visibility, so notes are editable only
                        // while the annotation toolbar shows.
                        annoWindow.AnnoManagement.Design = annoWindow.AnnoToolBar.Visible;
                    }
                }
            }
            else
            {
                annoWindow.AnnoManagement.Manager.RemoveLayer(annoWindow.AnnoManagement.Manager.Notes);
                annoWindow.AnnoManagement.RecalcDirtyFlag();
            }
            string xmlFile = "";
            string tempFile = "";
            try
            {
                // The invoice index is loaded only in the UD module; when it holds XML data the
                // document opens with the e-invoice view, otherwise xRechnungSetting stays null.
                ZUGPFeRDIndex zugferdIndex = new ZUGPFeRDIndex(base.Context.SystemContext.Data.GetBaseSystemContext(), page_union.Data.HEFT_ID);
                XRechnungViewSetting xRechnungSetting = null;
                if (base.Context.Modul == UniarchModul.UD && ((IExtendedDocIndex)zugferdIndex).Load())
                {
                    ZUGPFeRDIndexInfo zugferdInfo = zugferdIndex.GetInfoData();
                    if (!string.IsNullOrWhiteSpace(zugferdInfo.XMLData))
                    {
                        // Path.GetTempFileName already creates a file in the temp folder.
                        // Combining it with the temp path again gives back that full path, and the
                        // name here gets ".xml" added. The finally block deletes both that
                        // file and this .xml file.
                        tempFile = Path.GetTempFileName();
                        xmlFile = Path.Combine(Path.GetTempPath(), tempFile + ".xml");
                        File.WriteAllText(xmlFile, zugferdInfo.XMLData);
                        xRechnungSetting = new XRechnungViewSetting(xmlFile,
                            Dralalio.Context.CUserContext.GetSecondaryViewPosFromSettings(base.Context.UserContext.Data.StrKuerzel, base.Context.Modul, base.Context.SystemContext.Data.DBContext.ConnStrUD),
                            page_union.Data.HEFT_ID,
                            base.Context.UserContext.Data.StrKuerzel,
                            base.Context.MandantContext.Data.MandantNr,
                            base.Context.MandantContext.Data.Kanzlei,
                            base.Context.MandantContext.Data.GlbBetriebNr,
                            base.Context.SystemContext.Data.Fibu,
                            base.Context.SystemContext.Data.UKNR_InUse,
                            base.Context.SystemContext.Data.KoSITWarningsAsError,
                            base.Context.SystemContext.Data.EnableInvoicePositionSplitActions);
                    }
                }
                // The document is loaded inside the try so that the finally block removes the XML
                // temp files even when loading throws.
                this.documentControl1.LoadFile(fileName, xRechnungSetting);
            }
            finally
            {
                try
                {
                    if (File.Exists(xmlFile))
                    {
                        File.Delete(xmlFile);
                    }
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Notes can be edited only for a loaded picture that is not a container document.
            this.Annotations.Enabled = !this.documentControl1.IsContainerDocument && this.documentControl1.IsPictureLoaded();
            _UaAnnoTextHighlighter.DeleteHighlightedText();
            // Each module applies its own stored bitonal preference; other modules keep the
            // current filter.
            switch (base.Context.Modul)
            {
                case UniarchModul.UD:
                    this.BitonalFilter = (Dralalio.Common.Bitonal)base.Context.UserContext.Data.UnidesBITONAL;
                    break;
                case UniarchModul.UC:
                    this.BitonalFilter = (Dralalio.Common.Bitonal)base.Context.UserContext.Data.UnicapBITONAL;
                    break;
                case UniarchModul.UAVIEW:
                    this.BitonalFilter = (Dralalio.Common.Bitonal)base.Context.UserContext.Data.UAViewBITONAL;
                    break;
                case UniarchModul.HVE:
                    this.BitonalFilter = (Dralalio.Common.Bitonal)base.Context.UserContext.Data.HVEBITONAL;
                    break;
            }
            // A new page is fitted by the standard view; a page the highlighter already holds
            // highlights for keeps its view and redraws them instead.
            if (_UaAnnoTextHighlighter.HighlightPageUID != page_union.Data.SYS_ID)
            {
                switch (this.StandardViewFilter)
                {
                    case Dralalio.Common.StandardView.FITWIDTH:
                        this.documentControl1.FitWidth();
                        break;
                    case Dralalio.Common.StandardView.FITHEIGHT:
                        this.documentControl1.FitHeight();
                        break;
                    case Dralalio.Common.StandardView.STRETCH:
                        this.documentControl1.Stretch();
                        break;
                }
            }
            else
            {
                _UaAnnoTextHighlighter.RedrawAllHighlights();
            }
            _UaAnnoTextHighlighter.Clear();
            // The tab order saved by DocumentControl1_OnTabMoved is applied again after every
            // load.
            if (base.Context.Modul == UniarchModul.UD)
            {
                this.documentControl1.OrderTabsByTabOrderString(base.Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UD);
            }
            else if (base.Context.Modul == UniarchModul.UC)
            {
                this.documentControl1.OrderTabsByTabOrderString(base.Context.UserContext.Data.ANNDOCVIEWER_TAB_ORDER_UC);
            }
            if (this.PageDisplayed != null)
            {
                PageDisplayedEventArgs displayedArgs = new PageDisplayedEventArgs(_strHeftId, page_union.Data.SYS_ID);
                this.PageDisplayed(this, displayedArgs);
            }
        }

        /// <summary>
        /// Reloads notes of the current page from its stored file, or removes the notes layer when
        /// the page has none.
        /// </summary>
        private void ReloadAnnotations()
        {
            if (_cpage != null && _cpage.AnnoFile != null)
            {
                annoWindow.AnnoManagement.Manager.Notes.Clear();
                CheckTmpDir();
                FileInfo annoFile = _cpage.AnnoFile.GetFile(_TempDir);
                if (annoFile != null)
                {
                    string annoPath = annoFile.FullName;
                    annoWindow.AnnoManagement.Load(annoPath, this.Handle);
                }
            }
            else
            {
                annoWindow.AnnoManagement.Manager.RemoveLayer(annoWindow.AnnoManagement.Manager.Notes);
                annoWindow.AnnoManagement.RecalcDirtyFlag();
            }
        }

        /// <summary>
        /// Each size change of the document control saves the layout, unless the dock manager is in
        /// the middle of an update.
        /// </summary>
        private void documentControl1_SizeChanged(object sender, EventArgs e)
        {
            if (!this.ultraDockManager1.IsUpdating && this.SaveWindowSettings)
            {
                this.SaveLayout();
            }
        }

        private void ultraDockManager1_PaneDisplayed(object sender, PaneDisplayedEventArgs e)
        {
        }

        private void ultraDockManager1_PaneHidden(object sender, PaneHiddenEventArgs e)
        {
        }

        /// <summary>
        /// The temp folder is deleted after the base dispose and after unloading the document, so
        /// the viewer no longer holds the extracted files; delete errors are ignored.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            this.documentControl1.UnloadDocument();
            if (!string.IsNullOrEmpty(_TempDir) && Directory.Exists(_TempDir))
            {
                try
                {
                    Directory.Delete(_TempDir, true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Deletes the temp folder when the control is collected; errors such as locked files are
        /// ignored.
        /// </summary>
        ~UAAnnDocViewer()
        {
            if (!string.IsNullOrEmpty(_TempDir) && Directory.Exists(_TempDir))
            {
                try
                {
                    Directory.Delete(_TempDir, true);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Designer-Section

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.UltraWinDock.AutoHideControl _UAAnnDocViewerAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _UAAnnDocViewerUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _UAAnnDocViewerUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _UAAnnDocViewerUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _UAAnnDocViewerUnpinnedTabAreaRight;
        /// <summary>
        /// Panel that hosts the annotation toolbar; its width is held between 48 and 90 pixels.
        /// </summary>
        private System.Windows.Forms.Panel Annotations;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;
        /// <summary>
        /// Public, so outside code reaches the inner document control directly as well as through
        /// Viewer.
        /// </summary>
        public DocumentControl documentControl1;
        private Dralalio.Controls.UARadialMenu annoCreationRadialMenu;
        private Dralalio.Controls.UARadialMenu annoSettingsRadialMenue;
        /// <summary>
        /// Win32 call reading the live state of a key; the handlers pass code 16, the Shift key,
        /// whose high bit 0x8000 is set while the key is held.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]

        static extern short GetAsyncKeyState(int keyCode);

        /// <summary>
        /// Builds two dock areas, the annotation panel under key "AnnotationWindow" on the right
        /// and the document control on the left, and two radial menus. Leaf keys of the creation
        /// menu are read by CreateAnnotation: "3" to "28" become stamps, "101" is routed by its
        /// tag, while "1", "29" and "30" go the generic way. The settings menu keys LayerUp,
        /// Delete, LayerDown and Edit are matched in annoSettingsRadialMenue_ToolClick.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAnnDocViewer));
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("dacf7b8d-1eb2-412c-877b-b0a5bafdb7dd"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("0bd1bbff-e4d0-4b06-9413-7d9cd5f3b763"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("dacf7b8d-1eb2-412c-877b-b0a5bafdb7dd"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane4 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("1b6832d7-0571-4ec1-ad47-9b0f36d751ec"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane6 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("3a96f5c4-9d4e-4ac8-ae53-9ba2e95a3bbe"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("1b6832d7-0571-4ec1-ad47-9b0f36d751ec"), -1);
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool1 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool2 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("1");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool3 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("30");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool4 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("29");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool5 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("101");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool6 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("subStempel");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool7 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("3");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool8 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("4");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool9 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("5");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool10 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("6");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool11 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("7");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool12 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("8");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool13 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("9");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool14 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Weitere1");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool15 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("10");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool16 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("11");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool17 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("12");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool18 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("13");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool19 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("14");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool20 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("15");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool21 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("16");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool22 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Weitere2");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool23 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("17");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool24 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("18");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool25 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("19");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool26 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("20");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool27 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("21");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool28 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("22");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool29 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("23");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool30 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Weitere3");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool31 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("24");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool32 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("25");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool33 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("26");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool34 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("27");
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool35 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("28");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool36 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool37 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("LayerUp");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool38 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Delete");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool39 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("LayerDown");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinRadialMenu.RadialMenuTool radialMenuTool40 = new Infragistics.Win.UltraWinRadialMenu.RadialMenuTool("Edit");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            this.Annotations = new System.Windows.Forms.Panel();
            this.documentControl1 = new DocumentViewer.DocumentControl();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._UAAnnDocViewerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._UAAnnDocViewerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._UAAnnDocViewerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._UAAnnDocViewerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._UAAnnDocViewerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.annoCreationRadialMenu = new Dralalio.Controls.UARadialMenu(this.components);
            this.annoSettingsRadialMenue = new Dralalio.Controls.UARadialMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            this.windowDockingArea3.SuspendLayout();
            this.windowDockingArea2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.annoCreationRadialMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.annoSettingsRadialMenue)).BeginInit();
            this.SuspendLayout();
            // 
            // Annotations
            // 
            this.Annotations.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.Annotations.Location = new System.Drawing.Point(0, 18);
            this.Annotations.MaximumSize = new System.Drawing.Size(90, 0);
            this.Annotations.MinimumSize = new System.Drawing.Size(48, 0);
            this.Annotations.Name = "Annotations";
            this.Annotations.Size = new System.Drawing.Size(48, 436);
            this.Annotations.TabIndex = 7;
            // 
            // documentControl1
            // 
            this.documentControl1.AutoSave = false;
            this.documentControl1.CurrentFilename = "";
            this.documentControl1.DokumentTabName = "Bild";
            this.documentControl1.EnableTouch = false;
            this.documentControl1.Ext = null;
            this.documentControl1.ExternExtensionList = ((System.Collections.Generic.List<string>)(resources.GetObject("documentControl1.ExternExtensionList")));
            this.documentControl1.Filename = null;
            this.documentControl1.FullTextTabVisible = true;
            this.documentControl1.Location = new System.Drawing.Point(0, 18);
            this.documentControl1.Margin = new System.Windows.Forms.Padding(4);
            this.documentControl1.Name = "documentControl1";
            this.documentControl1.PanWindowVisible = false;
            this.documentControl1.Progressbar = null;
            this.documentControl1.Size = new System.Drawing.Size(699, 436);
            this.documentControl1.StandardViewFilter = Dralalio.Common.StandardView.STRETCH;
            this.documentControl1.TabIndex = 5;
            this.documentControl1.Tag = "UNIDES.NET;DOKUMENTENSEITE";
            this.documentControl1.ViewerVisible = true;
            this.documentControl1.Zoom = false;
            this.documentControl1.ZoomMode = false;
            this.documentControl1.SizeChanged += new System.EventHandler(this.documentControl1_SizeChanged);
            // 
            // ultraDockManager1
            // 
            dockAreaPane2.DockedBefore = new System.Guid("1b6832d7-0571-4ec1-ad47-9b0f36d751ec");
            dockableControlPane3.Control = this.Annotations;
            dockableControlPane3.FlyoutSize = new System.Drawing.Size(36, -1);
            dockableControlPane3.Key = "AnnotationWindow";
            dockableControlPane3.OriginalControlBounds = new System.Drawing.Rectangle(698, 231, 60, 100);
            dockableControlPane3.Size = new System.Drawing.Size(100, 100);
            dockableControlPane3.Text = "Anmerkungen";
            dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane3});
            dockAreaPane2.Size = new System.Drawing.Size(48, 454);
            dockAreaPane4.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockableControlPane6.Control = this.documentControl1;
            dockableControlPane6.OriginalControlBounds = new System.Drawing.Rectangle(35, 3, 822, 626);
            dockableControlPane6.Settings.AllowPin = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane6.Size = new System.Drawing.Size(100, 123);
            dockableControlPane6.Text = "Dokumentenansicht";
            dockAreaPane4.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane6});
            dockAreaPane4.Size = new System.Drawing.Size(699, 454);
            dockAreaPane4.UnfilledSize = new System.Drawing.Size(499, 454);
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane2,
            dockAreaPane4});
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.FillContainer;
            this.ultraDockManager1.ShowCloseButton = false;
            this.ultraDockManager1.UseDefaultContextMenus = false;
            this.ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2008;
            this.ultraDockManager1.AfterDockChange += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.ultraDockManager1_AfterDockChange);
            this.ultraDockManager1.PaneDisplayed += new Infragistics.Win.UltraWinDock.PaneDisplayedEventHandler(this.ultraDockManager1_PaneDisplayed);
            this.ultraDockManager1.PaneHidden += new Infragistics.Win.UltraWinDock.PaneHiddenEventHandler(this.ultraDockManager1_PaneHidden);
            // 
            // _UAAnnDocViewerUnpinnedTabAreaLeft
            // 
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Name = "_UAAnnDocViewerUnpinnedTabAreaLeft";
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._UAAnnDocViewerUnpinnedTabAreaLeft.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._UAAnnDocViewerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 454);
            this._UAAnnDocViewerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _UAAnnDocViewerUnpinnedTabAreaRight
            // 
            this._UAAnnDocViewerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._UAAnnDocViewerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UAAnnDocViewerUnpinnedTabAreaRight.Location = new System.Drawing.Point(752, 0);
            this._UAAnnDocViewerUnpinnedTabAreaRight.Name = "_UAAnnDocViewerUnpinnedTabAreaRight";
            this._UAAnnDocViewerUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._UAAnnDocViewerUnpinnedTabAreaRight.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._UAAnnDocViewerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 454);
            this._UAAnnDocViewerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _UAAnnDocViewerUnpinnedTabAreaTop
            // 
            this._UAAnnDocViewerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._UAAnnDocViewerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UAAnnDocViewerUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._UAAnnDocViewerUnpinnedTabAreaTop.Name = "_UAAnnDocViewerUnpinnedTabAreaTop";
            this._UAAnnDocViewerUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._UAAnnDocViewerUnpinnedTabAreaTop.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._UAAnnDocViewerUnpinnedTabAreaTop.Size = new System.Drawing.Size(752, 0);
            this._UAAnnDocViewerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _UAAnnDocViewerUnpinnedTabAreaBottom
            // 
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 454);
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Name = "_UAAnnDocViewerUnpinnedTabAreaBottom";
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._UAAnnDocViewerUnpinnedTabAreaBottom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._UAAnnDocViewerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(752, 0);
            this._UAAnnDocViewerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _UAAnnDocViewerAutoHideControl
            // 
            this._UAAnnDocViewerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UAAnnDocViewerAutoHideControl.Location = new System.Drawing.Point(690, 0);
            this._UAAnnDocViewerAutoHideControl.Name = "_UAAnnDocViewerAutoHideControl";
            this._UAAnnDocViewerAutoHideControl.Owner = this.ultraDockManager1;
            this._UAAnnDocViewerAutoHideControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._UAAnnDocViewerAutoHideControl.Size = new System.Drawing.Size(41, 454);
            this._UAAnnDocViewerAutoHideControl.TabIndex = 4;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.Annotations);
            this.dockableWindow1.Location = new System.Drawing.Point(5, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.ultraDockManager1;
            this.dockableWindow1.Size = new System.Drawing.Size(48, 454);
            this.dockableWindow1.TabIndex = 13;
            // 
            // dockableWindow3
            // 
            this.dockableWindow3.Controls.Add(this.documentControl1);
            this.dockableWindow3.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow3.Name = "dockableWindow3";
            this.dockableWindow3.Owner = this.ultraDockManager1;
            this.dockableWindow3.Size = new System.Drawing.Size(699, 454);
            this.dockableWindow3.TabIndex = 14;
            // 
            // windowDockingArea3
            // 
            this.windowDockingArea3.Controls.Add(this.dockableWindow1);
            this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Right;
            this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea3.Location = new System.Drawing.Point(699, 0);
            this.windowDockingArea3.Name = "windowDockingArea3";
            this.windowDockingArea3.Owner = this.ultraDockManager1;
            this.windowDockingArea3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.windowDockingArea3.Size = new System.Drawing.Size(53, 454);
            this.windowDockingArea3.TabIndex = 11;
            // 
            // windowDockingArea2
            // 
            this.windowDockingArea2.Controls.Add(this.dockableWindow3);
            this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea2.Location = new System.Drawing.Point(0, 0);
            this.windowDockingArea2.Name = "windowDockingArea2";
            this.windowDockingArea2.Owner = this.ultraDockManager1;
            this.windowDockingArea2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.windowDockingArea2.Size = new System.Drawing.Size(699, 454);
            this.windowDockingArea2.TabIndex = 12;
            // 
            // annoCreationRadialMenu
            // 
            radialMenuTool2.Key = "1";
            radialMenuTool2.Text = "Notizen";
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            radialMenuTool2.ToolSettings.Appearance = appearance1;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            radialMenuTool2.ToolSettings.CenterBackButtonAppearance = appearance2;
            radialMenuTool2.VisiblePosition = 0;
            radialMenuTool3.Key = "30";
            radialMenuTool3.Text = "Markieren";
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            radialMenuTool3.ToolSettings.Appearance = appearance3;
            radialMenuTool3.VisiblePosition = 1;
            radialMenuTool4.Key = "29";
            radialMenuTool4.Text = "Textstempel";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            radialMenuTool4.ToolSettings.Appearance = appearance4;
            radialMenuTool4.VisiblePosition = 2;
            radialMenuTool5.Key = "101";
            radialMenuTool5.Tag = "UA_STAMP_EINGEGANGEN";
            radialMenuTool5.Text = "Eingegangen";
            appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            radialMenuTool5.ToolSettings.Appearance = appearance5;
            radialMenuTool5.VisiblePosition = 3;
            radialMenuTool6.Key = "subStempel";
            radialMenuTool6.Text = "Stempel";
            radialMenuTool7.Key = "3";
            radialMenuTool7.Text = "Genehmigt";
            radialMenuTool7.VisiblePosition = 0;
            radialMenuTool8.Key = "4";
            radialMenuTool8.Text = "Zugeordnet";
            radialMenuTool8.VisiblePosition = 1;
            radialMenuTool9.Key = "5";
            radialMenuTool9.Text = "Geprüft";
            radialMenuTool9.VisiblePosition = 2;
            radialMenuTool10.Key = "6";
            radialMenuTool10.Text = "Geheimnis";
            radialMenuTool10.VisiblePosition = 3;
            radialMenuTool11.Key = "7";
            radialMenuTool11.Text = "Kopie";
            radialMenuTool11.VisiblePosition = 4;
            radialMenuTool12.Key = "8";
            radialMenuTool12.Text = "Entwurf";
            radialMenuTool12.VisiblePosition = 5;
            radialMenuTool13.Key = "9";
            radialMenuTool13.Text = "Verlängert";
            radialMenuTool13.VisiblePosition = 6;
            radialMenuTool14.Key = "Weitere1";
            radialMenuTool14.Text = "Weitere...";
            radialMenuTool15.Key = "10";
            radialMenuTool15.Text = "Fax";
            radialMenuTool15.VisiblePosition = 0;
            radialMenuTool16.Key = "11";
            radialMenuTool16.Text = "Gefaxt";
            radialMenuTool16.VisiblePosition = 1;
            radialMenuTool17.Key = "12";
            radialMenuTool17.Text = "Wichtig";
            radialMenuTool17.VisiblePosition = 2;
            radialMenuTool18.Key = "13";
            radialMenuTool18.Text = "Rechnung";
            radialMenuTool18.VisiblePosition = 3;
            radialMenuTool19.Key = "14";
            radialMenuTool19.Text = "Notiz";
            radialMenuTool19.VisiblePosition = 4;
            radialMenuTool20.Key = "15";
            radialMenuTool20.Text = "Amtlich";
            radialMenuTool20.VisiblePosition = 5;
            radialMenuTool21.Key = "16";
            radialMenuTool21.Text = "Archiviert";
            radialMenuTool21.VisiblePosition = 6;
            radialMenuTool22.Key = "Weitere2";
            radialMenuTool22.Text = "Weitere...";
            radialMenuTool23.Key = "17";
            radialMenuTool23.Text = "Bezahlt";
            radialMenuTool23.VisiblePosition = 0;
            radialMenuTool24.Key = "18";
            radialMenuTool24.Text = "Übermittelt";
            radialMenuTool24.VisiblePosition = 1;
            radialMenuTool25.Key = "19";
            radialMenuTool25.Text = "Ausstehend";
            radialMenuTool25.VisiblePosition = 2;
            radialMenuTool26.Key = "20";
            radialMenuTool26.Text = "Verarbeitet";
            radialMenuTool26.VisiblePosition = 3;
            radialMenuTool27.Key = "21";
            radialMenuTool27.Text = "Erhalten";
            radialMenuTool27.VisiblePosition = 4;
            radialMenuTool28.Key = "22";
            radialMenuTool28.Text = "Abgelehnt";
            radialMenuTool28.VisiblePosition = 5;
            radialMenuTool29.Key = "23";
            radialMenuTool29.Text = "Freigabe";
            radialMenuTool29.VisiblePosition = 6;
            radialMenuTool30.Key = "Weitere3";
            radialMenuTool30.Text = "Weitere";
            radialMenuTool31.Key = "24";
            radialMenuTool31.Text = "Geschickt";
            radialMenuTool31.VisiblePosition = 0;
            radialMenuTool32.Key = "25";
            radialMenuTool32.Text = "Geliefert";
            radialMenuTool32.VisiblePosition = 1;
            radialMenuTool33.Key = "26";
            radialMenuTool33.Text = "Einspruch";
            radialMenuTool33.VisiblePosition = 2;
            radialMenuTool34.Key = "27";
            radialMenuTool34.Text = "Dringend";
            radialMenuTool34.VisiblePosition = 3;
            radialMenuTool35.Key = "28";
            radialMenuTool35.Text = "Ungültig";
            radialMenuTool35.VisiblePosition = 4;
            radialMenuTool30.Tools.Add(radialMenuTool31);
            radialMenuTool30.Tools.Add(radialMenuTool32);
            radialMenuTool30.Tools.Add(radialMenuTool33);
            radialMenuTool30.Tools.Add(radialMenuTool34);
            radialMenuTool30.Tools.Add(radialMenuTool35);
            radialMenuTool30.VisiblePosition = 7;
            radialMenuTool22.Tools.Add(radialMenuTool23);
            radialMenuTool22.Tools.Add(radialMenuTool24);
            radialMenuTool22.Tools.Add(radialMenuTool25);
            radialMenuTool22.Tools.Add(radialMenuTool26);
            radialMenuTool22.Tools.Add(radialMenuTool27);
            radialMenuTool22.Tools.Add(radialMenuTool28);
            radialMenuTool22.Tools.Add(radialMenuTool29);
            radialMenuTool22.Tools.Add(radialMenuTool30);
            radialMenuTool22.VisiblePosition = 7;
            radialMenuTool14.Tools.Add(radialMenuTool15);
            radialMenuTool14.Tools.Add(radialMenuTool16);
            radialMenuTool14.Tools.Add(radialMenuTool17);
            radialMenuTool14.Tools.Add(radialMenuTool18);
            radialMenuTool14.Tools.Add(radialMenuTool19);
            radialMenuTool14.Tools.Add(radialMenuTool20);
            radialMenuTool14.Tools.Add(radialMenuTool21);
            radialMenuTool14.Tools.Add(radialMenuTool22);
            radialMenuTool14.VisiblePosition = 7;
            radialMenuTool6.Tools.Add(radialMenuTool7);
            radialMenuTool6.Tools.Add(radialMenuTool8);
            radialMenuTool6.Tools.Add(radialMenuTool9);
            radialMenuTool6.Tools.Add(radialMenuTool10);
            radialMenuTool6.Tools.Add(radialMenuTool11);
            radialMenuTool6.Tools.Add(radialMenuTool12);
            radialMenuTool6.Tools.Add(radialMenuTool13);
            radialMenuTool6.Tools.Add(radialMenuTool14);
            appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
            radialMenuTool6.ToolSettings.Appearance = appearance6;
            radialMenuTool6.VisiblePosition = 4;
            radialMenuTool1.Tools.Add(radialMenuTool2);
            radialMenuTool1.Tools.Add(radialMenuTool3);
            radialMenuTool1.Tools.Add(radialMenuTool4);
            radialMenuTool1.Tools.Add(radialMenuTool5);
            radialMenuTool1.Tools.Add(radialMenuTool6);
            this.annoCreationRadialMenu.CenterTool = radialMenuTool1;
            this.annoCreationRadialMenu.MenuSettings.CenterButtonImageSize = new System.Drawing.Size(50, 50);
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(215)))), ((int)(((byte)(243)))));
            this.annoCreationRadialMenu.MenuSettings.OuterRingAppearance = appearance7;
            this.annoCreationRadialMenu.MenuSettings.Size = new System.Drawing.Size(350, 350);
            this.annoCreationRadialMenu.OwningControl = this;
            appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(223)))));
            this.annoCreationRadialMenu.ToolSettings.CenterButtonAppearance = appearance8;
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            this.annoCreationRadialMenu.ToolSettings.CenterToggleButtonAppearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(223)))));
            this.annoCreationRadialMenu.ToolSettings.DrillDownButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.Orange;
            this.annoCreationRadialMenu.ToolSettings.DrillDownButtonHotTrackAppearance = appearance11;
            appearance12.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(225)))));
            this.annoCreationRadialMenu.ToolSettings.InnerToolAreaHotTrackAppearance = appearance12;
            appearance13.FontData.Name = "Arial";
            appearance13.FontData.SizeInPoints = 16F;
            this.annoCreationRadialMenu.ToolSettings.ToolTipAppearance = appearance13;
            this.annoCreationRadialMenu.ToolClick += new System.EventHandler<Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs>(this.annoCreationRadialMenu_ToolClick);
            // 
            // annoSettingsRadialMenue
            // 
            radialMenuTool37.Key = "LayerUp";
            radialMenuTool37.Text = "Ebene hoch";
            appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            radialMenuTool37.ToolSettings.Appearance = appearance14;
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            radialMenuTool37.ToolSettings.CenterToggleButtonAppearance = appearance15;
            radialMenuTool37.VisiblePosition = 0;
            radialMenuTool38.Key = "Delete";
            radialMenuTool38.Text = "Löschen";
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            radialMenuTool38.ToolSettings.Appearance = appearance16;
            radialMenuTool38.VisiblePosition = 1;
            radialMenuTool39.Key = "LayerDown";
            radialMenuTool39.Text = "Ebene unter";
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            radialMenuTool39.ToolSettings.Appearance = appearance17;
            radialMenuTool39.VisiblePosition = 2;
            radialMenuTool40.Key = "Edit";
            radialMenuTool40.Text = "Bearbeiten";
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            radialMenuTool40.ToolSettings.Appearance = appearance18;
            radialMenuTool40.VisiblePosition = 3;
            radialMenuTool36.Tools.Add(radialMenuTool37);
            radialMenuTool36.Tools.Add(radialMenuTool38);
            radialMenuTool36.Tools.Add(radialMenuTool39);
            radialMenuTool36.Tools.Add(radialMenuTool40);
            this.annoSettingsRadialMenue.CenterTool = radialMenuTool36;
            this.annoSettingsRadialMenue.MenuSettings.CenterButtonImageSize = new System.Drawing.Size(50, 50);
            appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(215)))), ((int)(((byte)(243)))));
            this.annoSettingsRadialMenue.MenuSettings.OuterRingAppearance = appearance19;
            this.annoSettingsRadialMenue.MenuSettings.Size = new System.Drawing.Size(350, 350);
            this.annoSettingsRadialMenue.OwningControl = this;
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            this.annoSettingsRadialMenue.ToolSettings.CenterBackButtonAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(223)))));
            this.annoSettingsRadialMenue.ToolSettings.CenterButtonAppearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            this.annoSettingsRadialMenue.ToolSettings.CenterToggleButtonAppearance = appearance22;
            appearance23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(223)))));
            this.annoSettingsRadialMenue.ToolSettings.DrillDownButtonAppearance = appearance23;
            appearance24.BackColor = System.Drawing.Color.Orange;
            this.annoSettingsRadialMenue.ToolSettings.DrillDownButtonHotTrackAppearance = appearance24;
            appearance25.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(147)))), ((int)(((byte)(225)))));
            this.annoSettingsRadialMenue.ToolSettings.InnerToolAreaHotTrackAppearance = appearance25;
            appearance26.FontData.Name = "Arial";
            appearance26.FontData.SizeInPoints = 16F;
            this.annoSettingsRadialMenue.ToolSettings.ToolTipAppearance = appearance26;
            this.annoSettingsRadialMenue.ToolClick += new System.EventHandler<Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs>(this.annoSettingsRadialMenue_ToolClick);
            // 
            // UAAnnDocViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._UAAnnDocViewerAutoHideControl);
            this.Controls.Add(this.windowDockingArea2);
            this.Controls.Add(this.windowDockingArea3);
            this.Controls.Add(this._UAAnnDocViewerUnpinnedTabAreaTop);
            this.Controls.Add(this._UAAnnDocViewerUnpinnedTabAreaBottom);
            this.Controls.Add(this._UAAnnDocViewerUnpinnedTabAreaRight);
            this.Controls.Add(this._UAAnnDocViewerUnpinnedTabAreaLeft);
            this.Name = "UAAnnDocViewer";
            this.Size = new System.Drawing.Size(752, 454);
            this.Load += new System.EventHandler(this.UAAnnDocViewer_Load);
            this.LocationChanged += new System.EventHandler(this.UAAnnDocViewer_LocationChanged);
            this.VisibleChanged += new System.EventHandler(this.UAAnnDocViewer_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this.dockableWindow1.ResumeLayout(false);
            this.dockableWindow3.ResumeLayout(false);
            this.windowDockingArea3.ResumeLayout(false);
            this.windowDockingArea2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.annoCreationRadialMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.annoSettingsRadialMenue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region IUAAnnDocViewer-Methoden

        /// <summary>
        /// Puts the text into the OCR text box, makes the full-text tab visible, and always returns
        /// 0.
        /// </summary>
        public int SetOcrText(string txt)
        {
            ((ImageViewerControl.ImageViewer)documentControl1).txtOCRText.Text = txt;
            ((ImageViewerControl.ImageViewer)documentControl1).FullTextTabVisible = true;

            return 0;
        }
        #endregion

        /// <summary>
        /// Ends the capture, raises OCRTextCreated with the SLText and MLText of the area, and
        /// assigns back the tool in use before the capture.
        /// </summary>
        private void AreaOCR_AreaSelected(object sender, TextAreaSelectedEventArgs args)
        {
            _TextRipper = null;

            if (this.OCRTextCreated != null)
            {
                this.OCRTextCreated(this, new OcrTextReceivedEventArgs(args.SLText,args.MLText));
            }
           
            this.ActiveTool = _OldTool;
        }

        /// <summary>
        /// Starts only when no capture is running and the full-text file exists; the selection
        /// works on that file, not on new OCR.
        /// </summary>
        private void StartAreaOCR(System.Windows.Forms.MouseEventArgs e)
        {
            if (_TextRipper != null)
                return;

            if (File.Exists(_fullTextFile) == false)
                return;
            var currentStack = _StackManager.GetCurrentStack();
         
            // Word-level editing is allowed only without KVK_CLIP_SCAN and for stacks of type
            // KVK08 or KVK14.
            bool editableByWord = !base.Context.SystemContext.Data.GetBaseSystemContext().KVK_CLIP_SCAN && (currentStack.StackType == StackTypes.KVK08 || currentStack.StackType == StackTypes.KVK14);
            _TextRipper = new ImageTextRipper(this.documentControl1.Viewer, true, _fullTextFile, editableByWord); 

            _TextRipper.AreaSelected += new ImageTextRipper.TextReceivedEventHandler(this.AreaOCR_AreaSelected);
            _TextRipper.SelectArea();
            // Forwarding the mouse-down event makes the press that started the capture also begin
            // the area selection.
            if (e != null)
                _TextRipper.Control_MouseDown(this, e);
        }
        private void Viewer_MouseDown(object sender, MouseEventArgs e)
        {

            // Shift held while clicking starts an area text capture at this point.
            if( (GetAsyncKeyState(16) & 0x8000) != 0)
            {
                this.ActivateAreaOCR(e);
            }

            if (this.ShowWareneingang == true)
            {
                // With goods-receipt marking on, the click is converted to document coordinates
                // and sent with the page id, but only when a subscriber and a page with a SYS_ID
                // exist.
                if ((SplitAreaMarked != null) && (_cpage != null)&& !string.IsNullOrEmpty(_cpage.Data.SYS_ID))
                {
                    PointF clickedLocation = documentControl1.LManager.GetDocPositionFromViewportPoint(e.Location);

                    SplitAreaMarked(
                        this,
                        new SplitAreaMarkedArgs()
                        {
                            PageUID = _cpage.Data.SYS_ID,
                            MarkedLocation = clickedLocation
                        });
                }
            }
            // Each radial menu receives the click's screen position and a distance of 150 to
            // decide whether it closes.
            annoCreationRadialMenu.UACheckForCloseAnnoContext(this.Viewer.PointToScreen(e.Location), 150);
            annoSettingsRadialMenue.UACheckForCloseAnnoContext(this.Viewer.PointToScreen(e.Location), 150);
        }

        private void Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift starts an area text capture without a mouse position, so the selection begins
            // on the next press.
            if (e.Shift)
            {
                this.ActivateAreaOCR(null);
            }
            else if (e.KeyValue == 70)
            {
                
                // Key code 70 is F; the search needs the extracted full text and only shows a hint
                // without it.
                if (!File.Exists(_fullTextFile))
                {
                    MessageBox.Show(this, "Zur Volltextsuche muss zuerst die Optische-Zeichen-Erkennung(OCR) ausgeführt werden.", "Volltextsuche", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }

                ImageViewerControl.FindDialog dlg = new ImageViewerControl.FindDialog();
                dlg.ExternSearchMode = true;
                dlg.SearchButtonClicked += dlg_SearchButtonClicked;

				//clear the search result highlights
        		dlg_SearchButtonClicked(this,new SearchTextInDocPressedEventArgs("",SearchTextInDocPressedEventArgs.Action.BEGIN));

				// ShowDialog blocks, so CANCEL is sent only after the dialog has closed, letting
				// subscribers drop search highlights.
				dlg.ShowDialog();
				dlg_SearchButtonClicked(this, new SearchTextInDocPressedEventArgs("", SearchTextInDocPressedEventArgs.Action.CANCEL));
            }
        }

        /// <summary>
        /// Forwards the dialog's search actions to SearchTextInDocPressed subscribers.
        /// </summary>
        private void dlg_SearchButtonClicked(object sender, SearchTextInDocPressedEventArgs e)
        {
            if(SearchTextInDocPressed != null)
            {
                SearchTextInDocPressed(this,e);
            }
        }

        private void Viewer_KeyUp(object sender, KeyEventArgs e)
        {
			// Releasing any key aborts a running area capture.
			DeaktivateAreaOCR();
        }

        /// <summary>
        /// Holding Shift while moving starts a capture; moving with Shift up aborts a running one.
        /// </summary>
        private void Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            if ((GetAsyncKeyState(16) & 0x8000) != 0)
            {
                this.ActivateAreaOCR(null);
            }
            else
            {
                this.DeaktivateAreaOCR();
            }
            annoCreationRadialMenu.UACheckForCloseAnnoContext(this.Viewer.PointToScreen(e.Location), 150);
            annoSettingsRadialMenue.UACheckForCloseAnnoContext(this.Viewer.PointToScreen(e.Location), 150);
        }

        /// <summary>
        /// When the full-text file is missing the user is told and _OldTool is assigned back;
        /// otherwise the current tool is stored and replaced by NONE before the capture starts.
        /// </summary>
        private void ActivateAreaOCR(System.Windows.Forms.MouseEventArgs e)
        {
            if (_TextRipper == null) //TextRipper wird erst bei Auslösung des ersten Events instanziert
            {
                if (!File.Exists(_fullTextFile))
                {
                    MessageBox.Show(this, "Zur Bildausschnitt-Erkennung muss zuerst die Optische-Zeichen-Erkennung(OCR) ausgeführt werden.", "Bildausschnitt-Erkennung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.ActiveTool = _OldTool;
                    return;
                }
                _OldTool = this.ActiveTool;
                this.ActiveTool = Dralalio.Common.Tool.NONE;
                StartAreaOCR(e);
            }
         
        }
		/// <summary>
		/// Does nothing when no capture runs; otherwise it aborts the selection and assigns back
		/// the stored tool.
		/// </summary>
		private void DeaktivateAreaOCR()
		{
			if (_TextRipper != null)
			{
				_TextRipper.AbortSelection();
				_TextRipper = null;
				this.ActiveTool = _OldTool;
			}
		}

		private void UAAnnDocViewer_Load(object sender, EventArgs e)
		{
			// Attaches size and location handlers once the control loads;
			// documentControl1_SizeChanged saves the layout.
			this.documentControl1.SizeChanged += new System.EventHandler(this.documentControl1_SizeChanged);
			this.documentControl1.ClientSizeChanged += new System.EventHandler(this.documentControl1_ClientSizeChanged);
			this.documentControl1.LocationChanged += documentControl1_LocationChanged;
		}

		void documentControl1_LocationChanged(object sender, EventArgs e)
		{
		}

		void documentControl1_ClientSizeChanged(object sender, EventArgs e)
		{
		}

		private void UAAnnDocViewer_Move(object sender, EventArgs e)
		{
		}

		private void UAAnnDocViewer_LocationChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Turns the help button on when allowed; this handler never turns it off.
		/// </summary>
		private void UAAnnDocViewer_VisibleChanged(object sender, EventArgs e)
		{

			if (AllowShowHelpButton)
			{
				this.documentControl1.SetHelpVisibility(true);
			}
		}

		private void waWiOrdersCtrl1_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Needs the full-text file and a current page; old marks of the "BU_WK_MARKS" group are
		/// removed before the new ones are drawn.
		/// </summary>
		public void Update(UACommonDlg.WaWiOrders.BuWkViewerModel data)
		{
			if (!File.Exists(_fullTextFile))
			{
				return;
			}

			if(_cpage == null || _cpage.Data == null)
			{
				return;
			}

			this.documentControl1.DeleteHighlightAreas("BU_WK_MARKS");
			if (data.HighlightItems != null)
			{
				foreach (HighlightItem item in data.HighlightItems)
				{
					if (item.PageUID == _cpage.Data.SYS_ID)
					{
						// Only items of the shown page are drawn, with coordinates truncated to
						// int, so an area at X 10.7 is drawn from 10.
						this.documentControl1.HighlightArea((int)item.Area.X, (int)item.Area.Y, (int)item.Area.Width, (int)item.Area.Height, ColorFlat.ToColor(item.Color), false, "BU_WK_MARKS");
					}
				}
			}
		}

        /// <summary>
        /// Only leaf tools create notes; entries with sub tools such as "subStempel" or "Weitere1"
        /// open their submenu instead.
        /// </summary>
        void annoCreationRadialMenu_ToolClick(object sender, Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs e)
        {
            // -> Create Annotations
            if (e.Tool?.Tools?.Count == 0)
            {
                CreateAnnotation(e.Tool.Key, e.Tool.Tag?.ToString(), annoCreationRadialMenu.UAMenuPosition);
            }
        }
        /// <summary>
        /// Creates a note from a radial menu key and tag, sizes it, and places it through a
        /// simulated click on the note manager.
        /// </summary>
        public void CreateAnnotation(string sKey, string sTag, System.Drawing.Point? screenPos = null)
        {
            Layer newLayer;
            int iAnno;
            bool bIsEingangsstempel = sTag == "UA_STAMP_EINGEGANGEN";
            // Keys 3 to 28 are stamp types: a stamp object is built with its EMF path and run
            // through the split button command.
            if (int.TryParse(sKey, out iAnno) && iAnno>=3 && iAnno<=28) {
                UAAnnObject ann = new UAAnnObject((ANNENUM)iAnno);
                ann.Text = this.annoWindow.AnnoToolBar.AnnConverter.getEMFPath2Stemp(ann.ObjectType);
                newLayer = this.annoWindow.AnnoToolBar.ExecAnnoCommand("UAToolStripSplitButtonChecked", sKey, ann);
            } else if (bIsEingangsstempel) {
                // The received stamp is run through the plain button command under key "29" with
                // its tag.
                newLayer = this.annoWindow.AnnoToolBar.ExecAnnoCommand("UAToolStripButton", "29", sTag);
            } else {
                newLayer = this.annoWindow.AnnoToolBar.ExecAnnoCommand("UAToolStripButton", sKey, sTag);
            }
            // The received stamp gets a 530 by 350 box, every other note 300 by 300, both at the
            // layer's current location.
            if (bIsEingangsstempel)
            {
                newLayer.Bounds = new Rectangle(newLayer.LocationLayer, new Size(530, 350));
            } else
            {
                newLayer.Bounds = new Rectangle(newLayer.LocationLayer, new Size(300, 300));

            }

            Point pt;
            //Create an initial MouseDown Annotation
            if (screenPos != null )
            {
                pt = this.Viewer.PointToClient(screenPos.Value);
            }
            else
            {
                // With no screen position, pt is half the scaled box, so the click below lands at
                // 0,0: for width 300 and zoom 0.5, pt.X is 150 times 0.5, 75, and 75 minus 75 is
                // 0.
                pt = new Point((int)(newLayer.Bounds.Width / 2 * this.annoWindow.AnnoManagement.Manager.Zoom), (int)(newLayer.Bounds.Height / 2 * this.annoWindow.AnnoManagement.Manager.Zoom));
            }

            // Subtracting half the scaled box centres the note on the touch point; with a touch at
            // 400, width 300 and zoom 1, the click is at 250.
            MouseEventArgs mouseEvent = new MouseEventArgs(MouseButtons.Left, 1, pt.X - (int)(newLayer.Bounds.Width / 2 * this.annoWindow.AnnoManagement.Manager.Zoom), pt.Y - (int)(newLayer.Bounds.Height / 2 * this.annoWindow.AnnoManagement.Manager.Zoom), 0);
            this.annoWindow.AnnoManagement.Manager.Control_MouseDown(this, mouseEvent);
            this.annoWindow.AnnoManagement.Manager.Control_MouseUp(this, mouseEvent);

            // Drag-handle layers are switched into touch drag mode so they can be moved by touch.
            var dragLayer = newLayer as DragHandleLayer;
            if (dragLayer != null)
                (newLayer as DragHandleLayer).TouchDragMode = true;

            if (bIsEingangsstempel)
                (newLayer as TextLayer).Selected = false;
            annoCreationRadialMenu.UAClose();
        }

        /// <summary>
        /// Null-conditional access makes any missing link give false, because a null count compared
        /// with 0 is false.
        /// </summary>
        public bool HasAnnotation()
        {
            try
            {
                return annoWindow?.AnnoManagement?.Manager?.Notes?.Count > 0;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Hit-tests at the point where the settings menu opened; actions run only on a visible
        /// note in design mode, and the menu closes in every case.
        /// </summary>
        void annoSettingsRadialMenue_ToolClick(object sender, Infragistics.Win.UltraWinRadialMenu.RadialMenuToolClickEventArgs e)
        {
            var clickedLayer = annoWindow.AnnoManagement.Manager.GetClickedLayer(this.documentControl1.PointToClient(annoSettingsRadialMenue.UAMenuPosition.Value));
            if (clickedLayer != null && clickedLayer.DesignMode && clickedLayer.Visible)
            {
                switch (e.Tool.Key)
                {
                    case "Delete":
                        annoWindow.AnnoManagement.Manager.RemoveLayer(clickedLayer);
                        break;
                    case "Edit":
                        clickedLayer.Selected = true;
                        if (clickedLayer is TextLayer)
                            (clickedLayer as TextLayer).EnableTextMode();
                        break;
                    case "LayerUp":
                        clickedLayer.Selected = true;
                        this.annoWindow.AnnoManagement.Manager.SelectedLayerToFront(this, null);
                        break;
                    case "LayerDown":
                        clickedLayer.Selected = true;
                        this.annoWindow.AnnoManagement.Manager.SelectedLayerToBack(this, null);
                        break;
                }
            }
            annoSettingsRadialMenue.UAClose();
        }
    }
}
