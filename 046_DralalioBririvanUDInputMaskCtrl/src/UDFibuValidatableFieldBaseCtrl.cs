/*
 * Adapts OCR support to field components that implement IFieldBaseGUI. During registration, each
 * OCR transmitter control of a field is mapped to that field and to its index key. OCR text then
 * goes into the field's index instead of the control's Text, and the field's index is read back
 * for that key. The mapping must exist before any OCR call. Looking up an unregistered control
 * throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dralalio.Felder.Interfaces;
using Dralalio.Controls;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class UDFibuValidatableFieldBaseCtrl : UDFibuValidatableCtrl
    {
        /// <summary>
        /// Pairs a transmitter entry, which holds the control, index key and OCR type, with the
        /// field that owns it.
        /// </summary>
        private struct ControlContext
        {
            public TransmitterCtrl TransInfo;
            public IFieldBaseGUI FieldBaseGUI;
        }
        private Dictionary<Control, ControlContext> _GuiCtrlToFieldBaseMap = new Dictionary<Control, ControlContext>();

        protected override void RegisterEvents(Control ctrl, bool adding)
        {
            // Controls that do not implement IFieldBaseGUI are not registered.
            if (ctrl is IFieldBaseGUI)
                RegisterEvents(ctrl as IFieldBaseGUI, adding);
        }

        protected void RegisterEvents(IFieldBaseGUI fb, bool adding)
        {
            if(fb is ITransmitterSupport)
            {
                TransmitterCtrl[] ctrls = (fb as ITransmitterSupport).GetOcrTransmitterCtrls();
                foreach(TransmitterCtrl tc in ctrls)
                {
                    ControlContext cc = new ControlContext();
                    cc.TransInfo = tc;
                    cc.FieldBaseGUI = fb;

                    // Add throws ArgumentException if a control is registered twice without being
                    // removed in between.
                    if (adding)
                        _GuiCtrlToFieldBaseMap.Add(tc.Ctrl, cc);
                    else
                        _GuiCtrlToFieldBaseMap.Remove(tc.Ctrl);
                    
                    // The base call is not virtual, so each transmitter control gets the inherited
                    // registration without passing back through this override's IFieldBaseGUI
                    // check.
                    base.RegisterEvents(tc.Ctrl, adding);
                }
            }
        }

        #region OCR Support mit FieldBase
        public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
        {
            ControlContext cc = _GuiCtrlToFieldBaseMap[ctrl];
            Dictionary<string, string> idx = new Dictionary<string, string>();
            // Unlike the base version, the multi-line text keeps its line breaks here. Only the
            // entry for this control's index key is passed.
            idx.Add(cc.TransInfo.IndexKey, args.MultiLineText);
            cc.FieldBaseGUI.SetIndex(idx); 
        }

        public override string GetOCRCtrlTag(Control ctrl)
        {
            ControlContext cc = _GuiCtrlToFieldBaseMap[ctrl];

            string ocrTag = "";

            // Konto and Umsatz both map to "UMSATZ", and every listed date type maps to "DATUM".
            // Any other type gives an empty tag.
            switch(cc.TransInfo.OCRType)
            {
                case FieldType.Konto:
                case FieldType.Umsatz:
                    ocrTag = "UMSATZ";
                    break;
               
                case FieldType.Datum:
                case FieldType.DatumFaellig:
                case FieldType.DatumFreigabe:
                case FieldType.LeistungsDatum:
                case FieldType.RechnungsDatum:
                case FieldType.ZahlungsDatum:
                    ocrTag = "DATUM";
                    break;
            }

            return ocrTag;
        }

        public override string GetOCRCtrlText(Control ctrl)
        {
            ControlContext cc = _GuiCtrlToFieldBaseMap[ctrl];
            Dictionary<string,string> idx = cc.FieldBaseGUI.GetIndex();
            // This throws KeyNotFoundException if the field's index has no entry for the key.
            return idx[cc.TransInfo.IndexKey];
        }
        #endregion
    }
}
