// Stand-in for Katana's Microsoft.Owin.Security.Infrastructure token-provider types, written from
// the caller 003 RefreshTokenProvider (CreateAsync: Ticket, OwinContext.Get, SetToken;
// ReceiveAsync: Token, Response.StatusCode/ContentType/ReasonPhrase, OwinContext.Set, SetTicket).
// The OAuth authorization server stand-in calls CreateAsync/ReceiveAsync for refresh tokens.
using System;
using System.Threading.Tasks;

namespace Microsoft.Owin.Security.Infrastructure
{
    public interface IAuthenticationTokenProvider
    {
        void Create(AuthenticationTokenCreateContext context);
        Task CreateAsync(AuthenticationTokenCreateContext context);
        void Receive(AuthenticationTokenReceiveContext context);
        Task ReceiveAsync(AuthenticationTokenReceiveContext context);
    }

    /// <summary>Asks the provider for a token string that stands for <see cref="Ticket"/>.</summary>
    public class AuthenticationTokenCreateContext
    {
        public AuthenticationTokenCreateContext(IOwinContext context, AuthenticationTicket ticket)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (ticket == null) throw new ArgumentNullException("ticket");
            OwinContext = context;
            Ticket = ticket;
        }

        public IOwinContext OwinContext { get; private set; }
        public IOwinRequest Request { get { return OwinContext.Request; } }
        public IOwinResponse Response { get { return OwinContext.Response; } }
        public AuthenticationTicket Ticket { get; private set; }
        public string Token { get; private set; }

        public void SetToken(string tokenValue)
        {
            if (tokenValue == null) throw new ArgumentNullException("tokenValue");
            Token = tokenValue;
        }
    }

    /// <summary>Asks the provider for the ticket that <see cref="Token"/> stands for.</summary>
    public class AuthenticationTokenReceiveContext
    {
        public AuthenticationTokenReceiveContext(IOwinContext context, string token)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (token == null) throw new ArgumentNullException("token");
            OwinContext = context;
            Token = token;
        }

        public IOwinContext OwinContext { get; private set; }
        public IOwinRequest Request { get { return OwinContext.Request; } }
        public IOwinResponse Response { get { return OwinContext.Response; } }
        public string Token { get; private set; }
        public AuthenticationTicket Ticket { get; private set; }

        public void SetTicket(AuthenticationTicket ticket)
        {
            if (ticket == null) throw new ArgumentNullException("ticket");
            Ticket = ticket;
        }
    }
}
