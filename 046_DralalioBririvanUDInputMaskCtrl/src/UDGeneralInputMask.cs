/*
 * Hosts the tabbed capture masks for one document: a main mask that is either a custom mask or a
 * static mask chosen by the configured Fibu, a split mask, an appended-fields control and a
 * read-only payment info tab. Document selection, modification, deletion and client changes update
 * HeftId and HeftIdOld and call ShowIndex, which loads the index, derives a DocState, fills
 * default values, pushes the index into every mask and locks or unlocks them. Save events from any
 * mask reach one handler, which runs the duplicate check and then moves to the next document,
 * switches to the Zusatzfelder tab or raises DoJumpToRP. Start must run before the other members,
 * since it builds the masks and wires their context and events, and most members dereference the
 * mask fields without checks.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;

using Dralalio.Common;
using Dralalio.Bririvan.UDDataUICtrl;
using common_cs;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;
using System.Linq;
using UAManagement.Fibu;
using UAManagement.Capture;
using UAManagement;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{

    /// <summary>
    /// Derives from UAOcrTransmitterCtrl, so its own ToolTipEnabled, HighlightText and
    /// ZoomToHighlightedText values are what UpdateOCRTransmitter copies to the child masks.
    /// </summary>
    public class UDGeneralInputMask : UAOcrTransmitterCtrl,
        IUDInputMaskTab, IExternFibuProperty, IUDInputMaskExt, IUDInputMask, Dralalio.Bririvan.UDDataUICtrl.IUpdatable, ICancebleInputMask, IOcrTransmitterExt, IOcrTransmitter,IEInvoicePositionsExtractionSupport,IUDInputMaskRP_Jump, IBDVErfassung,IIndexChanged ,ISearchNextVisible , IUDDynamicInputMask, IPersonenKontenNrSelected, IGeneralInputMaskSelected, IKI_Trigger
    {

        #region CancelableControl


        /// <summary>
        /// Check if input mask ic cancable
        /// If index changes need to save then do so or cancel action (to prevent current heftindex from changing)
        /// </summary>
        /// <returns></returns>
        public bool CanCancel()
        {
            // With no current document nothing can be pending, so the caller's action is allowed
            // to proceed; false here means "do not cancel".
            if (string.IsNullOrEmpty(HeftId))
                return false;

            // IsIdxSaveNeeded may show a Yes/No/Cancel dialog. Only Cancel returns true and stops
            // the caller. YES saves synchronously before returning false, so the document change
            // then goes ahead with the data already stored.
            switch (IsIdxSaveNeeded())
            {
                case RetIsIdxSaveNeeded.Cancel:
                    return true;
                case RetIsIdxSaveNeeded.YES:
                    Save();
                    break;
                case RetIsIdxSaveNeeded.NO:
                    break;
                default:
                    break;
            }

            return false;
        }

        #endregion

        #region public
        public void LoadAutosaveSetting()
        {
            // Read fresh from the user context each time. Value 0 prompts the user, 1 saves
            // without asking and 2 skips saving without asking, as the switch statements in
            // IsIdxSaveNeeded and utc_MASKS_SelectedTabChanging show.
            _nAutosaveSetting = Context.UserContext.Data.DocAutoSave_UD;
        }

        /// <summary>
        /// Created once in InitFibuErfassungsMasken. Later mask names only reload its definition
        /// through BuildCustomMask, so the same control instance is reused.
        /// </summary>
        private IErfassungMain _customMainMask = null;
        protected Control _ActiveControl;


        /// <summary>
        /// Points at whichever main mask currently sits on the Grunddaten tab page, either
        /// _customMainMask or _staticMainMask. Save, ShowIndex and DirtyFlag always act through
        /// this reference.
        /// </summary>
        public IErfassungMain _udMainMask = null;
        public IErfassungSplit _udSplitMask = null;
        /// <summary>
        /// Correction mode takes priority over highlight-on-selection. The highlight value is still
        /// stored while correction mode is on and is reapplied when correction mode is switched
        /// off.
        /// </summary>
        private bool _CorrectionModeEnabled;
        private bool _HighlightOnSelectionMode;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl utc_MASKS;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpc_BasicMask;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpc_SplitMask;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpc_AppendedFields;
        public UDAppendFieldsCtrl _udAppendFieldsCtrl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utc_Zahlungsinfo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteZahlungsInfo;

        /// <summary>
        /// The setter forwards the value to all mask controls through OnSetExternFibu, so it needs
        /// the masks built by Start first.
        /// </summary>
        public IExternFibu ExternFibu
        {
            get
            {
                return _ExternFibu;
            }
            set
            {
                _ExternFibu = value;
                OnSetExternFibu();
            }
        }

        /// <summary>
        /// Holds the UID of the displayed document. Setting it does not reload anything, so every
        /// caller follows it with ShowIndex.
        /// </summary>
        public string HeftId
        {
            get
            {
                return _sHeftId;
            }

            set
            {
                _sHeftId = value;



            }
        }

        /// <summary>
        /// Holds the previously displayed document. ShowIndex compares it with HeftId to decide
        /// whether to reload, and it is cleared when that document no longer exists.
        /// </summary>
        public string HeftIdOld
        {
            get
            {
                return _sHeftIdOld;
            }
            set
            {
                _sHeftIdOld = value;
            }
        }


        #endregion

        #region public DocChanged

        public void OnDocCreated(object sender, DocChangedEventArgs args)
        {
        }

        /// <summary>
        /// Reacts only to changes of the displayed document. A reload is forced by clearing
        /// HeftIdOld, because ShowIndex does nothing when the old and new ids are equal.
        /// </summary>
        public void OnDocModified(object sender, DocChangedEventArgs args)
        {
            if (HeftId == args.UID)
            {

                //Andere Maske und auf andere maske quasi die gleiche änderung gemacht (z.B externe interne datums speicherung) 
                bool noReload = false;
                // A modification that only changed existing pages does not reload the masks, so
                // input in progress is kept. A reload happens when a page was created or inserted,
                // when the action is not CONTENT_CHANGED, or when no page list came with the event.
                if (args.Action == CONTAINER_ACTION.CONTENT_CHANGED && args.ChangedPages != null && args.ChangedPages.Length > 0)
                {
                    // Becomes true as soon as one changed page is a structural change. A single
                    // such page is enough to make the masks reload.
                    bool arc = false;
                    foreach (PageChangedEventArgs pageArg in args.ChangedPages)
                    {
                        //Maske wird doppelt geladen (zusätzliche Seite wurde eingfügt)
                        //INSERTED ALS EINZIGER WERT WIRKT NUR BEI EINFÜGEN OHNE DATEI AUS UDV
                        if (pageArg.Doc_Action == PAGE_ACTION.PAGE_ADDED || pageArg.Doc_Action == PAGE_ACTION.PAGE_ADDED)
                        {
                            // An inserted page whose own action is CA_CREATED does not count as a
                            // structural change, so the loop moves on to the next page. Example: a
                            // page list holding only one PAGE_ADDED/CREATED entry leaves arc
                            // false, and nothing is reloaded.
                            if (pageArg.Doc_Action == PAGE_ACTION.PAGE_ADDED  && pageArg.Action == CONTAINER_ACTION.CREATED) continue;

                            arc = true;
                            break;

                        }

                    }
                    // Example: CONTENT_CHANGED with pages that were only edited leaves arc false,
                    // so noReload becomes true and the unsaved input in the masks stays as it is.
                    noReload = !arc;
                }

                if (!noReload)
                {
                    // With HeftIdOld empty and HeftId set, ShowIndex takes its "load fresh from
                    // the database" branch. Without this line, HeftIdOld equal to HeftId would
                    // match no branch, and the masks would keep the stale data.
                    HeftIdOld = string.Empty;
                    HeftId = args.UID;
                    ShowIndex();
                }
            }
        }

        /// <summary>
        /// Clears the masks when the displayed document is deleted. With HeftId set to "", every
        /// path through ShowIndex ends in ShowIndex(null): an empty or vanished HeftIdOld takes the
        /// first branch, and an existing HeftIdOld differs from "" and takes the last.
        /// </summary>
        public void OnDocDeleted(object sender, DocChangedEventArgs args)
        {

            if (HeftId == args.UID)
            {
                HeftId = "";
                ShowIndex();
            }

        }
        #endregion

        #region protected
        /// <summary>
        /// Reloads the setting before returning it, so a change in the user context takes effect at
        /// the very next prompt.
        /// </summary>
        protected int GetAutosaveFlag()
        {
            LoadAutosaveSetting();
            return _nAutosaveSetting;
        }


        /// <summary>
        /// Gets the State of the doc
        /// </summary>
        /// <remarks>
        /// Over interface IUDInputMask
        /// Method is unused do implement the interface
        /// </remarks>
        /// <param name="docUID"></param>
        /// <returns></returns>
        public DocState GetDocState(string docUID)
        {
            // Returns a new default DocState and does not consult _docState or the docUID
            // argument.
            return new DocState();
        }
        #endregion

        #region Propertys


        private IErfassungMain _staticMainMask = null;
        private IExternFibu _ExternFibu = null;
        private string _sHeftId = null;
        private string _sHeftIdOld = null;
        private bool _bInGlobalSave = false;

        /// <summary>
        /// Autosave mode cached by LoadAutosaveSetting. Values other than 0, 1 and 2 fall through
        /// the switch statements: IsIdxSaveNeeded then returns NO, and the tab change neither saves
        /// nor prompts.
        /// </summary>
        protected int _nAutosaveSetting = 0;

        /// <summary>
        /// The index last passed to ShowIndex(idx), or null when no document is shown. The
        /// duplicate searches read their key values from it, and OnDocStateChanged completes it
        /// with default values.
        /// </summary>
        UDDocIndex _aktiveIndex = null;
        /// <summary>
        /// The document's ZIELARO and first-page creation date are cached by ShowIndex so that
        /// OnDocStateChanged can fill default values later without another database read. Both are
        /// reset on every ShowIndex call.
        /// </summary>
        private string _sDocDataZIELARO = "";
        private DateTime? _dtFirstPageFileCreation = null;
        private string _sAktMaskName = string.Empty;
        /// <summary>
        /// The state last applied by SetMaskEnabligFromDocState. It decides whether leaving a
        /// document prompts to save, whether tab changes move focus and whether OnDocStateChanged
        /// fills default values.
        /// </summary>
        private DocState _docState = new DocState();
        private System.ComponentModel.IContainer components = null;

        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;
        public event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible;      

        private bool _KontenNrValidation = false;

        /// <summary>
        /// Event when a Document State Was Changed
        /// </summary>
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;

        // Kontonummernvalidierung: UC setzen
        public bool KontenNrValidation
        {
            get
            {
                return _KontenNrValidation;
            }
            set
            {
                EnableKontoNrValidation(value);
            }
        }
        /// <summary>
        /// Helper Function to fire the DocStateChange Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FireDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            // Checked for null because raising an event with no subscribers would throw.
            if (DocStateChanged != null)
                DocStateChanged(sender, e);
        }

        // Kontonummernvalidierung: Je nach Instanz für Validation setzen
        protected virtual void EnableKontoNrValidation(bool value)
        {
            (_staticMainMask as UDFibuValidatableCtrl).KontenNrValidation = value;
            // Only the custom main mask is null-checked. The static main mask and the split mask
            // are cast and used directly, so this needs InitFibuErfassungsMasken to have run.
            if (_customMainMask != null)
                (_customMainMask as UDFibuValidatableCtrl).KontenNrValidation = value;
            (_udSplitMask as UDFibuValidatableCtrl).KontenNrValidation = value;
        }



        //Hold the current id when typed
        protected int _nCurrentKontoNr = 0;
        /// <summary>
        /// Collects the current selected account and returns the id.
        /// </summary>
        /// <returns>id of selected account. if nothing is selected 0 is returned</returns>
        public int CurrentKontoNr
        {
            get
            {
                // Every read calls CollectKontoFromMain first. The base version resets the value
                // to 0; overrides are expected to fill _nCurrentKontoNr from the active main mask.
                CollectKontoFromMain();
                return _nCurrentKontoNr;
            }
        }

        protected virtual void CollectKontoFromMain()
        {
            _nCurrentKontoNr = 0;
        }

        #endregion


        #region Infobereich -> Texteditor Zoomen

        public bool CorrectionModeEnabled
        {
            get { return _CorrectionModeEnabled; }
            set
            {
                _CorrectionModeEnabled = value;
                // Correction mode turns tooltips off and zoom and highlighting on, then pushes
                // these three settings to every child mask.
                if (_CorrectionModeEnabled)
                {
                    ToolTipEnabled = false;
                    ZoomToHighlightedText = true;
                    HighlightText = true;
                    UpdateOCRTransmitter();
                }
                else
                {
                    // Goes through the HighlightOnSelectionMode setter on purpose. With correction
                    // mode now off, that setter applies the stored highlight mode and pushes it to
                    // the masks.
                    HighlightOnSelectionMode = _HighlightOnSelectionMode;
                }
            }
        }

        public bool HighlightOnSelectionMode
        {
            get { return _HighlightOnSelectionMode; }
            set
            {
                _HighlightOnSelectionMode = value;
                // While correction mode is on, only the stored value changes. The masks keep the
                // correction settings until correction mode is switched off.
                if (!_CorrectionModeEnabled)
                {
                    ToolTipEnabled = _HighlightOnSelectionMode;
                    HighlightText = _HighlightOnSelectionMode;
                    ZoomToHighlightedText = false;
                    UpdateOCRTransmitter();
                }
            }
        }

        #endregion

        /// <summary>
        /// Chooses the save button captions. Example: appended-fields input plus RP_Eingabe gives
        /// "Zusatzfelder" on the masks and "Prüfen" on the appended control. Only RP_Eingabe gives
        /// "Prüfen" on both. Neither gives "Übernehmen" on both. Only appended input gives
        /// "Zusatzfelder" and "Übernehmen".
        /// </summary>
        protected void UpdateUserSaveButtonText(IErfassungMain udMainMask, IErfassungSplit udSplitMask, UDAppendFieldsCtrl udAppendFieldsCtrl1)
        {
            string sMaskButtonText = "Übernehmen";
            string sAppendButtonText = "Übernehmen";
            // Same condition that _udErfasMask_AfterUserSaveFormData uses to send the user from a
            // mask to the Zusatzfelder tab. This keeps the caption in line with what happens after
            // the save.
            bool appendedFieldsInput = Context.UserContext.Data.Appendedfields_Eingabe && Context.MandantContext.Data.HasAppendedFields && !Context.SystemContext.Data.ApendedFieldsInMask;
            if (appendedFieldsInput)
            {
                sMaskButtonText = "Zusatzfelder";
                if (Context.UserContext.Data.RP_Eingabe)
                    sAppendButtonText = "Prüfen";
            }
            else if (Context.UserContext.Data.RP_Eingabe)
            {
                sMaskButtonText = "Prüfen";
                sAppendButtonText = "Prüfen";
            }

            if (udMainMask != null)
                udMainMask.SetTextByUserSaveButton(sMaskButtonText);
            if (udSplitMask != null)
                udSplitMask.SetTextByUserSaveButton(sMaskButtonText);
            if (udAppendFieldsCtrl1 != null)
                udAppendFieldsCtrl1.SetTextByUserSaveButton(sAppendButtonText);
        }


        #region public Constructors
        /// <summary>
        /// Only the designer layout is built here. The mask controls are created later in Start, so
        /// members that use them are not ready right after construction.
        /// </summary>
        public UDGeneralInputMask()
        {
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, 0);

        }

        /// <summary>
        /// The order matters: the masks are built first, then the tab style and autosave setting
        /// are applied, and only outside the designer are the contexts, ExternFibu, validation and
        /// event handlers given to the masks that now exist.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            InitFibuErfassungsMasken();

            // In scan client mode the tab style changes and the first tab, Grunddaten, is
            // selected. ShowIndex also skips its tab switching in this mode.
            if (Context.SystemContext.Data.ScanClientModusUD)
            {
                utc_MASKS.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
                utc_MASKS.Tabs[0].Selected = true;
            }

            LoadAutosaveSetting();


            // Skipped in the designer, where no runtime contexts exist to hand to the masks.
            if (!DesignMode)
            {
                if (_customMainMask != null)
                {
                    ((UVComponent)_customMainMask).SetContext(Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
                    ((UDFibuValidatableCtrl)_customMainMask).ExternFibu = this.ExternFibu;
                    ((UDFibuValidatableCtrl)_customMainMask).KontenNrValidation = KontenNrValidation;
                }
                ((UVComponent)_staticMainMask).SetContext(Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
                ((UDFibuValidatableCtrl)_staticMainMask).ExternFibu = this.ExternFibu;
                ((UDFibuValidatableCtrl)_staticMainMask).KontenNrValidation = KontenNrValidation;
                ((UVComponent)_udSplitMask).SetContext(Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
                ((UDFibuValidatableCtrl)_udSplitMask).ExternFibu = this.ExternFibu;
                ((UDFibuValidatableCtrl)_udSplitMask).KontenNrValidation = KontenNrValidation;

                ((IPersonenKontenNrSelected)_customMainMask).PersonenKontenNrSelected += _staticMainMask_PersonenKontenNrSelected;

                // Only the visibility of the tab page is set here. ShowIndex later sets the
                // Zusatzfelder tab visibility from the client setting and from
                // ApendedFieldsInMask.
                _udAppendFieldsCtrl1.SetContext(Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
                this.utpc_AppendedFields.Visible = Context.MandantContext.Data.HasAppendedFields;

                // All masks report user saves to one handler, which decides the next step. The
                // custom main mask was already subscribed in InitFibuErfassungsMasken.
                _staticMainMask.AfterUserSaveFormData += _udErfasMask_AfterUserSaveFormData;
                _udSplitMask.AfterUserSaveFormData += _udErfasMask_AfterUserSaveFormData;
                _udAppendFieldsCtrl1.AfterUserSaveFormData += _udErfasMask_AfterUserSaveFormData;

                // Index changes from the individual masks are forwarded as this control's
                // IndexChanged, except while Save is running.
                _staticMainMask.IndexChanged += UDGeneralInputMask_IndexChanged;
                _udSplitMask.IndexChanged += UDGeneralInputMask_IndexChanged;
                _udAppendFieldsCtrl1.IndexChanged += UDGeneralInputMask_IndexChanged;

                // Both the custom and the static main mask report selected person accounts to the
                // same forwarding handler, so the event comes out whichever main mask is active.
                _staticMainMask.PersonenKontenNrSelected += _staticMainMask_PersonenKontenNrSelected;

                // At this point _udMainMask still references the custom main mask set by
                // InitFibuErfassungsMasken.
                UpdateUserSaveButtonText(_udMainMask, _udSplitMask, _udAppendFieldsCtrl1);
                // A client change resets the mask choice and empties the displayed document; see
                // MandantContext_MandantChanged.
                Context.MandantContext.MandantChanged += MandantContext_MandantChanged;


                // Lets the split mask clear the main mask's dirty flag. The handler always targets
                // the main mask that is current at that moment.
                _udSplitMask.ResetDirtyFlagMain += _udSplitMask_ResetDirtyFlagMain;
            }

        }

        /// <summary>
        /// _bInGlobalSave suppresses the per-mask events during Save, which raises one combined
        /// IndexChanged afterwards instead.
        /// </summary>
        private void UDGeneralInputMask_IndexChanged(object sender, DocumentIndexChangedEventArgs e)
        {
            if (!_bInGlobalSave && IndexChanged != null)
            {                
                SendeIndexChanged(sender, e.DocId, e.IndexDictionary);
            }

        }

        /// <summary>
        /// Passes on the original sender, so subscribers can tell which mask changed the index.
        /// </summary>
        private void SendeIndexChanged(object sender, string sDocId, Dictionary<string, string> indexDictionary)
        {           
            if (IndexChanged != null)
            {                
                IndexChanged(sender, new DocumentIndexChangedEventArgs(sDocId, indexDictionary));
            }
        }

        #endregion

        #region devides
        /// <summary>
        /// Builds the custom main mask, which is always present, and chooses the static main and
        /// split mask classes from the configured Fibu. Only the custom main mask is placed on the
        /// Grunddaten page here; the static main mask is swapped in later by SetNewMask.
        /// </summary>
        private void InitFibuErfassungsMasken()
        {
            Dralalio.Context.FIBU Fibu = Context.SystemContext.Data.Fibu;
            _customMainMask = new UDCustomerMainCtrl();
            _customMainMask.DocIndex = null;
            _customMainMask.ReadOnly = false;
            if (!(_customMainMask as UDCustomerMainCtrl).Visible) (_customMainMask as UDCustomerMainCtrl).Visible = true;
            (_customMainMask as ScrollableControl).AutoScroll = true;
            (_customMainMask as Control).Dock = System.Windows.Forms.DockStyle.Fill;
            (_customMainMask as Control).Font = new Font("microsoft sans serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, 0);
            (_customMainMask as Control).Location = new System.Drawing.Point(0, 0);
            (_customMainMask as Control).Name = "_udmainmaskdynaisch";
            
            (_customMainMask as Control).TabIndex = 1;
            (_customMainMask as UDFibuValidatableCtrl).ExternFibu = null;
            (_customMainMask as UDFibuValidatableCtrl).KontenNrValidation = false;
            (_customMainMask as UAOcrTransmitterCtrl).HighlightText = true;
            (_customMainMask as UAOcrTransmitterCtrl).Modul = UniarchModul.UD_Modul;
            (_customMainMask as UAOcrTransmitterCtrl).ToolTipEnabled = true;
            (_customMainMask as UAOcrTransmitterCtrl).ZoomToHighlightedText = false;
            // Subscribed here rather than in Start, because this instance is created here. Start
            // wires the other masks.
            _customMainMask.AfterUserSaveFormData += _udErfasMask_AfterUserSaveFormData;
            _customMainMask.IndexChanged += UDGeneralInputMask_IndexChanged;

            // DORRINEX and the default case both prefer the StaticCustomMask pair when a static
            // custom mask is configured and scan client mode is off. Otherwise each Fibu gets its
            // own main and split mask classes.
            switch (Fibu)
            {
                case Dralalio.Context.FIBU.DORRINEX:
                    if (!string.IsNullOrEmpty(Context.SystemContext.Data.StaticCustomMask) && !Context.SystemContext.Data.ScanClientModusUD)
                    {
                        _staticMainMask = new StaticCustomMaskMain();
                        _udSplitMask = new StaticCustomMaskSplit();
                    }
                    else
                    {
                        _staticMainMask = new UDAddMainMask();
                        _udSplitMask = new UDAddSplitMask();
                    }
                    break;
                case Dralalio.Context.FIBU.WACKER://Fibu = Wackler
                    _staticMainMask = new UDWACMainMask();
                    _udSplitMask = new UDWACSplitMask();
                    break;
                case Dralalio.Context.FIBU.ADATA://Fibu = datagroup
                    _staticMainMask = new UDAdataMainMask();
                    _udSplitMask = new UDAdataSplitMask();
                    break;
                case Dralalio.Context.FIBU.DATEV_ODER_OHNE_FIBU:
                // DATEV_ODER_OHNE_FIBU and any enum value not listed above end up here.
                default:
                    if (!string.IsNullOrEmpty(Context.SystemContext.Data.StaticCustomMask) && !Context.SystemContext.Data.ScanClientModusUD)
                    {
                        _staticMainMask = new StaticCustomMaskMain();
                        _udSplitMask = new StaticCustomMaskSplit();
                    }
                    else
                    {
                        _staticMainMask = new UDDatevMainMask();
                        _udSplitMask = new UDDatevSplitMask();
                    }
                    break;
            }


            // Configured like the custom mask, with no index loaded, editable, and with validation
            // and ExternFibu cleared until Start supplies the real values.
            _staticMainMask.DocIndex = null;
            _staticMainMask.ReadOnly = false;
            (_staticMainMask as ScrollableControl).AutoScroll = true;
            (_staticMainMask as Control).Dock = System.Windows.Forms.DockStyle.Fill;
            (_staticMainMask as Control).Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, 0);
            (_staticMainMask as Control).Location = new System.Drawing.Point(0, 0);
            (_staticMainMask as Control).Name = "_udMainMaskStat";
            (_staticMainMask as Control).Size = new Size(282, 616);
            (_staticMainMask as Control).TabIndex = 1;
            (_staticMainMask as UDFibuValidatableCtrl).ExternFibu = null;
            (_staticMainMask as UDFibuValidatableCtrl).KontenNrValidation = false;
            (_staticMainMask as UAOcrTransmitterCtrl).HighlightText = true;
            (_staticMainMask as UAOcrTransmitterCtrl).Modul = UniarchModul.UD_Modul;
            (_staticMainMask as UAOcrTransmitterCtrl).ToolTipEnabled = true;
            (_staticMainMask as UAOcrTransmitterCtrl).ZoomToHighlightedText = false;


            // The custom mask starts as the visible main mask. _sAktMaskName is still empty, so
            // the first SetNewMask call never takes its early return.
            _udMainMask = _customMainMask;


            utpc_BasicMask.Controls.Add(_udMainMask as Control);

            _udSplitMask.DocIndex = null;
            _udSplitMask.ReadOnly = false;
            // The split mask starts clean, so DirtyFlag and the save prompts do not fire before
            // any document is loaded.
            _udSplitMask.DirtyFlag = false;
            (_udSplitMask as ScrollableControl).AutoScroll = true;
            (_udSplitMask as Control).Dock = System.Windows.Forms.DockStyle.Fill;
            (_udSplitMask as Control).Font = new Font("Segoe UI", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, 0);
            (_udSplitMask as Control).Location = new System.Drawing.Point(0, 0);
            (_udSplitMask as Control).Name = "_udSplitMask";
            (_udSplitMask as Control).Size = new Size(282, 616);
            (_udSplitMask as Control).TabIndex = 0;
            (_udSplitMask as UDFibuValidatableCtrl).ExternFibu = null;
            (_udSplitMask as UDFibuValidatableCtrl).KontenNrValidation = false;
            (_udSplitMask as UAOcrTransmitterCtrl).HighlightText = true;
            (_udSplitMask as UAOcrTransmitterCtrl).Modul = UniarchModul.UD_Modul;
            (_udSplitMask as UAOcrTransmitterCtrl).ToolTipEnabled = true;
            (_udSplitMask as UAOcrTransmitterCtrl).ZoomToHighlightedText = false;


            // The split mask is hosted on its own tab page for the whole lifetime of the control;
            // only the main mask is ever swapped.
            utpc_SplitMask.Controls.Add(_udSplitMask as Control);


        }
        #endregion

        /// <summary>
        /// Returns null when the requested name equals the current non-blank _sAktMaskName.
        /// Otherwise it records the name, reloads the definition into the existing custom control
        /// and returns that same instance. Example: current "A", request "A" gives null; request
        /// "B" loads B into the same control.
        /// </summary>
        private IErfassungMain BuildCustomMask(string sAktBuMask)
        {
            if (!string.IsNullOrWhiteSpace(_sAktMaskName))
            {
                if (_sAktMaskName == sAktBuMask)
                {
                    return null;
                }
            }


            // The name is recorded before the definition loads, and SetNewMask writes the same
            // value again after swapping the controls.
            _sAktMaskName = sAktBuMask;


            ((UDCustomerMainCtrl)_customMainMask).SetNewMask(sAktBuMask);


            return _customMainMask;
        }

        #region Event Handling
        private void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            // The mask is switched back to the static main mask before ShowIndex runs, so the
            // emptied index goes into the mask that stays visible. The button captions are
            // refreshed for the new client's settings.
            SetNewMask("");
            UpdateSettings();
            HeftId = "";
            ShowIndex();
        }

        private void _udErfasMask_AfterUserSaveFormData(object sender, AfterUserSaveFormDataEventArgs e)
        {
            // True when the client uses appended fields that are entered in their own tab and the
            // save came from a main or split mask, not from the appended-fields control.
            bool appendedMandant = Context.MandantContext.Data.HasAppendedFields && Context.UserContext.Data.Appendedfields_Eingabe && !(sender is UDAppendFieldsCtrl) && !Context.SystemContext.Data.ApendedFieldsInMask;
            bool jump2RP = false;

            // With ADATA as the Fibu the check compares BELEGFELD2, and otherwise BELEGFELD1,
            // always together with BRUTTO and BELEGDATUM.
            if (Context.UserContext.Data.EnableDoublettenCheck)
            {
                DOUBLETTE[] doublettes = (Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.ADATA ? SucheDublettenAdata() : SucheDubletten());
                if (doublettes.Length > 0)
                {
                    Archive arc = new Archive(Context.UserContext);
                    DlgShowFromArc dlg = new DlgShowFromArc(doublettes.ToArray(), arc, false);
                    // Cancelling the duplicate dialog ends the handler early: no navigation, no
                    // jump and no KI_Learn event.
                    if ((dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
                    { return; }

                }
            }


            // With neither RP_Eingabe nor appended-field input, a normal save asks the host to go
            // to the next document. A local data save stays on the current one.
            if (!Context.UserContext.Data.RP_Eingabe && !appendedMandant)
            {
                if (!(e.IsLokalDataSave) && SearchNextVisible != null)
                {
                    SearchNextVisible(this, new SearchNextVisibleEventArgs(_udMainMask.DocIndex.DocUID));
                }
            }
            else if (appendedMandant)
            {

                // A save from the appended-fields control jumps only when RP_Eingabe is on. A save
                // from a main or split mask instead opens the Zusatzfelder tab so input continues
                // there.
                if (sender is UDAppendFieldsCtrl)
                {
                    jump2RP = Context.UserContext.Data.RP_Eingabe;
                }
                else
                    utc_MASKS.SelectedTab = utc_MASKS.Tabs["Zusatzfelder"];
            }
            else
                jump2RP = true;

            if (jump2RP)
            {
                JumpToRP();
            }

            // Raised after the routing above, with the current HeftId, for both navigation and
            // jump outcomes.
            if (KI_Learn != null)
            {
                KI_Learn(this, new KI_TriggerEventArgs(HeftId));
            }

        }

        /// <summary>
        /// Finds archived documents with the same BRUTTO, BELEGFELD1 and BELEGDATUM as
        /// _aktiveIndex, together with their A_NAME. ODBC binds the ? placeholders by position, so
        /// the three AddWithValue calls must stay in the order of the SQL text.
        /// </summary>
        private DOUBLETTE[] SucheDubletten()
        {
            List<DOUBLETTE> res = new List<DOUBLETTE>();
            try
            {
                using (OdbcConnection connection = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    connection.Open();
                    OdbcCommand command = new OdbcCommand("Select HEFT_ID, A_NAME from SYS_BU_MAIN_ARC join SYS_SUCHTAB ON SYS_SUCHTAB.UID_THIS = SYS_BU_MAIN_ARC.HEFT_ID " +
                                                        " where SYS_BU_MAIN_ARC.BRUTTO = ? AND SYS_BU_MAIN_ARC.BELEGFELD1 = ? AND SYS_BU_MAIN_ARC.BELEGDATUM = ?", connection);
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BRUTTO);
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BELEGFELD1);
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BELEGDATUM);
                    using (System.Data.Odbc.OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            res.Add(new DOUBLETTE(reader["HEFT_ID"].ToString(), reader["A_NAME"].ToString()));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including connection failures, yields an empty result, which the
                // caller treats as "no duplicates".
                res.Clear();
            }
            return res.ToArray();
        }

        /// <summary>
        /// Same query as SucheDubletten, but it matches on BELEGFELD2 instead of BELEGFELD1. The
        /// parameter order again follows the placeholders.
        /// </summary>
        private DOUBLETTE[] SucheDublettenAdata()
        {
            List<DOUBLETTE> res = new List<DOUBLETTE>();
            try
            {
                using (OdbcConnection connection = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    connection.Open();
                    OdbcCommand command = new OdbcCommand("Select HEFT_ID, A_NAME from SYS_BU_MAIN_ARC join SYS_SUCHTAB ON SYS_SUCHTAB.UID_THIS = SYS_BU_MAIN_ARC.HEFT_ID " +
                                                        " where SYS_BU_MAIN_ARC.BRUTTO = ? AND SYS_BU_MAIN_ARC.BELEGFELD2 = ? AND SYS_BU_MAIN_ARC.BELEGDATUM = ?", connection);
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BRUTTO);
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BELEGFELD2);
                    command.Parameters.AddWithValue("", _aktiveIndex.Sys_bu_MainRow.BELEGDATUM);
                    using (System.Data.Odbc.OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            res.Add(new DOUBLETTE(reader["HEFT_ID"].ToString(), reader["A_NAME"].ToString()));
                        }
                    }
                }
            }
            catch (Exception)
            {
                res.Clear();
            }
            return res.ToArray();
        }


        private void JumpToRP()
        {
            if (DoJumpToRP != null)
                DoJumpToRP(this, new EventArgs());
        }

        /// <summary>
        /// Virtual so derived masks can pass ExternFibu to extra controls. Besides the three
        /// validatable masks it also updates the appended-fields control.
        /// </summary>
        protected virtual void OnSetExternFibu()
        {
            (_staticMainMask as UDFibuValidatableCtrl).ExternFibu = ExternFibu;
            if (_customMainMask != null)
                (_customMainMask as UDFibuValidatableCtrl).ExternFibu = ExternFibu;
            (_udSplitMask as UDFibuValidatableCtrl).ExternFibu = ExternFibu;
            _udAppendFieldsCtrl1.ExternFibu = ExternFibu;
        }

        private void _udSplitMask_ResetDirtyFlagMain(object sender, EventArgs e)
        {
            // Acts on the currently shown main mask, static or custom.
            _udMainMask.ResetDirtyFlag();
        }
        #endregion
        #region public
        /// <summary>
        /// Only selections coming from a UDDataUI are handled. The old id is stored before the new
        /// one, so that ShowIndex can compare the two.
        /// </summary>
        public virtual void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            if (sender is UDDataUI)
            {
                HeftIdOld = HeftId;
                HeftId = args.SelectedDocUID;
                ShowIndex();
            }
        }
        #endregion

        #region Interfaces
        public void Save()
        {
            // Set for the duration of the saves so the individual masks' IndexChanged events are
            // swallowed by UDGeneralInputMask_IndexChanged.
            _bInGlobalSave = true;
            if (_udMainMask.DirtyFlag)
            {
                _udMainMask.Save();
            }

            if (_udSplitMask.DirtyFlag)
            {
                _udSplitMask.Save();
            }

            // The appended fields are saved only when their tab is visible, even though DirtyFlag
            // also counts a dirty appended-fields control when the tab is hidden.
            if (utc_MASKS.Tabs["Zusatzfelder"].Visible && _udAppendFieldsCtrl1.DirtyFlag)
            {
                _udAppendFieldsCtrl1.Save();
            }

            // Cleared before the combined event fires, so later per-mask changes are forwarded
            // again.
            _bInGlobalSave = false;

            if (IndexChanged != null)
            {
                // One event for the whole save, with the main mask's document UID and index
                // fields.
                IndexChanged(this, new DocumentIndexChangedEventArgs(_udMainMask.DocIndex.DocUID, _udMainMask.DocIndex.IndexFields));
            }
            if (KI_Learn != null)
            {
                KI_Learn(this, new KI_TriggerEventArgs(HeftId));
            }
 
        }

        /// <summary>
        /// Decision table: old "" and new "" clear the masks; old "" and new "B" load B; old "A"
        /// and new "B" load B; old "A" and new "" clear the masks; old "A" and new "A" does
        /// nothing.
        /// </summary>
        public virtual void ShowIndex()
        {
            // Computed first, because ShowIndex(idx) and SetMaskEnabligFromDocState both check
            // this tab's visibility.
            utc_MASKS.Tabs["Zusatzfelder"].Visible = Context.MandantContext.Data.HasAppendedFields && !Context.SystemContext.Data.ApendedFieldsInMask;

            //Wenn die alte _HeftId nicht mehr im udude ist auf leer setzten, (läuft z.B wenn man löscht oder archiviert). wird für zuständig lade logik benötigt
            if (!string.IsNullOrEmpty(HeftIdOld))
            {
                // If the previous document no longer exists, for example after deletion or
                // archiving, HeftIdOld is cleared, so the current HeftId is loaded even if it was
                // equal to the old id.
                CDocumentData cDocumentData = CDocument.GetDocumentData(Context.SystemContext.Data.GetBaseSystemContext(), HeftIdOld);

                if (cDocumentData == null)
                {
                    HeftIdOld = string.Empty;
                }
            }



            if (string.IsNullOrEmpty(HeftIdOld) && string.IsNullOrEmpty(HeftId))
            {
                ShowIndex(null);
            }
            else if (string.IsNullOrEmpty(HeftIdOld) && !string.IsNullOrEmpty(HeftId))
            {
                // A new UDDocIndex is filled from the database for HeftId and handed to
                // ShowIndex(idx).
                UDDocIndex idx = new UDDocIndex(Context.SystemContext);
                idx.LoadFromDB(Context.SystemContext, HeftId);
                ShowIndex(idx);

            }
            else if (HeftId != HeftIdOld && !Object.Equals(HeftId, HeftIdOld))
            {
                UDDocIndex idx = new UDDocIndex(Context.SystemContext);
                if (!string.IsNullOrEmpty(HeftId))
                {
                    idx.LoadFromDB(Context.SystemContext, HeftId);
                    ShowIndex(idx);
                }
                else
                {
                    ShowIndex(null);
                }
            }
        }


        /// <summary>
        /// Returns NO without prompting when the document is locked or read-only, or when no mask
        /// is dirty. Otherwise the autosave mode decides: 0 asks, 1 answers YES, 2 answers NO.
        /// </summary>
        private RetIsIdxSaveNeeded IsIdxSaveNeeded()
        {
            RetIsIdxSaveNeeded ret = RetIsIdxSaveNeeded.NO;
            // The prompt is raised only for documents that nobody is editing and only if any of
            // the three masks is dirty. For EditingState LOCKED or READONLY the masks are
            // locked, and this returns NO.
            if ((_docState.EditingState == UACommonUD.EditingState.NONE || _docState.EditingState == UACommonUD.EditingState.UNLOCKED) && (_udMainMask.DirtyFlag || _udSplitMask.DirtyFlag || _udAppendFieldsCtrl1.DirtyFlag))
            {
                switch (GetAutosaveFlag())
                {
                    case 0:

                        // A modal prompt owned by this control. Its answer maps to Cancel, NO or
                        // YES below.
                        DialogResult result = MessageBox.Show(this, "Erfassungsdaten wurden geändert. Speichern?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        switch (result)
                        {
                            case DialogResult.Cancel:
                            case DialogResult.Abort:
                                ret = RetIsIdxSaveNeeded.Cancel;
                                break;
                            case DialogResult.None:
                            case DialogResult.No:
                                ret = RetIsIdxSaveNeeded.NO;
                                break;
                            case DialogResult.OK:
                            case DialogResult.Yes:
                                ret = RetIsIdxSaveNeeded.YES;
                                break;
                        }
                        break;
                    case 1:
                        ret = RetIsIdxSaveNeeded.YES;
                        break;
                    case 2:
                        ret = RetIsIdxSaveNeeded.NO;
                        break;
                }
            }
            return ret;
        }

        protected enum EnFelderStatusType
        {
            AKTIVE = 0,
            PFLICHT = 1
        };

        /// <summary>
        /// Outcome of the save check: Cancel tells CanCancel's caller to stop the pending change,
        /// YES means save first, and NO means go ahead without saving.
        /// </summary>
        private enum RetIsIdxSaveNeeded
        {
            Cancel,
            YES,
            NO
        };


        /// <summary>
        /// Resets the cached document data, reads the document's status and default values over one
        /// connection, loads the index into every mask, refreshes the payment info over a second
        /// connection, then applies the lock state, focus and tab selection.
        /// </summary>
        public void ShowIndex(UDDocIndex idx)
        {
            // These caches are reset even for a null idx, so the duplicate check and
            // OnDocStateChanged never see values from the previous document.
            _aktiveIndex = idx;
            _sDocDataZIELARO = "";
            _dtFirstPageFileCreation = null;
            // Stays null when idx is null or no document data is found. In both cases the lock and
            // focus steps further down are skipped.
            DocState docState = null;

            if (idx != null)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    CDocumentData docData = UAManagement.Capture.Document.GetDocumentData(idx.DocUID, conn);
                    if (docData != null)
                    {
                        // Cached for OnDocStateChanged, which fills default values later without
                        // reopening a connection.
                        _dtFirstPageFileCreation = CDocument.GetFirstPageFileCreationDate(idx.DocUID, conn);
                        // An internal folder name that is already set takes priority over the
                        // document's ZIELARO.
                        if (string.IsNullOrEmpty(idx.FolderNameIntern))
                        {
                            idx.FolderNameIntern = docData.ZIELARO;
                        }
                        _sDocDataZIELARO = docData.ZIELARO;

                        ExportingState expState = ExportingState.NOT_EXPORTED;
                        // Export flags map as follows: FIBU=1 and DMS=1 give DMS_FIBU_EXPORTED, only
                        // FIBU=1 gives FIBU_EXPORTED, only DMS=1 gives DMS_EXPORTED, and anything else gives NOT_EXPORTED.
                        if (docData.STAT_EXP_FIBU == 1 && docData.STAT_EXP_DMS == 1)
                            expState = ExportingState.DMS_FIBU_EXPORTED;
                        else if (docData.STAT_EXP_FIBU == 1)
                            expState = ExportingState.FIBU_EXPORTED;
                        else if (docData.STAT_EXP_DMS == 1)
                            expState = ExportingState.DMS_EXPORTED;

                        // The raw status columns are cast directly to the state enums, so their
                        // numeric values must match the enum definitions.
                        docState = new DocState((ArchivingState)docData.STAT_ARC, expState, (EditingState)docData.STAT_GESP, (ThumbSLightState)docData.SIGNAL_STATE,(SEPA_State) docData.SEPA_STATE);
                        //ersete värte in den maske wenn noch niemsls angefasst worden ist und ein heftindex geladen wird
	

                        if (docState.EditingState == EditingState.NONE || docState.EditingState == EditingState.UNLOCKED)
                        {
                            // Defaults are filled only into editable documents, and the index is
                            // written back only when the completion reports a change.
                            if (CCapUDDocument.CompleteIndexWithDefaultValues(docData.ZIELARO, _dtFirstPageFileCreation, idx, Context.UserContext, UniarchModul.CAPTURE_MODUL))
                            {
                                idx.SaveToDB(Context.SystemContext);
                            }
                        }


                    }
                    else
                    {
                        // Without document data the stored state falls back to the default
                        // DocState, while the lock state of the masks is left unchanged.
                        _docState = new DocState();
                    }
                }

            }

            IErfassungMain prevMask = _udMainMask;
            // The main and split masks always receive the new index, including null to clear them.
            // The appended fields load only when their tab is visible.
            _udMainMask.DocIndex = idx;
            _udMainMask.LoadData();
            _udSplitMask.DocIndex = idx;
            _udSplitMask.LoadData();


            if (utc_MASKS.Tabs["Zusatzfelder"].Visible)
            {
                _udAppendFieldsCtrl1.DocIndex = idx;
                _udAppendFieldsCtrl1.LoadData();
            }

            using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                    CManageError manageError;
                    // Uses HeftId rather than idx.DocUID. Any error, or no payment information,
                    // hides the tab and clears the text.
                    UDDocEPCQRInfo udEpcqrInfo = UDDocEPCQR.Get(false, HeftId, conn, out manageError);
                    if (manageError == null && udEpcqrInfo != null)
                    {
                        this.uteZahlungsInfo.Text = udEpcqrInfo.GetZahlungsInfo().ToString();
                        utc_MASKS.Tabs["ZahlungsInfo"].Visible = true;
                    }
                    else
                    {
                        utc_MASKS.Tabs["ZahlungsInfo"].Visible = false;
                        this.uteZahlungsInfo.Text = "";
                    }
            }



            // Locks or unlocks the masks, and for editable documents sets focus and selection in
            // both masks.
            if (docState != null)
            {
                SetMaskEnabligFromDocState(docState);
                if (docState.EditingState == EditingState.NONE || docState.EditingState == EditingState.UNLOCKED)
                {
                    if (_udMainMask is UDErfassungBasicMain)
                    {
                        (_udMainMask as UDErfassungBasicMain).SetFocusAndSelection();
                    }
                    if (_udSplitMask is UDErfassungBasicSplit)
                    {
                        (_udSplitMask as UDErfassungBasicSplit).SetFocusAndSelection();
                    }
                }
            }

            // In scan client mode the selected tab is left alone.
            if (!Context.SystemContext.Data.ScanClientModusUD)
            {
                //Wenn index geladen wurde und das dokument einen split hat, Split anzeigen


                if (idx != null && idx.HasSplit)
                {

                    // For a document with splits the split tab is opened. The tab-changing handler
                    // then copies the main values into the split mask, because it reacts to the
                    // "Aufteilung" text.
                    utc_MASKS.SelectedTab = utc_MASKS.Tabs["SplitMask"];

                    //Fokus darf nicht bei jedem Indexwechsel gesetzt werden, da z.B die Vergütung hierdurch die Focussierung der 
                    //Suchergebnistabelle erfolglos durchführen mußte. Die Fokussierung muss an andere Stelle verlegt werden         
                }
                else
                {
                    // Evaluated before the main tab is selected. The main mask gets focus only if
                    // the main tab was already active and the document is editable, so index
                    // changes from other tabs do not steal focus.
                    bool setFocus = utc_MASKS?.SelectedTab?.Key == "MainMask" && docState != null && (docState.EditingState == EditingState.NONE || docState.EditingState == EditingState.UNLOCKED);
                    //Fokus darf nicht bei jedem Indexwechsel gesetzt werden, da z.B die Vergütung hierdurch die Focussierung der 
                    //Suchergebnistabelle erfolglos durchführen mußte. Die Fokussierung muss an andere Stelle verlegt werden                         
                    utc_MASKS.SelectedTab = utc_MASKS.Tabs["MainMask"];
                    if (setFocus) (_udMainMask as System.Windows.Forms.Control).Focus();
                }
            }
        }

        /// <summary>
        /// NONE and UNLOCKED unlock all masks, while LOCKED and READONLY lock them. Any other
        /// state keeps the current lock, but it is still stored in _docState.
        /// </summary>
        private void SetMaskEnabligFromDocState(DocState docState)
        {
            // Stored first, so that later checks see the new state even for editing states that
            // change no lock.
            _docState = docState;
            switch (docState.EditingState)
            {
                case EditingState.NONE:
                case EditingState.UNLOCKED:
                    if (_customMainMask != null)
                        _customMainMask.SetLockedState(false);
                    _staticMainMask.SetLockedState(false);
                    _udSplitMask.SetLockedState(false);
                    if (utc_MASKS.Tabs["Zusatzfelder"].Visible)
                    {
                        _udAppendFieldsCtrl1.SetLockedState(false);
                    }
                    break;
                case EditingState.LOCKED:
                case EditingState.READONLY:
                    if (_customMainMask != null)
                        _customMainMask.SetLockedState(true);
                    _staticMainMask.SetLockedState(true);
                    _udSplitMask.SetLockedState(true);
                    if (utc_MASKS.Tabs["Zusatzfelder"].Visible)
                    {
                        _udAppendFieldsCtrl1.SetLockedState(true);
                    }
                    break;
            }

        }

        /// <summary>
        /// Reaction when a Document State Change 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
        {
            if (args != null)
            {
                if (args.DocUID == HeftId)
                {
                    bool wasEditing = _docState.EditingState == EditingState.LOCKED;
                    SetMaskEnabligFromDocState(args.DocState);
                    if (_aktiveIndex != null)
                    {
                        if (wasEditing && (args.DocState.EditingState == EditingState.NONE || args.DocState.EditingState == EditingState.UNLOCKED))
                        {
                            // Unlike in ShowIndex, the completed index is only reloaded into the
                            // masks here and is not saved to the database.
                            CCapUDDocument.CompleteIndexWithDefaultValues(_sDocDataZIELARO, _dtFirstPageFileCreation, _aktiveIndex, Context.UserContext, UniarchModul.CAPTURE_MODUL);
                            _udMainMask.LoadData();
                            _udSplitMask.LoadData();
                            if (utc_MASKS.Tabs["Zusatzfelder"].Visible)
                            {
                                _udAppendFieldsCtrl1.LoadData();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        private void UDGeneralInputMask_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Virtual hook that is also called on a client change. The base version only refreshes the
        /// save button captions.
        /// </summary>
        public virtual void UpdateSettings()
        {

            UpdateUserSaveButtonText(_udMainMask, _udSplitMask, _udAppendFieldsCtrl1);


        }


        /// <summary>
        /// Copies this control's three display settings to every child transmitter, and also to the
        /// custom main mask when it is a transmitter.
        /// </summary>
        private void UpdateOCRTransmitter()
        {
            UpdateTransmitterSettings(_staticMainMask as UAOcrTransmitterCtrl);
            UpdateTransmitterSettings(_udSplitMask as UAOcrTransmitterCtrl);
            // For the appended-fields control, the inner dynamic panel is the transmitter, not the
            // control itself.
            UpdateTransmitterSettings(_udAppendFieldsCtrl1.maskDynamicPanal1);
            if (_customMainMask != null && _customMainMask is UAOcrTransmitterCtrl)
                UpdateTransmitterSettings(_customMainMask as UAOcrTransmitterCtrl);
        }


        private void UpdateTransmitterSettings(UAOcrTransmitterCtrl transmitterCtrl)
        {
            transmitterCtrl.ToolTipEnabled = ToolTipEnabled;
            transmitterCtrl.HighlightText = HighlightText;
            transmitterCtrl.ZoomToHighlightedText = ZoomToHighlightedText;

        }

        /// <summary>
        /// Toggles between the split and the main tab. From Zusatzfelder or Zahl. Info it goes to
        /// the split tab.
        /// </summary>
        public void ChangeActivTab()
        {
            if (!utc_MASKS.Tabs["SplitMask"].Selected)
                utc_MASKS.SelectedTab = utc_MASKS.Tabs["SplitMask"];
            else
                utc_MASKS.SelectedTab = utc_MASKS.Tabs["MainMask"];
        }

        public event EventHandler<EventArgs> DoJumpToRP;

        /// <summary>
        /// Returns three transmitters, or four when the custom main mask is a UAOcrTransmitterCtrl.
        /// </summary>
        public Dralalio.Common.IOcrTransmitter[] GetTransmitters()
        {
            List<IOcrTransmitter> res = new List<IOcrTransmitter>();
            res.Add(_staticMainMask as UAOcrTransmitterCtrl);
            res.Add(_udSplitMask as UAOcrTransmitterCtrl);
            res.Add(_udAppendFieldsCtrl1.maskDynamicPanal1);
            if (_customMainMask != null)
            {
                if (_customMainMask is UAOcrTransmitterCtrl)
                    res.Add(_customMainMask as UAOcrTransmitterCtrl);
            }


            return res.ToArray();
        }

        /// <summary>
        /// Always returns three collections: the static main mask, the split mask and the
        /// appended-fields panel. The custom main mask's controls are not included.
        /// </summary>
        public ControlCollection[] GetControllCollections4Zoom()
        {
            ControlCollection[] ret = new ControlCollection[3];
            ret[0] = (_staticMainMask as Control).Controls;
            ret[1] = (_udSplitMask as Control).Controls;
            ret[2] = _udAppendFieldsCtrl1.maskDynamicPanal1.Controls;
            return ret;
        }

        public void OnAktivStackChanged(object sender, StapelInfo newStackInfo)
        {
        }


        /// <summary>
        /// True when the current main mask, the split mask or the appended-fields control is dirty,
        /// regardless of whether the Zusatzfelder tab is visible.
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                bool flag = false;
                bool flagMain = _udMainMask.DirtyFlag;
                bool flagSplit = _udSplitMask.DirtyFlag;
                bool flagAppendFields = _udAppendFieldsCtrl1.DirtyFlag;
                flag |= flagMain || flagSplit || flagAppendFields;
                return flag;
            }
        }

        public void SetFixedAro(string sFixedARO)
        {
        }


        #region IUDInputMaskExt Member
        /// <summary>
        /// To set a new mask (when mueltiformatdoc was edited) and update the main mask accordingly
        /// </summary>
        /// <param name="sMaskName"></param>
        /// <returns>true when mask is changed</returns>
        public bool SetNewMask(string sMaskName)
        {
            if (!string.IsNullOrWhiteSpace(_sAktMaskName))
            {
                if (_sAktMaskName == sMaskName)
                    return true;
            }

            IErfassungMain aktMainMask = _udMainMask;

            if (string.IsNullOrWhiteSpace(sMaskName))
            {
                _udMainMask = _staticMainMask;
            }
            else
            {
                // The result of BuildCustomMask replaces _customMainMask, and a null result makes
                // this call report false.
                _customMainMask = BuildCustomMask(sMaskName);
                if (_customMainMask == null)
                    return false;
                _udMainMask = _customMainMask;
            }

            // Comparing type names means the controls are swapped only between the static and the
            // custom mask classes. Two custom mask names share one control, so no swap is needed.
            if (aktMainMask.GetType().Name != _udMainMask.GetType().Name)
            {
                // Suspends the tab control's updates so the remove and add appear as one change.
                utc_MASKS.BeginUpdate();

                utpc_BasicMask.Controls.Remove(aktMainMask as Control);
                utpc_BasicMask.Controls.Add(_udMainMask as Control);

                utc_MASKS.EndUpdate();
            }
            // Recorded even when no swap happened, so a repeated name returns early next time.
            _sAktMaskName = sMaskName;
            return true;
        }


        #endregion

        public event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

        /// <summary>
        /// Forwards the event with the original sender, whether it came from the custom or the
        /// static main mask.
        /// </summary>
        private void _staticMainMask_PersonenKontenNrSelected(object sender, PersonenKontenNrSelectedEventArgs e)
        {
            if (PersonenKontenNrSelected != null)
            {
                PersonenKontenNrSelected(sender, e);

            }

        }

        public event EventHandler<KI_TriggerEventArgs> KI_Learn;




        /// <summary>
        /// Dispatches on the tab Text, not its Key: "Aufteilung" is the SplitMask tab and
        /// "Grunddaten" is the MainMask tab. Other tabs do nothing.
        /// </summary>
        private void utc_MASKS_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
        {
            Infragistics.Win.UltraWinTabControl.UltraTabControl utc = sender as Infragistics.Win.UltraWinTabControl.UltraTabControl;
            switch (e.Tab.Text)
            {
                case ("Aufteilung"):
                    // The main mask writes its values into the index first, so the split mask
                    // completes itself from the current main input.
                    _udMainMask.SetIndexValues();

                    _udSplitMask.CompleteMaskFromMain();
                    if (_docState != null && (_docState.EditingState == EditingState.NONE || _docState.EditingState == EditingState.UNLOCKED))
                    {
                        if (_udSplitMask is UDErfassungBasicSplit)
                        {
                            (_udSplitMask as UDErfassungBasicSplit).SetFocusAndSelection();
                        }
                    }

                    break;
                case ("Grunddaten"):
                    // Leaving the split tab with unsaved split data follows the autosave mode.
                    // With mode 2 the data stays dirty, and nothing is saved.
                    if (_udSplitMask.DirtyFlag)
                    {
                        switch (GetAutosaveFlag())
                        {
                            case 0:
                                {
                                    // Only Yes and No are offered. No clears the split mask's
                                    // dirty flag without reloading, so the edits are dropped from
                                    // saving and are not prompted for again.
                                    DialogResult result = MessageBox.Show(this, "Aufteilerfassungsdaten wurden geändert. Speichern?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    switch (result)
                                    {
                                        case DialogResult.Cancel:
                                        case DialogResult.Abort:
                                        case DialogResult.No:
                                            _udSplitMask.DirtyFlag = false;
                                            break;
                                        case DialogResult.OK:
                                        case DialogResult.Yes:
                                            _udSplitMask.Save();
                                            break;
                                    }
                                }
                                break;
                            case 1:
                                _udSplitMask.Save();
                                break;
                            case 2:
                                break;
                        }
                    }
                    // Entering the main tab re-validates all its fields, but only when an index is
                    // loaded and the mask supports validation.
                    if (_udMainMask is UDFibuValidatableCtrl)
                    {
                        if (_udMainMask.DocIndex != null)
                            (_udMainMask as UDFibuValidatableCtrl).ValidateAllFields();
                    }

                    break;
                default:
                    return;
            }
        }


        private void utc_MASKS_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // No focus changes happen while the state is unknown, locked or read-only.
            if (_docState == null || _docState.EditingState == EditingState.LOCKED || _docState.EditingState == EditingState.READONLY)
                return;


            switch (e.Tab.Text)
            {
                case ("Aufteilung"):
                    (_udSplitMask as Control).Focus();
                    break;
                case ("Grunddaten"):
                    (_udMainMask as Control).Focus();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gives both masks focus and selection, and only for documents that can be edited.
        /// </summary>
        public void OnGeneralSected()
        {
            if (_docState != null)
            {
                if (_docState.EditingState == EditingState.NONE || _docState.EditingState == EditingState.UNLOCKED)
                {
                    if (_udMainMask != null && _udMainMask is UDErfassungBasicMain)
                    {
                        (_udMainMask as UDErfassungBasicMain).SetFocusAndSelection();
                    }
                    if (_udSplitMask != null && _udSplitMask is UDErfassungBasicSplit)
                    {
                        (_udSplitMask as UDErfassungBasicSplit).SetFocusAndSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Ignores extractions for other documents and empty position lists. The split tab is
        /// selected before adding, so the tab-changing handler first completes the split mask from
        /// the main mask.
        /// </summary>
        public void OnEInvoicePositionsExtracted(object sender, EInvoicePositionsExtractedArgs args)
        {
            if (args != null && args.Splits2Add.Length > 0 && args.HeftID == this._sHeftId)
            {

                utc_MASKS.SelectedTab = utc_MASKS.Tabs["SplitMask"];
                this._udSplitMask.AddSplitsFromERPositions(args.Splits2Add);
            }
        }

        /// <summary>
        /// Disposes designer components, then lets the base control dispose the children, including
        /// the masks added to the tab pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The four tabs have the keys MainMask, SplitMask, Zusatzfelder and
        /// ZahlungsInfo, which the code uses for lookups, while the tab-change handlers match on
        /// the displayed texts. The payment tab starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.utpc_BasicMask = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.utpc_SplitMask = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.utpc_AppendedFields = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.utc_Zahlungsinfo = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.uteZahlungsInfo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.utc_MASKS = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._udAppendFieldsCtrl1 = new UDAppendFieldsCtrl();
            this.utpc_AppendedFields.SuspendLayout();
            this.utc_Zahlungsinfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteZahlungsInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utc_MASKS)).BeginInit();
            this.utc_MASKS.SuspendLayout();
            this.SuspendLayout();
            // 
            // utpc_BasicMask
            // 
            this.utpc_BasicMask.Location = new System.Drawing.Point(1, 23);
            this.utpc_BasicMask.Name = "utpc_BasicMask";
            this.utpc_BasicMask.Size = new System.Drawing.Size(282, 616);
            // 
            // utpc_SplitMask
            // 
            this.utpc_SplitMask.Location = new System.Drawing.Point(-10000, -10000);
            this.utpc_SplitMask.Name = "utpc_SplitMask";
            this.utpc_SplitMask.Size = new System.Drawing.Size(282, 616);
            // 
            // utpc_AppendedFields
            // 
            this.utpc_AppendedFields.Controls.Add(this._udAppendFieldsCtrl1);
            this.utpc_AppendedFields.Location = new System.Drawing.Point(-10000, -10000);
            this.utpc_AppendedFields.Name = "utpc_AppendedFields";
            this.utpc_AppendedFields.Size = new System.Drawing.Size(282, 616);
            // 
            // utc_Zahlungsinfo
            // 
            this.utc_Zahlungsinfo.Controls.Add(this.uteZahlungsInfo);
            this.utc_Zahlungsinfo.Location = new System.Drawing.Point(-10000, -10000);
            this.utc_Zahlungsinfo.Name = "utc_Zahlungsinfo";
            this.utc_Zahlungsinfo.Size = new System.Drawing.Size(282, 616);
            // 
            // uteZahlungsInfo
            // 
            this.uteZahlungsInfo.AlwaysInEditMode = true;
            this.uteZahlungsInfo.Location = new System.Drawing.Point(16, 20);
            this.uteZahlungsInfo.Multiline = true;
            this.uteZahlungsInfo.Name = "uteZahlungsInfo";
            this.uteZahlungsInfo.ReadOnly = true;
            this.uteZahlungsInfo.Size = new System.Drawing.Size(249, 250);
            this.uteZahlungsInfo.TabIndex = 0;
            // 
            // utc_MASKS
            // 
            this.utc_MASKS.AllowTabClosing = false;
            this.utc_MASKS.Controls.Add(this.ultraTabSharedControlsPage1);
            this.utc_MASKS.Controls.Add(this.utpc_AppendedFields);
            this.utc_MASKS.Controls.Add(this.utpc_BasicMask);
            this.utc_MASKS.Controls.Add(this.utpc_SplitMask);
            this.utc_MASKS.Controls.Add(this.utc_Zahlungsinfo);
            this.utc_MASKS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utc_MASKS.Location = new System.Drawing.Point(0, 0);
            this.utc_MASKS.Name = "utc_MASKS";
            this.utc_MASKS.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.utc_MASKS.Size = new System.Drawing.Size(286, 642);
            this.utc_MASKS.TabIndex = 18;
            ultraTab1.Key = "MainMask";
            ultraTab1.TabPage = this.utpc_BasicMask;
            ultraTab1.Text = "Grunddaten";
            ultraTab2.Key = "SplitMask";
            ultraTab2.TabPage = this.utpc_SplitMask;
            ultraTab2.Text = "Aufteilung";
            ultraTab3.Key = "Zusatzfelder";
            ultraTab3.TabPage = this.utpc_AppendedFields;
            ultraTab3.Text = "Zusatzfelder";
            ultraTab4.Key = "ZahlungsInfo";
            ultraTab4.TabPage = this.utc_Zahlungsinfo;
            ultraTab4.Text = "Zahl. Info";
            ultraTab4.Visible = false;
            this.utc_MASKS.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.utc_MASKS.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.utc_MASKS_SelectedTabChanging);
            this.utc_MASKS.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.utc_MASKS_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(282, 616);
            // 
            // _udAppendFieldsCtrl1
            // 
            this._udAppendFieldsCtrl1.AllowOCRThreadExecution = true;
            this._udAppendFieldsCtrl1.DocIndex = null;
            this._udAppendFieldsCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._udAppendFieldsCtrl1.ExternFibu = null;
            this._udAppendFieldsCtrl1.HighlightText = true;
            this._udAppendFieldsCtrl1.KontenNrValidation = false;
            this._udAppendFieldsCtrl1.Location = new System.Drawing.Point(0, 0);
            this._udAppendFieldsCtrl1.Modul = UniarchModul.UD_Modul;
            this._udAppendFieldsCtrl1.Name = "_udAppendFieldsCtrl1";
            this._udAppendFieldsCtrl1.ReadOnly = false;
            this._udAppendFieldsCtrl1.Size = new System.Drawing.Size(282, 616);
            this._udAppendFieldsCtrl1.SuspendTextSelectedEvent = false;
            this._udAppendFieldsCtrl1.TabIndex = 0;
            this._udAppendFieldsCtrl1.ToolTipEnabled = true;
            this._udAppendFieldsCtrl1.ZoomToHighlightedText = false;
            // 
            // UDGeneralInputMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.utc_MASKS);
            this.Name = "UDGeneralInputMask";
            this.Size = new System.Drawing.Size(286, 642);
            this.Load += new System.EventHandler(this.UDGeneralInputMask_Load);
            this.utpc_AppendedFields.ResumeLayout(false);
            this.utc_Zahlungsinfo.ResumeLayout(false);
            this.utc_Zahlungsinfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteZahlungsInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utc_MASKS)).EndInit();
            this.utc_MASKS.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
