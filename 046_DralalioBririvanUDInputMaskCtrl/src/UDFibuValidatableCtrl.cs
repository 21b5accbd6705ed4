/*
 * Adds field validation and OCR text entry to an OCR transmitter control. Assigning a non-null
 * ExternFibu creates the validator manager once and registers the child controls with limits taken
 * from the mandant and system context. Later calls that use the manager check ExternFibu first. A
 * mandant change updates the account number lengths. Incoming OCR text is written into the target
 * control, and that control's validator is then run.
 */
using System;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;
using Dralalio.Felder.Interfaces;
using Dralalio.Windows;
using Dralalio.Felder;
using Dralalio.Controls;
using ErfassungControlUltra;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using Dralalio.Felder.Resources;
using Dralalio.Globals;
using Dralalio.Ctrl;
using UAManagement;
using common_cs;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.IdxFieldValidation;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDFibuValidatableCtrl : UAOcrTransmitterCtrl
    {
        public CFibuValidatorManager ValidatorManager
        {
            get { return _ValidatorManager; }   
        }

        /// <summary>
        /// The flag is always stored, but it reaches the manager only while an ExternFibu is set.
        /// Otherwise RegisterValidators passes it on when an ExternFibu is assigned later.
        /// </summary>
        public Boolean KontenNrValidation
        {
            get { return _KontenNrValidation; }
            set 
            { 
                _KontenNrValidation = value;

                if(_ExternFibu != null)
                    _ValidatorManager.KontenNrValidation = _KontenNrValidation; 
            }
        }

        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set 
            { 
                _ExternFibu = value;

                if (_ExternFibu != null)
                {
                    // The manager is built only on the first non-null assignment and is kept
                    // afterwards. Every non-null assignment still calls RegisterValidators again.
                    if(_ValidatorManager == null)
                        _ValidatorManager = new CFibuValidatorManager(_ExternFibu);

                    RegisterValidators();
                }
            }
        }

        /// <summary>
        /// This method needs an ExternFibu to have been assigned at least once, because the manager
        /// is created only then.
        /// </summary>
        public void UnregisterValidators()
        {
            _ValidatorManager.UnregisterControls();
        }

        /// <summary>
        /// Passes the current Controls collection to the manager, along with the PKTOLEN and
        /// SKTOLEN lengths, the UKNR setting, the booking text length, whether the DATEV version is
        /// above 4, and the VALLERA setting. It then sets the maximum account number length from
        /// the same two lengths.
        /// </summary>
        public void RegisterValidators()
        {
            _ValidatorManager.KontenNrValidation = _KontenNrValidation;

            int iTextMaxLen = Context.SystemContext.Data.GetBuTextLen();
            _ValidatorManager.RegisterUDInputMaskControls(Controls, true, true,
                                                          Context.MandantContext.Data.PKTOLEN,
                                                          Context.MandantContext.Data.SKTOLEN,
                                                          Context.SystemContext.Data.UKNR_InUse, iTextMaxLen,
                                                          Context.SystemContext.Data.DATEV_UO_Version > 4,
                                                          Context.SystemContext.Data.VALLERA);
            _ValidatorManager.UpdateMaxKontoNrLength(Context.MandantContext.Data.PKTOLEN, Context.MandantContext.Data.SKTOLEN);
        }

        protected IExternFibu _ExternFibu = null;
        private CFibuValidatorManager _ValidatorManager = null;
        protected Boolean _KontenNrValidation = false;

        public UDFibuValidatableCtrl()
        {
            // Subscribing in the constructor means account number limits follow every mandant
            // switch for the life of the control.
            MandantChanged += new EventHandler<EventArgs>(UDFibuValidatableCtrl_MandantChanged);
        }

        private void UDFibuValidatableCtrl_MandantChanged(object sender, EventArgs e)
        { 
            // Without an ExternFibu there is no manager whose lengths need updating.
            if (_ExternFibu != null)
            {
                _ValidatorManager.UpdateMaxKontoNrLength(Context.MandantContext.Data.PKTOLEN, Context.MandantContext.Data.SKTOLEN);
            }
        }

        #region OCR Support ohne FieldBase
        public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
        {
            string ocrTag = string.Empty;
            // The control's Tag must be non-null here, because it is converted to a string to
            // choose how the text is taken.
            switch(ctrl.Tag.ToString())
            {
                case "Umsatz":
                case "Datum":
                case "Fälligkeit":
                    // Amount and date fields take the single-line OCR text as it comes.
                    ctrl.Text = args.Text;
                    break;
                default:
                    // All other fields take the multi-line text with line breaks turned into
                    // spaces, so "A" + NewLine + "B" becomes "A B".
                    ctrl.Text = args.MultiLineText.Replace(Environment.NewLine, " ");
                    break;
            }

            if (_ExternFibu != null)
            {
                // Controls that are not registered give null here and are not validated.
                CFieldValidatorStdCtrls fv = _ValidatorManager.GetFieldValidator(ctrl);
                if (fv != null)
                    fv.Validate();
            }
        }

        public void ResetValidator()
        {
            if (_ExternFibu != null)
                 _ValidatorManager.ResetValidator();
        }

        public void ValidateAllFields()
        {
            if (_ExternFibu != null)
                 _ValidatorManager.ValidateFields();
        }
        #endregion
    }
}
