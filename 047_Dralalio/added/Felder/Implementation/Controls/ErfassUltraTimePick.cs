// Own code that the tree lacks: the date field of the input masks (ErfassungCtrlUltra in 009, the
// capture masks in 044/046, the OCR transmitter in 045) in namespace
// Dralalio.Felder.Implementation.Controls. The masks read and write the date as text
// ("dd.MM.yyyy", as OCR delivers it) and an empty text means no date; the editor itself is the
// Infragistics date editor (stand-in over DateTimePicker).
using System;
using System.Globalization;
using Infragistics.Win.UltraWinEditors;

namespace Dralalio.Felder.Implementation.Controls
{
    public class ErfassUltraTimePick : UltraDateTimeEditor
    {
        private static readonly string[] InputFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "ddMMyyyy", "ddMMyy", "yyyy-MM-dd" };
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");

        public ErfassUltraTimePick()
        {
            Nullable = true;
            FormatString = "dd.MM.yyyy";
        }

        /// <summary>The date as text in FormatString; "" when no date is set. Setting text that is
        /// no date (or "") clears the date.</summary>
        public override string Text
        {
            get
            {
                object v = Value;
                return v == null ? string.Empty : ((DateTime)v).ToString(string.IsNullOrEmpty(FormatString) ? "dd.MM.yyyy" : FormatString, German);
            }
            set
            {
                DateTime d;
                string s = value == null ? string.Empty : value.Trim();
                if (s.Length > 0 && (DateTime.TryParseExact(s, InputFormats, German, DateTimeStyles.None, out d) || DateTime.TryParse(s, German, DateTimeStyles.None, out d)))
                    Value = d;
                else
                    Value = null;
            }
        }
    }
}
