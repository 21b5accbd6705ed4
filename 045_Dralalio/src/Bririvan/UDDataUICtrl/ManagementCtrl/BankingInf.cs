/*
 * Shows and edits the bank details of one management record: two sets of bank code, account, IBAN
 * and BIC, plus a SEPA flag. UpdateData loads a record into the editors and enables the control,
 * or clears and disables it when no record with a positive Nummer is given. Save writes the editor
 * values back; how depends on the record's role. Creditor and debitor roles also push the data to
 * the linked personal account in the ExternFibu, possibly exporting it. The out-invoice role
 * writes to MandInfo instead. Assigning ExternFibu builds the field validator that Save and
 * SetOCRCtrlText rely on, so it must be set before either runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using common_cs;
using common_cs.GUIControls;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;
using Dralalio.UACommonUD.DBData;
using UAManagement.Helpers;
using UAManagement.Models.CommonData.onJobData;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    public class BankingInf : UAOcrTransmitterCtrl
    {
        /// <summary>
        /// The record currently shown; null until UpdateData(ManagementData) is called, and read by
        /// Save without a null check.
        /// </summary>
        ManagementData _ManagementDataObj = null;
        /// <summary>
        /// Rebuilt on every non-null ExternFibu assignment; stays null until then.
        /// </summary>
        private UACommonUD.IdxFieldValidation.CFibuValidatorManager _Validator;
        /// <summary>
        /// Fallback role used only for SEPA and BIC visibility when no record is loaded; Save and
        /// UpdateData otherwise use the record's own role.
        /// </summary>
        ManagementRoleModels _ManagementRoleModel = ManagementRoleModels.KREDITOR_ROLE;
        public ManagementRoleModels ManagementRoleModel { get => _ManagementRoleModel; set => _ManagementRoleModel = value; }
        UACommonUD.IExternFibu _ExternFibu = null;
        public UACommonUD.IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            // Assigning null keeps any earlier validator; only a non-null value re-registers the
            // editors against the new accounting link.
            set { _ExternFibu = value; if (_ExternFibu != null) RegisterCtrls(); }
        }

        private Infragistics.Win.Misc.UltraButton ubtn_Save;
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel ulKonto2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKonto2;
        private Infragistics.Win.Misc.UltraLabel ulIBAN2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteIBAN2;
        private Infragistics.Win.Misc.UltraLabel ulBLZ2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBLZ2;
        private Infragistics.Win.Misc.UltraLabel ulIBAN1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteIBAN1;
        private Infragistics.Win.Misc.UltraLabel ulKonto1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKonto1;
        private Infragistics.Win.Misc.UltraLabel ulBLZ1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBLZ1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBic1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBic2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        Infragistics.Win.Misc.UltraButton butBLZSearch1;
        Infragistics.Win.Misc.UltraButton butIbanSearch1;
        Infragistics.Win.Misc.UltraButton butBicSearch1;
        Infragistics.Win.Misc.UltraButton butBLZSearch2;
        Infragistics.Win.Misc.UltraButton butIbanSearch2;
        Infragistics.Win.Misc.UltraButton butBicSearch2;
        private CheckBox cbSEPA;

        /// <summary>
        /// Creates the designer controls, then sets the font and the OCR option. It also gives the
        /// six BLZ, account and IBAN editors an overflow indicator that shares one 13x13 copy of
        /// the system information icon; the BIC editors get none.
        /// </summary>
        public BankingInf()
        {
            InitializeComponent();
            
            // The control's default font should be Microsoft Sans Serif 8.25pt
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // registriere OverflowIndicators
            Image img = new Bitmap(SystemIcons.Information.ToBitmap(), new Size(13, 13));
            // KONTO 2
            uteKonto2.ShowOverflowIndicator = true;
            uteKonto2.OverflowIndicatorImage = img;
            // IBAN 2
            uteIBAN2.ShowOverflowIndicator = true;
            uteIBAN2.OverflowIndicatorImage = img;
            // BLZ 2
            uteBLZ2.ShowOverflowIndicator = true;
            uteBLZ2.OverflowIndicatorImage = img;
            // IBAN 1
            uteIBAN1.ShowOverflowIndicator = true;
            uteIBAN1.OverflowIndicatorImage = img;
            // KONTO 1
            uteKonto1.ShowOverflowIndicator = true;
            uteKonto1.OverflowIndicatorImage = img;
            // BLZ 1
            uteBLZ1.ShowOverflowIndicator = true;
            uteBLZ1.OverflowIndicatorImage = img;
            // Turns off OCR background execution for this control in the base class.
            AllowOCRThreadExecution = false;
        }

        /// <summary>
        /// Binds the six BLZ, account and IBAN editors to a validator for the current _ExternFibu.
        /// The BIC editors and the SEPA box are not registered, so they are never validated.
        /// </summary>
        void RegisterCtrls()
        {
            // Releases the editors from the previous manager first, so a reassigned ExternFibu
            // does not leave them registered with two validators.
            if (_Validator != null)
                _Validator.UnregisterControls();
            _Validator = new UACommonUD.IdxFieldValidation.CFibuValidatorManager(_ExternFibu);
            // All six registrations pass the same flag set and each editor's MaxLength, which the
            // designer sets to 64.
            _Validator.RegisterStdControl(uteBLZ1, uteBLZ1.MaxLength, false, true, false, true, false, false, true);
            _Validator.RegisterStdControl(uteKonto1, uteKonto1.MaxLength, false, true, false, true, false, false, true);
            _Validator.RegisterStdControl(uteIBAN1, uteIBAN1.MaxLength, false, true, false, true, false, false, true);
            _Validator.RegisterStdControl(uteBLZ2, uteBLZ2.MaxLength, false, true, false, true, false, false, true);
            _Validator.RegisterStdControl(uteKonto2, uteKonto2.MaxLength, false, true, false, true, false, false, true);
            _Validator.RegisterStdControl(uteIBAN2, uteIBAN2.MaxLength, false, true, false, true, false, false, true);
        }

        /// <summary>
        /// Keeps the control disabled at runtime until UpdateData receives a record with a positive
        /// Nummer; in the designer it stays editable.
        /// </summary>
        protected override void Start()
        {
            if (!base.DesignMode)
            {
                this.Enabled = false;
            }
        }

        /// <summary>
        /// After the base class places recognised OCR text into ctrl, that editor's validator runs
        /// at once, so the user sees the result without leaving the field. Controls that are not
        /// registered, such as the BIC editors, return null and are skipped.
        /// </summary>
        public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
        {
            base.SetOCRCtrlText(args, ctrl);
            UACommonUD.IdxFieldValidation.CFieldValidatorStdCtrls v = _Validator.GetFieldValidator(ctrl);
            if (v != null)
                v.Validate();
        }

        /// <summary>
        /// The cursor and the button are reset only after the save path returns, which blocks a
        /// second click while any message boxes from Save are open.
        /// </summary>
        private void ubtn_Save_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ubtn_Save.Enabled = false;
            // With the save-all setting on, the owner of DoSaveAll does the saving; if nobody
            // subscribed, the click saves nothing. Otherwise this control saves alone and exports
            // the personal account.
            if (Context.UserContext.Data.MngmtSaveAllFlag)
            {
                DoSaveAll?.Invoke(this, new EventArgs());
            }
            else
                Save(true);
            this.Cursor = Cursors.Default;
            ubtn_Save.Enabled = true;
        }

        /// <summary>
        /// sichern
        /// </summary>
        /// <param name="bExportPk"><c>true</c> ... exportiert auch sofort die Personenkonten wenn vorhanden</param>
        internal void Save(bool bExportPk)
        {
            DialogResult drw;

            // A true result from ValidateFields means problems were found; the user may go on or
            // cancel. Default button is No, so pressing Enter cancels.
            if (_Validator.ValidateFields())
            {
                // Datenvalidierung bei Stammdaten ist fehlgeschlagen
                drw = MessageBox.Show(this, "Bei der Datenvalidierung wurden Fehler festgestellt.\nMöchten Sie trotzdem fortfahren?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (drw == DialogResult.No)
                    return; // abbrechen
            }

            // Uses the loaded record's role, not the ManagementRoleModel property, so a mismatch
            // between the two follows the record.
            switch (_ManagementDataObj.ManagementRoleModel)
            {
                case ManagementRoleModels.KREDITOR_ROLE:
                case ManagementRoleModels.DEBITOR_ROLE:

                    // Wenn die Fibu kein CustomConnect ist, dann setzen der Properties wie bisher
                    if ((_ExternFibu as CCustomConnect) == null)
                    {
                        // Plain accounting link: the record is written to the database first,
                        // unconditionally, and only then is the personal account updated, so a
                        // failed export below leaves the local save in place.
                        _ManagementDataObj.BLZ1 = uteBLZ1.Text;
                        _ManagementDataObj.BankKonto1 = uteKonto1.Text;
                        _ManagementDataObj.IBAN1 = uteIBAN1.Text;
                        _ManagementDataObj.BLZ2 = uteBLZ2.Text;
                        _ManagementDataObj.BankKonto2 = uteKonto2.Text;
                        _ManagementDataObj.IBAN2 = uteIBAN2.Text;
                        _ManagementDataObj.BIC1 = uteBic1.Text;
                        _ManagementDataObj.BIC2 = uteBic2.Text;
                        // The SEPA flag is stored as 1 for checked and 0 for unchecked; UpdateData
                        // maps only 1 back to checked.
                        _ManagementDataObj.SEPA = cbSEPA.Checked ? 1 : 0;

                        _ManagementDataObj.Save(this.Context.SystemContext.Data.DBContext.ConnStrUD);

                        if (bExportPk)
                        {
                            // Personenkonto extra aktualisieren, wenn bereits exportiert und exportierbar
                            Dralalio.UACommonUD.Konten.CPersonenkonto personenkonto = null;
                            switch (_ManagementDataObj.ManagementRoleModel)
                            {
                                case ManagementRoleModels.DEBITOR_ROLE:
                                    personenkonto = this.ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, UAManagement.CAbgleich.KontoTyp.Debitor);
                                    break;
                                case ManagementRoleModels.KREDITOR_ROLE:
                                    personenkonto = this.ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, UAManagement.CAbgleich.KontoTyp.Kreditor);
                                    break;
                            }

                            // The primary bank set goes into BLZ, BANKKONTO and IBAN without a
                            // suffix; the second set uses the "2" properties and BIC uses 1 and 2.
                            personenkonto.BLZ = _ManagementDataObj.BLZ1;
                            personenkonto.BANKKONTO = _ManagementDataObj.BankKonto1;
                            personenkonto.IBAN = _ManagementDataObj.IBAN1;
                            personenkonto.BLZ2 = _ManagementDataObj.BLZ2;
                            personenkonto.BANKKONTO2 = _ManagementDataObj.BankKonto2;
                            personenkonto.IBAN2 = _ManagementDataObj.IBAN2;
                            personenkonto.BIC1 = _ManagementDataObj.BIC1;
                            personenkonto.BIC2 = _ManagementDataObj.BIC2;
                            personenkonto.SEPA = _ManagementDataObj.SEPA;

                            // The account is edited in the accounting link even when single export
                            // is unavailable; the export itself happens only if CanExportSinglePK
                            // is true.
                            this.ExternFibu.Konten.Edit(personenkonto);
                            if (this.ExternFibu.CanExportSinglePK)
                            {
                                if (!this.ExternFibu.ExportSingle(personenkonto))
                                {
                                    System.Windows.Forms.MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                    else // andernfalls braucht es eventuelle ein Logging beim Export
                    {
                        // Custom-connect link: values are only copied here. Both the record save
                        // and the account Edit are deferred until the export decision below, so a
                        // failed export leaves database and account unchanged.
                        _ManagementDataObj.BLZ1 = uteBLZ1.Text;
                        _ManagementDataObj.BankKonto1 = uteKonto1.Text;
                        _ManagementDataObj.IBAN1 = uteIBAN1.Text;
                        _ManagementDataObj.BLZ2 = uteBLZ2.Text;
                        _ManagementDataObj.BankKonto2 = uteKonto2.Text;
                        _ManagementDataObj.IBAN2 = uteIBAN2.Text;
                        _ManagementDataObj.BIC1 = uteBic1.Text;
                        _ManagementDataObj.BIC2 = uteBic2.Text;
                        _ManagementDataObj.SEPA = cbSEPA.Checked ? 1 : 0;

                        
                        if (bExportPk)
                        {
                            // Personenkonto extra aktualisieren, wenn bereits exportiert und exportierbar
                            Dralalio.UACommonUD.Konten.CPersonenkonto personenkonto = null;
                            switch (_ManagementDataObj.ManagementRoleModel)
                            {
                                case ManagementRoleModels.DEBITOR_ROLE:
                                    personenkonto = this.ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, UAManagement.CAbgleich.KontoTyp.Debitor);
                                    break;
                                case ManagementRoleModels.KREDITOR_ROLE:
                                    personenkonto = this.ExternFibu.Konten.GetPersonenkonto(_ManagementDataObj.Nummer, UAManagement.CAbgleich.KontoTyp.Kreditor);
                                    break;
                            }

                            personenkonto.BLZ = _ManagementDataObj.BLZ1;
                            personenkonto.BANKKONTO = _ManagementDataObj.BankKonto1;
                            personenkonto.IBAN = _ManagementDataObj.IBAN1;
                            personenkonto.BLZ2 = _ManagementDataObj.BLZ2;
                            personenkonto.BANKKONTO2 = _ManagementDataObj.BankKonto2;
                            personenkonto.IBAN2 = _ManagementDataObj.IBAN2;
                            personenkonto.BIC1 = _ManagementDataObj.BIC1;
                            personenkonto.BIC2 = _ManagementDataObj.BIC2;
                            personenkonto.SEPA = _ManagementDataObj.SEPA;

                            // Only the DATEV connector gets the logged path, and only when its
                            // activation setting is on. Every other custom connector, or an
                            // inactive DATEV one, goes to the else branch.
                            CDatevConnectFibu datevConnect = ((this.ExternFibu as CCustomConnect).ICustomFib as CDatevConnectFibu);
                            if (datevConnect != null && this._Context.SystemContext.Data.DATEV_CONNECT_ISACTIVE)
                            {
                                // The ODBC connection to the UD database is held open for the
                                // whole export. Clearing the old error entries and reading the new
                                // ones both use it, which scopes the error report to this request.
                                using (var conn = new System.Data.Odbc.OdbcConnection(this._Context.SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conn.Open();
                                    // erst mal fehlerhafte Einträge der vorhin getätigten Requests entfernen
                                    DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)this._Context.SystemContext.Data.Fibu, datevConnect.DatevApiController.MandContext.Data.MandantNr, datevConnect.DatevApiController.MandContext.Data.Kanzlei, conn);
                                    if (this.ExternFibu.CanExportSinglePK)
                                    {
                                        try
                                        {
                                            // Successful export first saves the record, then edits
                                            // the account; on failure neither happens and the user
                                            // sees the logged errors instead.
                                            if (this.ExternFibu.ExportSingle(personenkonto))
                                            {
                                                _ManagementDataObj.Save(this.Context.SystemContext.Data.DBContext.ConnStrUD);
                                                this.ExternFibu.Konten.Edit(personenkonto);
                                            }
                                            else
                                            {
                                                string errmsg = "";
                                                // The log is searched by request type; the DATEV
                                                // connector logs a failed single account of either
                                                // kind as GetPersonenKonten.
                                                switch (_ManagementDataObj.ManagementRoleModel)
                                                {
                                                    case ManagementRoleModels.DEBITOR_ROLE:
                                                        errmsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, (int)this._Context.SystemContext.Data.Fibu, datevConnect.DatevApiController.MandContext.Data.MandantNr, datevConnect.DatevApiController.MandContext.Data.Kanzlei, conn);
                                                        break;
                                                    case ManagementRoleModels.KREDITOR_ROLE:
                                                        errmsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, (int)this._Context.SystemContext.Data.Fibu, datevConnect.DatevApiController.MandContext.Data.MandantNr, datevConnect.DatevApiController.MandContext.Data.Kanzlei, conn);
                                                        break;
                                                }
                                                // When the log holds no entry for this client number
                                                // and firm, a failed export shows no message at all.
                                                if (!String.IsNullOrWhiteSpace(errmsg))
                                                    DetailMessageBox.ShowSizable("Beim Exportieren des Personenkontos traten Fehler auf.", "DATEVconnect Export Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, errmsg, false); // bTooltipEnabled == false, weil Tooltip anstatt Details erscheinen
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any exception from export, saving or editing ends
                                            // here; whatever step threw, the later steps in the
                                            // try block are skipped.
                                            MessageBox.Show("Beim Exportieren des Personenkontos trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    else
                                    {
                                        // Without single export support the record and the account
                                        // are both updated locally, with nothing sent.
                                        _ManagementDataObj.Save(this.Context.SystemContext.Data.DBContext.ConnStrUD);
                                        this.ExternFibu.Konten.Edit(personenkonto);
                                    }
                                }
                            }
                            else
                            {
                                // Same rule as the DATEV path but without logging: save and edit
                                // only after a successful export, or directly when single export
                                // is unsupported.
                                if (this.ExternFibu.CanExportSinglePK)
                                {
                                    if (!this.ExternFibu.ExportSingle(personenkonto))
                                    {
                                        System.Windows.Forms.MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        _ManagementDataObj.Save(this.Context.SystemContext.Data.DBContext.ConnStrUD);
                                        this.ExternFibu.Konten.Edit(personenkonto);
                                    }
                                }
                                else
                                {
                                    _ManagementDataObj.Save(this.Context.SystemContext.Data.DBContext.ConnStrUD);
                                    this.ExternFibu.Konten.Edit(personenkonto);
                                }

                                
                            }
                        }
                    }


                    break;

                // Out-invoice role: the editors map to the client-level info in MandInfo, and only
                // the BLZ, account and IBAN pairs are copied. BIC and SEPA are not written in this
                // role.
                case ManagementRoleModels.OUT_INVOICE_ROLE:

                    _ManagementDataObj.MandInfo.BLZ1 = uteBLZ1.Text;
                    _ManagementDataObj.MandInfo.BankKonto1 = uteKonto1.Text;
                    _ManagementDataObj.MandInfo.IBAN1 = uteIBAN1.Text;
                    _ManagementDataObj.MandInfo.BLZ2 = uteBLZ2.Text;
                    _ManagementDataObj.MandInfo.BankKonto2 = uteKonto2.Text;
                    _ManagementDataObj.MandInfo.IBAN2 = uteIBAN2.Text;

                    // Persisting and refreshing the client info in the context happen only with
                    // bExportPk true; otherwise MandInfo changes stay in memory.
                    if (bExportPk)
                    {
                        _ManagementDataObj.MandInfo.SaveFibuInfo(this.Context.SystemContext.Data.DBContext.ConnStrUD);
                        this.Context.MandantContext.Data.UpdateManddantenInfo();
                    }
                    break;
            }
        }

        /// <summary>
        /// Raised instead of Save when the save-all setting is on; the subscriber decides what gets
        /// saved.
        /// </summary>
        internal event EventHandler<EventArgs> DoSaveAll;

        private void BankingInf_Load(object sender, EventArgs e)
        {
            // Icons are swapped only when scaling differs from 100 percent; for example a factor
            // of 1.5 replaces all seven button images, while 1.0 keeps the designer images.
            float fDpiFactor = CDPI_AwareHelper.GetDPIFactor(this);
            if (fDpiFactor != 1f)
            {
                CDPI_AwareHelper.SetIcon(fDpiFactor, butBLZSearch1, Dralalio.CDPI_AwareHelper.IconKey.Search);
                CDPI_AwareHelper.SetIcon(fDpiFactor, butIbanSearch1, Dralalio.CDPI_AwareHelper.IconKey.Calc);
                CDPI_AwareHelper.SetIcon(fDpiFactor, butBicSearch1, Dralalio.CDPI_AwareHelper.IconKey.Calc);
                CDPI_AwareHelper.SetIcon(fDpiFactor, butBLZSearch2, Dralalio.CDPI_AwareHelper.IconKey.Search);
                CDPI_AwareHelper.SetIcon(fDpiFactor, butIbanSearch2, Dralalio.CDPI_AwareHelper.IconKey.Calc);
                CDPI_AwareHelper.SetIcon(fDpiFactor, butBicSearch2, Dralalio.CDPI_AwareHelper.IconKey.Calc);
                CDPI_AwareHelper.SetIcon(fDpiFactor, ubtn_Save, Dralalio.CDPI_AwareHelper.IconKey.Save);
            }
        }

        /// <summary>
        /// Order matters: the record is stored, the editors are filled, and only then is the
        /// validator reset. That way validation state from the previous record is cleared after the
        /// new texts are in place. A null md clears and disables the form.
        /// </summary>
        internal void UpdateData(ManagementData md)
        {
            _ManagementDataObj = md;
            UpdateData();
            if (_Validator != null)
                _Validator.ResetValidator();
        }

        void UpdateData()
        {
            // A record counts as loaded only with Nummer above zero; a record with Nummer 0 is
            // treated like null and the form is cleared.
            if (_ManagementDataObj != null && _ManagementDataObj.Nummer > 0)
            {
                // Layout is suspended while up to eight editors change, so the control lays itself
                // out once at ResumeLayout.
                this.SuspendLayout();
                this.Enabled = true;
                switch (_ManagementDataObj.ManagementRoleModel)
                {
                    case ManagementRoleModels.KREDITOR_ROLE:
                    case ManagementRoleModels.DEBITOR_ROLE:
                        uteBLZ1.Text = _ManagementDataObj.BLZ1;
                        uteKonto1.Text = _ManagementDataObj.BankKonto1;
                        uteIBAN1.Text = _ManagementDataObj.IBAN1;
                        uteBLZ2.Text = _ManagementDataObj.BLZ2;
                        uteKonto2.Text = _ManagementDataObj.BankKonto2;
                        uteIBAN2.Text = _ManagementDataObj.IBAN2;
                        uteBic1.Text = _ManagementDataObj.BIC1;
                        uteBic2.Text = _ManagementDataObj.BIC2;

                        SetVisibilityFromManagmentRoleModel(_ManagementDataObj.ManagementRoleModel);
                        // Any stored SEPA value other than 1, such as 0 or 2, shows as unchecked.
                        cbSEPA.Checked = _ManagementDataObj.SEPA == 1 ? true : false;
                        break;


                    case ManagementRoleModels.OUT_INVOICE_ROLE:

                        // For out-invoice the bank sets come from MandInfo, but the BIC editors
                        // are still filled from the record; SetVisibilityFromManagmentRoleModel
                        // hides those editors in this role. cbSEPA keeps its previous state.
                        uteBLZ1.Text = _ManagementDataObj.MandInfo.BLZ1;
                        uteKonto1.Text = _ManagementDataObj.MandInfo.BankKonto1;
                        uteIBAN1.Text = _ManagementDataObj.MandInfo.IBAN1;
                        uteBLZ2.Text = _ManagementDataObj.MandInfo.BLZ2;
                        uteKonto2.Text = _ManagementDataObj.MandInfo.BankKonto2;
                        uteIBAN2.Text = _ManagementDataObj.MandInfo.IBAN2;
                        uteBic1.Text = _ManagementDataObj.BIC1;
                        uteBic2.Text = _ManagementDataObj.BIC2;

                        SetVisibilityFromManagmentRoleModel(_ManagementDataObj.ManagementRoleModel);
                        break;
                }
                this.ResumeLayout();
            }
            else
            {
                // With no record, visibility falls back to the ManagementRoleModel property; with
                // a record of Nummer 0, that record's role is used.
                SetVisibilityFromManagmentRoleModel(_ManagementDataObj != null ? _ManagementDataObj.ManagementRoleModel : _ManagementRoleModel);
                this.Enabled = false;
                ClearForm();
            }
        }

        /// <summary>
        /// The parameter shadows the field of the same name, so every check below uses the passed
        /// role. BIC controls are hidden only for OUT_INVOICE_ROLE.
        /// </summary>
        void SetVisibilityFromManagmentRoleModel(ManagementRoleModels _ManagementRoleModel)
        {
            SetVisiblityBic12(!(_ManagementRoleModel == ManagementRoleModels.OUT_INVOICE_ROLE));
            // The SEPA box is shown only for a creditor role, and only when the product is not
            // registered or neither an OEM type nor the LOGA accounting system is configured. For
            // example: registered, OEM NONE, other accounting system, creditor role means visible;
            // the same with a debitor role means hidden.
            if (SuccessfullRegistered && this.Context.SystemContext.Data.OEM != UAManagement.OEM_TYPE.NONE)
            {
                cbSEPA.Visible = false;
            }
            else if (this.SuccessfullRegistered && this.Context.SystemContext.Data.Fibu == Dralalio.Context.FIBU.LOGA)
            {
                cbSEPA.Visible = false;
            }            
            else if (_ManagementRoleModel == ManagementRoleModels.DEBITOR_ROLE)
            {
                cbSEPA.Visible = false;
            }
            else if (_ManagementRoleModel == ManagementRoleModels.KREDITOR_ROLE)
            {
                cbSEPA.Visible = true;
            }
            else 
                cbSEPA.Visible = false;
        }

        /// <summary>
        /// Shows or hides the BIC editor, label and search button of both sets together.
        /// </summary>
        public void SetVisiblityBic12(bool bVisible) 
        {
            butBicSearch1.Visible = bVisible;
            ultraLabel1.Visible = bVisible;
            uteBic1.Visible = bVisible;

            butBicSearch2.Visible = bVisible;
            ultraLabel2.Visible = bVisible;
            uteBic2.Visible = bVisible;
        }


        /// <summary>
        /// Empties all eight editors and unchecks SEPA; the control's Enabled state and the
        /// validator are left as they are.
        /// </summary>
        void ClearForm()
        {
            this.SuspendLayout();
            uteBLZ1.Text = string.Empty;
            uteKonto1.Text = string.Empty;
            uteIBAN1.Text = string.Empty;
            uteBLZ2.Text = string.Empty;
            uteKonto2.Text = string.Empty;
            uteIBAN2.Text = string.Empty;
            uteBic1.Text = string.Empty;
            uteBic2.Text = string.Empty;
            
            this.cbSEPA.Checked = false;

            this.ResumeLayout();
        }

        private void uteBLZ1_TextChanged(object sender, EventArgs e)
        {
        }

        private void uteKonto1_TextChanged(object sender, EventArgs e)
        {
        }

        private void uteIBAN1_TextChanged(object sender, EventArgs e)
        {
        }

        private void uteBLZ2_TextChanged(object sender, EventArgs e)
        {
        }

        private void uteKonto2_TextChanged(object sender, EventArgs e)
        {
        }

        private void uteIBAN2_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the bank code lookup dialog on blz.txt in the sync directory; only on OK is the
        /// chosen BLZ copied into the first set.
        /// </summary>
        private void butBLZSearch1_Click(object sender, EventArgs e)
        {
            BlzIban bb = new Common.Dlg.BlzIban(new FileInfo(Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if (bb.ShowDialog() == DialogResult.OK)
            {
                uteBLZ1.Text = bb.BLZ;
            }
        }

        /// <summary>
        /// Uses the same lookup dialog but takes its BIC for the first set; the BLZ editor is not
        /// changed.
        /// </summary>
        private void butBicSearch1_Click(object sender, EventArgs e)
        {
            BlzIban bb = new Common.Dlg.BlzIban(new FileInfo(Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if (bb.ShowDialog() == DialogResult.OK)
            {
                uteBic1.Text = bb.BIC;
            }
        }

        /// <summary>
        /// Both inputs must be non-empty; whitespace-only text passes these checks. The result of
        /// BuildIbanDE overwrites any IBAN already in the first set.
        /// </summary>
        private void butIbanSearch1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(uteBLZ1.Text))
            {
                MessageBox.Show("Fehlende BLZ!", "Iban-Berechnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(uteKonto1.Text))
            {
                MessageBox.Show("Fehlende Kontonummer!", "Iban-Berechnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            uteIBAN1.Text = Iban_Func.BuildIbanDE(uteBLZ1.Text, uteKonto1.Text);
        }

        private void uteBLZ1_Validating(object sender, CancelEventArgs e)
        {

        }

        private void uteBLZ2_Validating(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Handler of the second set's BLZ search button; copies the selected BLZ into uteBLZ2.
        /// </summary>
        private void ultraButton3_Click(object sender, EventArgs e)
        {
            BlzIban bb = new Common.Dlg.BlzIban(new FileInfo(Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if (bb.ShowDialog() == DialogResult.OK)
            {
                uteBLZ2.Text = bb.BLZ;
            }
        }

        private void ultraButton4_Click(object sender, EventArgs e)
        {
            BlzIban bb = new Common.Dlg.BlzIban(new FileInfo(Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if (bb.ShowDialog() == DialogResult.OK)
            {
                uteBic2.Text = bb.BIC;
            }
        }

        /// <summary>
        /// Mirrors the first set's IBAN calculation for the second bank set, overwriting uteIBAN2.
        /// </summary>
        private void butIbanSearch2_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(uteBLZ2.Text))
            {
                MessageBox.Show("Fehlende BLZ!", "Iban-Berechnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(uteKonto2.Text))
            {
                MessageBox.Show("Fehlende Kontonummer!", "Iban-Berechnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            uteIBAN2.Text = Iban_Func.BuildIbanDE(uteBLZ2.Text, uteKonto2.Text);
        }

        /// <summary>
        /// Handler of the second set's BIC search button; copies the selected BIC into uteBic2.
        /// </summary>
        private void butBic2_Click(object sender, EventArgs e)
        {
            BlzIban bb = new Common.Dlg.BlzIban(new FileInfo(Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if (bb.ShowDialog() == DialogResult.OK)
            {
                uteBic2.Text = bb.BIC;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are released by the
            // base class through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            this.ubtn_Save = new Infragistics.Win.Misc.UltraButton();
            this.ulKonto2 = new Infragistics.Win.Misc.UltraLabel();
            this.uteKonto2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulIBAN2 = new Infragistics.Win.Misc.UltraLabel();
            this.uteIBAN2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBLZ2 = new Infragistics.Win.Misc.UltraLabel();
            this.uteBLZ2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulIBAN1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteIBAN1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulKonto1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteKonto1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBLZ1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteBLZ1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteBic1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.uteBic2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.butBLZSearch1 = new Infragistics.Win.Misc.UltraButton();
            this.butIbanSearch1 = new Infragistics.Win.Misc.UltraButton();
            this.butBicSearch1 = new Infragistics.Win.Misc.UltraButton();
            this.butBLZSearch2 = new Infragistics.Win.Misc.UltraButton();
            this.butIbanSearch2 = new Infragistics.Win.Misc.UltraButton();
            this.butBicSearch2 = new Infragistics.Win.Misc.UltraButton();
            this.cbSEPA = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uteKonto2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteIBAN2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBLZ2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteIBAN1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKonto1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBLZ1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBic2)).BeginInit();
            this.SuspendLayout();
            // 
            // ubtn_Save
            // 
            appearance13.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.Save16;
            appearance13.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance13.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubtn_Save.Appearance = appearance13;
            this.ubtn_Save.Location = new System.Drawing.Point(133, 293);
            this.ubtn_Save.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.ubtn_Save.Name = "ubtn_Save";
            this.ubtn_Save.Size = new System.Drawing.Size(27, 28);
            this.ubtn_Save.TabIndex = 15;
            this.ubtn_Save.Click += new System.EventHandler(this.ubtn_Save_Click);
            // 
            // ulKonto2
            // 
            appearance14.TextHAlignAsString = "Right";
            this.ulKonto2.Appearance = appearance14;
            this.ulKonto2.Location = new System.Drawing.Point(3, 163);
            this.ulKonto2.Name = "ulKonto2";
            this.ulKonto2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulKonto2.Size = new System.Drawing.Size(49, 15);
            this.ulKonto2.TabIndex = 11;
            this.ulKonto2.Text = "Konto 2:";
            // 
            // uteKonto2
            // 
            this.uteKonto2.Location = new System.Drawing.Point(66, 159);
            this.uteKonto2.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteKonto2.MaxLength = 64;
            this.uteKonto2.Name = "uteKonto2";
            this.uteKonto2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteKonto2.Size = new System.Drawing.Size(190, 21);
            this.uteKonto2.TabIndex = 9;
            this.uteKonto2.TextChanged += new System.EventHandler(this.uteKonto2_TextChanged);
            // 
            // ulIBAN2
            // 
            appearance15.TextHAlignAsString = "Right";
            this.ulIBAN2.Appearance = appearance15;
            this.ulIBAN2.Location = new System.Drawing.Point(3, 191);
            this.ulIBAN2.Name = "ulIBAN2";
            this.ulIBAN2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulIBAN2.Size = new System.Drawing.Size(49, 15);
            this.ulIBAN2.TabIndex = 12;
            this.ulIBAN2.Text = "IBAN 2:";
            // 
            // uteIBAN2
            // 
            this.uteIBAN2.Location = new System.Drawing.Point(66, 187);
            this.uteIBAN2.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteIBAN2.MaxLength = 64;
            this.uteIBAN2.Name = "uteIBAN2";
            this.uteIBAN2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteIBAN2.Size = new System.Drawing.Size(190, 21);
            this.uteIBAN2.TabIndex = 10;
            this.uteIBAN2.TextChanged += new System.EventHandler(this.uteIBAN2_TextChanged);
            // 
            // ulBLZ2
            // 
            appearance16.TextHAlignAsString = "Right";
            this.ulBLZ2.Appearance = appearance16;
            this.ulBLZ2.Location = new System.Drawing.Point(3, 135);
            this.ulBLZ2.Name = "ulBLZ2";
            this.ulBLZ2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulBLZ2.Size = new System.Drawing.Size(49, 15);
            this.ulBLZ2.TabIndex = 10;
            this.ulBLZ2.Text = "BLZ 2:";
            // 
            // uteBLZ2
            // 
            this.uteBLZ2.Location = new System.Drawing.Point(66, 131);
            this.uteBLZ2.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteBLZ2.MaxLength = 64;
            this.uteBLZ2.Name = "uteBLZ2";
            this.uteBLZ2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteBLZ2.Size = new System.Drawing.Size(190, 21);
            this.uteBLZ2.TabIndex = 7;
            this.uteBLZ2.TextChanged += new System.EventHandler(this.uteBLZ2_TextChanged);
            this.uteBLZ2.Validating += new System.ComponentModel.CancelEventHandler(this.uteBLZ2_Validating);
            // 
            // ulIBAN1
            // 
            appearance17.TextHAlignAsString = "Right";
            this.ulIBAN1.Appearance = appearance17;
            this.ulIBAN1.Location = new System.Drawing.Point(3, 79);
            this.ulIBAN1.Name = "ulIBAN1";
            this.ulIBAN1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulIBAN1.Size = new System.Drawing.Size(49, 15);
            this.ulIBAN1.TabIndex = 9;
            this.ulIBAN1.Text = "IBAN 1:";
            // 
            // uteIBAN1
            // 
            this.uteIBAN1.Location = new System.Drawing.Point(66, 75);
            this.uteIBAN1.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteIBAN1.MaxLength = 64;
            this.uteIBAN1.Name = "uteIBAN1";
            this.uteIBAN1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteIBAN1.Size = new System.Drawing.Size(190, 21);
            this.uteIBAN1.TabIndex = 3;
            this.uteIBAN1.TextChanged += new System.EventHandler(this.uteIBAN1_TextChanged);
            // 
            // ulKonto1
            // 
            appearance18.TextHAlignAsString = "Right";
            this.ulKonto1.Appearance = appearance18;
            this.ulKonto1.Location = new System.Drawing.Point(3, 51);
            this.ulKonto1.Name = "ulKonto1";
            this.ulKonto1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulKonto1.Size = new System.Drawing.Size(49, 15);
            this.ulKonto1.TabIndex = 8;
            this.ulKonto1.Text = "Konto 1:";
            // 
            // uteKonto1
            // 
            this.uteKonto1.Location = new System.Drawing.Point(66, 47);
            this.uteKonto1.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteKonto1.MaxLength = 64;
            this.uteKonto1.Name = "uteKonto1";
            this.uteKonto1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteKonto1.Size = new System.Drawing.Size(190, 21);
            this.uteKonto1.TabIndex = 2;
            this.uteKonto1.TextChanged += new System.EventHandler(this.uteKonto1_TextChanged);
            // 
            // ulBLZ1
            // 
            appearance19.TextHAlignAsString = "Right";
            this.ulBLZ1.Appearance = appearance19;
            this.ulBLZ1.Location = new System.Drawing.Point(3, 23);
            this.ulBLZ1.Name = "ulBLZ1";
            this.ulBLZ1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulBLZ1.Size = new System.Drawing.Size(49, 15);
            this.ulBLZ1.TabIndex = 7;
            this.ulBLZ1.Text = "BLZ 1:";
            // 
            // uteBLZ1
            // 
            this.uteBLZ1.Location = new System.Drawing.Point(66, 19);
            this.uteBLZ1.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteBLZ1.MaxLength = 64;
            this.uteBLZ1.Name = "uteBLZ1";
            this.uteBLZ1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteBLZ1.Size = new System.Drawing.Size(190, 21);
            this.uteBLZ1.TabIndex = 0;
            this.uteBLZ1.TextChanged += new System.EventHandler(this.uteBLZ1_TextChanged);
            this.uteBLZ1.Validating += new System.ComponentModel.CancelEventHandler(this.uteBLZ1_Validating);
            // 
            // uteBic1
            // 
            this.uteBic1.Location = new System.Drawing.Point(66, 103);
            this.uteBic1.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteBic1.MaxLength = 64;
            this.uteBic1.Name = "uteBic1";
            this.uteBic1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteBic1.Size = new System.Drawing.Size(190, 21);
            this.uteBic1.TabIndex = 5;
            this.uteBic1.TextChanged += new System.EventHandler(this.uteIBAN2_TextChanged);
            // 
            // ultraLabel1
            // 
            appearance20.TextHAlignAsString = "Right";
            this.ultraLabel1.Appearance = appearance20;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 107);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel1.Size = new System.Drawing.Size(49, 15);
            this.ultraLabel1.TabIndex = 12;
            this.ultraLabel1.Text = "BIC 1:";
            // 
            // uteBic2
            // 
            this.uteBic2.Location = new System.Drawing.Point(66, 215);
            this.uteBic2.Margin = new System.Windows.Forms.Padding(3, 4, 10, 3);
            this.uteBic2.MaxLength = 64;
            this.uteBic2.Name = "uteBic2";
            this.uteBic2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.uteBic2.Size = new System.Drawing.Size(190, 21);
            this.uteBic2.TabIndex = 12;
            this.uteBic2.TextChanged += new System.EventHandler(this.uteIBAN2_TextChanged);
            // 
            // ultraLabel2
            // 
            appearance21.TextHAlignAsString = "Right";
            this.ultraLabel2.Appearance = appearance21;
            this.ultraLabel2.Location = new System.Drawing.Point(3, 219);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel2.Size = new System.Drawing.Size(49, 15);
            this.ultraLabel2.TabIndex = 12;
            this.ultraLabel2.Text = "BIC 2:";
            // 
            // butBLZSearch1
            // 
            appearance22.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.icon31;
            appearance22.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance22.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butBLZSearch1.Appearance = appearance22;
            this.butBLZSearch1.Location = new System.Drawing.Point(259, 19);
            this.butBLZSearch1.Name = "butBLZSearch1";
            this.butBLZSearch1.Size = new System.Drawing.Size(24, 24);
            this.butBLZSearch1.TabIndex = 1;
            this.butBLZSearch1.Click += new System.EventHandler(this.butBLZSearch1_Click);
            // 
            // butIbanSearch1
            // 
            appearance23.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.CalculatorHS;
            appearance23.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance23.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butIbanSearch1.Appearance = appearance23;
            this.butIbanSearch1.Location = new System.Drawing.Point(259, 75);
            this.butIbanSearch1.Name = "butIbanSearch1";
            this.butIbanSearch1.Size = new System.Drawing.Size(24, 24);
            this.butIbanSearch1.TabIndex = 4;
            this.butIbanSearch1.Click += new System.EventHandler(this.butIbanSearch1_Click);
            // 
            // butBicSearch1
            // 
            appearance24.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.icon31;
            appearance24.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance24.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butBicSearch1.Appearance = appearance24;
            this.butBicSearch1.Location = new System.Drawing.Point(259, 103);
            this.butBicSearch1.Name = "butBicSearch1";
            this.butBicSearch1.Size = new System.Drawing.Size(24, 24);
            this.butBicSearch1.TabIndex = 6;
            this.butBicSearch1.Click += new System.EventHandler(this.butBicSearch1_Click);
            // 
            // butBLZSearch2
            // 
            appearance25.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.icon31;
            appearance25.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance25.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butBLZSearch2.Appearance = appearance25;
            this.butBLZSearch2.Location = new System.Drawing.Point(259, 131);
            this.butBLZSearch2.Name = "butBLZSearch2";
            this.butBLZSearch2.Size = new System.Drawing.Size(24, 24);
            this.butBLZSearch2.TabIndex = 8;
            this.butBLZSearch2.Click += new System.EventHandler(this.ultraButton3_Click);
            // 
            // butIbanSearch2
            // 
            appearance26.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.CalculatorHS;
            appearance26.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance26.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butIbanSearch2.Appearance = appearance26;
            this.butIbanSearch2.Location = new System.Drawing.Point(259, 187);
            this.butIbanSearch2.Name = "butIbanSearch2";
            this.butIbanSearch2.Size = new System.Drawing.Size(24, 24);
            this.butIbanSearch2.TabIndex = 11;
            this.butIbanSearch2.Click += new System.EventHandler(this.butIbanSearch2_Click);
            // 
            // butBicSearch2
            // 
            appearance27.Image = global::Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.icon31;
            appearance27.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance27.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.butBicSearch2.Appearance = appearance27;
            this.butBicSearch2.Location = new System.Drawing.Point(259, 215);
            this.butBicSearch2.Name = "butBicSearch2";
            this.butBicSearch2.Size = new System.Drawing.Size(24, 24);
            this.butBicSearch2.TabIndex = 13;
            this.butBicSearch2.Click += new System.EventHandler(this.butBic2_Click);
            // 
            // cbSEPA
            // 
            this.cbSEPA.AutoSize = true;
            this.cbSEPA.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbSEPA.Location = new System.Drawing.Point(68, 246);
            this.cbSEPA.Name = "cbSEPA";
            this.cbSEPA.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cbSEPA.Size = new System.Drawing.Size(96, 17);
            this.cbSEPA.TabIndex = 14;
            this.cbSEPA.Text = "SEPA-Transfer";
            this.cbSEPA.UseVisualStyleBackColor = true;
            // 
            // BankingInf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.cbSEPA);
            this.Controls.Add(this.butBicSearch1);
            this.Controls.Add(this.butIbanSearch2);
            this.Controls.Add(this.butIbanSearch1);
            this.Controls.Add(this.butBicSearch2);
            this.Controls.Add(this.butBLZSearch2);
            this.Controls.Add(this.butBLZSearch1);
            this.Controls.Add(this.ubtn_Save);
            this.Controls.Add(this.ulBLZ1);
            this.Controls.Add(this.uteBLZ1);
            this.Controls.Add(this.ulKonto1);
            this.Controls.Add(this.uteKonto1);
            this.Controls.Add(this.ulIBAN1);
            this.Controls.Add(this.uteIBAN1);
            this.Controls.Add(this.ulBLZ2);
            this.Controls.Add(this.uteBLZ2);
            this.Controls.Add(this.ulKonto2);
            this.Controls.Add(this.uteKonto2);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ulIBAN2);
            this.Controls.Add(this.uteBic2);
            this.Controls.Add(this.uteBic1);
            this.Controls.Add(this.uteIBAN2);
            this.Name = "BankingInf";
            this.Size = new System.Drawing.Size(327, 415);
            this.Load += new System.EventHandler(this.BankingInf_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteKonto2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteIBAN2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBLZ2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteIBAN1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKonto1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBLZ1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBic2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
