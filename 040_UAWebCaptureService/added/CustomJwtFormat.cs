// Added: the capture service had no token reader of its own, unlike the other services
// (018/039/042/043 CustomJwtFormat); this one is written the same way: it reads and checks the
// JWTs that the authorization service (003) issues, and issues none.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Security;

namespace UAWebCaptureService
{
    public class CustomJwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        private readonly string _issuer;
        private readonly string[] _audiences;
        private readonly byte[] _secret;

        public CustomJwtFormat(string issuer, string[] audiences, byte[] secret)
        {
            _issuer = issuer;
            _audiences = audiences;
            _secret = secret;
        }

        public string Protect(AuthenticationTicket data)
        {
            throw new NotSupportedException();
        }

        /// <summary>Throws unless the token is a JWT of the issuer for one of the audiences, signed with the secret and not expired.</summary>
        public AuthenticationTicket Unprotect(string protectedText)
        {
            if (string.IsNullOrWhiteSpace(protectedText))
                throw new ArgumentNullException("protectedText");

            var handler = new JwtSecurityTokenHandler();
            // "sub" becomes the identity's name (the user's code).
            handler.InboundClaimTypeMap["sub"] = ClaimTypes.Name;
            if (!(handler.ReadToken(protectedText) is JwtSecurityToken))
                throw new ArgumentOutOfRangeException("protectedText", "Invalid token.");

            var parameters = new TokenValidationParameters
            {
                ValidIssuer = _issuer,
                ValidAudiences = _audiences,
                ValidateIssuer = true,
                ValidateAudience = true,
                ValidateLifetime = true,
                RequireExpirationTime = true,
                RequireSignedTokens = true,
                ValidateIssuerSigningKey = true,
                IssuerSigningKeys = new[] { new SymmetricSecurityKey(_secret) }
            };
            SecurityToken validated;
            var identity = (ClaimsIdentity)handler.ValidateToken(protectedText, parameters, out validated).Identity;

            var properties = new AuthenticationProperties();
            if (validated.ValidFrom != DateTime.MinValue)
                properties.IssuedUtc = validated.ValidFrom.ToUniversalTime();
            if (validated.ValidTo != DateTime.MinValue)
                properties.ExpiresUtc = validated.ValidTo.ToUniversalTime();
            return new AuthenticationTicket(identity, properties);
        }
    }
}
