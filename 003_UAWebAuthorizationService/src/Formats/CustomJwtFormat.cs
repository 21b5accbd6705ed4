/*
 * Turns an OWIN authentication ticket into a signed HMAC-SHA256 JWT and back. Protect reads the
 * target audience id from the ticket's properties, looks up that audience's Base64Url secret
 * through InstanceService and signs with it. Unprotect checks an incoming token against the
 * issuer, audience list and key given to the constructor, then rebuilds a ticket from it. The
 * identity name goes out as the "sub" claim and Unprotect maps it back to the Name claim, so the
 * name survives the round trip.
 */
using System;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.Owin.Security;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Security.DataHandler.Encoder;
using AuthorizationService.Models;

namespace UAWebAuthorizationService.Formats
{
    public class CustomJwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        /// <summary>
        /// Key in AuthenticationProperties.Dictionary that must hold the audience client id before
        /// Protect is called.
        /// </summary>
        private const string AudiencePropertyKey = "audience";

        private readonly string[] _audiences;

        private readonly byte[] _secret;

        private readonly string _issuer;
        /// <summary>
        /// The issuer is written into tokens by Protect and checked by Unprotect; audiences and
        /// secret are read only by Unprotect, so the secret here verifies tokens but is never used
        /// for signing.
        /// </summary>
        public CustomJwtFormat(string issuer, string[] audiences, byte[] secret)
        {
            _issuer = issuer;
            _audiences = audiences;
            _secret = secret;
        }
        public string Protect(AuthenticationTicket data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Only providing one audience is available. (Can be extended to accept multiple audiences)
            string audienceId = data.Properties.Dictionary.ContainsKey(AudiencePropertyKey) ? data.Properties.Dictionary[AudiencePropertyKey] : null;

            // A missing or blank audience entry stops token creation, since both the aud claim and
            // the signing key depend on it.
            if (string.IsNullOrWhiteSpace(audienceId)) throw new InvalidOperationException("AuthenticationTicket.Properties does not include audience");

            var audience = InstanceService.FindAudience(audienceId);

            var securityKey = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(TextEncodings.Base64Url.Decode(audience.Base64Secret));

            var signingKey = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);

            // Both timestamps must be set on the ticket: their .Value is read when building the
            // token and a null would throw.
            var issued = data.Properties.IssuedUtc;
            var expires = data.Properties.ExpiresUtc;

            var claims = new System.Collections.Generic.List<Claim>();
            claims.Add(new Claim("sub", data.Identity.Name));

            // Only actor, role and doc_read_right claims are copied, renamed to name, roles and
            // doc_read_right; every other claim type on the identity is left out of the token.
            claims.AddRange(data.Identity.Claims.Where(c => c.Type == "http://schemas.xmlsoap.org/ws/2009/09/identity/claims/actor").Select(c => new Claim("name", c.Value)));
            claims.AddRange(data.Identity.Claims.Where(c => c.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role").Select(c => new Claim("roles", c.Value)));
            claims.AddRange(data.Identity.Claims.Where(c => c.Type == "doc_read_right").Select(c => new Claim("doc_read_right", c.Value)));

            // The issued time becomes the token's nbf and the expiry its exp.
            var token = new JwtSecurityToken(_issuer, audienceId, claims.ToArray(), issued.Value.UtcDateTime, expires.Value.UtcDateTime, signingKey);

            var handler = new JwtSecurityTokenHandler();

            var jwt = handler.WriteToken(token);

            return jwt;
        }

        public AuthenticationTicket Unprotect(string protectedText)
        {
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
            // Maps incoming sub back to ClaimTypes.Name on this handler, so
            // principal.Identity.Name equals the name Protect wrote.
            tokenHandler.InboundClaimTypeMap["sub"] = System.Security.Claims.ClaimTypes.Name;

            if (string.IsNullOrWhiteSpace(protectedText))
                throw new ArgumentNullException("protectedText");

            // Parses without checking the signature, only so that text which is not a JWT is
            // rejected before validation.
            var token = tokenHandler.ReadToken(protectedText);

            if (!(token is JwtSecurityToken)) throw new ArgumentOutOfRangeException("protectedText", "Invalid token.");

            var securityKey = new SymmetricSecurityKey(_secret);
            var validationParameters = new TokenValidationParameters()
            {
                ValidIssuer = _issuer,
                ValidAudiences = _audiences,
                ValidateLifetime = true,
                ValidateAudience = true,
                ValidateIssuer = true,
                ValidateTokenReplay = true,
                RequireSignedTokens = true,
                RequireExpirationTime = true,
                ValidateIssuerSigningKey = true,
                IssuerSigningKeys = new SymmetricSecurityKey[] { securityKey }
            };

            SecurityToken securityTokenOut;
            // Throws if signature, issuer, audience or lifetime checks fail; a token without exp
            // is rejected because RequireExpirationTime is set.
            var principal = (ClaimsPrincipal)tokenHandler.ValidateToken(protectedText, validationParameters, out securityTokenOut);


            var properties = new AuthenticationProperties();

            DateTime validFrom = securityTokenOut.ValidFrom;
            // ValidFrom is DateTime.MinValue when the token carries no nbf claim, and IssuedUtc
            // then stays unset; the same holds for ValidTo and exp below.
            if (validFrom != DateTime.MinValue)
                properties.IssuedUtc = validFrom.ToUniversalTime();

            DateTime validTo = securityTokenOut.ValidTo;
            if (validTo != DateTime.MinValue)
                properties.ExpiresUtc = validTo.ToUniversalTime();

            return new AuthenticationTicket((ClaimsIdentity)principal.Identity, properties);
        }
    }
}
