/*
 * Turns bearer token text into an OWIN AuthenticationTicket by validating it as a JWT against the
 * configured issuer, audiences and symmetric key. It only reads tokens: Startup installs it as the
 * access token format, and asking it to produce a token throws NotSupportedException.
 */
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Security;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Web;

namespace UAWebManagementService
{
    public class CustomJwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        private readonly string _issuer;
        private readonly string[] _audiences;
        /// <summary>
        /// Raw key bytes; the key made from them is the only signing key accepted.
        /// </summary>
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

        public AuthenticationTicket Unprotect(string protectedText)
        {
            var handler = new JwtSecurityTokenHandler();
            // Maps the sub claim to the name claim type, so the identity's Name, which the
            // controllers use as User.Identity.Name, is the token subject.
            handler.InboundClaimTypeMap["sub"] = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";

            // Blank text is rejected with ArgumentNullException before any parsing.
            if (string.IsNullOrWhiteSpace(protectedText))
                throw new ArgumentNullException(nameof(protectedText));

            SecurityToken validatedToken;
            // ReadToken only parses the text; the signature and the claims are checked afterwards
            // by ValidateToken.
            if (handler.ReadToken(protectedText) is JwtSecurityToken)
            {
                var key = new SymmetricSecurityKey(_secret);
                // Issuer, audience, lifetime and signing key are all validated, and a signature
                // and an expiry time are required. A token that is unsigned, expired or issued for
                // an audience outside the list therefore makes ValidateToken throw.
                var validationParameters = new TokenValidationParameters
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
                    IssuerSigningKeys = new List<SymmetricSecurityKey> { key }
                };

                var principal = handler.ValidateToken(
                    protectedText,
                    validationParameters,
                    out validatedToken);

                var claimIdent = principal.Identity as System.Security.Claims.ClaimsIdentity;

                var authTicket = new AuthenticationTicket(claimIdent, new AuthenticationProperties());

                // Copies the token's validity window into the ticket; DateTime.MinValue marks an
                // absent time and is skipped, so only real values are set.
                var validFrom = validatedToken.ValidFrom;
                var validTo = validatedToken.ValidTo;

                if (validFrom != DateTime.MinValue)
                    authTicket.Properties.IssuedUtc = validFrom.ToUniversalTime();
                if (validTo != DateTime.MinValue)
                    authTicket.Properties.ExpiresUtc = validTo.ToUniversalTime();

                return authTicket;
            }
            else
                throw new ArgumentOutOfRangeException(nameof(protectedText), "Invalid token.");
        }

    }
}
