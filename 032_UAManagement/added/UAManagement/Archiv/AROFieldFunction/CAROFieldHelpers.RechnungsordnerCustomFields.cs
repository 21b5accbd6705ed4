// Added for the build: members of CAROFieldHelpers that callers in the other projects use: the
// custom (appended) fields of the base invoice folder, and the nested name CheckIndexResult, which
// 047 only names in a using alias (no caller reads a member of it).
using System.Data.Odbc;
using Dralalio.Context;

namespace UAManagement.Archiv.AROFieldFunction
{
    public partial class CAROFieldHelpers
    {
        public class CheckIndexResult
        {
        }

        /// <summary>
        /// The appended fields (Zusatzfelder) of the base invoice folder of the accounting system
        /// (Feld.GetBasisRechnungsordnerID), sorted like GetFildsDescriptionListSorted; null when
        /// the database cannot be opened.
        /// </summary>
        public static Feldbeschreibung[] GetRechnungsordnerCustomFields(string sUAConnString, FIBU fibu, bool bWithSysFields)
        {
            OdbcConnection conn;
            try
            {
                conn = new OdbcConnection(sUAConnString);
                conn.Open();
            }
            catch
            {
                return null;
            }
            using (conn)
            {
                return GetFildsDescriptionListSorted(Feld.GetBasisRechnungsordnerID(fibu), conn, bWithSysFields, FieldSelectType.APPENDED).ToArray();
            }
        }
    }
}
