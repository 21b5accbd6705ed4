// Stand-in for Katana's Microsoft.Owin.Security ticket types, written from the callers: the
// CustomJwtFormat classes (003/018/039/042/043/048), 003 ApplicationOAuthServerProvider and
// RefreshTokenProvider (Identity, Properties.Dictionary/IssuedUtc/ExpiresUtc).
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace Microsoft.Owin.Security
{
    /// <summary>An identity together with the properties of its sign-in (times, extra values).</summary>
    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }

        public ClaimsIdentity Identity { get; private set; }

        public AuthenticationProperties Properties { get; private set; }
    }

    public class AuthenticationProperties
    {
        public AuthenticationProperties() : this(null) { }

        public AuthenticationProperties(IDictionary<string, string> dictionary)
        {
            Dictionary = dictionary ?? new Dictionary<string, string>(StringComparer.Ordinal);
        }

        /// <summary>Free-form values, e.g. "audience" in this suite.</summary>
        public IDictionary<string, string> Dictionary { get; private set; }

        public DateTimeOffset? IssuedUtc { get; set; }

        public DateTimeOffset? ExpiresUtc { get; set; }

        /// <summary>A copy with its own dictionary, so changing one does not change the other.</summary>
        public AuthenticationProperties Clone()
        {
            return new AuthenticationProperties(new Dictionary<string, string>(Dictionary, StringComparer.Ordinal))
            {
                IssuedUtc = IssuedUtc,
                ExpiresUtc = ExpiresUtc
            };
        }
    }

    /// <summary>Turns data into a protected string and back (the suite's CustomJwtFormat implements it).</summary>
    public interface ISecureDataFormat<TData>
    {
        string Protect(TData data);
        TData Unprotect(string protectedText);
    }

    /// <summary>Active: the middleware sets the request's user by itself. Passive: it does not.</summary>
    public enum AuthenticationMode
    {
        Active = 0,
        Passive = 1
    }
}
