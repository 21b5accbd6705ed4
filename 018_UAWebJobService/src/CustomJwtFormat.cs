/*
 * Turns a bearer token string into an OWIN AuthenticationTicket by validating it as a signed JWT.
 * The check uses the issuer, audiences and symmetric key given at construction. Startup creates
 * one instance for the OAuth bearer middleware, which calls Unprotect on incoming tokens. Protect
 * throws NotImplementedException, so this format can only read tokens and never issues them.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel;
using System.Collections.Generic;
using Microsoft.Owin.Security;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using UAWebCommon.Helpers;

namespace UAWebJobService
{
    public class CustomJwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        private readonly string[] _audiences;
        private readonly byte[] _secret;
        private readonly string _issuer;

        public CustomJwtFormat(string issuer,string[] audiences, byte[] secret)
        {
            this._issuer = issuer;
            this._audiences = audiences;
            this._secret = secret;
        }

        public string Protect(AuthenticationTicket data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A blank string or text that does not parse as a JWT is rejected before full validation.
        /// ValidateToken throws on a bad signature, a wrong issuer or audience, or a missing or
        /// expired lifetime, and that exception is not caught here.
        /// </summary>
        public AuthenticationTicket Unprotect(string protectedText)
        {
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();

            //Waehrend deserialisierung des Tickets wird der Claim-Typ im Principal auf "unknown"-Claims gesetzt
            //bei dralalioUsernameClaimtype wird dieser Wert nun gemapped um IsAuthenticated in Combination mit ClaimsPrinipal zu setzen

            handler.InboundClaimTypeMap["sub"] = UAWebCommon.Helpers.OAuthSettings.dralalioUsernameClaimtype;

            if (string.IsNullOrWhiteSpace(protectedText))
            {
                throw new ArgumentNullException("protectedText");
            }
            if (!(handler.ReadToken(protectedText) is JwtSecurityToken))
            {
                throw new ArgumentOutOfRangeException("protectedText", "Invalid token.");
            }

            var signingKey = new SymmetricSecurityKey(_secret);

            TokenValidationParameters validationParameters =
            new TokenValidationParameters()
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
                IssuerSigningKeys = new List<SymmetricSecurityKey>() { signingKey },
            };

            SecurityToken securityT;

            ClaimsPrincipal claimsPrincipal = handler.ValidateToken(protectedText, validationParameters, out securityT);
            ClaimsIdentity ci = (ClaimsIdentity)claimsPrincipal.Identity;

            AuthenticationProperties authenticationProperties = new AuthenticationProperties();

            // Expiry is required, so validTo is set for any token that passed validation.
            // validFrom is DateTime.MinValue when the token has no not-before time, and IssuedUtc
            // then stays unset.
            DateTime validFrom = securityT.ValidFrom;
            if (validFrom != DateTime.MinValue)
            {
                authenticationProperties.IssuedUtc = validFrom.ToUniversalTime();
            }
            DateTime validTo = securityT.ValidTo;
            if (validTo != DateTime.MinValue)
            {
                authenticationProperties.ExpiresUtc = validTo.ToUniversalTime();
            }

            return new AuthenticationTicket(ci, authenticationProperties);
        }
    }
}
