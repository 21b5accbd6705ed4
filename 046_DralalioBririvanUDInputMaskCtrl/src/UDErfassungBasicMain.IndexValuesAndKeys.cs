/*
 * Moves accounting entry data in both directions between a booking input mask and its document
 * index. SetMaskFields fills the editors from the current index, or clears and disables them when
 * no index is loaded, and then stores a snapshot from GetDirtyFlagCheckString. SetIndexValues
 * writes the edited values back, turning display forms into stored forms: the VAT rate times ten,
 * the amount signed by its S/H side, and the contra account split from its sub-account number.
 * Account and cost-centre description lookups, the tag-to-control map and the key handlers that
 * move focus or open pickers support both paths. The Fallart 13b handling applies only when
 * MustHandleFallart13b holds, and it then also affects which fields count as visible.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Dralalio.Common;
using UAManagement;
using UAManagement.Archiv;
using Dralalio.UACommonUD.Konten;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTabControl;
using Dralalio.UACommonUD.Datenklassen;
using Dralalio.UDDBAccess.Datenklassen;
using common_cs;
using Dralalio.DB.Erfassung;
using Dralalio.Context;
using Dralalio.Bririvan.UDDataUICtrl;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
	public partial class UDErfassungBasicMain : UDFibuValidatableCtrl, IErfassungMain, IErfassung, IIndexChanged, IPersonenKontenNrSelected
	{
		/// <summary>
        /// Masken Felder Belegen
		/// </summary>
        private void SetMaskFields()
        {
            // Stays false while the controls are filled and is set back to true near the end, so
            // anything checking this flag can tell the change events come from loading and not
            // from user input.
            _bAllowHandleChangeValueEvent = false;
            _sKontoBez = "";
            _sGkontoBez = "";
            _sKost1Bez = "";
            _sKost2Bez = "";

            // With no index loaded, every control on the mask is disabled and emptied: combos go
            // back to their first entry and the listed text-like editors lose their text.
            if (_udDocIndex == null)
            {
                //damit Eingabe ohne SelectDrow funktioniert werden Kontokorrentfelder
                //zurückgesetzt! Vorher waren die Felder mit dem selektieren Drow
                //belegt, wenn DocIndex==null, wurde nur der Pointer von selektieren nicht
                //Editierten Drows gestetzt!
                _strDirtyFlagChackString = string.Empty;
                foreach (Control ctrl in Controls)
                {
                    ctrl.Enabled = false;

                    // The switch compares the exact runtime type name, so a control whose type is
                    // not named here, including a subclass of a listed type, falls through without
                    // being reset.
                    switch (ctrl.GetType().ToString())
                    {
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
                    }
                }
                // The description labels are not in the switch above, so they are cleared here by
                // name.
                ulGKontoName.Text = string.Empty;
                ulKonto.Text = string.Empty;
                ulKost1.Text = string.Empty;
                ulKost2.Text = string.Empty;
                edText.Text = string.Empty;
            }
            else
            {
                foreach (Control ctrl in Controls)
                {
                    // Each control's Tag names the index field it shows; a field the index returns
                    // as null is treated as an empty string.
                    string szFieldValue = _udDocIndex.GetIndexField(ctrl.Tag as string);
					if (szFieldValue == null) szFieldValue = "";
					string szControlType = ctrl.GetType().ToString();
                    switch (szControlType)
                    {
                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                            //Control ist NICHT leer!
                            if (!string.IsNullOrEmpty(szFieldValue))
                            {
                                // The VAT rate is stored as an integer in tenths and shown with
                                // one decimal, e.g. stored "190" parses to 190, becomes 19 and is
                                // shown as "19.0" (or "19,0", depending on culture); a value that
                                // does not parse is shown unchanged.
                                if (ctrl.Tag.ToString() == "MWST_INT")
                                {
                                    double dumm = 0.0;
                                    if (double.TryParse(szFieldValue, out dumm))
                                    {
                                        dumm = dumm / 10;
                                        szFieldValue = dumm.ToString("F01");
                                    }
                                }
                                ctrl.Text = szFieldValue;
                            }
                            else
                                (ctrl as UltraComboEditor).SelectedIndex = 0;
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                            // The control tagged "SH" is not loaded from its own field; the
                            // debit/credit side is set from the sign of Umsatz in the calculator
                            // case below.
                            if (!ctrl.Tag.ToString().Equals("SH"))
                                ctrl.Text = szFieldValue;
                            if (ctrl.Tag.ToString().Equals("Konto"))
                            {
                                // "-1" is the index's marker for no account, so the editor and its
                                // description label are emptied.
                                if (szFieldValue.Equals("-1"))
                                {
                                    ctrl.Text = "";
                                    SetUltraLableText4Description(ulKonto, "");
                                }
								SetUltraLableText4Description(ulKonto, GetKontoDescription(szFieldValue));
                            }
                            if (ctrl.Tag.ToString().Equals("Gegenkonto"))
                            {
                                if (szFieldValue.Equals("-1"))
                                {
                                    ctrl.Text = "";
                                    SetUltraLableText4Description(ulGKontoName, "");
                                }
                                // When sub-account numbers are in use and the index holds a usable
                                // one, it is appended after a dot, e.g. Gegenkonto "1200" with
                                // UKNR "5" is shown as "1200.5"; a contra account of "0" or a UKNR
                                // that is empty or "-1" leaves the plain number.
                                if (Context.SystemContext.Data.UKNR_InUse)
                                {
                                    if (_udDocIndex.IndexFields.ContainsKey(IDX_UKNR))
                                    {
                                        string strUKNR = _udDocIndex.IndexFields[IDX_UKNR];
                                        if (!string.IsNullOrEmpty(strUKNR) && strUKNR != "-1" && szFieldValue != "0")
                                        {
                                            szFieldValue = string.Format("{0}.{1}", szFieldValue, strUKNR);
                                            ctrl.Text = szFieldValue;
                                        }
                                    }
                                }
                                // The contra account description is looked up only as a Sachkonto
                                // of the external Fibu, using the possibly dotted text built
                                // above; with no Fibu, no account list or an empty value the label
                                // is cleared.
                                SetUltraLableText4Description(ulGKontoName, (_ExternFibu != null && _ExternFibu.Konten != null && !string.IsNullOrEmpty(szFieldValue)) ? _ExternFibu.Konten.GetSachkontoDescription(szFieldValue) : "");
                            }
                            //Koststellen
                            if (ctrl.Tag.ToString().Equals("Kost 1"))
                                SetUltraLableText4Description(ulKost1, GetKostenstellenDescription(szFieldValue, 1));
                            if (ctrl.Tag.ToString().Equals("Kost 2"))
                                SetUltraLableText4Description(ulKost2, GetKostenstellenDescription(szFieldValue, 2));
                            break;
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                            double dUmsatz = 0;
                            // A value that does not parse with the current culture leaves dUmsatz
                            // at 0.
                            double.TryParse(szFieldValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, Context.SystemContext.Data.CurrentCultureInfo, out dUmsatz);

                            // Stored amounts carry their side in the sign: "-123,45" sets the side
                            // to "H" and shows "123,45"; any value not above zero, including 0 and
                            // unparsable text, selects "H".
                            if (ctrl.Tag.ToString().Equals("Umsatz"))
                            {
                                if (dUmsatz > 0)
                                    edSH.Text = "S";
                                else
                                    edSH.Text = "H";
                                szFieldValue = Math.Abs(dUmsatz).ToString("F02", Context.SystemContext.Data.CurrentCultureInfo);
                            }
							// Netto is always shown without sign, formatted with two decimals in
							// the current culture.
							if (ctrl.Tag.ToString().Equals("Netto"))
							{
								szFieldValue = Math.Abs(dUmsatz).ToString("F02", Context.SystemContext.Data.CurrentCultureInfo);
							}
                            // A zero amount formatted as "0,00" is shown as an empty editor
                            // instead.
                            if (szFieldValue.Equals("0,00"))
                                szFieldValue = "";
                            ctrl.Text = szFieldValue;
                            break;
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            // An empty date clears the calendar combo and gives it an empty null
                            // label, so nothing is displayed instead of a date.
                            if (string.IsNullOrEmpty(szFieldValue))
                            {
                                UltraCalendarCombo dtp = ctrl as UltraCalendarCombo;
                                dtp.NullDateLabel = "";
                                dtp.ResetText();
                            }
                            else
                                ctrl.Text = szFieldValue;
                            break;
                        case "CCalcEditor":
                        case "common_cs.GUIControls.CProjectCtrl":
                            ctrl.Text = szFieldValue;
                            break;
                            
                        default:
                            break;
                    }
                }
            }
            // Appended fields take their values from the index when one is loaded; otherwise each
            // field value is blanked before the builder pushes them into the mask.
            if (Context.SystemContext.Data.ApendedFieldsInMask && _fdAppendedFields != null)
            {
                if (DocIndex != null)
                {
                    AppendedFeldInPanelBuilder.fillFields(_fdAppendedFields, DocIndex.IndexFields);
                }
                else
                {
                    foreach (Feldbeschreibung fb in _fdAppendedFields)
                    {
                        fb.Value = "";
                    }
                }
                _apendedFieldBuilder.SetMaskValues(_fdAppendedFields, false);
            }
            // SYS_STRING_04 holds the 13b case string; when the index has no non-blank value, the
            // editor keeps whatever text it had.
            if (_udDocIndex != null && !string.IsNullOrWhiteSpace(_udDocIndex.GetIndexField("SYS_STRING_04")))
            {
                edSYS_STRING_04.Text = _udDocIndex.GetIndexField("SYS_STRING_04");
            }
            // The snapshot is taken only after every control, appended fields included, has its
            // loaded value, so a fresh GetDirtyFlagCheckString call returns the same string until
            // the user changes something.
            _bAllowHandleChangeValueEvent = true;
            //DirtyFlag Check-String füllen
			_strDirtyFlagChackString = GetDirtyFlagCheckString();
        }
        /// <summary>
        /// Alle Felder mit getrührte Eingaben müssen berücksichtigt werden
        /// </summary>
        /// <param name="oTagName"></param>
        /// <returns></returns>
		private bool CanContinueWithoutVisibility(object oTagName)
		{
			// Lets a field take part even when it is marked hidden; this is true only for the
			// SYS_STRING_04 tag while Fallart 13b applies, and false for a null tag.
			if (oTagName == null)
				return false;
			string szTagName = oTagName.ToString();
			
			if(MustHandleFallart13b()&& szTagName=="SYS_STRING_04")
			{
				return true;
			}
			

			return false;
		}
		/// <summary>
		/// Fallart 13b relevant ja/nein
		/// </summary>
		/// <returns></returns>
		private bool MustHandleFallart13b()
		{
			// True only when the configured Fibu is IGNIS and the external Fibu object is a
			// CAddConnect.
			if (Context.SystemContext.Data.Fibu==FIBU.IGNIS&&_ExternFibu!=null&&_ExternFibu is Dralalio.UACommonUD.ExternalFibu.CAddConnect)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gibt einen Check-String von allen relevanten Felder gestammt zurück
		/// </summary>
		/// <returns></returns>
		private string GetDirtyFlagCheckString()
		{
			// Builds "Tag:Value|" pairs for every relevant control in Controls order, followed by
			// the appended fields, so two calls with the same values return the same string.
			StringBuilder builder = new StringBuilder();
			foreach (Control ctrl in Controls)
			{
                // Reduces to: the control must be registered in _dicFieldVisibility and either
                // marked visible there or pass CanContinueWithoutVisibility; unregistered controls
                // are always left out.
                if ((CanContinueWithoutVisibility(ctrl.Tag) || !_dicFieldVisibility.ContainsKey(ctrl.Name) || _dicFieldVisibility[ctrl.Name]) && _dicFieldVisibility.ContainsKey(ctrl.Name))
				{
				switch (ctrl.GetType().ToString())
				{
					case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
					case "common_cs.GUIControls.CProjectCtrl":
					case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
					case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
					case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
					case "CCalcEditor":
						string strVal = ctrl.Text;
						// The currency combo is represented by the DataValue of its selected item,
						// and by "EUR" when nothing is selected.
						if (ctrl.Tag.ToString() == "Währung")
						{
							if (cmbWKZ.SelectedItem != null)
							{
								strVal = cmbWKZ.SelectedItem.DataValue.ToString();
							}
							else
								strVal = "EUR";
						}
						builder.Append(ctrl.Tag.ToString());
						builder.Append(":");
						builder.Append(strVal);
						builder.Append("|");
						break;
					case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
						builder.Append(ctrl.Tag.ToString());
						builder.Append(":");
						// The VAT ID is compared with spaces removed and upper-cased, the same
						// normalization SetIndexValues applies to "U.St.Id", so typing "de 123"
						// and "DE123" gives the same check string.
						if (ctrl.Name == "edUStID")
						{
							builder.Append(ctrl.Text.Replace(" ", "").ToUpper());
						}
						else
							builder.Append(ctrl.Text);
						builder.Append("|");
						break;
					}
                }
			}
			// Only appended fields that have a control of the same name and a non-null Tag, and
			// that pass the same visibility filter, are included.
			if (_fdAppendedFields != null && _fdAppendedFields.Count>0)
			{
				foreach (Feldbeschreibung field in _fdAppendedFields)
				{
					if(Controls.ContainsKey(field.szName)){
                        Control ctrl = Controls[field.szName];
                        if (ctrl.Tag == null)
                        {
                            continue;
                        }
                        if ((CanContinueWithoutVisibility(ctrl.Tag) || !_dicFieldVisibility.ContainsKey(ctrl.Name) || _dicFieldVisibility[ctrl.Name]) && _dicFieldVisibility.ContainsKey(ctrl.Name))
                        {
                            string value = ctrl.Text.ToString();
                            if (field.art != 0)
                            {
                                DateTime dt;
                                if (field.art == 14 && DateTime.TryParse(value, out dt))
                                {
                                    value = dt.ToString("yyyy-MM-dd");
                                }
                            }
                            builder.Append(ctrl.Tag.ToString());
                            builder.Append(":");
                            builder.Append(ctrl.Text);
                            builder.Append("|");
                        }
					}
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Änderungen an UDDocIndex übergeben!
		/// </summary>
		public  void SetIndexValues()
		{
		
			// Without a loaded index nothing is written and no account-selected notification is
			// raised.
			if (_udDocIndex != null)
			{
				foreach (Control ctrl in Controls)
				{   
                    if (ctrl.Tag == null)
                    {
                        continue;
                    }
                    // The same visibility filter as in GetDirtyFlagCheckString, so exactly the
                    // fields counted in the snapshot are written back.
                    if ((CanContinueWithoutVisibility(ctrl.Tag) || !_dicFieldVisibility.ContainsKey(ctrl.Name) || _dicFieldVisibility[ctrl.Name]) && _dicFieldVisibility.ContainsKey(ctrl.Name))
                    {

                        switch (ctrl.GetType().ToString())
                        {
                            case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                                // A combo with no selected item leaves its index field unchanged
                                // rather than clearing it.
                                if ((ctrl as UltraComboEditor).SelectedItem != null)
                                {
                                    string strTag = (ctrl as UltraComboEditor).SelectedItem.DataValue.ToString();
                                    // Reverses the display conversion, e.g. DataValue "19" becomes
                                    // 190 and is stored as "190"; unparsable text becomes 0.
                                    if (ctrl.Tag.ToString() == "MWST_INT")
                                    {
                                        double value = 0;
                                        double.TryParse(strTag, out value);
                                        value = value * 10;
                                        int dummy = System.Convert.ToInt32(value);
                                        strTag = dummy.ToString();
                                    }
                                    _udDocIndex.SetIndexField(ctrl.Tag.ToString(), strTag);
                                }
                                break;
                            case "common_cs.GUIControls.CProjectCtrl":
                                _udDocIndex.SetIndexField(ctrl.Tag.ToString(), ctrl.Text);
                                break;
                            case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                                // edGKonto is skipped here because its text may carry a ".UKNR"
                                // suffix; the plain account number is written in the edGKonto case
                                // below.
                                if (ctrl.Name != "edGKonto")
                                    _udDocIndex.SetIndexField(ctrl.Tag.ToString(), ctrl.Text);
                                //Koststellenbzeichnung 
                                switch (ctrl.Name)
                                {
                                    // A filled cost centre stores the description held in
                                    // _sKost1Bez, which SetMaskFields resets to empty; an empty
                                    // cost centre only clears a description key that already
                                    // exists and never adds one.
                                    case "edKost1":
                                        if (!string.IsNullOrEmpty(ctrl.Text))
                                        {
                                            _udDocIndex.SetIndexField(IDX_KOST1_BEZ, _sKost1Bez);
                                        }
                                        else
                                        {
                                            if (_udDocIndex.IndexFields.ContainsKey(IDX_KOST1_BEZ))
                                                _udDocIndex.SetIndexField(IDX_KOST1_BEZ, "");
                                        }
                                        break;
                                    case "edKost2":
                                        if (!string.IsNullOrEmpty(ctrl.Text))
                                        {
                                            _udDocIndex.SetIndexField(IDX_KOST2_BEZ, _sKost2Bez);
                                        }
                                        else
                                        {
                                            if (_udDocIndex.IndexFields.ContainsKey(IDX_KOST2_BEZ))
                                                _udDocIndex.SetIndexField(IDX_KOST2_BEZ, "");
                                        }
                                        break;
                                    case "edKonto":
                                        if (!string.IsNullOrEmpty(ctrl.Text))
                                        {
                                            _udDocIndex.SetIndexField(IDX_KONTO_BEZ, _sKontoBez);
                                        }
                                        else
                                        {
                                            if (_udDocIndex.IndexFields.ContainsKey(IDX_KONTO_BEZ))
                                                _udDocIndex.SetIndexField(IDX_KONTO_BEZ, "");
                                        }
                                        break;
                                    case "edGKonto":

                                        // The editor value is split on '.' or ',', e.g. "1200.5"
                                        // stores Gegenkonto "1200" and UKNR "5"; "1200.x" stores
                                        // "1200" and keeps uknr at -1.
                                        int uknr = -1;
                                        string strGKontoNr = ctrl.Text;
                                        if (!string.IsNullOrEmpty(strGKontoNr))
                                        {
                                            _udDocIndex.SetIndexField(IDX_GKONTO_BEZ, _sGkontoBez);

                                            string[] values = ((UltraTextEditor)edGKonto).Value.ToString().Split(new char[2] { '.', ',' });

                                            //Gegenkontos kann UKNR mit "."
                                            strGKontoNr = values[0];
                                            if (values.Length > 1)
                                            {
                                                if (int.TryParse(values[1], out uknr))
                                                {
                                                    _udDocIndex.SetIndexField(IDX_UKNR, uknr.ToString());
                                                }
                                                else
                                                {
                                                    uknr = -1;
                                                }
                                            }
                                            _udDocIndex.SetIndexField(ctrl.Tag.ToString(), strGKontoNr);

                                        }
                                        else
                                        {
                                            _udDocIndex.SetIndexField(ctrl.Tag.ToString(), "");
                                            if (_udDocIndex.IndexFields.ContainsKey(IDX_GKONTO_BEZ))
                                                _udDocIndex.SetIndexField(IDX_GKONTO_BEZ, "");
                                        }

                                        // Whenever no valid sub-account number was found,
                                        // including an empty contra account, an existing UKNR
                                        // entry is cleared so it cannot stay attached to a
                                        // different account.
                                        if (uknr == -1 && _udDocIndex.IndexFields.ContainsKey(IDX_UKNR))
                                            _udDocIndex.SetIndexField(IDX_UKNR, "");
                                        break;

                                }

                                break;
                            case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                            case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                                _udDocIndex.SetIndexField(ctrl.Tag.ToString(), ctrl.Text);
                                break;
                            case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                                // Real dates are stored as "yyyy-MM-dd" regardless of culture;
                                // otherwise the displayed text is stored unchanged.
                                object dtValue = (ctrl as UltraCalendarCombo).Value;
                                string strDtValue = "";
                                bool bIsDateTime = (dtValue == null ? false : dtValue is DateTime);
                                if (bIsDateTime)
                                    strDtValue = ((DateTime)dtValue).ToString("yyyy-MM-dd");
                                else                                   //anhand des menüs auswerten
                                    strDtValue = (ctrl as UltraCalendarCombo).Text;

                                _udDocIndex.SetIndexField(ctrl.Tag.ToString(), strDtValue);
                                break;
                            default:
                                break;
                        }
                    
                    }
				}
				// Normalizes the stored VAT ID by removing spaces and upper-casing it, writing it
				// back only when this changed something.
				string szUStID = _udDocIndex.GetIndexField("U.St.Id");
				string myStr = szUStID.Replace(" ", "").Trim().ToUpper();
				if (!szUStID.Equals(myStr))
				{
					_udDocIndex.SetIndexField("U.St.Id", myStr);
				}
				//Umsatz Vorzeichen wechsel
				string szSum=_udDocIndex.GetIndexField("Umsatz");
				// The amount is stored with its side in the sign: shown "123,45" with side "H"
				// becomes "-123,45"; side "S" or any other value keeps it positive, and text that
				// does not parse is left as entered.
				if (!string.IsNullOrEmpty(szSum))
				{
					double sum = 0;
					if (double.TryParse(szSum, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, Context.SystemContext.Data.CurrentCultureInfo, out sum))
					{
						sum = Math.Abs(sum);
						string SHCharacter = _udDocIndex.GetIndexField("SH");
						int factor = 1;
						switch (SHCharacter)
						{
							case "S":
								break;
							case "H":
								factor = -1;
								break;
						}
						sum = sum * factor;
						string szNewSum = sum.ToString("F02",Context.SystemContext.Data.CurrentCultureInfo);
						_udDocIndex.SetIndexField("Umsatz", szNewSum);
					}
				}
                // Listeners get the number in edKonto, or 0 when the text is not a whole number,
                // after the standard fields have been written.
                string szCurrentText = edKonto.Text;
                long personenkontoNrSelectedRow = 0;
                long.TryParse(szCurrentText, out personenkontoNrSelectedRow);

                //Personenkonto ist ausgewählt
                FirePersKontoNrSelected(personenkontoNrSelectedRow);
				
				// Appended fields are written straight into DocIndex.IndexFields instead of
				// through SetIndexField.
				if (Context.SystemContext.Data.ApendedFieldsInMask)
				{
					if (DocIndex != null && _fdAppendedFields!=null && _fdAppendedFields.Count>0)
					{
						foreach (Feldbeschreibung field in _fdAppendedFields)
						{
                            if(Controls.ContainsKey(field.szName))
							{
                                // Reduces to: the field must be registered in _dicFieldVisibility
                                // and marked visible; unlike the loop above, no exception is made
                                // for SYS_STRING_04 here.
                                if ((!_dicFieldVisibility.ContainsKey(field.szName) || _dicFieldVisibility[field.szName]) && _dicFieldVisibility.ContainsKey(field.szName))
                                {
                                    if (field.art != 0)
                                    {
                                        string value = Controls[field.szName].Text.ToString();
                                        if (!string.Equals(field.Value, value))
                                        {
                                            field.Value = value;
                                        }
                                        //Korrektur der Datumspositionsumrechnung
                                        DateTime dt;
                                        // Date fields (art 14) are stored as "yyyy-MM-dd" when the
                                        // text parses, so locale-formatted input ends up in a
                                        // fixed format.
                                        if (field.art == 14 && DateTime.TryParse(value, out dt))
                                        {
                                            field.Value = dt.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    // Existing keys are overwritten; a missing key is added only
                                    // when the field type is not UNKNOWN.
                                    if (DocIndex.IndexFields.ContainsKey(field.szName))
                                        DocIndex.IndexFields[field.szName] = field.Value;
                                    else
                                    {
                                        if (field.art != (int)DEFeldart.UNKNOWN)
                                        {
                                            DocIndex.IndexFields.Add(field.szName, field.Value);
                                        }
                                    }

                                    //Wenn  Beschreibungsfeld auf maske also in tbNeueFTInFieldProperty was anhakt 
                                    // Wert dieses Beschreibungsfeldes muss iin _udDocInfo aktualisiert werden.z.B.
                                    // Konto Zugangsfeld virdDocInfo.IndexFiels ["Konto Bez."] wird gesetzt 

                                    if (field.ExtArt == (int)DEExtFeldart.EXT_FART_ZUGANGSLISTE )
                                    {
                                        string currentValue = Controls[field.szName].Text.ToString().Trim();
                                        // For access-list fields the entry matching the current
                                        // text case-insensitively supplies the description;
                                        // SingleOrDefault throws if the list contains more than
                                        // one match.
                                        DescriptionListItem currenDescLiItem = field.DescriptionListItems.SingleOrDefault(f => f.ListValue.ToUpper() == currentValue.ToUpper());
                                        string desc = (currenDescLiItem.LIValueDescription == null) ? "" : currenDescLiItem.LIValueDescription;
                                        if (field.szBeschreibung != desc)
                                        {
                                            string newFieldName = Feld.GetDescriptionFieldName(field);// "Konto Bez.";
                                            field.szBeschreibung = desc;
                                            if (DocIndex.IndexFields.ContainsKey(newFieldName))
                                                DocIndex.IndexFields[newFieldName] = desc;
                                            else
                                                DocIndex.IndexFields.Add(newFieldName, desc);
                                        }
                                    }
                                }
							}
						}
					}
				}
				// Under Fallart 13b the case string from the editor is written regardless of the
				// visibility filter.
				if (MustHandleFallart13b())
				{
					_udDocIndex.SetIndexField("SYS_STRING_04", edSYS_STRING_04.Text);
				}

                // Runs after every field write above, so the refreshed main row reflects all
                // changes made in this call.
                _udDocIndex.Refresh_SYS_BU_MAIN_Row();
			}
		}
        /// <summary>
        /// Ermittelt die Kontobezeichnung anhand der Personekontonr./SachKTo.nr
        /// </summary>
        /// <param name="strKontoNr"></param>
        /// <returns></returns>
        private string GetKontoDescription(string strKontoNr)
        {
            // Returns an empty string for non-numeric input, for a missing external Fibu and for
            // account 0; "-1" parses and is looked up like any other number.
            string desc = "";
            long lval = 0;
            if (long.TryParse(strKontoNr, out lval) && _ExternFibu != null)
            {
               

                if (lval == 0)
                {
                    return String.Empty;
                }
                // All three lookups run, and the first hit wins in this order: Sachkonto, then
                // Kreditor, then Debitor, e.g. a number that is both creditor and debtor shows the
                // creditor name.
                CSachkonto sach = _ExternFibu.Konten.GetSachkonto(lval);
                CPersonenkonto pers = _ExternFibu.Konten.GetPersonenkonto(lval, UAManagement.CAbgleich.KontoTyp.Debitor);
                CPersonenkonto pers2 = _ExternFibu.Konten.GetPersonenkonto(lval, UAManagement.CAbgleich.KontoTyp.Kreditor);
                if (sach != null)
                    desc = sach.StrBeschreibung;
                else if (pers2 != null)
                    desc = pers2.Bezeichung;
                else if ((pers2 == null) && (pers != null))
                    desc = pers.Bezeichung;
                else
                {
                    desc = String.Empty;
                }
            }
            return desc;
        }

		private string GetGKontoDescription(string strGKontoNr)
		{
            // Looks up only the Sachkonto list; non-numeric input, a missing external Fibu or any
            // exception from the lookup gives an empty description.
            string desc = "";
            long lval = 0;
            if (long.TryParse(strGKontoNr, out lval) && _ExternFibu != null)
            {
                try
                {
                        CSachkonto sach = _ExternFibu.Konten.GetSachkonto(lval);
                        if (sach != null)
                            desc = sach.StrBeschreibung;
                }
                catch (Exception ex)
                {
                    desc = "";
                }
            }
			return desc;
		}

		private void BuildTagToCtrlCorrelation()
		{
			// Rebuilt from scratch, mapping each upper-cased Tag to its control's Name; controls
			// without a Tag are left out.
			_dicTagToCtrlCorrelation.Clear();
			foreach (Control ctrl in Controls)
			{
				if (ctrl.Tag != null)
				{
					string szTagName = ctrl.Tag.ToString();
						// Dictionary.Add throws on a duplicate key, so two controls whose tags
						// differ only in case cannot both be mapped.
						_dicTagToCtrlCorrelation.Add(szTagName.ToUpper(), ctrl.Name);
				}
			}
		}

		#region keyEvent

		private void edBU_KeyDown(object sender, KeyEventArgs e)
		{
			// Return moves focus to the next active control; the 13b check below runs
			// independently of it.
			if (e.KeyData == Keys.Return)
			{
				SetFocusByNextAktiv(sender);
			}
			// Down opens the 13b case dialog only when 13b applies and the tax key typed in edBU
			// is in STSL13b_LIST.
			if ((MustHandleFallart13b())&&(!string.IsNullOrWhiteSpace(edBU.Text))&& e.KeyData==Keys.Down)
			{
				string itm =Context.SystemContext.Data.STSL13b_LIST.Where(c => c == edBU.Text).FirstOrDefault();
				if (!string.IsNullOrWhiteSpace(itm))
				{
					int? aktfallart = null;
					if (!string.IsNullOrWhiteSpace(edSYS_STRING_04.Text))
					{
						// The current case string has the form "key;case;ID", and its middle part
						// preselects the dialog; with a different number of parts nothing is
						// preselected, and a middle part that is not a number preselects 0.
						string[] splitted = edSYS_STRING_04.Text.Split(';');
						if (splitted.Length==3)
						{
							int dummy;
							int.TryParse(splitted[1], out dummy);
							
							aktfallart = dummy;
						}
					}
					DlgFallart13b frm = new DlgFallart13b(aktfallart);
					if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						if (!string.IsNullOrWhiteSpace(edBU.Text))
						{
							int STSL;
							// An edBU text that is not a number gives key 0; the result is written
							// back in the same form, e.g. key "46", case 3 and ID 12 give
							// "46;3;12".
							int.TryParse(edBU.Text,out STSL);
							int ID = UAManagement.Fallart13b.CFallart13b.GetFallart13b(STSL, frm.Fallart);
							edSYS_STRING_04.Text = edBU.Text + ";" + frm.Fallart.ToString() + ";" + ID.ToString();
						}
					}

				}
			}
		}
		/// <summary>
		/// liefert den EnterButton des bearbeiteten Users
		/// </summary>
		/// <returns></returns>
		private char GetCharByEnterKey()
		{
			// Takes the first character of the user's configured Enter button; ToCharArray(0, 1)
			// throws if that setting is an empty string.
			return Context.UserContext.Data.BUTTONS_ENTER.ToCharArray(0, 1)[0];
		}

		/// <summary>
		/// liefert den Button auf den AddButton des Keypades des Users
		/// </summary>
		/// <returns></returns>
		private char GetCharByAddKey()
		{
			return Context.UserContext.Data.BUTTONS_ADD.ToCharArray(0, 1)[0];
		}



		private void edUmsatz_KeyDown(object sender, KeyEventArgs e)
		{
			// Uses KeyCode rather than KeyData, so Enter or keypad plus also count with modifier
			// keys held; the side is set from the user's button setting and focus continues from
			// edSH.
			if (e.KeyCode == Keys.Return)
			{
				edSH.Text = GetCharByEnterKey().ToString() ?? "";

				SetFocusByNextAktiv(edSH);
			}
			if (e.KeyCode == Keys.Add)
			{
				edSH.Text = GetCharByAddKey().ToString() ?? "";

				SetFocusByNextAktiv(edSH);
			}
		}

		/// <summary>
		/// Return moves focus to the next active control; the handlers that follow work the same
		/// way, matching Return only without modifiers.
		/// </summary>
		private void edBeleg1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}

		private void calDatum_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}

		private void edText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}

		private void edUStID_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}



		private void edKost1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
			// Down opens the cost-centre picker by calling its button's click handler directly, as
			// if the button had been clicked.
			if (e.KeyData == Keys.Down)
			{
				ubtnKost1_Click(ubtnKost1, new EventArgs());
			}
		}

		private void edKost2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
			if (e.KeyData == Keys.Down)
			{
				ubtnKost2_Click(ubtnKost2, new EventArgs());
			}
		}

		private void edKostMenge_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}


		private void edBeleg2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}

		private void calFaelligkeit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);
		}

        #endregion

        private void butUserSave_Click(object sender, EventArgs e)
        {
            // The save button hands over to OnUebernehmen with false.
            OnUebernehmen(false);
        }

    }
}
