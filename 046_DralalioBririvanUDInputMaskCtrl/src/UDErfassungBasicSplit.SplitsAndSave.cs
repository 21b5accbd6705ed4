/*
 * Drives the split-booking part of a posting entry mask. The user fills in amount, tax rate,
 * debit/credit sign, counter account, cost centres and free fields, and AddSplitBu turns these
 * into a row of an in-memory split view table. Double-clicking a grid row moves it back into the
 * editors for changing. Start fills the tax combo, builds the view table from the document index's
 * stored split rows (looking up user names over ODBC), loads the mask and maps control tags to
 * control names; that map and the mandant's active-field settings decide which editors
 * SetFieldsActivatedState and SetLockedState enable. Save merges the stored index fields, writes
 * splits, folder and file name into the document index, stores it, runs a DATEV cash check and
 * raises change events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using ErfassungControlUltra.EditorControl;
using ErfassungControlUltra.GridControl;

using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.DB;
using Dralalio.Bririvan.UDFibuOriginal;
using Dralalio.Bririvan.UDDataUICtrl;
using UAManagement.Fibu;
using System.ComponentModel;
using Dralalio.Common;
using common_cs;
using common_cs.Controls;
using UAManagement.Helpers;
using UAManagement.LogHandling;
using UAManagement;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>
    /// Dies ist die grundlegende Klasse für die Eigenschaftendialoge der Basic Version
    /// Sie hält die Inputfelder nach der DATEV-Standardbelegschnittstelle für Buchungssätze vor
    /// </summary>
    public partial class UDErfassungBasicSplit : UDFibuValidatableCtrl, IErfassungSplit
    {
        /// <summary>
        /// Handles a percent key typed in the amount editor. The number typed before the key, the
        /// rate in the tax combo and the absolute gross of the document header go to
        /// CalculatePercentNettoStr, and its result replaces the amount text.
        /// </summary>
        private void EdUmsatz_KeyPercentPress(
            object sender,
            Dralalio.UACommonUD.Felder.Controls.KeyPercentPressEventArgs e)
        {
            double doubleNettoParam;
            // A failed parse leaves the percentage at 0, and the helper is still called with that
            // value.
            double.TryParse(e.PredecessorText, out doubleNettoParam);

            //Mwst aus Combo holen
            string mwstStr = cmbMWST.Text;
            double mwstValue = 0;
            //Mwst-Wert holen
            double.TryParse(mwstStr, out mwstValue);

            // Math.Abs makes a credit-side header with negative gross give the same result as a
            // debit-side one.
            edUmsatz.Text = CHelpFunctions.CalculatePercentNettoStr(Math.Abs(_udDocIndex.Sys_bu_MainRow.BRUTTO),
                mwstValue, doubleNettoParam, _ci);
        }

        /// <summary>
        /// Initialisiert den Dialog und bringt ihn in den Ladezustand 
        /// </summary>
        protected override void Start()
        {
            base.Start();
            InitMwst();
            // The view table is built from the document's stored split rows before the mask is
            // loaded. The tag map is built after it, so it reflects the controls present once
            // loading has run.
            InitSplittDataViewTable();
            LoadSplitMask(false);
            BuildTagToCtrlCorrelation();

            // falls _dicUsrNameBuffer den derzeit eingeloggten User noch nicht enthält, soll der Eintrag
            // des derzeit eingeloggten Users erstellt werden. Das Kürzel wird aus 
            // dem Eigenschaftendialog geholt
            if (!_dicUsrNameBuffer.ContainsKey(Context.UserContext.Data.StrKuerzel))
            {
                // The logged-in user's abbreviation is put into the name buffer here. For that
                // abbreviation InitSplittDataViewTable then needs no database lookup, and no
                // duplicate key is added later.
                _dicUsrNameBuffer.Add(
                    Context.UserContext.Data.StrKuerzel, Context.UserContext.Data.GetCombinedUserString());
            }


            // Debug mode needs both a debug build check and OEM 0, so OEM installations never run
            // in debug mode even when debugging.
            _isDebugMode = common_cs.CHelpers.IsThisDebugMode() && Context.SystemContext.Data.OEM == 0;

            //Kultur für den formatierten string bei umsatz%brutto ...
            _ci = Context.SystemContext.Data.CurrentCultureInfo;

            // When the mandant's active-field settings change, the enabled state of the split
            // editors is worked out again through SetFieldsActivatedState.
            Context.MandantContext.ActivFelderChanged += new EventHandler<EventArgs>(MandantContext_ActivFelderChanged);
        }

        private void MandantContext_ActivFelderChanged(object sender, EventArgs e)
        {
            SetFieldsActivatedState();
        }

        private bool CanContinueWithoutVisibility(string sTagName)
        {
            if ((Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.FIBU_INVALID_DATEV) &&
                (_ExternFibu != null) &&
                (_ExternFibu is CAddConnect) &&
                (sTagName == "edSYS_STRING_04") || sTagName == "edSYS_STRING_05")

                return true;

            return false;
        }


        /// <summary>
        /// True only when the system is set to the FIBU_INVALID_DATEV accounting type and the
        /// external accounting link is a CAddConnect instance. A null link gives false.
        /// </summary>
        private bool MustHandleFallart13b()
        {
            if ((Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.FIBU_INVALID_DATEV) &&
                (_ExternFibu != null) &&
                (_ExternFibu is CAddConnect))
                return true;

            return false;
        }


        private void ultraLabel14_Click(object sender, EventArgs e)
        {

        }

        private void edText_ValueChanged(object sender, EventArgs e)
        {

        }

        private void calDatum_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Builds one split row from the editors and appends it to the view table. It does nothing
        /// when AllowSplit rejects the amount or no document is loaded. The amount is taken as
        /// gross or net depending on whether it matches the open rest.
        /// </summary>
        private void AddSplitBu()
        {
            if (AllowSplit() && _udDocIndex != null)
            {
                Dralalio.DB.dSBewegungsDaten.Split_ViewRow newRow =
                _dtSplittDataViewTable.NewRow() as Dralalio.DB.dSBewegungsDaten.Split_ViewRow;

                string aktIDc = _udDocIndex.DocUID;

                int iBuchflag = 0;

                string sKostMenge = edKostMenge.Text;
                string argstrSteuersatz = cmbMWST.Text;

                // A rate of "-1" in the combo is stored and computed as 0 percent.
                argstrSteuersatz = (argstrSteuersatz == "-1" ? "0" : argstrSteuersatz);

                //gemeinsame Felder für jede Aufteilung setzen
                newRow.HEFT_ID = aktIDc;
                newRow.BUCHFLAG = iBuchflag;
                newRow.KOSTMENGE = sKostMenge;

                //eingegebenen MwSt. Prozentsatz in Variable speichern
                double dMWST = 0;

                // If the rate text does not parse, the rate stays 0, so net and gross come out
                // equal.
                double.TryParse(argstrSteuersatz, out dMWST);

                newRow.SH = edSH.Text;
                int SH = 1;

                // Only "H" flips the sign to -1. "S" and any other text, including empty, count as
                // debit with sign +1.
                switch (edSH.Text)
                {
                    case "S":
                        break;

                    case "H":
                        SH = -1;
                        break;
                }


                double dNetto = 0;
                double dBrutto = 0;

                //Brutto-Rest berechnen 
                double dGesamtBetragBrutto = CalcSumRest();

                // The row keeps the percent value, and the next line turns it into a factor. For
                // example, 19 becomes 1.19.
                newRow.MWST = dMWST;

                dMWST = (1 + (dMWST / 100));

                //holt sich den NETTO, BRUTTO wert aus der angezeigten Textbox (die Werte wurden im KeyPress eingegeben)
                double dCheck = 0;

                double.TryParse(edUmsatz.Text, out dCheck);

                // If the signed entry equals the open rest within one cent, the entry is the gross
                // and the net is gross divided by the factor. Example: rest 119, entry 119, rate
                // 19: 119 / 1.19 = 100, so NETTO 100 and BRUTTO 119. Otherwise the entry is
                // treated as net and multiplied by the factor. Example: entry 100 at 19 gives
                // BRUTTO 119.
                if (Math.Abs(dGesamtBetragBrutto - (SH * dCheck)) < 0.01)
                {
                    dNetto = dCheck;

                    double.TryParse(edUmsatz.Text, out dNetto);

                    //Netto-Wert in Brutto umrechnen
                    dBrutto = dNetto / dMWST;
                    // Multiplying by 100, adding 0.5 and truncating to int rounds half up to two
                    // decimals for positive amounts. Example: 84.0336 becomes 8403.86, then 8403,
                    // then 84.03.
                    dBrutto = ((int)(dBrutto * 100 + 0.5) / ((double)100));

                    String s1 = dBrutto.ToString("F02", _ci);
                    if (!double.TryParse(s1, out dBrutto))
                        dBrutto = 0;


                }
                else
                {
                    //brutto wurde hier eingegeben ... netto ausrechnen

                    dBrutto = dCheck;

                    //Netto-Wert in Brutto umrechnen
                    dNetto = dBrutto * dMWST;

                    // Same two-decimal rounding for the value computed in the other branch.
                    // Example: 100 * 1.19 = 119.0 stays 119.
                    dNetto = ((int)(dNetto * 100 + 0.5) / ((double)100));

                    String s2 = dNetto.ToString("F02");


                    if (!double.TryParse(s2, out dNetto))
                        dNetto = 0;
                }

                // After the branch, dBrutto holds the net amount and dNetto the gross. So NETTO
                // and BRUTTO are filled crosswise from the variable names, each signed by the S/H
                // factor.
                newRow.NETTO = SH * dBrutto;


                //Vorzeichen behalten!! da negative Beträge (ev. gefutzte Buchungen) zulässigen Umsatzwert für Split haben müssen
                newRow.BRUTTO = SH * dNetto;

                // The view columns hold the unsigned amounts for display, while the sign is kept
                // in SH and in the signed columns.
                newRow.NETTOVIEW = dBrutto;
                newRow.BRUTTOVIEW = dNetto;

                newRow.SL_BU = edBU.Text;

                long GKonto = 0;
                int uknr = -1;

                // The counter account editor can hold an account and a sub-number in one text, and
                // SplitGKonto returns them separately.
                CHelpers.SplitGKonto(edGKonto.Text, out GKonto, out uknr);

                // Without sub-number support, any parsed sub-number is discarded so UKNR stays
                // unset.
                if (!Context.SystemContext.Data.UKNR_InUse)
                    uknr = -1;

                newRow.GKONTO = GKonto;

                // UKNR is only written for a real sub-number. -1 leaves the column at its default.
                if (uknr != -1)
                    newRow.UKNR = uknr;

                newRow.GKONTO_BEZ_ = ulGKontoName.Text;

                newRow.KOST1 = edKost1.Text;
                newRow.KOST_1_BEZ_ = ulKost1.Text;
                newRow.KOST2 = edKost2.Text;
                newRow.KOST_2_BEZ_ = ulKost2.Text;

                newRow.BUTEXT = edText.Text;

                newRow.BELEGFELD2 = edBeleg2.Text;

                newRow.SYS_STRING_01 = edSYS_STRING_01.Text.Trim();
                newRow.SYS_STRING_02 = edSYS_STRING_02.Text.Trim();
                newRow.SYS_STRING_03 = edSYS_STRING_03.Text.Trim();
                newRow.SYS_STRING_04 = edSYS_STRING_04.Text.Trim();
                newRow.SYS_STRING_05 = edSYS_STRING_05.Text.Trim();
                newRow.SYS_STRING_06 = edSYS_STRING_06.Text.Trim();
                newRow.SYS_STRING_07 = edSYS_STRING_07.Text.Trim();
                newRow.SYS_STRING_08 = edSYS_STRING_08.Text.Trim();
                newRow.SYS_STRING_09 = edSYS_STRING_09.Text.Trim();
                newRow.SYS_STRING_10 = edSYS_STRING_10.Text.Trim();

                // A date column is only set when the calendar holds a DateTime. Empty calendars
                // leave the column unset rather than storing a placeholder date.
                if (calSYS_DATUM_01.Value is DateTime)
                    newRow.SYS_DATUM_01 = GetDatumFromCalField(calSYS_DATUM_01);
                if (calSYS_DATUM_02.Value is DateTime)
                    newRow.SYS_DATUM_02 = GetDatumFromCalField(calSYS_DATUM_02);
                if (calSYS_DATUM_03.Value is DateTime)
                    newRow.SYS_DATUM_03 = GetDatumFromCalField(calSYS_DATUM_03);
                if (calSYS_DATUM_04.Value is DateTime)
                    newRow.SYS_DATUM_04 = GetDatumFromCalField(calSYS_DATUM_04);
                if (calSYS_DATUM_05.Value is DateTime)
                    newRow.SYS_DATUM_05 = GetDatumFromCalField(calSYS_DATUM_05);

                // Each new split gets a fresh identifier: 32 hex digits without dashes, in upper
                // case.
                newRow.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                newRow.KUERZEL = Context.UserContext.Data.StrKuerzel;
                newRow.ERSTELLT = DateTime.Now;

                // die POS-Angabe ist hier nur temporär. 
                // Wenn der DataTable tatsächlich der Context zugewiesen wird, wird der Wert sowieso auf 1..x korrigiert
                newRow.POS = _dtSplittDataViewTable.Rows.Count + 1;

                // Adding the row changes the sum used by CalcSumRest. Marking the mask dirty and
                // calling SetUmsatz afterwards lets the open rest include the new amount.
                _dtSplittDataViewTable.Rows.Add(newRow);


                //das erneute Berechnens des Rest-Umsatzes, damit der neu addierte Betrag darin einfließt
                _bDirtyFlag = true;


                SetUmsatz();
            }
        }

        /// <summary>
        /// Korrekter DateTime Wert von Date in Calendar !!()
        /// </summary>
        private System.DateTime GetDatumFromCalField(UltraCalendarCombo calCtrl)
        {
            // Returns the calendar's date, or 1 January 1900 when it holds none. AddSplitBu only
            // calls it after checking for a DateTime, so the fallback is not reached from there.
            if (calCtrl.Value != null && calCtrl.Value is DateTime?)
            {
                return (DateTime)calCtrl.Value;
            }
            else
                return new System.DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Splitting is allowed only when the amount editor is neither empty nor exactly "0,00".
        /// Other spellings of zero, such as "0", pass this check.
        /// </summary>
        public bool AllowSplit()
        {
            return (!string.IsNullOrEmpty(edUmsatz.Text)
                && !string.Equals(edUmsatz.Text, "0,00"));
        }


        /// <summary>
        /// Bruttobetrag abzüglich der Summe aller Aufteilungen
        /// </summary>
        private double CalcSumRest()
        {
            // The open rest is the header gross minus the signed gross of every split row.
            // Example: header 300 with splits 119 and 81 leaves 100. With no split rows, the rest
            // is the full header gross.
            double dSumAufteilungen = 0;

            foreach (dSBewegungsDaten.Split_ViewRow dr in _dtSplittDataViewTable.Rows)
            {
                dSumAufteilungen += dr.BRUTTO;
            }

            double dGesamtBetragBrutto = _udDocIndex.Sys_bu_MainRow.BRUTTO - dSumAufteilungen;

            return dGesamtBetragBrutto;
        }

        /// <summary>
        /// Moves the selected split back into the editors and removes it from the grid. Changing a
        /// split therefore means taking it out and adding it again through AddSplitBu.
        /// </summary>
        private void udg_SplitBuch_DoubleClick(object sender, EventArgs e)
        {
            // A disabled amount editor means the mask is locked, so no row is taken out for
            // editing.
            if (!edUmsatz.Enabled)
                return;

            if (udg_SplitBuch != null && udg_SplitBuch.Selected.Rows.Count != 0)
            {
                string BU_SPLIT_ID = udg_SplitBuch.Selected.Rows[0].Cells["BU_SPLIT_ID"].Value.ToString();

                if (udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value != null &&
                    udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value is double)
                {
                    double dblMwst = (double)udg_SplitBuch.Selected.Rows[0].Cells["MWST"].Value;
                    // The rate is formatted with one decimal in the mask's culture, such as "19,0"
                    // in a German culture, to match the combo's list entries.
                    string sMwstToFind = dblMwst.ToString("F01", _ci);
                    int iIndexMwst = cmbMWST.ValueList.FindStringExact(sMwstToFind);
                    // A listed rate is selected. An unlisted positive rate is typed into the combo
                    // text. An unlisted rate of 0 or less leaves the combo as it was.
                    if (iIndexMwst > -1)
                    {
                        cmbMWST.SelectedIndex = iIndexMwst;
                    }
                    else if (dblMwst > 0)
                    {
                        cmbMWST.Text = sMwstToFind;
                    }
                }

                edBU.Text = udg_SplitBuch.Selected.Rows[0].Cells["SL_BU"].Value.ToString();

                // Without sub-numbers, only the account goes back into the editor.
                if (!Context.SystemContext.Data.UKNR_InUse)
                    edGKonto.Text = udg_SplitBuch.Selected.Rows[0].Cells["GKONTO"].Value.ToString();
                else
                {
                    string argUkNr = udg_SplitBuch.Selected.Rows[0].Cells["UKNR"].Value.ToString();
                    string argSKonto = udg_SplitBuch.Selected.Rows[0].Cells["GKONTO"].Value.ToString();

                    if (!string.IsNullOrEmpty(argSKonto) && argSKonto != "0" &&
                        !string.IsNullOrEmpty(argUkNr) && argUkNr != "-1")
                    {
                        // Account and sub-number are joined with a dot, for example 4400 and 3
                        // give "4400.3". An account of 0 or a sub-number of -1 leaves only the
                        // account text.
                        edGKonto.Text = string.Format("{0}.{1}", argSKonto, argUkNr);
                    }
                    else
                        edGKonto.Text = argSKonto;
                }

                // The account name label stays empty when there is no external accounting link, no
                // account list or no account text.
                SetUltraLableTextEndToolTip(ulGKontoName, (_ExternFibu == null || _ExternFibu.Konten == null || string.IsNullOrEmpty(edGKonto.Text))
                    ? "" : _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text));


                edText.Text = udg_SplitBuch.Selected.Rows[0].Cells["BUTEXT"].Value.ToString();

                edKost1.Text = udg_SplitBuch.Selected.Rows[0].Cells["KOST1"].Value.ToString();

                SetUltraLableTextEndToolTip(ulKost1, GetKostenstellenDescription(edKost1.Text, 1));

                edKost2.Text = udg_SplitBuch.Selected.Rows[0].Cells["KOST2"].Value.ToString();

                SetUltraLableTextEndToolTip(ulKost2, GetKostenstellenDescription(edKost2.Text, 2));

                edKostMenge.Text = udg_SplitBuch.Selected.Rows[0].Cells["KOSTMENGE"].Value.ToString();

                edBeleg2.Text = udg_SplitBuch.Selected.Rows[0].Cells["BELEGFELD2"].Value.ToString();
                edSYS_STRING_01.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_01"].Value.ToString();
                edSYS_STRING_02.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_02"].Value.ToString();
                edSYS_STRING_03.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_03"].Value.ToString();
                edSYS_STRING_04.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_04"].Value.ToString();
                edSYS_STRING_05.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_05"].Value.ToString();
                edSYS_STRING_06.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_06"].Value.ToString();
                edSYS_STRING_07.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_07"].Value.ToString();
                edSYS_STRING_08.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_08"].Value.ToString();
                edSYS_STRING_09.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_09"].Value.ToString();
                edSYS_STRING_10.Text = udg_SplitBuch.Selected.Rows[0].Cells["SYS_STRING_10"].Value.ToString();

                calSYS_DATUM_01.Value = udg_SplitBuch.Selected.Rows[0].Cells["SYS_DATUM_01"].Value;
                calSYS_DATUM_02.Value = udg_SplitBuch.Selected.Rows[0].Cells["SYS_DATUM_02"].Value;
                calSYS_DATUM_03.Value = udg_SplitBuch.Selected.Rows[0].Cells["SYS_DATUM_03"].Value;
                calSYS_DATUM_04.Value = udg_SplitBuch.Selected.Rows[0].Cells["SYS_DATUM_04"].Value;
                calSYS_DATUM_05.Value = udg_SplitBuch.Selected.Rows[0].Cells["SYS_DATUM_05"].Value;


                // Deletes the row without a confirmation prompt. Its values now exist only in the
                // editors until the split is added again.
                udg_SplitBuch.Selected.Rows[0].Delete(false);
                _bDirtyFlag = true;   // bleibt generell drinnen 
            }

            // The open rest is recalculated even when no row was selected.
            SetUmsatz();
        }

        private void edUmsatz_KeyDown(object sender, KeyEventArgs e)
        {
            Console.WriteLine("--CUmsatz validator edUmsatz_KeyDown --");

            // Return and the numeric keypad plus key each set the debit/credit editor to their
            // configured character and move focus on from there. This is how the sign is chosen
            // after typing the amount.
            if (e.KeyCode == Keys.Return)
            {
                edSH.Text = _chEnter.ToString() ?? "";
                SetFocusByNextAktiv(edSH);
            }

            if (e.KeyCode == Keys.Add)
            {
                edSH.Text = _chAdd.ToString() ?? "";
                SetFocusByNextAktiv(edSH);
            }
        }

        private void UDErfassungBasicSplit_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// handling for legacy sachkonten
        /// </summary>
        private void butGKonto_Click(object sender, EventArgs e)
        {
            BtnGkontoClick();
            SetTextFieldBySettings();
        }

        /// <summary>
        /// The posting text setting controls what happens after picking an account. "1" copies the
        /// account name into the text, while "2" and any other value leave the text unchanged.
        /// </summary>
        private void SetTextFieldBySettings()
        {
            if (Context.MandantContext.Data.UDTEXT_AUSWAHL == "2")
                return;
            if (Context.MandantContext.Data.UDTEXT_AUSWAHL == "1")
                edText.Text = ulGKontoName.Text;
        }

        private void UDErfassungBasicSplit_Load(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Builds the split view table from the document's stored split rows, copying columns one
        /// by one and deriving the S/H column from the sign. Abbreviations missing from the name
        /// buffer are collected and then looked up in one database pass.
        /// </summary>
        private void InitSplittDataViewTable()
        {
            _dtSplittDataViewTable = new dSBewegungsDaten.Split_ViewDataTable();
            List<string> listKuerzel2CheckBeforeAddToBuffer = new List<string>();

            // Without a loaded document, the table stays empty.
            if (_udDocIndex != null)
            {
                foreach (dSBewegungsDaten.SYS_BU_SPLITRow dr in
                    _udDocIndex.Sys_bu_SplitDataTable)
                {
                    dSBewegungsDaten.Split_ViewRow newRow =
                        _dtSplittDataViewTable.NewRow() as dSBewegungsDaten.Split_ViewRow;

                    newRow.HEFT_ID = dr.HEFT_ID;
                    newRow.SL_BU = dr.SL_BU;
                    newRow.GKONTO = dr.GKONTO;
                    newRow.BUTEXT = dr.BUTEXT;
                    newRow.KOST1 = dr.KOST1;
                    newRow.KOST2 = dr.KOST2;
                    newRow.KOSTMENGE = dr.KOSTMENGE;
                    // The stored gross keeps its sign. A gross of exactly 0 is shown as "S".
                    newRow.BRUTTO = dr.BRUTTO;

                    //SH-Spalte über Wert belegen
                    if (dr.BRUTTO >= 0)
                        newRow.SH = "S";
                    else
                        newRow.SH = "H";

                    //absolute Zahlen für Brutto und Netto
                    newRow.BRUTTOVIEW = Math.Abs(dr.BRUTTO);
                    // The stored net is copied with its sign, and its view column gets the
                    // absolute value, as with the gross.
                    newRow.NETTO = dr.NETTO;
                    newRow.NETTOVIEW = Math.Abs(dr.NETTO);
                    newRow.MWST = dr.MWST;
                    newRow.BELEGFELD2 = dr.BELEGFELD2;
                    newRow.SPLITNR = dr.SPLITNR;

                    newRow.BU_SLPIT_GUID = dr.BU_SLPIT_GUID;

                    newRow.GKONTO_BEZ_ = dr.GKONTO_BEZ_;
                    newRow.KOST_1_BEZ_ = dr.KOST_1_BEZ_;
                    newRow.KOST_2_BEZ_ = dr.KOST_2_BEZ_;

                    // A stored sub-number of -1 means none, so the view column is left unset.
                    if (dr.UKNR != -1)
                        newRow.UKNR = dr.UKNR;

                    newRow.SYS_STRING_01 = dr.SYS_STRING_01;
                    newRow.SYS_STRING_02 = dr.SYS_STRING_02;
                    newRow.SYS_STRING_03 = dr.SYS_STRING_03;
                    newRow.SYS_STRING_04 = dr.SYS_STRING_04;
                    newRow.SYS_STRING_05 = dr.SYS_STRING_05;
                    newRow.SYS_STRING_06 = dr.SYS_STRING_06;
                    newRow.SYS_STRING_07 = dr.SYS_STRING_07;
                    newRow.SYS_STRING_08 = dr.SYS_STRING_08;
                    newRow.SYS_STRING_09 = dr.SYS_STRING_09;
                    newRow.SYS_STRING_10 = dr.SYS_STRING_10;
                    // Null dates and dates equal to the placeholder value are left unset, so an
                    // empty calendar is shown instead of a placeholder date.
                    if (!dr.IsSYS_DATUM_01Null() && dr.SYS_DATUM_01 != _dtStandard)
                        newRow.SYS_DATUM_01 = dr.SYS_DATUM_01; // nur setzen wenn != 01.01.1900
                    if (!dr.IsSYS_DATUM_02Null() && dr.SYS_DATUM_02 != _dtStandard)
                        newRow.SYS_DATUM_02 = dr.SYS_DATUM_02;
                    if (!dr.IsSYS_DATUM_03Null() && dr.SYS_DATUM_03 != _dtStandard)
                        newRow.SYS_DATUM_03 = dr.SYS_DATUM_03;
                    if (!dr.IsSYS_DATUM_04Null() && dr.SYS_DATUM_04 != _dtStandard)
                        newRow.SYS_DATUM_04 = dr.SYS_DATUM_04;
                    if (!dr.IsSYS_DATUM_05Null() && dr.SYS_DATUM_05 != _dtStandard)
                        newRow.SYS_DATUM_05 = dr.SYS_DATUM_05;

                    if (!dr.IsWF_IDNull())// Workfund id übernehmen
                        newRow.WF_ID = dr.WF_ID;

                    if (!dr.IsERSTELLTNull())//Erstellt übernehmen
                        newRow.ERSTELLT = dr.ERSTELLT;

                    if (!dr.IsKUERZELNull())
                    {
                        newRow.KUERZEL = dr.KUERZEL;
                        // The list check keeps each unknown abbreviation only once, even when many
                        // split rows share it. This prevents duplicate keys when filling the
                        // buffer.
                        if (!_dicUsrNameBuffer.ContainsKey(dr.KUERZEL) && !string.IsNullOrEmpty(dr.KUERZEL)
                            && !listKuerzel2CheckBeforeAddToBuffer.Contains(dr.KUERZEL))
                            listKuerzel2CheckBeforeAddToBuffer.Add(dr.KUERZEL);
                    }

                    if (!dr.IsPOSNull())
                        newRow.POS = dr.POS;

                    _dtSplittDataViewTable.Rows.Add(newRow);
                }

                // die bisher nicht abgelegten UserKuerzel samt Name holen und im Puffer ablegen
                if (listKuerzel2CheckBeforeAddToBuffer.Count > 0)
                {
                    // One connection and one parameterised command are reused for all missing
                    // abbreviations. Only the parameter changes for each lookup.
                    using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        using (OdbcCommand odcmdGetFullName = new OdbcCommand("select FULLNAME from BEN_FULLNAME where KUERZEL=?", conn))
                        {
                            foreach (String kuerzel in listKuerzel2CheckBeforeAddToBuffer)
                            {
                                if (!string.IsNullOrEmpty(kuerzel))
                                {
                                    odcmdGetFullName.Parameters.Clear();
                                    // The ODBC provider binds parameters by position to the "?"
                                    // placeholder, so the empty parameter name does not matter.
                                    odcmdGetFullName.Parameters.AddWithValue("", kuerzel);
                                    string outCombined = Convert.ToString(odcmdGetFullName.ExecuteScalar());
                                    // If no full name is found, the abbreviation itself is
                                    // buffered as the name, so later lookups find a key and do not
                                    // query again.
                                    if (!string.IsNullOrEmpty(outCombined))
                                        _dicUsrNameBuffer.Add(kuerzel, outCombined);
                                    else
                                        _dicUsrNameBuffer.Add(kuerzel, kuerzel);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void InitMwst()
        {
            // The tax combo is only filled when the control has registered successfully. Otherwise
            // it keeps whatever items it had.
            if (SuccessfullRegistered)
            {
                //erlaubt Manipulationen am Steuersatz Combo-DropDown => zB resizecolumns
                cmbMWST.BeginUpdate();

                // Clearing first means a repeated call replaces the list rather than appending to
                // it.
                cmbMWST.Items.Clear();

                foreach (string sMWST in Context.SystemContext.Data.MWST_LIST)
                {
                    cmbMWST.Items.Add(sMWST);
                }

                cmbMWST.EndUpdate();
            }
        }

        protected bool ValidateCurInsertedChar(char curChar, string curString, int limit, String regex)
        {
            return true;
        }


        protected static bool ValidateString(string curString, int limit, String regex)
        {
            return true;
        }

        public void Save()
        {
            string oldKontoNr = "";
            // Index fields already stored for this document are copied over the current ones,
            // replacing values with the same key. The stored account is kept so the file name can
            // be renewed when the account changes.
            if (_udDocIndex != null)
            {
                UDDocIndex oldDocIndex = new UDDocIndex(Context.SystemContext);
                // A result of 0 or less means nothing is stored for this document yet, and the
                // current index fields stay as they are.
                int iOldDocEntries = oldDocIndex.LoadFromDB(_udDocIndex.DocUID);
                if (iOldDocEntries > 0)
                {
                    foreach (KeyValuePair<string, string> item in oldDocIndex.IndexFields)
                    {
                        _udDocIndex.SetIndexField(item.Key, item.Value);
                    }
                }
                if (oldDocIndex.IndexFields.ContainsKey("Konto"))
                    oldKontoNr = oldDocIndex.IndexFields["Konto"];
            }

            // die IndexFelder müssen vor dem ValidateContext mit Werten belegt sein
            if (_udDocIndex != null && this.Parent.Parent.Parent is UDGeneralInputMask)
            {
                (this.Parent.Parent.Parent as UDGeneralInputMask)._udMainMask.SetIndexValues();
            }

            // Nothing below runs without a loaded document, so a mask without a document saves
            // nothing and keeps its dirty flag.
            if (_udDocIndex != null)
            {
                // The target folder depends on the office number. For example, office 42 gives
                // "Kanzlei:00000042:RECHNUNGEN", and with no office, mandant 123 gives
                // "MANDANTEN:00000123:RECHNUNGEN".
                if (Context.MandantContext.Data.Kanzlei > 0)
                {
                    _udDocIndex.FolderNameIntern = "Kanzlei:" + Context.MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                }
                else
                    _udDocIndex.FolderNameIntern = "MANDANTEN:" + Context.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";

                // The edited split rows replace the document's split table before the index is
                // stored.
                _udDocIndex.Sys_bu_SplitDataTable = GetSplitDataTable();

                // Heftname setzen
                // die neue Kontonummer steht in den IndexFields bereits fertig zur Verfügung, der DOCUID alter Wert aus der UDDocIndex-Klasse
                bool bNeedNewHeftName = false;
                // A new file name is set when the account changed. It is also set when the account
                // is the same but the ALT_KONTO_NR_CHANGED field is absent, or when no HEFTNAME
                // exists yet.
                if (oldKontoNr != _udDocIndex.IndexFields["Konto"])
                    bNeedNewHeftName = true;
                else
                {
                    if (!_udDocIndex.IndexFields.ContainsKey("ALT_KONTO_NR_CHANGED"))
                        bNeedNewHeftName = true;
                }
                if (!_udDocIndex.IndexFields.ContainsKey("HEFTNAME"))
                    bNeedNewHeftName = true;
                if (bNeedNewHeftName)
                {   // hier neue Kontonummer oder überhaupt Heftnummer setzen
                    // Account label texts of one character or less fall back to the name "Beleg".
                    // Longer texts are cut to their first 64 characters.
                    if (ulKonto.Text.Length > 1)
                    {
                        string sKontoNr = ulKonto.Text.Length > 64 ? ulKonto.Text.Substring(0, 64) : ulKonto.Text;
                        _udDocIndex.SetIndexField("HEFTNAME", sKontoNr);
                    }
                    else
                    {
                        // Kontonr 0 ist verboten !!
                        _udDocIndex.SetIndexField("HEFTNAME", "Beleg");
                    }
                }

                // Storing happens before the DATEV check, so the check's warnings are reported
                // after the data is already saved.
                _udDocIndex.SaveToDB(Context.SystemContext);

                CheckDatevUnternehmenOnline();

                // Listeners receive the document id and the final index fields, including the new
                // file name.
                if (IndexChanged != null)
                {
                    IndexChanged(this, new UACommonUD.DocumentIndexChangedEventArgs(
                    _udDocIndex.DocUID, _udDocIndex.IndexFields));
                }

                // wenn auch hier Änderungen am Dokument gemacht worden sind, müssen die in Bewegungsdaten und Fibu überging
                // in UDInputMask IndexValuesChanged lösen  ResetDirtyFlagMain.Invoke aus,...
                _bDirtyFlag = false;
                // The local dirty flag is cleared and the owning mask is asked to clear its own
                // flag as well.
                if (ResetDirtyFlagMain != null) ResetDirtyFlagMain(this, new EventArgs());
            }
        }

        private void CheckDatevUnternehmenOnline()
        {
            // Runs only when the mandant has DATEV Unternehmen online enabled. It checks the
            // header account and, for cash accounts, each split's posting text.
            if (Context.MandantContext.Data.DTV_XML_ONLINE_PF)
            {
                var sKontoNrBelegKopf = _udDocIndex.Sys_bu_MainRow.KONTO;
                // The header account decides whether the cash checks apply. A lookup error is
                // shown in a message box and skips the checks.
                var isKasseResult = IsKassenNummer(sKontoNrBelegKopf);
                if (isKasseResult.Error == null)
                {
                    if (isKasseResult.Result) // die Prüfungen für Kassen-Splitts
                    {
                        foreach (dSBewegungsDaten.SYS_BU_SPLITRow dr in _udDocIndex.Sys_bu_SplitDataTable.Rows)
                        {
                            // A message box appears for each split with an empty posting text, so
                            // several such rows produce several warnings. Saving is not undone.
                            if (string.IsNullOrEmpty(dr.BUTEXT))
                            {
                                MessageBox.Show(
                                    $"In mindestens einer von Aufteilungen existiert ein leeres für die Schnittstelle benötigtes Feld '{ultraLabel9.Text}'.",
                                    $"Prüfung für 'DATEV Unternehmen online' ",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            // alle anderen Prüfungen müssen in der UCUnternehmenOnlineXmlFileManager in ExtPruefungUdKasse() gemacht werden
                            // z.B. die vom Datum abhängigen Prüfungen  
                        }
                    }
                }
                else
                {
                    MessageBox.Show(isKasseResult.Error.ErrorMsg, $"Fehler bei der Prüfung des Kassenbelegs",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Asks SachKonto whether the account is a cash account for this mandant, office,
        /// accounting type and company number, using the document database connection string.
        /// </summary>
        private BoolResult IsKassenNummer(long nlKassenNr2Check)
        {
            return SachKonto.IsKassenNummer(nlKassenNr2Check, Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei,
                (int)Context.SystemContext.Data.Fibu, Context.MandantContext.Data.GlbBetriebNr, Context.MandantContext.Data.SystemContext.Data.DBContext.ConnStrUD);
        }

        public void SetLockedState(bool bLocked)
        {
            // indem der Ctrl-State gesetzt wird, wird ein eingebauter Text segmentiert... dem entgegenwirken:
            SuspendTextSelectedEvent = true;

            // Only direct child controls are visited, and their Tag decides the state.
            // Header-field tags are always disabled, and every other control follows the lock
            // flag.
            foreach (Control ctrl in Controls)
            {
                switch (ctrl.Tag as String)
                {
                    case "Belegfeld 1":
                    case "Datum":
                    case "Konto":
                    case "btnKonto":
                    case "U.St.Id":
                        ctrl.Enabled = false; // die sind immer locked - diese Controls sind im Modus 'Einzelbuchung changes' sowieso schon gesperrt !!!!
                        break;

                    default:
                        ctrl.Enabled = !bLocked;
                        break;
                }
            }

            // Text selection handling resumes only after every control's Enabled state is set.
            SuspendTextSelectedEvent = false;

            // die Aktivierung auf die Kontrollen durchgeben, die bereits einmal für Erfassung deaktiviert worden waren
            if (!bLocked)
            {
                // Unlocking enables every control, so the per-field settings are applied again.
                // Fields switched off in the settings stay disabled after unlocking.
                SetFieldsActivatedState();
            }

            // The split grid stays enabled even when locked. Taking a row out by double-click is
            // still blocked by the disabled amount editor.
            udg_SplitBuch.Enabled = true;
        }

        public void LoadData()
        {
            // The activation counter is reset before loading, so the next load counts as the first
            // one for this document.
            _nActivationCountBySameDok = 0;

            LoadSplitMask(false);
        }

        #region wird von der ControlKlasse aufgerufen  (muss virtual bleiben)

        protected virtual void SetFieldsActivatedState()
        {
            // Rebuilds the field-to-enabled map from the mandant's settings. Header-only fields
            // are left out because this mask has no such editors.
            _dicFieldsActivatedState.Clear();
            // den Sperrzustand aus den Aktiv-Felder-Einstellungen holen
            foreach (KeyValuePair<string, bool> item in Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems())
            {
                // BelegNr1, Datum, Konto, UstId und deren -Buttons sind in der Splittmaske nicht vorhanden
                if (item.Key == "Belegfeld 1" || item.Key == "Datum" || item.Key == "Konto" || item.Key == "btnKonto" ||
                    item.Key == "U.St.Id")
                    continue;

                _dicFieldsActivatedState.Add(item.Key, item.Value);
            }

            // die Sperrzustände den Feldern zugewiesen
            if (_udDocIndex != null && _dicFieldsActivatedState != null && _dicTagToCtrlCorrelation != null)
            {
                foreach (KeyValuePair<string, bool> item in _dicFieldsActivatedState)
                {

                    // A setting only affects a field when its tag is in the tag map and a direct
                    // child with the mapped name exists. Other settings are ignored.
                    if (_dicTagToCtrlCorrelation.ContainsKey(item.Key))
                    {
                        // Mit dem Containskey überprüfen ob das control überhaupt vorhanden ist
                        if (this.Controls.ContainsKey(_dicTagToCtrlCorrelation[item.Key]))
                        {
                            string ctrlName = _dicTagToCtrlCorrelation[item.Key];
                            Control ctrl = Controls[ctrlName];
                            if (ctrl != null)
                            {
                                // The lookup button of the account and cost-centre editors follows
                                // the state of its editor.
                                ctrl.Enabled = item.Value;

                                // die Buttons
                                if (ctrlName == "edGKonto")
                                    butGKonto.Enabled = item.Value;

                                else if (ctrlName == "edKonto")
                                    btnKonto.Enabled = item.Value;

                                else if (ctrlName == "edKost1")
                                    ubtnKost1.Enabled = item.Value;

                                else if (ctrlName == "edKost2")
                                    ubtnKost2.Enabled = item.Value;
                            }
                        }
                    }
                }
            }

            // Whatever the settings say, the tax combo is always enabled and the currency combo
            // always disabled.
            cmbMWST.Enabled = true;
            cmbWKZ.Enabled = false; // für Fremdwährung ungeübt -gesperrt
        }

        private void BuildTagToCtrlCorrelation()
        {
            _dicTagToCtrlCorrelation.Clear();   // nötig, weil controls von der Ursprungsmaske kommen können. 

            foreach (Control c in Controls)
            {
                // Controls without a tag or tagged SYS_DATUM get no entry. Each remaining tag
                // becomes a key mapped to the control's name, and SetFieldsActivatedState uses
                // these names to find the controls.
                if (c.Tag != null && c.Tag.ToString() != "SYS_DATUM")
                {
                    string sTag = c.Tag.ToString();
                    _dicTagToCtrlCorrelation.Add(sTag, c.Name);
                }
            }
        }
        #endregion
    }
}
