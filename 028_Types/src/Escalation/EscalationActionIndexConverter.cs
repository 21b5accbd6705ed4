/*
 * WPF binding converter that shows an EscalationAction as its 1-based position within the
 * ObservableCollection passed as the converter parameter; converting back is not supported.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Types.Escalation
{
    public class EscalationActionIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<EscalationAction> lst = parameter as ObservableCollection<EscalationAction>;
            EscalationAction action = value as EscalationAction;
            // IndexOf gives -1 for an action not in the list, so that case shows 0, and the first
            // item shows 1.
            return lst.IndexOf(action) + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
