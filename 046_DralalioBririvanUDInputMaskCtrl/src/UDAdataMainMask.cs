/*
 * Edits the bookkeeping index fields of one document in a WinForms mask; each child control's Tag
 * names the index field it shows, so loading walks this.Controls and matches values by Tag. The
 * Load handler sets field lengths, builds the tag-to-control map and merges lookup tables into the
 * dataset, and LoadData then copies the values of the UDDocIndex held in DocIndex into the
 * controls, fires the personal-account event and places the focus. Save reloads the stored index
 * from the database, merges it into the held one, calls SetIndexValues, sets the folder and
 * HEFTNAME fields, saves and raises IndexChanged. A check string captured after loading and after
 * saving drives DirtyFlag, and a flag suppresses value-change handling while the controls are
 * being filled. The +K and +G buttons open account pickers whose choice is written back into the
 * account editors and their description labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;
using Dralalio;
using Dralalio.Common;
using Dralalio.DB;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Felder.Controls;
using common_cs;
using common_cs.Adata;
using common_cs.GUIControls;
using UDErfassungUltra;
using DralalioInterface.Adata;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDAdataMainMask : UDFibuValidatableCtrl, IErfassungMain, IErfassung, IIndexChanged, IPersonenKontenNrSelected
    {        
        #region Fields and Properties

        /// <summary>
        /// CultureInfo der Umgebung.
        /// </summary>
        private System.Globalization.CultureInfo _ci = null;    

        /// <summary>
        /// Flag für ReadOnly.
        /// </summary>
        private bool _bReadOnlyFlag = false;

        /// <summary>
        /// Editors, combos and labels of the mask; SetMaskFields compares the Tag of these controls
        /// against names such as "Netto", "Mw1", "Konto", "G-Konto", "Buchungstext", "Brutto" and
        /// "WKZ" to pick special handling.
        /// </summary>
        protected UltraButton butUserSave;
        protected UltraLabel ulWKZ;
        protected UltraCalendarCombo calDatum;
        protected UltraLabel ulEngDatum;
        protected CCalcEditor edUmsatz;
        protected UltraLabel ulBrutto;
        protected UltraLabel ulSA;
        protected UltraLabel ulBKZ;
        protected UltraButton btnKonto;
        protected UltraTextEditor edKonto;
        protected UltraLabel ulKonto;
        protected UltraLabel ulBelegdatum;
        protected UltraCalendarCombo calBelegdatum;
        protected UltraTextEditor edBeleg2;
        protected UltraLabel ulBelegfeld_2;
        protected UltraLabel ulMw1;
        protected UltraTextEditor edMwStBetrag1;
        protected UltraLabel ulMwStBetrag1;
        protected UltraLabel ulMw2;
        protected UltraLabel ulMwStBetrag2;
        protected UltraTextEditor edMwStBetrag2;
        protected UltraLabel ulNetto;
        protected UltraTextEditor edNetto;
        protected UltraButton butGKonto;
        protected UltraTextEditor edGKonto;
        protected UltraLabel ulGegenkonto;
        protected UltraButton btnKST;
        protected UltraLabel ulKST;
        protected UltraLabel ulKTR;
        protected UltraButton btnKTR;
        protected UltraTextEditor edText;
        protected UltraLabel ulBuchungstext;
        protected UltraLabel ulZKZ;
        private UltraTextEditor edN_T;
        protected UltraLabel ulN_T;
        protected UltraCalendarCombo calFaelligkeit;
        protected UltraLabel ulSK_Frist;
        protected UltraCalendarCombo calSK_Frist;
        protected UltraLabel ulSK_T;
        private UltraTextEditor edSK_T;
        private UltraTextEditor edSK_Abzug;
        protected UltraLabel ulSK_Abzug;
        private UltraTextEditor edSK_Percent;
        protected UltraLabel ulSK_Percent;
        protected UltraLabel ulFaeligkeit;
        private UltraTextEditor edAuftragsnummer;
        protected UltraLabel ulRA;
        protected UltraLabel ulAuftragsnummer;
        private UltraComboEditor cmbBLZ;
        private UltraComboEditor cmbBankkonto;
        protected UltraLabel ulBLZ;
        protected UltraLabel ulBankkonto;
        private UltraTextEditor edVerwendungszweck;
        protected UltraLabel ulVerwendungszweck;
        private UltraCombo cmblSA;
        private Dralalio.DB.DSAdataErfassung dsAdataErfassung1;
        private UltraCombo cmblBKZ;
        private UltraCombo cmblMW1;
        private UltraCombo cmblMW2;
        private UltraCombo cmblZKZ;
        private UltraCombo cmblRA;
        private UltraLabel ulKontoBeschr;
        private UltraLabel ulGKontoBeschr;
        private UltraCombo cmblWKZ;
        private UltraCombo cmblKST;
        private UltraCombo cmblKTR;
        private UltraTextEditor edBelegfeld1;
        protected UltraLabel ulBelegfeld1;
        protected UltraButton ubtnBUTextEdit;
        private UltraToolTipManager uToolTipMngrAdata;
        private UltraComboEditor cmbIBAN;
        private UltraComboEditor cmbBIC;
        protected UltraLabel ulIBAN;
        protected UltraLabel ulBIC;
        private Dictionary<string, bool> _dicFieldsActivatedState;

        #endregion

        #region Properties

        /// <summary>
        /// Liefert, ob sich die Werte der Maske seit dem letzten Laden bzw. Speichern geändert haben.
        /// </summary>
        public bool DirtyFlag
        {
            // Recomputes the check string from the current control values on every read, so the
            // result depends on content, not on edit events: changing a field and typing the old
            // value back makes DirtyFlag false again.
            get
            {
                string strNewCheckString = GetDirtyFlagCheckString();
                // The stored snapshot is refreshed at the end of SetMaskFields and in Save, so
                // right after loading or saving the two strings match and DirtyFlag is false.
                return !(string.Equals(_strDirtyFlagChackString, strNewCheckString));
            }
        }

        /// <summary>
        /// Property, ob die Maske ReadOnly sein soll oder nicht.<br />
        ///  - Read-Only: Beim Aufruf SaveData wird verhindert, dass die Daten und Neg-Zähler im Dokumenteigenschaftsblatt geändert bzw. geschrieben werden.
        /// </summary>
        public bool ReadOnly
        {
            get { return _bReadOnlyFlag; }
            set { _bReadOnlyFlag = value; }
        }

                /// <summary>
        /// UDDocIndex; Inhalt der Dokumenten-Seiten.
        /// </summary>
        private UDDocIndex _udDocIndex = null;
        /// <summary>
        /// The index being edited; when it is null, SetMaskFields clears and disables the controls
        /// and Save writes nothing to the database.
        /// </summary>
        public UDDocIndex DocIndex
        {
            get { return _udDocIndex; }
            set { _udDocIndex = value; }
        }


        #endregion

        #region Members
            
            /// <summary>
            /// Liste mit den Namen der Controls in Tab-Reihenfolge.
            /// </summary>
            List<string> _strlCtrNames = null;

            /// <summary>
            /// Merker für den Brutto-Betrag
            /// </summary>
            private string _sBruttoMem = "";

            /// <summary>
            /// Flag für den ChangeValue-Handler
            /// </summary>
            private bool _bAllowHandleChangeValueEvent = false;

            /// <summary>
            /// Flag ob die Maske gesperrt ist oder nicht.
            /// </summary>
            private bool _Locked = false;

            /// <summary>
            /// Checkstring für DirtyFlag.
            /// </summary>
            private string _strDirtyFlagChackString = string.Empty;

            /// <summary>
            /// Dictionary mit der Zuordung der Controls zum ihren Tags
            /// </summary>
            private Dictionary<string, string> _dicTagToCtrlCorrelation = new Dictionary<string, string>();

            private string strCheckString_Fields = string.Empty;

            /// <summary>
            /// Projekt-Control und seine Größe.
            /// </summary>
            private CProjectCtrl _projectCtrl = null;
            private Size _sizeProjectCtrl = new Size(262, 44);

            /// <summary>
            /// Dictionary mit den Pflichtfeldern.
            /// </summary>
            private Dictionary<string, bool> _dicPflichtFelder = new Dictionary<string, bool>();

            private string _strCheckString_Fields = string.Empty;

            /// <summary>
            /// Flags, ob die MwSt-Beträge berechnet werden dürfen.
            /// </summary>
            private bool _bAllowCalcMwBetrag1 = true;
            private bool _bAllowCalcMwBetrag2 = true;

            /// <summary>
            /// Zusatztexte.
            /// </summary>
            private string _sZText1 = "";
            private string _sZText2 = "";
            private string _sZText3 = "";

            private IContainer components = null;
        #endregion
        #region Constructor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public UDAdataMainMask()
        {
            // UI-Elemente laden
            InitializeComponent();
            // Assigned after InitializeComponent so it replaces any font the designer set on the
            // control itself; child controls that don't set their own font inherit it.
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        }

        #endregion

        #region Init-Functions

        /// <summary>
        /// Setzt die Datenbankfelder auf die maximale Zeichenanzahl.
        /// </summary>
        private void InitFieldsMaxLengs()
        {
            // Called from the Load handler, so the limits apply before LoadData fills the fields;
            // combos for single-letter codes such as SA, BKZ and ZKZ accept exactly one character.
            this.cmblSA.MaxLength = 1;
            this.cmblBKZ.MaxLength = 1;
            this.edBeleg2.MaxLength = 27;
            this.cmblMW1.MaxLength = 2;
            this.cmblMW2.MaxLength = 2;
            this.cmblKST.MaxLength = 7;
            this.cmblKTR.MaxLength = 18;
            this.edText.MaxLength = 27;
            this.cmblWKZ.MaxLength = 3;
            this.cmblZKZ.MaxLength = 1;
            this.edN_T.MaxLength = 3;
            this.edSK_Percent.MaxLength = 4;
            this.edSK_T.MaxLength = 3;
            this.cmblRA.MaxLength = 4;
            this.edAuftragsnummer.MaxLength = 29;
            this.cmbBLZ.MaxLength = 8;
            this.cmbBIC.MaxLength = 11;
            this.cmbBankkonto.MaxLength = 10;
            // 34 characters is the longest IBAN allowed by the IBAN standard, and 11 above is the
            // full BIC length.
            this.cmbIBAN.MaxLength = 34;
            this.edVerwendungszweck.MaxLength = 40;
            this.edBelegfeld1.MaxLength = 27;
        }

        /// <summary>
        /// Initialisiert eine Liste mit den Namen der Controls in der reihenfolge in der man die Controls erreichen kann. Über die Tab-Taste
        /// </summary>
        private void InitOrderedCtrlNameList()
        {
            // Builds a new list on each call; the order of the Add calls is the Tab order the list
            // describes, and LoadData only sets the focus when the list is non-empty.
            _strlCtrNames = new List<string>();

            // The first 26 entries are fixed; the bank block below adds 2 more and the tail adds
            // 3, so the finished list holds 31 names in either mode.
            _strlCtrNames.Add(this.cmblSA.Name);
            _strlCtrNames.Add(this.cmblBKZ.Name);
            _strlCtrNames.Add(edKonto.Name);
            _strlCtrNames.Add(edUmsatz.Name);
            _strlCtrNames.Add(calBelegdatum.Name);
            _strlCtrNames.Add(calDatum.Name);
            _strlCtrNames.Add(edBeleg2.Name);
            _strlCtrNames.Add(cmblMW1.Name);
            _strlCtrNames.Add(edMwStBetrag1.Name);
            _strlCtrNames.Add(cmblMW2.Name);
            _strlCtrNames.Add(edMwStBetrag2.Name);
            _strlCtrNames.Add(edNetto.Name);
            _strlCtrNames.Add(edGKonto.Name);
            _strlCtrNames.Add(cmblKST.Name);
            _strlCtrNames.Add(cmblKTR.Name);
            _strlCtrNames.Add(edText.Name);
            _strlCtrNames.Add(cmblWKZ.Name);
            _strlCtrNames.Add(cmblZKZ.Name);
            _strlCtrNames.Add(edN_T.Name);
            _strlCtrNames.Add(calFaelligkeit.Name);
            _strlCtrNames.Add(edSK_Percent.Name);
            _strlCtrNames.Add(edSK_Abzug.Name);
            _strlCtrNames.Add(edSK_T.Name);
            _strlCtrNames.Add(calSK_Frist.Name);
            _strlCtrNames.Add(cmblRA.Name);
            _strlCtrNames.Add(edAuftragsnummer.Name);

            // Only one bank pair is visible and in the list: with the flag set, BIC and IBAN are
            // shown and added while bank code and account are hidden; without it the reverse
            // happens.
            if (this.Context.SystemContext.Data.AllowAdataSwift)
            {
                cmbBIC.Visible = true;
                ulBIC.Visible = true;
                cmbIBAN.Visible = true;
                ulIBAN.Visible = true;
                _strlCtrNames.Add(cmbBIC.Name);
                _strlCtrNames.Add(cmbIBAN.Name);
                cmbBLZ.Visible = false;
                ulBLZ.Visible = false;
                cmbBankkonto.Visible = false;
                ulBankkonto.Visible = false;
            }
            else
            {
                cmbBLZ.Visible = true;
                ulBLZ.Visible = true;
                cmbBankkonto.Visible = true;
                ulBankkonto.Visible = true;
                _strlCtrNames.Add(cmbBLZ.Name);
                _strlCtrNames.Add(cmbBankkonto.Name);
                cmbBIC.Visible = false;
                ulBIC.Visible = false;
                cmbIBAN.Visible = false;
                ulIBAN.Visible = false;
            }
            // Added after either bank pair, so these three keep the last places in the order
            // whichever mode is active.
            _strlCtrNames.Add(edVerwendungszweck.Name);            
            _strlCtrNames.Add(edBelegfeld1.Name);
            _strlCtrNames.Add(butUserSave.Name);
        }

        #endregion
        
        #region Public - Functions

        /// <summary>
        /// Setzt die Daten im Dokumenteigenschaftsblatt mit den Werten der einzelnen Controls (Tag).
        /// </summary>
        public void Save()
        {
            //Daten der Maske im Dokumenteigenschaftsblatt (DokIndex/UDIndex) setzen
            if (_udDocIndex != null)
            {
                // A fresh UDDocIndex is loaded by DocUID so that index fields this mask does not
                // handle, but which are stored on the document, are copied into the held index and
                // survive the save.
                UDDocIndex docIndex = new UDDocIndex(this.Context.SystemContext);

                int iResult = docIndex.LoadFromDB(_udDocIndex.DocUID);
                // Only a positive load result triggers the copy; zero or a negative result leaves
                // the held index as it is. Stored values also replace in-memory values with the
                // same key at this point.
                if (iResult > 0)
                {
                    foreach (KeyValuePair<string, string> kvIndex in docIndex.IndexFields)
                    {// Die Indexfelder, die die UDAdataMask nicht anspricht, auf diesem Dokument sollen behalten bleiben
                        _udDocIndex.SetIndexField(kvIndex.Key, kvIndex.Value);
                    }
                }
            }

            // Runs after the merge and even when no index is held; the folder name and HEFTNAME
            // set below are applied after it.
            SetIndexValues();

            if (_udDocIndex != null)
            {
                // SA "1" files the document under outgoing invoices, any other SA text, including
                // empty, under incoming ones; the client number is zero-padded to eight digits,
                // e.g. 42 gives "MANDANTEN:00000042:AUSGANGSRECHNUNGEN".
                if (this.cmblSA.Text == "1")
                    _udDocIndex.FolderNameIntern = "MANDANTEN:" + base.Context.MandantContext.Data.MandantNr.ToString("00000000") + ":AUSGANGSRECHNUNGEN";
                else
                    _udDocIndex.FolderNameIntern = "MANDANTEN:" + base.Context.MandantContext.Data.MandantNr.ToString("00000000") + ":EINGANGSRECHNUNGEN";


                // The snapshot is taken from the control values, so DirtyFlag reads false after
                // Save until a control changes again.
                this._strDirtyFlagChackString = GetDirtyFlagCheckString();


                // A description of one character or none counts as missing and yields "Beleg";
                // longer ones are cut to 64 characters, e.g. an 80-character name keeps its first
                // 64.
                if (this.ulKontoBeschr.Text.Length > 1)
                {
                    string s = (ulKontoBeschr.Text.Length > 64) ? this.ulKontoBeschr.Text.Substring(0, 64) : this.ulKontoBeschr.Text;
                    _udDocIndex.SetIndexField("HEFTNAME", s);
                }
                else
                {
                    _udDocIndex.SetIndexField("HEFTNAME", "Beleg");
                }


                // Writes the merged index, including the folder name and HEFTNAME, to the
                // database.
                _udDocIndex.SaveToDB(this.Context.SystemContext);

                // Raised only after SaveToDB, carrying the DocUID and the complete field
                // dictionary; with no subscribers nothing is raised.
                if(IndexChanged != null)
                {
                    this.IndexChanged(this, new DocumentIndexChangedEventArgs(this._udDocIndex.DocUID, this._udDocIndex.IndexFields));
                }
            }
        }

        /// <summary>
        /// Lädt die Daten vom UDIndex in den Controls der einzelnen Register.<br />
        /// Dabei werden die Werte der UDIndex-Felder in die Controls im Register geladen
        /// per Tag-Zuordnung.
        /// </summary>
        public void LoadData()
        {
            // Validator state from the previous document is cleared before any field is refilled.
            this.ResetValidator();

            // The base class's text-selected event is suspended only while the fields are filled,
            // so populating the mask does not fire it; it is re-enabled before the account event
            // below.
            base.SuspendTextSelectedEvent = true;
            SetMaskFields();
            // The gross amount is remembered in normalised form right after filling, as the
            // reference value for later comparisons against edits of the amount field.
            this._sBruttoMem = CHelpers.NormUmsatz(this.edUmsatz.Text);
            base.SuspendTextSelectedEvent = false;

            // PersKontoSelected-Event mit der Pers. Kontonr aufrufen
            string strNr = this.edKonto.Text;
            // A non-numeric or empty account text leaves the number at 0, so the event still
            // fires, e.g. "10001" sends 10001 and "" sends 0.
            long lPersKontoNr = 0;
            long.TryParse(strNr, out lPersKontoNr);
            this.FirePersKontoNrSelected(lPersKontoNr);
 
            // Focus setzen
            if (this.Enabled) if (_strlCtrNames.Count > 0)
                {
                    // Cursor auf das Umsatzfeld setzen, sonst auf das nächste aktive Feld
                    if (this.edUmsatz.Enabled)
                        this.edUmsatz.Focus();
                    else
                        this.SetFocusByNextAktiv(this.edUmsatz);
                }
        }

        /// <summary>
        /// Setzt die Werte der einzelnen Controls (Tag) mit den Daten aus dem UDIndex.
        /// </summary>
        private void SetMaskFields()
        {
            // Change-value handling stays off until every control is filled, so setting values
            // here does not trigger follow-up calculations; it is switched back on near the end.
            this._bAllowHandleChangeValueEvent = false;
            // Without an index every direct child control is disabled and reset; nested controls
            // are not visited.
            if (_udDocIndex == null)
            {
                this.SetBuchungstextValue("");
                this._strDirtyFlagChackString = String.Empty;
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Enabled = false;
                    // Matching on the runtime type's full name means a subclass of one of these
                    // types falls to default and keeps its value.
                    switch (ctrl.GetType().ToString())
                    {
                        case "Infragistics.Win.UltraWinGrid.UltraCombo":
                            (ctrl as UltraCombo).SelectedRow = null;
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                            (ctrl as UltraComboEditor).SelectedIndex = 0;
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                        case "common_cs.GUIControls.CProjectCtrl":
                            ctrl.Text = "";
                            break;
                        case "CCalcEditor":
                            ctrl.Text = "";
                            break;
                        default:
                            break;
                    }
                }

                // Labels hit the default case above, so the two account descriptions are cleared
                // here explicitly.
                this.ulGKontoBeschr.Text = String.Empty;
                this.ulKontoBeschr.Text = String.Empty;
            }
            else
            {
                // SA is read first and passed to SetzeMwDaten before the loop, so the VAT data is
                // prepared before the Mw combos get their values.
                string strSA = _udDocIndex.GetIndexField("SA");
                SetzeMwDaten(strSA);

                // Each control's Tag is used as the index field key; a missing field is read as an
                // empty string.
                foreach (Control ctrl in this.Controls)
                {
                    //Netto-Feld darf nie editierbar sein
                    if (ctrl.Tag != null)
                        if (ctrl.Tag.ToString() == "Netto")
                            ctrl.Enabled = false;

                    string strVal = _udDocIndex.GetIndexField(ctrl.Tag as string);
                    if (strVal == null)
                        strVal = "";

                    switch (ctrl.GetType().ToString())
                    {
                        case "Infragistics.Win.UltraWinGrid.UltraCombo":
                        case "common_cs.GUIControls.CProjectCtrl":
                            if (!String.IsNullOrEmpty(strVal))
                            {
                                // The calculation flag is off only during the assignment and only
                                // for a stored amount above zero; an empty, unparseable or zero
                                // amount leaves it on, and it is switched back on right after so
                                // later edits recalculate.
                                if (string.Equals(ctrl.Tag.ToString(), "Mw1"))
                                {
                                    //MwBetrag kann höher sein als berechnet werden würde, also per Flag vom ValueChanged ausschließen
                                    string sMwBetrag = _udDocIndex.GetIndexField("MwSt-Betrag 1");
                                    double dMwBetrag = 0;
                                    if (!String.IsNullOrEmpty(sMwBetrag) && double.TryParse(sMwBetrag, out dMwBetrag))
                                    {
                                        if (dMwBetrag > 0d)
                                            this._bAllowCalcMwBetrag1 = false;
                                    }
                                    ctrl.Text = strVal;
                                    this._bAllowCalcMwBetrag1 = true;
                                }
                                else if (string.Equals(ctrl.Tag.ToString(), "Mw2"))
                                {
                                    //MwBetrag kann höher sein als berechnet werden würde, also per Flag vom ValueChanged ausschließen
                                    string sMwBetrag = _udDocIndex.GetIndexField("MwSt-Betrag 2");
                                    double dMwBetrag = 0;
                                    if (!String.IsNullOrEmpty(sMwBetrag) && double.TryParse(sMwBetrag, out dMwBetrag))
                                    {
                                        if (dMwBetrag > 0d)
                                            this._bAllowCalcMwBetrag2 = false;
                                    }
                                    ctrl.Text = strVal;
                                    this._bAllowCalcMwBetrag2 = true;
                                }
                                else
                                ctrl.Text = strVal;
                            }
                            else
                            {
                                // An empty currency defaults to "EUR"; other empty combos are also
                                // cleared of their selected row so no stale row stays selected.
                                if (ctrl.Tag.ToString() == "WKZ")
                                    ctrl.Text = "EUR";
                                else
                                {
                                    ctrl.Text = "";
                                    if (ctrl is UltraCombo)
                                        (ctrl as UltraCombo).SelectedRow = null;
                                }
                            }
                            
                            
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                            // With a value the editor gets its text; with none it selects index 0,
                            // the first list entry, as in the null-index branch.
                            if (!String.IsNullOrEmpty(strVal))
                            {
                                ctrl.Text = strVal;
                            }
                            else
                                (ctrl as UltraComboEditor).SelectedIndex = 0;
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":

                            // The raw value is set first; the Konto, G-Konto and Buchungstext
                            // branches below then adjust the text or label.
                            ctrl.Text = strVal;

                            if (string.Equals(ctrl.Tag.ToString(), "Konto"))
                            {
                                // An account number of "-1" is treated as no account and empties
                                // the editor.
                                if (string.Equals(strVal, "-1"))
                                {
                                    ctrl.Text = "";
                                    this.ulKontoBeschr.Text = "";
                                }
                                this.ulKontoBeschr.Text = GetKontoDescription(strVal);
                            }
                            else if (string.Equals(ctrl.Tag.ToString(), "G-Konto"))
                            {
                                if (string.Equals(strVal, "-1"))
                                {
                                    ctrl.Text = "";
                                    this.ulGKontoBeschr.Text = "";
                                }
                                // The counter-account description is looked up only when the
                                // external accounting object and its account list exist and a
                                // number is present; otherwise the label stays empty.
                                this.ulGKontoBeschr.Text = (this._ExternFibu != null && this._ExternFibu.Konten != null &&
                                                                   !String.IsNullOrEmpty(strVal)) ? this._ExternFibu.Konten.GetSachkontoDescription(strVal) : "";
                            }
                            else if (string.Equals(ctrl.Tag.ToString(), "Buchungstext"))
                            {
                                // The booking text goes through SetBuchungstextValue, which is
                                // also what the null-index branch calls with an empty string.
                                SetBuchungstextValue(strVal);
                            }
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                            // The gross amount is shown as a positive value with two decimals in
                            // the system culture; e.g. a stored -119,50 is shown as 119,50 under a
                            // comma-decimal culture, and an unparseable value becomes 0.
                            if (string.Equals(ctrl.Tag.ToString(), "Brutto"))
                            {
                                //NULL in den Umsatz kommt nur durch manipulierte Werte von Extern
                                double dBrutto = 0;
                                // Umsatz ist immer positiv
                                double.TryParse(strVal, out dBrutto);
                                strVal = Math.Abs(dBrutto).ToString("F02", this.Context.SystemContext.Data.CurrentCultureInfo);
                            }
                            // Only the exact text "0,00" is blanked, so a zero amount in a
                            // comma-decimal culture shows as an empty field instead of a number.
                            if (strVal.Equals("0,00"))
                                strVal = "";
                            ctrl.Text = strVal;
                            break;
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            // An empty date gets an empty null label and a reset text, so the
                            // calendar combo shows blank instead of a default date.
                            if (String.IsNullOrEmpty(strVal))
                            {
                                UltraCalendarCombo cal = (ctrl as UltraCalendarCombo);
                                cal.NullDateLabel = "";
                                cal.ResetText();
                            }
                            else
                                ctrl.Text = strVal;
                            break;
                        case "CCalcEditor":
                            ctrl.Text = strVal;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Re-enabled only after every control has its value, so any change-value handling that
            // reads this flag reacts to user edits alone.
            _bAllowHandleChangeValueEvent = true;

            // Taken after defaults such as "EUR" and the zero-to-blank rule are applied, so those
            // defaults do not count as changes in DirtyFlag.
            this._strDirtyFlagChackString = GetDirtyFlagCheckString();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Sperrt die Maske wenn bLocked true ist, sonst werden die Felder freigegeben
        /// und ihr Aktivierungszustand neu gesetzt.
        /// </summary>
        public void SetLockedState(bool bLocked)
        {
            // The lock state is stored before the loop; the text-selected event is suspended while
            // the direct child controls are enabled or disabled.
            _Locked = bLocked;
            base.SuspendTextSelectedEvent = true;

            foreach (Control ctrl in this.Controls)
            {
                ctrl.Enabled = !bLocked;
            }
            // The booking-text edit button is kept enabled after the loop, even when the mask is
            // locked.
            this.ubtnBUTextEdit.Enabled = true;

            base.SuspendTextSelectedEvent = false;

            // wenn nicht gesperrt dann FLD-Settings setzen
            if (!bLocked)
            {
                // When unlocking, every control was just enabled, so the per-field activation
                // settings run afterwards to disable fields that should stay inactive; reversing
                // this order would leave those fields editable.
                SetFieldsActivatedState();

            }
        }

        #endregion

        #region Event-Handling

        /// <summary>
        /// Handler für das Load.
        /// </summary>
        private void UDAdataMainMask_Load(object sender, System.EventArgs e)
        {
            // In design mode no lookup data is loaded and no lengths are set, so the designer
            // never reaches the data calls.
            if(!this.DesignMode)
            {
                this.InitFieldsMaxLengs();

                BuildTagToCtrlCorrelation();
                // Each lookup table is merged into the dataset only when the call returns one; a
                // null result leaves that table empty.
                DSAdataErfassung.SADataTable dtSA = CAdata_Func.GetAdataSATable();
                if(dtSA!=null)
                    dsAdataErfassung1.SA.Merge(dtSA);
                DSAdataErfassung.BKZDataTable dtBKZ = CAdata_Func.GetBKZTable();
                if (dtBKZ != null)
                    dsAdataErfassung1.BKZ.Merge(dtBKZ);

                DSAdataErfassung.ZKZDataTable dtZKZ = CAdata_Func.GetZKZTable();
                if (dtZKZ != null)
                    dsAdataErfassung1.ZKZ.Merge(dtZKZ);

                DSAdataErfassung.RADataTable dtRA = CAdata_Func.GetRATable();
                if (dtRA != null)
                    dsAdataErfassung1.RA.Merge(dtRA);

                DSAdataErfassung.WKZDataTable dtWKZ = CAdata_Func.GetWKZTable();
                if (dtWKZ != null)
                    dsAdataErfassung1.WKZ.Merge(dtWKZ);
            }
        }

        /// <summary>
        /// Handler für den Button "+K".
        /// </summary>
        private void btnKonto_Click(object sender, System.EventArgs e)
        {
            // The dialog runs first so CalcKonto and SetTextFieldBySettings work on the chosen
            // account; false here and true in the +G handler tell the settings call which account
            // changed.
            this.KontoAufrufen();
            this.CalcKonto();
            this.SetTextFieldBySettings(false);
        }

        /// <summary>
        /// Ruft den Konto-Dlg auf.
        /// </summary>
        private void KontoAufrufen()
        {
            // Without the external accounting object no dialog can be built and only a message box
            // is shown.
            if (this._ExternFibu != null)
            {
                DlgPersonenkonten dlg = null;

                //wenn beim SA 1 gesetzt ist, werden nur Debitorenkonten gesucht, ansonsten Kreditorenkonten
                UltraGridRow activeRow = this.cmblSA.SelectedRow;
                // SA "1" in the selected row's Nr column opens the debtor search with 1; no row,
                // no Nr column or any other value opens the creditor search with 2.
                if (activeRow != null && activeRow.Band.Columns.Exists("Nr") && activeRow.Cells["Nr"].Value.ToString() == "1")
                    dlg = new DlgPersonenkonten(base.Context.SystemContext, this.Context.MandantContext, 1, this._ExternFibu, OPTION_ROLE.DEBITOR, base.Modul);
                else
                    dlg = new DlgPersonenkonten(base.Context.SystemContext, this.Context.MandantContext, 2, this._ExternFibu, OPTION_ROLE.KREDITOR, base.Modul);

                // On OK the account text, the fired account number, the description and the focus
                // move are all updated; an unparseable number is fired as 0.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.edKonto.Text = dlg.Nr.ToString();
                    long lPersKontoNr = 0;
                    long.TryParse(dlg.Nr, out lPersKontoNr);

                    this.FirePersKontoNrSelected(lPersKontoNr);

                    this.ulKontoBeschr.Text = dlg.Description;
                    this.SetFocusByNextAktiv(this.edKonto);
                }
            }
            else
            {
                // The message box is owned by this control, so it is modal to the mask's window.
                MessageBox.Show(this,"Konto kann nicht bestimmt werden.",Application.ProductName,MessageBoxButtons.OK);
            }        
        }

        /// <summary>
        /// Handler für den Button "+G".
        /// </summary>
        void butGKonto_Click(object sender, System.EventArgs e)
        {
            this.GkontoAufrufen(sender);
            this.CalcGKonto();
            this.SetTextFieldBySettings(true);
        }

        /// <summary>
        /// Ruft den GKonto-Dlg auf.
        /// </summary>
        private void GkontoAufrufen(object sender)
        {
            if (this._ExternFibu != null)
            {
                // The counter-account dialog is shown even when the result ends up unused, because
                // the target is decided only after OK.
                DlgSachkonten dlg = new DlgSachkonten(-1,this._ExternFibu, this.Context.MandantContext, this.Context.SystemContext);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The sender picks the target: a text editor named like edGKonto or edKonto
                    // gets the number and description, the +G button fills edGKonto; any other
                    // sender discards the choice.
                    if (sender is UltraTextEditor)
                    {
                        if (string.Equals((sender as UltraTextEditor).Name, this.edGKonto.Name))
                        {
                            this.edGKonto.Text = dlg.Nr.ToString();
                            this.ulGKontoBeschr.Text = dlg.StrBeschreibung;
                        }
                        else if (string.Equals((sender as UltraTextEditor).Name, this.edKonto.Name))
                        {
                            this.edKonto.Text = dlg.Nr.ToString();
                            this.ulKontoBeschr.Text = dlg.StrBeschreibung;
                        }
                        // For a text-editor sender the focus moves on from that editor, after the
                        // number and description have been written.
                        this.SetFocusByNextAktiv(sender);
                    }
                    else if (sender is UltraButton && string.Equals((sender as UltraButton).Name, this.butGKonto.Name))
                    {
                        this.edGKonto.Text = dlg.Nr.ToString();
                        this.ulGKontoBeschr.Text = dlg.StrBeschreibung;

                        // The button click moves the focus on from edGKonto rather than from the
                        // button itself.
                        this.SetFocusByNextAktiv(this.edGKonto);
                    }

                }
            }
            else
            {
                MessageBox.Show(this, "Gegenkonto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
            }
            
        }

        private void Field_ValueChanged(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
