/*
 * Adapters behind IOCRText2Ctrl copy a text string into a control's Text property and read it
 * back. OcrText2UAUmsatz and OcrText2UADateTime each accept only one control type, while
 * OcrText2Text accepts any WinForms Control. For a null or mismatched object, Text2Ctrl does
 * nothing and Ctrl2Text returns string.Empty. TransmitterCtrl pairs a control with its field type,
 * highlight settings and index key.
 */
namespace Dralalio.Felder.Interfaces
{
    public class OcrText2UAUmsatz : IOCRText2Ctrl        
    {
        /// <summary>
        /// The is-test is false for null, so null or any non-CCalcEditor object is ignored without
        /// error.
        /// </summary>
        public void Text2Ctrl(object o, string sText)
        {
            if (o is UACommonUD.Felder.Controls.CCalcEditor)
            {
                UACommonUD.Felder.Controls.CCalcEditor ce = o as UACommonUD.Felder.Controls.CCalcEditor;
                ((System.Windows.Forms.Control)ce).Text = sText;
            }
        }

        public string Ctrl2Text(object transmitter)
        {
            // Returns string.Empty rather than null for null or any other type, so callers need no
            // null check.
            if(transmitter is UACommonUD.Felder.Controls.CCalcEditor)
            {
                UACommonUD.Felder.Controls.CCalcEditor ce = transmitter as UACommonUD.Felder.Controls.CCalcEditor;
                return ((System.Windows.Forms.Control)ce).Text;
            }
            else return string.Empty;
        }
    }

    public class OcrText2UADateTime : IOCRText2Ctrl 
    {
        public void Text2Ctrl(object o, string sText)
        {
            // The text is assigned as given, with no date parsing here.
            if (o is UACommonUD.Felder.Controls.ErfassUltraCalendarCombo)
            {
                UACommonUD.Felder.Controls.ErfassUltraCalendarCombo eucc = o as UACommonUD.Felder.Controls.ErfassUltraCalendarCombo;
                ((System.Windows.Forms.Control)eucc).Text = sText;
            }
        }

        public string Ctrl2Text(object transmitter)
        {
            if (transmitter is UACommonUD.Felder.Controls.ErfassUltraCalendarCombo)
            {
                UACommonUD.Felder.Controls.ErfassUltraCalendarCombo eucc = transmitter as UACommonUD.Felder.Controls.ErfassUltraCalendarCombo;
                return ((System.Windows.Forms.Control)eucc).Text;
            }            
            else return string.Empty;
        }
    }

    public class OcrText2Text : IOCRText2Ctrl
    {
        public void Text2Ctrl(object o, string sText)
        {
            // Matches any Control subclass, including the editor types that the two adapters above
            // handle.
            if (o is System.Windows.Forms.Control)
            {
                (o as System.Windows.Forms.Control).Text = sText;
            }
        }

        public string Ctrl2Text(object transmitter)
        {
            if (transmitter is System.Windows.Forms.Control)
                return (transmitter as System.Windows.Forms.Control).Text;
            else return string.Empty;
        }
    }

    /// <summary>
    /// Has no constructor or validation; callers fill the public fields directly.
    /// </summary>
    public class TransmitterCtrl    
    {
        public System.Windows.Forms.Control Ctrl;       
        public UACommonUD.FieldType OCRType;
        public HighlightSetting HighlightSettings;
        public string IndexKey;
    };
}
