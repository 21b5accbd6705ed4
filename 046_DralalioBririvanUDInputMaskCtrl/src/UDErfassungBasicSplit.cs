/*
 * Runs a Windows Forms user control for entering a split booking against one document index.
 * LoadSplitMask(UDDocIndex) stores the index, then either clears and disables every child control
 * (no index) or fills each editor from the index field named by the control's Tag. It then looks
 * up account and cost-centre descriptions, binds the split grid and shows the remaining amount
 * with its S/H sign. GetSplitDataTable later turns the grid rows back into SYS_BU_SPLIT rows. The
 * methods share _udDocIndex, _dtSplittDataViewTable, _ci and _bDirtyFlag, so the index must be set
 * before loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDErfassungBasicSplit : UDFibuValidatableCtrl, IErfassungSplit, IErfassung, Dralalio.Bririvan.UDDataUICtrl.IIndexChanged
    {
        // **********************************************************************
        //               D E S I G N E R    V A R I A B L E S
        // **********************************************************************

        protected Infragistics.Win.Misc.UltraLabel ultraLabel1;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbWKZ;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel2;
        protected Dralalio.UACommonUD.Felder.Controls.CCalcEditor edUmsatz;
        protected Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSH;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBU;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edGKonto;
        protected Infragistics.Win.Misc.UltraButton butGKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel3;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel4;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel5;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calDatum;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel7;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel8;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKonto;
        protected Infragistics.Win.Misc.UltraButton btnKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel9;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel10;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edText;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edUStID;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel11;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBeleg1;
        protected Infragistics.Win.Misc.UltraLabel ulGKontoName;
        protected Infragistics.Win.Misc.UltraLabel ulKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel13;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost1;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel15;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost2;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel14;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKostMenge;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel16;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBeleg2;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel17;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calFaelligkeit;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbMWST;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel18;
        /// <summary>
        /// Grid that shows the split lines; InitUltraDataGrid binds it to the default view of
        /// _dtSplittDataViewTable.
        /// </summary>
        protected Infragistics.Win.UltraWinGrid.UltraGrid udg_SplitBuch;
        /// <summary>
        /// Typed dataset whose Split_View and SYS_BU_SPLIT tables are used by the grid and by
        /// GetSplitDataTable.
        /// </summary>
        protected Dralalio.DB.dSBewegungsDaten dSBewegungsDaten1;
        protected Infragistics.Win.Misc.UltraButton butUserSave;
        protected Infragistics.Win.Misc.UltraButton ubtnKost1;
        protected Infragistics.Win.Misc.UltraButton ubtnKost2;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        protected Infragistics.Win.Misc.UltraLabel ulKost1;
        protected Infragistics.Win.Misc.UltraLabel ulKost2;
        /// <summary>
        /// The five SYS_DATUM calendar combos and ten SYS_STRING editors are freely usable fields;
        /// their values travel per split row in GetSplitDataTable.
        /// </summary>
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_05;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_05;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_04;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_04;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_03;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_03;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_02;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_02;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_01;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_01;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_10;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_10;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_09;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_09;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_08;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_08;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_07;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_07;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_06;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_06;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_05;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_05;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_04;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_04;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_03;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_03;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_02;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_02;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_01;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_01;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        protected Infragistics.Win.Misc.UltraLabel ulGesamt;

        /// <summary>
        /// Container the designer code fills with components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // **********************************************************************
        //                  P R O T E C T E D    V A R I A B L E S
        // **********************************************************************
        protected List<string> _strlCtrNames = null;
        /// <summary>
        /// When true, InitUltraDataGrid shows the otherwise hidden WF_ID and POS columns with a
        /// "(Debugmodus)" caption.
        /// </summary>
        protected bool _isDebugMode = false;
        // **********************************************************************
        //               P R I V A T E    V A R I A B L E S
        // **********************************************************************
        private bool _bDirtyFlag = false;
        /// <summary>
        /// Split lines behind the grid. While it is null, SetUmsatz shows 0,00, the grid is not
        /// bound and GetSplitDataTable returns an empty table.
        /// </summary>
        Dralalio.DB.dSBewegungsDaten.Split_ViewDataTable _dtSplittDataViewTable = null;
        /// <summary>
        /// Culture for amount formatting; if it stays null, ToString with a null provider falls
        /// back to the current culture.
        /// </summary>
        System.Globalization.CultureInfo _ci = null;
        /// <summary>
        /// Only stored and returned through the ReadOnly property.
        /// </summary>
        bool _bReadOnly = false;
        /// <summary>
        /// Index being edited; null switches LoadSplitMask to the clear-and-disable branch.
        /// </summary>
        private Dralalio.Common.UDDocIndex _udDocIndex = null;
        /// <summary>
        /// Default key characters, replaced by the first character of the user's settings in
        /// LoadUserHotKeys.
        /// </summary>
        private char _chEnter = 'S';
        private char _chAdd = 'H';
        DateTime _dtStandard = new DateTime(1900, 1, 1);
        Dictionary<string, string> _dicTagToCtrlCorrelation = new Dictionary<string, string>();
        Dictionary<string, string> _dicUsrNameBuffer = new Dictionary<string, string>();
        Dictionary<string, bool> _dicFieldsActivatedState = new Dictionary<string, bool>();
        /// <summary>
        /// Read by LoadSplitMask in complete mode: while it is 0, the Text field is refilled even
        /// if it already holds text.
        /// </summary>
        private int _nActivationCountBySameDok = 0;

        // **********************************************************************
        //                      K O N S T R U K T O R
        // **********************************************************************
        /// <summary>
        /// Konstruktor
        /// </summary>
        public UDErfassungBasicSplit()
        {
            // Must run first, because the designer fields used below are null until
            // InitializeComponent creates them.
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Symbol für abgeschnittene Texte in den Eingabefeldern
            System.Drawing.Image imgOverflow = new System.Drawing.Bitmap(System.Drawing.SystemIcons.Information.ToBitmap(), 13, 13);

            // Thirteen text-based editors that get the overflow marker; labels, the grid and the
            // calendar combos are not included.
            Infragistics.Win.UltraWinEditors.TextEditorControlBase[] editors = new Infragistics.Win.UltraWinEditors.TextEditorControlBase[]
            {
                cmbWKZ, edUmsatz, edSH, edBU, edGKonto, edBeleg1, edKonto,
                edText, edUStID, edKost1, edKost2, edKostMenge, edBeleg2
            };

            // Every editor shares the same 13×13 bitmap instance.
            foreach (Infragistics.Win.UltraWinEditors.TextEditorControlBase editor in editors)
            {
                editor.ShowOverflowIndicator = true;
                editor.OverflowIndicatorImage = imgOverflow;
            }

            // Reihenfolge der Eingabefelder
            _strlCtrNames = new List<string>
            {
                cmbMWST.Name,
                edUmsatz.Name,
                edSH.Name,
                edBU.Name,
                edGKonto.Name,
                edText.Name,
                edKost1.Name,
                edKost2.Name,
                edKostMenge.Name,
                edBeleg2.Name
            };

            // Hooks the percent-key event of the amount editor to EdUmsatz_KeyPercentPress.
            edUmsatz.KeyPercentPress += new EventHandler<Dralalio.UACommonUD.Felder.Controls.KeyPercentPressEventArgs>(EdUmsatz_KeyPercentPress);
        }

        // **********************************************************************
        //                      P U B L I C    P R O P E R T I E S
        // **********************************************************************
        #region PUBLIC PROPERTIES
        /// <summary>
        /// Das Dirty Flag setzen
        /// </summary>
        public bool DirtyFlag
        {
            // LoadSplitMask resets this flag to false after filling the fields from a non-null
            // index.
            get
            {
                return _bDirtyFlag;
            }
            set
            {
                _bDirtyFlag = value;
            }
        }
        #endregion

        /// <summary>
        /// EventHandler&lt;EventArgs&gt; event that subscribers can attach to.
        /// </summary>
        public event EventHandler<System.EventArgs> ResetDirtyFlagMain;

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Den Readonly Wert setzen
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _bReadOnly;
            }
            set
            {
                this._bReadOnly = value;
            }
        }
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Den Dokumentindex setzen
        /// </summary>
        public Dralalio.Common.UDDocIndex DocIndex
        {
            // Setting the index here does not reload the mask; LoadSplitMask(UDDocIndex) both
            // stores it and refills the controls.
            get
            {
                return _udDocIndex;
            }
            set
            {
                _udDocIndex = value;
            }

        }
        #endregion

        // **********************************************************************
        //                      P R I V A T E    F U N C T I O N S
        // **********************************************************************
        #region PRIVATE FUNCTIONS
        /// <summary>
        /// Lade die Eingabemaske
        /// </summary>
        void LoadSplitMask(bool bIsComleteMode = false)
        {
            // Wir werden uns einmal die Validierung von allen Controls für unser DocIndex ansehen was
            // wir mit der Property DocIndex übergeben bekommen haben
            this.ResetValidator();
            // Loads the user's hot keys on every load, so changed user settings apply on the next
            // document.
            LoadUserHotKeys();

            // Suppresses the base class text-selected handling while fields are written
            // programmatically; it is switched back on at the end of the method.
            base.SuspendTextSelectedEvent = true;

            // Without an index, all direct child controls are disabled and emptied, and the
            // description labels and split lines are cleared.
            if (this._udDocIndex == null)
            {
                foreach (Control ctr in this.Controls)
                {
                    ctr.Enabled = false;

                    // The comparison uses the exact runtime type name, so a subclass of one of
                    // these editors is disabled but keeps its text.
                    if (ctr.GetType().ToString() == "Infragistics.Win.UltraWinEditors.UltraComboEditor" ||
                        ctr.GetType().ToString() == "Infragistics.Win.UltraWinEditors.UltraTextEditor")
                    {
                        ctr.Text = "";
                        continue;
                    }
                    if (ctr.GetType().ToString() == "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown")
                    {
                        ctr.Text = "";
                        continue;
                    }
                    if (ctr.GetType().ToString() == "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo")
                    {
                        ctr.Text = "";
                        continue;
                    }
                    if (ctr.GetType().ToString() == "Dralalio.UACommonUD.Felder.Controls.CCalcEditor")
                    {
                        ctr.Text = "";
                        continue;
                    }
                }

                // Description labels are not disabled-and-cleared by the loop above, because
                // labels fall through all type checks.
                ulGKontoName.Text = string.Empty;
                ulKonto.Text = string.Empty;
                ulKost1.Text = string.Empty;
                ulKost2.Text = string.Empty;

                // Clears the split rows but keeps the table object, so the grid binding survives.
                if (_dtSplittDataViewTable != null)
                    _dtSplittDataViewTable.Clear();
            }
            else
            {
                // Every direct child is visited; its Tag names the index field it shows, and
                // untagged controls get a null key.
                foreach (Control cntr in this.Controls)
                {
                    string strTAG = cntr.Tag as string;

                    // Komplizierte Bedingung
                    // Erklärung:
                    // Im Complete-Modus werden bereits befüllte Felder übersprungen,
                    // außer Konto, Belegfeld 1, Datum und Währung sowie der Text bei
                    // der ersten Aktivierung für dasselbe Dokument.
                    if (bIsComleteMode && !string.IsNullOrEmpty(cntr.Text))
                    {
                        // Example: in complete mode a filled "Text" field on the first activation
                        // (count 0) is reloaded, while a filled "Kost 1" field is skipped and
                        // keeps the user's input.
                        if (strTAG == "Text" && this._nActivationCountBySameDok == 0)
                        {

                        }
                        else
                        {
                            if (strTAG != "Konto" && strTAG != "Belegfeld 1" &&
                                    strTAG != "Datum" && strTAG != "Währung")
                            {
                                continue;
                            }
                        }
                    }

                    // A missing field value is turned into an empty string so all branches below
                    // can treat it as text.
                    string strValue = _udDocIndex.GetIndexField(strTAG);

                    if (strValue == null)
                        strValue = "";

                    switch (cntr.GetType().ToString())
                    {
                        // Combo boxes: an empty value selects the first list entry instead of
                        // leaving the text empty.
                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                            if (!string.IsNullOrEmpty(strValue))
                            {
                                // MWST_INT is held in tenths: "190" parses to 190, becomes 19.0
                                // and is shown as "19.0" with one decimal in the current culture;
                                // a non-numeric value is shown unchanged.
                                if (cntr.Tag.ToString() == "MWST_INT")
                                {
                                    double dVal = 0;
                                    if (double.TryParse(strValue, out dVal))
                                    {
                                        dVal = dVal / 10;
                                        strValue = dVal.ToString("F01");
                                    }
                                }
                                else
                                    if (cntr.Tag.ToString() == "MWST" && !cntr.Visible)
                                        strValue = "";

                                cntr.Text = strValue;
                            }
                            else
                            {
                                (cntr as Infragistics.Win.UltraWinEditors.UltraComboEditor).SelectedIndex = 0;
                            }

                            break;
                        // Text editors: edSH keeps its text here because SetUmsatz sets it from
                        // the remaining amount after the loop.
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":

                            if (!string.Equals(cntr.Name, "edSH"))
                                cntr.Text = strValue;

                            // Dann schauen wir mal ob ein Konto angegeben wurde.
                            // Wenn dies der Fall ist, dann schauen wir, ob wir zu der
                            // Kontonummer, die Kontobezeichnung finden.
                            if (string.Equals(cntr.Tag.ToString(), "Konto"))
                            {

                                // An account value of "-1" clears the editor, then the label is
                                // set from GetKontoDescription of that value.
                                if (string.Equals(strValue, "-1"))
                                {
                                    cntr.Text = "";
                                    this.SetUltraLableTextEndToolTip(this.ulKonto, "");
                                }
                                this.SetUltraLableTextEndToolTip(this.ulKonto, GetKontoDescription(strValue));
                            }

                            // A counter account of "-1" or "0" counts as empty and clears both the
                            // editor and its name label.
                            if (string.Equals(cntr.Tag.ToString(), "Gegenkonto"))
                            {
                                if (string.Equals(strValue, "-1") || string.Equals(strValue, "0"))
                                {
                                    cntr.Text = "";
                                    SetUltraLableTextEndToolTip(ulGKontoName, "");
                                }
                                else
                                {
                                    // Version 1.4
                                    // Hier schauen wir nun ob wir in _udDocIndex.IndexFields ein UKNR
                                    // zu dem Gegenkonto finden. Dann verwenden wir dieses
                                    if (base.Context.SystemContext.Data.UKNR_InUse)
                                    {
                                        // When UKNR is in use and the index holds a UKNR other
                                        // than "-1", it is appended to the counter account: "1200"
                                        // and "5" become "1200.5".
                                        if (_udDocIndex.IndexFields.ContainsKey("UKNR"))
                                        {
                                            string strUKNR = _udDocIndex.IndexFields["UKNR"];
                                            if (strUKNR != "-1")
                                            {
                                                if (strValue != "0")
                                                {
                                                    strValue = string.Format("{0}.{1}", strValue, strUKNR);
                                                    cntr.Text = strValue;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The name is looked up with the possibly extended value and left
                                // empty when the external bookkeeping or its account list is
                                // missing.
                                SetUltraLableTextEndToolTip(ulGKontoName, (_ExternFibu == null || _ExternFibu.Konten == null || string.IsNullOrEmpty(strValue)) ? "" : _ExternFibu.Konten.GetSachkontoDescription(strValue));

                            }
                            // Cost centres 1 and 2 use the same lookup, told apart by the level
                            // number passed as the second argument.
                            if (string.Equals(cntr.Tag.ToString(), "Kost 1"))
                            {
                                this.SetUltraLableTextEndToolTip(ulKost1, GetKostenstellenDescription(strValue, 1));
                            }

                            if (string.Equals(cntr.Tag.ToString(), "Kost 2"))
                            {
                                this.SetUltraLableTextEndToolTip(ulKost2, GetKostenstellenDescription(strValue, 2));
                            }


                            break;
                        // Calculator editors, calculator drop-downs and calendar combos take the
                        // raw string, so the control itself must parse it.
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                            cntr.Text = strValue;
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                            cntr.Text = strValue;
                            break;
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            cntr.Text = strValue;
                            break;
                        // Buttons, labels, the grid and any other control type receive no value.
                        case "Infragistics.Win.Misc.UltraButton":
                        case "Infragistics.Win.Misc.UltraLabel":
                        default:
                            break;
                        case "Infragistics.Win.UltraWinGrid.UltraGrid":
                            break;
                    }
                }

                // Binds and formats the grid after the fields are filled, and before SetUmsatz
                // reads the split lines.
                InitUltraDataGrid();


                // Wenn ein Umsat von den Index vorhanden ist, dann setzen wir den Gesamt als Umsatzlabel
                if (!string.IsNullOrEmpty(this._udDocIndex.GetIndexField("Umsatz")))
                {
                    // Shows the absolute gross amount of the main row in _ci; a BRUTTO of -119.5
                    // appears as 119.50 or 119,50 depending on the culture.
                    ulGesamt.Text = "Gesamt " + Math.Abs(this._udDocIndex.Sys_bu_MainRow.BRUTTO).ToString("F02", this._ci);
                }
                else
                    ulGesamt.Text = "";

                // Die einzelnen Umsätze berechnen
                SetUmsatz();
                // Values written by the load are not user changes, so the dirty flag is cleared.
                _bDirtyFlag = false;
            }

            // Validation runs only with an index; in the empty branch every control is disabled
            // anyway.
            if (_udDocIndex != null)
                ValidateAllFields();

            // Re-enables the base class text-selected handling switched off at the start.
            base.SuspendTextSelectedEvent = false;
        }

        /// <summary>
        /// Den Restumsatz und das Soll/Haben-Kennzeichen setzen.
        /// </summary>
        private void SetUmsatz()
        {
            // The remainder comes from CalcSumRest; its sign selects the side and only its
            // absolute value is shown.
            if (_dtSplittDataViewTable != null)
            {
                double dNewValue = CalcSumRest();
                // A positive remainder gives "S"; zero or negative gives "H". Example: -250 shows
                // H and 250.00 in _ci.
                if (dNewValue > 0)
                {
                    edSH.Text = "S";
                }
                else
                {
                    edSH.Text = "H";
                }

                edUmsatz.Text = Math.Abs(dNewValue).ToString("F02", _ci);
            }
            else
                edUmsatz.Text = "0,00";

            // Focus is set after each recalculation so the next entry starts in the first field.
            SetFocusAndSelection();
        }

        /// <summary>
        /// Den Focus und die Selektion der Textbox setzen.
        /// </summary>
        public void SetFocusAndSelection()
        {
            // With a static custom mask, focus goes to the first name in _strlCtrNames, which the
            // list only allows when it holds at least two names.
            if (!string.IsNullOrEmpty(base.Context.SystemContext.Data.StaticCustomMask) && this._strlCtrNames.Count > 1)
            {
                // IndexOfKey looks up the child by its Name, which the constructor took from the
                // designer fields.
                int nIndex = this.Controls.IndexOfKey(this._strlCtrNames[0]);
                System.Windows.Forms.Control control = this.Controls[nIndex];
                if (control.Enabled)
                {
                    control.Focus();
                    // Text is selected so typing replaces it; a combo in DropDown style is focused
                    // without selecting its text.
                    if (control is Infragistics.Win.UltraWinEditors.TextEditorControlBase)
                    {
                        if (!(control is Infragistics.Win.UltraWinEditors.UltraComboEditor))
                            (control as Infragistics.Win.UltraWinEditors.TextEditorControlBase).SelectAll();
                        else if ((control as Infragistics.Win.UltraWinEditors.UltraComboEditor).DropDownStyle != Infragistics.Win.DropDownStyle.DropDown)
                            (control as Infragistics.Win.UltraWinEditors.UltraComboEditor).SelectAll();
                    }
                    else if (control is System.Windows.Forms.TextBoxBase)
                        (control as System.Windows.Forms.TextBoxBase).SelectAll();
                }
                else
                {
                    // If the first control is disabled, focus moves on via SetFocusByNextAktiv,
                    // but only while the save button is enabled.
                    if (butUserSave.Enabled)
                        this.SetFocusByNextAktiv(control);
                }
            }
            else
            {
                // Without a custom mask the amount editor always gets focus with its text
                // selected.
                edUmsatz.Focus();
                edUmsatz.SelectAll();
            }
        }

        /// <summary>
        /// Die Userdefinierten Tasten laden
        /// </summary>
        private void LoadUserHotKeys()
        {
            // User keys are read only while SuccessfullRegistered is true; otherwise the previous
            // or default characters stay.
            if (SuccessfullRegistered)
            {
                string strButtonString = base.Context.UserContext.Data.BUTTONS_ENTER;
                // Only the first character of the setting is used: "Soll" gives 'S', and an empty
                // setting keeps the current value.
                _chEnter = !string.IsNullOrEmpty(strButtonString) ? strButtonString.ToCharArray(0, 1)[0] : _chEnter;

                strButtonString = base.Context.UserContext.Data.BUTTONS_ADD;
                _chAdd = !string.IsNullOrEmpty(strButtonString) ? strButtonString.ToCharArray(0, 1)[0] : _chAdd;
            }
        }

        /// <summary>
        /// Die Kontobeschreibung holen.
        /// </summary>
        /// <param name="strKontoNr">
        /// Kontio Nr. zu welcher eine Beschreibung gesucht wird
        /// </param>
        /// <returns>
        /// Kontio Nr. Beschreibung
        /// </returns>
        private string GetKontoDescription(string strKontoNr)
        {
            // Returns an empty string when the number does not parse, when it is 0, or when the
            // external bookkeeping or its account list is missing.
            string strBeschreibung = "";

            long lKonto = 0;
            if (long.TryParse(strKontoNr, out lKonto) && _ExternFibu != null && _ExternFibu.Konten != null)
            {
                if (lKonto == 0)
                {
                    return string.Empty;
                }

                // All three lookups run for every number, because one account number may exist as
                // general ledger, creditor or debtor account.
                Dralalio.UACommonUD.Konten.CSachkonto sachkonto = _ExternFibu.Konten.GetSachkonto(lKonto);
                Dralalio.UACommonUD.Konten.CPersonenkonto personenkontoKREDITOR = _ExternFibu.Konten.GetPersonenkonto(lKonto, UAManagement.CAbgleich.KontoTyp.Kreditor);
                Dralalio.UACommonUD.Konten.CPersonenkonto personenkontoDEBITOR = _ExternFibu.Konten.GetPersonenkonto(lKonto, UAManagement.CAbgleich.KontoTyp.Debitor);

                // Precedence: general ledger description, then debtor, then creditor; no match
                // gives an empty string.
                if (sachkonto != null)
                    strBeschreibung = sachkonto.StrBeschreibung;
                else if (personenkontoDEBITOR != null)
                    strBeschreibung = personenkontoDEBITOR.Bezeichung;
                else if (personenkontoDEBITOR == null && personenkontoKREDITOR != null)
                    strBeschreibung = personenkontoKREDITOR.Bezeichung;
                else
                {
                    strBeschreibung = string.Empty;
                }
            }

            return strBeschreibung;
        }

        /// <summary>
        /// Binds the split table's default view to the grid and adjusts its columns; does nothing
        /// while the table is null.
        /// </summary>
        private void InitUltraDataGrid()
        {
            if (_dtSplittDataViewTable != null)
            {
                // Prepares the split table before it is bound, so the grid builds its columns from
                // the prepared table.
                InitSplittDataViewTable();

                this.udg_SplitBuch.DataSource = _dtSplittDataViewTable.DefaultView;
                this.udg_SplitBuch.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                // Only band 0 is formatted, as the view is bound as a flat table.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in this.udg_SplitBuch.DisplayLayout.Bands[0].Columns)
                {
                    // Amount columns get two decimals and right alignment, so 12.5 shows as 12.50.
                    if (string.Equals(column.Key, "BRUTTOVIEW") ||
                        string.Equals(column.Key, "MWST") ||
                        string.Equals(column.Key, "NETTOVIEW"))
                    {
                        column.Format = "F02";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    }

                    if (string.Equals(column.Key, "SH") ||
                        string.Equals(column.Key, "SL_BU"))
                    {
                        column.Width = 25;
                    }

                    // With Unibasis bookkeeping and no static custom mask, the SL_BU column is
                    // headed "BU".
                    if (base.Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.Unibasis)
                    {
                        if (string.IsNullOrEmpty(base.Context.SystemContext.Data.StaticCustomMask))
                        {
                            if (string.Equals(column.Key, "SL_BU"))
                                column.Header.Caption = "BU";
                        }
                    }

                    if (string.Equals(column.Key, "GKONTO"))
                        column.Width = 45;

                    // Internal key and state columns are hidden; debug mode shows WF_ID and POS
                    // again below.
                    if (string.Equals(column.Key, "BRUTTO") || string.Equals(column.Key, "NETTO") || string.Equals(column.Key, "BUCHFLAG") ||
                        string.Equals(column.Key, "HEFT_ID") || string.Equals(column.Key, "BU_SPLIT_ID") || string.Equals(column.Key, "SPLITNR") || string.Equals(column.Key, "BU_SLPIT_GUID") ||
                        string.Equals(column.Key, "WF_ID") || string.Equals(column.Key, "POS"))
                    {
                        column.Hidden = true;
                    }
                }
                if (this._isDebugMode)
                {
                    // Indexing by key assumes the bound table has WF_ID and POS columns.
                    this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["WF_ID"].Header.Caption = "WF_ID (Debugmodus)";
                    this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["WF_ID"].Hidden = false;
                    this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["POS"].Header.Caption = "Pos (Debugmodus)";
                    this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["POS"].Hidden = false;
                }

                // Forces the grid to repaint with the new layout.
                this.udg_SplitBuch.Update();
            }
        }

        /// <summary>
        /// Builds a new, detached SYS_BU_SPLIT table from the grid rows, with one output row per
        /// view row in view-table order.
        /// </summary>
        public Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable GetSplitDataTable()
        {
            // A fresh table is returned on each call, so callers get no link to the grid data.
            Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable dtSplitDataTable = new Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable();

            if (_dtSplittDataViewTable != null)
            {
                foreach (Dralalio.DB.dSBewegungsDaten.Split_ViewRow row in this._dtSplittDataViewTable.Rows)
                {
                    // NewRow creates a row with the table's schema; it is only part of the table
                    // once Rows.Add below runs.
                    Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow rowW = dtSplitDataTable.NewRow() as Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow;

                    // Amounts, accounts, cost centres, texts and ids are copied field by field
                    // from the view row.
                    rowW.BRUTTO = row.BRUTTO;
                    rowW.SL_BU = row.SL_BU;
                    rowW.GKONTO = row.GKONTO;
                    rowW.MWST = row.MWST;
                    rowW.NETTO = row.NETTO;
                    rowW.KOST1 = row.KOST1;
                    rowW.KOST2 = row.KOST2;
                    rowW.KOSTMENGE = row.KOSTMENGE;
                    rowW.BUTEXT = row.BUTEXT;
                    rowW.BELEGFELD2 = row.BELEGFELD2;
                    rowW.BUCHFLAG = row.BUCHFLAG;
                    rowW.SPLITNR = row.SPLITNR;
                    rowW.HEFT_ID = row.HEFT_ID;
                    rowW.BU_SLPIT_GUID = row.BU_SLPIT_GUID;
                    rowW.GKONTO_BEZ_ = row.GKONTO_BEZ_;
                    rowW.KOST_1_BEZ_ = row.KOST_1_BEZ_;
                    rowW.KOST_2_BEZ_ = row.KOST_2_BEZ_;
                    // A null UKNR is stored as -1, the same value LoadSplitMask treats as "no
                    // UKNR".
                    rowW.UKNR = row.IsUKNRNull() ? -1 : row.UKNR;
                    rowW.SYS_STRING_01 = row.SYS_STRING_01;
                    rowW.SYS_STRING_02 = row.SYS_STRING_02;
                    rowW.SYS_STRING_03 = row.SYS_STRING_03;
                    rowW.SYS_STRING_04 = row.SYS_STRING_04;
                    rowW.SYS_STRING_05 = row.SYS_STRING_05;
                    rowW.SYS_STRING_06 = row.SYS_STRING_06;
                    rowW.SYS_STRING_07 = row.SYS_STRING_07;
                    rowW.SYS_STRING_08 = row.SYS_STRING_08;
                    rowW.SYS_STRING_09 = row.SYS_STRING_09;
                    rowW.SYS_STRING_10 = row.SYS_STRING_10;

                    // Null SYS_DATUM values become 1900-01-01 from _dtStandard, so the target
                    // columns always hold a date.
                    if (!row.IsSYS_DATUM_01Null())
                        rowW.SYS_DATUM_01 = row.SYS_DATUM_01;
                    else
                        rowW.SYS_DATUM_01 = _dtStandard;

                    if (!row.IsSYS_DATUM_02Null())
                        rowW.SYS_DATUM_02 = row.SYS_DATUM_02;
                    else
                        rowW.SYS_DATUM_02 = _dtStandard;

                    if (!row.IsSYS_DATUM_03Null())
                        rowW.SYS_DATUM_03 = row.SYS_DATUM_03;
                    else
                        rowW.SYS_DATUM_03 = _dtStandard;

                    if (!row.IsSYS_DATUM_04Null())
                        rowW.SYS_DATUM_04 = row.SYS_DATUM_04;
                    else
                        rowW.SYS_DATUM_04 = _dtStandard;

                    if (!row.IsSYS_DATUM_05Null())
                        rowW.SYS_DATUM_05 = row.SYS_DATUM_05;
                    else
                        rowW.SYS_DATUM_05 = _dtStandard;

                    // An empty initials field falls back to the current user's initials.
                    if (string.IsNullOrEmpty(row.KUERZEL))
                        rowW.KUERZEL = base.Context.UserContext.Data.StrKuerzel;
                    else
                        rowW.KUERZEL = row.KUERZEL;

                    DateTime dtTemp = new DateTime(1900, 1, 1);

                    // A missing or 1900-01-01 creation date is replaced by the current time, so
                    // new split lines get a timestamp.
                    if (row.IsERSTELLTNull() || row.ERSTELLT == dtTemp)
                        rowW.ERSTELLT = System.DateTime.Now;
                    else
                        rowW.ERSTELLT = row.ERSTELLT;

                    // POS is the 1-based row position: the third row in the view table gets POS 3.
                    rowW.POS = this._dtSplittDataViewTable.Rows.IndexOf(row) + 1;

                    dtSplitDataTable.Rows.Add(rowW);
                }
            }
            // Returns an empty table when no split lines are loaded.
            return dtSplitDataTable;
        }


        /// <summary>
        /// Die zu bearbeitenden Daten laden.
        /// </summary>
        /// <param name="UDDocIndex">
        /// Der zu bearbeitende Index.
        /// </param>
        public void LoadSplitMask(Dralalio.Common.UDDocIndex UDDocIndex)
        {
            // Stores the index first, because the private LoadSplitMask reads _udDocIndex to
            // choose between clearing and filling.
            _udDocIndex = UDDocIndex;
            // Runs with bIsComleteMode false, so every tagged control is refilled from the index.
            this.LoadSplitMask();
        }

        #endregion
    }
}
