// Stand-in for Katana's OAuth authorization server contexts (Microsoft.Owin.Security.OAuth),
// written from the caller 003 ApplicationOAuthServerProvider: ValidateClientAuthentication
// (TryGetBasicCredentials, TryGetFormCredentials, ClientId, Parameters["scope"], OwinContext.Set,
// SetError, Validated), GrantResourceOwnerCredentials (UserName, Password, ClientId, OwinContext.Get,
// SetError, Validated(ticket)) and GrantRefreshToken (Ticket, ClientId, Rejected, Validated(ticket)).
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text;

namespace Microsoft.Owin.Security.OAuth
{
    public abstract class BaseOAuthContext
    {
        protected BaseOAuthContext(IOwinContext context, OAuthAuthorizationServerOptions options)
        {
            OwinContext = context;
            Options = options;
        }

        public IOwinContext OwinContext { get; private set; }
        public IOwinRequest Request { get { return OwinContext.Request; } }
        public IOwinResponse Response { get { return OwinContext.Response; } }
        public OAuthAuthorizationServerOptions Options { get; private set; }
    }

    public abstract class BaseValidatingContext : BaseOAuthContext
    {
        protected BaseValidatingContext(IOwinContext context, OAuthAuthorizationServerOptions options) : base(context, options) { }

        public bool IsValidated { get; private set; }
        public bool HasError { get; private set; }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public virtual bool Validated()
        {
            IsValidated = true;
            HasError = false;
            return true;
        }

        public virtual void Rejected()
        {
            IsValidated = false;
            HasError = false;
        }

        public void SetError(string error)
        {
            SetError(error, null);
        }

        public void SetError(string error, string errorDescription)
        {
            Rejected();
            Error = error;
            ErrorDescription = errorDescription;
            HasError = true;
        }
    }

    public abstract class BaseValidatingTicketContext : BaseValidatingContext
    {
        protected BaseValidatingTicketContext(IOwinContext context, OAuthAuthorizationServerOptions options, AuthenticationTicket ticket)
            : base(context, options)
        {
            Ticket = ticket;
        }

        public AuthenticationTicket Ticket { get; private set; }

        public bool Validated(AuthenticationTicket ticket)
        {
            Ticket = ticket;
            return Validated();
        }

        public bool Validated(ClaimsIdentity identity)
        {
            return Validated(new AuthenticationTicket(identity, new AuthenticationProperties()));
        }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        public OAuthValidateClientAuthenticationContext(IOwinContext context, OAuthAuthorizationServerOptions options, ReadableStringCollection parameters)
            : base(context, options)
        {
            Parameters = parameters;
        }

        /// <summary>The form fields of the token request.</summary>
        public ReadableStringCollection Parameters { get; private set; }

        /// <summary>Set by a successful TryGet...Credentials call or by Validated(clientId).</summary>
        public string ClientId { get; private set; }

        public bool Validated(string clientId)
        {
            ClientId = clientId;
            return Validated();
        }

        /// <summary>Reads "Authorization: Basic base64(client_id:client_secret)".</summary>
        public bool TryGetBasicCredentials(out string clientId, out string clientSecret)
        {
            clientId = null;
            clientSecret = null;
            string authorization = Request.Headers.Get("Authorization");
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            string decoded;
            try
            {
                decoded = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring("Basic ".Length).Trim()));
            }
            catch (FormatException)
            {
                return false;
            }
            int colon = decoded.IndexOf(':');
            if (colon <= 0) return false;
            clientId = Uri.UnescapeDataString(decoded.Substring(0, colon));
            clientSecret = Uri.UnescapeDataString(decoded.Substring(colon + 1));
            ClientId = clientId;
            return true;
        }

        /// <summary>Reads the "client_id" and (optional) "client_secret" form fields.</summary>
        public bool TryGetFormCredentials(out string clientId, out string clientSecret)
        {
            clientId = Parameters.Get("client_id");
            clientSecret = Parameters.Get("client_secret");
            if (string.IsNullOrEmpty(clientId))
            {
                clientId = null;
                clientSecret = null;
                return false;
            }
            ClientId = clientId;
            return true;
        }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingTicketContext
    {
        public OAuthGrantResourceOwnerCredentialsContext(IOwinContext context, OAuthAuthorizationServerOptions options,
            string clientId, string userName, string password, IList<string> scope)
            : base(context, options, null)
        {
            ClientId = clientId;
            UserName = userName;
            Password = password;
            Scope = scope;
        }

        public string ClientId { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public IList<string> Scope { get; private set; }
    }

    /// <summary>Starts validated with the ticket the refresh token stood for.</summary>
    public class OAuthGrantRefreshTokenContext : BaseValidatingTicketContext
    {
        public OAuthGrantRefreshTokenContext(IOwinContext context, OAuthAuthorizationServerOptions options, AuthenticationTicket ticket, string clientId)
            : base(context, options, ticket)
        {
            ClientId = clientId;
        }

        public string ClientId { get; private set; }
    }
}
