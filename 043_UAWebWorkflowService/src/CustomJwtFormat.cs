/*
 * Turns a bearer token string into an OWIN authentication ticket by validating it as a signed JWT
 * against the issuer, audience list and symmetric key given to the constructor. Startup builds one
 * instance and installs it as the bearer middleware's token format, so requests authenticated that
 * way get their identity from Unprotect. Only reading is implemented; Protect throws.
 */
using System;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.Owin.Security;
using UAWebCommon.Models;

namespace UAWebWorkflowService
{
    /// <summary>
    /// Eine eigene Implementierung für das decodieren von Token einer OAuth/OWIN-Authtentifizierung
    /// </summary>
    public class CustomJwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        /// <summary>
        /// Set once in the constructor and read on every Unprotect call to build the validation
        /// parameters.
        /// </summary>
        private readonly string[] _audiences;
        private readonly byte[] _secret;
        private readonly string _issuer;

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
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Maps the sub claim to the standard name claim type, so User.Identity.Name in the
            // controllers is the token's subject.
            tokenHandler.InboundClaimTypeMap["sub"] = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";

            if (string.IsNullOrWhiteSpace(protectedText))
            {
                throw new ArgumentNullException(nameof(protectedText));
            }
            // Rejects text that reads as some other token kind before validation; null, empty or
            // whitespace input has already thrown above.
            if (!(tokenHandler.ReadToken(protectedText) is JwtSecurityToken))
            {
                throw new ArgumentOutOfRangeException(nameof(protectedText), "Invalid token.");
            }
            SymmetricSecurityKey symSecurityKey = new SymmetricSecurityKey(_secret);
            TokenValidationParameters validationParameters = new TokenValidationParameters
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
                IssuerSigningKeys = new[] { symSecurityKey }
            };

             // ValidateToken throws when any enabled check fails (signature, issuer, audience,
             // lifetime), so a bad token never produces a ticket.
             var claimsPrincipal = tokenHandler.ValidateToken(protectedText, validationParameters, out SecurityToken validatedToken);
             var identity = (System.Security.Claims.ClaimsIdentity)claimsPrincipal.Identity;

            AuthenticationProperties properties = new AuthenticationProperties();
            DateTime validFrom = validatedToken.ValidFrom;
            // MinValue means the token lacked that time claim. For example, a token with exp but
            // no nbf gets only ExpiresUtc.
            if (validFrom != DateTime.MinValue)
            {
                properties.IssuedUtc = new DateTimeOffset?(validFrom.ToUniversalTime());
            }
            DateTime validTo = validatedToken.ValidTo;
            if (validTo != DateTime.MinValue)
            {
                properties.ExpiresUtc = new DateTimeOffset?(validTo.ToUniversalTime());
            }
            return new AuthenticationTicket(identity, properties);
        }
    }
}
