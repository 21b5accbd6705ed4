/*
 * A WinForms user control that hosts two tabbed child controls, an index-entry mask and a
 * goods-receipt grid (Wareneingang), and keeps both tied to the currently selected document id
 * (HeftId). Selection, modification, deletion and state-change notifications update HeftId and
 * HeftIdOld. ShowIndex then compares the pair to decide whether to reload the index from the
 * database, clear the display or only re-apply enabling. Dirty checks, saving and read-only state
 * cover both children, and save prompts follow the user's autosave setting (0 asks, 1 saves, 2
 * keeps edits unsaved). Events from the inner mask are relayed outward, but Start must run outside
 * design mode before any child event is wired and passed on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using UAManagement.Capture;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Bririvan.UDDataUICtrl;

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
    public partial class UCGeneralInputMask : UAOcrTransmitterCtrl, IUDInputMaskTab, IExternFibuProperty, IUDInputMaskExt
    {
        /// <summary>
        /// Set only for the duration of Save; Mask_IndexChanged checks it to drop the child's
        /// IndexChanged, so that Save raises a single IndexChanged at its end.
        /// </summary>
        private bool _bInGlobalSave;
        private bool _bCorrectionModeEnabled;
        private string _sHeftId;
        /// <summary>
        /// Previous document id. ShowIndex compares it with HeftId to choose between reloading,
        /// clearing and only re-enabling the GUI.
        /// </summary>
        private string _sHeftIdOld;
        private IExternFibu _ExternFibu;

        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private UltraTabControl utc_MASKS;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl utpc_BasicMask;
        private UltraTabPageControl utpc_SplitMask;
        /// <summary>
        /// This field and the one below mirror values that their setters also push into the inner
        /// mask.
        /// </summary>
        private bool _HighlightOnSelectionMode;
        private bool _KontenNrValidation;
        private UCInputMask _ucInputMask1;
        private UCWareneingangCtrl _ucWareneingangCtrl1;

        /// <summary>
        /// Event: Der bei diesem Forms aktuelle Vorgang hat sich geändert. Bei den gegebenen
        /// Eventargs lassen sich die vorgangsspezifischen Daten auslesen.
        /// </summary>
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;
        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;
        public event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;
        public event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible;
        /// <summary>
        /// Stored by SetFixedAro. ShowIndex passes only whether it is non-blank (whitespace counts
        /// as blank) as bFixedARO.
        /// </summary>
        private string _sFixedAro = string.Empty;
        /// <summary>
        /// Starts true and is recomputed by ShowIndex(UDDocIndex). It enables the goods-receipt
        /// grid there, and both children when ShowIndex finds the document id unchanged.
        /// </summary>
        private bool m_ReadOnly = true;
        /// <summary>
        /// Interpreted by IsIdxSaveNeeded: 0 prompts, 1 saves, 2 skips saving. Any other value
        /// yields NO without a prompt.
        /// </summary>
        protected int _nAutosaveSetting;


        public UCGeneralInputMask()
        {
            //
            // required designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// In design mode only the base start and the autosave load run, so the children get no
        /// context and no handlers and no child event is relayed.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            LoadAutosaveSetting();

            if (!DesignMode)
            {
                this._ucInputMask1.SetContext(UniarchModul.UNIDATA, Context.SystemContext, Context.UserContext, Context.MandantContext);
                this._ucWareneingangCtrl1.SetContext(UniarchModul.UNIDATA, Context.SystemContext, Context.UserContext, Context.MandantContext);
                this._ucInputMask1.IndexChanged += Mask_IndexChanged;
                this._ucInputMask1.AfterUserSaveFormData += Mask_AfterUserSaveFormData;
                // Both children's save events go to the same handler, so a save in either one
                // raises SearchNextVisible.
                this._ucWareneingangCtrl1.AfterUserSaveFormData += Mask_AfterUserSaveFormData;
                this._ucInputMask1.PersonenKontenNrSelected += _ucInputMask1_PersonenKontenNrSelected;
                this._ucWareneingangCtrl1.RowCountChanged += _ucWareneingangCtrl1_RowCountChanged;
            }
        }

        /// <summary>
        /// Returns two transmitters in a fixed order: the inner mask's dynamic field panel first,
        /// then the goods-receipt control.
        /// </summary>
        public IOcrTransmitter[] GetTransmitters()
        {
            return new List<IOcrTransmitter>(
            new IOcrTransmitter[] {
                _ucInputMask1._dynamicPanel, // Das Feld- Control
                _ucWareneingangCtrl1
            }).ToArray();
        }

        /// <summary>
        /// Relays the inner mask's event unchanged, keeping the child as sender.
        /// </summary>
        void _ucInputMask1_PersonenKontenNrSelected(object sender, PersonenKontenNrSelectedEventArgs e)
        {
            if (PersonenKontenNrSelected != null)
                PersonenKontenNrSelected.Invoke(sender, e);
        }

        #region event handling

        /// <summary>
        /// Always reports the inner mask's document UID, even when the goods-receipt control was
        /// the one that saved.
        /// </summary>
        private void Mask_AfterUserSaveFormData(object sender, EventArgs e)
        {
            if (SearchNextVisible != null)
                SearchNextVisible.Invoke(this, new SearchNextVisibleEventArgs(this._ucInputMask1.DocIndex.DocUID));
        }


        /// <summary>
        /// Events arriving during Save are dropped here because Save raises one IndexChanged of its
        /// own afterwards, carrying the full index fields.
        /// </summary>
        private void Mask_IndexChanged(object sender, DocumentIndexChangedEventArgs e)
        {
            if (_bInGlobalSave || null == IndexChanged)
                return;

            SendeIndexChanged(sender, e.DocId, e.IndexDictionary);
        }

        /// <summary>
        /// Saves only the children that are dirty. The inner mask captures its index before saving
        /// and has its dirty flag reset afterwards, while the goods-receipt control's flag is left
        /// to that control.
        /// </summary>
        public void Save()
        {
            this._bInGlobalSave = true;

            if (this._ucInputMask1.DirtyFlag)
            {
                this._ucInputMask1.getCapchedIndex();
                this._ucInputMask1.Save();
                this._ucInputMask1.ResetDirtyFlag();
            }

            if (this._ucWareneingangCtrl1.DirtyFlag)
            {
                this._ucWareneingangCtrl1.Save();
            }

            this._bInGlobalSave = false;

            // Raised after the global-save flag is cleared, and raised even when neither child was
            // dirty.
            if (IndexChanged != null)
                this.IndexChanged(this, new DocumentIndexChangedEventArgs(this._ucInputMask1.DocIndex.DocUID, this._ucInputMask1.DocIndex.IndexFields));
        }

        private void SendeIndexChanged(object sender, string sDocId, Dictionary<string, string> indexDictionary)
        {
            if (IndexChanged != null)
                IndexChanged(sender, new DocumentIndexChangedEventArgs(sDocId, indexDictionary));
        }
        #endregion

        #region IOpenibleFileControl-Members

        public string HeftId
        {
            get { return _sHeftId; }
            set { _sHeftId = value; }
        }

        public string HeftIdOld
        {
            get { return _sHeftIdOld; }
            set { _sHeftIdOld = value; }
        }

        /// <summary>
        /// Reacts only to selections coming from a UCDataUI. The current id is moved into HeftIdOld
        /// before the new id is stored and both are pushed to the inner mask, so ShowIndex sees the
        /// old/new pair and can decide whether to reload.
        /// </summary>
        public virtual void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            if (sender is UCDataUICtrl.UCDataUI)
            {
                this.HeftIdOld = this.HeftId;
                this.HeftId = args.SelectedDocUID;
                this._ucInputMask1.HeftId = this.HeftId;
                this._ucInputMask1.HeftIdOld = this.HeftIdOld;
                SetGuiEnabling(true);
                ShowIndex();
            }
        }

        #endregion

        #region IUDInputMaskExt Members

        public bool CorrectionModeEnabled
        {
            get { return this._bCorrectionModeEnabled; }
            set
            {
                _bCorrectionModeEnabled = value;
                this._ucInputMask1.CorrectionModeEnabled = this._bCorrectionModeEnabled;
            }
        }

        #endregion

        #region IUDInputMask-Members

        /// <summary>
        /// True when either child has unsaved changes.
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                return
                    this._ucInputMask1.DirtyFlag ||
                    this._ucWareneingangCtrl1.DirtyFlag;
            }
        }

        #endregion

        #region IExternFibuProperty Members

        /// <summary>
        /// Besides being forwarded to the inner mask, a non-null value makes ShowIndex run its
        /// ValidatorManager's field validation.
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
                this._ucInputMask1.ExternFibu = this._ExternFibu;
            }
        }

        public bool HighlightOnSelectionMode
        {
            get
            {
                return _HighlightOnSelectionMode;
            }
            set
            {
                _HighlightOnSelectionMode = value;
                this._ucInputMask1.HighlightOnSelectionMode = this._HighlightOnSelectionMode;
            }
        }

        public bool KontenNrValidation
        {
            get
            {
                return _KontenNrValidation;
            }
            set
            {
                _KontenNrValidation = value;
                this._ucInputMask1.KontenNrValidation = this._KontenNrValidation;
            }
        }

        #endregion

        #region ICancebleInputMask Members

        /// <summary>
        /// Returns true only when a document is selected and the user answers the save prompt with
        /// Cancel. With no selection it returns false without checking for changes. With autosave 1
        /// and a dirty child it saves and returns false.
        /// </summary>
        public bool CanCancel()
        {
            if (
                string.IsNullOrEmpty(HeftId)
                )
                return false;

            // The autosave setting decides whether this call prompts, saves silently or does
            // neither.
            RetIsIdxSaveNeeded retIsIdxSaveNeeded = IsIdxSaveNeeded();
            switch (retIsIdxSaveNeeded)
            {
                case RetIsIdxSaveNeeded.Cancel:
                    return true;

                case RetIsIdxSaveNeeded.NO:
                    break;
                case RetIsIdxSaveNeeded.YES:
                    Save();
                    break;
                default:
                    break;
            }
            return false;
        }
        #endregion

        #region IUCActivityTransmitter Members

        /// <summary>
        /// Result of the save decision: Cancel stops the caller's action, YES means save, NO means
        /// proceed without saving.
        /// </summary>
        public enum RetIsIdxSaveNeeded { Cancel, YES, NO };

        /// <summary>
        /// Resolves pending edits into a decision. Example: the mask is dirty and autosave is 0, so
        /// the user is prompted; clicking No gives NO. If nothing is dirty the result is NO without
        /// a prompt, whatever the setting.
        /// </summary>
        private RetIsIdxSaveNeeded IsIdxSaveNeeded()
        {
            RetIsIdxSaveNeeded Ret = RetIsIdxSaveNeeded.NO;
            // Re-read from the user context on every call, so changes to the user's setting apply
            // to the next check.
            int nAutosave = GetAutosaveFlag();
            if (this._ucInputMask1.DirtyFlag ||
                this._ucWareneingangCtrl1.DirtyFlag)
            {
                if (nAutosave == 1)
                {
                    Ret = RetIsIdxSaveNeeded.YES;
                }
                else if (nAutosave == 2)
                {
                    Ret = RetIsIdxSaveNeeded.NO;
                }
                else if (nAutosave == 0)
                {
                    DialogResult dlgRes = MessageBox.Show(this, "Erfassungsdaten wurden geändert. Speichern?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (dlgRes)
                    {
                        // Cancel and Abort both map to Cancel, OK and Yes to YES, None and No to
                        // NO; no other dialog result changes the default NO.
                        case DialogResult.Cancel:
                        case DialogResult.Abort:
                            Ret = RetIsIdxSaveNeeded.Cancel; break;

                        case DialogResult.OK:
                        case DialogResult.Yes:
                            Ret = RetIsIdxSaveNeeded.YES; break;

                        case DialogResult.None:
                        case DialogResult.No:
                            Ret = RetIsIdxSaveNeeded.NO; break;
                    }
                }
            }
            return Ret;
        }
        #endregion

        #region IChangingCancebleDisplayInformation Members

        /// <summary>
        /// Always returns a new default DocState, whatever docUID is passed.
        /// </summary>
        public DocState GetDocState(string docUID)
        {
            return new DocState();
        }

        public void OnAktivStackChanged(object sender, UAManagement.Capture.StapelInfo newSteckInfo)
        { }
        public void OnDocCreated(object sender, DocChangedEventArgs args)
        { }

        /// <summary>
        /// Only reacts when the deleted document is the current one. HeftIdOld is left as is, so
        /// ShowIndex takes either its both-empty branch or its changed-id branch, and in both the
        /// mask is shown with no index.
        /// </summary>
        public void OnDocDeleted(object sender, DocChangedEventArgs args)
        {
            if (HeftId == args.UID)
            {
                HeftId = "";
                this._ucInputMask1.HeftId = "";
                ShowIndex();
            }
        }

        /// <summary>
        /// CONTENT_CHANGED keeps the id, so LoadMaskData sets HeftIdOld equal to HeftId and
        /// ShowIndex normally only re-applies enabling. INDEX_CHANGED blanks HeftId first, which
        /// makes HeftIdOld empty, so ShowIndex takes the old-unknown branch and reloads from the
        /// database.
        /// </summary>
        public void OnDocModified(object sender, DocChangedEventArgs args)
        {
            if (args.UID == HeftId && (args).Action == CONTAINER_ACTION.CONTENT_CHANGED)
            {
                this.LoadMaskData(args.UID);
            }
            else if (args.UID == HeftId && args.Action == CONTAINER_ACTION.INDEX_CHANGED)
            {
                HeftId = "";
                this.LoadMaskData(args.UID);
            }
        }

        /// <summary>
        /// Updates only this control's ids, not the inner mask's HeftId and HeftIdOld.
        /// </summary>
        private void LoadMaskData(string sDocUID)
        {
            this.HeftIdOld = this.HeftId;
            this.HeftId = sDocUID;
            SetGuiEnabling(true);
            ShowIndex();
        }

        /// <summary>
        /// E: Prüft ob der Erfassungsmaks Eingebaußt werden kann
        /// </summary>
        public static bool GetEnabligStateFromDocState(EditingState editState, bool bDocReadOnly)
        {
            // Editable only when the document is not read-only and its state is UNLOCKED or
            // NONE; every other state locks the mask.
            return (!bDocReadOnly && (editState == EditingState.UNLOCKED || editState == EditingState.NONE));
        }

        /// <summary>
        /// Ignores null args and other documents. It reads the document on a fresh ODBC connection
        /// and acts only when the inner mask's read-only flag differs from the newly derived state.
        /// It then switches the flag and enabling, resolves pending edits, and rebuilds the DB
        /// fields and capture view.
        /// </summary>
        public void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
        {
            if (null == args)
                return;

            if (args.DocUID == this.HeftId)
            {
                // Stays false when no document data is found, so a missing document locks the
                // mask.
                bool bNeuEnableState = false;

                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    CDocumentData docData = Document.GetDocumentData(args.DocUID, conn);
                    if (null != docData)
                        bNeuEnableState = UCGeneralInputMask.GetEnabligStateFromDocState((EditingState)docData.STAT_GESP, docData.READ_ONLY);
                }

                // Example: the mask is read-only and the document is UNLOCKED and not READ_ONLY,
                // so the new enable state is true and the target read-only flag is false; they
                // differ, so the branch runs.
                if (this._ucInputMask1.GetReadOnlyFlag() != !bNeuEnableState)
                {
                    this._ucInputMask1.SetReadOnlyFlag(!bNeuEnableState);
                    this.SetGuiEnabling(bNeuEnableState);
                    // The save decision comes after the read-only switch. A NO answer refills the
                    // mask's fields and resets only the mask's dirty flag; Cancel keeps the
                    // current edits in place.
                    RetIsIdxSaveNeeded retIsIdxSaveNeeded = IsIdxSaveNeeded();
                    switch (retIsIdxSaveNeeded)
                    {
                        case RetIsIdxSaveNeeded.YES:
                            this.Save();
                            break;
                        case RetIsIdxSaveNeeded.NO:
                            this._ucInputMask1.FillFields();
                            this._ucInputMask1.ResetDirtyFlag();
                            break;
                        case RetIsIdxSaveNeeded.Cancel:
                            break;
                    }
                    this._ucInputMask1.UpdateDBFields();
                    this._ucInputMask1.BuildErfassung();
                }
            }
        }
        #endregion

        #region Component-Events

        /// <summary>
        /// Applies the same enable flag to both children.
        /// </summary>
        private void SetGuiEnabling(bool bEnable)
        {
            this._ucInputMask1.SetGuiEnabling(bEnable);
            this._ucWareneingangCtrl1.SetGuiEnabling(bEnable);
        }

        public void SetFixedAro(string sFixedARO)
        {
            _sFixedAro = sFixedARO;
            _ucInputMask1.SetFixedAro(_sFixedAro);
        }
        #endregion
        #region ShowIndex wird viermal aufgerufen!
        /// <summary>
        /// A HeftIdOld whose document no longer exists is cleared first, which sends the call into
        /// the reload branch. Field validation runs after every branch except the both-empty one,
        /// which returns early.
        /// </summary>
        public void ShowIndex()
        {
            if (
              !string.IsNullOrEmpty(HeftIdOld) &&
              CDocument.GetDocumentData(Context.SystemContext.Data.GetBaseSystemContext(), HeftIdOld) == null)
                this.HeftIdOld = string.Empty;

            UDDocIndex idx = null;

            // Both ids empty: the mask is shown with no index and no database read, and validation
            // is skipped by the return.
            if (string.IsNullOrEmpty(HeftIdOld) && string.IsNullOrEmpty(HeftId))
            {
                // Alter Vorgang ist unbekannt und neuer Vorgang ist unbekannt
                // -> Der Anwender hat einen Bereich ausgewählt, aber ohne Stapel, Beleg, Schein
                // Die alte GUI ausblenden. keine DB-Operation.	
                ShowIndex(idx);
                return;
            }
            else if ((string.IsNullOrEmpty(HeftIdOld) && !string.IsNullOrEmpty(HeftId)))
            {
                // Alter Vorgang = unbekannt und neuer Vorgang ist bekannt
                // -> Der  Dialog wurde neu geöffnet, noch war nichts ausgewählt.
                // Fülle die GUI mit dem neuen Vorgang
                idx = new UDDocIndex(Context.SystemContext);
                idx.LoadFromDB(Context.SystemContext, HeftId);
                ShowIndex(idx);
            }
            else if (!string.Equals(HeftId, HeftIdOld))
            {
                // Alter Vorgang hat nicht denselben Stapel wie der neue Vorgang
                // -> Der Anwender hat in einen anderen Stapel gedoppelt und gleich
                // eine Dokumentauswahl getätigt: Forms im Zustand speichern und neuen Stapel anzeigen.
                idx = new UDDocIndex(Context.SystemContext);

                if (!string.IsNullOrEmpty(HeftId))
                {
                    idx.LoadFromDB(Context.SystemContext, HeftId);
                    ShowIndex(idx);
                }
                else
                {
                    ShowIndex(null);
                }

                this._ucInputMask1.ResetDirtyFlag();
                this._ucWareneingangCtrl1.ResetDirtyFlag();
                _ucInputMask1.UpdateDBFields();
            }
            else
            {
                // Same id: nothing is reloaded, and enabling is re-applied from m_ReadOnly as
                // computed by the last ShowIndex(UDDocIndex).
                SetGuiEnabling(!m_ReadOnly);
            }

            //#219001 - Validierung danach ansetzen, da Felder im IdxForm nicht mehr verfügbar
            if (_ExternFibu != null)
            {
                _ExternFibu.ValidatorManager.ValidateFields();
            }
        }
        #endregion
        #region ShowIndex Versuch eines rumpfes fürs neue Steckbriefmodell

        /// <summary>
        /// m_ReadOnly is reset to true first, so a null idx leaves everything read-only with fields
        /// disabled. If the document data is missing, idx becomes null and the state counts as
        /// Empfang. Example: the document exists, is not an invoice folder, is UNLOCKED and not
        /// read-only, so bEnableFields is true and m_ReadOnly is false.
        /// </summary>
        public void ShowIndex(UDDocIndex idx)
        {
            CDocumentData sDocument = null;

            m_ReadOnly = true;
            bool bInEmpfang = false;
            bool bEnableFields = false;
            bool bFixedARO = (!string.IsNullOrWhiteSpace(_sFixedAro));

            if (idx != null)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    sDocument = Document.GetDocumentData(idx.DocUID, conn);

                    if (null == sDocument)
                        idx = null;
                }

                // im Zustand Empfang, keine Belege mit gelöschter Referenz - keine weiteren Änderungen
                bInEmpfang = (null == idx || UDDocIndex.IsRechnung(idx.FolderNameIntern));
                bEnableFields = null != sDocument && GetEnabligStateFromDocState((EditingState)sDocument.STAT_GESP, sDocument.READ_ONLY);
                m_ReadOnly = bInEmpfang || !bEnableFields;
            }

            #region UC_MASKS
            this._ucInputMask1.ShowIndex(idx, sDocument, bInEmpfang, bEnableFields, bFixedARO);
            #endregion

            // Initialized with HeftId rather than idx.DocUID, so it runs even when idx was null.
            this._ucWareneingangCtrl1.Init(HeftId);
            SetWareneingangTabHeader(this._ucWareneingangCtrl1.GetRowCount());
            this._ucWareneingangCtrl1.SetGuiEnabling(!m_ReadOnly);
        }

        private void _ucWareneingangCtrl1_RowCountChanged(object sender, UCWareneingangCtrl.WE_RowCountChangedArgs e)
        {
            SetWareneingangTabHeader(e.InitRowConter);
        }

        /// <summary>
        /// A missing "Wareneingang" tab is ignored. Example: 3 rows gives "Wareneingang(3)", while
        /// zero or fewer rows give the plain title.
        /// </summary>
        private void SetWareneingangTabHeader(int nRowCount)
        {
            UltraTab utab = this.utc_MASKS.Tabs["Wareneingang"];
            if (utab == null)
                return;
            if (nRowCount > 0)
            {
                utab.Text = string.Format("Wareneingang({0})", nRowCount.ToString());
            }
            else
            {
                utab.Text = "Wareneingang";
            }
        }
        #endregion

        public void UpdateSettings()
        {
            _ucInputMask1.UpdateSettings();
        }

        #region eigene Member

        /// <summary>
        /// Only the Wareneingang tab triggers a refresh; selecting Grunddaten does nothing.
        /// </summary>
        private void utc_MASKS_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            switch (e.Tab.Key)
            {
                case "Grunddaten":
                    break;
                case "Wareneingang":
                    this._ucWareneingangCtrl1.RefreshView();
                    break;
            }
        }


        /// <summary>
        /// Looks up the tab by key, does nothing if it is missing, and assigns Visible only when it
        /// changes.
        /// </summary>
        public void SetWareneingangVisible(bool bVisible)
        {
            UltraTab utab = this.utc_MASKS.Tabs["Wareneingang"];
            if (utab != null)
            {
                if (utab.Visible != bVisible)
                    utab.Visible = bVisible;
            }
        }

        #region Autosave Flag

        public void LoadAutosaveSetting()
        {
            this._nAutosaveSetting = Context.UserContext.Data.DocAutoSave_UC;
        }

        /// <summary>
        /// Reloads the setting before returning it, so the cached field is refreshed on every call.
        /// </summary>
        protected int GetAutosaveFlag()
        {
            LoadAutosaveSetting();
            return this._nAutosaveSetting;
        }
        #endregion
        #endregion
        #region Vom Komponentendesigner generierter Code

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on explicit disposal, before the base
            // class cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.utpc_BasicMask = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.utpc_SplitMask = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.utc_MASKS = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._ucInputMask1 = new Dralalio.UniCapture.UCInputMaskCtrl.UCInputMask();
			this._ucWareneingangCtrl1 = new Dralalio.UniCapture.UCInputMaskCtrl.UCWareneingangCtrl();
			this.utpc_BasicMask.SuspendLayout();
			this.utpc_SplitMask.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.utc_MASKS)).BeginInit();
			this.utc_MASKS.SuspendLayout();
			this.SuspendLayout();
			// 
			// utpc_BasicMask
			// 
			this.utpc_BasicMask.Controls.Add(this._ucInputMask1);
			this.utpc_BasicMask.Location = new System.Drawing.Point(1, 23);
			this.utpc_BasicMask.Name = "utpc_BasicMask";
			this.utpc_BasicMask.Size = new System.Drawing.Size(291, 473);
			// 
			// utpc_SplitMask
			// 
			this.utpc_SplitMask.Controls.Add(this._ucWareneingangCtrl1);
			this.utpc_SplitMask.Location = new System.Drawing.Point(-10000, -10000);
			this.utpc_SplitMask.Name = "utpc_SplitMask";
			this.utpc_SplitMask.Size = new System.Drawing.Size(291, 473);
			// 
			// utc_MASKS
			// 
			this.utc_MASKS.Controls.Add(this.ultraTabSharedControlsPage1);
			this.utc_MASKS.Controls.Add(this.utpc_BasicMask);
			this.utc_MASKS.Controls.Add(this.utpc_SplitMask);
			this.utc_MASKS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.utc_MASKS.Location = new System.Drawing.Point(0, 0);
			this.utc_MASKS.Name = "utc_MASKS";
			this.utc_MASKS.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.utc_MASKS.Size = new System.Drawing.Size(295, 499);
			this.utc_MASKS.TabIndex = 19;
			ultraTab1.Key = "Grunddaten";
			ultraTab1.TabPage = this.utpc_BasicMask;
			ultraTab1.Text = "Grunddaten";
			ultraTab2.Key = "Wareneingang";
			ultraTab2.TabPage = this.utpc_SplitMask;
			ultraTab2.Text = "Wareneingang";
			this.utc_MASKS.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this.utc_MASKS.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.utc_MASKS_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(291, 473);
			// 
			// _ucInputMask1
			// 
			this._ucInputMask1.AutoScroll = true;
			this._ucInputMask1.CorrectionModeEnabled = false;
			this._ucInputMask1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ucInputMask1.ExternFibu = null;
			this._ucInputMask1.HeftId = null;
			this._ucInputMask1.HeftIdOld = null;
			this._ucInputMask1.HighlightOnSelectionMode = false;
			this._ucInputMask1.HighlightText = true;
			this._ucInputMask1.KontenNrValidation = false;
			this._ucInputMask1.Location = new System.Drawing.Point(0, 0);
			this._ucInputMask1.MinimumSize = new System.Drawing.Size(272, 138);
			this._ucInputMask1.Modul = common_cs.UniarchModul.UNICAPTURE;
			this._ucInputMask1.Name = "_ucInputMask1";
			this._ucInputMask1.Size = new System.Drawing.Size(291, 473);
			this._ucInputMask1.SuspendTextSelectedEvent = false;
			this._ucInputMask1.TabIndex = 0;
			this._ucInputMask1.ToolTipEnabled = true;
			this._ucInputMask1.ZoomToHighlightedText = false;
			// 
			// _ucWareneingangCtrl1
			// 
			this._ucWareneingangCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ucWareneingangCtrl1.HighlightText = true;
			this._ucWareneingangCtrl1.Location = new System.Drawing.Point(0, 0);
			this._ucWareneingangCtrl1.Modul = common_cs.UniarchModul.UNICAPTURE;
			this._ucWareneingangCtrl1.Name = "_ucWareneingangCtrl1";
			this._ucWareneingangCtrl1.Size = new System.Drawing.Size(291, 473);
			this._ucWareneingangCtrl1.SuspendTextSelectedEvent = false;
			this._ucWareneingangCtrl1.TabIndex = 0;
			this._ucWareneingangCtrl1.ToolTipEnabled = true;
			this._ucWareneingangCtrl1.ZoomToHighlightedText = false;
			// 
			// UCGeneralInputMask
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.utc_MASKS);
			this.Name = "UCGeneralInputMask";
			this.Size = new System.Drawing.Size(295, 499);
			this.utpc_BasicMask.ResumeLayout(false);
			this.utpc_SplitMask.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utc_MASKS)).EndInit();
			this.utc_MASKS.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
        #endregion
	}
}
