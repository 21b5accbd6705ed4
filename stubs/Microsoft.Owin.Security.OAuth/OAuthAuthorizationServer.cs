// Stand-in for Katana's OAuth 2 authorization server (Microsoft.Owin.Security.OAuth), written from
// the callers of its pieces: 003 ApplicationOAuthServerProvider (the provider callbacks),
// 003 RefreshTokenProvider (refresh tokens), 003 CustomJwtFormat.Protect (the access token) and
// 041 ApiClientProvider (POST form to "Token": grant_type=password|refresh_token, username,
// password, client_id, refresh_token; reads the JSON answer).
// Only the token endpoint with the "password" and "refresh_token" grants is served.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Infrastructure;
using Microsoft.Owin.Security.OAuth;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthAuthorizationServerOptions
    {
        public OAuthAuthorizationServerOptions()
        {
            AuthenticationType = "Bearer";
            AccessTokenExpireTimeSpan = TimeSpan.FromMinutes(20);
            Provider = new OAuthAuthorizationServerProvider();
        }

        public string AuthenticationType { get; set; }

        /// <summary>Path of the token endpoint, e.g. "/Token".</summary>
        public PathString TokenEndpointPath { get; set; }

        /// <summary>When false, the endpoint only answers https requests.</summary>
        public bool AllowInsecureHttp { get; set; }

        /// <summary>Access token lifetime, used when the granted ticket has no ExpiresUtc of its own.</summary>
        public TimeSpan AccessTokenExpireTimeSpan { get; set; }

        public OAuthAuthorizationServerProvider Provider { get; set; }

        /// <summary>Writes the access token (the suite's CustomJwtFormat).</summary>
        public ISecureDataFormat<AuthenticationTicket> AccessTokenFormat { get; set; }

        /// <summary>Creates and redeems refresh tokens; without it no refresh token is issued.</summary>
        public IAuthenticationTokenProvider RefreshTokenProvider { get; set; }
    }

    /// <summary>Callbacks of the token endpoint; the suite overrides them (003).</summary>
    public class OAuthAuthorizationServerProvider
    {
        /// <summary>Must call context.Validated() for the request to go on; default: not validated.</summary>
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>Must call context.Validated(ticket) to grant; default: not granted.</summary>
        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>The context starts validated with the refresh token's ticket; default: keep it.</summary>
        public virtual Task GrantRefreshToken(OAuthGrantRefreshTokenContext context)
        {
            return Task.FromResult<object>(null);
        }
    }

    public class OAuthAuthorizationServerMiddleware : OwinMiddleware
    {
        private readonly OAuthAuthorizationServerOptions _options;

        public OAuthAuthorizationServerMiddleware(OwinMiddleware next, OAuthAuthorizationServerOptions options) : base(next)
        {
            if (options == null) throw new ArgumentNullException("options");
            if (!options.TokenEndpointPath.HasValue)
                throw new ArgumentException("OAuthAuthorizationServerOptions.TokenEndpointPath is required.", "options");
            if (options.AccessTokenFormat == null)
                throw new ArgumentException("This host needs OAuthAuthorizationServerOptions.AccessTokenFormat.", "options");
            if (options.Provider == null) options.Provider = new OAuthAuthorizationServerProvider();
            _options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            if (!context.Request.Path.Equals(_options.TokenEndpointPath)
                || (!_options.AllowInsecureHttp && !context.Request.IsSecure))
            {
                await Next.Invoke(context);
                return;
            }

            if (!string.Equals(context.Request.Method, "POST", StringComparison.OrdinalIgnoreCase))
            {
                await WriteError(context, "invalid_request", "The token endpoint takes POST requests.", 400);
                return;
            }

            ReadableStringCollection form = await context.Request.ReadFormAsync();

            var clientContext = new OAuthValidateClientAuthenticationContext(context, _options, form);
            await _options.Provider.ValidateClientAuthentication(clientContext);
            if (!clientContext.IsValidated)
            {
                await WriteError(context, clientContext.Error ?? "invalid_client", clientContext.ErrorDescription, 400);
                return;
            }

            string grantType = form.Get("grant_type");
            BaseValidatingTicketContext grant;
            if (grantType == "password")
            {
                var scope = (form.Get("scope") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                grant = new OAuthGrantResourceOwnerCredentialsContext(context, _options, clientContext.ClientId,
                    form.Get("username"), form.Get("password"), scope);
                await _options.Provider.GrantResourceOwnerCredentials((OAuthGrantResourceOwnerCredentialsContext)grant);
            }
            else if (grantType == "refresh_token")
            {
                AuthenticationTicket refreshTicket = await ReceiveRefreshTicket(context, form.Get("refresh_token"));
                if (refreshTicket == null)
                {
                    // The refresh token provider may already have chosen a status (400/401).
                    int status = context.Response.StatusCode >= 400 ? context.Response.StatusCode : 400;
                    await WriteError(context, "invalid_grant", null, status);
                    return;
                }
                grant = new OAuthGrantRefreshTokenContext(context, _options, refreshTicket, clientContext.ClientId);
                grant.Validated(refreshTicket);
                await _options.Provider.GrantRefreshToken((OAuthGrantRefreshTokenContext)grant);
            }
            else
            {
                await WriteError(context, "unsupported_grant_type", null, 400);
                return;
            }

            if (!grant.IsValidated || grant.Ticket == null)
            {
                await WriteError(context, grant.Error ?? "invalid_grant", grant.ErrorDescription, 400);
                return;
            }

            await Issue(context, grant.Ticket);
        }

        private async Task<AuthenticationTicket> ReceiveRefreshTicket(IOwinContext context, string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken) || _options.RefreshTokenProvider == null)
                return null;
            var receive = new AuthenticationTokenReceiveContext(context, refreshToken);
            await _options.RefreshTokenProvider.ReceiveAsync(receive);
            AuthenticationTicket ticket = receive.Ticket;
            if (ticket != null && ticket.Properties.ExpiresUtc.HasValue && ticket.Properties.ExpiresUtc.Value < DateTimeOffset.UtcNow)
                return null;
            return ticket;
        }

        /// <summary>
        /// Writes the access token (AccessTokenFormat.Protect) and, with a RefreshTokenProvider, a
        /// refresh token for a copy of the ticket. An ExpiresUtc the provider set on the ticket is
        /// kept (003 caps deep-link tokens that way); otherwise now + AccessTokenExpireTimeSpan.
        /// </summary>
        private async Task Issue(IOwinContext context, AuthenticationTicket ticket)
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            ticket.Properties.IssuedUtc = now;
            if (!ticket.Properties.ExpiresUtc.HasValue)
                ticket.Properties.ExpiresUtc = now.Add(_options.AccessTokenExpireTimeSpan);

            string accessToken = _options.AccessTokenFormat.Protect(ticket);

            string refreshToken = null;
            if (_options.RefreshTokenProvider != null)
            {
                var create = new AuthenticationTokenCreateContext(context,
                    new AuthenticationTicket(ticket.Identity, ticket.Properties.Clone()));
                await _options.RefreshTokenProvider.CreateAsync(create);
                refreshToken = create.Token;
            }

            var answer = new Dictionary<string, object>();
            answer["access_token"] = accessToken;
            answer["token_type"] = "bearer";
            answer["expires_in"] = (long)Math.Max(0, (ticket.Properties.ExpiresUtc.Value - now).TotalSeconds);
            if (!string.IsNullOrEmpty(refreshToken))
                answer["refresh_token"] = refreshToken;
            foreach (var pair in ticket.Properties.Dictionary.Where(p => !p.Key.StartsWith(".")))
                answer[pair.Key] = pair.Value;
            answer[".issued"] = now.ToString("R");
            answer[".expires"] = ticket.Properties.ExpiresUtc.Value.ToString("R");

            context.Response.StatusCode = 200;
            await WriteJson(context, answer);
        }

        private static Task WriteError(IOwinContext context, string error, string description, int status)
        {
            var answer = new Dictionary<string, object>();
            answer["error"] = error;
            if (description != null) answer["error_description"] = description;
            context.Response.StatusCode = status;
            return WriteJson(context, answer);
        }

        private static Task WriteJson(IOwinContext context, Dictionary<string, object> values)
        {
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.Headers.Set("Cache-Control", "no-cache");
            context.Response.Headers.Set("Pragma", "no-cache");
            context.Response.Headers.Set("Expires", "-1");
            return context.Response.WriteAsync(new JavaScriptSerializer().Serialize(values));
        }
    }
}

namespace Owin
{
    public static class OAuthAuthorizationServerExtensions
    {
        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            if (app == null) throw new ArgumentNullException("app");
            return app.Use(typeof(OAuthAuthorizationServerMiddleware), options);
        }
    }
}
