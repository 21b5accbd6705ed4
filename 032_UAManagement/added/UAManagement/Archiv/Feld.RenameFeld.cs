// Added for the build: Feld.RenameFeld as Archive.RenameField calls it (names, database type,
// accounting system, connection, bForAllMandanten; the same order as DeleteIndexField). A field's
// column in SYS_SUCHTAB and its list/tree table are shared by all folders, and the rename changes
// every FELDER row with the old name, so the base folder and the clients' copies of it are renamed
// together; the rename runs for the base invoice folder of the accounting system.
using System.Data.Odbc;
using Dralalio.Context;

namespace UAManagement.Archiv
{
    public partial class Feld
    {
        public static CManageError RenameFeld(string sOldFeldName, string sNewFeldName, DBType dbType, FIBU fibu, OdbcConnection conn, bool bForAllMandanten)
        {
            return RenameFeld(sOldFeldName, sNewFeldName, GetBasisRechnungsordnerID(fibu), dbType, conn);
        }
    }
}
