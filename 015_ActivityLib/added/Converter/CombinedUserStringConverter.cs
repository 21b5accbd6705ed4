// Added for the build: the converter the job designer (StartJobDesigner) uses to show a stored
// user recipient. Written from that caller: the value is the user's identity (the Kuerzel, as
// ArchivUser.Identity), the result the display text "[KZ] - Name" read from the archive
// database (CHelpers.GetCombinedUserString); an unknown user or an unreachable database shows the
// Kuerzel itself.
using System;
using System.Data.Odbc;
using System.Globalization;
using System.Windows.Data;
using common_cs;
using UAManagement.Context;

namespace ActivityLib.Converter
{
    public class CombinedUserStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string sKuerzel = value == null ? string.Empty : value.ToString();
            if (string.IsNullOrEmpty(sKuerzel))
            {
                return string.Empty;
            }
            try
            {
                CBaseSystemContext bsContext = new CBaseSystemContext(null, null);
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    return CHelpers.GetCombinedUserString(sKuerzel, con);
                }
            }
            catch (Exception)
            {
                return sKuerzel;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
