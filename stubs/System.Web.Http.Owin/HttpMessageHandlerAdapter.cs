// Stand-in for the Web API OWIN bridge (System.Web.Http.Owin, app.UseWebApi), written from the
// callers: app.UseWebApi(config) at the end of the 018/039/042/043 pipelines. Each request is
// turned into an HttpRequestMessage whose request context carries the user principal set by the
// bearer authentication middleware, sent through Web API's HttpServer, and the HttpResponseMessage
// is copied back into the OWIN response.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Owin;
using System.Web.Http.Routing;
using Microsoft.Owin;

namespace System.Web.Http.Owin
{
    public class HttpMessageHandlerAdapter : OwinMiddleware
    {
        private readonly HttpConfiguration _configuration;
        private readonly HttpMessageInvoker _invoker;

        public HttpMessageHandlerAdapter(OwinMiddleware next, HttpConfiguration configuration) : base(next)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            _configuration = configuration;
            _invoker = new HttpMessageInvoker(new HttpServer(configuration), true);
        }

        public override async Task Invoke(IOwinContext context)
        {
            IOwinRequest owinRequest = context.Request;
            using (HttpRequestMessage request = CreateRequest(context))
            using (HttpResponseMessage response = await _invoker.SendAsync(request, owinRequest.CallCancelled).ConfigureAwait(false))
            {
                IOwinResponse owinResponse = context.Response;
                owinResponse.StatusCode = (int)response.StatusCode;
                owinResponse.ReasonPhrase = response.ReasonPhrase;
                foreach (var header in response.Headers)
                    owinResponse.Headers.SetValues(header.Key, header.Value.ToArray());
                if (response.Content != null)
                {
                    foreach (var header in response.Content.Headers)
                        owinResponse.Headers.SetValues(header.Key, header.Value.ToArray());
                    await response.Content.CopyToAsync(owinResponse.Body).ConfigureAwait(false);
                }
            }
        }

        private HttpRequestMessage CreateRequest(IOwinContext context)
        {
            IOwinRequest owinRequest = context.Request;
            var request = new HttpRequestMessage(new HttpMethod(owinRequest.Method), owinRequest.Uri);
            var content = new StreamContent(owinRequest.Body);
            foreach (var header in owinRequest.Headers)
            {
                if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                else
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            request.Content = content;
            request.Properties["MS_OwinContext"] = context;
            request.Properties["MS_OwinEnvironment"] = context.Environment;

            bool includeErrorDetail;
            switch (_configuration.IncludeErrorDetailPolicy)
            {
                case IncludeErrorDetailPolicy.Always: includeErrorDetail = true; break;
                case IncludeErrorDetailPolicy.Never: includeErrorDetail = false; break;
                default: includeErrorDetail = owinRequest.IsLocal; break;
            }
            string pathBase = owinRequest.PathBase.Value;
            request.SetRequestContext(new HttpRequestContext
            {
                Configuration = _configuration,
                Principal = owinRequest.User,
                IsLocal = owinRequest.IsLocal,
                IncludeErrorDetail = includeErrorDetail,
                VirtualPathRoot = string.IsNullOrEmpty(pathBase) ? "/" : pathBase,
                Url = new UrlHelper(request)
            });
            return request;
        }
    }
}

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        /// <summary>Hands every request reaching this point to Web API with <paramref name="configuration"/>.</summary>
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            if (app == null) throw new ArgumentNullException("app");
            return app.Use(typeof(HttpMessageHandlerAdapter), configuration);
        }
    }
}
