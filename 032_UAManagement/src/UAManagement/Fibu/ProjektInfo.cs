/*
 * Holds one project's values as public fields, with no behavior or database access.
 */
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public class ProjektInfo
    {
        public string PROJECT_ID;
        public string NUMMER;
        public string BEZEICHNUNG;
        public int STATUS;
        public int CHECK1;
        public int CHECK2;
        public string BESCHREIBUNG;
    }
}
