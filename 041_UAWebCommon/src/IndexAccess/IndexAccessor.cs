/*
 * Declares a contract that checks whether a user code may access a document's index.
 */
using Dralalio;
using Dralalio.Common;
using Dralalio.ConQuences;
using Dralalio.UACommonUD;
using Dralalio.UAServiceClient;
using Dralalio.UAServiceFacade;

namespace UAWebCommon.IndexAccess
{
    public interface IndexAccessor
    {
        bool AuthorizeIndexAccess(string sKuerzel, string sDocUID);
    }
}
