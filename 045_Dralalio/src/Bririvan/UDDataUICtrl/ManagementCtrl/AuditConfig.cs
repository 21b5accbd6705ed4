/*
 * Edits an alternative invoice address, a country code (LKZ) and two tax flags (§13b UStG, EU
 * supplier) for one ManagementData record, and writes them back to the UD database and, for debtor
 * and creditor records, to the matching personal account of the external Fibu. ExternFibu must be
 * set before Save runs, because its setter builds the CFibuValidatorManager that Save,
 * SetOCRCtrlText and UpdateData use. Start fills the LKZ combo, and UpdateData(md) loads a record
 * into the editors and enables the control. The save button then calls Save(true) or raises
 * DoSaveAll. Save copies the editors into the record and picks the order of database save, account
 * export and Konten.Edit from the Fibu type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;

using Dralalio.UACommonUD.Clients;
using common_cs.GUIControls;

using System.Collections.Generic;

using UAManagement;
using Infragistics.Win;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Common;

using Dralalio.UACommonUD.Konten;

using Dralalio.Bririvan.UDDataUICtrl.Properties;
using Dralalio.UACommonUD;

using LKZInfo = UAManagement.CLKZ.LKZInfo;
using KontoTyp = UAManagement.CAbgleich.KontoTyp;


namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    /// <summary>
    /// The editors shown here mirror the MND_* fields of _ManagementDataObj one to one. UpdateData
    /// copies record to editors, and Save copies editors back to the record.
    /// </summary>
    public class AuditConfig : UAOcrTransmitterCtrl
    {
        /// <summary>
        /// Stays null until ExternFibu is given a non-null value, and is rebuilt on every such
        /// assignment. UpdateData checks it for null, while Save and SetOCRCtrlText use it
        /// directly.
        /// </summary>
        CFibuValidatorManager _Validator;
        /// <summary>
        /// Holds the record last passed to UpdateData(md). Save writes the editor contents into
        /// this same object before persisting or exporting it.
        /// </summary>
        ManagementData _ManagementDataObj = null;

        IExternFibu _ExternFibu = null;
        /// <summary>
        /// Assigning null keeps the previous _ExternFibu validator in place. Any non-null value
        /// replaces the validator manager with one bound to the new Fibu.
        /// </summary>
        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set {
                _ExternFibu = value;
                if (_ExternFibu != null)
                    RegisterCtrls();
            }
        }

        /// <summary>
        /// Unregisters the old manager first, so the six editors are not attached to two managers
        /// at once. It then registers each editor with its designer MaxLength (64 for most, 13 for
        /// uteZip). Only uteZip differs in the flags, with its fifth boolean set to true.
        /// </summary>
        private void RegisterCtrls()
        {
            if (_Validator != null)
                _Validator.UnregisterControls();
            
            _Validator = new CFibuValidatorManager(_ExternFibu);
            
            _Validator.RegisterStdControl(uteRechMust, uteRechMust.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(uteLockbox, uteLockbox.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(uteCity, uteCity.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(uteZip, uteZip.MaxLength, false, true, false, false, true, false, true);
            _Validator.RegisterStdControl(uteStreet, uteStreet.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(uteFirma, uteFirma.MaxLength, false, true, false, false, false, false, true);
        }

        /// <summary>
        /// The base class writes the OCR text into ctrl first. Only that single control is then
        /// validated again, so the other editors keep their current validation state. Controls for
        /// which the manager returns no validator, such as cmbLKZ, are skipped.
        /// </summary>
        public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
        {
            base.SetOCRCtrlText(args, ctrl);

            CFieldValidatorStdCtrls validator = _Validator.GetFieldValidator(ctrl);
            if (validator != null)
                validator.Validate();
        }

        public AuditConfig()
        {
            InitializeComponent();

            // Fixes the font at 8.25 pt regardless of the inherited font, after
            // InitializeComponent has laid out the controls.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // One 13×13 bitmap made from the system information icon is shared as the overflow
            // image by all six text editors.
            Image overFlowInd = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);

            uteLockbox.ShowOverflowIndicator = true;
            uteLockbox.OverflowIndicatorImage = overFlowInd;

            uteCity.ShowOverflowIndicator = true;
            uteCity.OverflowIndicatorImage = overFlowInd;

            uteZip.ShowOverflowIndicator = true;
            uteZip.OverflowIndicatorImage = overFlowInd;

            uteStreet.ShowOverflowIndicator = true;
            uteStreet.OverflowIndicatorImage = overFlowInd;

            uteFirma.ShowOverflowIndicator = true;
            uteFirma.OverflowIndicatorImage = overFlowInd;

            uteRechMust.ShowOverflowIndicator = true;
            uteRechMust.OverflowIndicatorImage = overFlowInd;

            // Passes only uteStreet to the base class's RegisterEvents; the other editors are not
            // registered here.
            RegisterEvents(this.uteStreet, true);

            AllowOCRThreadExecution = false;            
        }
    

        private void AuditConfig_Load(object sender, EventArgs e)
        {           
            // A factor of 1 keeps the designer's Save16 image. Any other factor swaps in the
            // scaled save icon from CDPI_AwareHelper.
            float dpi = CDPI_AwareHelper.GetDPIFactor(this);
            if (dpi != 1)
            {                
                CDPI_AwareHelper.SetIcon(dpi, this.ubtn_Save, CDPI_AwareHelper.IconKey.Save);
            }            
        }


        /// <summary>
        /// The validator is reset only after the editors have been refilled, so its state starts
        /// from the loaded values. The null check covers the case where ExternFibu was never set.
        /// </summary>
        internal void UpdateData(ManagementData md)
        {
            _ManagementDataObj = md;
            UpdateData();
            if (_Validator != null)
                _Validator.ResetValidator();
            
        }


        private void UpdateData()
        {
            // A missing record or a Nummer of 0 or less disables and clears the control. A record
            // whose role is NONE matches no case below, so Enabled and the editor contents stay as
            // they were.
            if ((_ManagementDataObj != null) && (_ManagementDataObj.Nummer > 0)){
                this.SuspendLayout();
                switch (_ManagementDataObj.ManagementRoleModel)
                {
                    case ManagementRoleModels.DEBITOR_ROLE: //Debitor
                    case ManagementRoleModels.KREDITOR_ROLE: //Kreditor
                        {
                            this.Enabled = true;

                            uteFirma.Text = _ManagementDataObj.MND_Name;
                            uteStreet.Text = _ManagementDataObj.MND_Strasse;
                            uteZip.Text = _ManagementDataObj.MND_PLZ;
                            uteCity.Text = _ManagementDataObj.MND_Ort;
                            uteLockbox.Text = _ManagementDataObj.MND_Postfach;
                            uteRechMust.Text = _ManagementDataObj.MND_RNR_Muster;

                            // Only the LKZ combo is resolved by value rather than assigned as
                            // text.
                            if (string.IsNullOrWhiteSpace(_ManagementDataObj.MND_LKZ))
                            {
                                //Explizit auf index -1 setzen damit .NET keinen default-select macht!
                                cmbLKZ.SelectedIndex = -1;
                            }
                            else
                            {
                                // Picks the first item whose LKZInfo.LKZ equals the stored code.
                                // When no item matches, the previous selection is left in place.
                                foreach (Infragistics.Win.ValueListItem vli in cmbLKZ.Items)
                                {
                                    if (vli.Tag == null)
                                        continue; //der "Null-Wert"

                                    if ((vli.Tag as LKZInfo).LKZ == _ManagementDataObj.MND_LKZ)
                                    {
                                        cmbLKZ.SelectedItem = vli;
                                        break;
                                    }
                                }
                            }


                            // Any value above 0 counts as set, so 1 checks the box and 0 or a
                            // negative value clears it. Setting Checked fires the handlers below.
                            // For a record with MND_13b = 1 and MND_EU = 1, the §13b box is
                            // checked first and then cleared again when the EU box is checked, so
                            // only the EU box ends up checked.
                            if (_ManagementDataObj.MND_13b > 0)
                            {
                                uceCheck13bUStG.Checked = true;
                            } 
                            else
                            {
                                uceCheck13bUStG.Checked = false;
                            }

                            if (_ManagementDataObj.MND_EU > 0)
                            {
                                uceEUDistributor.Checked = true;
                            }
                            else
                            {
                                uceEUDistributor.Checked = false;
                            }

                            break;
                        }
                    // Outgoing-invoice records cannot be edited here. The control is disabled and
                    // emptied, though Save still has a case for this role.
                    case ManagementRoleModels.OUT_INVOICE_ROLE:
                        {
                            this.Enabled = false;
                            ClearForm();
                            break;
                        }
                }
                this.ResumeLayout();
            }
            else
            {
                this.Enabled = false;
                ClearForm();
            }
        }
        /// <summary>
        /// Raised by the save button instead of calling Save when the user context's
        /// MngmtSaveAllFlag is set. Whoever handles it decides what gets saved.
        /// </summary>
        internal event EventHandler<EventArgs> DoSaveAll;

        private void ubtn_Save_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ubtn_Save.Enabled = false;

            // Nothing is saved when the base class reports that registration did not succeed.
            if (SuccessfullRegistered == false)
            {                
                return;
            }

            // The flag decides between a single Save(true) on this control and handing the save
            // off to DoSaveAll subscribers.
            if (Context.UserContext.Data.MngmtSaveAllFlag)
            {
                if (DoSaveAll != null)
                    DoSaveAll(this, new EventArgs());
            }
            else
                Save(true);

            this.Cursor = Cursors.Default;
            ubtn_Save.Enabled = true;

            
        }

        /// <summary>
        /// bExportPk matters only when ExternFibu is not a CCustomConnect. Custom connectors always
        /// attempt the account update, and the DB save depends on the path taken.
        /// </summary>
        internal void Save(bool bExportPk)
        {
            
            // This code treats a true result from ValidateFields as "errors found". The user can
            // still continue, but the default button is No (Button2), so pressing Enter cancels.
            if (_Validator.ValidateFields())
            {
                DialogResult dr = MessageBox.Show(this, "Bei der Datenvalidierung wurden Fehler festgestellt.\nMöchten Sie trotzdem fortfahren?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr != DialogResult.Yes)
                    return;
            }

            //Übergabe von Personenkonto an eine Schnittstelle
            
            _ManagementDataObj.MND_Name = uteFirma.Text;
            _ManagementDataObj.MND_Strasse = uteStreet.Text;
            _ManagementDataObj.MND_PLZ = uteZip.Text;
            _ManagementDataObj.MND_Ort = uteCity.Text;
            _ManagementDataObj.MND_Postfach = uteLockbox.Text;
            _ManagementDataObj.MND_RNR_Muster = uteRechMust.Text;

            // The blank first combo item has a null Tag, and choosing it stores an empty LKZ.
            if (cmbLKZ.SelectedItem != null && cmbLKZ.SelectedItem.Tag != null)
                _ManagementDataObj.MND_LKZ = (cmbLKZ.SelectedItem.Tag as LKZInfo).LKZ;
            else
                _ManagementDataObj.MND_LKZ = "";

            // The checkboxes are stored as 1 or 0, matching the "> 0" test in UpdateData.
            if (uceCheck13bUStG.Checked)
            {
                _ManagementDataObj.MND_13b = 1;
            }
            else
            {
                _ManagementDataObj.MND_13b = 0;
            }

            if (uceEUDistributor.Checked)
            {
                _ManagementDataObj.MND_EU = 1;
            }
            else
            {
                _ManagementDataObj.MND_EU = 0;
            }

            CPersonenkonto pk;
            switch (_ManagementDataObj.ManagementRoleModel)
            {
                case ManagementRoleModels.DEBITOR_ROLE: 
                case ManagementRoleModels.KREDITOR_ROLE: 
                    {

                        // In the non-CCustomConnect path the record is saved to the DB first,
                        // whatever happens with the export afterwards.
                        if (ExternFibu as CCustomConnect == null)
                        {
                            _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);

                            if (bExportPk == true)
                            {
                                pk = null;

                                switch (_ManagementDataObj.ManagementRoleModel)
                                {
                                    case ManagementRoleModels.DEBITOR_ROLE: //Debitor
                                        {
                                            // Debtor and creditor records are both looked up by
                                            // Nummer. Only the KontoTyp differs.
                                            pk = ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, KontoTyp.Debitor);
                                            break;
                                        }
                                    case ManagementRoleModels.KREDITOR_ROLE: //Kreditor
                                        {
                                            pk = ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, KontoTyp.Kreditor);
                                            break;
                                        }

                                }

                                
                                // Copies the just-saved record values onto the personal account,
                                // so the export and Konten.Edit use the edited data.
                                pk.MND_NAME = _ManagementDataObj.MND_Name;
                                pk.MND_STRASSE = _ManagementDataObj.MND_Strasse;
                                pk.MND_PLZ_AN = _ManagementDataObj.MND_PLZ;
                                pk.MND_ORT = _ManagementDataObj.MND_Ort;
                                pk.MND_POSTFACH = _ManagementDataObj.MND_Postfach;
                                pk.MND_RNR_MUSTER = _ManagementDataObj.MND_RNR_Muster;

                                pk.MND_13B = _ManagementDataObj.MND_13b;
                                pk.MND_EU = _ManagementDataObj.MND_EU;

                                pk.MND_LKZ = _ManagementDataObj.MND_LKZ;
                                                                
                                // If the export fails, the DB row has already been written, but
                                // Konten.Edit is skipped. Fibus that cannot export single accounts
                                // only get Konten.Edit.
                                if (ExternFibu.CanExportSinglePK)
                                {
                                    if (ExternFibu.ExportSingle(pk) == false)
                                    {                                        
                                        MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                                        
                                    }
                                    else
                                        ExternFibu.Konten.Edit(pk);
                                }
                                else
                                    ExternFibu.Konten.Edit(pk);

                            }
                            break;

                        }
                        else
                        {                            
                            // The lookup and field copy are the same as in the branch above. Here,
                            // though, the DB save comes after the export, not before it.
                            pk = null;

                            switch (_ManagementDataObj.ManagementRoleModel)
                            {
                                case ManagementRoleModels.DEBITOR_ROLE: //Debitor
                                    {
                                        pk = ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, KontoTyp.Debitor);
                                        break;
                                    }
                                case ManagementRoleModels.KREDITOR_ROLE: //Kreditor
                                    {
                                        pk = ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, KontoTyp.Kreditor);
                                        break;
                                    }

                            }

                            pk.MND_NAME = _ManagementDataObj.MND_Name;
                            pk.MND_STRASSE = _ManagementDataObj.MND_Strasse;
                            pk.MND_PLZ_AN = _ManagementDataObj.MND_PLZ;
                            pk.MND_ORT = _ManagementDataObj.MND_Ort;
                            pk.MND_POSTFACH = _ManagementDataObj.MND_Postfach;
                            pk.MND_RNR_MUSTER = _ManagementDataObj.MND_RNR_Muster;

                            pk.MND_13B = _ManagementDataObj.MND_13b;
                            pk.MND_EU = _ManagementDataObj.MND_EU;

                            pk.MND_LKZ = _ManagementDataObj.MND_LKZ;


                            // dk is null for any custom Fibu other than the DATEV connector. In
                            // that case, or when DATEV_CONNECT_ISACTIVE is off, the else branch
                            // below runs.
                            UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu dk = (ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;
                            if ((dk != null) && (Context.SystemContext.Data.DATEV_CONNECT_ISACTIVE))
                            {
                                // One ODBC connection on the UD connection string serves both the
                                // log cleanup and the error lookup. The using block closes it at
                                // the end.
                                using (OdbcConnection oConn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    oConn.Open();
                                    // Clears the stored DATEV error entries for this Fibu, Mandant
                                    // and Kanzlei before exporting, so the message built on
                                    // failure does not pick up entries from earlier attempts.
                                    DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries(Convert.ToInt32(Context.SystemContext.Data.Fibu), dk.DatevApiController.MandContext.Data.MandantNr, dk.DatevApiController.MandContext.Data.Kanzlei, oConn);

                                    if (ExternFibu.CanExportSinglePK)
                                    {
                                        // An exception from the export, the DB save or Konten.Edit
                                        // ends up in the catch below. Any step after the one that
                                        // threw is not performed.
                                        try
                                        {
                                            // On the DATEV path the record reaches the DB only
                                            // after a successful export, followed by Konten.Edit.
                                            if (ExternFibu.ExportSingle(pk) == true)
                                            {
                                                _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);
                                                ExternFibu.Konten.Edit(pk);
                                            }
                                            else
                                            {
                                                string errMsg = "";
                                                // The DATEV connector logs a failed single account of
                                                // either role as GetPersonenKonten.
                                                switch (_ManagementDataObj.ManagementRoleModel)
                                                {
                                                    case ManagementRoleModels.DEBITOR_ROLE: //Debitor
                                                        {
                                                            errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, (int)Context.SystemContext.Data.Fibu, dk.DatevApiController.MandContext.Data.MandantNr, dk.DatevApiController.MandContext.Data.Kanzlei, oConn);
                                                            break;
                                                        }
                                                    case ManagementRoleModels.KREDITOR_ROLE: //Kreditor
                                                        {
                                                            errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, (int)Context.SystemContext.Data.Fibu, dk.DatevApiController.MandContext.Data.MandantNr, dk.DatevApiController.MandContext.Data.Kanzlei, oConn);
                                                            break;
                                                        }
                                                }

                                                // If the log yields no text, a failed export shows
                                                // no message at all. The DB row and the account are
                                                // then left unchanged.
                                                if (!string.IsNullOrWhiteSpace(errMsg))
                                                    DetailMessageBox.ShowSizable("Beim Exportieren des Personenkontos traten Fehler auf.", "DATEVconnect Export Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, errMsg, false, null, true, true);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Shows the full exception text, stack trace included,
                                            // to the user.
                                            MessageBox.Show("Beim Exportieren des Personenkontos trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    else
                                    {
                                        // DATEV Fibus that cannot export single accounts save and
                                        // edit without the log cleanup having any effect on the
                                        // outcome.
                                        _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);
                                        ExternFibu.Konten.Edit(pk);
                                    }
                                }
                            }
                            else
                            {
                                // For other custom connectors, both Konten.Edit and the DB save
                                // happen only after a successful export, with Edit first. A failed
                                // export leaves both untouched.
                                if (ExternFibu.CanExportSinglePK)
                                {
                                    if (ExternFibu.ExportSingle(pk) == false)
                                    {
                                        MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                                        
                                    }
                                    else
                                    {
                                        ExternFibu.Konten.Edit(pk);
                                        _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);
                                    }
                                }
                                else
                                {
                                    ExternFibu.Konten.Edit(pk);
                                    _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);
                                }
                            }
                        }
                        break;
                    }
                    
                // Outgoing-invoice records are only written to the DB. No personal account is
                // looked up or exported.
                case ManagementRoleModels.OUT_INVOICE_ROLE:
                    {
                        _ManagementDataObj.Save(Context.SystemContext.Data.DBContext.ConnStrUD);
                        break;
                    }
                // For role NONE nothing is persisted, even though the editor values have already
                // been copied into _ManagementDataObj above.
                case ManagementRoleModels.NONE:
                    {
                        break;
                    }
            }

            
            
        }

        /// <summary>
        /// Empties the six text editors and clears both checkboxes inside one layout suspension.
        /// The LKZ combo selection is not changed here.
        /// </summary>
        private void ClearForm()
        {
            this.SuspendLayout();

            uteFirma.Text = string.Empty;
            uteStreet.Text = string.Empty;
            uteZip.Text = string.Empty;
            uteCity.Text = string.Empty;
            uteLockbox.Text = string.Empty;
            uteRechMust.Text = string.Empty;
            uceCheck13bUStG.Checked = false;
            uceEUDistributor.Checked = false;

            this.ResumeLayout();
            
        }

        /// <summary>
        /// Keeps the two tax flags mutually exclusive. Clearing the other box re-enters its handler
        /// with Checked false, which does nothing, so the calls do not loop.
        /// </summary>
        private void uceCheck13bUStG_CheckedChanged(object sender, EventArgs e)
        {
            
            if (uceCheck13bUStG.Checked)
                uceEUDistributor.Checked = false;
        }

        /// <summary>
        /// Mirror of the §13b handler: checking EU supplier clears §13b.
        /// </summary>
        private void uceEUDistributor_CheckedChanged(object sender, EventArgs e)
        {
            
            if (uceEUDistributor.Checked)
                uceCheck13bUStG.Checked = false;
        }

        private void uteFirma_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void uteStreet_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void uteZip_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void uteCity_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void uteLockbox_TextChanged(object sender, EventArgs e)
        {
           
        }

        private void uteRechMust_TextChanged(object sender, EventArgs e)
        {
            
        }

        #region Context
        /// <summary>
        /// Outside the designer the control starts disabled, and only UpdateData with a valid
        /// debtor or creditor record enables it.
        /// </summary>
        protected override void Start()
        {
            if (!DesignMode)
            {
                this.Enabled = false;
            }


            LKZInfo[] lkzs = Context.SystemContext.Data.LKZInfos;
            List<ValueListItem> lkzval = new List<Infragistics.Win.ValueListItem>();
            // The first item has a null value and an empty text. UpdateData skips it when
            // matching, and Save maps it to an empty LKZ.
            ValueListItem vli = new Infragistics.Win.ValueListItem(null, "");
            lkzval.Add(vli);
            foreach (LKZInfo lkzinfo in lkzs)
            {
                // The display text is "Country (LKZ)", for example Country "Spain" with LKZ "ES"
                // gives "Spain (ES)". Tag holds the LKZInfo that UpdateData and Save read back.
                vli = new Infragistics.Win.ValueListItem(lkzinfo, string.Format("{0} ({1})", lkzinfo.Country, lkzinfo.LKZ));
                vli.Tag = lkzinfo;
                lkzval.Add(vli);
            }
            // Items are appended, not replaced, so the combo gains a second set of entries if
            // Start runs again.
            cmbLKZ.Items.AddRange(lkzval.ToArray());
            // The tooltip names the code standard the LKZ values follow.
            toolTip1.SetToolTip(cmbLKZ, "ISO 3166 ALPHA-2");
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.Misc.UltraLabel ulLockbox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteLockbox;
        private Infragistics.Win.Misc.UltraLabel ulCity;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteCity;
        private Infragistics.Win.Misc.UltraLabel ulZip;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteZip;
        private Infragistics.Win.Misc.UltraLabel ulStreet;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteStreet;
        private Infragistics.Win.Misc.UltraLabel ulFirma;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteFirma;
        private Infragistics.Win.Misc.UltraLabel ulRechNrMuster;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteRechMust;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceCheck13bUStG;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceEUDistributor;
        private Infragistics.Win.Misc.UltraButton ubtn_Save;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLKZ;
        private Infragistics.Win.Misc.UltraLabel ulLKZ;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Disposes the designer container (which owns toolTip1) when disposing is true, then lets
        /// the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The MaxLength values set here (64 for most editors, 13 for uteZip) are
        /// read by RegisterCtrls and passed to the validator. Each text editor's TextChanged and
        /// the two checkbox CheckedChanged handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbLKZ = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulLKZ = new Infragistics.Win.Misc.UltraLabel();
            this.uteStreet = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulStreet = new Infragistics.Win.Misc.UltraLabel();
            this.ulLockbox = new Infragistics.Win.Misc.UltraLabel();
            this.uteLockbox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulCity = new Infragistics.Win.Misc.UltraLabel();
            this.uteCity = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulZip = new Infragistics.Win.Misc.UltraLabel();
            this.uteZip = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulFirma = new Infragistics.Win.Misc.UltraLabel();
            this.uteFirma = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulRechNrMuster = new Infragistics.Win.Misc.UltraLabel();
            this.uteRechMust = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uceCheck13bUStG = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceEUDistributor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ubtn_Save = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteLockbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFirma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteRechMust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCheck13bUStG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceEUDistributor)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmbLKZ);
            this.groupBox1.Controls.Add(this.ulLKZ);
            this.groupBox1.Controls.Add(this.uteStreet);
            this.groupBox1.Controls.Add(this.ulStreet);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(270, 196);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Abweichende Rechnungsadresse";
            // 
            // cmbLKZ
            // 
            this.cmbLKZ.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbLKZ.Location = new System.Drawing.Point(64, 74);
            this.cmbLKZ.Name = "cmbLKZ";
            this.cmbLKZ.Size = new System.Drawing.Size(184, 21);
            this.cmbLKZ.TabIndex = 3;
            // 
            // ulLKZ
            // 
            appearance1.TextHAlignAsString = "Right";
            this.ulLKZ.Appearance = appearance1;
            this.ulLKZ.Location = new System.Drawing.Point(5, 78);
            this.ulLKZ.Name = "ulLKZ";
            this.ulLKZ.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulLKZ.Size = new System.Drawing.Size(51, 15);
            this.ulLKZ.TabIndex = 13;
            this.ulLKZ.Text = "LKZ:";
            // 
            // uteStreet
            // 
            this.uteStreet.Location = new System.Drawing.Point(64, 48);
            this.uteStreet.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteStreet.MaxLength = 64;
            this.uteStreet.Name = "uteStreet";
            this.uteStreet.Size = new System.Drawing.Size(184, 21);
            this.uteStreet.TabIndex = 2;
            this.uteStreet.TextChanged += new System.EventHandler(this.uteStreet_TextChanged);
            // 
            // ulStreet
            // 
            appearance2.TextHAlignAsString = "Right";
            this.ulStreet.Appearance = appearance2;
            this.ulStreet.Location = new System.Drawing.Point(5, 52);
            this.ulStreet.Name = "ulStreet";
            this.ulStreet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulStreet.Size = new System.Drawing.Size(51, 15);
            this.ulStreet.TabIndex = 12;
            this.ulStreet.Text = "Straße:";
            // 
            // ulLockbox
            // 
            appearance3.TextHAlignAsString = "Right";
            this.ulLockbox.Appearance = appearance3;
            this.ulLockbox.Location = new System.Drawing.Point(13, 167);
            this.ulLockbox.Name = "ulLockbox";
            this.ulLockbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulLockbox.Size = new System.Drawing.Size(51, 15);
            this.ulLockbox.TabIndex = 16;
            this.ulLockbox.Text = "Postfach:";
            // 
            // uteLockbox
            // 
            this.uteLockbox.Location = new System.Drawing.Point(72, 163);
            this.uteLockbox.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteLockbox.MaxLength = 64;
            this.uteLockbox.Name = "uteLockbox";
            this.uteLockbox.Size = new System.Drawing.Size(184, 21);
            this.uteLockbox.TabIndex = 6;
            this.uteLockbox.TextChanged += new System.EventHandler(this.uteLockbox_TextChanged);
            // 
            // ulCity
            // 
            appearance4.TextHAlignAsString = "Right";
            this.ulCity.Appearance = appearance4;
            this.ulCity.Location = new System.Drawing.Point(13, 139);
            this.ulCity.Name = "ulCity";
            this.ulCity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulCity.Size = new System.Drawing.Size(51, 15);
            this.ulCity.TabIndex = 15;
            this.ulCity.Text = "Ort:";
            // 
            // uteCity
            // 
            this.uteCity.Location = new System.Drawing.Point(72, 135);
            this.uteCity.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteCity.MaxLength = 64;
            this.uteCity.Name = "uteCity";
            this.uteCity.Size = new System.Drawing.Size(184, 21);
            this.uteCity.TabIndex = 5;
            this.uteCity.TextChanged += new System.EventHandler(this.uteCity_TextChanged);
            // 
            // ulZip
            // 
            appearance5.TextHAlignAsString = "Right";
            this.ulZip.Appearance = appearance5;
            this.ulZip.Location = new System.Drawing.Point(13, 111);
            this.ulZip.Name = "ulZip";
            this.ulZip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulZip.Size = new System.Drawing.Size(51, 15);
            this.ulZip.TabIndex = 14;
            this.ulZip.Text = "PLZ:";
            // 
            // uteZip
            // 
            this.uteZip.Location = new System.Drawing.Point(72, 107);
            this.uteZip.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteZip.MaxLength = 13;
            this.uteZip.Name = "uteZip";
            this.uteZip.Size = new System.Drawing.Size(184, 21);
            this.uteZip.TabIndex = 4;
            this.uteZip.TextChanged += new System.EventHandler(this.uteZip_TextChanged);
            // 
            // ulFirma
            // 
            appearance6.TextHAlignAsString = "Right";
            this.ulFirma.Appearance = appearance6;
            this.ulFirma.Location = new System.Drawing.Point(13, 27);
            this.ulFirma.Name = "ulFirma";
            this.ulFirma.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulFirma.Size = new System.Drawing.Size(51, 15);
            this.ulFirma.TabIndex = 11;
            this.ulFirma.Text = "Firma:";
            // 
            // uteFirma
            // 
            this.uteFirma.Location = new System.Drawing.Point(72, 23);
            this.uteFirma.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteFirma.MaxLength = 64;
            this.uteFirma.Name = "uteFirma";
            this.uteFirma.Size = new System.Drawing.Size(184, 21);
            this.uteFirma.TabIndex = 0;
            this.uteFirma.TextChanged += new System.EventHandler(this.uteFirma_TextChanged);
            // 
            // ulRechNrMuster
            // 
            appearance7.TextHAlignAsString = "Right";
            this.ulRechNrMuster.Appearance = appearance7;
            this.ulRechNrMuster.Location = new System.Drawing.Point(0, 219);
            this.ulRechNrMuster.Name = "ulRechNrMuster";
            this.ulRechNrMuster.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulRechNrMuster.Size = new System.Drawing.Size(145, 15);
            this.ulRechNrMuster.TabIndex = 17;
            this.ulRechNrMuster.Text = "Rechnungsnummer-Muster:";
            // 
            // uteRechMust
            // 
            this.uteRechMust.AcceptsReturn = true;
            this.uteRechMust.Location = new System.Drawing.Point(151, 215);
            this.uteRechMust.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteRechMust.MaxLength = 64;
            this.uteRechMust.Name = "uteRechMust";
            this.uteRechMust.Size = new System.Drawing.Size(105, 21);
            this.uteRechMust.TabIndex = 7;
            this.uteRechMust.TextChanged += new System.EventHandler(this.uteRechMust_TextChanged);
            // 
            // uceCheck13bUStG
            // 
            this.uceCheck13bUStG.Location = new System.Drawing.Point(13, 254);
            this.uceCheck13bUStG.Name = "uceCheck13bUStG";
            this.uceCheck13bUStG.Size = new System.Drawing.Size(164, 20);
            this.uceCheck13bUStG.TabIndex = 8;
            this.uceCheck13bUStG.Text = "Prüfung nach §13b UStG";
            this.uceCheck13bUStG.CheckedChanged += new System.EventHandler(this.uceCheck13bUStG_CheckedChanged);
            // 
            // uceEUDistributor
            // 
            this.uceEUDistributor.Location = new System.Drawing.Point(13, 280);
            this.uceEUDistributor.Name = "uceEUDistributor";
            this.uceEUDistributor.Size = new System.Drawing.Size(120, 20);
            this.uceEUDistributor.TabIndex = 9;
            this.uceEUDistributor.Text = "EU-Lieferant";
            this.uceEUDistributor.CheckedChanged += new System.EventHandler(this.uceEUDistributor_CheckedChanged);
            // 
            // ubtn_Save
            // 
            appearance8.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.Save16;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubtn_Save.Appearance = appearance8;
            this.ubtn_Save.Location = new System.Drawing.Point(123, 306);
            this.ubtn_Save.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.ubtn_Save.Name = "ubtn_Save";
            this.ubtn_Save.Size = new System.Drawing.Size(27, 28);
            this.ubtn_Save.TabIndex = 10;
            this.ubtn_Save.Click += new System.EventHandler(this.ubtn_Save_Click);
            // 
            // AuditConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ubtn_Save);
            this.Controls.Add(this.ulLockbox);
            this.Controls.Add(this.uteLockbox);
            this.Controls.Add(this.ulCity);
            this.Controls.Add(this.uteCity);
            this.Controls.Add(this.ulZip);
            this.Controls.Add(this.uteZip);
            this.Controls.Add(this.ulFirma);
            this.Controls.Add(this.uteFirma);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.uceEUDistributor);
            this.Controls.Add(this.uceCheck13bUStG);
            this.Controls.Add(this.ulRechNrMuster);
            this.Controls.Add(this.uteRechMust);
            this.Name = "AuditConfig";
            this.Size = new System.Drawing.Size(286, 346);
            this.Load += new System.EventHandler(this.AuditConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteLockbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFirma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteRechMust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCheck13bUStG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceEUDistributor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


    }
}
