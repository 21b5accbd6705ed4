using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    partial class UDErfassungBasicMain
    {
        private void ubtnKost2_Click(object sender, EventArgs e)
        {
            if (Context.SystemContext.Data.ScanClientModusUD)
            {
                Dralalio.Common.Dlg.Flat.DlgKostenstellenV2 dlgK2 = new Dralalio.Common.Dlg.Flat.DlgKostenstellenV2
                (Context.MandantContext.Data.MandantNr,
                    Context.MandantContext.Data.Kanzlei,
                    Context.MandantContext.Data.GlbBetriebNr,
                    Context.SystemContext,
                    Dralalio.Common.Dlg.Flat.KostArt.zweit);
                if (dlgK2.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.edKost2.Text = dlgK2.KostenStelle;
                    SetUltraLableText4Description(this.ulKost2, dlgK2.StrBeschreibung);
                }

            }
            else
            {
                Dralalio.UACommonUD.DlgKostenStellen dlgKost = new Dralalio.UACommonUD.DlgKostenStellen(_ExternFibu, Context.MandantContext, Context.SystemContext, Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt.KOST2);
                if (dlgKost.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.edKost2.Text = dlgKost.KostenStelle;
                    SetUltraLableText4Description(this.ulKost2, dlgKost.StrBeschreibung);

                }
            }
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(this.edKost2);

        }

        internal string KontoBez
        {
            get
            {
                return _sKontoBez;
            }
            set
            {
                _sKontoBez = value;
            }
        }

        internal string GkontoBez
        {
            get
            {
                return _sGkontoBez;
            }
            set
            {
                _sGkontoBez = value;
            }
        }
        internal string Kost1Bez
        {
            get
            {
                return _sKost1Bez;
            }
            set
            {
                _sKost1Bez = value;
            }
        }

        internal string Kost2Bez
        {
            get
            {
                return _sKost2Bez;
            }
            set
            {
                _sKost2Bez = value;
            }
        }
        private void SetUltraLableText4Description(Infragistics.Win.Misc.UltraLabel ul, string sText)
        {
            ul.Text = sText;
            switch (ul.Name)
            {
                case "ulKost1":
                    _sKost1Bez = sText;
                    break;
                case "ulKost2":
                    _sKost2Bez = sText;
                    break;
                case "ulKonto":
                    _sKontoBez = sText;
                    break;
                case "ulGKontoName":
                    _sGkontoBez = sText;
                    break;
            }
        }


        private void edKost1_Leave(object sender, EventArgs e)
        {
            SetUltraLableText4Description(this.ulKost1, GetKostenstellenDescription(this.edKost1.Text, 1));
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private string GetKostenstellenDescription(string sKostenStelleID, int nArt)
        {
            if (string.IsNullOrEmpty(sKostenStelleID))
                return "";

            string sDescription = "";

            using (System.Data.Odbc.OdbcConnection KontenConnection = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                KontenConnection.Open();
                var kostRes = UAManagement.Fibu.CKostenStelle.GetDescription(Context.MandantContext.Data.MandantNr,
                Context.MandantContext.Data.Kanzlei, (int)Context.SystemContext.Data.Fibu,
                Context.MandantContext.Data.GlbBetriebNr,
                sKostenStelleID, nArt, KontenConnection);

                if (kostRes == null || kostRes.Error != null)
                    sDescription = "";
                else
                    sDescription = kostRes.Result;
            }
            return sDescription;
        }

        private void edKost2_Leave(object sender, EventArgs e)
        {
            SetUltraLableText4Description(this.ulKost2, GetKostenstellenDescription(this.edKost2.Text, 2));
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        /// <summary>
        /// Tritt nach dem Speichern der Fenster auf. 
        /// </summary>
        public event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;



        /// <summary>
        /// Ändert den Namen Button auf der Erfassungsmaske
        /// </summary>
        /// <param name="sButtonText"></param>
        public void SetTextByUserSaveButton(string sButtonText)
        {
            this.butUserSave.Text = sButtonText;
        }


        public void BuildStackMask(UAManagement.Capture.StapelInfo newSteckInfo)
        {
            throw new NotImplementedException();
        }



        /// <summary>
        /// Tritt auf, wenn der User den Index ändert. Bsp. neue Kostenstelle, neuer Umsatz etc.
        /// </summary>
        public event EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs> IndexChanged;

        /// <summary>
        /// Wird aufgerufen, wenn der User ein Kund/Licnummer im Panel Account (in diesem Ctrl) auswählt
        /// </summary>
        public event EventHandler<Dralalio.Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

        private void FirePersKontoNrSelected(long iPersKontoNr)
        {

            if (this.PersonenKontenNrSelected != null)
            {
                this.PersonenKontenNrSelected(this, new Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs(iPersKontoNr));
            }
        }





        private void InitMwst()
        {
            if (SuccessfullRegistered)
            {
                cmbMWST.BeginUpdate();
                cmbMWST.Items.Clear();
                foreach (var itemTax in Context.SystemContext.Data.MWST_LIST)
                {
                    cmbMWST.Items.Add(itemTax);
                }
                cmbMWST.EndUpdate();
            }
        }

        private void cmbWKZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }
        }


        private void cmbMWST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                SetFocusByNextAktiv(sender);
            }

        }

        protected void SetLocationByButtonUserSave()
        {
            int i = int.MinValue;
            this.butUserSave.Visible = false;
            foreach (Control c in this.Controls)
            {
                if (c.Visible && c.Location.Y + c.Size.Height > i && !String.IsNullOrEmpty(c.Name))
                    i = c.Location.Y + c.Size.Height;
            }
            this.butUserSave.Visible = true;
            this.butUserSave.Location = new Point(101, i + 17);
            this.butUserSave.TabIndex = this.Controls.Count - 1;
        }

        /// <summary>
        /// Bestimmung der Max-Position eines Feldes (Y), danach werden die Zusatzfelder darunter platziert.
        /// </summary>
        protected void InitAppendedFields()
        {
            int i = int.MinValue;
            this.butUserSave.Visible = false;
            foreach (Control c in this.Controls)
            {
                if (c.Visible && c.Location.Y + c.Size.Height > i)
                    i = c.Location.Y + c.Size.Height;
            }
            this.butUserSave.Visible = true;
            _fdAppendedFields = Context.MandantContext.Data.GetAppendFields();

            for (int pos = _fdAppendedFields.Count - 1; pos >= 0; pos--)
            {
                //Statische Felder aussortieren ohne Auswirkung auf die Buchungslogik
                switch (_fdAppendedFields[pos].InternName)
                {
                    case "SYS_STRING_01":
                    case "SYS_STRING_02":
                    case "SYS_STRING_03":
                    case "SYS_STRING_04":
                    case "SYS_STRING_05":
                    case "SYS_STRING_06":
                    case "SYS_STRING_07":
                    case "SYS_STRING_08":
                    case "SYS_STRING_09":
                    case "SYS_STRING_10":
                    case "SYS_DATUM_01":
                    case "SYS_DATUM_02":
                    case "SYS_DATUM_03":
                    case "SYS_DATUM_04":
                    case "SYS_DATUM_05":
                        _fdAppendedFields.RemoveAt(pos);
                        continue;

                }

                _fdAppendedFields[pos].xa += this.nDeltaLeft;
                _fdAppendedFields[pos].xe += this.nDeltaLeft;
            }
            _apendedFieldBuilder = new AppendedFeldInPanelBuilder(this, _fdAppendedFields, i,
                 Context.SystemContext.Data.DBContext.ConnStrUD, Context.MandantContext.Data.MandantNr,
                 Context.MandantContext.Data.BESCHR, true, Context.MandantContext.Data.Kanzlei,
                  Context.MandantContext.Data.GlbBetriebNr, Context.SystemContext.Data.Fibu,
                  Context.SystemContext.Data.CurrentCultureInfo);

        }



        private void edSK_T_Leave(object sender, EventArgs e)
        {
            CalcSK();
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void CalcSK()
        {
            if (this.calDatum.Value != null && this.calDatum.Value is DateTime)
            {
                int nT = 0;
                int.TryParse(edSK_T.Text, out nT);
                DateTime dtFrist;
                DateTime dtBasis = (DateTime)this.calDatum.Value;

                var res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_SkNT(dtBasis, nT, out dtFrist);
                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.OK)
                {
                    if (nT > 0)
                    {
                        calSK_Frist.Value = dtFrist;
                    }
                }
            }
        }

        private void edSK_Percent_Leave(object sender, EventArgs e)
        {
            double dbSumme = 0;
            double dbProz = 0;
            double.TryParse(edUmsatz.Text, out dbSumme);
            double.TryParse(edSK_Percent.Text.Replace('.', ','), out dbProz);
            edSK_Percent.Text = dbProz.ToString("F02", Context.SystemContext.Data.CurrentCultureInfo);
            double dbBetrag;

            var res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_SkProz(dbSumme, dbProz, out dbBetrag);
            if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.OK)
            {
                edSK_Abzug.Text = dbBetrag.ToString("F02", Context.SystemContext.Data.CurrentCultureInfo);
            }

            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edN_T_Leave(object sender, EventArgs e)
        {
            Calc_NT();
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }



        private void Calc_NT()
        {
            if (this.calDatum.Value != null && this.calDatum.Value is DateTime)
            {
                int nT = 0;
                int.TryParse(edN_T.Text, out nT);
                DateTime dtFaelligkeit;
                DateTime dtBasis = (DateTime)this.calDatum.Value;

                var res = Dralalio.UACommonUD.Adata.CAdataFuncEx.OnChanged_NT(dtBasis, nT, out dtFaelligkeit);
                if (res == Dralalio.UACommonUD.Adata.CAdataFuncEx.RESULT.OK)
                {
                    if (nT > 0)
                    {
                        calFaelligkeit.Value = dtFaelligkeit;
                    }
                }
            }
        }



        private void cmbWKZ_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void cmbMWST_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edUmsatz_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edBU_Leave(object sender, EventArgs e)
        {
            // nach eingabe von bu prüfen, ob fallart13b
            if (Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.dorrinex)
            {
                if (_ExternFibu != null && _ExternFibu is Dralalio.UACommonUD.ExternalFibu.CAddConnect)
                {
                    string szFallart = Context.SystemContext.Data.STSL13b_LIST.Where(c => c == this.edBU.Text).FirstOrDefault();
                    bool bErforderlich = false;
                    // prüfung ob fallart erneut aufgerufen wird
                    string[] arrText = this.edSYS_STRING_04.Text.Split(';');

                    if (arrText.Length == 3)
                    {
                        if (this.edBU.Text != arrText[0])
                            bErforderlich = true;
                    }
                    else
                        bErforderlich = true;

                    if (!string.IsNullOrWhiteSpace(szFallart) && bErforderlich)
                    {
                        var frm = new DlgFallart13b();
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            if (frm.Fallart == 0)
                            {
                                this.edBU.Text = "";
                            }
                            else
                            {
                                int nNr = 0;
                                int.TryParse(this.edBU.Text, out nNr);
                                int nSteuer = UAManagement.Fallart13b.CFallart13b.GetFallart13b(nNr, (int)frm.Fallart);
                                this.edSYS_STRING_04.Text = this.edBU.Text + ";" + frm.Fallart.ToString() + ";" + nSteuer.ToString();
                            }
                        }
                        else
                        {
                            this.edBU.Text = "";
                            this.edSYS_STRING_04.Text = "";
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(szFallart))
                    {
                        this.edSYS_STRING_04.Text = "";
                    }
                }
            }

            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }




        private void edBeleg1_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void calDatum_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edText_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edUStID_Leave_1(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edKostMenge_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edBeleg2_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void calFaelligkeit_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void edMwStBetrag1_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }



        private void edNetto_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }




        private void edSK_Abzug_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        private void calSK_Frist_Leave(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Liefert ein Abbild der Beleginformationen als String, damit festgestellt werden kann, wenn sich
        /// Felder der Duplikaterkennung (allgemeine oder Zusatzfelder) ändern
        /// </summary>
        /// <returns>Gibt den Vergleichsstring zurück</returns>
        private string GetDirtyFlag_KI_CheckString()
        {
            var sbKIString = new System.Text.StringBuilder();

            foreach (Control c in this.Controls)
            {
                //// Key muss existieren wir lesen hier aus
                if (!(CanContinueWithoutVisibility(c.Tag) || !_dicFieldVisibility.ContainsKey(c.Name) || _dicFieldVisibility[c.Name] == true) ||
                    !_dicFieldVisibility.ContainsKey(c.Name))
                    continue;

                if (!_lKI_Fields.Contains(c.Tag.ToString()))
                    continue;


                switch (c.GetType().ToString())
                {
                    case "common_cs.GUIControls.CProjectCtrl":
                    case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                    case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                    case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                    case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                    case "CCalcEditor":
                        var strValue = c.Text;
                        if (c.Tag.ToString() == "Währung")
                        {
                            if (this.cmbWKZ.SelectedItem != null)
                            {
                                strValue = (this.cmbWKZ.SelectedItem.DataValue.ToString());
                            }
                            else strValue = "EUR";

                        }
                        sbKIString.Append(c.Tag.ToString());
                        sbKIString.Append(":");
                        sbKIString.Append(strValue);
                        sbKIString.Append("|");
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                        sbKIString.Append(c.Tag.ToString());
                        sbKIString.Append(":");
                        if (c.Name == "edUStID")
                        {
                            sbKIString.Append(c.Text.Replace(" ", "").ToUpper());
                        }
                        else sbKIString.Append(c.Text);
                        sbKIString.Append("|");
                        break;
                }
            }

            if (_fdAppendedFields != null && _fdAppendedFields.Count > 0)
            {
                foreach (UAManagement.Archiv.Feldbeschreibung fe in _fdAppendedFields)
                {
                    if (!_lKI_Fields.Contains(fe.szName))
                        continue;

                    if (this.Controls.ContainsKey(fe.szName))
                    {
                        var cAppField = this.Controls[fe.szName];
                        if (!(CanContinueWithoutVisibility(cAppField.Tag) || !_dicFieldVisibility.ContainsKey(cAppField.Name) || _dicFieldVisibility[cAppField.Name] == true) ||
                              !_dicFieldVisibility.ContainsKey(cAppField.Name))
                            continue;

                        string strText = cAppField.Text.ToString();
                        if (fe.art != (int)UAManagement.Archiv.FeldAbleger.CARCHFELD__ART.ok_string)
                        {
                            DateTime dt;
                            if (fe.art == (int)UAManagement.Archiv.FeldAbleger.CARCHFELD__ART.ok_DatumDIFF && DateTime.TryParse(strText, out dt))
                            {
                                // Datum vereinheitlichen durch "Standard"-Datum
                                strText = dt.ToString("yyyy-MM-dd");
                            }
                        }
                        sbKIString.Append(cAppField.Tag.ToString());
                        sbKIString.Append(":");
                        sbKIString.Append(strText);
                        sbKIString.Append("|");
                    }
                }

            }

            return sbKIString.ToString();
        }



        /// <summary>
        /// Prüft, ob der String aus den aktuellen KI_Feldern ungleich dem im Local-Field hinterlegten Vergleichswert ist. 
        /// Dies als Indikator, ob Dublettenprüfung zurückzusetzen ist. 
        /// Wenn Wert abweicht dann gib true/false zurück
        /// </summary>
        /// <returns>Gibt true/false zurück</returns>
        public bool Get_DirtyFlag_KI_Index()
        {
            var strCurrentCheckString = GetDirtyFlag_KI_CheckString();
            return !(string.Equals(_strDirtyFlag_KI_CheckString, strCurrentCheckString));

        }


        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
