/*
 * Index accessor that grants every request: AuthorizeIndexAccess returns true for any code and
 * document, and the constructor ignores its context.
 */
using System.Data.Odbc;
using UAManagement;
using UAManagement.Context;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class CapIndexAccessor : IndexAccessor
    {
        public CapIndexAccessor(CBaseSystemContext sysContext)
        {
        }

        public bool AuthorizeIndexAccess(string sKuerzel, string sDocUID)
        {
            return true;
        }
    }
}
