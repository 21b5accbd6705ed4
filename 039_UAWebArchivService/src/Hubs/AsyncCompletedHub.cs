/*
 * Declares the SignalR hub used for completion notices, and an abstract API controller base that
 * lazily gets that hub's context so it can call AsyncCompleted with a request ID on one
 * connection.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace UAWebArchivService.Hubs
{
    public abstract class ApiControllerAsyncCompleted : ApiController
    {
        private readonly Lazy<IHubContext> hub = new Lazy<IHubContext>(
            () => GlobalHost.ConnectionManager.GetHubContext<AsyncCompletedHub>()
        );

        protected IHubContext Hub
        {
            get { return hub.Value;}
        }

        internal void FireCompletedEvent(string connectionID, string requestID)
        {
            Hub.Clients.Client(connectionID).AsyncCompleted(requestID);
        }
    }


    /// <summary>
    /// The hub defines no server methods; clients connect to it to receive calls, and the Authorize
    /// attribute admits only the hub_client role.
    /// </summary>
    [HubName("AsyncCompletedHub")]
    [Microsoft.AspNet.SignalR.Authorize(Roles="hub_client")]
    public class AsyncCompletedHub : Microsoft.AspNet.SignalR.Hub
    {
    }
}
