/*
 * Declares a contract that authorizes a user code for nMandNr, nKanzlei and nBetriebNr, returning
 * a BoolResult.
 */
using System.Web;
using UAManagement;

namespace UAWebCommon.IndexAccess
{
    public interface MandantAccessor
    {
        BoolResult AuthorizeAccess(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr);
    }
}
