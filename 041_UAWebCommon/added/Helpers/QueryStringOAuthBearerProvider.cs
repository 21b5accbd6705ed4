// Added: UAWebCommon.Helpers.QueryStringOAuthBearerProvider was missing. Written from its callers
// (039/042/043 Startup: Provider = new QueryStringOAuthBearerProvider("access_token")): clients
// that cannot set the Authorization header (download links, SignalR) pass the token in the query.
using System.Threading.Tasks;
using Microsoft.Owin.Security.OAuth;

namespace UAWebCommon.Helpers
{
    public class QueryStringOAuthBearerProvider : OAuthBearerAuthenticationProvider
    {
        private readonly string _name;

        public QueryStringOAuthBearerProvider(string name)
        {
            _name = name;
        }

        public override Task RequestToken(OAuthRequestTokenContext context)
        {
            string value = context.Request.Query.Get(_name);
            if (!string.IsNullOrEmpty(value))
                context.Token = value;
            return Task.FromResult<object>(null);
        }
    }
}
