/*
 * Hosts an editing mask for the index fields of one captured document and lets the user choose the
 * ARO whose field layout applies. Selecting or changing a document updates HeftId and HeftIdOld,
 * and ShowIndex loads a UDDocIndex from the database, reads the document state, resolves the ARO
 * and its write right, and fills m_lFieldDescriptions from the index. BuildErfassung then lays the
 * fields out as controls in _dynamicPanel. Edits mark m_bIndexChanged; getCapchedIndex copies
 * control texts back into the descriptions and _DocIndex, and Save writes the index and raises
 * IndexChanged. Field descriptions must be built before FillFields, and FillFields must run before
 * the mask is built or refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using common_cs;
using common_cs.ExtendedMessageBox;

using ErfassungControlUltra;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.Common.Interfaces;
using Dralalio.Context;
using Dralalio.Felder.Implementation.Controls;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UAContainerCtrl;
using Dralalio.UniCapture.UCDataUICtrl;
using Dralalio.Bririvan.UDDataUICtrl;

using UAManagement;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Capture;
using UAManagement.Fibu;

using UdlUtils;

using UDDocContainerUtils;

using Document = UAManagement.Capture.Document;
using DescriptionListItem = UAManagement.Archiv.DescriptionListItem;
using ErfassUltraTextEdit = ErfassungControlUltra.ErfassUltraTextEdit;

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
    public partial class UCInputMask :
        UAOcrTransmitterCtrl, IUDInputMaskTab, IExternFibuProperty, IUDInputMaskExt

    {
        #region Class fields

        #region Enums

        /// <summary>
        /// Status kinds for mask fields, numbered 0 and 1.
        /// </summary>
        protected enum EnFelderStatusType
        {
            AKTIVE = 0,
            PFLICHT = 1,
        }

        #endregion

        #region Integer constant

        /// <summary>
        /// Left and right pixel edges for the optional project field, taken in the constructor from
        /// the folder combo and ARO button so the inserted field spans the same width as that row.
        /// </summary>
        private int _nProjectFieldXa;
        private int _nProjectFieldXe;

        #endregion

        #region Private fields

        /// <summary>
        /// Index currently shown and edited. It is null whenever no document is loaded or the
        /// document row could not be read. getCapchedIndex and Save both work directly on its
        /// IndexFields dictionary.
        /// </summary>
        private UDDocIndex _DocIndex;
        private IExternFibu _ExternFibu;
        /// <summary>
        /// HeftId and HeftIdOld together decide in ShowIndex() whether a document must be reloaded
        /// or only re-enabled, so callers move the current id into HeftIdOld before assigning a new
        /// one.
        /// </summary>
        private string _sHeftId; // aktuelle Id des angezeigten Dokuments
        private string _sHeftIdOld; // Id des vorher angezeigten Dokuments
        protected Control _ActiveControl;
        private bool _bMaskEnabled = true;
        /// <summary>
        /// When non-empty, the folder combo and ARO button stay disabled and setAROfromHeftID
        /// forces this ARO onto the index instead of reading it.
        /// </summary>
        private string _sFixedAro = string.Empty;

        /// <summary>
        /// Current ARO key, its display text, and the mandant number and description found for it;
        /// setAro and setMandantInfo keep them in step when the ARO changes.
        /// </summary>
        private string m_strAktHeftID = "";
        private string m_strAktAro = "";
        private string m_strAktAroBesch = "";
        private string m_strARO_MandNr = "";
        private string m_strARO_MandBeschreibung = "";
        /// <summary>
        /// Starts true so the mask is read-only until a document state has been evaluated;
        /// UpdateDBFields and SetStandardFildValues do nothing while it is set.
        /// </summary>
        private bool m_ReadOnly = true;
        private bool _bIsRechnung;
        /// <summary>
        /// Mask control last entered, used by setValueActMaskElement to push an external value into
        /// it; setAro clears it because the controls are rebuilt.
        /// </summary>
        private Control m_ActMaskCtrl = null;

        /// <summary>
        /// m_bAutoMand is true when the ARO has a mandant number; m_bAroWritable holds the user's
        /// write right for the ARO as read from V_BENUTZERRECHTE.
        /// </summary>
        bool m_bAutoMand;
        bool m_bAroWritable;
        bool _KontenNrValidation = false;
        /// <summary>
        /// Field layout for the current ARO with the values shown; null before any ARO is set and
        /// after ShowIndex clears the mask.
        /// </summary>
        private List<Feldbeschreibung> m_lFieldDescriptions;
        private Dictionary<string, string> m_dictFoderFullNames;
        /// <summary>
        /// Maps a field name to the names of fields whose DependentOn lists it, so a change to the
        /// key field tells which dependent fields to recompute.
        /// </summary>
        private Dictionary<string, List<string>> m_dicDependencys = new Dictionary<string, List<string>>();
        /// <summary>
        /// Dirty flag for unsaved mask edits; set by value changes, F7 and getCapchedIndex, cleared
        /// after save, reload or discard.
        /// </summary>
        private bool m_bIndexChanged = false;
        /// <summary>
        /// True when the last mask build or update was not read-only, exposed through
        /// ArchiveAddable.
        /// </summary>
        private bool m_bArchiveAddable = false;
        #endregion

        #region Delegate definitions

        public delegate void ArchiveSelectedEventHandler(string ARO);

        public delegate void IdxFieldClickedEventHandler(object sender, string value);

        #endregion

        #region Event declarations

        /// <summary>
        /// Raised after the ARO selection changes and after every mask value change.
        /// </summary>
        public event EventHandler evArchiveReady;

        /// <summary>
        /// Raised with the current ARO key after the user confirms a choice in the ARO filter
        /// dialog.
        /// </summary>
        public event ArchiveSelectedEventHandler ArchiveSelected;

        public event IdxFieldClickedEventHandler IdxFieldClicked;
        /// <summary>
        /// Raised by Save after the index is written, carrying the document UID and the index field
        /// dictionary.
        /// </summary>
        public event EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs> IndexChanged;

        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;

        public event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible;

        public event EventHandler<System.EventArgs> AfterUserSaveFormData;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Computes the project field's horizontal range from the designer layout. With the combo
        /// at x=10 and width 220 its right edge is 230; the button at x=231 is 24 wide, so Xe = 230
        /// + 24 + (231 - 230) = 255, the button's right edge.
        /// </summary>
        public UCInputMask()
        {
            InitializeComponent();
            ucmbeFolders.ShowOverflowIndicator = true;
            ucmbeFolders.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);

            _nProjectFieldXa = ucmbeFolders.Location.X;
            int nFolderComboRight = ucmbeFolders.Location.X + ucmbeFolders.Size.Width;
            _nProjectFieldXe = nFolderComboRight + ubtnSelectAro.Size.Width + (ubtnSelectAro.Location.X - nFolderComboRight);
        }

        /// <summary>
        /// Runs once the control has its context: it sets up the dynamic panel, reads the autosave
        /// mode, resets the folder combo text and loads the folder list, and only then subscribes
        /// to context events so that those handlers never act on an uninitialised mask.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            _dynamicPanel.DefaultFocusControl = _ubtnSave;
            _dynamicPanel.SetContext(UniarchModul.UC, Context.SystemContext, Context.UserContext, Context.MandantContext);
            LoadAutosaveSetting();
            InitOldErfassungCtrlUltra();
            InitErfassung();
            Context.UserContext.PropertyAppliedByView += UserContext_PropertyAppliedByView;
            Context.MandantContext.MandantChanged += MandantContext_MandantChanged;
            Context.UserContext.UserAccessibleCapAROsChanged += Data_UserAccessibleCapAROsChanged;
            _dynamicPanel.PersonenKontenNrSelected += _dynamicPanel_PersonenKontenNrSelected;
        }

        /// <summary>
        /// A change in the user's accessible ARO list, or a mandant change below, reloads the
        /// folder combo through InitErfassung.
        /// </summary>
        private void Data_UserAccessibleCapAROsChanged(object sender, System.EventArgs e)
        {
            InitErfassung();
        }

        private void _dynamicPanel_PersonenKontenNrSelected(object sender, PersonenKontenNrSelectedEventArgs e)
        {
            FirePersKontoNrSelected(e.PersKontoNr);
        }

        private void MandantContext_MandantChanged(object sender, System.EventArgs e)
        {
            InitErfassung();
        }

        /// <summary>
        /// Only the project-field setting is handled. Since setFildsDescriptionList inserts or
        /// omits the project field and shifts every other field, the descriptions are rebuilt,
        /// refilled from the index (complex fields only when editable) and laid out again; with no
        /// current ARO an existing list is emptied and the save button is hidden.
        /// </summary>
        private void UserContext_PropertyAppliedByView(object sender, CContextPropertyAppliedEventArgs e)
        {
            if (e.PrpertyName == "UC_SHOW_PROJECT_FIELD")
            {
                if (string.IsNullOrEmpty(m_strAktAro) == false)
                {
                    setFildsDescriptionList();

                    if (m_ReadOnly)
                    {
                        FillFields();
                    }
                    else
                    {
                        FillFields();
                        FillComplexFields();
                    }

                    BuildErfassung();
                    _ubtnSave.Visible = true;
                    _ubtnSave.Enabled = _dynamicPanel.Enabled;
                }
                else if (m_lFieldDescriptions != null)
                {
                    m_lFieldDescriptions.Clear();
                    BuildErfassung();
                    _ubtnSave.Visible = false;
                }
            }
        }

        #endregion

        #region Interfaces

        #region IUDInputMask

        /// <summary>
        /// Plain accessor; assigning here does not refresh the mask, which only happens through
        /// ShowIndex.
        /// </summary>
        public UDDocIndex DocIndex
        {
            get
            {
                return _DocIndex;
            }

            set
            {
                _DocIndex = value;
            }
        }


        #endregion

        #region IExternFibuProperty

        public IExternFibu ExternFibu
        {
            get
            {
                return _ExternFibu;
            }

            set
            {
                _ExternFibu = value;
            }
        }

        #endregion

        #region IUDInputMask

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

        /// <summary>
        /// Reacts only to selections coming from a UCDataUI; the previous id is kept in HeftIdOld
        /// so ShowIndex() can tell whether the document actually changed.
        /// </summary>
        public virtual void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            if (sender is UCDataUI)
            {
                HeftIdOld = HeftId;
                HeftId = args.SelectedDocUID;
                SetGuiEnabling(true);
                ShowIndex();
            }
        }

        protected void FireIdxFieldClicked(object sender, string sValue)
        {
            if (IdxFieldClicked != null)
            {
                IdxFieldClicked(sender, sValue);
            }
        }

        protected void FireDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            if (DocStateChanged != null)
            {
                DocStateChanged(sender, e);
            }
        }

        /// <summary>
        /// Syncs control texts into the index first so the dirty flag is current. With changes,
        /// autosave mode 0 asks the user (Yes gives YES, No gives NO, Cancel gives Cancel), mode 1
        /// always saves and mode 2 always discards; any other mode value, or no changes, gives NO.
        /// </summary>
        private UCGeneralInputMask.RetIsIdxSaveNeeded IsIdxSaveNeeded()
        {
            UCGeneralInputMask.RetIsIdxSaveNeeded nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.NO;

            getCapchedIndex();
            if (m_bIndexChanged == true)
            {
                switch (this.GetAutosaveFlag())
                {
                    case 0:
                        switch (MessageBox.Show(this, "Erfassungsdaten wurden geändert. Speichern?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                            case DialogResult.OK:
                                nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.YES;
                                break;
                            case DialogResult.No:
                            case DialogResult.None:
                                nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.NO;
                                break;
                            case DialogResult.Abort:
                            case DialogResult.Cancel:
                                nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.Cancel;
                                break;
                        }
                        break;
                    case 1:
                        nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.YES;
                        break;
                    case 2:
                        nRet = UCGeneralInputMask.RetIsIdxSaveNeeded.NO;
                        break;
                }
            }

            return nRet;
        }

        /// <summary>
        /// Decides how to refresh from HeftId and HeftIdOld. An old id whose document no longer
        /// exists is treated as empty first. Both empty clears the mask; old empty and new set
        /// loads the new index; differing ids load or clear and reset the dirty flag; equal ids
        /// only reapply enabling from m_ReadOnly. External Fibu validation then runs in every case
        /// except both empty.
        /// </summary>
        public void ShowIndex()
        {
            if (string.IsNullOrEmpty(HeftIdOld) == false)
            {
                if (CDocument.GetDocumentData(Context.SystemContext.Data.GetBaseSystemContext(), HeftIdOld) == null)
                {
                    HeftIdOld = string.Empty;
                }
            }

            UDDocIndex idx = null;

            if (string.IsNullOrEmpty(HeftIdOld) && string.IsNullOrEmpty(HeftId))
            {
                ShowIndex(null);
                return;
            }

            if (string.IsNullOrEmpty(HeftIdOld) && string.IsNullOrEmpty(HeftId) == false)
            {
                idx = new UDDocIndex(Context.SystemContext);
                idx.LoadFromDB(Context.SystemContext, HeftId);
                ShowIndex(idx);
            }
            else if (string.Equals(HeftId, HeftIdOld) == false)
            {
                idx = new UDDocIndex(Context.SystemContext);
                if (string.IsNullOrEmpty(HeftId) == false)
                {
                    idx.LoadFromDB(Context.SystemContext, HeftId);
                    ShowIndex(idx);
                }
                else
                {
                    ShowIndex(null);
                }

                // After switching documents any earlier dirty state belongs to the old index, so
                // it is dropped before dependent fields are recomputed.
                m_bIndexChanged = false;
                UpdateDBFields();
            }
            else
            {
                SetGuiEnabling(!m_ReadOnly);
            }

            if (_ExternFibu != null)
            {
                _ExternFibu.ValidatorManager.ValidateFields();
            }
        }

        #endregion

        #region IUAContainerSaver

        /// <summary>
        /// For a Lieferschein fixed ARO, the heft-name field's text becomes HEFTNAME when it
        /// differs from the stored name, which is "Dokument" if none is stored. Text longer than 64
        /// characters is cut, so 70 characters store the first 64; text of one character or less
        /// resets HEFTNAME to "Dokument". An empty stored Lieferscheintext also receives the text
        /// when the mandant's UCTEXT_AUSWAHL is "0". The index is then written and IndexChanged is
        /// raised.
        /// </summary>
        public void Save()
        {
            if (_DocIndex != null)
            {
                if (common_cs.CHelpers.IsLieferschein(_sFixedAro))
                {
                    var firstFieldDescription = m_lFieldDescriptions.FirstOrDefault(f => f.ExtArt == (short)UATextFieldType_Enum.UATFT_HEFT_NAME);

                    if (firstFieldDescription != null)
                    {
                        string defaultHeftname = "Dokument";
                        if (_DocIndex.IndexFields.ContainsKey("HEFTNAME"))
                        {
                            defaultHeftname = _DocIndex.IndexFields["HEFTNAME"];
                        }

                        if (firstFieldDescription.szBeschreibung != defaultHeftname)
                        {
                            //Heftname
                            if (firstFieldDescription.szBeschreibung.Length > 1)
                            {
                                string dataHeftname = firstFieldDescription.szBeschreibung.Length > 64 ? firstFieldDescription.szBeschreibung.Substring(0, 64) : firstFieldDescription.szBeschreibung;
                                _DocIndex.SetIndexField("HEFTNAME", dataHeftname);

                                //Lieferscheintext
                                var ucTextTransferField = m_lFieldDescriptions.FirstOrDefault(f => f.szName.ToUpper() == "Lieferscheintext".ToUpper());
                                if (ucTextTransferField != null)
                                {
                                    if (_DocIndex.IndexFields.ContainsKey("Lieferscheintext") && this.Context.MandantContext.Data.UCTEXT_AUSWAHL == "0"
                                        && string.IsNullOrEmpty(_DocIndex.IndexFields["Lieferscheintext"]))
                                    {
                                        _DocIndex.SetIndexField("Lieferscheintext", firstFieldDescription.szBeschreibung);
                                    }
                                }
                            }
                            else
                            {
                                _DocIndex.SetIndexField("HEFTNAME", "Dokument");
                            }
                        }
                    }
                }

                _DocIndex.SaveToDB(Context.SystemContext);

                if (IndexChanged != null)
                {
                    IndexChanged(this, new Dralalio.UACommonUD.DocumentIndexChangedEventArgs(_DocIndex.DocUID, _DocIndex.IndexFields));
                }
            }
        }



        #endregion

        /// <summary>
        /// Remembers the requested state for later save-button updates. The folder combo and ARO
        /// button follow it only when no fixed ARO is set, so a fixed ARO keeps them disabled even
        /// for an editable document.
        /// </summary>
        internal void SetGuiEnabling(bool bEnabled)
        {
            _bMaskEnabled = bEnabled;
            _dynamicPanel.Enabled = bEnabled;
            _ubtnSave.Enabled = bEnabled;
            var bCtrFieldsEnabled = string.IsNullOrEmpty(_sFixedAro) && bEnabled;

            ucmbeFolders.Enabled = bCtrFieldsEnabled;
            ubtnSelectAro.Enabled = bCtrFieldsEnabled;
        }

        /// <summary>
        /// Resolves the document row for the index. A missing row drops the index so the mask is
        /// cleared, and otherwise the invoice flag and the enable state are derived from STAT_GESP
        /// and READ_ONLY before the detailed overload applies them.
        /// </summary>
        public void ShowIndex(UDDocIndex idx)
        {
            CDocumentData doc = null;
            bool bIsRechnung = false;
            bool bAllowToEnable = false;
            bool bFixedARO = (string.IsNullOrWhiteSpace(_sFixedAro) == false);

            if (idx != null)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    doc = Document.GetDocumentData(idx.DocUID, conn);
                    if (doc == null)
                    {
                        idx = null;
                    }
                }

                if (idx != null)
                {
                    bIsRechnung = UDDocIndex.IsRechnung(idx.FolderNameIntern);
                    bAllowToEnable = UCGeneralInputMask.GetEnabligStateFromDocState((EditingState)doc.STAT_GESP, doc.READ_ONLY);
                }
            }

            ShowIndex(idx, doc, bIsRechnung, bAllowToEnable, bFixedARO);
        }

        /// <summary>
        /// Applies a loaded index. Missing default values are filled from the document's target ARO
        /// and first-page creation date and written back at once if anything changed. Editing is
        /// allowed only for a non-invoice in an editable state, and m_ReadOnly records the
        /// opposite. ShowIndexOld then resolves the ARO and builds the fields. An empty index in
        /// correction mode puts focus on the folder combo so an ARO can be chosen first.
        /// </summary>
        internal void ShowIndex(UDDocIndex idx, CDocumentData docData, bool bIsRechnung, bool bAllowToEnable, bool bFixedARO)
        {
            _DocIndex = idx;
            _bIsRechnung = bIsRechnung;

            if (_DocIndex != null)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    if (docData != null)
                    {
                        var firstPageCreateDate = CDocument.GetFirstPageFileCreationDate(idx.DocUID, conn);

                        if (CCapUDDocument.CompleteIndexWithDefaultValues(docData.ZIELARO, firstPageCreateDate, idx, Context.UserContext, UniarchModul.UC))
                        {
                            idx.SaveToDB(this.Context.SystemContext);
                        }

                        // With a fixed ARO only the folder controls are locked here and the rest
                        // of the enabling is left as it was; otherwise the whole mask follows the
                        // invoice and state check.
                        if (bFixedARO && bAllowToEnable)
                        {
                            ucmbeFolders.Enabled = false;
                            ubtnSelectAro.Enabled = false;
                        }
                        else
                        {
                            SetGuiEnabling(!_bIsRechnung && bAllowToEnable);
                        }

                        m_ReadOnly = _bIsRechnung || bAllowToEnable == false;
                        ShowIndexOld(_DocIndex.DocUID);

                        if (_DocIndex.IndexFields != null && _DocIndex.IndexFields.Count == 0 && this.Context.UserContext.Data.UC_CORRECTION_MODE)
                        {
                            ucmbeFolders.Select();
                            this.ActiveControl = ucmbeFolders;
                        }
                    }
                    else
                    {
                        _DocIndex = null;
                    }
                }
            }

            // Covers both a null index passed in and one dropped for lack of document data: the
            // controls, current ARO and descriptions are reset and the combo shows the null entry.
            if (_DocIndex == null)
            {
                _dynamicPanel.Controls.Clear();
                this.m_strAktAro = "";
                this.m_lFieldDescriptions = null;
                SetGuiEnabling(false);
                ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
            }

            if (_ExternFibu != null)
            {
                _ExternFibu.ValidatorManager.ValidateFields();
            }
        }

        private static void SetMaskFields(UDDocIndex idx, Control.ControlCollection ControlsLokal)
        {
        }


        #region IUAContainerSaver

        public void OnDocCreated(object sender, DocChangedEventArgs args)
        {
        }

        /// <summary>
        /// CONTENT_CHANGED passes the same id, so ShowIndex() takes its equal-ids branch and only
        /// re-enables. RETRANSFER empties HeftId first, which makes HeftIdOld empty in LoadMaskData
        /// and forces a full reload of the same document.
        /// </summary>
        public void OnDocModified(object sender, DocChangedEventArgs args)
        {
            if (args.UID == HeftId && args.Action == CONTAINER_ACTION.CONTENT_CHANGED)
            {
                LoadMaskData(args.UID);
            }
            else if (args.UID == HeftId && args.Action == CONTAINER_ACTION.RETRANSFER)
            {
                HeftId = string.Empty;
                LoadMaskData(args.UID);
            }
        }

        private void LoadMaskData(string sDocUID)
        {
            HeftIdOld = HeftId;
            HeftId = sDocUID;
            SetGuiEnabling(true);
            ShowIndex();
        }

        /// <summary>
        /// Deleting the shown document clears HeftId; ShowIndex() then finds the ids different and
        /// shows no index.
        /// </summary>
        public void OnDocDeleted(object sender, DocChangedEventArgs args)
        {
            if (HeftId == args.UID)
            {
                HeftId = string.Empty;
                ShowIndex();
            }
        }

        /// <summary>
        /// Re-reads the shown document's state and acts only when the resulting read-only flag
        /// differs from the current one. Pending edits are then saved, discarded by refilling from
        /// the index, or kept on Cancel, before dependent fields are recomputed and the mask
        /// rebuilt with the new read-only setting.
        /// </summary>
        public virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
        {
            if (args != null && args.DocUID == HeftId)
            {
                bool bAllowToEnable = false;

                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    CDocumentData doc = Document.GetDocumentData(_DocIndex.DocUID, conn);
                    if (doc != null)
                    {
                        bAllowToEnable = UCGeneralInputMask.GetEnabligStateFromDocState((EditingState)doc.STAT_GESP, doc.READ_ONLY);
                    }
                }

                if (m_ReadOnly != (_bIsRechnung || bAllowToEnable == false))
                {
                    m_ReadOnly = _bIsRechnung || bAllowToEnable == false;
                    SetGuiEnabling(!m_ReadOnly);

                    switch (IsIdxSaveNeeded())
                    {
                        case UCGeneralInputMask.RetIsIdxSaveNeeded.YES:
                            Save();
                            m_bIndexChanged = false;
                            break;
                        case UCGeneralInputMask.RetIsIdxSaveNeeded.NO:
                            FillFields();
                            m_bIndexChanged = false;
                            break;
                        case UCGeneralInputMask.RetIsIdxSaveNeeded.Cancel:
                            break;
                    }

                    UpdateDBFields();
                    BuildErfassung();
                }
            }
        }

        #endregion

        public virtual void CheckActiveFields()
        {
        }

        internal void ResetDirtyFlag()
        {
            m_bIndexChanged = false;
        }

        public virtual void CheckPflichtFelder()
        {
        }

        /// <summary>
        /// Returns a new, default DocState regardless of the UID passed.
        /// </summary>
        public DocState GetDocState(string docUID)
        {
            DocState doc = new DocState();
            return doc;
        }

        /// <summary>
        /// Eventuelle Konto-Nr-Prüfung ein- bzw. ausschalten.
        /// </summary>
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
        /// Eventuelle Konto-Nr-Prüfung ein- bzw. ausschalten.
        /// </summary>
        /// <param name="value">
        /// true oder false -> KontenNummernValidierung soll stattfinden (true) oder soll nicht durchgeführt werden
        /// </param>
        protected virtual void EnableKontoNrValidation(bool value)
        {
            _KontenNrValidation = value;
        }

        /// <summary>
        /// Auswahlliste der Archivordner neu aufbauen
        /// </summary>
        public virtual void UpdateSettings()
        {
            InitErfassung();
        }

        /// <summary>
        /// Acts only when the selected ARO key differs from the current one. The combo is disabled
        /// while setAro reloads the field structure and values, then re-enabled and focused;
        /// evArchiveReady is raised in between.
        /// </summary>
        private void ucmbeFolders_SelectionChanged(object sender, System.EventArgs e)
        {
            if (ucmbeFolders.SelectedItem != null && (string.Equals(ucmbeFolders.SelectedItem.DataValue as string, m_strAktAro) == false))
            {
                ucmbeFolders.Enabled = false;
                setAro(ucmbeFolders.SelectedItem.DataValue as string);
                if (evArchiveReady != null)
                {
                    EventArgs EvArgs = new System.EventArgs();
                    evArchiveReady(this, EvArgs);
                }
                ucmbeFolders.Enabled = true;
                ucmbeFolders.Focus();
            }
        }

        /// <summary>
        /// Looks up the dialog's chosen ARO among the combo items, keeping the last match. With no
        /// match nIndexToSel stays 0, so the first item is selected; only an empty item list falls
        /// to setAro(""), which clears the mask. Setting SelectedIndex triggers SelectionChanged,
        /// which performs the actual ARO switch before ArchiveSelected reports m_strAktAro.
        /// </summary>
        private void ubtnSelectAro_Click(object sender, System.EventArgs e)
        {
            AROFilter dlgAroFilter = new AROFilter();
            dlgAroFilter.DictFoderFullNames = m_dictFoderFullNames;

            if (dlgAroFilter.ShowDialog() == DialogResult.OK)
            {
                int nIndexToSel = 0;
                string sARO_toSel = dlgAroFilter.SelectedAro;

                for (int i = 0; i < ucmbeFolders.Items.Count; i++)
                {
                    if (object.Equals(ucmbeFolders.Items[i].DataValue, sARO_toSel) == true)
                    {
                        nIndexToSel = i;
                    }
                }

                if (nIndexToSel > -1 && nIndexToSel < ucmbeFolders.Items.Count)
                {
                    ucmbeFolders.BeginUpdate();
                    ucmbeFolders.SelectedIndex = nIndexToSel;
                    ucmbeFolders.EndUpdate();
                }
                else
                {
                    setAro("");
                }

                if (ArchiveSelected != null)
                {
                    ArchiveSelected(m_strAktAro);
                }
            }
        }

        /// <summary>
        /// Control texts must be copied into the index before Save writes it; afterwards the dirty
        /// flag is cleared and AfterUserSaveFormData is raised.
        /// </summary>
        private void _ubtnSave_Click(object sender, System.EventArgs e)
        {
            getCapchedIndex();

            Save();

            m_bIndexChanged = false;
            if (AfterUserSaveFormData != null)
            {
                AfterUserSaveFormData(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Snapshot of the control being entered and its text at that moment, compared in
        /// feld_Leave.
        /// </summary>
        private class LastEnteredCtrl
        {
            public object CotrolObject { get; set; }

            public string TextValue { get; set; }
        }

        private LastEnteredCtrl _LastEneredControl = null;
        protected int _nAutosaveSetting;

        /// <summary>
        /// Records the entered control both for external value injection and for the text
        /// comparison on leaving.
        /// </summary>
        private void onMaskControl_Enter(object sender, EventArgs e)
        {
            m_ActMaskCtrl = sender as System.Windows.Forms.Control;

            _LastEneredControl = new LastEnteredCtrl()
            {
                CotrolObject = sender,
                TextValue = (sender as System.Windows.Forms.Control).Text
            };
        }
        /// <summary>
        /// Wert eines Maskenfelds wurde geändert
        /// </summary>
        /// <param name="sender">
        /// control -> Control, dass die Ereignisse verantwortet.
        /// </param>
        /// <param name="e">
        /// EventArgs
        /// </param>
        private void maskenObject_ValueChanged(object sender, System.EventArgs e)
        {
            m_bIndexChanged = true;
            if (evArchiveReady != null)
            {
                EventArgs EvArgs = new System.EventArgs();
                evArchiveReady(this, EvArgs);
            }
        }

        /// <summary>
        /// Maskenfeld wird verlassen
        /// </summary>
        /// <param name="sender">
        /// control -> Control, dass die Ereignisse verantwortet.
        /// </param>
        /// <param name="e">
        /// EventArgs
        /// </param>
        private void feld_Leave(object sender, System.EventArgs e)
        {
            // Kontofelder nur bei geändertem Text aktualisieren ==> Performance
            if ((sender is CErfUltraKontoCtrl == false)
                || ((sender is CErfUltraKontoCtrl)
                    && ((_LastEneredControl.CotrolObject as Control).Name == (sender as Control).Name)
                    && ((sender as Control).Text.ToString().Trim() != _LastEneredControl.TextValue.Trim())))
            {
                UpdateDBFields();
            }

            _LastEneredControl = null;
        }

        /// <summary>
        /// e.KeyData includes modifiers, so Shift+Tab does not match the Tab case and keeps its
        /// normal backward navigation. Plain Tab is marked handled and moves to the next usable
        /// field; Enter moves focus too but is not marked handled.
        /// </summary>
        private void Feld_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyData;

            switch (key)
            {
                case Keys.Tab:
                    if (e.Modifiers != Keys.Shift)
                    {
                        e.Handled = true;
                        SetFokusOnNextField(sender);
                    }

                    break;

                case Keys.Enter:
                    SetFokusOnNextField(sender);
                    break;
            }
        }

        /// <summary>
        /// Recomputes dependent fields for every field that has a control in the panel. It does
        /// nothing while read-only or when there are no field descriptions.
        /// </summary>
        internal void UpdateDBFields()
        {
            if (m_ReadOnly)
            {
                return;
            }

            if (m_lFieldDescriptions == null || m_lFieldDescriptions.Count <= 0)
            {
                return;
            }

            foreach (Feldbeschreibung fieldDescr in m_lFieldDescriptions)
            {
                if (_dynamicPanel.Controls.ContainsKey(fieldDescr.szName))
                {
                    this.UpdateDependentFields(_dynamicPanel.Controls[_dynamicPanel.Controls.IndexOfKey(fieldDescr.szName)]);
                }
            }
        }

        private void ucmbeFolders_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void ultraLabel2_Click(object sender, EventArgs e)
        {
        }

        public void OnAktivStackChanged(object sender, StapelInfo newSteckInfo)
        {
        }

        /// <summary>
        /// Reading this has a side effect: when not already dirty it syncs control texts into the
        /// index, which can set the flag.
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                if (m_bIndexChanged == false)
                {
                    getCapchedIndex();
                }
                return m_bIndexChanged;
            }
        }


        public void SetFixedAro(string sFixedARO)
        {
            _sFixedAro = sFixedARO;
        }

        public event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

        private void FirePersKontoNrSelected(long iPersKontoNr)
        {
            if (PersonenKontenNrSelected != null)
            {
                PersonenKontenNrSelected(this, new PersonenKontenNrSelectedEventArgs(iPersKontoNr));
            }
        }

        /// <summary>
        /// Copies the user's autosave mode for the capture module; GetAutosaveFlag reloads it on
        /// every call so a changed user setting applies to the next prompt.
        /// </summary>
        public void LoadAutosaveSetting()
        {
            _nAutosaveSetting = Context.UserContext.Data.DocAutoSave_UC;
        }

        protected int GetAutosaveFlag()
        {
            this.LoadAutosaveSetting();
            return _nAutosaveSetting;
        }

        /// <summary>
        /// Returns true only when the user chose Cancel in the save prompt, which asks the caller
        /// to stop. YES saves and returns false, NO discards and returns false, and with no
        /// document there is nothing to protect.
        /// </summary>
        public bool CanCancel()
        {
            if (String.IsNullOrEmpty(this.HeftId))
                return false;

            switch (this.IsIdxSaveNeeded())
            {
                case UCGeneralInputMask.RetIsIdxSaveNeeded.Cancel:
                    return true;
                case UCGeneralInputMask.RetIsIdxSaveNeeded.YES:
                    Save();
                    m_bIndexChanged = false;
                    return false;
                case UCGeneralInputMask.RetIsIdxSaveNeeded.NO:
                    return false;
            }

            return false;
        }

        internal bool GetReadOnlyFlag()
        {
            return m_ReadOnly;
        }

        internal void SetReadOnlyFlag(bool bReadOnly)
        {
            m_ReadOnly = bReadOnly;
        }

        internal bool  IsRechnung()
        {
            return _bIsRechnung;
        }

        #region Component Designer generated code 
        /// <summary>
        /// Lays out a single-column table of three rows: a fixed 54-pixel row with the folder
        /// label, combo and ARO button, a filling row for the dynamic field panel, and a fixed
        /// 45-pixel row with the save button. The panel's enter, leave, value-changed and key-down
        /// events are wired to the mask handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.fixPanel = new System.Windows.Forms.Panel();
            this.ubtnSelectAro = new Infragistics.Win.Misc.UltraButton();
            this.ucmbeFolders = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this._dynamicPanel = new Dralalio.UniCapture.UCInputMaskCtrl.MaskDynamicPanel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this._ubtnSave = new Infragistics.Win.Misc.UltraButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.fixPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 272F));
            this.tableLayoutPanel1.Controls.Add(this.fixPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._dynamicPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelBottom, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(272, 436);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // fixPanel
            // 
            this.fixPanel.Controls.Add(this.ubtnSelectAro);
            this.fixPanel.Controls.Add(this.ucmbeFolders);
            this.fixPanel.Controls.Add(this.ultraLabel2);
            this.fixPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixPanel.Location = new System.Drawing.Point(3, 3);
            this.fixPanel.Name = "fixPanel";
            this.fixPanel.Size = new System.Drawing.Size(266, 48);
            this.fixPanel.TabIndex = 7;
            // 
            // ubtnSelectAro
            // 
            this.ubtnSelectAro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnSelectAro.Location = new System.Drawing.Point(231, 21);
            this.ubtnSelectAro.Name = "ubtnSelectAro";
            this.ubtnSelectAro.Size = new System.Drawing.Size(24, 23);
            this.ubtnSelectAro.TabIndex = 7;
            this.ubtnSelectAro.Text = "...";
            this.ubtnSelectAro.Click += new System.EventHandler(this.ubtnSelectAro_Click);
            // 
            // ucmbeFolders
            // 
            this.ucmbeFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ucmbeFolders.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.ucmbeFolders.Location = new System.Drawing.Point(10, 21);
            this.ucmbeFolders.Name = "ucmbeFolders";
            this.ucmbeFolders.NullText = "Auswahl...";
            this.ucmbeFolders.ShowOverflowIndicator = true;
            this.ucmbeFolders.Size = new System.Drawing.Size(220, 21);
            this.ucmbeFolders.TabIndex = 6;
            this.ucmbeFolders.Text = "Auswahl...";
            this.ucmbeFolders.SelectionChanged += new System.EventHandler(this.ucmbeFolders_SelectionChanged);
            this.ucmbeFolders.ValueChanged += new System.EventHandler(this.ucmbeFolders_ValueChanged);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(10, 5);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel2.TabIndex = 5;
            this.ultraLabel2.Text = "Archivordner";
            this.ultraLabel2.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.ultraLabel2.Click += new System.EventHandler(this.ultraLabel2_Click);
            // 
            // _dynamicPanel
            // 
            this._dynamicPanel.AutoScroll = true;
            this._dynamicPanel.AutoSize = true;
            this._dynamicPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._dynamicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dynamicPanel.HighlightText = true;
            this._dynamicPanel.Location = new System.Drawing.Point(3, 57);
            this._dynamicPanel.MinimumSize = new System.Drawing.Size(266, 46);
            this._dynamicPanel.Modul = common_cs.UniarchModul.UC_Z_Input;
            this._dynamicPanel.Name = "_dynamicPanel";
            this._dynamicPanel.Size = new System.Drawing.Size(266, 331);
            this._dynamicPanel.TabIndex = 0;
            this._dynamicPanel.ToolTipEnabled = true;
            this._dynamicPanel.ZoomToHighlightedText = false;
            this._dynamicPanel.MaskControl_Leave += new System.EventHandler(this.feld_Leave);
            this._dynamicPanel.MaskControl_Enter += new System.EventHandler(this.onMaskControl_Enter);
            this._dynamicPanel.MaskControl_ValueChanged += new System.EventHandler(this.maskenObject_ValueChanged);
            this._dynamicPanel.MaskenControl_KeyDown += new System.Windows.Forms.KeyEventHandler(this.Feld_KeyDown);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this._ubtnSave);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(3, 394);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(266, 39);
            this.panelBottom.TabIndex = 8;
            // 
            // _ubtnSave
            // 
            this._ubtnSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._ubtnSave.Location = new System.Drawing.Point(87, 8);
            this._ubtnSave.Name = "_ubtnSave";
            this._ubtnSave.Size = new System.Drawing.Size(80, 23);
            this._ubtnSave.TabIndex = 0;
            this._ubtnSave.Text = "Übernehmen";
            this._ubtnSave.Click += new System.EventHandler(this._ubtnSave_Click);
            // 
            // UCInputMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(272, 138);
            this.Name = "UCInputMask";
            this.Size = new System.Drawing.Size(272, 436);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.fixPanel.ResumeLayout(false);
            this.fixPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel fixPanel;
        private Infragistics.Win.Misc.UltraButton ubtnSelectAro;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucmbeFolders;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        public MaskDynamicPanel _dynamicPanel;
        private System.Windows.Forms.Panel panelBottom;
        private Infragistics.Win.Misc.UltraButton _ubtnSave;

        #endregion

        #region Dispose

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion

        #region .dll imports

        [DllImport("commonVALLERA.dll")]
        private static extern string getTMP();

        #endregion
        /// <summary>
        /// True when the last BuildErfassung or UpdateGuiFields ran with a writable ARO on an
        /// editable document.
        /// </summary>
        public bool ArchiveAddable
        {
            get
            {
                return m_bArchiveAddable;
            }
        }

        public string CurrentARO { get { return m_strAktAro; } }

        public string StrAktHeftID { get { return m_strAktHeftID; } }

        #region init-Methode

        private void InitOldErfassungCtrlUltra()
        {
            ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
        }

        #endregion
        private bool isDesignMode()
        {
            return DesignMode;
        }

        /// <summary>
        /// Loads the sorted field list for the current ARO from the user context, adding each
        /// entry's Clone() result to the mask's own list. With the project field enabled, a field
        /// spanning y 10 to 54 is inserted first and every other field is pushed down by 54, so a
        /// field at ya=20 moves to 74. The dependency map is rebuilt from the final list.
        /// </summary>
        private void setFildsDescriptionList()
        {
            m_lFieldDescriptions = new List<Feldbeschreibung>();
            foreach (Feldbeschreibung feldBesch in this.Context.UserContext.Data.GetFildsDescriptionListSorted(m_strAktAro))
            {
                m_lFieldDescriptions.Add(feldBesch.Clone() as Feldbeschreibung);
            }

            if (this.Context.UserContext.Data.UC_ShowProjectField == true)
            {
                int cProjectFieldHeigh = 44;
                int cUpperTmpPos = 10; //Mindestpuffer zum oberen Rand
                Feldbeschreibung ProjectField = new Feldbeschreibung();

                ProjectField.xa = this._nProjectFieldXa;
                ProjectField.xe = this._nProjectFieldXe;
                ProjectField.ya = cUpperTmpPos;
                ProjectField.ye = cUpperTmpPos + cProjectFieldHeigh;
                ProjectField.art = (short)ControlArt.PROJECT;
                ProjectField.ExtArt = (short)ControlArt.PROJECT;
                ProjectField.szName = "SYS_PRUEF_PRJ_NAME";

                foreach (Feldbeschreibung field in m_lFieldDescriptions)
                {
                    field.ya = field.ya + ProjectField.ye;
                    field.ye = field.ye + ProjectField.ye;
                }

                m_lFieldDescriptions.Insert(0, ProjectField);
            }

            m_dicDependencys = UCInputMask.GetFielsDependencysDic(m_lFieldDescriptions);
        }

        /// <summary>
        /// Inverts the DependentOn lists into a lookup by the field depended on. A field "B" with
        /// DependentOn ["A"] and a field "C" with ["A"] give {"A": ["B", "C"]}; fields with no
        /// dependencies add nothing.
        /// </summary>
        public static Dictionary<string, List<string>> GetFielsDependencysDic(List<Feldbeschreibung> lFieldDescriptions)
        {
            var dicDependencys = new Dictionary<string, List<string>>();
            foreach (Feldbeschreibung field in lFieldDescriptions)
            {
                if (field.DependentOn.Count != 0)
                {
                    foreach (string strDependsOn in field.DependentOn)
                    {
                        if (dicDependencys.ContainsKey(strDependsOn))
                        {
                            dicDependencys[strDependsOn].Add(field.szName);
                        }
                        else
                        {
                            List<string> dependencyList = new List<string>();
                            dependencyList.Add(field.szName);
                            dicDependencys.Add(strDependsOn, dependencyList);
                        }
                    }
                }
            }

            return dicDependencys;
        }

        /// <summary>
        /// Counts the index rows other than SYS_ARO stored for the document. When there are none,
        /// the in-memory index is cleared so no leftover values are shown, and the field
        /// descriptions are then filled from the index, with any failure reported in a message box.
        /// </summary>
        internal void FillFields()
        {
            CManageError fillFieldError = null;

            // clean up existing Fields
            if (string.IsNullOrEmpty(_sHeftId) == false)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    OdbcCommand cmd = new OdbcCommand("select count(HEFT_ID) from SYS_INDEX where HEFT_ID =? and NAME <> 'SYS_ARO'", conn);
                    cmd.Parameters.AddWithValue("", _sHeftId);
                    object oRet = cmd.ExecuteScalar();
                    if (oRet != null)
                    {
                        int iCount;
                        if (int.TryParse(oRet.ToString(), out iCount))
                        {
                            if (iCount == 0)
                            {
                                _DocIndex.IndexFields.Clear();
                            }
                        }
                    }
                }
            }

            fillFieldError = FillFieldDescriptions(m_lFieldDescriptions, _DocIndex.IndexFields);

            if (fillFieldError != null)
            {
                MessageBox.Show(fillFieldError.ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region ProcessCmdKey

        /// <summary>
        /// F7 loads default values into the mask. The dirty flag is set after
        /// SetStandardFildValues, which itself clears it, so the applied defaults count as unsaved.
        /// Returning false without calling base reports the key as not processed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F7)
            {
                this.SetStandardFildValues();
                m_bIndexChanged = true;
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// Reloads the index from the database and applies the defaults for the currently selected
        /// ARO, not the document's stored target ARO; the result stays in memory until saved. It
        /// then recomputes enabling and read-only exactly as ShowIndex does, refills and rebuilds
        /// the mask, and revalidates. It does nothing while read-only, without a current ARO or
        /// without a document id.
        /// </summary>
        private void SetStandardFildValues()
        {
            if (m_ReadOnly == true)
            {
                return;
            }

            UDDocIndex idx = null;

            idx = new UDDocIndex(Context.SystemContext);

            if (string.IsNullOrEmpty(m_strAktAro) == true)
            {
                return;
            }

            if (string.IsNullOrEmpty(HeftId) == true)
            {
                return;
            }

            idx.LoadFromDB(Context.SystemContext, HeftId);

            _DocIndex = idx;

            if (_DocIndex != null)
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    CDocumentData doc = Document.GetDocumentData(idx.DocUID, conn);

                    if (doc != null)
                    {
                        var firstPageCreateDate = CDocument.GetFirstPageFileCreationDate(idx.DocUID, conn);
                        UCInputMask.SetDefaultValuesInIndexObject(m_strAktAro, firstPageCreateDate, idx, Context.UserContext, UniarchModul.UC);

                        bool bIsRechnung = UDDocIndex.IsRechnung(idx.FolderNameIntern);
                        bool bAllowToEnable = UCGeneralInputMask.GetEnabligStateFromDocState((EditingState)doc.STAT_GESP, doc.READ_ONLY);
                        if (string.IsNullOrWhiteSpace(_sFixedAro) == false && bAllowToEnable)
                        {
                            ucmbeFolders.Enabled = false;
                            ubtnSelectAro.Enabled = false;
                        }
                        else
                        {
                            SetGuiEnabling(!bIsRechnung && bAllowToEnable);
                        }

                        m_ReadOnly = bIsRechnung || bAllowToEnable == false;

                        if (m_ReadOnly)
                        {
                            FillFields();
                        }
                        else
                        {
                            FillFields();
                            FillComplexFields();
                        }

                        BuildErfassung();
                        _ubtnSave.Visible = true;
                        _ubtnSave.Enabled = _bMaskEnabled;

                        if (_DocIndex.IndexFields != null && _DocIndex.IndexFields.Count == 0 && this.Context.UserContext.Data.UC_CORRECTION_MODE)
                        {
                            ucmbeFolders.Select();
                            this.ActiveControl = ucmbeFolders;
                        }
                    }
                    else
                    {
                        _DocIndex = null;
                    }
                }
            }

            m_bIndexChanged = false;

            UpdateDBFields();

            SetGuiEnabling(!m_ReadOnly);

            if (_ExternFibu != null)
            {
                _ExternFibu.ValidatorManager.ValidateFields();
            }
        }

        /// <summary>
        /// Fills default values into an index and reports whether anything changed, by comparing
        /// MD5 hashes of "KEY:value|" strings built before and after with uppercased keys. The
        /// field list comes from the user context for UC, or from the ARO plus an added currency
        /// field defaulting to "EUR" for UD; any other module returns false with nothing changed.
        /// </summary>
        private static bool SetDefaultValuesInIndexObject(string sZielARO, DateTime? firstPageCreateDate, UDDocIndex docIndex, CUserContext userContext, UniarchModul modul)
        {
            bool bRet = false;
            int Fibutype = (int)userContext.Data.SystemContext.Data.Fibu;

            using (OdbcConnection conn = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                List<Feldbeschreibung> lFieldDescriptions = null;

                if (modul == UniarchModul.UC)
                {
                    lFieldDescriptions = userContext.Data.GetFildsDescriptionListSorted(sZielARO);
                }
                else if (modul == UniarchModul.UD)
                {
                    lFieldDescriptions = CAROFieldHelpers.GetFildsDescriptionListSorted(sZielARO, conn);
                    Feldbeschreibung CurrencyField = new Feldbeschreibung() { art = (short)ControlArt.CURRENCY, szName = "Währung", szInfo = "EUR" };
                    lFieldDescriptions.Add(CurrencyField);
                }
                else
                {
                    return false;
                }

                StringBuilder sbBefore = new StringBuilder();
                foreach (var indexField in docIndex.IndexFields)
                {
                    sbBefore.Append(indexField.Key.ToUpper());
                    sbBefore.Append(":");
                    if (indexField.Value != null)
                    {
                        sbBefore.Append(indexField.Value);
                    }
                    sbBefore.Append("|");
                }

                //calc hash code before changes
                string hashCodeBefore = MD5Std.ComputeMD5(sbBefore.ToString());

                string sMandNr;
                string sMandBeschreibung;

                CAROFieldHelpers.GetMandInfo(sZielARO, out sMandNr, out sMandBeschreibung, Fibutype, conn);

                Boolean bAutoMand;
                bAutoMand = !string.IsNullOrEmpty(sMandNr);

                // First pass over all fields except custom queries: date fields get a computed
                // date, other fields take a non-empty szInfo as their value, and with a mandant
                // found for the ARO the MANDANT and MANDANTNAME fields get its number and
                // description.
                foreach (Feldbeschreibung fieldDescr in lFieldDescriptions)
                {
                    if (fieldDescr.art != (int)ControlArt.CUSTOM_QUERY)
                    {
                        if (fieldDescr.art == (int)ControlArt.DATUM)
                        {
                            string DateValue = CAROFieldHelpers.GetDateFieldValue(fieldDescr, docIndex.IndexFields, firstPageCreateDate);
                            docIndex.SetIndexField(fieldDescr.szName, DateValue);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(fieldDescr.szInfo) == false)
                            {
                                docIndex.SetIndexField(fieldDescr.szName, fieldDescr.szInfo);
                            }

                            if (bAutoMand)
                            {
                                if (fieldDescr.szName.ToUpper() == "MANDANT")
                                {
                                    docIndex.SetIndexField(fieldDescr.szName, sMandNr);
                                }

                                if (fieldDescr.szName.ToUpper() == "MANDANTNAME")
                                {
                                    docIndex.SetIndexField(fieldDescr.szName, sMandBeschreibung);
                                }
                            }
                        }
                    }
                }

                // Custom-query fields run in a second pass so they can read the defaults set
                // above. Numeric fields that parse as an int are rewritten without leading zeros
                // when bOhneNullen is set, so "0042" becomes "42"; values that do not parse are
                // emptied.
                foreach (Feldbeschreibung fieldDescr in lFieldDescriptions)
                {
                    if (fieldDescr.art == (int)ControlArt.CUSTOM_QUERY)
                    {
                        string DBValue = CAROFieldHelpers.GetDBFieldValue(fieldDescr, docIndex.IndexFields);
                        docIndex.SetIndexField(fieldDescr.szName, DBValue);
                    }

                    if (fieldDescr.bNumWert)
                    {
                        int iTmpValue;
                        if (int.TryParse(docIndex.GetIndexField(fieldDescr._externName), out iTmpValue))
                        {
                            if (fieldDescr.bOhneNullen)
                            {
                                docIndex.SetIndexField(fieldDescr._externName, iTmpValue.ToString());
                            }
                        }
                        else
                        {
                            docIndex.SetIndexField(fieldDescr._externName, string.Empty);
                        }
                    }
                }

                // For a Lieferschein ARO with a positive mandant number and a numeric Lieferant,
                // an empty or missing Lieferscheintext is taken from the personal account's
                // BEZEICHNUNG, but only when the mandant's UCTEXT_AUSWAHL setting equals the
                // default of its return type.
                int mandantNr = 0;
                if (int.TryParse(sMandNr, out mandantNr) && mandantNr > 0 && CHelpers.IsLieferschein(sZielARO))
                {
                    string sDefaultHeftname = "";
                    if (docIndex.IndexFields.ContainsKey("Lieferant"))
                    {
                        sDefaultHeftname = docIndex.IndexFields["Lieferant"];
                    }

                    int iLieferId = 0;
                    if (string.IsNullOrEmpty(sDefaultHeftname) == false && int.TryParse(sDefaultHeftname, out iLieferId))
                    {
                        if (CMandantContext.GetMandanantSetting_UCTEXT_AUSWAHL(mandantNr, 0, Fibutype, conn) == default(CMandantContext.UCTEXT_AUSWAHL_RET))
                        {
                            if (docIndex.IndexFields.ContainsKey("Lieferscheintext") == false ||
                                (docIndex.IndexFields.ContainsKey("Lieferscheintext") && string.IsNullOrEmpty(docIndex.IndexFields["Lieferscheintext"])))
                            {
                                PersonenKontoInfo persKontoInfo = PersonenKonto.GetById(mandantNr, 0, Fibutype, 0, (long)iLieferId, 2, conn, false);
                                if (persKontoInfo != null && persKontoInfo.Error == null)
                                {
                                    docIndex.SetIndexField("Lieferscheintext", persKontoInfo.BEZEICHNUNG);
                                }
                            }
                        }
                    }
                }

                //calc hash code after changes
                StringBuilder sbAfter = new StringBuilder();
                foreach (var indexField in docIndex.IndexFields)
                {
                    sbAfter.Append(indexField.Key.ToUpper());
                    sbAfter.Append(":");
                    sbAfter.Append(indexField.Value);
                    sbAfter.Append("|");
                }

                string hashCodeAfter = MD5Std.ComputeMD5(sbAfter.ToString());

                bRet = hashCodeBefore != hashCodeAfter;
            }

            return bRet;
        }

        /// <summary>
        /// Fills the fields that need database lookups, using the document's UID and the current
        /// descriptions and index, and shows any error in a message box.
        /// </summary>
        private void FillComplexFields()
        {
            using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                CManageError fillFieldError = FillComplexFieldDescriptions(_DocIndex.DocUID, m_lFieldDescriptions, _DocIndex.IndexFields, conn);

                if (fillFieldError != null)
                {
                    MessageBox.Show(fillFieldError.ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Copies index values into the field descriptions and clears each description text first.
        /// It also changes the dictionary: a field missing from the index is added with an empty
        /// value and its Value becomes null, and missing "Bez." description keys are added empty.
        /// Any exception stops the loop and comes back as a CManageError instead of being thrown.
        /// </summary>
        public static CManageError FillFieldDescriptions(List<Feldbeschreibung> lFieldDescriptions, Dictionary<string, string> dicDocIndex)
        {
            CManageError fillFieldError = null;
            if (lFieldDescriptions != null)
            {
                if (lFieldDescriptions.Count > 0)
                {
                    List<FelderbeschrBase> lFieldDescriptions_Base = new List<FelderbeschrBase>();
                    lFieldDescriptions_Base.AddRange(lFieldDescriptions.ToArray());

                    try
                    {
                        foreach (Feldbeschreibung fieldDescr in lFieldDescriptions)
                        {
                            fieldDescr.szBeschreibung = string.Empty;
                            object obj = null;

                            if (dicDocIndex.ContainsKey(fieldDescr.szName))
                            {
                                obj = dicDocIndex[fieldDescr.szName];
                            }
                            else
                            {
                                dicDocIndex.Add(fieldDescr.szName, string.Empty);
                            }

                            if (obj != null)
                            {
                                if (fieldDescr.IsLocked == true)
                                {
                                    fieldDescr.Value = string.Empty;
                                }

                                switch (fieldDescr.art)
                                {
                                    case (int)ControlArt.DATEPICK:
                                    case (int)ControlArt.TIMEPICK:
                                    // Empty dates, dates on or before 1900-01-01 and text that
                                    // cannot be converted are all shown as empty.
                                    case (int)ControlArt.DATUM:
                                        {
                                            try
                                            {
                                                if (string.IsNullOrEmpty(obj.ToString()) ||
                                                    Convert.ToDateTime(obj.ToString()) <= new DateTime(1900, 1, 1))//Date - Convert
                                                {
                                                    fieldDescr.Value = string.Empty;
                                                }
                                                else
                                                {
                                                    fieldDescr.Value = obj.ToString();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldDescr.Value = string.Empty;
                                            }
                                        }
                                        break;

                                    // Account, cost and counter-account fields take their
                                    // description text from a fixed "Bez." key in the index and
                                    // their value unchanged.
                                    case (int)ControlArt.KONTOCTRl_BASE:
                                    case (int)ControlArt.KONTOCTRl:
                                    case (int)ControlArt.KONTOCTRl_ARRIVED:
                                        {
                                            if (dicDocIndex.ContainsKey("Konto Bez."))
                                            {
                                                fieldDescr.szBeschreibung = dicDocIndex["Konto Bez."];
                                            }
                                            else
                                            {
                                                dicDocIndex.Add("Konto Bez.", string.Empty);
                                            }

                                            fieldDescr.Value = obj.ToString();
                                        }
                                        break;

                                    case (int)ControlArt.KOSTSTEUERCTRL1:
                                        {
                                            if (dicDocIndex.ContainsKey("Kost1 Bez."))
                                            {
                                                fieldDescr.szBeschreibung = dicDocIndex["Kost1 Bez."];
                                            }
                                            else
                                            {
                                                dicDocIndex.Add("Kost1 Bez.", string.Empty);
                                            }

                                            fieldDescr.Value = obj.ToString();
                                        }
                                        break;

                                    case (int)ControlArt.KOSTSTEUERCTRL2:
                                        {
                                            if (dicDocIndex.ContainsKey("Kost2 Bez."))
                                            {
                                                fieldDescr.szBeschreibung = dicDocIndex["Kost2 Bez."];
                                            }
                                            else
                                            {
                                                dicDocIndex.Add("Kost2 Bez.", string.Empty);
                                            }

                                            fieldDescr.Value = obj.ToString();
                                        }
                                        break;

                                    case (int)ControlArt.GEGENKONTOCTRL:
                                        {
                                            if (dicDocIndex.ContainsKey("GKonto Bez."))
                                            {
                                                fieldDescr.szBeschreibung = dicDocIndex["GKonto Bez."];
                                            }
                                            else
                                            {
                                                dicDocIndex.Add("GKonto Bez.", string.Empty);
                                            }

                                            fieldDescr.Value = obj.ToString();
                                        }
                                        break;

                                    default:
                                        fieldDescr.Value = obj.ToString();
                                        break;
                                }

                                // Combo fields keep their description under the field name plus "
                                // Bez." in the index.
                                if (fieldDescr.ExtArt == (short)ControlArt.COMBO)
                                {
                                    string sDescriptionFieldName = UCInputMask.GetDescriptionFieldName(fieldDescr);
                                    if (dicDocIndex.ContainsKey(sDescriptionFieldName))
                                    {
                                        fieldDescr.szBeschreibung = dicDocIndex[sDescriptionFieldName];
                                    }
                                    else
                                    {
                                        dicDocIndex.Add(sDescriptionFieldName, string.Empty);
                                    }
                                }
                            }
                            else
                            {
                                fieldDescr.Value = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        fillFieldError = new CManageError() { ErrorMsg = string.Format("Felder konnten nicht gefüllt werden.{0}{1}", Environment.NewLine, ex.Message) };
                    }
                }
            }

            return fillFieldError;
        }

        /// <summary>
        /// Builds the index key holding a field's description: a field "Art" maps to "Art Bez.".
        /// </summary>
        private static string GetDescriptionFieldName(Feldbeschreibung feld)
        {
            return feld.szName + " Bez.";
        }

        /// <summary>
        /// Takes the creation date of the document's first page and hands the field descriptions,
        /// index and connection to the shared implementation of ErfassungCtrlUltra.
        /// </summary>
        public static CManageError FillComplexFieldDescriptions(string sDocUID, List<Feldbeschreibung> m_lFieldDescriptions, Dictionary<string, string> dicDocIndex, OdbcConnection conn)
        {
            DateTime? firstPageCreateDate = CCapUDDocument.GetCreateDatumFromFirstDocPage(sDocUID, conn);
            return ErfassungCtrlUltra.FillComplexFieldDescriptionsBase(m_lFieldDescriptions, dicDocIndex, conn, firstPageCreateDate);
        }

        /// <summary>
        /// Wertet die Abfrageinformationen im Info-Feld (szInfo) des Maskenfeldes aus.
        /// </summary>
        /// <param name="field">MaskenField zum extrahieren der Abfrageinformationen</param>
        private string getCustomQury(Feldbeschreibung field)
        {
            Dictionary<string, string> DependentFields = new Dictionary<string, string>();
            string resultString = string.Empty;
            StringBuilder sb = new StringBuilder(1024);

            Regex REgex = new Regex(@"(?<Dns>[\S]+);(?<Spalten>[\S]+);(?<TabellenName>[\S]+);(?<WhereKlausel>[\S]+)");


            if (field.DependentOn.Count != 0)
            {
                if (REgex.IsMatch(field.szInfo))
                {
                    Match match = REgex.Match(field.szInfo);
                    if (string.IsNullOrEmpty(match.Groups["Spalten"].Value) == false && string.IsNullOrEmpty(match.Groups["Spalten"].Value) == false)
                    {
                        string[] sColumns = match.Groups["Spalten"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        return resultString;
                    }

                    if (string.IsNullOrEmpty(match.Groups["WhereKlausel"].Value) == false)
                    {
                    }
                }
            }
            else
            {
                field.Value = string.Empty;
            }

            return resultString;
        }

        #region setFocus helper

        /// <summary>
        /// Moves focus from the sender to the next usable control in the panel's control order, or
        /// to the save button.
        /// </summary>
        private void SetFokusOnNextField(object sender)
        {
            string[] MaskNameArra = _dynamicPanel.GetCtrlNameArray();

            UCInputMask.SetFocusByNextAktiv(sender, _ubtnSave, MaskNameArra.ToList(), _dynamicPanel.Controls);
        }

        #endregion

        #region neu ARO Handling

        /// <summary>
        /// Without a fixed ARO, the ARO comes from the index's FolderNameIntern; its text is built
        /// as "archive:regal:ordner" descriptions from ARCHIVE, REGALE and ORDNER, and the write
        /// right is true when SCHREIBEN is "J" for the user's Kuerzel. Database errors are shown
        /// and leave the text empty. With a fixed ARO the index is forced to that ARO and the key
        /// itself is used as text. setAro then loads the fields.
        /// </summary>
        private void setAROfromHeftID()
        {
            string sNewAro = "";

            if (string.IsNullOrEmpty(_sFixedAro))
            {
                OdbcConnection myConnection1 = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                string sSQL = "select ARO from SYS_SUCHTAB where UID_THIS = ?";
                myConnection1.Open();
                OdbcCommand myCommand1 = new OdbcCommand(sSQL, myConnection1);
                myCommand1.Parameters.AddWithValue("", m_strAktHeftID);
                OdbcDataReader myReader = null;
                try
                {
                    sNewAro = _DocIndex.FolderNameIntern;
                    string sAroBesch = "";
                    sSQL = "select  ARCHIVE.BESCHR as ab, REGALE.BESCHR as rb, ORDNER.BESCHR as ob from  ARCHIVE, REGALE, ORDNER where ORDNER.ANAME = ARCHIVE.ANAME and ORDNER.RNAME= REGALE.RNAME and ORDNER.ANAME= REGALE.ANAME and ORDNER.ARO = ?";
                    myCommand1.CommandText = sSQL;
                    myCommand1.Parameters.Clear();
                    myCommand1.Parameters.AddWithValue("", sNewAro);
                    myReader = myCommand1.ExecuteReader();
                    if (myReader.Read())
                    {
                        sAroBesch = myReader["ab"].ToString() + ":" + myReader["rb"].ToString() + ":" + myReader["ob"].ToString();
                    }
                    m_strAktAroBesch = sAroBesch;
                    // ARO Schreibrecht ermitteln
                    myReader.Close();
                    m_bAroWritable = false;
                    sSQL = "select V_BENUTZERRECHTE.SCHREIBEN as sr from V_BENUTZERRECHTE where V_BENUTZERRECHTE.ARO = ? and V_BENUTZERRECHTE.KUERZEL = ?";
                    myCommand1.CommandText = sSQL;
                    myCommand1.Parameters.Clear();
                    myCommand1.Parameters.AddWithValue("", sNewAro);
                    myCommand1.Parameters.AddWithValue("", Context.UserContext.Data.StrKuerzel);
                    myReader = myCommand1.ExecuteReader();
                    if (myReader.Read())
                    {
                        m_bAroWritable = (string.Equals(myReader["sr"].ToString().ToUpper(), "J"));
                    }
                }

                catch (Exception ex)
                {
                    MessageBox.Show("DB-Error(ARO)" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (myReader != null)
                    {
                        myReader.Close();
                        myReader.Dispose();
                    }
                    myCommand1.Cancel();
                    myCommand1.Dispose();
                    myConnection1.Close();
                    myConnection1.Dispose();
                }
            }
            else
            {
                _DocIndex.FolderNameIntern = _sFixedAro;
                sNewAro = _sFixedAro;
                m_strAktAroBesch = _sFixedAro;
            }

            setAro(sNewAro);
        }

        /// <summary>
        /// A new non-empty ARO re-reads the write right and mandant data and rebuilds the field
        /// descriptions; the same ARO keeps its structure. Values are refilled in both cases
        /// (complex fields only when editable), then a new ARO gets a full BuildErfassung while the
        /// same ARO only has its control values updated. An empty ARO clears any existing fields
        /// and hides the save button.
        /// </summary>
        private void setAro(string sNewAro)
        {
            m_ActMaskCtrl = null;
            if (!string.IsNullOrEmpty(sNewAro))
            {
                Boolean bOp00;
                bOp00 = false;
                if (!string.Equals(m_strAktAro, sNewAro))
                {
                    // ARO Schreibrecht ermitteln wenn neu ARO
                    bOp00 = true;
                    string sSQL = "select V_BENUTZERRECHTE.SCHREIBEN as sr from V_BENUTZERRECHTE where V_BENUTZERRECHTE.ARO = ? and V_BENUTZERRECHTE.KUERZEL = ?";
                    OdbcConnection myConnection1 = null;
                    OdbcCommand myCommand1 = null;
                    OdbcDataReader myReader = null;
                    try
                    {
                        myConnection1 = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                        myCommand1 = new OdbcCommand(sSQL, myConnection1);
                        m_bAroWritable = false;
                        myCommand1.Parameters.AddWithValue("", sNewAro);
                        myCommand1.Parameters.AddWithValue("", Context.UserContext.Data.StrKuerzel);
                        myConnection1.Open();                        // ARO Schreibrecht ermitteln
                        myReader = myCommand1.ExecuteReader();
                        if (myReader.Read())
                        {
                            m_bAroWritable = (string.Equals(myReader["sr"].ToString().ToUpper(), "J"));
                        }
                    }

                    catch (Exception ex)
                    {
                        MessageBox.Show("DB-Error(ARO)" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        if (myReader != null)
                        {
                            myReader.Close();
                            myReader.Dispose();
                        }

                        if (myCommand1 != null)
                        {
                            myCommand1.Cancel();
                            myCommand1.Dispose();
                        }

                        if (myConnection1 != null)
                        {
                            myConnection1.Close();
                            myConnection1.Dispose();
                        }
                    }

                    m_strAktAro = sNewAro;

                    setMandantInfo(m_strAktAro);
                    setFildsDescriptionList();
                }

                if (m_ReadOnly)
                {
                    FillFields();
                }
                else
                {
                    FillFields();
                    FillComplexFields();
                }

                if (bOp00)
                {
                    // neu ARO Feldstruktur neu erstellen
                    BuildErfassung();
                }
                else
                {
                    // ARO Feldstruktur vorhanden, neue Ampel zuordnen
                    UpdateGuiFields();
                }
                _ubtnSave.Visible = true;
                _ubtnSave.Enabled = _bMaskEnabled;
            }
            else
            {
                if (m_lFieldDescriptions != null)
                {
                    m_strAktAro = "";
                    m_lFieldDescriptions.Clear();
                    BuildErfassung();
                }

                _ubtnSave.Visible = false;
            }
        }

        /// <summary>
        /// Updates values and read-only state of the existing controls without recreating them; the
        /// mask is read-only when the ARO is not writable or the document is read-only.
        /// </summary>
        private void UpdateGuiFields()
        {
            this.tableLayoutPanel1.SuspendLayout();
            Boolean bSetReadOnly = ((m_bAroWritable == false) || m_ReadOnly);
            m_bArchiveAddable = (bSetReadOnly == false);

            _dynamicPanel.SetMaskValues(m_lFieldDescriptions, bSetReadOnly);
            _ubtnSave.Enabled = _bMaskEnabled;
            this.tableLayoutPanel1.ResumeLayout(true);
            this.PerformLayout();
        }

        /// <summary>
        /// Recreates all controls from the descriptions, passing mandant data so auto-mandant
        /// fields can be prefilled. With no fields the panel is shrunk to zero size so the empty
        /// row takes no space.
        /// </summary>
        internal void BuildErfassung()
        {
            this.tableLayoutPanel1.SuspendLayout();
            Boolean bSetReadOnly = ((m_bAroWritable == false) || m_ReadOnly);
            m_bArchiveAddable = (bSetReadOnly == false);

            _dynamicPanel.buildErfassung(m_lFieldDescriptions, bSetReadOnly, m_bAutoMand, m_strARO_MandNr, m_strARO_MandBeschreibung, Context.SystemContext.Data.DBContext.ConnStrUD);
            _ubtnSave.Enabled = _bMaskEnabled;

            if (m_lFieldDescriptions == null || m_lFieldDescriptions.Count == 0)
            {
                _dynamicPanel.Size = new Size(0, 0);
                _dynamicPanel.PerformAutoScale();
            }

            this.tableLayoutPanel1.ResumeLayout(true);
            this.PerformLayout();
        }

        /// <summary>
        /// Resets the mandant data before the lookup so a failed lookup leaves both values empty;
        /// auto-mandant is on only when a mandant number was found.
        /// </summary>
        private void setMandantInfo(string m_strAktAro)
        {
            m_strARO_MandBeschreibung = string.Empty;
            m_strARO_MandNr = string.Empty;

            using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                CAROFieldHelpers.GetMandInfo(m_strAktAro, out m_strARO_MandNr, out m_strARO_MandBeschreibung, (int)Context.SystemContext.Data.Fibu, conn);
            }

            m_bAutoMand = (!string.IsNullOrEmpty(m_strARO_MandNr));
        }

        #endregion

        /// <summary>
        /// Returns positions of searchChar in the text. Occurrence 0 returns every position;
        /// otherwise every n-th occurrence is returned, since the counter restarts after each hit.
        /// For "a,b,c,d" and n=2 the commas at 1, 3 and 5 give [3].
        /// </summary>
        private static List<int> getIndexListToChar(char searchChar, StringBuilder sbStempel, int iOccurrence)
        {
            int i = 1;
            bool bSearchAll = false;

            if (iOccurrence == 0)
            {
                bSearchAll = true;
            }

            List<int> result = new List<int>();

            if (bSearchAll)
            {
                for (int j = 0; j < sbStempel.Length; j++)
                {
                    if (sbStempel[j] == searchChar)
                    {
                        result.Add(j);
                    }
                }
            }
            else
            {
                for (int j = 0; j < sbStempel.Length; j++)
                {
                    if (sbStempel[j] == searchChar)
                    {
                        if (i == iOccurrence)
                        {
                            result.Add(j);
                            i = 0;
                        }

                        i++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Needs a UD connection string and shows an error without one. An empty id clears the
        /// panel's controls. The ARO is resolved from the index and loaded; the combo then shows
        /// its text, or the null entry with the save button hidden when no text was found.
        /// </summary>
        public void ShowIndexOld(string strHeftungID)
        {
            if (!string.IsNullOrEmpty(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                // Fehlorder wurde wahrscheinlich gelöscht und dann den Index ohne Container und actStapel angezeigt
                if (string.IsNullOrEmpty(strHeftungID))
                {
                    _dynamicPanel.Controls.Clear();
                }

                m_strAktHeftID = strHeftungID;

                setAROfromHeftID();

                ucmbeFolders.BeginUpdate();
                if (string.IsNullOrEmpty(m_strAktAroBesch))
                {
                    ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
                    _ubtnSave.Visible = false;
                }
                else
                {
                    ucmbeFolders.Text = m_strAktAroBesch;
                    _ubtnSave.Visible = true;
                }
                _ubtnSave.Enabled = _bMaskEnabled;
                ucmbeFolders.EndUpdate();
            }
            else
            {
                MessageBox.Show("Keine Verbindung zur Datenbank. Connectionstring fehlt.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_ExternFibu != null)
            {
                _ExternFibu.ValidatorManager.ValidateFields();
            }
        }

        public void ErfassungCtrlUlta_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Methode zur Initialieierung der ComboBoxen in der Erfassungsmaske
        /// </summary>
        public void InitErfassung()
        {
            if (!string.IsNullOrEmpty(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                this.ucmbeFolders.Items.Clear();

                if (this.initFolderFullNames())
                {
                    this.ucmbeFolders.BeginUpdate();
                    SetGuiEnabling(false);

                    foreach (KeyValuePair<string, string> kvp in m_dictFoderFullNames)
                    {
                        ValueListItem vli = new ValueListItem(kvp.Key, kvp.Value);
                        this.ucmbeFolders.Items.Add(vli);
                    }

                    this.ucmbeFolders.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Snapshots the current text of each non-SPALTE field's control by field name, so
        /// dependent values can be computed from what is on screen. It expects a control with the
        /// field's name directly in the panel, and returns an empty dictionary when there are no
        /// descriptions or no controls.
        /// </summary>
        private static Dictionary<string, string> GetTempFieldDictionary(MaskDynamicPanel dynamicPanel, List<Feldbeschreibung> lFieldDescriptions)
        {
            var m_dicLastDBValues = new Dictionary<string, string>();
            if (lFieldDescriptions == null)
            {
                return m_dicLastDBValues;
            }

            if (dynamicPanel.Controls.Count == 0)
            {
                return m_dicLastDBValues;
            }

            foreach (Feldbeschreibung fieldDescr in lFieldDescriptions)
            {
                if (fieldDescr.art != (int)ControlArt.SPALTE)
                {
                    string sTmpValue = dynamicPanel.Controls.Find(fieldDescr.szName, false)[0].Text.ToString();

                    if (m_dicLastDBValues.ContainsKey(fieldDescr.szName))
                    {
                        m_dicLastDBValues[fieldDescr.szName] = sTmpValue;
                    }
                    else
                    {
                        m_dicLastDBValues.Add(fieldDescr.szName, sTmpValue);
                    }
                }
            }

            return m_dicLastDBValues;
        }

        /// <summary>
        /// Copies control texts back into the field descriptions and the index and sets the dirty
        /// flag for any real change. It returns null, changing nothing, when no descriptions exist.
        /// The ARO itself is written to FolderNameIntern at the end, and a different ARO also
        /// counts as a change.
        /// </summary>
        public UADocIndex getCapchedIndex()
        {
            if (m_lFieldDescriptions == null)
            {
                return null;
            }

            foreach (Feldbeschreibung fieldDescr in m_lFieldDescriptions)
            {
                if (fieldDescr.art != (int)ControlArt.SPALTE && _dynamicPanel.Controls.ContainsKey(fieldDescr.szName))
                {
                    Control ctrl = _dynamicPanel.Controls.Find(fieldDescr.szName, false)[0];
                    string currentValue = ctrl.Text.ToString().Trim();

                    if (string.Equals((fieldDescr.Value == null ? string.Empty : fieldDescr.Value), currentValue) == false)
                    {
                        // Dates are compared as dates, with an empty stored value read as
                        // 1900-01-01. Stored "2020-01-05" against on-screen text that parses to
                        // the same day under the current culture is no change, though Value takes
                        // the typed text and is then normalised to yyyy-MM-dd below.
                        if (fieldDescr.art == (int)ControlArt.DATUM) //Date-Vorgabe
                        {
                            string sDBValue = fieldDescr.Value;

                            if (string.IsNullOrEmpty(fieldDescr.Value))
                            {
                                sDBValue = "1900-01-01";
                            }

                            DateTime oldDate;
                            DateTime newDate;
                            if (DateTime.TryParse(sDBValue, out oldDate) == false || DateTime.TryParse(currentValue, out newDate) == false || (oldDate == newDate) == false)
                            {
                                m_bIndexChanged = true;
                            }
                        }
                        else
                        {
                            m_bIndexChanged = true;
                        }

                        fieldDescr.Value = currentValue;

                        // Account-like fields also compare the text of their companion "_BEZ_"
                        // control; combo fields look up the description for the chosen list value
                        // and store it under the " Bez." key.
                        switch (fieldDescr.ExtArt)
                        {
                            case (int)ControlArt.GEGENKONTOCTRL://gegenKontoCtrl  --> Description
                                {
                                    string kontoCtrlName = fieldDescr.szName.ToUpper() + "_BEZ_";
                                    string sTempValue = _dynamicPanel.Controls.Find(kontoCtrlName, false)[0].Text.ToString();
                                    if (fieldDescr.szBeschreibung != sTempValue)
                                    {
                                        fieldDescr.szBeschreibung = sTempValue;
                                        m_bIndexChanged = true;
                                    }
                                }
                                break;

                            case (int)ControlArt.KONTOCTRl_BASE://kontoCtrl  --> Description
                            case (int)ControlArt.KONTOCTRl://kontoCtrl  --> Description
                            case (int)ControlArt.KONTOCTRl_ARRIVED://kontoCtrl  --> Description
                            case (int)ControlArt.KOSTSTEUERCTRL1://kostStellenCtrl1  --> Description
                            case (int)ControlArt.KOSTSTEUERCTRL2://kostStellenCtrl2  --> Description
                                {
                                    string kontoCtrlName = fieldDescr.szName.ToUpper() + "_BEZ_";
                                    string sTempValue = _dynamicPanel.Controls.Find(kontoCtrlName, false)[0].Text.ToString();
                                    if (fieldDescr.szBeschreibung != sTempValue)
                                    {
                                        fieldDescr.szBeschreibung = sTempValue;
                                        m_bIndexChanged = true;
                                    }
                                }
                                break;

                            case (int)ControlArt.COMBO:
                                {
                                    DescriptionListItem fieldDescription = fieldDescr.DescriptionListItems.SingleOrDefault(f => f.ListValue.ToUpper() == currentValue.ToUpper());
                                    string sNewDescription = fieldDescription.LIValueDescription == null ? "" : fieldDescription.LIValueDescription;

                                    if (fieldDescr.szBeschreibung != sNewDescription)
                                    {
                                        string descriptionFieldName = GetDescriptionFieldName(fieldDescr);
                                        fieldDescr.szBeschreibung = sNewDescription;

                                        if (_DocIndex.IndexFields.ContainsKey(descriptionFieldName))
                                        {
                                            _DocIndex.IndexFields[descriptionFieldName] = sNewDescription;
                                        }
                                        else
                                        {
                                            _DocIndex.IndexFields.Add(descriptionFieldName, sNewDescription);
                                        }

                                        m_bIndexChanged = true;
                                    }
                                }

                                break;

                            default:
                                break;
                        }
                    }

                    if (fieldDescr.art == (int)ControlArt.DATUM)
                    {
                        DateTime tmpDate;
                        if (DateTime.TryParse(currentValue, out tmpDate))
                        {
                            fieldDescr.Value = tmpDate.ToString("yyyy-MM-dd");
                        }
                    }

                    if (string.IsNullOrEmpty(_DocIndex.FolderNameIntern) && string.IsNullOrEmpty(m_strAktAro) == false && currentValue == "" && fieldDescr.Value == null)
                    {
                        fieldDescr.Value = currentValue;
                    }
                }

                // Fields already in the index are written back under their own name, and account
                // and cost fields also under the fixed keys Konto, Kost 1, Kost 2 or Gegenkonto.
                // Missing fields are added as a change, except the project field, which never
                // belongs to the index.
                if (_DocIndex.IndexFields.ContainsKey(fieldDescr.szName))
                {
                    switch (fieldDescr.ExtArt)
                    {
                        case (int)ControlArt.GEGENKONTOCTRL://gegenKontoCtrl  --> Gegenkonto
                            if (_DocIndex.IndexFields.ContainsKey("Gegenkonto"))
                            {
                                _DocIndex.IndexFields["Gegenkonto"] = fieldDescr.Value;
                            }
                            else
                            {
                                _DocIndex.IndexFields.Add("Gegenkonto", fieldDescr.Value);
                            }

                            break;

                        case (int)ControlArt.KONTOCTRl_BASE:
                        case (int)ControlArt.KONTOCTRl:
                        case (int)ControlArt.KONTOCTRl_ARRIVED:
                            if (_DocIndex.IndexFields.ContainsKey("Konto"))
                            {
                                _DocIndex.IndexFields["Konto"] = fieldDescr.Value;
                            }
                            else
                            {
                                _DocIndex.IndexFields.Add("Konto", fieldDescr.Value);
                            }
                            break;

                        case (int)ControlArt.KOSTSTEUERCTRL1://kostStellenCtrl1
                            if (_DocIndex.IndexFields.ContainsKey("Kost 1"))
                            {
                                _DocIndex.IndexFields["Kost 1"] = fieldDescr.Value;
                            }
                            else
                            {
                                _DocIndex.IndexFields.Add("Kost 1", fieldDescr.Value);
                            }

                            break;

                        case (int)ControlArt.KOSTSTEUERCTRL2://kostStellenCtrl2
                            if (_DocIndex.IndexFields.ContainsKey("Kost 2"))
                            {
                                _DocIndex.IndexFields["Kost 2"] = fieldDescr.Value;
                            }
                            else
                            {
                                _DocIndex.IndexFields.Add("Kost 2", fieldDescr.Value);
                            }

                            break;
                    }

                    _DocIndex.IndexFields[fieldDescr.szName] = fieldDescr.Value;
                }
                else
                {
                    if (fieldDescr.art != (int)ControlArt.PROJECT)//Projekte sind nicht im Index enthalten. Daher auch nicht überschreiben
                    {
                        _DocIndex.IndexFields.Add(fieldDescr.szName, fieldDescr.Value == null ? string.Empty : fieldDescr.Value);
                        m_bIndexChanged = true;
                    }
                }
            }

            // Comparing before assigning makes an ARO switch dirty even when no field value
            // changed.
            if (string.Equals(_DocIndex.FolderNameIntern, m_strAktAro) == false)
            {
                m_bIndexChanged = true;
            }

            _DocIndex.FolderNameIntern = m_strAktAro;

            return _DocIndex;
        }

        private bool initFolderFullNames()
        {
            m_dictFoderFullNames = Context.UserContext.Data.UserAccessibleCapAROs;
            return (m_dictFoderFullNames != null);
        }

        /// <summary>
        /// Writes an external value into the last entered control according to its type name.
        /// Time-pick fields accept day.month.year or year.month.day with any separator other than
        /// '|', and "5.3.2021" is stored as "2021-3-5"; an empty value or text with no date returns
        /// false. Other errors are shown but still return true; with no entered control the result
        /// is false.
        /// </summary>
        public bool setValueActMaskElement(string strValue)
        {
            var bRet = false;

            if (m_ActMaskCtrl != null)
            {
                Type tControl = m_ActMaskCtrl.GetType();
                try
                {
                    switch (tControl.Name)
                    {
                        case ("ErfassUltraTreeBox"):
                            break;

                        case ("ErfassUltraTextEdit"):
                            (m_ActMaskCtrl as ErfassUltraTextEdit).Value = strValue;
                            break;

                        case ("CErfasUltraComboBox"):
                            (m_ActMaskCtrl as CErfasUltraComboBox).Value = strValue;
                            break;
                        case ("ErfassUltraTimePick"):
                            if (strValue == "")
                            {
                                return false;
                            }
                            Regex DateRegex = new Regex(@"((?<day>\d{1,2})(?!\|).(?<month>\d{1,2})(?!\|).(?<year>\d{4}))|((?<year>\d{4})(?!\|).(?<month>\d{1,2})(?!\|).(?<day>\d{1,2}))");
                            var regexBB = DateRegex.Matches(strValue);

                            if (regexBB.Count > 0)
                            {
                                strValue = string.Format("{0}-{1}-{2}", regexBB[0].Groups["year"], regexBB[0].Groups["month"], regexBB[0].Groups["day"]);
                            }
                            else
                            {
                                MessageBox.Show("Kein gültiges Datum.");
                                return false;
                            }
                            (m_ActMaskCtrl as Dralalio.Felder.Implementation.Controls.ErfassUltraTimePick).Text = strValue;

                            break;

                        default:
                            break;
                    }
                }
                catch (Exception ecxType)
                {
                    MessageBox.Show(ecxType.Message);
                }
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// After recomputing dependent fields, leaving an account control on a Lieferschein ARO
        /// with UCTEXT_AUSWAHL "0" copies the account's description label into an empty
        /// Lieferscheintext field, so existing text is never overwritten.
        /// </summary>
        private void UpdateDependentFields(object sender)
        {
            if (sender is Control)
            {
                UCInputMask.UpdateDependentFields((sender as Control).Name, _dynamicPanel, m_dicDependencys, m_lFieldDescriptions);

                if (CHelpers.IsLieferschein(_sFixedAro) && sender is CErfUltraKontoCtrl && this.Context.MandantContext.Data.UCTEXT_AUSWAHL == "0")
                {
                    var ucTextTransferField = m_lFieldDescriptions.FirstOrDefault(f => f.szName.ToUpper() == "Lieferscheintext".ToUpper());

                    if (ucTextTransferField != null && _dynamicPanel.Controls.ContainsKey(ucTextTransferField.szName))
                    {
                        UltraLabel descriptionLabel = (sender as CErfUltraKontoCtrl).GetDescriptionLabel();

                        if (descriptionLabel != null && string.IsNullOrEmpty(_dynamicPanel.Controls[ucTextTransferField.szName].Text))
                        {
                            _dynamicPanel.Controls[ucTextTransferField.szName].Text = descriptionLabel.Text.Trim();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up fields that depend on the named control and recomputes only custom-query and
        /// date fields, using a fresh snapshot of on-screen values for each; date fields are
        /// computed without a first-page date. It returns at once when the panel has no controls.
        /// </summary>
        public static void UpdateDependentFields(string sCtrlName, MaskDynamicPanel dynamicPanel, Dictionary<string, List<string>> dicDependencys, List<Feldbeschreibung> lFieldDescriptions)
        {
            if (dynamicPanel.Controls.Count == 0)
            {
                return;
            }

            if (dicDependencys.ContainsKey(sCtrlName))
            {
                foreach (string sDependency in dicDependencys[sCtrlName])
                {
                    //find
                    Feldbeschreibung field = lFieldDescriptions.Find(fieldDescr => string.Equals(fieldDescr.szName, sDependency));

                    if (field != null)
                    {
                        switch ((int)field.art)
                        {
                            case (int)ControlArt.CUSTOM_QUERY:
                                {
                                    var m_dicLastDBValues = UCInputMask.GetTempFieldDictionary(dynamicPanel, lFieldDescriptions);
                                    var sCtrlNameField = field.szName;
                                    var fields = dynamicPanel.Controls.Find(sCtrlNameField, false);

                                    if (fields.Length >= 1)
                                    {
                                        // there can only be one!
                                        fields[0].Text = CAROFieldHelpers.GetDBFieldValue(field, m_dicLastDBValues);
                                    }
                                }
                                break;

                            case (int)ControlArt.DATUM:
                                {
                                    var m_dicLastDBValues = UCInputMask.GetTempFieldDictionary(dynamicPanel, lFieldDescriptions);
                                    var sCtrlNameField = field.szName;
                                    var fields = dynamicPanel.Controls.Find(sCtrlNameField, false);

                                    if (fields.Length >= 1)
                                    {
                                        fields[0].Text = CAROFieldHelpers.GetDateFieldValue(field, m_dicLastDBValues, null);
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        #region IUAInputMaskCtrl Members

        /// <summary>
        /// Correction mode turns tooltips off and enables zoom to highlighted text; turning it off
        /// reapplies the stored highlight mode through its setter.
        /// </summary>
        public bool CorrectionModeEnabled
        {
            get
            {
                return _CorrectionModeEnabled;
            }

            set
            {
                _CorrectionModeEnabled = value;

                if (_CorrectionModeEnabled)
                {
                    base.ToolTipEnabled = false;
                    base.ZoomToHighlightedText = true;
                }
                else
                {
                    HighlightOnSelectionMode = _HighlightOnSelectionMode;
                }
            }
        }

        /// <summary>
        /// The stored value is applied to the base control and the panel only outside correction
        /// mode, so correction mode's settings are not overwritten.
        /// </summary>
        public bool HighlightOnSelectionMode
        {
            get
            {
                return _HighlightOnSelectionMode;
            }

            set
            {
                _HighlightOnSelectionMode = value;

                if (_CorrectionModeEnabled == false)
                {
                    base.ToolTipEnabled = _HighlightOnSelectionMode;
                    base.HighlightText = _HighlightOnSelectionMode;
                    this._dynamicPanel.HighlightText = _HighlightOnSelectionMode;
                    this._dynamicPanel.ToolTipEnabled = _HighlightOnSelectionMode;

                    base.ZoomToHighlightedText = false;
                }
            }
        }

        private bool _CorrectionModeEnabled = false;
        private bool _HighlightOnSelectionMode = false;

        #endregion

        /// <summary>
        /// Finds the sender in the ordered name list and focuses the first later control that is
        /// enabled and not tagged "NO_OCR". If none qualifies, or the sender is not in the list,
        /// the save button gets focus. With names [A, B, C], sender A, B disabled and C tagged
        /// NO_OCR, focus goes to the save button.
        /// </summary>
        public static void SetFocusByNextAktiv(object sender, Control btnUebernehmen, List<string> strlCtrNames, ControlCollection controls)
        {
            if (sender == null || btnUebernehmen == null || strlCtrNames == null || controls == null || strlCtrNames.Count == 0)
            {
                return;
            }

            if (sender is Control)
            {
                //welches Control das aktuelle control ist
                string sSpenderName = (sender as Control).Name;

                int nIndex = -1;
                for (int i = 0; i < strlCtrNames.Count; i++)
                {
                    if (strlCtrNames[i] == sSpenderName)
                    {
                        nIndex = i;
                        break;
                    }
                }

                if (nIndex != -1)
                {
                    int nIndexControl = -1;
                    for (int i = nIndex + 1; i < strlCtrNames.Count; i++)
                    {
                        nIndexControl = controls.IndexOfKey(strlCtrNames[i]);
                        Control ctContorl = controls[nIndexControl];
                        if (ctContorl.Enabled)
                        {
                            if (ctContorl.Tag == null || ctContorl.Tag.ToString() != "NO_OCR")
                            {
                                ctContorl.Focus();
                                break;
                            }
                        }

                        nIndexControl = -1;
                    }

                    if (nIndexControl == -1)
                    {
                        btnUebernehmen.Focus();
                    }
                }
                else
                {
                    btnUebernehmen.Focus();
                }
            }
        }
    }
}
