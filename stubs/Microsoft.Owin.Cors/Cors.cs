// Stand-in for Katana's Microsoft.Owin.Cors, written from the callers: app.UseCors(CorsOptions.AllowAll)
// in 018/039/042/043. AllowAll = any origin, any method, any header, credentials allowed: the
// request's Origin is echoed back, and preflight requests (OPTIONS with
// Access-Control-Request-Method) are answered here without going further down the pipeline.
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        /// <summary>Any origin, method and header, with credentials.</summary>
        public static readonly CorsOptions AllowAll = new CorsOptions
        {
            AllowAnyOrigin = true,
            AllowAnyMethod = true,
            AllowAnyHeader = true,
            SupportsCredentials = true
        };

        public bool AllowAnyOrigin { get; set; }
        public bool AllowAnyMethod { get; set; }
        public bool AllowAnyHeader { get; set; }
        public bool SupportsCredentials { get; set; }
    }

    public class CorsMiddleware : OwinMiddleware
    {
        private readonly CorsOptions _options;

        public CorsMiddleware(OwinMiddleware next, CorsOptions options) : base(next)
        {
            if (options == null) throw new ArgumentNullException("options");
            _options = options;
        }

        public override Task Invoke(IOwinContext context)
        {
            string origin = context.Request.Headers.Get("Origin");
            if (string.IsNullOrEmpty(origin) || !_options.AllowAnyOrigin)
                return Next.Invoke(context);

            var response = context.Response.Headers;
            string requestedMethod = context.Request.Headers.Get("Access-Control-Request-Method");
            bool preflight = string.Equals(context.Request.Method, "OPTIONS", StringComparison.OrdinalIgnoreCase)
                             && !string.IsNullOrEmpty(requestedMethod);

            response.Set("Access-Control-Allow-Origin", _options.SupportsCredentials ? origin : "*");
            if (_options.SupportsCredentials)
            {
                response.Set("Access-Control-Allow-Credentials", "true");
                response.Append("Vary", "Origin");
            }

            if (!preflight)
                return Next.Invoke(context);

            if (_options.AllowAnyMethod)
                response.Set("Access-Control-Allow-Methods", requestedMethod);
            string requestedHeaders = context.Request.Headers.Get("Access-Control-Request-Headers");
            if (_options.AllowAnyHeader && !string.IsNullOrEmpty(requestedHeaders))
                response.Set("Access-Control-Allow-Headers", requestedHeaders);
            context.Response.StatusCode = 200;
            return Task.FromResult<object>(null);
        }
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            if (app == null) throw new ArgumentNullException("app");
            return app.Use(typeof(CorsMiddleware), options);
        }
    }
}
