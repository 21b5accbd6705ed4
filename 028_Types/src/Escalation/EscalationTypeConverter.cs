/*
 * WPF binding converter that maps the escalation type strings NOTIFY and FETCHBACK to German
 * display labels; any other value gives an empty string, and ConvertBack returns the value
 * unchanged.
 */
using System;
using System.Windows.Data;

namespace Types.Escalation
{
    public class EscalationTypeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ret = string.Empty;
            // value.ToString() is called directly, so a null value throws here.
            switch (value.ToString())
            {
                case "NOTIFY":
                    ret = "Benachrichtigung";
                    break;
                case "FETCHBACK":
                    ret = "Vorgangsabbruch";
                    break;
                default:
                    break;
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
