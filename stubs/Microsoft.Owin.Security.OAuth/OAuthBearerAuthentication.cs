// Stand-in for Katana's OAuth bearer authentication (Microsoft.Owin.Security.OAuth), written from
// the callers: 018/039/042/043 Startup (UseOAuthBearerAuthentication with AccessTokenFormat =
// CustomJwtFormat, AuthenticationMode, Provider = QueryStringOAuthBearerProvider("access_token")).
// The middleware takes the token from "Authorization: Bearer ..." (or from what the provider's
// RequestToken puts into context.Token), reads it with AccessTokenFormat.Unprotect and, when the
// ticket is valid and not expired, sets the request's user principal from the ticket's identity.
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.OAuth;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthBearerAuthenticationOptions
    {
        public OAuthBearerAuthenticationOptions()
        {
            AuthenticationType = "Bearer";
            AuthenticationMode = AuthenticationMode.Active;
        }

        public string AuthenticationType { get; set; }
        public AuthenticationMode AuthenticationMode { get; set; }
        public ISecureDataFormat<AuthenticationTicket> AccessTokenFormat { get; set; }
        public IOAuthBearerAuthenticationProvider Provider { get; set; }
    }

    public interface IOAuthBearerAuthenticationProvider
    {
        /// <summary>Called for every request before the token is read; may set or replace context.Token.</summary>
        Task RequestToken(OAuthRequestTokenContext context);
    }

    public class OAuthBearerAuthenticationProvider : IOAuthBearerAuthenticationProvider
    {
        public virtual Task RequestToken(OAuthRequestTokenContext context)
        {
            return Task.FromResult<object>(null);
        }
    }

    public class OAuthRequestTokenContext
    {
        public OAuthRequestTokenContext(IOwinContext context, string token)
        {
            OwinContext = context;
            Token = token;
        }

        public IOwinContext OwinContext { get; private set; }
        public IOwinRequest Request { get { return OwinContext.Request; } }
        public IOwinResponse Response { get { return OwinContext.Response; } }

        /// <summary>The token taken from the Authorization header, or null; the provider may change it.</summary>
        public string Token { get; set; }
    }

    public class OAuthBearerAuthenticationMiddleware : OwinMiddleware
    {
        private readonly OAuthBearerAuthenticationOptions _options;

        public OAuthBearerAuthenticationMiddleware(OwinMiddleware next, OAuthBearerAuthenticationOptions options) : base(next)
        {
            if (options == null) throw new ArgumentNullException("options");
            if (options.AccessTokenFormat == null)
                throw new ArgumentException("This host needs OAuthBearerAuthenticationOptions.AccessTokenFormat.", "options");
            _options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            string token = null;
            string authorization = context.Request.Headers.Get("Authorization");
            if (authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                token = authorization.Substring("Bearer ".Length).Trim();

            var requestToken = new OAuthRequestTokenContext(context, token);
            if (_options.Provider != null)
                await _options.Provider.RequestToken(requestToken);
            token = requestToken.Token;

            if (!string.IsNullOrEmpty(token) && _options.AuthenticationMode == AuthenticationMode.Active)
            {
                AuthenticationTicket ticket = null;
                try
                {
                    ticket = _options.AccessTokenFormat.Unprotect(token);
                }
                catch (Exception ex)
                {
                    // An unreadable or invalid token leaves the request anonymous.
                    System.Diagnostics.Trace.WriteLine("Bearer token rejected: " + ex.Message);
                }

                if (ticket != null && ticket.Identity != null
                    && !(ticket.Properties.ExpiresUtc.HasValue && ticket.Properties.ExpiresUtc.Value < DateTimeOffset.UtcNow))
                {
                    context.Request.User = new ClaimsPrincipal(ticket.Identity);
                }
            }

            await Next.Invoke(context);
        }
    }
}

namespace Owin
{
    public static class OAuthBearerAuthenticationExtensions
    {
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            if (app == null) throw new ArgumentNullException("app");
            return app.Use(typeof(OAuthBearerAuthenticationMiddleware), options);
        }
    }
}
