/*
 * Connects this instance's viewers, data panel, journals and delivery control to each other and to
 * the stack manager, and opens account selection dialogs. Each component property uses the same
 * setter pattern. Assigning null unregisters the component, and assigning a different object
 * unregisters the old one first. The new one is wired only while the instance's
 * SuccessfullRegistered is true. The annotation viewer is the hub: registering it gives the data
 * panel its GdViewer and builds the BuWk controller, and unregistering it removes both links.
 * Handlers route selections and tool changes into the stack's active document, the input mask and
 * the viewers, and the tool handlers share _AnnDocViewerTool to park and restore the annotation
 * tool.
 */
using common_cs;
using DocViewerBase;

using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Dralalio.BaseComponents.Exceptions.UI;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonDlg.Wawi;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using Dralalio.UACommonUD;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Bririvan.UDInputMaskCtrl.Classes;
using Dralalio.UnidesExt.ExtUDWorkbench;
using Dralalio.UnidesExt.Views;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;
using Dralalio.Viewer.Controls.UADocManagers;


namespace Dralalio
{
	/// <summary>
	/// Represents Spezial-Instance for the Unides.NET-Client
	/// </summary>
	public partial class UDInstance : CapInstance
	{
        public KontoData ShowDlgSachkonten()
        {
            // Opens the general ledger account dialog with the external Fibu link and the client
            // and system contexts.
            DlgSachkonten dlg = new DlgSachkonten(this._ExternFibu, _MandantenContext, _SystemContext);

            // The result is created before the dialog is shown, so a cancelled dialog still
            // returns a KontoData, with Number and Description as the constructor leaves them
            // rather than null.
            KontoData kontoData = new KontoData();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                kontoData.Number = dlg.Nr.ToString();
                kontoData.Description = dlg.StrBeschreibung.ToString();
            }
            return kontoData;
        }
        public KontoData ShowDlgPersonenkonten(OPTION_ROLE role)
        {
            // Maps the role to the account kind code the dialog expects: KREDITOR_DEBITOR gives 2,
            // DEBITOR gives 1, KREDITOR gives -1, and any other role keeps 0.
            int konten = 0;
            switch (role)
            {
                case OPTION_ROLE.KREDITOR_DEBITOR:
                    konten = 2;
                    break;
                case OPTION_ROLE.DEBITOR:
                    konten = 1;
                    break;
                case OPTION_ROLE.KREDITOR:
                    konten = -1;
                    break;
                default:
                    break;
            }

            // The role is passed both as the mapped code and as the raw value, and the module is
            // fixed to UD.
            DlgPersonenkonten dlg = new DlgPersonenkonten(this._SystemContext, _MandantenContext, konten, this._ExternFibu, role, UniarchModul.UD);

            // As in ShowDlgSachkonten, a cancelled dialog yields an object with its fields unset
            // instead of null.
            KontoData kontoData = new KontoData();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                kontoData.Number = dlg.Nr;
                kontoData.Description = dlg.Description;
            }
            return kontoData;
        }
        public void ClearCurrentStackWithMsg()
        {
            // An empty stack gets no message and is not cleared.
            if (!IsCurrentStackEmpty())
            {
                CStack stack = _StapelManager.GetCurrentStack();
                // The filter state is passed along so the clear message can take hidden filtered
                // documents into account.
                bool hasActiveFilter = CurrentStackHasFilteredDoc();
                CStack.ClearStackMsg(this._SystemContext, stack, hasActiveFilter);
            }
        }
        public bool CurrentStackHasFilteredDoc()
        {
            // Defaults to true, so without a document manager the stack is treated as filtered and
            // the clear message takes the cautious branch.
            bool bIsFiltered = true;
            if (this._UADocManager != null)
            {
                bIsFiltered = this._UADocManager.CurrentStackHasFilteredDoc();
            }
            return bIsFiltered;
        }
        /// <summary>
		/// Returns or sets the BuWk - Viewer
		/// </summary>
		public Dralalio.UACommonDlg.Wawi.BuWkModul BuWkViewer
		{
			get { return _BuWkViewer; }
			// Assigning the current viewer again changes nothing; the field is set before
			// registering because RegisterBuWkViewer reads _BuWkViewer.
			set
			{
				if (value == null)
				{
					if (_BuWkViewer != null)
					{
						// UnregisterBuWkViewer only drops the controller and leaves the field set,
						// so the setter clears _BuWkViewer itself.
						UnregisterBuWkViewer();
						_BuWkViewer = null;
					}
				}
				else
				{
					if (_BuWkViewer == null)
					{
						_BuWkViewer = value;
						// While the instance is not registered the viewer is stored but not wired,
						// so no context or controller exists for it yet.
						if (SuccessfullRegistered)
							RegisterBuWkViewer();
					}
					else if (_BuWkViewer != value)
					{
						// The old viewer's controller must be unhooked before the field is
						// replaced, since the controller still refers to the old viewer.
						UnregisterBuWkViewer();
						_BuWkViewer = value;
						if (SuccessfullRegistered)
							RegisterBuWkViewer();
					}
				}
			}
		}

        private void UnregisterBuWkViewer()
        {
            // Without a controller there is nothing to release; this happens when the BuWk viewer
            // was set while no annotation viewer existed.
            if (_BuWkViewer != null && _buWkController != null)
            {
                // UnregisterAll runs before the IndexChanged handler is removed and the reference
                // is dropped, so the released controller stops raising events into this instance.
                _buWkController.UnregisterAll();
                _buWkController.IndexChanged -= new EventHandler<BuWkIndexChangedEventArgs>(_buWkController_IndexChanged);
                _buWkController = null;
            }

        }

        private void RegisterBuWkViewer()
        {
            // One-time setup is guarded by SuccessfullRegistered, so an already registered viewer
            // is not given its context and mark mode handler a second time.
            if (!_BuWkViewer.SuccessfullRegistered)
            {
                _BuWkViewer.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);
                // Switching the BuWk mark mode parks the annotation viewer's active tool, so the
                // two marking modes are not active together.
                _BuWkViewer.BuWkViewDoc.MarkModusChanged += (BuWkViewDoc_MarkModusChanged);
                _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_BuWkViewer);
            }

            // The controller needs the annotation viewer; without one, no controller is built
            // here, and RegisterDocViewer calls this method again once a viewer is registered.
            if (_UAAnnDocViewer != null)
            {
                // The controller links the client context, the annotation viewer, the BuWk viewer
                // and the stack manager, and it reports index and WE check changes back through
                // the two handlers below.
                _buWkController = new BuWkControllerFat(MandantenContext, _UAAnnDocViewer, _BuWkViewer, StapelManager);
                _buWkController.IndexChanged += new EventHandler<BuWkIndexChangedEventArgs>(_buWkController_IndexChanged);
                _buWkController.DocWECheckedStateChanged += _buWkController_DocWECheckedStateChanged;
            }
        }
        private void _buWkController_DocWECheckedStateChanged(object sender, DocWECheckedStateChanged e)
        {
            // Stores the WE checked state that the controller reports for the given document.
            SetWE_Checked(e.DocUID, e.WECheckedState);
        }
        private void _buWkController_IndexChanged(object sender, BuWkIndexChangedEventArgs e)
        {

            // Nothing happens without a stack manager, since the heft ID cannot be resolved to a
            // document.
            if (StapelManager != null)
            {
                string HeftID = e.HeftID;
                CCapUDDocument doc = StapelManager.GetDocumentFromID(e.HeftID);
                if (doc != null)
                {
                    // A changed BuWk index can fill or empty mandatory fields, so the document's
                    // mandatory field check runs again.
                    doc.PruefePflichtfelderUD();
                }
                // The input mask is told of a content change only when a heft ID is given and the
                // event asks for a mask update.
                if (!string.IsNullOrEmpty(HeftID) && e.UpdateInputMask)
                {
                    _InputMask.OnDocModified(sender, new DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, HeftID));
                }
            }
        }
        private void BuWkViewDoc_MarkModusChanged(object sender, ImageMarkModusArgs e)
        {
            // Same effect as activating the data panel's design tool: the current annotation tool
            // is saved and set to NONE.
            DisableAnnDocViewerTool();
        }
		/// <summary>
		/// Returns or sets the Annotation - Viewer
		/// </summary>
		public Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.UAAnnDocViewer UAAnnDocViewer
		{
			get { return _UAAnnDocViewer; }
			// Mirrors the BuWkViewer setter; for null, UnregisterDocViewer clears the field
			// itself.
			set
			{
				if (value == null)
				{
					if (_UAAnnDocViewer != null)
						UnregisterDocViewer();
				}
				else
				{
					if (_UAAnnDocViewer == null)
					{
						_UAAnnDocViewer = value;
						if (SuccessfullRegistered)
							RegisterDocViewer();
					}
					else if (_UAAnnDocViewer != value)
					{
						// The old viewer is detached first, which also drops the BuWk controller,
						// and RegisterDocViewer then builds a new one for the new viewer.
						UnregisterDocViewer();
						_UAAnnDocViewer = value;
                        if (SuccessfullRegistered)
                        {
                            RegisterDocViewer();
                        }
                    }
				}
			}
		}

        /// <summary>
        /// Detaches every viewer event and clears the data panel's image viewer. It then drops the
        /// posting viewer's controller, which depends on this annotation viewer; the posting viewer
        /// stays assigned and gets a new controller in RegisterDocViewer. ToolActivated is
        /// subscribed in RegisterDocViewer but is not removed here.
        /// </summary>
        private void UnregisterDocViewer()
        {
            if (_UAAnnDocViewer != null)
            {
                _UAAnnDocViewer.PageChanged -= new Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.PageChangedEventHandler(_UAAnnDocViewer_PageChanged);    
                _UAAnnDocViewer.PageDisplayed -= new Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.PageDisplayedEventHandler(UAAnnDocViewer_PageDisplayed);
                _UAAnnDocViewer.OCRTextCreated -= OnOcrTextReceived;
                _UAAnnDocViewer.PageModified -= (_UAAnnDocViewer_PageModified);
                _UAAnnDocViewer.SearchTextInDocPressed -= _UAAnnDocViewer_SearchTextInDocPressed;
                _UAAnnDocViewer.ExtCustomStempCreating -= _UAAnnDocViewer_ExtCustomStempCreating;
                _UAAnnDocViewer.EInvoicePositionsExtracted -= _UAAnnDocViewer_EInvoicePositionsExtracted;
                _UAAnnDocViewer.PosCtrlAnnoIndexChanged -= _UAAnnDocViewer_PosCtrlAnnoIndexChanged;

                if (_UADataUI != null)
                {
                    _UADataUI.Viewer = null;
                    _UADataUI.DesignToolActivated -= new EventHandler(RuleManager_DesignToolActivated);
                    _UADataUI.DesignToolDeactivated -= new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);
                }

                if (_BuWkViewer != null)
                {
                    UnregisterBuWkViewer();
                }

                // The viewer's stack manager link is cleared before the reference is dropped, so
                // the detached viewer no longer points at this instance's stack.
                _UAAnnDocViewer.StapelManager = null;
                _UAAnnDocViewer = null;
            }
        }
        private void _UAAnnDocViewer_ExtCustomStempCreating(object sender, ExtCustomStempCreatingArgs e)
        {
            // A cancelable input mask gets CanCancel before the stamp data is collected.
            if (_InputMask != null)
            {
                if(_InputMask is ICancebleInputMask)
                {
                    (_InputMask as ICancebleInputMask).CanCancel();
                }
            }
            
            // With no active document the placeholder data in the event is left untouched.
            if (!string.IsNullOrEmpty(StapelManager.ActiveDocumentUid))
            {
                // Builds an index collection for the active document from the base system context,
                // with a fixed set of load options, and loads it right away.
                var docIndex = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), StapelManager.ActiveDocumentUid, false, false, false, false, false, true, false, false, false, false, false, false, false, false);
                docIndex.Load();
                
                // The stamp placeholders are filled from the document index's info data, given as
                // a dictionary.
                e.StempPlaceHolderDocIdxData = docIndex.DocIndex.GetInfoDataAsDic();
            }
        }

        private void RegisterDocViewer()
        {
            // Context setup and the progress enable and disable hookup run only for a viewer that
            // is not yet registered; event wiring below runs on every registration.
            if (!_UAAnnDocViewer.SuccessfullRegistered)
            {
                _UAAnnDocViewer.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);
                _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UAAnnDocViewer);
            }
            // The stack manager is set before the events are wired, so handlers raised by the
            // viewer already find the current stack.
            _UAAnnDocViewer.StapelManager = _StapelManager;
            _UAAnnDocViewer.PageChanged += new Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.PageChangedEventHandler(_UAAnnDocViewer_PageChanged);
            _UAAnnDocViewer.PageDisplayed += new Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl.PageDisplayedEventHandler(UAAnnDocViewer_PageDisplayed);
            _UAAnnDocViewer.OCRTextCreated += OnOcrTextReceived;
            _UAAnnDocViewer.ToolActivated += _UAAnnDocViewer_ToolActivated;
            _UAAnnDocViewer.PageModified += new EventHandler<PageModifiedEventArgs>(_UAAnnDocViewer_PageModified);
            _UAAnnDocViewer.SearchTextInDocPressed += _UAAnnDocViewer_SearchTextInDocPressed;
            _UAAnnDocViewer.ExtCustomStempCreating += _UAAnnDocViewer_ExtCustomStempCreating;
            _UAAnnDocViewer.PosCtrlAnnoIndexChanged += _UAAnnDocViewer_PosCtrlAnnoIndexChanged;

            _UAAnnDocViewer.EInvoicePositionsExtracted += _UAAnnDocViewer_EInvoicePositionsExtracted;

            // The viewer's OCR transmitter joins the instance's transmitter list, so OCR results
            // reach it.
            AddOcrTransmitter(_UAAnnDocViewer.GetOCRTransmitter());

            if (_UADataUI != null)
            {
                // The data panel works on the annotation viewer's GdViewer.
                _UADataUI.Viewer = _UAAnnDocViewer.GdViewer;
                // Handlers are removed before they are added because RegisterDataUI wires the same
                // pair; removing a handler that is not subscribed does nothing, so whichever
                // method runs second adds no duplicate.
                _UADataUI.DesignToolActivated -= new EventHandler(RuleManager_DesignToolActivated);
                _UADataUI.DesignToolDeactivated -= new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);
                _UADataUI.DesignToolActivated += new EventHandler(RuleManager_DesignToolActivated);
                _UADataUI.DesignToolDeactivated += new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);
            }
            if (_BuWkViewer != null)
            {
                // The BuWk controller depends on the annotation viewer, so it is rebuilt here once
                // a viewer is present.
                RegisterBuWkViewer();
            }


        }

        private void _UAAnnDocViewer_EInvoicePositionsExtracted(object sender, EInvoicePositionsExtractedArgs e)
        {
            // Extracted e-invoice positions go only to input masks that support them; other masks
            // ignore the event.
            if (_InputMask != null)
            {
                if( _InputMask is IEInvoicePositionsExtractionSupport)
                {
                    (_InputMask as IEInvoicePositionsExtractionSupport).OnEInvoicePositionsExtracted(_UAAnnDocViewer, e);
                }
            }
        }

        private void _UAAnnDocViewer_PosCtrlAnnoIndexChanged(object sender, Dralalio.UACommonDlg.XRechnung.AnnoIndexChangedArgs e)
        {
            // Looks up the document by heft ID; an unknown ID leaves every flag unchanged.
            var selectedDoc = _StapelManager.GetDocumentFromID(e.HeftID);
            if(selectedDoc != null)
            {
                // AnnoExist is nullable, and only a known value is written as the document's ER
                // annotation flag.
                if(e.AnnoExist != null && _StapelManager != null)
                {
                    selectedDoc.SetHasERAnnoFlag((bool)e.AnnoExist);                    
                }
            }
        }

        private void _UAAnnDocViewer_ToolActivated(object sender, ToolActivatedEventArgs e)
        {
            // Runs when an annotation tool is chosen or the annotation window is open. It turns
            // off the data panel's design tool and resets the BuWk mark tool so they do not
            // compete with the annotation tool.
            if (e.ActiveTool != Common.Tool.NONE || _UAAnnDocViewer.AnnotationWindowVisible)
            {
                if (UADataUI != null)
                {
                    _UADataUI.ActiveDesignTool = false;
                }
                if (_BuWkViewer != null && _BuWkViewer.BuWkViewDoc != null)
                {
                    _BuWkViewer.BuWkViewDoc.ResetMarkTool();
                }
            }
        }
        private void _UAAnnDocViewer_PageModified(object sender, PageModifiedEventArgs e)
        {
        }

        /// <summary>
        /// Returns or sets the Unides Datenpanel - Viewer
        /// </summary>
        public Dralalio.Bririvan.UDDataUICtrl.UDDataUI UADataUI
        {
            get { return _UADataUI; }
            // Same setter pattern as the viewers; UnregisterDataUI clears _UADataUI itself, so the
            // null branch needs no extra assignment.
            set
            {
                if (value == null)
                {
                    if (_UADataUI != null)
                        UnregisterDataUI();
                }
                else
                {
                    if (_UADataUI == null)
                    {
                        _UADataUI = value;
                        if (SuccessfullRegistered)
                            RegisterDataUI();
                    }
                    else if (_UADataUI != value)
                    {
                        UnregisterDataUI();
                        _UADataUI = value;
                        if (SuccessfullRegistered)
                            RegisterDataUI();
                    }
                }
            }
        }

        private void RegisterDataUI()
        {
            // The stack manager and the two forwarding events are wired on every registration, and
            // the block below runs once per panel.
            _UADataUI.StapelManager = _StapelManager;
            _UADataUI.ReviveMandant += _UADataUI_ReviveMandant;
            _UADataUI.SearchNextVisible += UDInstance_SearchNextVisible;
            if (!_UADataUI.SuccessfullRegistered)
            {
                _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UADataUI);
                // Registers the four management tabs as OCR transmitters; UnregisterDataUI removes
                // the same four.
                AddOcrTransmitter(_UADataUI.Management.General);
                AddOcrTransmitter(_UADataUI.Management.BankingInfo);
                AddOcrTransmitter(_UADataUI.Management.AuditConfig);
                AddOcrTransmitter(_UADataUI.Management.Address);


                // The panel needs an input mask, so the standard UD mask is loaded if none exists
                // yet.
                if (_InputMask == null)
                {
                    LoadStdUDInputMask();
                }
                // If the annotation viewer was registered first, the panel is connected here. The
                // same remove-then-add guard keeps the design tool handlers from being subscribed
                // twice.
                if (_UAAnnDocViewer != null)
                {
                    _UADataUI.Viewer = _UAAnnDocViewer.GdViewer;
                    _UADataUI.DesignToolActivated -= new EventHandler(RuleManager_DesignToolActivated);
                    _UADataUI.DesignToolDeactivated -= new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);
                    _UADataUI.DesignToolActivated += new EventHandler(RuleManager_DesignToolActivated);
                    _UADataUI.DesignToolDeactivated += new EventHandler<EventArgs>(RuleManager_DesignToolDeactivated);
                }
                // The context is set before the current document is pushed to the panel.
                _UADataUI.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);

                    // A panel attached while a document is already active is told of that
                    // selection at once, so it does not stay empty until the next selection.
                    if (this.StapelManager != null && !string.IsNullOrWhiteSpace(this.StapelManager.ActiveDocumentUid))
                {
                    _UADataUI.OnDocumentSelected(this, new DocumentSelectedEventArgs(this.StapelManager.ActiveDocumentUid));
                }
                // The external Fibu link is passed on only if the panel has none yet, so a panel's
                // own link is not overwritten.
                if (this._ExternFibu != null && UADataUI.ExternFibu == null) { UADataUI.ExternFibu = _ExternFibu; }
                if(_StapelManager != null)
                {
                    _StapelManager.BringInToViewKoSITTab += _StapelManager_BringInToViewKoSITTab;
                }                
            }
        }

        private void _StapelManager_BringInToViewKoSITTab(object sender, EventArgs e)
        {
            if(_UADataUI != null)
            {
                // Activates the panel's Verwaltung tab named Kosit when the stack manager asks to
                // bring it into view.
                UADataUI.TrySetVerwaltungTabAktiv("Kosit", "");
            }            
        }

        /// <summary>
        /// Raised with this instance as sender whenever the data panel raises its ReviveMandant
        /// event.
        /// </summary>
        public event EventHandler<LastMandanDataEventArgs> ReviveMandant;
        private void _UADataUI_ReviveMandant(object sender, LastMandanDataEventArgs e)
        {
            if(ReviveMandant != null)
            {
                ReviveMandant(this, e);
            }
        }

        private void RuleManager_DesignToolDeactivated(object sender, EventArgs e)
        {
            RestoreAnnDocViewerTool();
        }

        private void RestoreAnnDocViewerTool()
        {
            // Puts back the tool saved by DisableAnnDocViewerTool. For example, with the text tool
            // active, activating the design tool saves it and sets NONE, and deactivating brings
            // the text tool back.
            _UAAnnDocViewer.ActiveTool = _AnnDocViewerTool;
        }

        private void RuleManager_DesignToolActivated(object sender, EventArgs e)
        {
            DisableAnnDocViewerTool();
        }

        private void DisableAnnDocViewerTool()
        {
            if (_UAAnnDocViewer != null)
            {
                // The tool is saved only when it is not NONE. A second disable call in a row
                // therefore does not overwrite the saved tool with NONE.
                if (_UAAnnDocViewer.ActiveTool != Common.Tool.NONE)
                {
                    _AnnDocViewerTool = _UAAnnDocViewer.ActiveTool;
                    _UAAnnDocViewer.ActiveTool = Common.Tool.NONE;
                }
            }
        }

        private void UnregisterDataUI()
        {
            if (_UADataUI != null)
            {
                // Removes the four tab transmitters added in RegisterDataUI.
                DeleteOcrTransmitter(_UADataUI.Management.General);
                DeleteOcrTransmitter(_UADataUI.Management.BankingInfo);
                DeleteOcrTransmitter(_UADataUI.Management.AuditConfig);
                DeleteOcrTransmitter(_UADataUI.Management.Address);

                // Iterates over a copy because DeleteOcrTransmitter can change _OcrTransmitters
                // while the loop runs; any remaining transmitters that are input mask tabs are
                // removed too.
                foreach (IOcrTransmitter ocrTransmitter in _OcrTransmitters.ToArray())
                {
                    if (ocrTransmitter is IUDInputMaskTab)
                    {
                        DeleteOcrTransmitter(ocrTransmitter);
                    }
                }

                _UADataUI.StapelManager = null;
                UADataUI.ReviveMandant -= _UADataUI_ReviveMandant;
                UADataUI.SearchNextVisible -= UDInstance_SearchNextVisible;
                // The KoSIT subscription is removed after the field is cleared; it hangs on the
                // stack manager, not on the panel.
                _UADataUI = null;
                if(_StapelManager != null)
                {
                    _StapelManager.BringInToViewKoSITTab -= _StapelManager_BringInToViewKoSITTab;
                }
            }
        }
        public IUDJournal UDSEPAJournal
        {
            get
            {
                return _UDSepaJournal;
            }
            // Same setter pattern as the viewers; UnregisterUDSEPAJournal clears the field itself.
            set
            {
                if (value == null)
                {
                    if (_UDSepaJournal != null)
                        UnregisterUDSEPAJournal();
                }
                else
                {
                    if (_UDSepaJournal == null)
                    {
                        _UDSepaJournal = value;
                        if (SuccessfullRegistered)
                            RegisterUDSEPAJournal();
                    }
                    else if (_UDSepaJournal != value)
                    {
                        UnregisterUDSEPAJournal();
                        _UDSepaJournal = value;
                        if (SuccessfullRegistered)
                            RegisterUDSEPAJournal();
                    }
                }
            }
        }
        private void UnregisterUDSEPAJournal()
        {
            if (_UDSepaJournal != null)
            {
                _UDSepaJournal.DocumentSelected -= new EventHandler<DocumentSelectedEventArgs>(_UDSepaJournal_DocumentSelected);
                // Only journals that support multi-selection had DocumentsSelected wired, so only
                // those are unhooked from it.
                if (_UDSepaJournal is IDocumentIDsSelectable)
                    (_UDSepaJournal as IDocumentIDsSelectable).DocumentsSelected -= new EventHandler<DocumentsSelectedEventArgs>(_UDSepaJournal_DocumentsSelected);
                _UDSepaJournal = null;
            }
        }
        private void RegisterUDSEPAJournal()
        {
            if (_UDSepaJournal == null)
                return;
            // A journal that is also an IUDBuAnsicht gets a context if it is an unregistered
            // UVComponent, and it shares this instance's stack manager.
            if (_UDSepaJournal is IUDBuAnsicht)
            {
                if (_UDSepaJournal is UVComponent)
                {
                    UVComponent luvc = (UVComponent)_UDSepaJournal;
                    if (!luvc.SuccessfullRegistered)
                        luvc.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);
                }
                (_UDSepaJournal as IUDBuAnsicht).StackManager = _StapelManager;
            }
            _UDSepaJournal.DocumentSelected += new EventHandler<DocumentSelectedEventArgs>(_UDSepaJournal_DocumentSelected);
            if (_UDSepaJournal is IDocumentIDsSelectable)
                (_UDSepaJournal as IDocumentIDsSelectable).DocumentsSelected += new EventHandler<DocumentsSelectedEventArgs>(_UDSepaJournal_DocumentsSelected);
        }
        void _UDSepaJournal_DocumentsSelected(object sender, DocumentsSelectedEventArgs e)
        {
            // A multi-selection in the SEPA journal replaces the selected documents with the given
            // IDs, passing false as the second argument.
            SetSelectedDocs(e.SelectedDocUID.ToList(), false);
        }
        void _UDSepaJournal_DocumentSelected(object sender, DocumentSelectedEventArgs e)
        {
            return;
        }
        public UDLiefBaseCtrl UDLief
        {
            get
            {
                return _UDLief;
            }
            // Same setter pattern; UnregisterUDLief only clears the field, so nothing else is
            // unwired.
            set
            {
                if (value == null)
                {
                    if (_UDLief != null)
                        UnregisterUDLief();
                }
                else
                {
                    if (_UDLief == null)
                    {
                        _UDLief = value;
                        if (SuccessfullRegistered)
                            RegisterUDLief();
                    }
                    else if (_UDLief != value)
                    {
                        UnregisterUDLief();
                        _UDLief = value;
                        if (SuccessfullRegistered)
                            RegisterUDLief();
                    }
                }
            }
        }
        private void RegisterUDLief()
        {
            if (_UDLief == null)
                return;

            if(_UDLief != null)
            {
                if (_UDLief != null)
                {
                    // The delivery control gets a context once, if it is not registered yet, and
                    // then shares this instance's stack manager.
                    UVComponent luvc = _UDLief;
                    if (!luvc.SuccessfullRegistered)
                        luvc.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);
                }
                ((IUDBuAnsicht)_UDLief).StackManager = _StapelManager;
            }
        }
        private void UnregisterUDLief()
        {
            _UDLief = null;
        }
        public IUDJournal UDJournal
        {
            get
            {
                return _UDJournal;
            }
            // Same setter pattern; UnregisterUDJournal clears the field itself.
            set
            {
                if (value == null)
                {
                    if (_UDJournal != null)
                        UnregisterUDJournal();
                }
                else
                {
                    if (_UDJournal == null)
                    {
                        _UDJournal = value;
                        if (SuccessfullRegistered)
                            RegisterUDJournal();
                    }
                    else if (_UDJournal != value)
                    {
                        UnregisterUDJournal();
                        _UDJournal = value;
                        if (SuccessfullRegistered)
                            RegisterUDJournal();
                    }
                }
            }
        }
        private void UnregisterUDJournal()
        {
            if (_UDJournal != null)
            {
                // Removes exactly the handlers that RegisterUDJournal adds, including the
                // multi-selection handler only for journals that support it.
                _UDJournal.DocumentSelected -= new EventHandler<DocumentSelectedEventArgs>(_UDJournal_DocumentSelected);
                if (_UDJournal is IDocumentIDsSelectable)
                    (_UDJournal as IDocumentIDsSelectable).DocumentsSelected -= new EventHandler<DocumentsSelectedEventArgs>(_UDJournal_DocumentsSelected);
                _UDJournal = null;
            }
        }
        private void RegisterUDJournal()
        {
            if (_UDJournal == null)
                return;
            // As for the SEPA journal, a journal that is an IUDBuAnsicht gets a context if needed
            // and shares the stack manager.
            if (_UDJournal is IUDBuAnsicht)
            {
                if (_UDJournal is UVComponent)
                {
                    UVComponent luvc = (UVComponent)_UDJournal;
                    if (!luvc.SuccessfullRegistered)
                        luvc.SetContext(UniarchModul.UD, _SystemContext, _UserContext, _MandantenContext);
                }
                (_UDJournal as IUDBuAnsicht).StackManager = _StapelManager;
            }
            _UDJournal.DocumentSelected += new EventHandler<DocumentSelectedEventArgs>(_UDJournal_DocumentSelected);
            if (_UDJournal is IDocumentIDsSelectable)
                (_UDJournal as IDocumentIDsSelectable).DocumentsSelected += new EventHandler<DocumentsSelectedEventArgs>(_UDJournal_DocumentsSelected);
        }
        void _UDJournal_DocumentsSelected(object sender, DocumentsSelectedEventArgs e)
        {
            // Selecting several entries sets the selected documents from their IDs, with false as
            // the second argument.
            SetSelectedDocs(e.SelectedDocUID.ToList(), false);
        }
       
        void _UDJournal_DocumentSelected(object sender, DocumentSelectedEventArgs e)
        {

            // The ID is first looked up as a stack document; the else branch shows the annotation
            // viewer, hides the archive viewer and makes that document active.
            if (this._StapelManager.GetDocumentFromID(e.SelectedDocUID) == null)
            {
                // Not in the stack: the ID may be an archive ID of a document already in the
                // stack, and if so that document's Guid becomes active.
                CCapUDDocument doc = this._StapelManager.GetDocumentFromArchivID(e.SelectedDocUID);
                
                if (doc != null)
                {
                    StapelManager.ActiveDocumentUid = doc.Guid;
                    return;
                }
                else if (doc == null && IsArchivID(e.SelectedDocUID) && _bAutoRetransfer)
                {
                    // An archive ID that is not in the stack is retransferred when auto retransfer
                    // is on; a nonzero result shows a failure message, and the method returns
                    // without changing the active document.
                    if (RetransferDocument(e) != 0)
                        MessageBox.Show(string.Format("Retransfer der Heftung : {0} schlug fehl.", e.SelectedDocUID), "Retransfer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (IsArchivID(e.SelectedDocUID))
                {
                    // Without auto retransfer the archived document is shown read-only in the
                    // archive viewer, using the annotation viewer's view filter when one exists,
                    // and the annotation viewer is hidden.
                    if (this._UAAnnDocViewer != null)
                        this._UAAnnDocViewer.Visible = false;
                    if (this._UADocViewer != null)
                    {
                        StandardView sv = _UADocViewer.StandardViewFilter;
                        if (this._UAAnnDocViewer != null)
                            sv = _UAAnnDocViewer.StandardViewFilter;
                        _UADocViewer.StandardViewFilter = sv;
                        _UADocViewer.Visible = true;
                        // The document is shown only if the archive viewer is registered;
                        // otherwise a message reports that no free license is available.
                        if (_UADocViewer.SuccessfullRegistered)
                        {
                            _UADocViewer.ShowDoc(e.SelectedDocUID);                            
                        }
                        else
                        {
                            MessageBox.Show("Keine freie Lizenz für Uniview vorhanden!\nBitte kontaktieren Sie Ihren Systemadministrator.");
                        }
                    }
                }
                else
                {
                    // An ID that is neither a stack nor an archive document just brings the
                    // annotation viewer back.
                    if (this._UAAnnDocViewer != null)
                        this._UAAnnDocViewer.Visible = true;
                    if (this._UADocViewer != null)
                        this._UADocViewer.Visible = false;
                }
                // Both fallback branches clear the active document. For example, selecting an
                // archive ID with auto retransfer off shows it in the archive viewer and leaves
                // the stack with no active document.
                StapelManager.ActiveDocumentUid = "";

            }
            else
            {
                if (this._UAAnnDocViewer != null)
                    this._UAAnnDocViewer.Visible = true;
                if (this._UADocViewer != null)
                    this._UADocViewer.Visible = false;
                StapelManager.ActiveDocumentUid = e.SelectedDocUID;
            }
        }
	}
}
