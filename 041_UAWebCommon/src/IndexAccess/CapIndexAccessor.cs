/*
 * Decides whether a user may open a document's index by asking the database whether the document
 * lies in a stack owned by anyone else. A document is linked to its stack through SYS_DMS_HEFT,
 * then SYS_MAPPEN, then SYS_STAPEL. A new connection is opened for each check.
 */
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class CapIndexAccessor : IndexAccessor
    {
        private CBaseSystemContext _BaseSystemContext;
        public CapIndexAccessor(CBaseSystemContext sysContext)
        {
            _BaseSystemContext = sysContext;
        }

        public bool AuthorizeIndexAccess(string sKuerzel, string sDocUID)
        {
            // Ein Dokument im Stapel eines anderen Benutzers wird abgelehnt (die Stapel gehören
            // ihrem Benutzer, wie CapPageUnionAccessor sie für den Viewer prüft)
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                // The connection is opened here and is closed when the using block ends, including
                // when the query throws.
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_STAPEL " +
                  "inner join SYS_MAPPEN on (SYS_STAPEL.ID=SYS_MAPPEN.STAPEL_ID) " +
                  "inner join SYS_DMS_HEFT on (SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID) " +
                  "where SYS_DMS_HEFT.ID = ? and SYS_STAPEL.USER_ID <> ?", conn))
                {
                    // ODBC parameters are positional, so the order must match the placeholders:
                    // first the document ID, then the user compared with USER_ID.
                    cmd.Parameters.AddWithValue("", sDocUID);
                    cmd.Parameters.AddWithValue("", sKuerzel);
                    // Access is granted only when the count is zero, so a document ID that matches
                    // no row is allowed as well.
                    return CDbFunctions.ConvertDBValueSafe(cmd.ExecuteScalar(), 0) == 0;
                }
            }
        }
    }
}
