/*
 * Provides a WinForms control that divides the main NETTO amount of one document (_udDocIndex)
 * into split rows. Each row holds a net amount, a Mw value, a G-Konto, KST, KTR and a posting
 * text. LoadSplitMask fills the fixed upper fields from the document's index fields and builds
 * _dtSplittDataViewTable from the document's split table; the grid is bound to that table's
 * DefaultView. The user then adds rows with the numeric-keypad plus key or by stepping past the
 * last field, and moves a row back into the editors by double-clicking it. After each change,
 * SetUmsatz writes the unassigned rest (main NETTO minus the sum of the rows) into edNetto. Save
 * converts the rows back into a split table, stores the document and raises IndexChanged and
 * ResetDirtyFlagMain. Start must run first, because it builds the tag-to-control map and
 * subscribes to the mandant events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using UACommonDlg;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using UDDataUICtrl = Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;
using Dralalio.DB;
using UAManagement;
using UAManagement.Capture;
using Dralalio.UACommonUD;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolTip;
using Dralalio.UACommonUD.Adata;
using Dralalio.Bririvan.UDDataUICtrl;
using Infragistics.Win.UltraWinEditors;
using Dralalio.Context;
using ErfassungControlUltra;
using Dralalio.UACommonUD.Konten;
using common_cs;
using Controls = System.Windows.Forms.Control;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
	/// <summary>
	/// Zusammenfassung für UDAdataSplitMask.
	/// </summary>
	public partial class UDAdataSplitMask : UDFibuValidatableCtrl, IErfassungSplit, IErfassung, IIndexChanged
	{
		/// <summary>
		/// Bound to the KTR table of dsAdataErfassung1. Its Text becomes a new row's KTR.
		/// MandantContext_MandantChanged empties and refills the table.
		/// </summary>
		private UltraCombo cmblKTR;

		/// <summary>
		/// Shows the description of the account in edGKonto. Its text is copied into GKONTO_BEZ_ of
		/// each new row, and into edText when UDTEXT_AUSWAHL is "1".
		/// </summary>
		private UltraLabel ulGKontoBeschr;
        /// <summary>
        /// Filled by GetKontoDescription during loading. Save uses its text, cut to 64 characters,
        /// as the HEFTNAME index field.
        /// </summary>
        private UltraLabel ulKontoBeschr;
        /// <summary>
        /// The Tag strings set on these controls serve three purposes: they are the index field
        /// keys that LoadSplitMask reads, the cases that SetLockedState switches on, and the keys
        /// of _dicTagToCtrlCorrelation.
        /// </summary>
        protected UltraLabel ulSA;
        protected UltraLabel ulBKZ;
        protected UltraTextEditor edKonto;
        protected UltraButton btnKonto;
        protected UltraLabel ultraLabel8;
        protected UACommonUD.Felder.Controls.CCalcEditor edUmsatz;
        protected UltraLabel ultraLabel2;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calBelegdatum;
        protected UltraLabel ulBelegdatum;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calDatum;
        protected UltraLabel ultraLabel7;
        protected UltraTextEditor edBeleg1;
        protected UltraLabel ulBelegfeld1;
        protected UltraLabel ulMw1;
        protected UltraTextEditor edMwStBetrag1;
        protected UltraLabel ulMwStBetrag1;
        protected UltraLabel ulMw2;
        protected UltraTextEditor edMwStBetrag2;
        protected UltraLabel ulMwStBetrag2;
        /// <summary>
        /// Shows the remaining unassigned net amount after each change. The user may overwrite it
        /// with a partial amount before adding a row.
        /// </summary>
        protected UltraTextEditor edNetto;
        protected UltraLabel ulNetto;
        protected UltraTextEditor edGKonto;
        protected UltraLabel ultraLabel4;
        protected UltraButton butGKonto;
        private UltraCombo cmblKST;
        protected UltraLabel ulKST;
        protected UltraButton btnKST;
        protected UltraLabel ulKTR;
        protected UltraButton btnKTR;
        protected UltraTextEditor edText;
        protected UltraLabel ulBuchungstext;
        protected UltraButton butUserSave;
        private UltraCombo cmblMw;
        protected UltraLabel ulMW;
        /// <summary>
        /// Bound to the DefaultView of _dtSplittDataViewTable, so rows added to or deleted from
        /// that table show up here directly.
        /// </summary>
        protected UltraGrid udg_SplitBuch;
        private Dralalio.DB.dSBewegungsDaten dSBewegungsDaten1;
        protected UltraTextEditor edSA;
        protected UltraTextEditor edBKZ;
        protected UltraTextEditor edMW1;
        protected UltraTextEditor edMW2;
        /// <summary>
        /// Holds the KST, KTR and MW lookup tables behind the three combos. SetzeMwDaten and
        /// MandantContext_MandantChanged replace their contents.
        /// </summary>
        private DSAdataErfassung dsAdataErfassung1;
        private UltraToolTipManager ultraToolTipManager1;

        /// <summary>
        /// Control names in the order the focus helper steps through them: edNetto, cmblMw,
        /// edGKonto, cmblKST, cmblKTR, edText.
        /// </summary>
        private List<string> _strlCtrNames = null;

        /// <summary>
        /// Splittabelle
        /// </summary>
        private Dralalio.DB.dSBewegungsDaten.Split_ViewAdataDataTable _dtSplittDataViewTable = null;
        /// <summary>
        /// Format provider for writing and parsing edNetto. While it is null, .NET formats and
        /// parses with the current culture.
        /// </summary>
        private System.Globalization.CultureInfo _ci = null;  //Culture info
        private bool _bReadOnly = false;
        /// <summary>
        /// The document being split. When it is null, LoadSplitMask disables and clears the mask,
        /// and AddSplitBu and Save do nothing.
        /// </summary>
        private UDDocIndex _udDocIndex = null;
        /// <summary>
        /// Rebuilt by SetFieldsActivatedState from the mandant's ActivFelder. It holds only the
        /// keys that are not in the always-locked list.
        /// </summary>
        private Dictionary<string, bool> _dicFieldsActivatedState = new Dictionary<string, bool>();
        /// <summary>
        /// Maps each non-empty control Tag to that control's Name. Start fills it once, and
        /// SetFieldsActivatedState uses it to find controls by field key.
        /// </summary>
        private Dictionary<string, string> _dicTagToCtrlCorrelation = new Dictionary<string, string>();

        /// <summary>
        /// Set when a row is added or removed. It is cleared by LoadSplitMask, Save and
        /// ResetDirtyFlag. butUserSave saves only while it is true.
        /// </summary>
        private bool _bDirtyFlag = false;
        /// <summary>
        /// Raised at the end of a successful Save, so the hosting mask can clear its own dirty
        /// state without reloading the whole stack.
        /// </summary>
        public event EventHandler<EventArgs> ResetDirtyFlagMain;

        /// <summary>
        /// Counts activations of this control for the current document. LoadData resets it to 0,
        /// and LoadSplitMask checks it in complete mode.
        /// </summary>
        private int _nActivationCountBySameDok = 0;

        public UDAdataSplitMask()
        {
            InitializeComponent();

            // Replaces the "Segoe UI" font that InitializeComponent assigns. It must stay after
            // that call, or the designer font would win.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // The order of these entries is the keyboard order used by SetFocusByNextAktiv.
            // Changing it changes which field Return moves to.
            _strlCtrNames = new List<string>();
            _strlCtrNames.Add(edNetto.Name);
            _strlCtrNames.Add(cmblMw.Name);
            _strlCtrNames.Add(edGKonto.Name);
            _strlCtrNames.Add(cmblKST.Name);
            _strlCtrNames.Add(cmblKTR.Name);
            _strlCtrNames.Add(edText.Name);
        }

        /// <summary>
        /// DocIndex
        /// </summary>
        public UDDocIndex DocIndex
        {
            // The getter returns the stored document reference, or null.
            get
            {
                return this._udDocIndex;
            }
            // Only stores the reference. The fields and grid show the new document only after
            // LoadData or CompleteMaskFromMain runs.
            set
            {
                this._udDocIndex = value;
            }
        }

        /// <summary>
        /// Init Split Grid from Dataview
        /// </summary>
        private void InitUltraDataGrid()
        {
            // Does nothing until a display table exists. Start creates one before the first load.
            if (_dtSplittDataViewTable != null)
            {
                // Rebuilds the table from the document's saved split rows. Rows added since the
                // last save are therefore replaced by the saved state.
                InitSplittDataViewTable();
                udg_SplitBuch.DataSource = _dtSplittDataViewTable.DefaultView;
                udg_SplitBuch.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                foreach (UltraGridColumn column in udg_SplitBuch.DisplayLayout.Bands[0].Columns)
                {
                    // "F02" shows two decimals, so a net value of 873.456 appears as 873.46 with
                    // the culture's decimal separator.
                    if (column.Key.Equals("BRUTTOVIEW") || column.Key.Equals("NETTO"))
                    {
                        column.Format = "F02";

                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    }
                    if (column.Key.Equals("MWST"))
                    {
                        // "00" pads the Mw value to two digits, so 7 appears as 07 and 19 stays
                        // 19.
                        column.Format = "00";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    }
                    //09.07.2020 @ Den Rest bei den Spalten BRUTTO und BUCHFLAG nicht mehr anzeigen
                    if ((column.Key.Equals("BRUTTO")) || (column.Key.Equals("BUCHFLAG")) || (column.Key.Equals("HEFT_ID")) || (column.Key.Equals("BU_SPLIT_ID")) || (column.Key.Equals("SPLITNR")) || (column.Key.Equals("BU_SLPIT_GUID")))
                    {
                        // These columns stay in the bound table but are hidden. The double-click
                        // handler still reads BU_SPLIT_ID from the cells.
                        column.Hidden = true;
                    }
                }
                udg_SplitBuch.Update();
            }
        }

        /// <summary>
        /// Erzeugt aus der Anzeigetabelle die Splittabelle zum Speichern
        /// </summary>
        public Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable GetSplitDataTable()
        {
            // Always returns a new table. It is empty when no display table exists, and otherwise
            // holds one split row per display row, in the same order.
            Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable splitTable = new Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITDataTable();
            if (_dtSplittDataViewTable != null)
            {
                foreach (Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow viewRow in _dtSplittDataViewTable)
                {
                    Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow splitRow = splitTable.NewRow() as Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow;
                    double dblMwStBetrag = 0;
                    double dblBrutto = 0;
                    // Recomputes Brutto from NETTO and the Mw value. The cast to int drops any
                    // fraction of MWST, so 7.5 is used as 7.
                    CAdataFuncEx.Calc_Brutto(viewRow.NETTO, (int)viewRow.MWST, out dblMwStBetrag, out dblBrutto);
                    splitRow.BRUTTO = dblBrutto;
                    splitRow.GKONTO = viewRow.GKONTO;
                    splitRow.MWST = viewRow.MWST;
                    splitRow.NETTO = viewRow.NETTO;
                    splitRow.KST = viewRow.KST;
                    splitRow.KTR = viewRow.KTR;
                    splitRow.BUTEXT = viewRow.BUTEXT;
                    splitRow.GKONTO_BEZ_ = viewRow.GKONTO_BEZ_;
                    // Every row, including rows loaded from the document, receives the time of
                    // this call and the current user's Kuerzel.
                    splitRow.ERSTELLT = DateTime.Now;
                    splitRow.KUERZEL = this.Context.UserContext.Data.StrKuerzel;
                    splitRow.BUCHFLAG = viewRow.BUCHFLAG;
                    splitRow.SPLITNR = viewRow.SPLITNR;
                    splitRow.HEFT_ID = viewRow.HEFT_ID;
                    splitRow.BU_SLPIT_GUID = viewRow.BU_SLPIT_GUID;
                    splitTable.Rows.Add(splitRow);
                }
            }
            return splitTable;
        }
        
        /// <summary>
        /// Initialisierung des Dataviews für die Anzeige
        /// </summary>
        private void InitSplittDataViewTable()
        {
            // Always starts from a fresh, empty table. With no document it stays empty.
            _dtSplittDataViewTable = new Dralalio.DB.dSBewegungsDaten.Split_ViewAdataDataTable();
            if( _udDocIndex != null )
            {
                foreach( Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow row in _udDocIndex.Sys_bu_SplitDataTable )
                {
                    Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow newRow = (Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow) _dtSplittDataViewTable.NewRow();
                    newRow.HEFT_ID = row.HEFT_ID;
                    newRow.GKONTO = row.GKONTO;
                    newRow.BUTEXT = row.BUTEXT;
                    newRow.GKONTO_BEZ_ = row.GKONTO_BEZ_;
                    newRow.KST = row.KST;
                    newRow.KTR = row.KTR;
                    newRow.NETTO = row.NETTO;
                    newRow.MWST = row.MWST;
                    // SPLITNR and BU_SLPIT_GUID are carried over so a row can be identified when
                    // it is edited, and so GetSplitDataTable writes them back unchanged.
                    newRow.SPLITNR = row.SPLITNR; // 07.07.2020 @ SPLITNR noch mit reinnehmen, für die Identifikation bei Klick auf Edit der Buchungsposition;
                    newRow.BU_SLPIT_GUID = row.BU_SLPIT_GUID; // 08.07.2020 @ BU_SPLIT_GUID noch mit reinnehmen, für die Identifikation bei Klick auf Edit der Buchungsposition;
                    _dtSplittDataViewTable.Rows.Add(newRow);
                }
            }
        }

        public bool DirtyFlag
        {
            get
            {
                return _bDirtyFlag;
            }
            set
            {
                _bDirtyFlag = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _bReadOnly;
            }
            set
            {
                _bReadOnly = value;
            }
        }

        /// <summary>
        /// Saves in this order: refresh the index fields from the database, let the main mask write
        /// its values, set the folder and split table, then store the document and notify
        /// listeners.
        /// </summary>
        public void Save()
        {
			if( _udDocIndex != null )
			{
                // Loads the stored version of the same document by DocUID. When at least one
                // record is found, its fields overwrite the in-memory ones, so values saved
                // elsewhere are current before this mask writes.
                UDDocIndex newDocIndex = new UDDocIndex(Context.SystemContext);
                int n = newDocIndex.LoadFromDB(_udDocIndex.DocUID);
                if( n > 0 )
                {
                    foreach( KeyValuePair<string, string> kvp in newDocIndex.IndexFields )
                    {
                        _udDocIndex.SetIndexField(kvp.Key, kvp.Value);
                    }

                }
            }

            // Runs after the database refresh, so the main mask's SetIndexValues is applied on top
            // of the reloaded fields.
            if (_udDocIndex != null && this.Parent.Parent.Parent is UDGeneralInputMask)
            {
                (this.Parent.Parent.Parent as UDGeneralInputMask)._udMainMask.SetIndexValues();
            }

            if( _udDocIndex != null )
            {
                // Formats the number to eight digits. Kanzlei 42 gives
                // "Kanzlei:00000042:RECHNUNGEN". Without a Kanzlei, MandantNr 1234 gives
                // "MANDANTEN:00001234:RECHNUNGEN".
                if (this.Context.MandantContext.Data.Kanzlei > 0) _udDocIndex.FolderNameIntern = "Kanzlei:" + this.Context.MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                else _udDocIndex.FolderNameIntern = "MANDANTEN:" + this.Context.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";

                // The document's split table is replaced as a whole by the rows currently shown,
                // so deleted rows are dropped.
                _udDocIndex.Sys_bu_SplitDataTable = GetSplitDataTable();

                // A description of at least two characters becomes HEFTNAME, cut to the first 64
                // characters. Shorter or empty text gives "Beleg".
                if (ulKontoBeschr.Text.Length > 1)
                {
                    string strHeftName = ulKontoBeschr.Text.Length > 64 ? ulKontoBeschr.Text.Substring(0, 64) : ulKontoBeschr.Text;
                    _udDocIndex.SetIndexField("HEFTNAME", strHeftName);
                }
                else
                {
                    _udDocIndex.SetIndexField("HEFTNAME", "Beleg");
                }
                _udDocIndex.SaveToDB(this.Context.SystemContext);
                if (this.IndexChanged != null)
                {
                    this.IndexChanged(this, new DocumentIndexChangedEventArgs(_udDocIndex.DocUID, _udDocIndex.IndexFields));
                }
                // Cleared before ResetDirtyFlagMain fires, so a handler that reads DirtyFlag sees
                // false.
                _bDirtyFlag = false;
                //damit muss nicht mehr der ganze Stapel gelöscht und neu geladen werden, sondern nur die setzen 14.10.2020
                if (this.ResetDirtyFlagMain != null) ResetDirtyFlagMain(this, new EventArgs());
            }
        }

		/// <summary>
		/// Lockt die linke Seite, die vom vorigen User eingegeben wurde.
		/// </summary>
		/// <param name="bLocked"></param>
		public void SetLockedState( bool bLocked )
		{
            // Suppresses the base class's text-selected handling while Enabled is switched on many
            // controls. It is released before the activation settings run.
            this.SuspendTextSelectedEvent = true;

            foreach( Control ctrl in this.Controls )
            {
                // A control whose Tag is not a string, or is null, falls to the default case and
                // follows the lock state.
                switch( ctrl.Tag as string )
                {
                    // The fixed document fields are disabled regardless of bLocked. Only the split
                    // entry fields and their buttons follow the lock.
                    case "SA":
                    case "BKZ":
                    case "Datum":
                    case "Belegdatum":
                    case "Eing.Datum":
                    case "Beleg/2":
                    case "Mw1":
                    case "MwSt-Betrag 1":
                    case "Mw2":
                    case "MwSt-Betrag 2":
                    case "btnKonto":
                    case "Konto":
                    case "Brutto":
                        ctrl.Enabled = false;
                        break;
                    default:
                        ctrl.Enabled = !bLocked;
                        break;
                }
            }
            this.SuspendTextSelectedEvent = false;
            if( !bLocked )
            {
                // On unlock, the mandant's activation settings are applied again, which may
                // disable some split fields the loop just enabled.
                SetFieldsActivatedState();
            }
            // The grid stays enabled even when locked so the rows can be viewed. Double-clicking
            // edits nothing while edNetto is disabled.
            udg_SplitBuch.Enabled = true;
		}

        public void LoadSplitMask(UDDocIndex UDDocIndex)
        {
        }

        /// <summary>
        /// Loads and initializes the data of the mask
        /// </summary>
        public void LoadData()
        {
            // Restarts the activation count for the newly loaded document, then reloads outside
            // complete mode.
            _nActivationCountBySameDok = 0;
            LoadSplitMask(false);
        }

        /// <summary>
        /// Lade Splittmaske mit Wert
        /// </summary>
        /// <param name="bIsCompleteMode">If this is true we are already in the complete mode. If smth changes store the new info in the doc index
        ///                               and do not use data from our data table. Otherwise this would cause the data to get verified and changed again</param>
        private void LoadSplitMask(bool bIsCompleteMode = false)
        {
            // Clears any error message from an earlier validation.
            ResetValidator(); //Lescht die Meldung für die Fehlermeldung
            this.SuspendTextSelectedEvent = true;
            if( _udDocIndex == null )
            {
                // With no document, every direct child control is disabled and the editor types
                // listed below have their text cleared.
                foreach( Control ctrl in this.Controls )
                {
                    ctrl.Enabled = false;
                    // Matches the exact runtime type name, so a type derived from one of these
                    // editors falls through to default and keeps its text.
                    string strType = ctrl.GetType().ToString();
                    switch( strType )
                    {
                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                            ctrl.Text = "";
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                            ctrl.Text = "";
                            break;
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            ctrl.Text = "";
                            break;
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                            ctrl.Text = "";
                            break;
                        default:
                            break;
                    }
                }
                ulGKontoBeschr.Text = string.Empty;
                ulKontoBeschr.Text = string.Empty;
                //UDAdata SplitGrid clearen
                if (_dtSplittDataViewTable != null) _dtSplittDataViewTable.Clear();
            }
            else
            {
                // Loads the MW table for the document's SA value before the fields are filled,
                // because the Mw combo draws its list from that table.
                SetzeMwDaten(_udDocIndex.GetIndexField("SA")); // 02.07.2020 @ muss hier noch mal gesetzt werden, wenn die Eingaben von außen kommen
                foreach (Control ctrl in this.Controls)
                {
                    string strCaption = ctrl.Tag as string;
                    // we are already in the complete mode. So data inDoc is available or changed already and we can ignore things we already changed
                    // when the value was reloaded here. Otherwise we do not have changes that we would loose here, since this only manages the data
                    // of the split mask
                    if (bIsCompleteMode && !string.IsNullOrEmpty(ctrl.Text))
                    {
                        // 03.06.2020 wird nicht im Complete Mode von Main ausgeführt
                        if (strCaption == "Text" && _nActivationCountBySameDok == 0)
                        {
                        }
                        else if (strCaption != "SA" && strCaption != "BKZ" &&
                                 strCaption != "Konto" && strCaption != "Brutto" &&
                                 strCaption != "Belegdatum" &&
                                 strCaption != "Eing.Datum" &&
                                 strCaption != "Beleg/2" &&
                                 strCaption != "Mw1" && strCaption != "MwSt-Betrag 1" &&
                                 strCaption != "Mw2" && strCaption != "MwSt-Betrag 2")
                        {
                            continue;
                        }
                    }
                    // A Tag with no index value yields null, which is turned into an empty string
                    // before it is shown.
                    String strName = _udDocIndex.GetIndexField(ctrl.Tag as string);
                    if (strName == null) strName = "";
                    String strType = ctrl.GetType().ToString();
                    switch (strType)
                    {
                        case "Infragistics.Win.UltraWinGrid.UltraCombo":
						case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
						case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                            if( ctrl.Tag.ToString().Equals("Konto") )
                            {
                                // The index value "-1" stands for no account, so the field and its
                                // description are shown empty.
                                if( strName.Equals("-1") )
                                {
                                    strName = "";
                                    ulKontoBeschr.Text = "";
                                }
                                ulKontoBeschr.Text = GetKontoDescription(strName);
                            }
                            else if( ctrl.Tag.ToString().Equals("G-Konto") )
                            {
                                // For the G-Konto, both "-1" and "0" mean no account. The
                                // description is looked up only for a non-empty number.
                                if (strName.Equals("-1") || (strName.Equals("0")) )
                                {
                                    strName = "";
                                    ulGKontoBeschr.Text = "";
                                }
                                ulGKontoBeschr.Text = (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(strName) ? _ExternFibu.Konten.GetSachkontoDescription(strName) : "");
                            }
                            // Hier werden die Buchungstext-Werte in ihre Teile zerlegt, falls sie nicht ganz in das Editfeld passen
                            else if( ctrl.Tag.ToString().Equals("Buchungstext") )
                            {
                                string strRest, strRest2, strRest3, strRest4;
                                // The stored text is split into parts, and only the first part
                                // goes into edText.
                                CAdataFuncEx.GetBUTextValues(strName, out strRest, out strRest2, out strRest3, out strRest4);
                                strName = strRest;
                            }

							ctrl.Text = strName;
							break;
                        // Calculator and calendar editors receive the raw index string without any
                        // conversion.
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            ctrl.Text = strName;
							break;
						case "Infragistics.Win.Misc.UltraButton":
						case "Infragistics.Win.Misc.UltraLabel":
							break;
						case "Infragistics.Win.UltraWinGrid.UltraGrid":
                            ((Infragistics.Win.UltraControlBase) udg_SplitBuch).Enabled = true; 
							break;
						default:
							break;
					}
				}
                // Fills the grid from the document, shows the rest and clears the dirty flag,
                // because a fresh load has no unsaved rows.
                InitUltraDataGrid();
				SetUmsatz();
				_bDirtyFlag = false;
			}
            this.SuspendTextSelectedEvent = false;
        }

        /// <summary>
        /// Setze den Umsatz im Maskenfenster von edUmsatz
        /// </summary>
        private void SetUmsatz()
        {   
            // Writes the rest as main NETTO minus the sum of the row nets. For example, 100 minus
            // rows of 60 and 40 shows 0,00.
            if ( _dtSplittDataViewTable != null)
            {
                double dblRest = this.CalcSumRest();
        
                edNetto.Text = dblRest.ToString("F02", _ci);
            }
            else
            {
                // Without a display table, the rest is shown as zero and focus stays on edNetto.
                edNetto.Text = "0,00";
            }
            // Wenn die Difference Null ist, dann wird der Button zum Anlegen der Buchung fokussiert 13.07.2017 @ (wegen Tastatureingabe des Users)
            if( edNetto.Text == "0,00" && _dtSplittDataViewTable != null && _dtSplittDataViewTable.Rows.Count != 0 )
            {
                butUserSave.Focus();
            }
            else
            {
                edNetto.Focus();
            }
        }

        protected override void Start()
        {
            base.Start();

            // The display table must exist before LoadSplitMask, because InitUltraDataGrid skips a
            // null table.
            InitSplittDataViewTable();
            LoadSplitMask();

            // Built after loading and before the mandant events are subscribed, since those
            // handlers call SetFieldsActivatedState, which needs this map.
            BuildTagToCtrlCorrelation();
            // subscribe mandant events
            this.Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);
            this.Context.MandantContext.ActivFelderChanged += new EventHandler<EventArgs>(MandantContext_ActivFelderChanged);
        }

        void MandantContext_ActivFelderChanged(object sender, EventArgs e)
        {
            SetFieldsActivatedState();
        }

        void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            // Applies the new mandant's field settings, then replaces the KST and KTR lookup
            // lists.
            SetFieldsActivatedState();

            // clear kst / ktr tables
            dsAdataErfassung1.KST.Clear();
            dsAdataErfassung1.KTR.Clear();

            // When Adata is decoupled, the KST and KTR lists stay empty after the Clear above.
            if (!this.Context.MandantContext.Data.AdataEntkoppelt)
            {
                string strAdataDSN = this.Context.MandantContext.Data.AdataDSNConnStr;

                int? nMandant = null;
                // With the global DSN active, the system connection string is used and the mandant
                // number is passed to filter rows. Otherwise the mandant's own DSN is used with no
                // mandant filter.
                if (this.Context.SystemContext.Data.AdataContext.GlobalDSN_IsActiv)
                {
                    nMandant = this.Context.MandantContext.Data.MandantNr;
                    strAdataDSN = CAdataContext.GetStringFromSecureString(this.Context.SystemContext.Data.AdataContext.GetConnStr());
                }

                // load kst table
                DSAdataErfassung.KSTDataTable kstTable = common_cs.Adata.CAdata_Func.GetAdataKstTable(strAdataDSN, this.Context.MandantContext.Data.GlbBetriebNr, nMandant);
                // A null result leaves the table empty rather than keeping the old mandant's
                // entries.
                if (kstTable != null) dsAdataErfassung1.KST.Merge(kstTable);

                // load ktr table
                DSAdataErfassung.KTRDataTable ktrTable = common_cs.Adata.CAdata_Func.GetAdataKTRTable(strAdataDSN, this.Context.MandantContext.Data.GlbBetriebNr, nMandant);
                if (ktrTable != null) dsAdataErfassung1.KTR.Merge(ktrTable);
            }
        }

        /// <summary>
        /// This method builds correlation of controls to tags. In this mask this is identical.
        /// </summary>
        private void BuildTagToCtrlCorrelation()
        {
            // Cleared first so a repeated call does not add duplicates. Tags that are empty or
            // whitespace are skipped. Two controls with the same Tag would make Add throw.
            _dicTagToCtrlCorrelation.Clear();
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Tag != null && !string.IsNullOrWhiteSpace(ctrl.Tag.ToString()))
                {
                    string strTag = ctrl.Tag.ToString();
                    _dicTagToCtrlCorrelation.Add(strTag, ctrl.Name);
                }
            }
        }

        /// <summary>
        /// Returns the person account's description for a numeric account, or "" when the text is
        /// not a whole number, no ExternFibu is set, or the lookup throws.
        /// </summary>
        private string GetKontoDescription(string strKontoNr)
        {
            string strReturn = "";
            long nKontoNr;
            //Suche ID zur KundenNr
            if (long.TryParse(strKontoNr, out nKontoNr) && _ExternFibu != null)
            {
                try
                {
                    CPersonenkonto person = _ExternFibu.Konten.GetPersonenkonto(nKontoNr);
                    strReturn = person.Bezeichung;
                }
                catch (Exception)
                {
                    strReturn = "";
                }
            }
            return strReturn;
        }

        private void SetFieldsActivatedState()
        {
            // get fields state from global settings
            _dicFieldsActivatedState.Clear();
            // Only keys outside the fixed list are kept. "Netto" is excluded as well, so edNetto
            // is never disabled by the mandant settings.
            foreach (KeyValuePair<string, bool> activField in this.Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems())
            {
                // only add the ones to deactivate! That means the ones that are not locked by default
                if (activField.Key.Equals("SA") || activField.Key.Equals("BKZ") ||
                    activField.Key.Equals("Datum") || activField.Key.Equals("Belegdatum") ||
                    activField.Key.Equals("Eing.Datum") || activField.Key.Equals("Beleg/2") ||
                    activField.Key.Equals("Mw1") || activField.Key.Equals("MwSt-Betrag 1") ||
                    activField.Key.Equals("Mw2") || activField.Key.Equals("MwSt-Betrag 2") ||
                    activField.Key.Equals("btnKonto") || activField.Key.Equals("Konto") ||
                    activField.Key.Equals("Brutto") ||
                    activField.Key.Equals("Netto")) //hier kommt noch implizit Netto!!!
                {

                }
                else
                    _dicFieldsActivatedState.Add(activField.Key, activField.Value);
            }
            // Applies the settings only while a document is loaded. A key is used only when some
            // control has that Tag and a control with the mapped name exists.
            if (_udDocIndex != null && _dicFieldsActivatedState != null && _dicTagToCtrlCorrelation != null)
            {
                foreach (KeyValuePair<string, bool> activeField in _dicFieldsActivatedState)
                {
                    if (_dicTagToCtrlCorrelation.ContainsKey(activeField.Key))
                    {
                        if (this.Controls.ContainsKey(_dicTagToCtrlCorrelation[activeField.Key]))
                        {
                            string strCtrlName = _dicTagToCtrlCorrelation[activeField.Key];
                            Control activeControl = this.Controls[strCtrlName];

                            if (activeControl != null)
                            {
                                // The KST and KTR picker buttons follow their combos' state.
                                if (strCtrlName == "cmblKST") btnKST.Enabled = activeField.Value;
                                if (strCtrlName == "cmblKTR") btnKTR.Enabled = activeField.Value;
                                activeControl.Enabled = activeField.Value;
                            }
                        }
                    }
                }
            }
            // The Mw combo is enabled at the end regardless of the settings applied above.
            cmblMw.Enabled = true;
        }
		
		/// <summary>
		/// Button event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butGKonto_Click(object sender, EventArgs e) 
		{
            // Picks the account, derives KST and KTR from it, then fills the text. CalcGKonto
            // reads edGKonto, so this order matters.
            this.BtnGkontoClick();
            this.CalcGKonto();
            this.SetTextFieldBySettings();
		}

        /// <summary>
        /// Automatically set the text from settings for the appropriate booking type
        /// </summary>
        private void SetTextFieldBySettings()
        {
            // UDTEXT_AUSWAHL "2" leaves edText untouched, "1" copies the account description, and
            // any other value changes nothing here.
            if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "2") return; // Gar nichts setzen
            if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "1") edText.Text = ulGKontoBeschr.Text;
        }

        /// <summary>
        /// Übernimmt das ausgewählte G-Konto durch Auswahl eines vorhandenen Kontos
        /// </summary>
        private void BtnGkontoClick()
        {
            if (_ExternFibu != null)
            {
                // Only an OK result copies the number and description, and then moves focus to
                // edText. Cancel leaves the fields unchanged.
                DlgSachkonten gkonto = new DlgSachkonten(-1, _ExternFibu, this.Context.MandantContext, this.Context.SystemContext);
                if (gkonto.ShowDialog() == DialogResult.OK)
                {
                    edGKonto.Text = gkonto.Nr.ToString();
                    ulGKontoBeschr.Text = gkonto.StrBeschreibung;
                    edText.Focus();
                }
            }
            else
            {
                MessageBox.Show(this, "Gegen konto kann nicht bestimmt werden.",
                                Application.ProductName, MessageBoxButtons.OK);
            }
        }
		/// <summary>
		/// event occured when leaving controld 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void edGKonto_Leave(object sender, EventArgs e) 
		{
            // Runs on every exit from the field. It recomputes KST and KTR, refreshes the
            // description and, for UDTEXT_AUSWAHL "1", overwrites edText.
            this.CalcGKonto();
            ulGKontoBeschr.Text = (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(edGKonto.Text) ? _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : "");
            if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "1") edText.Text = ulGKontoBeschr.Text; 
        }

        /// <summary>
        /// Berechnet die Kostenstellen und Kostenträger abhängig vom G-Konto
        /// </summary>
        private void CalcGKonto()
        {
            // Runs only when the system setting allows updating KST and KTR. Text that does not
            // parse is passed as account 0.
            if (this.Context.SystemContext.Data.ADATA_ERF_ALLOW_UPDATE_KSTKTR)
            {
                long nGKonto = 0;
                long.TryParse(edGKonto.Text, out nGKonto);

                string strKtr, strKst;
                // ExternFibu must be a CAdataConnect, or the explicit cast throws.
                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT eReturnedOK = CAdataFuncEx.OnChanged_GKonto((Dralalio.UACommonUD.ExternalFibu.CAdataConnect)ExternFibu, nGKonto, out strKst, out strKtr);
                // Only a successful lookup overwrites the combos, with surrounding blanks trimmed.
                // Any other result keeps the user's KST and KTR.
                if (eReturnedOK == CAdataFuncEx.RESULT.IS_OK)
                {
                    cmblKST.Text = strKst.Trim();
                    cmblKTR.Text = strKtr.Trim();
                }
            }
	}

        private void edText_EnabledChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// An empty argument falls back to edSA's text. SA "2" loads the Kredi MW table, "1" loads
        /// the Debi table, and any other value keeps the current MW list.
        /// </summary>
        private void SetzeMwDaten(string sa)
	    {
            string strSA;
            if (string.IsNullOrEmpty(sa))
            {
                strSA = edSA.Text;
            }
            else
            {
                strSA = sa;
            }
            switch (strSA)
	        {
	            case "2":
                    DSAdataErfassung.MWDataTable mwKrediTable = common_cs.Adata.CAdata_Func.GetMWKrediTable();
                    // The list is replaced only when a table comes back, so a null result keeps
                    // the previous entries.
                    if (mwKrediTable != null)
                    {
                        dsAdataErfassung1.MW.Clear();
                        dsAdataErfassung1.MW.Merge(mwKrediTable);
                    }
		            break;
		        case "1":
                    DSAdataErfassung.MWDataTable mwDebiTable = common_cs.Adata.CAdata_Func.GetMWDebiTable();
                    if (mwDebiTable != null)
                    {
                        dsAdataErfassung1.MW.Clear();
                        dsAdataErfassung1.MW.Merge(mwDebiTable);
                    }
		            break;
		        default:
		            break;
		    }
	}
	
     private void UDAdataSplitMask_Load(object sender, EventArgs e)
		{
		}         

        /// <summary>
        /// gibt true zurück wenn alle Felder für Split gültig sind sonst false
        /// </summary>
        /// <returns></returns>
        public bool AllowSplit()
        {
            // Blocks adding while the rest field is empty or exactly "0,00", or no Mw is chosen.
            // Text such as "0" or "0.00" still passes.
            return !string.IsNullOrEmpty(edNetto.Text) && !edNetto.Text.Equals("0,00") &&
            !string.IsNullOrEmpty(cmblMw.Text);
        }
        
        /// <summary>
        /// Fügt einen Split der udg_Split hinzu
        /// </summary>
        private void AddSplitBu()
        {
            // Does nothing without a document. _dtSplittDataViewTable must exist here, which Start
            // and LoadSplitMask ensure.
            if (AllowSplit() && _udDocIndex != null)
            {
                Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow newRow = (Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow) _dtSplittDataViewTable.NewRow();
                newRow.HEFT_ID = _udDocIndex.DocUID;
                //Buchflag 0 setzen
                newRow.BUCHFLAG = 0;

                double dblMw = 0;
                // Parsed with the current culture. Mw text that does not parse is stored as 0.
                double.TryParse(cmblMw.Text, out dblMw);
                newRow.MWST = dblMw;

                double dblNetto = 0;
                
                // Net text that does not parse under _ci gives 0.
                double.TryParse(edNetto.Text, System.Globalization.NumberStyles.Float, _ci, out dblNetto);
                double dblSumSplittRest = CalcSumRest();

                // Ist die Netto-Summe der Rest-Summe+Toleranz, dann reicht die Rest-Summe
                if (Math.Abs(dblSumSplittRest - dblNetto) < 0.01)    // 12.06.2017 noch eingefügt, weil auf dem Faxbild waren Differenzen von 5,4E-4 bei 873,46 Brutto
                {
                    dblNetto = dblSumSplittRest;
                }
                    // ansonsten die eingegebene Summe (= Netto bei Dialog Split buchen)
                else
                {
                }

                newRow.NETTO = dblNetto;

                long nGKonto = 0;
                // An empty or non-numeric G-Konto is stored as 0.
                long.TryParse(edGKonto.Text, out nGKonto);
                newRow.GKONTO = nGKonto;
                newRow.KST = cmblKST.Text;
                newRow.KTR = cmblKTR.Text;
                newRow.BUTEXT = edText.Text;

                int nMwst = 0;
                int.TryParse(cmblMw.Text, out nMwst);

                newRow.GKONTO_BEZ_ = ulGKontoBeschr.Text;
                // Format "N" gives 32 hex digits without hyphens, here in upper case.
                newRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper(); // 09.07.2020 @ GUID noch mit rein nehmen
                _dtSplittDataViewTable.Rows.Add(newRow);
                
                _bDirtyFlag = true;
                // Shows the new rest and moves focus to save or back to edNetto.
                SetUmsatz();
            }
        }

        /// <summary>
        /// Berechnung der Differenz aller Splits und der Gesamtsumme
        /// </summary>
        /// <returns></returns>
        private double CalcSumRest()
        {
            // Needs both the display table and _udDocIndex with its main row. The result is
            // negative when the rows add up to more than the main NETTO, for example 100 minus 70
            // and 50 gives -20.
            double dblSumOfNetto = 0.00;

            foreach( Dralalio.DB.dSBewegungsDaten.Split_ViewAdataRow row in _dtSplittDataViewTable.Rows )
            {
                dblSumOfNetto += row.NETTO;
            }

            double dblSumInSplitDataTable2Calc = dblSumOfNetto;
            double tmp = _udDocIndex.Sys_bu_MainRow.NETTO - dblSumInSplitDataTable2Calc;

            return  tmp;
        }

        private void edNetto_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves to the next active field. The numeric-keypad plus key adds a row, and
            // suppressing the key press keeps the plus sign out of the editor. KeyData must match
            // exactly, so a modifier such as Shift does not trigger either action.
            if( e.KeyData == Keys.Return ) SetFocusByNextAktiv(sender);
            if( e.KeyData == Keys.Add )
            {
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
                AddSplitBu();
            }
        }

        private void cmblMw_KeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyData == Keys.Return ) SetFocusByNextAktiv(sender);
            if( e.KeyData == Keys.Add )
            {
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
                AddSplitBu();
            }
        }

        private void edGKonto_KeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the account picker instead of moving within the field.
            if( e.KeyData == Keys.Down )
            {
                BtnGkontoClick();
            }
            if( e.KeyData == Keys.Add )
            {
                // Refreshes the description before adding, so the new row's GKONTO_BEZ_ matches
                // the account just typed.
                SetUltraLableTextEndToolTip(ulGKontoBeschr, (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(edGKonto.Text) ? _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : ""));

                AddSplitBu();
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
            }
            if( e.KeyData == Keys.Return )
            {
                SetFocusByNextAktiv(sender);
            }
        }

        private void SetUltraLableTextEndToolTip(UltraLabel ul, string sText)
        {
            // The tooltip shows the full text, which the label may cut off with an ellipsis.
            ul.Text = sText;
            // 14.07.2017 @ noch das Tooltip aktualisieren, wenn der Text länger ist
            ultraToolTipManager1.SetUltraToolTip(
                ul,
                new UltraToolTipInfo(ul.Text, ToolTipImage.Default, null, DefaultableBoolean.True)
                );
        }

        private void cmblKST_KeyDown(object sender, KeyEventArgs e)
        {
            if( e.KeyData == Keys.Return ) SetFocusByNextAktiv(sender);
            if( e.KeyData == Keys.Add )
            {
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
                AddSplitBu();
            }
        }

        private void cmblKTR_KeyDown(object sender, KeyEventArgs e)
        {
            if( e.KeyData == Keys.Return ) SetFocusByNextAktiv(sender);
            if( e.KeyData == Keys.Add )
            {
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
                AddSplitBu();
            }
        }

        private void edText_KeyDown(object sender, KeyEventArgs e)
        {
            if( e.KeyData == Keys.Return ) SetFocusByNextAktiv(sender);
            if (e.KeyData == Keys.Add)
            {
                e.SuppressKeyPress = true; // unterdrückt den Pling-Ton
                AddSplitBu();
            }
        }

        /// <summary>
        /// löscht der der udg_Split das aktuelle und setzt alle Werte im Formular wieder richtig
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void udg_SplitBuch_DoubleClick(object sender, EventArgs e)
        {
            // Raus, wenn der Dialog disabled ist
            if( edNetto.Enabled == false ) return;
            // Only the first selected row is used. Its values go back into the editors, and the
            // row is deleted without a prompt. SetUmsatz then shows the larger rest, so removing a
            // 40.00 row from a fully split document shows 40,00.
            if (udg_SplitBuch != null && udg_SplitBuch.Selected.Rows.Count != 0)
            {
                string strBuSplitID = udg_SplitBuch.Selected.Rows[0].Cells["BU_SPLIT_ID"].Value.ToString();
                // The Mw value is copied only when the cell holds a double, and is formatted with
                // two digits.
                if (udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value != null && udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value is double) 
                {
                    double dValue = (double)udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value;
                    cmblMw.Text = dValue.ToString("00");
                }
                edGKonto.Text = udg_SplitBuch.Selected.Rows[0].Cells["GKONTO"].Value.ToString();
                SetUltraLableTextEndToolTip(ulGKontoBeschr, (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(edGKonto.Text) ? _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : ""));
                edText.Text = udg_SplitBuch.Selected.Rows[0].Cells["BUTEXT"].Value.ToString();
                cmblKST.Text = udg_SplitBuch.Selected.Rows[0].Cells["KST"].Value.ToString();
                cmblKTR.Text = udg_SplitBuch.Selected.Rows[0].Cells["KTR"].Value.ToString();
                udg_SplitBuch.Selected.Rows[0].Delete(false);
                _bDirtyFlag = true;
            }
            SetUmsatz();
        }

        /// <summary>
        /// Click auf Übernehmen-Button
        /// </summary>
        private void butUserSave_Click(object sender, EventArgs e)
        {
            // Without changes nothing is saved, but AfterUserSaveFormData is still raised so the
            // host can continue.
            if( _bDirtyFlag )
            {
                Save();
            }
            if( AfterUserSaveFormData != null ) this.AfterUserSaveFormData(this, new AfterUserSaveFormDataEventArgs());
        }

        private void btnKST_Click(object sender, EventArgs e)
        {
            // Opens the picker over the loaded KST list. Only an OK result writes the chosen value
            // into the combo.
            UACommonDlg.DlgKSTKTR dlgKstKtr = new UACommonDlg.DlgKSTKTR(dsAdataErfassung1.KST, UACommonDlg.MODUS.KST);
            if (dlgKstKtr.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("{0} : {1}", dlgKstKtr.SelectedValue, dlgKstKtr.SelectedDescription);
                cmblKST.Text = dlgKstKtr.SelectedValue.ToString();
            }
        }

        private void btnKTR_Click(object sender, EventArgs e)
        {
            // Same as btnKST_Click, but for the KTR list and combo.
            UACommonDlg.DlgKSTKTR dlgKstKtr = new UACommonDlg.DlgKSTKTR(dsAdataErfassung1.KTR, UACommonDlg.MODUS.KTR);
            if (dlgKstKtr.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("{0} : {1}", dlgKstKtr.SelectedValue, dlgKstKtr.SelectedDescription);
                cmblKTR.Text = dlgKstKtr.SelectedValue.ToString();
            }
        }

        private void SetFocusByNextAktiv(object sender)
        {
            // When the shared helper returns true, the current field values are also added as a
            // split row.
            if (UDErfassungBasicSplit.SetFocusByNextAktiv(sender, butUserSave, _strlCtrNames, this.Controls)) AddSplitBu();
        }

        private void udg_SplitBuch_BeforePerformAction( object sender, BeforeUltraGridPerformActionEventArgs e )
        {
            // Cancels entering edit mode and toggling cell selection, so the grid cannot be edited
            // in place. Rows change only through adding and double-clicking.
            if( e.UltraGridAction == UltraGridAction.EnterEditMode || e.UltraGridAction == UltraGridAction.ToggleCellSel )
                e.Cancel = true;
        }

		#region IUAuthMask Members

        public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;
        /// <summary>
        /// Sets the text for the user validation button
        /// </summary>
        /// <param name="sButtonText"></param>
		public void SetTextByUserSaveButton( string sButtonText )
		{
            butUserSave.Text = sButtonText;
		}

        public void BuildStackMask(StapelInfo newSteckInfo)
        {
        }

        public void ResetDirtyFlag()
        {
            // Clears only this mask's flag. Unlike Save, it raises no event.
            _bDirtyFlag = false;
        }

        public void CompleteMaskFromMain()
        {
            // Reloads through LoadData, which resets the activation count and loads outside
            // complete mode.
            LoadData();
        }

        #endregion

        #region IUADocIndexController Members

        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;

        #endregion

        private void UDAdataSplitMask_ActivationStateChanged(object sender, ActivationStateChangedEventArgs e)
        {
            // Only activations are counted, and LoadData resets the count for each new document.
            if (e.Activated)
            {
                _nActivationCountBySameDok++;
            }
        }

        public void AddSplitsFromERPositions(SplitInfo[] splits2Add)
        {
        }
    }
}
