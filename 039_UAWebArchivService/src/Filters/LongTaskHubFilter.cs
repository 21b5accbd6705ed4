/*
 * Two Web API action filters wrap the action's continuation. AsyncFilter is an abstract base that
 * runs a before hook and stops early if that hook set a response. Otherwise it runs the action and
 * then an after hook, and rethrows a captured exception only when no response was produced.
 * LongTaskHubFilter reads connectionID and requestID from the action arguments and joins that
 * SignalR connection to a group keyed by user and request. It then runs the action, notifies the
 * group through AsyncCompletedHub, and rethrows any failure.
 */
using Microsoft.AspNet.SignalR;
using System;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Security.Claims;
using System.Threading;
using System.Net.Http;
using UAWebArchivService.Hubs;



namespace UAWebArchivService.Filters

{
    public abstract class AsyncFilter : System.Web.Http.Filters.FilterAttribute, System.Web.Http.Filters.IActionFilter
    {
        public async Task<HttpResponseMessage> ExecuteActionFilterAsync(HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken, System.Func<Task<HttpResponseMessage>> continuation)
        {
            await this.InternalActionExecuting(actionContext, cancellationToken);

            // A before hook that sets actionContext.Response short-circuits the filter, so neither
            // the action nor InternalActionExecuted runs.
            if (actionContext.Response != null)
            {
                return actionContext.Response;
            }

            HttpActionExecutedContext executedContext;

            try
            {
                HttpResponseMessage response = await continuation();
                executedContext = new HttpActionExecutedContext(actionContext, (Exception)null)
                {
                    Response = response
                };
            }
            catch (Exception ex)
            {
                // The exception is kept in the context and rethrown only after the after step, so
                // the after step always runs.
                executedContext = new HttpActionExecutedContext(actionContext, ex);
            }

            await this.InternalActionExecuted(executedContext, cancellationToken);

            if (executedContext.Response == null && executedContext.Exception != null)
            {
                // Capture(...).Throw() rethrows with the original stack trace kept, and an after
                // hook that sets a Response suppresses the exception.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(executedContext.Exception).Throw();
            }

            return executedContext.Response;
        }

        abstract public Task InternalActionExecuting(HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken);

        abstract public Task InternalActionExecuted(HttpActionExecutedContext actionExecutedContext, System.Threading.CancellationToken cancellationToken);
    }



    public class LongTaskHubFilter : System.Web.Http.Filters.FilterAttribute, System.Web.Http.Filters.IActionFilter
    {
        /// <summary>
        /// The hub context is looked up from GlobalHost only on first access to Hub, and Lazy's
        /// default mode makes that lookup happen once across threads.
        /// </summary>
        private readonly Lazy<IHubContext> hub = new Lazy<IHubContext>(
           () => GlobalHost.ConnectionManager.GetHubContext<AsyncCompletedHub>()
       );


        protected IHubContext Hub
        {
            get { return hub.Value; }
        }

        /// <summary>
        /// Notifies a single connection with only the request ID, not a group with the response as
        /// ExecuteActionFilterAsync does.
        /// </summary>
        internal void FireCompletedEvent(string connectionID, string requestID)
        {
            Hub.Clients.Client(connectionID).AsyncCompleted(requestID);
        }


        public async Task<HttpResponseMessage> ExecuteActionFilterAsync(HttpActionContext actionContext, System.Threading.CancellationToken cancellationToken, System.Func<Task<HttpResponseMessage>> continuation)
        {
            object connectionIDObj;
            if (!actionContext.ActionArguments.TryGetValue("connectionID", out connectionIDObj))
            {
                Exception ex = new System.Exception("Missing connectionID-Parameter in Query-String");
                return new HttpActionExecutedContext(actionContext, ex).Response;
            }

            object requestIDObj;
            if (!actionContext.ActionArguments.TryGetValue("requestID", out requestIDObj))
            {
                Exception ex = new System.Exception("Missing requestID-Parameter in Query-String");
                return new HttpActionExecutedContext(actionContext, ex).Response;
            }


            string groupName = GetRequestGroupName(actionContext, requestIDObj.ToString());

            // The connection joins the group before the action runs, so it is already a member
            // when the completion message is sent.
            await this.Hub.Groups.Add(connectionIDObj.ToString(), groupName);


            HttpActionExecutedContext executedContext;

            try
            {
                HttpResponseMessage response = await continuation();
                executedContext = new HttpActionExecutedContext(actionContext, (Exception)null) { Response = response };
            }
            catch (Exception ex)
            {
                executedContext = new HttpActionExecutedContext(actionContext, ex);
            }

            // The group is notified after both success and failure, with the context's Response as
            // the payload.
            await this.Hub.Clients.Group(groupName).AsyncCompleted(executedContext.Response);

            // Unlike AsyncFilter, any exception is rethrown even when a response is present, and
            // only after the group has been notified.
            if (executedContext.Exception != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(executedContext.Exception).Throw();
            }


            return executedContext.Response;
        }

        private static string GetRequestGroupName(HttpActionContext actionContext, string requestID)
        {
            var principal = actionContext.RequestContext.Principal;
            string userName = (principal != null && principal.Identity != null) ? principal.Identity.Name : null;
            userName = userName ?? string.Empty;
            // The length prefix keeps names unambiguous when they contain colons: user "a:b" with
            // request "c" gives "3:a:b:c", while user "a" with request "b:c" gives "1:a:b:c". A
            // missing principal or identity name gives "0::" followed by the request ID.
            return userName.Length.ToString(System.Globalization.CultureInfo.InvariantCulture) + ":" + userName + ":" + requestID;
        }

    }
}
