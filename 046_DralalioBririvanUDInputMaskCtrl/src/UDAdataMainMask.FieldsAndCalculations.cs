/*
 * Keeps the entry mask's controls in step with mandant settings and recomputes dependent booking
 * values when the user leaves a field. Mandant events refill the mandatory-field dictionary and
 * the tag-to-enabled dictionary. SetFieldsActivatedState applies the enabled states through the
 * tag-to-control-name map that BuildTagToCtrlCorrelation fills, so tags missing from that map have
 * no effect. Leave and ValueChanged handlers parse control texts, with unparseable input becoming
 * 0, and pass them to CAdataFuncEx. They write the results back when it reports IS_OK, formatting
 * numbers with the culture captured in Start. SetIndexValues copies control texts into _udDocIndex
 * keyed by each control's Tag, and OnUebernehmen decides whether to call Save before raising
 * AfterUserSaveFormData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDAdataMainMask
    {
        /// <summary>
        /// Enables or disables each mapped control from _dicFieldsActivatedState, whose values are
        /// true for enabled. The ADATA_AUTOBELEG step runs first, so if edBelegfeld1's tag appears
        /// in the dictionary, the loop then sets its state from the dictionary value.
        /// </summary>
        private void SetFieldsActivatedState()
        {
            // Spezialfall ADATA_AUTOBELEG
            if (this.Context.UserContext.Data.ADATA_AUTOBELEG)
                edBelegfeld1.Enabled = false;

            // Either dictionary being null makes the whole activation step a no-op, apart from the
            // ADATA_AUTOBELEG case above.
            if (_dicFieldsActivatedState != null && _dicTagToCtrlCorrelation != null)
            {
                foreach (KeyValuePair<string, bool> kvp in _dicFieldsActivatedState)
                {
                    // Keys are upper-cased before lookup because BuildTagToCtrlCorrelation stores
                    // upper-cased tags, so a setting key "Konto" matches a control tagged "KONTO"
                    // or "konto".
                    if (_dicTagToCtrlCorrelation.ContainsKey(kvp.Key.ToUpper()))
                    {
                        // ControlCollection.ContainsKey searches only the direct child controls by
                        // Name, so controls nested in containers are not switched here.
                        if (Controls.ContainsKey(_dicTagToCtrlCorrelation[kvp.Key.ToUpper()]))
                        {
                            string _strControlName = _dicTagToCtrlCorrelation[kvp.Key.ToUpper()];
                            Control ctrl = Controls[_strControlName];
                            // The KST and KTR picker buttons and the booking-text edit button
                            // follow the enabled state of their field, so a disabled field cannot
                            // be filled through its button.
                            if (ctrl != null)
                            {
                                // Kostenstellen-/Kostenträger-Button de-/aktivieren
                                if (_strControlName == "cmblKST")
                                    btnKST.Enabled = kvp.Value;
                                if (_strControlName == "cmblKTR")
                                    btnKTR.Enabled = kvp.Value;
                                // Buchungstext-Button de-/aktivieren
                                if (_strControlName == "edText")
                                    ubtnBUTextEdit.Enabled = kvp.Value;
                                // Control de-/aktivieren
                                ctrl.Enabled = kvp.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the map from upper-cased Tag text to control Name for direct children.
        /// SetFieldsActivatedState depends on it.
        /// </summary>
        private void BuildTagToCtrlCorrelation()
        {
            // Cleared first so that a rebuild does not add keys again on top of the previous
            // entries.
            _dicTagToCtrlCorrelation.Clear();
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Tag != null)
                {
                    string tag = ctrl.Tag.ToString();
                    // Controls whose Tag is null, empty or whitespace are left out of the map.
                    if (!string.IsNullOrWhiteSpace(tag))
                        _dicTagToCtrlCorrelation.Add(tag.ToUpper(), ctrl.Name);
                }
            }
        }

        /// <summary>
        /// Returns the description for an account number, or an empty string when the text is not a
        /// whole number or no external Fibu is set.
        /// </summary>
        private string GetKontoDescription(string strKontoNr)
        {
            string strResult = "";
            Int64 iKontonummer = 0;

            if (Int64.TryParse(strKontoNr, out iKontonummer) && _ExternFibu != null)
            {
                // Account 0 is treated as "no account" and returns an empty description without
                // any lookup.
                if (iKontonummer == 0)
                {
                    return string.Empty;
                }

                // All three lookups run. A Sachkonto wins, then the Kreditor account, then the
                // Debitor account. When none is found, the result is empty.
                Dralalio.UACommonUD.Konten.CSachkonto konto = _ExternFibu.Konten.GetSachkonto(iKontonummer);
                Dralalio.UACommonUD.Konten.CPersonenkonto personenKto = _ExternFibu.Konten.GetPersonenkonto(iKontonummer, UAManagement.CAbgleich.KontoTyp.Debitor);
                Dralalio.UACommonUD.Konten.CPersonenkonto personenKto1 = _ExternFibu.Konten.GetPersonenkonto(iKontonummer, UAManagement.CAbgleich.KontoTyp.Kreditor);

                if (konto != null)
                    strResult = konto.StrBeschreibung;
                else if (personenKto1 != null)
                    strResult = personenKto1.Bezeichung;
                else if (personenKto1 == null && personenKto != null)
                    strResult = personenKto.Bezeichung;
                else
                {
                    strResult = string.Empty;
                }
            }
            return strResult;
        }

        /// <summary>
        /// Gibt den aktuellen Inhalt zur Feststellung einer Neueingabe/Änderung der Masken-Daten zurück.
        /// </summary>
        /// <returns></returns>
        private string GetDirtyFlagCheckString()
        {
            // Builds a snapshot string of the editable fields in the form "Tag:Text|" per control,
            // so two snapshots can be compared to detect input or changes.
            StringBuilder strbDirtyCheckString = new StringBuilder();
            foreach (Control ctrl in Controls)
            {
                string strControllType = ctrl.GetType().ToString();

                // Only the listed control types are included. Each listed case breaks out of the
                // switch to reach the snapshot code below, and any other type skips the control
                // through the default continue.
                switch (strControllType)
                {
                    case "Infragistics.Win.UltraWinGrid.UltraCombo":
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        break;
                    case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                        break;
                    case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                        break;
                    case "common_cs.GUIControls.CProjectCtrl":
                        break;
                    case "CCalcEditor":
                        break;
                    default:
                        continue;
                }

                // The Tag is the key in the snapshot. The Netto field is skipped, and the booking
                // text is read through GetBuchugstextValue rather than the raw control text.
                string strTag = ctrl.Tag.ToString();
                string strControlText = ctrl.Text;

                // Feldinhalt manipulieren
                if (strTag == "Netto")
                    continue;
                else if (strTag == "Buchungstext")
                    strControlText = GetBuchugstextValue();

                strbDirtyCheckString.Append(strTag);
                strbDirtyCheckString.Append(":");

                // A zero amount counts as empty, so a field holding "0,00" and an empty field with
                // tag Brutto both produce "Brutto:|" and do not differ in the snapshot.
                if (strControlText == "0,00")
                    strbDirtyCheckString.Append("");
                else
                    strbDirtyCheckString.Append(strControlText);

                strbDirtyCheckString.Append("|");
            }
            return strbDirtyCheckString.ToString();
        }

        /// <summary>
        /// Copies the current mask values into _udDocIndex, using each control's Tag as the index
        /// field name. It then normalises the VAT id, announces the personal account number and
        /// refreshes the main row. Nothing happens while _udDocIndex is null.
        /// </summary>
        public void SetIndexValues()
        {
            if (_udDocIndex != null)
            {
                foreach (Control ctrl in this.Controls)
                {
                    string strControllType = ctrl.GetType().ToString();
                    switch (strControllType)
                    {
                        case "Infragistics.Win.UltraWinGrid.UltraCombo":
                            string cb = "";
                            // A combo whose text matches no row is stored as empty text, so only a
                            // selected row's text reaches the index.
                            if ((((Infragistics.Win.UltraWinGrid.UltraCombo)ctrl)).SelectedRow != null)
                            {
                                cb = ctrl.Text.ToString();
                            }
                            this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), cb);
                            break;

                        case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                            string te = "";
                            // An empty combo editor stores the empty string, otherwise its text.
                            if (((Infragistics.Win.UltraWinEditors.UltraComboEditor)ctrl).Text != "")
                            {
                                te = ctrl.Text.ToString();
                            }
                            this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), te);
                            break;

                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                            //Falls die Werte nicht übernommen werden sollen muss Buchungstext explizit auf LEEREN Text gesetzt werden dann erst _udDocIndex.Refresh_SYS_BU_MAIN_Row(); aufrufen

                            if (ctrl.Tag.ToString() == "Buchungstext")
                            {
                                this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), GetBuchugstextValue());
                            }
                            else
                                this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), ctrl.Text);
                            break;

                        // Calculator, project and CCalcEditor controls store their text. If the
                        // control's tag is Brutto and the index has an Umsatz field, the same text
                        // also goes into Umsatz.
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                        case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                        case "common_cs.GUIControls.CProjectCtrl":
                            // Zusatz um "Umsatz" zu füllen. Dies gilt nur, wenn das Feld
                            // "Brutto" aus der Maske ausgefüllt wird.
                            if (ctrl.Tag.ToString() == "Brutto" && this._udDocIndex.IndexFields.ContainsKey("Umsatz"))
                            {
                                this._udDocIndex.SetIndexField("Umsatz", ctrl.Text);
                            }
                            this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), ctrl.Text);
                            break;

                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo": //Kalender
                            object date = (((Infragistics.Win.UltraWinSchedule.UltraCalendarCombo)ctrl)).Value;
                            string dText = "";

                            // A DateTime value is stored in a culture-neutral form, for example 5
                            // March 2024 becomes "2024-03-05". Otherwise the control's text is
                            // stored.
                            if ((date != null) && date is DateTime)
                                dText = (((DateTime)date)).ToString("yyyy-MM-dd");
                            else
                                dText = ctrl.Text;

                            this._udDocIndex.SetIndexField(ctrl.Tag.ToString(), dText);
                            break;
                    }
                }

                #region TEST: SA-IdNr mit (optionalem) Trim computen
                // The VAT id has every space removed and is upper-cased, for example "de 123 456
                // 789" becomes "DE123456789". The field is written back only when this changes the
                // text.
                string strSaIdNr = _udDocIndex.GetIndexField("U.St.Id");
                string strTrimSaIdNr = strSaIdNr.Replace(" ", "").Trim().ToUpper();

                if (!String.Equals(strSaIdNr, strTrimSaIdNr))
                {
                    _udDocIndex.SetIndexField("U.St.Id", strTrimSaIdNr);
                }
                #endregion TEST: SA-IdNr mit (optionalem) Trim computen

                #region TEST: personenKontoNr Neu setzen
                string iPersKontoNr = edKonto.Text;
                Int64 iPersonenKontoNr = 0;
                // An account text that is not a whole number leaves the value 0, and 0 is then
                // passed to FirePersKontoNrSelected.
                Int64.TryParse(iPersKontoNr, out iPersonenKontoNr);
                FirePersKontoNrSelected(iPersonenKontoNr);
                #endregion TEST: personenKontoNr Neu setzen

                // The row refresh runs last so that it sees all the fields set above.
                _udDocIndex.Refresh_SYS_BU_MAIN_Row();
            }
        }

        private void butUserSave_Click(object sender, EventArgs e)
        {
            OnUebernehmen(false);
        }

        /// <summary>
        /// Rebuilds the mandatory-field check string and compares it with the string built from the
        /// dictionary before the refill. The form is saved when it is dirty, the strings differ, or
        /// no mandatory fields exist.
        /// </summary>
        private void OnUebernehmen(bool bIsLocalDataSave = false)
        {
            // Order matters. BuildCheckStringFields must read _dicPflichtFelder before
            // FillDicPflichtFelder clears and refills it.
            string strNewCheckString_Fields = BuildCheckStringFields();
            strCheckString_Fields = FillDicPflichtFelder();
            // The condition reduces to DirtyFlag, or a changed field string, or an empty one. Only
            // a clean form with unchanged, non-empty mandatory fields skips Save.
            if (!(!this.DirtyFlag && strNewCheckString_Fields.Equals(strCheckString_Fields)) || string.IsNullOrEmpty(strCheckString_Fields))
                Save();

            // The event is raised whether or not Save ran, and it carries the local-save flag.
            if (AfterUserSaveFormData != null)
                AfterUserSaveFormData(this, new AfterUserSaveFormDataEventArgs(bIsLocalDataSave));
        }

        /// <summary>
        /// Serialises _dicPflichtFelder as "Key:Value | " pairs, in the same format as
        /// FillDicPflichtFelder so the two strings can be compared directly. An empty dictionary
        /// gives an empty string.
        /// </summary>
        private string BuildCheckStringFields()
        {
            string str = string.Empty;
            foreach (KeyValuePair<string, bool> kvp in _dicPflichtFelder)
            {
                str = str + kvp.Key + ":" + kvp.Value.ToString() + " | ";
            }
            return str;
        }

        /// <summary>
        /// Sets up the mask after base.Start(). It subscribes to mandant and user context changes
        /// and inserts the project field when the user setting asks for it.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            InitOrderedCtrlNameList();
            Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);
            Context.MandantContext.PflichtFelderChanged += new EventHandler<EventArgs>(MandantContext_PflichtFelderChanged);
            Context.MandantContext.ActivFelderChanged += new EventHandler<EventArgs>(MandantContext_ActivFelderChanged);
            Context.UserContext.PropertyAppliedByView += new EventHandler<Dralalio.Context.CContextPropertyAppliedEventArgs>(UserContext_PropertyAppliedByView);
            if (Context.UserContext.Data.UD_ShowProjectField)
            {
                AddProjectNumberField();
            }
            // The culture stored here is the one used by every "F02" amount formatting in the
            // calculation methods.
            _ci = Context.SystemContext.Data.CurrentCultureInfo;
        }

        /// <summary>
        /// Reacts only to the UD_SHOW_PROJECT_FIELD property. It adds or removes the project
        /// control and then reapplies the mask fields.
        /// </summary>
        private void UserContext_PropertyAppliedByView(object sender, Dralalio.Context.CContextPropertyAppliedEventArgs e)
        {
            if (e.PrpertyName == "UD_SHOW_PROJECT_FIELD")
            {
                if (this.Context.UserContext.Data.UD_ShowProjectField)
                {
                    AddProjectNumberField();
                    SetMaskFields();
                }
                else
                {
                    DeleteProjectNummerField();
                    SetMaskFields();
                }
            }
        }

        /// <summary>
        /// Reverses AddProjectNumberField. It removes the project control and moves every remaining
        /// control up by the project control's height and one tab position.
        /// </summary>
        private void DeleteProjectNummerField()
        {
            if (Controls == null || Controls.Count == 0)
                return;

            SuspendLayout();

            Controls.Remove(_projectCtrl);

            // The shift runs after the removal, so the project control itself is not moved. It
            // assumes the control had been added, otherwise the other controls move up without
            // cause.
            foreach (Control c in this.Controls)
            {
                c.Location = new Point(c.Location.X, c.Location.Y - _sizeProjectCtrl.Height);
                c.TabIndex -= 1;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Inserts the project control at the top, where ulSA is, and pushes all other controls
        /// down by its height. A mask without controls is left unchanged.
        /// </summary>
        private void AddProjectNumberField()
        {
            if (Controls == null || Controls.Count == 0)
                return;

            SuspendLayout();

            // The position is read before the shift, so the new control takes ulSA's old place and
            // ulSA ends up directly below it.
            Point location = new Point(ulSA.Location.X, ulSA.Location.Y);

            this._projectCtrl = new common_cs.GUIControls.CProjectCtrl(this.Context.SystemContext);
            this._projectCtrl.Size = this._sizeProjectCtrl;
            this._projectCtrl.Location = location;
            this._projectCtrl.Tag = "SYS_PRUEF_PRJ_NAME";
            this._projectCtrl.LabelText = "Projektzuordnung";
            // Tab index 0 together with the +1 shift below makes the project field first in tab
            // order.
            this._projectCtrl.TabIndex = 0;
            // The new control copies the enabled state of the first child control, so it matches a
            // mask that is already locked.
            if (Controls.Count > 0)
                this._projectCtrl.Enabled = Controls[0].Enabled;

            // All existing controls are shifted before the project control is added, which keeps
            // it at its chosen location.
            foreach (Control c in this.Controls)
            {
                c.Location = new Point(c.Location.X, c.Location.Y + _sizeProjectCtrl.Height);
                c.TabIndex += 1;
            }

            // The font is set after the control joins the collection. The values are literal
            // settings that match the mask's standard font.
            Controls.Add(_projectCtrl);

            this._projectCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            ResumeLayout();
        }

        private void InitializeProjectNumberControls()
        {
        }

        /// <summary>
        /// Handles a change of mandant. It reloads the mandatory and activated-field settings,
        /// resets the bank combos and reloads the KST and KTR lookup tables.
        /// </summary>
        private void MandantContext_MandantChanged(object sender, EventArgs e)
        {
            FillDicPflichtFelder();
            _dicFieldsActivatedState = Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems();
            SetFieldsActivatedState();

            // KST and KTR are cleared before any reload, so for a decoupled mandant, or when a
            // load returns null, they stay empty.
            dsAdataErfassung1.KST.Clear();
            dsAdataErfassung1.KTR.Clear();

            // Einige Felder zurücksetzen
            cmbBLZ.Items.Clear();
            // Each bank combo is reduced to a single empty entry, so values from the previous
            // mandant can no longer be picked.
            cmbBLZ.Items.Add("");

            cmbBankkonto.Items.Clear();
            cmbBankkonto.Items.Add("");

            cmbBIC.Items.Clear();
            cmbBIC.Items.Add("");

            cmbIBAN.Items.Clear();
            cmbIBAN.Items.Add("");

            // The tables are loaded only when the mandant is not decoupled, using the mandant's
            // DSN connection string.
            if (!Context.MandantContext.Data.AdataEntkoppelt)
            {
                // Fibu-Connection-String kontextabhängig holen, für die Ermittlung der Kostenstellen und Kostenträger
                string strFibuConnStr = Context.MandantContext.Data.AdataDSNConnStr;
                int? globalDSN_Nr = null;
                // With a global DSN, the mandant number is passed as the DSN number and the
                // system-wide connection string replaces the mandant's own.
                if (Context.SystemContext.Data.AdataContext.GlobalDSN_IsActiv)
                {
                    globalDSN_Nr = Context.MandantContext.Data.MandantNr;
                    strFibuConnStr = Dralalio.Context.CAdataContext.GetStringFromSecureString(Context.SystemContext.Data.AdataContext.GetConnStr());
                }

                Dralalio.DB.DSAdataErfassung.KSTDataTable kstDatatable = common_cs.Adata.CAdata_Func.GetAdataKstTable(strFibuConnStr, this.Context.MandantContext.Data.GlbBetriebNr, globalDSN_Nr);
                // A null table is skipped and leaves the cleared table empty. Merge adds the
                // loaded rows to the dataset table the dialogs use.
                if (kstDatatable != null)
                {
                    dsAdataErfassung1.KST.Merge(kstDatatable);
                }

                Dralalio.DB.DSAdataErfassung.KTRDataTable ktrDatatable = common_cs.Adata.CAdata_Func.GetAdataKTRTable(strFibuConnStr, this.Context.MandantContext.Data.GlbBetriebNr, globalDSN_Nr);
                if (ktrDatatable != null)
                {
                    dsAdataErfassung1.KTR.Merge(ktrDatatable);
                }
            }
        }

        /// <summary>
        /// Reloads the activated-field settings and applies them straight away.
        /// </summary>
        private void MandantContext_ActivFelderChanged(object sender, EventArgs e)
        {
            _dicFieldsActivatedState = Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems();

            SetFieldsActivatedState();
        }

        /// <summary>
        /// Replaces the mandatory-field dictionary with the context's current items. Unlike
        /// FillDicPflichtFelder, it builds no check string.
        /// </summary>
        private void MandantContext_PflichtFelderChanged(object sender, EventArgs e)
        {
            _dicPflichtFelder = Context.MandantContext.Data.PflichtFelder.GetPublicDicAllItems();
        }

        /// <summary>
        /// Refills _dicPflichtFelder from the mandant context and returns its check string. For
        /// example, items Datum=true and Konto=false give "Datum:True | Konto:False | ".
        /// </summary>
        private string FillDicPflichtFelder()
        {
            _dicPflichtFelder.Clear();
            _strCheckString_Fields = string.Empty;

            foreach (KeyValuePair<string, bool> kvp in Context.MandantContext.Data.PflichtFelder.GetPublicDicAllItems())
            {
                _dicPflichtFelder.Add(kvp.Key, kvp.Value);
                _strCheckString_Fields = _strCheckString_Fields + kvp.Key + ":" + kvp.Value.ToString() + " | ";
            }
            return _strCheckString_Fields;
        }

        /// <summary>
        /// Fills the account-dependent fields first, so that the text setting can copy the new
        /// account description into the booking text.
        /// </summary>
        private void edKonto_Leave(object sender, EventArgs e)
        {
            CalcKonto();

            SetTextFieldBySettings(false);
        }

        /// <summary>
        /// Looks up the entered account with the account type taken from cmblSA. On success it
        /// fills description, tax code, payment terms, currency, bank data and contra account, then
        /// recomputes both due dates.
        /// </summary>
        private void CalcKonto()
        {
            Int64 iKonto = 0;
            int iSAPr = 0;

            // Unparseable account or SA text becomes 0. The SA number is cast directly to
            // KontoTyp.
            Int64.TryParse(edKonto.Text, out iKonto);
            int.TryParse(cmblSA.Text, out iSAPr);

            int iMW1;
            int iN_T;

            double dSK_P;

            string strWKZ;

            int iZKZ;
            string strKonto;
            string strGKonto;
            string strBeschr;
            string strGBeschr;
            Int64 iGKonto;
            string strBIC;
            string strIBAN;
            int iGB;

            // On any result other than IS_OK, only the description is cleared, and the other
            // fields keep their earlier values.
            Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_Konto(ExternFibu, iKonto,
                (UAManagement.CAbgleich.KontoTyp)iSAPr, out strBeschr, out iMW1,
                out iN_T, out dSK_P, out strWKZ, out iZKZ, out strKonto, out strGKonto,
                out iGKonto, out strGBeschr, out iGB, out strBIC, out strIBAN);

            if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
            {
                ulKontoBeschr.Text = strBeschr;

                // The tax code is written with two digits, for example 7 becomes "07". The skonto
                // percent uses two decimals in the captured culture.
                cmblMW1.Text = iMW1.ToString("00");
                edSK_T.Text = iN_T.ToString();
                edSK_Percent.Text = dSK_P.ToString("F02", _ci);
                cmblWKZ.Text = strWKZ;
                cmblZKZ.Text = iZKZ.ToString();

                // Either BIC and IBAN or BLZ and Bankkonto are filled, depending on
                // AllowAdataSwift. A value missing from a combo's list is added so the combo can
                // hold it.
                if (Context.SystemContext.Data.AllowAdataSwift)
                {
                    cmbBIC.Text = strBIC;

                    if (!cmbBIC.Items.Contains(strBIC))
                        cmbBIC.Items.Add(strBIC);

                    cmbIBAN.Text = strIBAN;
                    if (!cmbIBAN.Items.Contains(strIBAN))
                        cmbIBAN.Items.Add(strIBAN);
                }
                else
                {
                    cmbBLZ.Text = strKonto;
                    if (!cmbBLZ.Items.Contains(strKonto))
                        cmbBLZ.Items.Add(strKonto);

                    cmbBankkonto.Text = strGKonto;
                    if (!cmbBankkonto.Items.Contains(strGKonto))
                        cmbBankkonto.Items.Add(strGKonto);
                }

                edN_T.Text = iGB.ToString();

                // A contra account of -1 means none was returned, so the contra account and its
                // description are cleared.
                if (iGKonto != -1)
                {
                    edGKonto.Text = iGKonto.ToString();
                    ulGKontoBeschr.Text = strGBeschr;
                }
                else
                {
                    edGKonto.Text = string.Empty;
                    ulGKontoBeschr.Text = string.Empty;
                }

                // Both due dates are recomputed from the day counts just written to edN_T and
                // edSK_T.
                Calc_NT();
                CalcSK();
            }
            else
                ulKontoBeschr.Text = "";
        }

        /// <summary>
        /// Updates KST and KTR from the contra account first, then looks up its description, which
        /// is empty when no Fibu is set or the field is empty. Finally the text setting is applied.
        /// </summary>
        private void edGKonto_Leave(object sender, EventArgs e)
        {
            CalcGKonto();

            ulGKontoBeschr.Text = ((_ExternFibu != null) && (_ExternFibu.Konten != null) && !(string.IsNullOrEmpty(edGKonto.Text))) ? this._ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text) : "";

            SetTextFieldBySettings(true);
        }

        /// <summary>
        /// UDTEXT_AUSWAHL decides which description is copied into the booking text. With "0" the
        /// account description is copied on leaving the account, with "1" the contra-account
        /// description is copied on leaving the contra account, and "2" or any other value copies
        /// nothing.
        /// </summary>
        private void SetTextFieldBySettings(bool bIsGkontoMode)
        {
            if (Context.MandantContext.Data.UDTEXT_AUSWAHL == "2")
                return;

            if (bIsGkontoMode)
            {
                if (Context.MandantContext.Data.UDTEXT_AUSWAHL == "1")
                    edText.Text = ulGKontoBeschr.Text;
            }
            else
            {
                if (Context.MandantContext.Data.UDTEXT_AUSWAHL == "0")
                    edText.Text = ulKontoBeschr.Text;
            }
        }

        /// <summary>
        /// Neue Funktion um Gegenkonto zu brechnen
        /// </summary>
        private void CalcGKonto()
        {
            // KST and KTR are taken from the contra account only when the system allows it. They
            // are trimmed before being shown, and a failed lookup leaves both unchanged.
            if (Context.SystemContext.Data.ADATA_ERF_ALLOW_UPDATE_KSTKTR)
            {
                Int64 iGKonto = 0;

                Int64.TryParse(edGKonto.Text, out iGKonto);

                string sKTR;
                string sKST;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_GKonto(ExternFibu, iGKonto, out sKST, out sKTR);

                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    cmblKST.Text = sKST.Trim();
                    cmblKTR.Text = sKTR.Trim();
                }
            }
        }

        /// <summary>
        /// Recomputes net, VAT and skonto deduction from the gross amount and the first tax code.
        /// </summary>
        private void edUmsatz_Leave(object sender, EventArgs e)
        {
            double dBrutto = 0;
            int iMW = 0;
            double dSK_P = 0;

            // Nothing is recalculated while the mask is locked or while the text equals
            // _sBruttoMem, which holds the normalised gross text from the last successful
            // calculation.
            if ((!_Locked) && (edUmsatz.Text != _sBruttoMem))
            {
                double.TryParse(common_cs.CHelpers.NormUmsatz(edUmsatz.Text), out dBrutto);
                // A dot is turned into a comma before parsing, and the percent is written back
                // with two decimals, so the field always shows the value that was used.
                double.TryParse(edSK_Percent.Text.Replace('.', ','), out dSK_P);
                edSK_Percent.Text = dSK_P.ToString("F02", _ci);
                int.TryParse(cmblMW1.Text, out iMW);

                double dNetto;
                double dMWx;

                double dSK_Abzug;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_Brutto(Context.MandantContext.Data.AdataEntkoppelt, dBrutto, iMW, dSK_P, out dNetto, out dMWx, out dSK_Abzug);

                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    edNetto.Text = dNetto.ToString("F02", _ci);
                    edMwStBetrag1.Text = dMWx.ToString("F02", _ci);
                    edSK_Abzug.Text = dSK_Abzug.ToString("F02", _ci);

                    // The memo is set only on success, so after a failed calculation the next
                    // leave tries again.
                    _sBruttoMem = common_cs.CHelpers.NormUmsatz(edUmsatz.Text);
                }
            }
        }

        private void cmblMW1_Leave(object sender, EventArgs e)
        {
            CalcMwBetrag1();
        }

        /// <summary>
        /// Recomputes the first VAT amount when both the gross amount and the tax code are nonzero.
        /// Gross amounts up to 0.00001 or a code of 0 leave the fields unchanged.
        /// </summary>
        private void CalcMwBetrag1()
        {
            double dBrutto = 0;
            int iMW1 = 0;

            double.TryParse(edUmsatz.Text, out dBrutto);
            int.TryParse(cmblMW1.Text, out iMW1);

            if (dBrutto > 0.00001 && iMW1 != 0)
            {
                double dMW1;
                double dNetto;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_MWx(Context.MandantContext.Data.AdataEntkoppelt, dBrutto, iMW1, out dMW1, out dNetto);
                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    edMwStBetrag1.Text = dMW1.ToString("F02", _ci);
                    // If the returned net equals the gross within 0.001, that net is shown
                    // directly. Otherwise the net is recomputed by CalcNetto.
                    if (Math.Abs(dBrutto - dNetto) <= 0.001)
                        edNetto.Text = dNetto.ToString("F02", _ci);
                    else
                        CalcNetto();
                }
            }
        }

        private void cmblMW2_Leave(object sender, EventArgs e)
        {
            CalcMwBetrag2();
        }

        /// <summary>
        /// Second tax rate: it computes only that VAT amount, with the same gross and code guards
        /// as CalcMwBetrag1, and always lets CalcNetto rebuild the net afterwards.
        /// </summary>
        private void CalcMwBetrag2()
        {
            double dBrutto = 0;
            int iMW2 = 0;

            double.TryParse(edUmsatz.Text, out dBrutto);
            int.TryParse(cmblMW2.Text, out iMW2);

            if (dBrutto > 0.00001 && iMW2 != 0)
            {
                double dMW2;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_MWx(Context.MandantContext.Data.AdataEntkoppelt, dBrutto, iMW2, out dMW2);
                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    edMwStBetrag2.Text = dMW2.ToString("F02", _ci);
                    CalcNetto();
                }
            }
        }

        private void calDatum_Leave(object sender, EventArgs e)
        {
            // The date is used only when it holds a DateTime and BelegDatum4Calc is off. When that
            // setting is on, leaving the date field recalculates nothing.
            if ((calDatum.Value != null) && calDatum.Value is DateTime && !Context.SystemContext.Data.BelegDatum4Calc)
            {
                int sk_t = 0;
                int n_t = 0;

                int.TryParse(edSK_T.Text, out sk_t);
                int.TryParse(edN_T.Text, out n_t);

                DateTime date_sk;
                DateTime date_dueDate;

                DateTime dt = (DateTime)calDatum.Value;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_Eingangsdatum(dt, sk_t, n_t, out date_sk, out date_dueDate);

                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    // A date is set only when its day count is positive, so 0 or unparseable days
                    // keep any date already entered.
                    if (sk_t > 0)
                    {
                        calSK_Frist.Value = date_sk;
                    }
                    if (n_t > 0)
                    {
                        calFaelligkeit.Value = date_dueDate;
                    }
                }
            }
        }

        private void edN_T_Leave(object sender, EventArgs e)
        {
            Calc_NT();
        }

        /// <summary>
        /// Recomputes the due date from the document date and the net days in edN_T. It needs a
        /// DateTime in calDatum and runs regardless of BelegDatum4Calc.
        /// </summary>
        private void Calc_NT()
        {
            if ((calDatum.Value != null) && calDatum.Value is DateTime)
            {
                int n_t = 0;

                int.TryParse(edN_T.Text, out n_t);

                DateTime date_dueDate;
                DateTime dt = (DateTime)calDatum.Value;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_NT(dt, n_t, out date_dueDate);

                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    // Zero or unparseable days leave calFaelligkeit unchanged.
                    if (n_t > 0)
                    {
                        calFaelligkeit.Value = date_dueDate;
                    }
                }
            }
        }

        private void edSK_T_Leave(object sender, EventArgs e)
        {
            CalcSK();
        }

        /// <summary>
        /// Recomputes the skonto deadline from the document date and the skonto days in edSK_T. A
        /// zero or unparseable day count leaves calSK_Frist unchanged.
        /// </summary>
        private void CalcSK()
        {
            if ((calDatum.Value != null) && calDatum.Value is DateTime)
            {
                int sk_t = 0;

                int.TryParse(edSK_T.Text, out sk_t);

                DateTime date_sk;

                DateTime dt = (DateTime)calDatum.Value;

                Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_SkNT(dt, sk_t, out date_sk);

                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
                {
                    if (sk_t > 0)
                    {
                        calSK_Frist.Value = date_sk;
                    }
                }
            }
        }

        /// <summary>
        /// Normalises the skonto percent in the same way as edUmsatz_Leave and recomputes the
        /// skonto amount from the gross amount. Unlike edUmsatz_Leave, it does not check _Locked.
        /// </summary>
        private void edSK_Percent_Leave(object sender, EventArgs e)
        {
            double dBrutto = 0;
            double dSK_P = 0;

            double.TryParse(edUmsatz.Text, out dBrutto);
            double.TryParse(edSK_Percent.Text.Replace('.', ','), out dSK_P);
            edSK_Percent.Text = dSK_P.ToString("F02", _ci);

            double dSK_Betrag;

            Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_SkProz(dBrutto, dSK_P, out dSK_Betrag);

            if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.IS_OK)
            {
                edSK_Abzug.Text = dSK_Betrag.ToString("F02", _ci);
            }
        }

        private void cmblSA_ValueChanged(object sender, EventArgs e)
        {
            SetzeMwDaten("");
        }

        /// <summary>
        /// Loads the tax-code table for an SA value, taking cmblSA's text when the argument is null
        /// or empty.
        /// </summary>
        void SetzeMwDaten(string sa)
        {
            string saTmp;
            if (string.IsNullOrEmpty(sa))
            {
                saTmp = cmblSA.Text;
            }
            else
            {
                saTmp = sa;
            }

            // "2" loads the Kredit table and "1" the Debi table. Other values, or a null table,
            // leave the existing MW rows as they are, and clearing before Merge keeps the two sets
            // from mixing.
            switch (saTmp)
            {
                case "2":
                    //MWKreditAdapter
                    Dralalio.DB.DSAdataErfassung.MWDataTable mwKreditTable = common_cs.Adata.CAdata_Func.GetMWKrediTable();
                    if (mwKreditTable != null)
                    {
                        dsAdataErfassung1.MW.Clear();
                        dsAdataErfassung1.MW.Merge(mwKreditTable);
                    }
                    break;

                case "1":
                    //MWDebiAdapter
                    Dralalio.DB.DSAdataErfassung.MWDataTable mwDebiTable = common_cs.Adata.CAdata_Func.GetMWDebiTable();
                    if (mwDebiTable != null)
                    {
                        dsAdataErfassung1.MW.Clear();
                        dsAdataErfassung1.MW.Merge(mwDebiTable);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills cmblRA with a default only when it is blank: "1" for SA "2" and "2" for SA "1".
        /// Other SA values and non-blank fields stay unchanged.
        /// </summary>
        void SetzeRADatenDef(string sa)
        {
            string saTmp;
            if (string.IsNullOrEmpty(sa))
            {
                saTmp = cmblSA.Text;
            }
            else
            {
                saTmp = sa;
            }
            switch (saTmp)
            {
                case "2": //Kredi
                    if (string.IsNullOrWhiteSpace(cmblRA.Text))
                        cmblRA.Text = "1";
                    break;

                case "1": //Debi
                    if (string.IsNullOrWhiteSpace(cmblRA.Text))
                        cmblRA.Text = "2";
                    break;
            }
        }

        /// <summary>
        /// The _bAllowCalcMwBetrag1 flag lets callers change the tax code without triggering a
        /// recalculation.
        /// </summary>
        private void cmblMW1_ValueChanged(object sender, EventArgs e)
        {
            if (_bAllowCalcMwBetrag1)
                CalcMwBetrag1();
        }

        /// <summary>
        /// The same guard for the second tax code, using _bAllowCalcMwBetrag2.
        /// </summary>
        private void cmblMW2_ValueChanged(object sender, EventArgs e)
        {
            if (_bAllowCalcMwBetrag2)
                CalcMwBetrag2();
        }

        /// <summary>
        /// Opens the picker over the KST rows loaded by MandantContext_MandantChanged. On OK the
        /// chosen value goes into cmblKST, and cancelling leaves it unchanged.
        /// </summary>
        private void btnKST_Click(object sender, EventArgs e)
        {
            UACommonDlg.DlgKSTKTR dlgKstKtr = new UACommonDlg.DlgKSTKTR(dsAdataErfassung1.KST, UACommonDlg.MODUS.MOD_KST);
            if (dlgKstKtr.ShowDialog() == DialogResult.OK)
            {
                // Writes the selection to the console before applying it. The KTR handler below
                // works the same way with the KTR table.
                Console.WriteLine("{0} : {1}", dlgKstKtr.SelectedValue, dlgKstKtr.SelectedDescription);
                cmblKST.Text = dlgKstKtr.SelectedValue.ToString();
            }
        }

        private void btnKTR_Click(object sender, EventArgs e)
        {
            UACommonDlg.DlgKSTKTR dlgKstKtr = new UACommonDlg.DlgKSTKTR(dsAdataErfassung1.KTR, UACommonDlg.MODUS.MOD_KTR);
            if (dlgKstKtr.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("{0} : {1}", dlgKstKtr.SelectedValue, dlgKstKtr.SelectedDescription);
                cmblKTR.Text = dlgKstKtr.SelectedValue.ToString();
            }
        }
    }
}
