/*
 * Asks the remote approval service whether a user code may access a document ID. The service is
 * located from server info found through the stored context's connection string and database type.
 */
using System;
using Dralalio;
using UAManagement;
using UAManagement.Context;
using UAManagement.Server;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class WFIndexAccessor : IndexAccessor
    {
        private CBaseSystemContext _BaseSystemContext;
        public WFIndexAccessor(CBaseSystemContext sysContext)
        {
            _BaseSystemContext = sysContext;
        }

        public bool AuthorizeIndexAccess(string sKuerzel, string sDocId)
        {
            String sErrorString;
            // initialisiere mit false
            bool bAuthorized = false;
            // Any exception while locating the service, querying it or disconnecting is swallowed
            // and yields false.
            try
            {
                var approveService = Dralalio.WorkflowManager.GetApproveService(Dralalio.UACommonUD.UAWCF.GetServerInfo(_BaseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFApproveServer, _BaseSystemContext.ConContext.DbType), out sErrorString);
                bAuthorized = approveService.GetDocAccessFromDocId(sKuerzel, sDocId, false, false);
                // Disconnect runs only after the query has returned, before the result is passed
                // back.
                Dralalio.WorkflowManager.Disconnect(approveService);
            }catch(Exception)
            {
                return false;
            }

            return bAuthorized;
        }
    }
}
