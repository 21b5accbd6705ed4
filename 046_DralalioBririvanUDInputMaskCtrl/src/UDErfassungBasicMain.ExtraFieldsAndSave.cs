/*
 * Handles the optional and client-defined fields of an entry mask, the account lookup dialogs and
 * the saving of the document index. The project field can be added or removed at runtime. Either
 * way, every other control moves vertically by the project control height plus a DPI-scaled gap,
 * and the tab indexes shift by one. When MandantContext changes, the extra fields are rebuilt by
 * BildeZusatzFelder. Validators are unregistered before the rebuild and registered again after it,
 * and the resulting control-name list _strlCtrNames fixes both the tab order and the first focus
 * target. The account dialogs write into edKonto or edGKonto, set the description label and
 * validate the field, then let the extra-field builder refresh dependent fields. Save merges the
 * stored index with the mask values, sets the folder and HEFTNAME, writes to the database and
 * raises IndexChanged.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.UACommonUD;
using UAManagement.Archiv;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.Felder.Controls;
using Dralalio.Bririvan.UDDataUICtrl;
using Infragistics.Shared;
using System.Windows.Forms.Layout;

using Dralalio.UACommonDlg.Flat;
using Dralalio.Context;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
	public partial class UDErfassungBasicMain : UDFibuValidatableCtrl, IErfassungMain, IErfassung, Dralalio.Bririvan.UDDataUICtrl.IIndexChanged,Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected
	{
        /// <summary>
        /// Reacts only to the UD_SHOW_PROJECT_FIELD property. Depending on the current UserContext
        /// flag, it adds or removes the project control, and in both cases it then calls
        /// SetMaskFields.
        /// </summary>
        private void UserContext_PropertyAppliedByView(object sender, CContextPropertyAppliedEventArgs e)
        {
            if (e.PrpertyName == "UD_SHOW_PROJECT_FIELD")
            {
                if (UserContext.Data.UD_ShowProjectField)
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
        /// Gibt das Spacing für das Projektfeld zurück. Muss für ggf. andere dpi Einstellungen überschrieben werde.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetProjectSpacing()
        {
            //DPI_SONDER: Setzen des Spacings zwischen Projektfeld und dem nächstfolgenden Feld    

            int nSpacingProject = 8;
            float dpiFactor = CDPI_AwareHelper.GetDPIFactor(this);
            // Scales the base gap of 8 pixels by the DPI factor and rounds it. For example, factor
            // 1.25 gives Math.Round(10.0) = 10 and factor 1.5 gives 12.
            return (int)Math.Round(nSpacingProject * dpiFactor);
        }

        /// <summary>
        /// Reverses AddProjectNumberField: it marks the project field invisible, moves every other
        /// control up by the project height plus spacing and decrements each tab index, then
        /// removes and disposes the control. It returns without changes if the panel has no
        /// controls.
        /// </summary>
        private void DeleteProjectNummerField()
        {
            if (Controls == null || Controls.Count == 0) return;

            this.SuspendLayout();
            // The visibility entry is keyed by the control's name, so it must be written while
            // _projectCtrl still exists, before it is disposed and set to null.
            _dicFieldVisibility[_projectCtrl.Name] = false;

            //DPI_SONDER: Setzen des Spacings zwischen Projektfeld und dem nächstfolgenden Feld        
            float dpiFactor = CDPI_AwareHelper.GetDPIFactor(this);
            int nSpacingProject = GetProjectSpacing();

            foreach (Control ctrl in Controls)
            {
                // The project control itself is skipped, so only the other fields move back up.
                // With height 44 and spacing 8, a control at Y=61 returns to Y=9.
                if (ctrl is common_cs.GUIControls.CProjectCtrl) continue;
                ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y - _projectCtrl.Height - nSpacingProject);
                ctrl.TabIndex -=1;
            }

            this.Controls.Remove(_projectCtrl);
            _projectCtrl.Dispose();
            _projectCtrl = null;
            this.ResumeLayout();
            return;
        }

        /// <summary>
        /// Inserts a project control at (4,9), 276x44, with tab index 0, and pushes every other
        /// control down and one tab position later. As a result the project field comes first in
        /// both layout and tab order. It does nothing if the panel has no controls yet.
        /// </summary>
        protected virtual void AddProjectNumberField()
        {
            if (Controls == null || Controls.Count == 0) return;

            _sizeProjectCtrl = new Size(276, 44);
            this.SuspendLayout();
            Point locationProjectCtrl = new Point(4, 9);
            
            _projectCtrl = new common_cs.GUIControls.CProjectCtrl(SystemContext);
                        
            _projectCtrl.Size = _sizeProjectCtrl;
            _projectCtrl.Location = locationProjectCtrl;
            _projectCtrl.Tag = "SYS_PRUEF_PRJ_NAME";
            _projectCtrl.LabelText = "Projektzuordnung";
            _projectCtrl.TabIndex = 0;
            
            this.Controls.Add(_projectCtrl);
            _projectCtrl.AutoScaleDimensions = new SizeF(96, 96);
            _projectCtrl.AutoScaleMode = AutoScaleMode.Dpi;
            // Controls.Add appends to the end of the collection, so Controls[0] is an existing
            // field, and the new control takes over its enabled state.
            if (Controls.Count > 0) _projectCtrl.Enabled = Controls[0].Enabled;
            //DPI_SONDER: Setzen des Spacings zwischen Projektfeld und dem nächstfolgenden Feld     
            int nSpacingProject = GetProjectSpacing();

            foreach (Control ctrl in Controls)
            {
                if (ctrl is common_cs.GUIControls.CProjectCtrl) continue;
                // If Height reads 44 and the spacing is 8, a control at Y=9 moves to Y=61 and its
                // tab index goes from 0 to 1, freeing index 0 for the project control.
                ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + _projectCtrl.Height + nSpacingProject);
                ctrl.TabIndex +=1;
            }

            // DeleteProjectNummerField sets this same name-keyed entry back to false.
            _dicFieldVisibility[_projectCtrl.Name] = true;
            this.ResumeLayout();
        }

        /// <summary>
        /// When the client context changes, the mandatory-field list and the activated states are
        /// reloaded from the new MandantContext. The extra fields are rebuilt only when
        /// ApendedFieldsInMask is set.
        /// </summary>
        private void MandantContext_MandantChanged(object sender, EventArgs e)
		{
            FillDicPflichtFelder();

            this._dicFieldsActivatedState = this.Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems();
			SetFieldsActivatedState();


            if (SystemContext.Data.ApendedFieldsInMask)
            {

                this.SuspendLayout();
                // Unregistering before BildeZusatzFelder and registering right after it keeps the
                // validator set in step with the newly created extra-field controls.
                UnregisterValidators();
                this.BildeZusatzFelder();
                this.RegisterValidators(); // muss direkt hinter der Erstellung von Controls stehen!
                this.SetLocationByButtonUserSave();


                // ResumeLayout(false) followed by an explicit PerformLayout runs one layout pass
                // over all the changes made above.
                this.ResumeLayout(false);
                this.PerformLayout();
            }
		}


		/// <summary>
		/// Builds the client-defined extra fields below the existing controls. The fixed
		/// SYS_STRING/SYS_DATUM entries are dropped and the rest shift right by nDeltaLeft and are
		/// marked visible. Complex values are filled, the save button is placed under the lowest
		/// visible control, a new AppendedFeldInPanelBuilder starts at that Y, and the tab order is
		/// rewritten.
		/// </summary>
		protected  virtual void BildeZusatzFelder()
		{
            // Hier werden die pro Mandanten definierbaren Zusatzfelder dynamisch erstellt und im Panel als TextEditoren eingebaut
            
            // Feldbeschreibungen der Mandantenzusatzfelder (können auch die Festsystem-Zuatzfelder sein) holen
            _fdAppendedFields = base.Context.MandantContext.Data.GetAppendFields();

            //DPI_SONDER: Benutzer- und Eingabefelder müssen nach rechts verschoben werden.  


            // entferne Benutzerfelder aus Liste, 
            // verschiebe Felder x um DeltaWidth des Panels (abzgl. autoscale ..)
            for (int i = _fdAppendedFields.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards, so RemoveAt(i) never skips the following entry. For the
                // listed internal names, continue also skips the horizontal shift.
                switch (_fdAppendedFields[i].InternName)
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
                        _fdAppendedFields.RemoveAt(i);
                      continue;
                }

                if (_fdAppendedFields.Count > i)
                {
                    // xa and xe both move by nDeltaLeft, so the field width is kept. For example,
                    // xa=10, xe=110 with nDeltaLeft 20 becomes 30..130.
                    _fdAppendedFields[i].xa += nDeltaLeft;
                    _fdAppendedFields[i].xe += nDeltaLeft;
                }
            }

            foreach (UAManagement.Archiv.Feldbeschreibung nFD in _fdAppendedFields)
            {
                     // The indexer assignment overwrites an existing entry for the same szName
                     // instead of throwing.
                     this._dicFieldVisibility[nFD.szName] = true;
            }

            // Without a loaded document, FillComplexFields gets an empty DocUID and null index
            // fields. Otherwise it gets the current document's UID and index values.
            if (DocIndex == null)
            {
                AppendedFeldInPanelBuilder.FillComplexFields("", _fdAppendedFields, null, SystemContext.Data.DBContext.ConnStrUD);
            }else
            {
                AppendedFeldInPanelBuilder.FillComplexFields(DocIndex.DocUID, _fdAppendedFields, DocIndex.IndexFields, SystemContext.Data.DBContext.ConnStrUD);
            }
            
            if (_apendedFieldBuilder != null)
            {
                _apendedFieldBuilder.Dispose();
            }
           

            // Lage der Zusatzfelder ermitteln.
            int nMaxY = Int32.MinValue;
            // Hiding butUserSave during the scan keeps its old position out of nMaxY, so repeated
            // rebuilds do not push it lower each time. Unnamed and invisible controls are ignored.
            // For example, bottoms at 200 and 260 give nMaxY 260 and a button at Y=277.
            butUserSave.Visible = false;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Visible && ctrl.Location.Y + ctrl.Size.Height > nMaxY && !string.IsNullOrEmpty(ctrl.Name)) nMaxY = ctrl.Location.Y + ctrl.Size.Height;
            }
            butUserSave.Visible=true;
            butUserSave.Location = new Point(101, nMaxY + 17);
            butUserSave.TabIndex = (this.Controls.Count - 1);     

            if (_apendedFieldBuilder != null)
            {
                // The handler is detached from the previous builder before the reference is
                // replaced by the new one.
                _apendedFieldBuilder.MaskenControl_KeyDown -= new KeyEventHandler(_apendedFieldBuilder_MaskenControl_KeyDown);
            }
            _apendedFieldBuilder = new AppendedFeldInPanelBuilder(this, _fdAppendedFields, nMaxY, SystemContext.Data.DBContext.ConnStrUD, base.Context.MandantContext.Data.MandantNr, base.Context.MandantContext.Data.BESCHR, true, base.Context.MandantContext.Data.Kanzlei, base.Context.MandantContext.Data.GlbBetriebNr, SystemContext.Data.Fibu, SystemContext.Data.CurrentCultureInfo);
            _apendedFieldBuilder.MaskenControl_KeyDown += new KeyEventHandler(_apendedFieldBuilder_MaskenControl_KeyDown);

            // SetTabIndex
            string[] strCtrNames = _apendedFieldBuilder.GetControlNames();
            // Tab order is built as follows: the default names without the save button, then the
            // builder's control names, then the save button last. Each control gets its list
            // position as TabIndex. Every name must exist in Controls, because the IndexOfKey
            // result is used directly as an index.
            _strlCtrNames = new List<string>(_strArrDefaultCtrNames);
            _strlCtrNames.Remove(butUserSave.Name);
            _strlCtrNames.AddRange(strCtrNames);
            _strlCtrNames.Add(butUserSave.Name);
            for (int i = 0; i < _strlCtrNames.Count; i++)
            {
                string strCtrlName = _strlCtrNames[i];
                int index = this.Controls.IndexOfKey(strCtrlName);
                this.Controls[index].TabIndex = i;
            }
        } 

        /// <summary>
        /// Enter and plain Tab move focus to the next active control through SetFocusByNextAktiv,
        /// and Handled suppresses Tab's default move. KeyData includes modifiers, so Shift+Tab does
        /// not match the Tab case and keeps normal backward tabbing. Up and Down are consumed by
        /// empty cases with no action.
        /// </summary>
        private void _apendedFieldBuilder_MaskenControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Enter:
                    SetFocusByNextAktiv(sender);
                    break;
            

                case Keys.Down:
                    break;
                case Keys.Up:
                    break;

                case Keys.Tab:
                    if (e.Modifiers != Keys.Shift)
                    {
                        e.Handled = true;
                        SetFocusByNextAktiv(sender);
                    }
                    break;
            }
       }

        protected override void OnControlAdded(ControlEventArgs e)
		{            
            base.OnControlAdded (e);
		}

		/// <summary>
		/// Reapplies the enabled state of the mask fields whenever the client's active-field set
		/// changes.
		/// </summary>
		private void MandantContext_ActivFelderChanged(object sender, EventArgs e)
		{
            this._dicFieldsActivatedState = this.Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems();
			SetFieldsActivatedState();
		}

		private void MandantContext_PflichtFelderChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// After the counter-account dialog, edText is refreshed in counter-account mode, and extra
		/// fields that depend on edGKonto are updated.
		/// </summary>
		private void butGKonto_Click(object sender, EventArgs e)
		{
			GkontoAufrufen(sender);
            SetTextFieldBySettings(true);
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(this.edGKonto);
		}

        /// <summary>
        /// Copies an account label into edText according to UDTEXT_AUSWAHL. "2" never changes it,
        /// "1" copies ulGKontoName only in counter-account mode, and "0" copies ulKonto only in
        /// account mode. Any other combination leaves edText as it is.
        /// </summary>
        private void SetTextFieldBySettings(bool bIsGkontoMode)
        {
            if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "2") return;
            if (bIsGkontoMode)
            {
                //= 1
                if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "1") edText.Text = ulGKontoName.Text;
            }
            else
            {   //= 0 
                if (this.Context.MandantContext.Data.UDTEXT_AUSWAHL == "0")
                {
                    // With a loaded index holding Konto, edText is replaced when edKonto differs
                    // from the stored number; when they are equal, it is replaced only if
                    // ALT_KONTO_NR_CHANGED is absent. Without an index or without a Konto entry,
                    // it is always replaced.
                    if (_udDocIndex != null && _udDocIndex.IndexFields.ContainsKey("Konto"))
                    {
                        if (_udDocIndex.IndexFields["Konto"] != edKonto.Text)
                        {
                            edText.Text = ulKonto.Text;
                        }
                        else
                        {
                            //wurde nur eine Kontenummer korrigiert wollen wir nicht unbedingt die Text überschreiben
                            if (!_udDocIndex.IndexFields.ContainsKey("ALT_KONTO_NR_CHANGED")) edText.Text = ulKonto.Text;
                        }
                    }
                    else edText.Text = ulKonto.Text;

                }
            }
        }

        /// <summary>
        /// Needs _ExternFibu; otherwise it only shows a message. In scan-client mode,
        /// DlgSachkontenV2 fills edKonto when the sender is edKonto and edGKonto for any other
        /// sender, including the button. Otherwise DlgSachkonten matches a text-editor sender by
        /// name. The butGKonto button writes "Nr.UKNr" when UKNr is not -1; for example, 4400 and 2
        /// give "4400.2".
        /// </summary>
        private void GkontoAufrufen(object sender)
		{
			if (_ExternFibu != null)
			{
                if (SystemContext.Data.ScanClientModusUD)
                {
                    DlgSachkontenV2 dlgSachkonten = new DlgSachkontenV2(base.Context.MandantContext.Data.MandantNr, base.Context.MandantContext.Data.Kanzlei, base.Context.MandantContext.Data.GlbBetriebNr, SystemContext);
                    if (dlgSachkonten.ShowDialog() == DialogResult.OK)
                    {
                        Infragistics.Win.Misc.UltraLabel lblChanged = null;
                        string strDescription = "";

                        // The sender is matched by Name, not by reference, so any UltraTextEditor
                        // named like edKonto is routed to edKonto.
                        if (sender is Infragistics.Win.UltraWinEditors.UltraTextEditor && string.Equals((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Name, edKonto.Name))
                        {
                            edKonto.Text = dlgSachkonten.Nr.ToString();
                            strDescription = dlgSachkonten.StrBeschreibung;
                            lblChanged = ulKonto;
                            ValidatorManager.GetFieldValidator(this.edKonto).Validate();
                        }
                        else
                        {
                            edGKonto.Text = dlgSachkonten.Nr.ToString();
                            strDescription = dlgSachkonten.StrBeschreibung;
                            lblChanged = ulGKontoName;
                            ValidatorManager.GetFieldValidator(this.edGKonto).Validate();
                        }
                        if (lblChanged != null) SetUltraLableText4Description(lblChanged, strDescription);
                        SetFocusByNextAktiv(sender);
                    }
                }
                else
                {
                    DlgSachkonten dlg = new DlgSachkonten(-1, _ExternFibu, base.Context.MandantContext, SystemContext);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // A text-editor sender whose name matches neither field changes no value,
                        // but focus still moves on from it.
                        if (sender is Infragistics.Win.UltraWinEditors.UltraTextEditor)
                        {
                            Infragistics.Win.Misc.UltraLabel lblChanged = null;
                            string strDescription = "";

                            if (string.Equals((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Name, edGKonto.Name))
                            {
                                this.edGKonto.Text = dlg.Nr.ToString();
                                strDescription = dlg.StrBeschreibung;
                                lblChanged = ulGKontoName;
                                ValidatorManager.GetFieldValidator(this.edGKonto).Validate();
                            }
                            else if (string.Equals((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Name, edKonto.Name))
                            {
                                this.edKonto.Text = dlg.Nr.ToString();
                                strDescription = dlg.StrBeschreibung;
                                lblChanged = ulKonto;
                                ValidatorManager.GetFieldValidator(this.edKonto).Validate();
                            }
                            if (lblChanged != null) SetUltraLableText4Description(lblChanged, strDescription);
                            SetFocusByNextAktiv(sender);
                        }
                        else if (sender is Infragistics.Win.Misc.UltraButton && string.Equals((sender as Infragistics.Win.Misc.UltraButton).Name, butGKonto.Name))
                        {
                            if (dlg.UKNr != -1)
                                this.edGKonto.Text = dlg.Nr.ToString() + "." + dlg.UKNr.ToString();
                            else
                                this.edGKonto.Text = dlg.Nr.ToString();

                            SetUltraLableText4Description(this.ulGKontoName, dlg.StrBeschreibung);
                            // For the button path, focus moves on from edGKonto rather than from
                            // the button, and validation runs after the focus change.
                            SetFocusByNextAktiv(this.edGKonto);

                            ValidatorManager.GetFieldValidator(this.edGKonto).Validate();
                        }
                    }
                }
			}
			else
			{
				MessageBox.Show(this, "Gegenkonto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
			}
		}

		private void ubtnKonto_Click(object sender, EventArgs e)
		{
            BtnKontoClick();
		}

        /// <summary>
        /// Picks a person account into edKonto, announces its number through
        /// FirePersKontoNrSelected, sets the ulKonto label, moves focus on and validates. Whether
        /// the dialog is confirmed, cancelled or unavailable, edText and the dependent extra fields
        /// are refreshed afterwards.
        /// </summary>
        private void BtnKontoClick()
        {
            if (_ExternFibu != null)
            {
                if (SystemContext.Data.ScanClientModusUD)
                {
                    DlgPersonenKontenV2 dlgPersKto = new DlgPersonenKontenV2(base.Context.MandantContext.Data.MandantNr, base.Context.MandantContext.Data.Kanzlei, base.Context.MandantContext.Data.GlbBetriebNr, SystemContext, -1);
                    if (dlgPersKto.ShowDialog() == DialogResult.OK)
           
                    {
                        this.edKonto.Text = dlgPersKto.Nr.ToString();
                        FirePersKontoNrSelected(dlgPersKto.Nr);
                        SetUltraLableText4Description(ulKonto, dlgPersKto.Description);
                        SetFocusByNextAktiv(edKonto);
                        ValidatorManager.GetFieldValidator(this.edKonto).Validate();
                    }
                }
                else
                {
                    DlgPersonenkonten dlg = new DlgPersonenkonten(SystemContext, base.Context.MandantContext, -1, _ExternFibu, OPTION_ROLE.KREDITOR_DEBITOR, base.Modul);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        this.edKonto.Text = dlg.Nr.ToString();
                        long nPersKontoNr = 0;
                        // This dialog's Nr is parsed as text, and a non-numeric value leaves 0,
                        // which is then announced. The V2 dialog's Nr is passed on directly.
                        Int64.TryParse(dlg.Nr, out nPersKontoNr);
                        FirePersKontoNrSelected(nPersKontoNr);
                        SetUltraLableText4Description(ulKonto, dlg.Description);
                        SetFocusByNextAktiv(edKonto);
                        ValidatorManager.GetFieldValidator(this.edKonto).Validate();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Konto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
            }
            SetTextFieldBySettings(false);
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(this.edKonto);
        }
        
        /// <summary>
        /// Leaving this field lets the extra-field builder recompute fields that depend on the
        /// sender.
        /// </summary>
        private void edUStID_Leave(object sender, EventArgs e)
        {
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        protected bool ValidateCurInsertedChar(char curChar, string curString, int limit, string regex)
        {
            return true;
        }

    

        protected static bool ValidateString(string curString, int limit, string regex)
        {
            return true;
        }

        private void edUmsatz_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void edUmsatz_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Down opens the person-account dialog. Up calls GkontoAufrufen with edKonto as sender,
        /// and in both dialog modes the name match then puts the chosen ledger account into edKonto
        /// itself.
        /// </summary>
        private void edKonto_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Down:
                    BtnKontoClick();
                    break;
                case Keys.Up:
                    GkontoAufrufen(sender);
                    break;
                case Keys.Enter:
                    SetFocusByNextAktiv(sender);
                    break;
            }
        }
        /// <summary>
        /// Down opens the ledger dialog with edGKonto as sender, so the result lands in edGKonto.
        /// Both if checks run independently of each other.
        /// </summary>
        private void edGKonto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down)
            {
                GkontoAufrufen(sender);
            }
            if (e.KeyData == Keys.Enter ) SetFocusByNextAktiv(sender);
        }

        #region IErfassungMain Member

        /// <summary>
        /// Only the reference is swapped; LoadData, SetFieldsActivatedState and Save read it later.
        /// </summary>
        public UDDocIndex DocIndex
		{
			get { return _udDocIndex; }
			set { _udDocIndex = value; }
		}

		public void Save()
		{
            string strGenKonto = "";
			if (_udDocIndex != null)
			{
				// Reloads the stored index by DocUID and, when LoadFromDB returns more than 0,
				// copies every stored field into the current index. SetIndexValues then writes the
				// mask values over them. strGenKonto keeps the stored Konto value for the HEFTNAME
				// decision.
				UDDocIndex doc = new UDDocIndex(SystemContext);
				int nRes = doc.LoadFromDB(_udDocIndex.DocUID);
				if (nRes > 0)
				{
					foreach (KeyValuePair<string, string> item in doc.IndexFields)
					{
						_udDocIndex.SetIndexField(item.Key, item.Value);
					}
				}
                if(doc.IndexFields.ContainsKey( "Konto")) strGenKonto=  doc.IndexFields["Konto"];
            }
            
			SetIndexValues();

			if (_udDocIndex != null)
			{
				// The folder uses Kanzlei when it is above 0 and MandantNr otherwise, padded to
				// eight digits. For example, Kanzlei 42 gives "Kanzlei:00000042:RECHNUNGEN".
				if (base.Context.MandantContext.Data.Kanzlei > 0)
                    _udDocIndex.FolderNameIntern = "Kanzlei:" + base.Context.MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
				else
                    _udDocIndex.FolderNameIntern = "MANDANTEN:" + base.Context.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
               
                // The dirty-check snapshot is taken after SetIndexValues, so it reflects the
                // values being saved.
                _strDirtyFlagChackString = this.GetDirtyFlagCheckString();

                // HEFTNAME is left unchanged only when Konto equals the stored value,
                // ALT_KONTO_NR_CHANGED is present and HEFTNAME already exists.
                bool bSetHeftName = false;
                if (strGenKonto != _udDocIndex.IndexFields["Konto"]) bSetHeftName = true;
                else
                {
                    if (!_udDocIndex.IndexFields.ContainsKey("ALT_KONTO_NR_CHANGED")) bSetHeftName = true;
                  }
                if (!_udDocIndex.IndexFields.ContainsKey("HEFTNAME")) bSetHeftName = true;

                if (bSetHeftName)
                {
                    // A label longer than one character is used, cut to 64 characters; an
                    // 80-character label keeps its first 64. An empty or one-character label
                    // yields "Beleg".
                    if (ulKonto.Text.Length> 1)
                    {
                        string strHeftname = (ulKonto.Text.Length>64 ? ulKonto.Text.Substring(0, 64) : ulKonto.Text);
                        _udDocIndex.SetIndexField("HEFTNAME", strHeftname);
                    }
                    else
                    {
                        _udDocIndex.SetIndexField("HEFTNAME", "Beleg");
                    }
                }

                // After saving, the follow-up check runs and IndexChanged subscribers receive the
                // saved UID and fields.
                _udDocIndex.SaveToDB(SystemContext);                  
                this.CheckDatevUnternehmenOnline();
                if (this.IndexChanged != null)
                {
                    IndexChanged(this, new DocumentIndexChangedEventArgs(_udDocIndex.DocUID, _udDocIndex.IndexFields));
                }
			}

		}


		/// <summary>
		/// Every control gets Enabled = !bLocked. The focused control is switched last, after the
		/// loop, and text-selected events are suppressed meanwhile. On unlock,
		/// SetFieldsActivatedState re-applies the configured states, so fields configured as
		/// inactive are disabled again.
		/// </summary>
		public void SetLockedState(bool bLocked)
		{
            base.SuspendTextSelectedEvent = true;
            Control ctrlFocused = null;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Focused) 
                { 
                    ctrlFocused = ctrl; 
                }
                else ctrl.Enabled = !bLocked;
            }
            if (ctrlFocused != null)
            {
                ctrlFocused.Enabled = !bLocked;
                ctrlFocused = null;
            }

            base.SuspendTextSelectedEvent = false;
            
            if (!bLocked)
			{
				SetFieldsActivatedState();
			}
		}

        /// <summary>
        /// Returns GREEN when CannSetGreen holds and YELLOW otherwise.
        /// </summary>
        private ThumbSLightState GetLightState()
        {
            ThumbSLightState lightstate = ThumbSLightState.RED;
            if (CannSetGreen()) lightstate = ThumbSLightState.GREEN;
            else lightstate = ThumbSLightState.YELLOW;
            return lightstate;
        }

        /// <summary>
        /// Prüft ob die Ausgangsbelegdaten vorliegen und gibt true zurück, wenn das grüne Bearbeitungsetikett gesetzt werden könnte.
        /// Wird im speziellen im Splitdialog verwendet.
        /// </summary>
        /// <returns></returns>
        private bool CannSetGreen()
        {
            // True only with a loaded index whose mandatory fields pass and, for a split, whose
            // remaining gross is within 0.02 in absolute value. For example, a rest of 0.015
            // passes and -0.03 fails. The non-short-circuit & runs PruefePflichtFelder even when
            // the rest check fails.
            if (_udDocIndex != null)
            {
                bool bRestOk = true;
                if (_udDocIndex.HasSplit ) 
                {
                    if (Math.Abs(_udDocIndex.GetRestBrutto()) > 0.02) bRestOk = false; 
                }
                if (PruefePflichtFelder() & bRestOk)
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Resets validation and fills the mask with text-selected events suppressed. It then
		/// announces the number parsed from edKonto, which is 0 when empty or non-numeric, and
		/// validates all fields only when an index is loaded.
		/// </summary>
		public void LoadData()
		{
			this.ResetValidator();
			base.SuspendTextSelectedEvent = true;
			SetMaskFields();
            base.SuspendTextSelectedEvent = false;

            string strPersKto = edKonto.Text;
            long nPersKto = 0;
            Int64.TryParse(strPersKto, out nPersKto);
            FirePersKontoNrSelected(nPersKto);

            if (this._udDocIndex != null) ValidateAllFields();
            
		}

        /// <summary>
        /// The first focus target is edUmsatz, or with StaticCustomMask set, the first name in
        /// _strlCtrNames, which must not be empty. Text is selected in text editors except
        /// UltraComboEditors in DropDownList style. A disabled first control hands focus to
        /// SetFocusByNextAktiv.
        /// </summary>
        public void SetFocusAndSelection()
        {
            if (this.Enabled)
            {
                if (_strlCtrNames.Count > 0)
                {
                    string strFirstCtrlName = edUmsatz.Name;
                    if (!string.IsNullOrEmpty(SystemContext.Data.StaticCustomMask))
                    {                       
                        strFirstCtrlName = _strlCtrNames[0];
                    }

                    int index = this.Controls.IndexOfKey(strFirstCtrlName);
                    Control ctrlFirst = this.Controls[index];
                    if (ctrlFirst.Enabled )
                    {
                        ctrlFirst.Focus();
                        if (ctrlFirst is TextEditorControlBase)
                        {
                            if (!(ctrlFirst is UltraComboEditor))
                                (ctrlFirst as TextEditorControlBase).SelectAll();
                            else
                            {
                                if (!((ctrlFirst as UltraComboEditor).DropDownStyle == DropDownStyle.DropDownList))
                                {
                                    (ctrlFirst as UltraComboEditor).SelectAll();
                                }
                            }
                        }
                        else if (ctrlFirst is TextBoxBase)
                        {
                            (ctrlFirst as TextBoxBase).SelectAll();
                        }
                    }
                    else SetFocusByNextAktiv(ctrlFirst);
                }
            }
        }
			
		/// <summary>
		/// Aktiviert die Felder, die im Feldbuch als aktiv gesetzt wurden
		/// </summary>
		protected virtual void SetFieldsActivatedState()
		{
			// Nothing happens without a loaded index or without either dictionary. Each key is
			// uppercased to find the control name, and edGKonto, edKonto, edKost1 and edKost2
			// carry their lookup buttons along with the enabled state.
			if (_udDocIndex != null && _dicFieldsActivatedState != null&& _dicTagToCtrlCorrelation!=null)
			{
                foreach (KeyValuePair<string, bool> kvp in _dicFieldsActivatedState)
				{
					if (_dicTagToCtrlCorrelation.ContainsKey(kvp.Key.ToUpper()))
					{
                        if (this.Controls.ContainsKey(_dicTagToCtrlCorrelation[kvp.Key.ToUpper()]))
						{

                            string strCtr = _dicTagToCtrlCorrelation[kvp.Key.ToUpper()];
                            Control ctrl = this.Controls[strCtr];
							if (ctrl != null)
							{
								ctrl.Enabled = kvp.Value;
								if (strCtr == "edGKonto") butGKonto.Enabled = kvp.Value;
								else if (strCtr == "edKonto") btnKonto.Enabled = kvp.Value;
                                else if (strCtr == "edKost1") ubtnKost1.Enabled = kvp.Value;
                                else if (strCtr == "edKost2") ubtnKost2.Enabled = kvp.Value;
							}
						}
					}
				}
			}
		}

		#endregion
    }


}
