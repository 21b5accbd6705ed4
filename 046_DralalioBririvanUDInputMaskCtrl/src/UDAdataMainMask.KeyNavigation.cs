/*
 * Handles keyboard, focus and small recalculation behaviour for an input mask. Return in most
 * fields hands focus to a shared static helper that picks the next active control. Up and Down in
 * the account fields open lookups. Entering a text editor selects its contents. Leaving the tax
 * amount fields recomputes edNetto, and leaving calBelegdatum can derive the discount and due
 * dates. The fields _sZText1 to _sZText3 hold extra texts: SetBuchungstextValue writes them, while
 * GetBuchugstextValue and SetZusatzTextToolTipp read them. Ctrl+Shift hotkeys are caught before
 * the focused control sees them.
 */
using System;
using System.Windows.Forms;
using common_cs;
using GMI;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolTip;


using Dralalio.Common.Dlg;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
  public partial class UDAdataMainMask : UDFibuValidatableCtrl, IErfassungMain, IErfassung, Dralalio.Bririvan.UDDataUICtrl.IIndexChanged, Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected
  {
    public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;

    #region Methoden fpr Taste: Enter-Weitennavigation
    /// <summary>
    /// Delete and Return are tested independently on the same event. Delete clears both the
    /// selected row and the visible text. Return advances focus. Senders that are not UltraCombo
    /// are ignored for both keys.
    /// </summary>
    void ultraCombo1_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        if (sender is UltraCombo)
        {
          var cmb = sender as UltraCombo;
          cmb.SelectedRow = null;
          cmb.Text = "";
        }
      }
      if (e.KeyCode == Keys.Return)
      {
        if (sender is UltraCombo)
        {
          SetFocusByNextAktiv(sender);
        }
      }
    }

    private void edKonto_KeyDown(object sender, KeyEventArgs e)
    {
      // Switching on KeyData rather than KeyCode means only the bare key matches. Shift+Down or
      // Ctrl+Return, for example, fall through and do nothing here.
      switch (e.KeyData)
      {
        case Keys.Down:
          KontoAufrufen();
          break;
        case Keys.Up:
          // Up in this field opens the GkontoAufrufen lookup, passing this field as sender, while
          // Down opens KontoAufrufen.
          GkontoAufrufen(sender);
          break;
        case Keys.Return:
          SetFocusByNextAktiv(sender);
          break;
      }
    }

    private void edUmsatz_KeyDown(object sender, KeyEventArgs e)
    {
      // Like the other Return handlers below, this compares KeyCode, which ignores modifiers, so
      // Shift+Return also moves focus on.
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void calBelegdatum_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void calDatum_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edBeleg2_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edMwStBetrag1_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edMwStBetrag2_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edNetto_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edGKonto_KeyDown(object sender, KeyEventArgs e)
    {
      // Down is tested with KeyData, so only an unmodified Down opens the lookup. Return is tested
      // with KeyCode, so it advances focus with or without modifiers.
      if (e.KeyData == Keys.Down)
      {
        GkontoAufrufen(sender);
      }
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edText_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edN_T_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void calFaelligkeit_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edSK_Percent_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edSK_Abzug_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edSK_T_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void calSK_Frist_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edAuftragsnummer_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }
    private void cmbBLZ_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void cmbBankkonto_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edVerwendungszweck_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    /// <summary>
    /// Every Return handler funnels here. The save button, the name list _strlCtrNames and this
    /// control's collection are passed to the static helper, which decides where focus goes next.
    /// </summary>
    private void SetFocusByNextAktiv(object sender)
    {
      Dralalio.UniCapture.UCInputMaskCtrl.UCInputMask.SetFocusByNextAktiv(sender, this.butUserSave, _strlCtrNames, this.Controls);
    }
    #endregion

    /// <summary>
    /// Only UltraTextEditor instances get their text selected. Any other sender type is left
    /// unchanged, so the Enter handlers can be attached to mixed controls.
    /// </summary>
    private static void SetCtrlTextSelected(Object sender)
    {
      if (sender is UltraTextEditor)
      {
        ((sender as UltraTextEditor)).SelectAll();
      }
    }

    private void edKonto_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edText_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edBeleg2_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edMwStBetrag1_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edMwStBetrag2_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edGKonto_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edN_T_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edSK_Percent_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edSK_Abzug_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edSK_T_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edAuftragsnummer_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edVerwendungszweck_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edUmsatz_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    private void edMwStBetrag2_Leave(object sender, EventArgs e)
    {
      // Leaving either tax amount field triggers the same net recalculation, so edNetto follows
      // whichever amount was edited last.
      CalcNetto();
    }

    private void edBelegfeld1_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        SetFocusByNextAktiv(sender);
      }
    }

    private void edBelegfeld1_Enter(object sender, EventArgs e)
    {
      SetCtrlTextSelected(sender);
    }

    /// <summary>
    /// Computes net as gross minus both tax amounts. Each text is normalised by NormUmsatz before
    /// parsing. A tax amount is dropped when its tax code satisfies IsErwerbSt1. Example: gross
    /// 119,00, tax 1 19,00, tax 2 empty gives 100.00 in edNetto.
    /// </summary>
    private void CalcNetto()
    {
      double dBrutto = 0;
      double dMwstBetrag1 = 0;
      double dMwstBetrag2 = 0;

      // TryParse sets its out value to 0 on failure, so an empty or unparsable field counts as
      // zero instead of throwing.
      double.TryParse(CHelpers.NormUmsatz(edUmsatz.Text), out dBrutto);
      double.TryParse(CHelpers.NormUmsatz(edMwStBetrag1.Text), out dMwstBetrag1);
      double.TryParse(CHelpers.NormUmsatz(edMwStBetrag2.Text), out dMwstBetrag2);

      int iMwSt1 = 0;
      // The tax code comes from the combo text. A non-numeric code parses to 0 before being passed
      // to IsErwerbSt1.
      int.TryParse(this.cmblMW1.Text, out iMwSt1);
      if (UACommonUD.Adata.CAdataFuncEx.IsErwerbSt1(iMwSt1)) dMwstBetrag1 = 0;
      int iMwSt2 = 0;
      int.TryParse(this.cmblMW2.Text, out iMwSt2);
      if (UACommonUD.Adata.CAdataFuncEx.IsErwerbSt1(iMwSt2)) dMwstBetrag2 = 0;

      var dTmp = dBrutto - dMwstBetrag1 - dMwstBetrag2;
      // Zero is still written, but a negative difference clears the field. Example: gross 10, tax
      // 15 gives -5, so edNetto becomes empty. The text is formatted with two decimals using the
      // culture in _ci.
      if (dTmp >= 0)
        edNetto.Text = dTmp.ToString("F02", _ci);

      else edNetto.Text = "";
    }

    private void edMwStBetrag1_Leave(object sender, EventArgs e)
    {
      CalcNetto();
    }

    public void SetTextByUserSaveButton(string sButtonText)
    {
      butUserSave.Text = sButtonText;
    }

    public void ResetDirtyFlag()
    {
    }


    public void BuildStackMask(UAManagement.Capture.StapelInfo newStackInfo)
    {
    }

    public event EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs> IndexChanged;

    public event EventHandler<Dralalio.Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

    private void FirePersKontoNrSelected(long iPersKontoNr)
    {
      // The null check skips raising the event when nobody has subscribed.
      if (PersonenKontenNrSelected != null)
        PersonenKontenNrSelected(this, new Dralalio.Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs(iPersKontoNr));
    }

    private void ubtnBUTextEdit_Click(object sender, EventArgs e)
    {
      // When the mask is locked the dialog is not shown at all. Otherwise it starts with the
      // combined text, and only an OK result writes the edited text back.
      if (_Locked) return;
      var bdlg = new DlgAdataEditBuchungstext(GetBuchugstextValue());
      var dlgres = bdlg.ShowDialog();
      if (dlgres == DialogResult.OK)
      {
        SetBuchungstextValue(bdlg.GetTextValue());
      }
    }

    private void SetBuchungstextValue(string sSet)
    {
      string s1;

      // Null or empty input clears the main text and all three extra texts. Any other input is
      // split by GetBUTextValues into the main text and the three extras.
      if (String.IsNullOrEmpty(sSet))
      {
        s1 = "";
        _sZText1 = "";
        _sZText2 = "";
        _sZText3 = "";
      }
      else
        UACommonUD.Adata.CAdataFuncEx.GetBUTextValues(sSet, out s1, out _sZText1, out _sZText2, out _sZText3);

      edText.Text = s1;

      // The tooltip is refreshed after every change, so the button always reflects the current
      // extra texts.
      SetZusatzTextToolTipp();
    }

    private string GetBuchugstextValue()
    {
      // Rebuilds the full value from the visible edText plus the stored extras; it is the
      // counterpart of the split in SetBuchungstextValue.
      return UACommonUD.Adata.CAdataFuncEx.GetCombinedBUText(edText.Text, _sZText1, _sZText2, _sZText3);
    }

    private void SetZusatzTextToolTipp()
    {
      // BeginUpdate and EndUpdate bracket the image, text and tooltip changes so the button
      // repaints once.
      ubtnBUTextEdit.BeginUpdate();
      if (!String.IsNullOrEmpty(_sZText1) || !String.IsNullOrEmpty(_sZText2) || !String.IsNullOrEmpty(_sZText3))
      {
        // Only non-empty extras appear, each on its own line. Example: with only _sZText2 set to
        // "abc", the tooltip is "Zusatztext 2: abc" followed by a newline.
        var s1 = !String.IsNullOrEmpty(_sZText1) ? "Zusatztext 1: " + _sZText1 + Environment.NewLine : "";
        var s2 = !String.IsNullOrEmpty(_sZText2) ? "Zusatztext 2: " + _sZText2 + Environment.NewLine : "";
        var s3 = !String.IsNullOrEmpty(_sZText3) ? "Zusatztext 3: " + _sZText3 + Environment.NewLine : "";

        var newInfo = new UltraToolTipInfo ()
                        {
                            ToolTipText =s1 + s2 + s3
                        };
        uToolTipMngrAdata.SetUltraToolTip(ubtnBUTextEdit, newInfo);
        ubtnBUTextEdit.Appearance.Image = UDInputMaskCtrl.Properties.Resources.Text16_2;
        ubtnBUTextEdit.Appearance.ImageHAlign = HAlign.Center;
        ubtnBUTextEdit.Appearance.ImageVAlign = VAlign.Middle;
        ubtnBUTextEdit.Text = "";
      }
      else
      {
        ubtnBUTextEdit.Appearance.Image = null;
        // With no extra texts the button shows "..." with no image and no tooltip.
        ubtnBUTextEdit.Text = "...";
        uToolTipMngrAdata.SetUltraToolTip(ubtnBUTextEdit, null);
      }
      ubtnBUTextEdit.EndUpdate();
    }

    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      // The hotkey letters come from user settings, falling back to S and U.
      Keys ks = UDErfassungBasicMain.GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_SAVE, Keys.S);
      Keys ku = UDErfassungBasicMain.GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_ACCEPT, Keys.U);

      // The comparison is exact, so Ctrl+Shift+Alt with the letter does not match. The save key is
      // checked first, so it wins if both settings resolve to the same letter. Returning true
      // marks the key as handled and keeps it from the focused control.
      if (keyData == ((Keys.Control | Keys.Shift | ks)))
      {
        this.OnUebernehmen(true);

        return true;
      }
      else if (keyData == ((Keys.Control | Keys.Shift | ku)))
      {
        this.OnUebernehmen( false);

        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    private void calBelegdatum_Leave(object sender, EventArgs e)
    {
      // Dates are derived only when the field holds a DateTime and the BelegDatum4Calc setting is
      // true.
      if (calBelegdatum.Value != null && calBelegdatum.Value is DateTime)
      {
        if (Context.SystemContext.Data.BelegDatum4Calc == true)
        {
          var iSkTage = 0;
          var iNTage = 0;
          // Day counts that are empty or non-numeric parse to 0.
          int.TryParse(this.edSK_T.Text, out iSkTage);
          int.TryParse(this.edN_T.Text, out iNTage);

          DateTime sk;
          DateTime n;
          var belegDate = (DateTime) calBelegdatum.Value;
          var ergebnis = UACommonUD.Adata.CAdataFuncEx.OnChanged_Belegdatum(belegDate,iSkTage, iNTage, out sk,out n);
          // The results are applied only when OnChanged_Belegdatum reports IS_OK. Each date is
          // written only for a positive day count, so a count of 0 leaves any existing date in
          // place.
          if (ergebnis == UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
          {
            if (iSkTage > 0)
            {
              this.calSK_Frist.Value = sk;
            }
            if (iNTage > 0)
            {
              this.calFaelligkeit.Value = n;
            }
          }
        }
      }
    }

    private void cmblKST_Leave(object sender, EventArgs e)
    {
     // Leaving the combo runs that field's validator immediately rather than waiting for a full
     // validation.
     this.ValidatorManager.GetFieldValidator(cmblKST).Validate();
    }

    private void cmblKTR_Leave(object sender, EventArgs e)
    {
      this.ValidatorManager.GetFieldValidator(cmblKTR)?.Validate();
    }

    public override void SetOCRCtrlText(Common.OcrTextReceivedEventArgs args, Control ctrl)
    {
      base.SetOCRCtrlText(args, ctrl);

      base.SetOCRCtrlText(args, ctrl);
      // After the OCR text is set, the field's validator, if one is registered, runs so recognised
      // input is checked like typed input.
      var fValidator = ValidatorManager.GetFieldValidator(ctrl);
      fValidator?.Validate();
    }
    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      // The designer components container is disposed only on an explicit Dispose, not from a
      // finalizer. The base class is always called afterwards.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion
  }
}
