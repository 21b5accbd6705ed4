/*
 * Handles keyboard, mouse and grid events for a split-booking entry control and appends split rows
 * that come from outside. Pressing Return moves focus along the ordered control-name list
 * `_strlCtrNames`. Pressing the numpad plus key (Keys.Add) commits the entry through AddSplitBu,
 * and pressing Down opens lookup dialogs for the counter account, the cost centres and the 13b
 * case type. `_bDirtyFlag` is shared state: adding or deleting rows sets it, and OnUebernehmen
 * reads it to choose between Save and an online check. `_dicUsrNameBuffer` caches user full names:
 * AddSplitsFromERPositions fills it and the grid's InitializeRow reads it. edSYS_STRING_04 holds a
 * three-part "BU;Fallart;13b value" record that the edBU handlers write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using UAManagement.Capture;
using UAManagement.Fallart13b;
using UAManagement.Fibu;
using Dralalio.Common;
using Dralalio.DB;
using UniConfigUDSQL;
using Dralalio.UniConstants;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Felder.Controls;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.IdxFieldValidation;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDErfassungBasicSplit : UDFibuValidatableCtrl, IErfassungSplit
    {
        #region private fields
        /// <summary>
        /// Raised at the end of every OnUebernehmen run that gets past the enabled check, whether
        /// data was saved or only checked. The argument says whether the run came from the save
        /// hotkey.
        /// </summary>
        public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;
        #endregion

        #region private eventhandlers

        /// <summary>
        /// Opens the counter-account lookup and writes the result into edGKonto. Without an
        /// external Fibu connection, only a message box is shown.
        /// </summary>
        private void BtnGkontoClick()
        {
            if (_ExternFibu != null)
            {
                DlgSachkonten dc = new DlgSachkonten(-1, _ExternFibu, Context.MandantContext, Context.SystemContext);
                if (dc.ShowDialog() == DialogResult.OK)
                {
                    // A sub-account number of -1 means there is none. Otherwise the text becomes
                    // "Nr.UKNr": for example, Nr 4400 with UKNr 3 gives "4400.3".
                    if (dc.UKNr != -1) edGKonto.Text = dc.Nr + "." + dc.UKNr;
                    else edGKonto.Text = dc.Nr + "";
                    SetUltraLableTextEndToolTip(ulGKontoName, dc.StrBeschreibung);
                    // Focus moves on to the booking text before the account field is validated, so
                    // the user continues entry while validation runs on the new value.
                    edText.Focus();
                    ValidatorManager.GetFieldValidator(edGKonto).Validate();
                }
            }
            else
            {
                MessageBox.Show(this, "Gegen konto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Return advances focus. Down opens the 13b case-type dialog, but only when 13b handling
        /// applies, the BU field is not blank, and its exact text is in STSL13b_LIST.
        /// </summary>
        private void edBU_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }

            if(MustHandleFallart13b() == true && string.IsNullOrWhiteSpace(edBU.Text) == false)
            {
                if (e.KeyData == Keys.Down)
                {
                    string sItem = Context.SystemContext.Data.STSL13b_LIST.Where(c => c == edBU.Text).FirstOrDefault();
                    if(string.IsNullOrWhiteSpace(sItem) == false)
                    {
                        int? uKnr = null;
                        if(string.IsNullOrWhiteSpace(edSYS_STRING_04.Text) == false)
                        {
                            // edSYS_STRING_04 is expected as "BU;Fallart;13b value". The middle
                            // part is handed to the dialog; if that part is not a number, TryParse
                            // leaves 0, so the dialog gets 0 rather than null.
                            string[] sStr = edSYS_STRING_04.Text.Split(';');
                            if(sStr.Length == 3)
                            {
                                int nTmp;
                                int.TryParse(sStr[1], out nTmp);
                                uKnr = nTmp;
                            }
                        }

                        DlgFallart13b dlg = new DlgFallart13b(uKnr);
                        if(dlg.ShowDialog() == DialogResult.OK)
                        {
                            if (string.IsNullOrWhiteSpace(edBU.Text) == false)
                            {
                                // Rebuilds the three-part record from the current BU and the
                                // chosen case type. For example, BU "91" with Fallart 2 gives
                                // "91;2;" followed by the value CFallart13b.GetFallart13b returns
                                // for (91, 2). A BU that does not parse is passed on as 0.
                                int.TryParse(edBU.Text, out int nBU);
                                int nfallart13b = CFallart13b.GetFallart13b(nBU, dlg.Fallart);
                                edSYS_STRING_04.Text = edBU.Text + ";" + dlg.Fallart + ";" + nfallart13b;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Down opens the account lookup, and plus commits the split row. For the plus key, the
        /// account label is refreshed first so the row is built with a current description.
        /// </summary>
        private void edGKonto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down)
            {
                BtnGkontoClick();
            }

            if (e.KeyData == Keys.Add)
            {
                SetUltraLableTextEndToolTip(ulGKontoName, (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(edGKonto.Text)) ? _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : "");
                AddSplitBu();
                // SuppressKeyPress keeps the "+" character from being typed into the account
                // field.
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }
        }

        private void edSH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
        }

        private void edText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
            // KeyValue ignores modifier keys, so the plus key also triggers here when combined
            // with Shift or Ctrl. The other fields compare KeyData, which includes modifiers. 107
            // is the value of Keys.Add.
            if (e.KeyValue == 107)
            {
                e.SuppressKeyPress = true;
                AddSplitBu();
            }
        }

        /// <summary>
        /// Return advances focus, plus refreshes the cost-centre 1 label and commits the split row,
        /// and Down opens the cost-centre 1 lookup through its button handler.
        /// </summary>
        private void edKost1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
            if (e.KeyData == Keys.Add)
            {
                e.SuppressKeyPress = true;
                SetUltraLableTextEndToolTip(ulKost1, GetKostenstellenDescription(edKost1.Text, 1));
                AddSplitBu();
            }
            if (e.KeyData == Keys.Down)
            {
                ubtnKost1_Click(ubtnKost1, new EventArgs());
            }
        }

        /// <summary>
        /// Same as edKost1_KeyDown, but for cost centre 2 (art 2).
        /// </summary>
        private void edKost2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
            if (e.KeyData == Keys.Add)
            {
                e.SuppressKeyPress = true;
                SetUltraLableTextEndToolTip(ulKost2, GetKostenstellenDescription(edKost2.Text, 2));
                AddSplitBu();
            }
            if (e.KeyData == Keys.Down)
            {
                ubtnKost2_Click(ubtnKost2, new EventArgs());
            }
        }

        private void edKostMenge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
            if (e.KeyData == Keys.Add)
            {
                e.SuppressKeyPress = true;
                AddSplitBu();
            }
        }

        private void edBeleg2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return) SetFocusByNextAktiv(sender);
            if (e.KeyData == Keys.Add)
            {
                e.SuppressKeyPress = true;
                AddSplitBu();
            }
        }

        /// <summary>
        /// Catches the configured save and accept hotkeys before any child control sees them.
        /// GetKeysObj2StringChar is given Keys.S and Keys.U as defaults. Both hotkeys need Ctrl and
        /// no other modifier, because keyData must equal the combined value exactly.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys keySave = UDErfassungBasicMain.GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_SAVE, Keys.S);
            Keys keyAccept = UDErfassungBasicMain.GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_ACCEPT, Keys.U);

            if (keyData == (keySave | Keys.Control))
            {
                OnUebernehmen(true);
                // Returning true marks the key as handled, so the focused control never receives
                // it.
                return true;
            }
            else if (keyData == (keyAccept | Keys.Control))
            {
                OnUebernehmen(false);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void butUserSave_Click(object sender, EventArgs e)
        {
            OnUebernehmen(false);
        }

        /// <summary>
        /// Guarded by the button's Enabled state, so both hotkeys are blocked whenever the button
        /// is disabled. Unsaved changes go through Save; otherwise only CheckDatevUnternehmenOnline
        /// runs.
        /// </summary>
        private void OnUebernehmen(bool bIsLocalDataSave = false)
        {
            if (!butUserSave.Enabled) return;

            if (_bDirtyFlag)
            {
                Save();
            }
            else
            {
                CheckDatevUnternehmenOnline();
            }
            // The event fires in both branches. Its argument carries the flag that separates the
            // save hotkey (true) from the accept path (false).
            AfterUserSaveFormData?.Invoke(this, new AfterUserSaveFormDataEventArgs(bIsLocalDataSave));
        }

        /// <summary>
        /// Leaving the account field reloads its description label, or clears it when there is no
        /// Fibu connection, account list or text.
        /// </summary>
        private void edGKonto_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulGKontoName, (_ExternFibu != null && _ExternFibu.Konten != null && !String.IsNullOrEmpty(edGKonto.Text)) ? _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : "");
            SetTextFieldBySettings();
        }

        /// <summary>
        /// Moves focus to the next usable control. When the static overload reports that there is
        /// none, the current entry is committed with AddSplitBu.
        /// </summary>
        private void SetFocusByNextAktiv(object sender)
        {
            if (SetFocusByNextAktiv(sender, butUserSave, _strlCtrNames, Controls)) AddSplitBu();
        }

        /// <summary>
        /// Finds the sender's name in strlCtrNames and focuses the next listed control that is
        /// enabled and not tagged "NO_OCR". It returns true only when the sender is in the list and
        /// no later control qualifies, which includes the sender being last. A sender that is
        /// missing from the list sends focus to the accept button and returns false.
        /// </summary>
        internal static bool SetFocusByNextAktiv(object sender, UltraButton btnUebernehmen, List<string> strlCtrNames, Control.ControlCollection controls)
        {
            if (sender != null && btnUebernehmen != null && strlCtrNames != null && controls != null)
            {
                if (sender is Control)
                {
                    Control senderCtrl = sender as Control;
                    string sName = senderCtrl.Name;
                    int nStart = -1;
                    for (int i = 0; i < strlCtrNames.Count; i++)
                    {
                        if (strlCtrNames[i] == sName)
                        {
                            nStart = i;
                            break;
                        }
                    }

                    if (nStart != -1)
                    {
                        int n = -1;
                        for (int i = nStart + 1; i < strlCtrNames.Count; i++)
                        {
                            // Each name after the sender is looked up by key in the container's
                            // control collection, so the list entries must match the Name of
                            // controls placed directly in that collection.
                            n = controls.IndexOfKey(strlCtrNames[i]);
                            Control ctr = controls[n];
                            if (ctr.Enabled && (ctr.Tag == null || ctr.Tag.ToString() != "NO_OCR"))
                            {
                                ctr.Focus();
                                return false;
                            }
                            n = -1;
                        }
                        // Reached only when the loop found no focusable successor, because n is
                        // reset to -1 after each rejected control.
                        if (n == -1) return true;
                    }
                    else btnUebernehmen.Focus();
                }
            }
            return false;
        }

        /// <summary>
        /// Cancels entering and leaving edit mode, so cells of the split grid cannot be edited in
        /// place.
        /// </summary>
        private void udg_SplitBuch_BeforePerformAction(object sender, BeforeUltraGridPerformActionEventArgs e)
        {
            if (e.UltraGridAction == UltraGridAction.ExitEditMode
                || e.UltraGridAction == UltraGridAction.EnterEditMode)
                e.Cancel = true;
        }

        /// <summary>
        /// Runs for every band when the grid layout is built. It hides the system columns, and
        /// hides UKNR unless sub-accounts are in use or the Fibu is Navision. It replaces the raw
        /// KUERZEL column with a "Benutzer" column that InitializeRow fills from the name cache.
        /// </summary>
        private void udg_SplitBuch_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridBand band in e.Layout.Bands)
            {
                if (band.Columns.Exists("SH"))
                {
                    band.Columns["SH"].Header.Caption = "S/H";
                }
                if (band.Columns.Exists("UKNR") &&
                    !Context.SystemContext.Data.UKNR_InUse &&
                    Context.SystemContext.Data.Fibu != Dralalio.Context.FIBU.Navision)
                {
                    band.Columns["UKNR"].Hidden = true;
                }
                // Hides SYS_STRING_01 through SYS_STRING_10; the "00" format gives the two-digit
                // suffix.
                for (int i = 1; i <= 10; i++)
                {
                    string col = string.Format("SYS_STRING_{0}", i.ToString("00"));
                    if (band.Columns.Exists(col))
                    {
                        band.Columns[col].Hidden = true;
                    }
                }

                for (int i = 1; i <= 5; i++)
                {
                    string col = string.Format("SYS_DATUM_{0}", i.ToString("00"));
                    if (band.Columns.Exists(col))
                    {
                        band.Columns[col].Hidden = true;
                    }
                }

                if (band.Columns.Exists("KUERZEL"))
                {
                    band.Columns["KUERZEL"].Hidden = true;
                    if (!band.Columns.Exists("KUERZEL_VIEW")) band.Columns.Add("KUERZEL_VIEW", "Benutzer");
                }
                if (band.Columns.Exists("ERSTELLT"))
                {
                    band.Columns["ERSTELLT"].Header.Caption = "Erstellt";
                }

                // Auto-sizes every column to the rows currently visible, after the column changes
                // above.
                for (int i = band.Columns.Count - 1; i >= 0; i--)
                {
                    band.Columns[i].PerformAutoResize(PerformAutoSizeType.VisibleRows);
                }
            }
        }

        private void ubtnKost1_Click(object sender, EventArgs e)
        {
            // Opens the cost-centre 1 lookup and, on OK, takes over the chosen cost centre and its
            // description.
            DlgKostenStellen dKostenstellen = new DlgKostenStellen(_ExternFibu, Context.MandantContext, Context.SystemContext, DlgKostenStellen.KostenstellenArt.KOST1);
            if (dKostenstellen.ShowDialog(this) == DialogResult.OK)
            {
                edKost1.Text = dKostenstellen.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost1, dKostenstellen.StrBeschreibung);
            }
        }

        private void ubtnKost2_Click(object sender, EventArgs e)
        {
            DlgKostenStellen dKostenstellen = new DlgKostenStellen(_ExternFibu, Context.MandantContext, Context.SystemContext, DlgKostenStellen.KostenstellenArt.KOST2);
            if (dKostenstellen.ShowDialog(this) == DialogResult.OK)
            {
                edKost2.Text = dKostenstellen.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost2, dKostenstellen.StrBeschreibung);
            }
        }

        /// <summary>
        /// Sets the label text and gives the label a tooltip with the same text, so a description
        /// cut off by the label's width can still be read in full.
        /// </summary>
        private void SetUltraLableTextEndToolTip(UltraLabel ul, string sText)
        {
            ul.Text = sText;
            ultraToolTipManager1.SetUltraToolTip(ul, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(ul.Text, ToolTipImage.Default, null, DefaultableBoolean.True));
        }

        private void edKost1_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost1, GetKostenstellenDescription(edKost1.Text, 1));
        }

        /// <summary>
        /// Returns the stored description of cost centre sKostenStelleID for art nArt (1 or 2). It
        /// opens its own ODBC connection for each call. An empty id, a null result or a result
        /// carrying an error all give "".
        /// </summary>
        private string GetKostenstellenDescription(string sKostenStelleID, int nArt)
        {
            if (string.IsNullOrEmpty(sKostenStelleID)) return "";
            else
            {
                string strReturn = "";
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    // The lookup is keyed by mandant number, Kanzlei, Fibu type and GlbBetriebNr,
                    // along with the id and art.
                    UAManagement.StringResult str = CKostenStelle.GetDescription(base.Context.MandantContext.Data.MandantNr, base.Context.MandantContext.Data.Kanzlei, (int)Context.SystemContext.Data.Fibu, base.Context.MandantContext.Data.GlbBetriebNr, sKostenStelleID, nArt, conn);
                    if (str == null || str.Error != null) strReturn = "";
                    else strReturn = str.Result;
                }
                return strReturn;
            }
        }

        private void edKost2_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost2, GetKostenstellenDescription(edKost2.Text, 2));
        }

        #endregion

        public void SetTextByUserSaveButton(string sButtonText)
        {
            butUserSave.Text = sButtonText;
        }

        #region IErfassungSplit Member

        /// <summary>
        /// Den DirtyFlag zurücksetzen
        /// </summary>
        public void ResetDirtyFlag()
        {
            // Once the flag is cleared, OnUebernehmen skips Save until a change sets it again.
            _bDirtyFlag = false;
        }

        public event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;
        
        /// <summary>
        /// Return advances focus from the VAT selection.
        /// </summary>
        private void cmbMWST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }
        }

        private void cmbWKZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }
        }

        /// <summary>
        /// Loads the split mask with argument true through LoadSplitMask.
        /// </summary>
        public void CompleteMaskFromMain()
        {
            LoadSplitMask(true);
        }

        /// <summary>
        /// Deletes all selected split rows when the amount field is enabled, and then recalculates
        /// the amount.
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            if (!edUmsatz.Enabled) return;
            if (udg_SplitBuch != null && udg_SplitBuch.Selected.Rows.Count != 0)
            {
                //row löschen
                for (int x = udg_SplitBuch.Selected.Rows.Count - 1; x >= 0; x--)
                {
                    udg_SplitBuch.Selected.Rows[x].Delete(false);
                }
                _bDirtyFlag = true;
            }
            // Called even when nothing was selected, so the amount is recalculated on every use of
            // the menu item.
            SetUmsatz();
        }

        /// <summary>
        /// A right-click on a row outside the current selection makes that row the only selected
        /// one, so the context menu acts on it. Right-clicking inside an existing multi-selection
        /// keeps the whole selection.
        /// </summary>
        private void udg_SplitBuch_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UIElement element = udg_SplitBuch.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                UltraGridRow row = (UltraGridRow)element.GetContext(typeof(UltraGridRow));
                if (row != null)
                {
                    if (udg_SplitBuch.Selected.Rows.Contains(row) == false)
                    {
                        udg_SplitBuch.Selected.Rows.Clear();
                        row.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the menu when the amount field is disabled. The delete entry is enabled only
        /// when rows are selected, and the active row is cleared at that point.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!edUmsatz.Enabled) e.Cancel = true; ;
            if (udg_SplitBuch != null && udg_SplitBuch.Selected.Rows.Count > 0)
            {
                udg_SplitBuch.ActiveRow = null;
                tsmiDelete.Enabled = true;
            }
            else tsmiDelete.Enabled = false;
        }

        /// <summary>
        /// Counts how often the control was activated. The counter is named for the current
        /// document.
        /// </summary>
        private void UDErfassungBasicSplit_ActivationStateChanged(object sender, ActivationStateChangedEventArgs e)
        {
            if (e.Activated)
            {
                _nActivationCountBySameDok++;
            }
        }

        /// <summary>
        /// Fills the "Benutzer" cell from the name cache when the row has a KUERZEL that is in the
        /// cache. Uncached codes leave the cell unchanged.
        /// </summary>
        private void udg_SplitBuch_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.Cells.Exists("KUERZEL_VIEW") && e.Row.Cells.Exists("KUERZEL"))
            {
                if (e.Row.Cells["KUERZEL"].Value != null)
                {
                    string sKuerzel = e.Row.Cells["KUERZEL"].Value.ToString();
                    if (!string.IsNullOrEmpty(sKuerzel) && _dicUsrNameBuffer.ContainsKey(sKuerzel))
                    {
                        e.Row.Cells["KUERZEL_VIEW"].Value = _dicUsrNameBuffer[sKuerzel] ?? "";
                    }
                }
            }
        }

        /// <summary>
        /// Applies only with the AddCounting Fibu and a CAddConnect connection. When the BU code is
        /// in STSL13b_LIST and the stored 13b record does not belong to it, the case-type dialog is
        /// shown. A code not in the list clears the record.
        /// </summary>
        private void edBU_Leave(object sender, EventArgs e)
        {
            if (Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.AddCounting && _ExternFibu != null && _ExternFibu is CAddConnect)
            {
                // Fallart13b Dlg
                string sItem = Context.SystemContext.Data.STSL13b_LIST.Where(c => c == edBU.Text).FirstOrDefault();
                bool bShowDlg = false;
                if (string.IsNullOrWhiteSpace(edSYS_STRING_04.Text) == false)
                {
                    string[] sStr = edSYS_STRING_04.Text.Split(';');
                    if (sStr.Length == 3)
                    {
                        // The record is stale when its first part names a different BU. For
                        // example, stored "91;2;…" with BU now "94" shows the dialog. An empty
                        // record, or one without three parts, shows it as well.
                        if (edBU.Text != sStr[0]) bShowDlg = true;
                    }
                    else bShowDlg = true;
                }
                else
                {
                    bShowDlg = true;
                }
                if (string.IsNullOrWhiteSpace(sItem) == false && bShowDlg)
                {
                    int? uKnr = null;
                    // Unlike in edBU_KeyDown, the dialog gets no previous case type here.
                    DlgFallart13b dlg = new DlgFallart13b(uKnr);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // A chosen case type of 0 empties the BU field but leaves the stored
                        // record unchanged. Cancelling the dialog clears both fields.
                        if (dlg.Fallart == 0)
                        {
                            edBU.Text = "";
                        }
                        else
                        {
                            int.TryParse(edBU.Text, out int nBU);
                            int nfallart13b = CFallart13b.GetFallart13b(nBU, dlg.Fallart);
                            edSYS_STRING_04.Text = edBU.Text + ";" + dlg.Fallart + ";" + nfallart13b;
                        }
                    }
                    else
                    {
                        edBU.Text = "";
                        edSYS_STRING_04.Text = "";
                    }
                }
                else if(string.IsNullOrWhiteSpace(sItem) == true)
                {
                    edSYS_STRING_04.Text = "";
                }
            }
        }

        /// <summary>
        /// Appends one grid row per SplitInfo, but only when a document index is loaded and
        /// AllowSplit permits it, then recalculates the amount. Each added row marks the control as
        /// dirty. User codes not yet in the name cache are looked up afterwards.
        /// </summary>
        public void AddSplitsFromERPositions(SplitInfo[] splits2Add)
        {
            if (_udDocIndex != null)
            {
                if (AllowSplit())
                {
                    List<string> lstNames = new List<string>();
                    foreach (SplitInfo split in splits2Add)
                    {
                        dSBewegungsDaten.Split_ViewRow row = _dtSplittDataViewTable.NewRow() as dSBewegungsDaten.Split_ViewRow;
                        row.HEFT_ID = split.HEFT_ID;
                        row.SL_BU = split.SL_BU;
                        row.GKONTO = split.GKONTO;
                        row.BUTEXT = split.BUTEXT;
                        row.KOST1 = split.KOST1;
                        row.KOST2 = split.KOST2;
                        row.KOSTMENGE = split.KOSTMENGE;
                        row.BRUTTO = split.BRUTTO;
                        // The sign of BRUTTO chooses debit or credit, and the view columns hold
                        // the absolute values. For example, -120.50 gives SH "H" and BRUTTOVIEW
                        // 120.50.
                        if (split.BRUTTO >= 0) row.SH = "S"; else row.SH = "H";
                        row.BRUTTOVIEW = Math.Abs(split.BRUTTO);
                        row.NETTO = split.NETTO;
                        row.NETTOVIEW = Math.Abs(split.NETTO);
                        row.MWST = split.MWST;
                        row.BELEGFELD2 = split.BELEGFELD2;
                        row.SPLITNR = split.SPLITNR;
                        row.BU_SLPIT_GUID = split.BU_SLPIT_GUID;
                        row.GKONTO_BEZ_ = split.GKONTO_BEZ_;
                        row.KOST_1_BEZ_ = split.KOST_1_BEZ_;
                        row.KOST_2_BEZ_ = split.KOST_2_BEZ_;
                        // A UKNR of -1 leaves the column unset, and the same holds for date values
                        // that are missing.
                        if (split.UKNR != -1) row.UKNR = split.UKNR;
                        row.SYS_STRING_01 = split.SYS_STRING_01;
                        row.SYS_STRING_02 = split.SYS_STRING_02;
                        row.SYS_STRING_03 = split.SYS_STRING_03;
                        row.SYS_STRING_04 = split.SYS_STRING_04;
                        row.SYS_STRING_05 = split.SYS_STRING_05;
                        row.SYS_STRING_06 = split.SYS_STRING_06;
                        row.SYS_STRING_07 = split.SYS_STRING_07;
                        row.SYS_STRING_08 = split.SYS_STRING_08;
                        row.SYS_STRING_09 = split.SYS_STRING_09;
                        row.SYS_STRING_10 = split.SYS_STRING_10;
                        if(split.SYS_DATUM_01.HasValue) row.SYS_DATUM_01 = split.SYS_DATUM_01.Value;
                        if (split.SYS_DATUM_02.HasValue) row.SYS_DATUM_02 = split.SYS_DATUM_02.Value;
                        if (split.SYS_DATUM_03.HasValue) row.SYS_DATUM_03 = split.SYS_DATUM_03.Value;
                        if (split.SYS_DATUM_04.HasValue) row.SYS_DATUM_04 = split.SYS_DATUM_04.Value;
                        if (split.SYS_DATUM_05.HasValue) row.SYS_DATUM_05 = split.SYS_DATUM_05.Value;
                        row.WF_ID = split.WF_ID;
                        if (split.ERSTELLT.HasValue) row.ERSTELLT = split.ERSTELLT.Value;
                        if (!string.IsNullOrEmpty(split.KUERZEL))
                        {
                            row.KUERZEL = split.KUERZEL;
                            // Each code is queued once and only if it is not cached, because the
                            // Dictionary.Add calls below would throw on a duplicate key.
                            if (!_dicUsrNameBuffer.ContainsKey(split.KUERZEL) && !string.IsNullOrEmpty(split.KUERZEL) && !lstNames.Contains(split.KUERZEL)) lstNames.Add(split.KUERZEL);
                        }

                        // POS is numbered from the row count before the add, so a table with 3
                        // rows gives the new row POS 4.
                        row.POS = _dtSplittDataViewTable.Rows.Count + 1;

                        _dtSplittDataViewTable.Rows.Add(row);
                        _bDirtyFlag = true;
                    }
                    // Refreshing with FireInitializeRow runs InitializeRow again for every row, so
                    // the user column is filled again from the cache.
                    udg_SplitBuch.Rows.Refresh(RefreshRow.FireInitializeRow);
                    if (lstNames.Count > 0)
                    {
                        using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            // Runs one parameterized query for all queued codes, replacing the
                            // single positional parameter each time.
                            using (OdbcCommand cmd = new OdbcCommand("select FULLNAME from BEN_FULLNAME where KUERZEL=?", conn))
                            {
                                foreach (string sName in lstNames)
                                {
                                    if (!string.IsNullOrEmpty(sName))
                                    {
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.AddWithValue("", sName);
                                        string sFullName = cmd.ExecuteScalar()?.ToString();
                                        // When no full name is found, the code itself is cached,
                                        // so the same code is not queried again.
                                        if (!string.IsNullOrEmpty(sFullName)) _dicUsrNameBuffer.Add(sName, sFullName);
                                        else _dicUsrNameBuffer.Add(sName, sName);
                                    }
                                }
                            }
                        }
                    }


                    SetUmsatz();
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer-created components when disposing explicitly, then lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
