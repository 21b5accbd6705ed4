// Missing own type: shows the time after which an escalation level fires
// (ESCALATIONTICKS, ticks counted from the job's creation, see Escalationlevel) as German text,
// like EscalationTypeConverter next to it in Types.Escalation. Only the escalation service calls it.
using System;
using System.Collections.Generic;

namespace Types.Escalation
{
    /// <summary>
    /// Ticks to e.g. "2 Tage 3 Stunden 15 Minuten"; zero or an unreadable value gives an empty string.
    /// Same call form as a WPF value converter; the service has no WPF, so the interface is not named.
    /// </summary>
    public class EscalationElapsedTimeConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            long ticks;
            if (value == null || !long.TryParse(value.ToString(), out ticks) || ticks <= 0)
                return string.Empty;

            TimeSpan span = TimeSpan.FromTicks(ticks);
            List<string> parts = new List<string>();
            if (span.Days > 0)
                parts.Add(span.Days == 1 ? "1 Tag" : span.Days + " Tage");
            if (span.Hours > 0)
                parts.Add(span.Hours == 1 ? "1 Stunde" : span.Hours + " Stunden");
            if (span.Minutes > 0)
                parts.Add(span.Minutes == 1 ? "1 Minute" : span.Minutes + " Minuten");
            if (parts.Count == 0)
                parts.Add(span.Seconds == 1 ? "1 Sekunde" : span.Seconds + " Sekunden");
            return string.Join(" ", parts);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values are passed back unchanged, as in EscalationTypeConverter.
            return value;
        }
    }
}
