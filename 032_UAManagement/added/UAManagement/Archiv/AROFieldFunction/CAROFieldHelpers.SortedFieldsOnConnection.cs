// Part of CAROFieldHelpers for common_cs (CMandantContextData): the sorted field list of a folder
// on an open connection, with the same defaults as the overload that takes a connection string.
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.Archiv.AROFieldFunction
{
    public partial class CAROFieldHelpers
    {
        public static List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO, OdbcConnection conn)
        {
            return GetFildsDescriptionListSorted(sARO, conn, false, FieldSelectType.WHITHOUT_APPENDED);
        }
    }
}
