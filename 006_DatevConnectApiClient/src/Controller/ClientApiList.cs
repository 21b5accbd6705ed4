/*
 * Groups the client-level API wrappers. Both are built from the one DatevApiClient passed to the
 * constructor and are exposed as read-only properties.
 */
using DatevConnectApiClient.ApiLibrary;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.Controller
{
    public class ClientApiList
    {
        public ClientApiList(DatevApiClient clientApiClient)
        {
            MandApi = new DatevClientsApi(clientApiClient);
            WirtschaftsjahreApi = new DatevFiscalYears(clientApiClient);
        }

        public DatevClientsApi MandApi { get; }

        public DatevFiscalYears WirtschaftsjahreApi { get; }
    }
}
