/*
 * Routes incoming OWIN requests by path prefix to separate service startups, and supplies a JWT
 * format that turns a bearer string into an authentication ticket. Configuration registers one
 * MapWhen branch per prefix. Each branch builds its own pipeline by calling that service's
 * Startup.Configuration on the branch builder, so the services share no middleware set up here.
 * Branches are checked in registration order, and a request matching no prefix continues past
 * them. CustomJwtFormat only reads tokens: Protect throws, and Unprotect validates against the
 * issuer, audiences and symmetric secret given to its constructor.
 */
using Owin;
using System.IdentityModel.Tokens;
using System.Web.Http;
using System;
using Microsoft.Owin;
using System.Web;

namespace GarlaTix
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // Branch the pipeline here for requests that start with "/api/arc"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/arc")),
                map => {
                    // The branch lambda runs once, when the pipeline is built, not per request, so
                    // this startup instance exists only for that setup.
                    var startup = new UAWebArchivService.Startup();
                    startup.Configuration(map);
                }
            );

            // Branch the pipeline here for requests that start with "/api/cap"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/cap")),
                map => {
                    var startup = new UAWebCaptureService.Startup();
                    startup.Configuration(map);
                }
            );

            // Branch the pipeline here for requests that start with "/api/job"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/job")),
                map => {
                    var startup = new UAWebJobService.Startup();
                    startup.Configuration(map);
                }
            );

            // Branch the pipeline here for requests that start with "/api/wf"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/wf")),
                map => {
                    var startup = new UAWebWorkflowService.Startup();
                    startup.Configuration(map);
                }
            );

            // Branch the pipeline here for requests that start with "/api/man"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/man")),
                map => {
                    var startup = new UAWebManagementService.Startup();
                    startup.Configuration(map);
                }
            );

            // Branch the pipeline here for requests that start with "/api/auth"
            app.MapWhen(
                y => y.Request.Path.StartsWithSegments(new PathString("/api/auth")) ||
                     y.Request.Path.StartsWithSegments(new PathString("/Token")),
                map => {
                    // This branch also takes "/Token", so token requests reach the same service as
                    // "/api/auth". StartsWithSegments matches whole segments, so "/Token/x"
                    // matches but "/Tokens" does not.
                    var startup = new UAWebUAWebAuthorizationService.Startup();
                    startup.Configuration(map);
                }
            );
        }

        private void ConfigureOAuth(IAppBuilder app)
        {
        }
    }

    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
        }
    }

    public class CustomJwtFormat : Microsoft.Owin.Security.ISecureDataFormat<Microsoft.Owin.Security.AuthenticationTicket>
    {
        private readonly string[] _audiences;
        private readonly string _issuer;
        private readonly byte[] _secret;

        /// <summary>
        /// The secret bytes become the symmetric key that each Unprotect call checks signatures
        /// against.
        /// </summary>
        public CustomJwtFormat(string issuer, string[] audiences, byte[] secret)
        {
            _issuer = issuer;
            _audiences = audiences;
            _secret = secret;
        }

        public string Protect(Microsoft.Owin.Security.AuthenticationTicket data)
        {
            throw new NotSupportedException();
        }

        public Microsoft.Owin.Security.AuthenticationTicket Unprotect(string protectedText)
        {
            var tokenHandler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
            // Mapping "sub" to NameIdentifier makes the subject claim appear as the name
            // identifier in the returned identity.
            tokenHandler.InboundClaimTypeMap["sub"] = System.Security.Claims.ClaimTypes.NameIdentifier;
            if (string.IsNullOrWhiteSpace(protectedText))
                throw new ArgumentNullException("protectedText");

            // ReadToken only parses and does not check the signature; the validation below is what
            // rejects forged or expired tokens.
            var token = tokenHandler.ReadToken(protectedText) as System.IdentityModel.Tokens.Jwt.JwtSecurityToken;

            if (token == null)
                throw new ArgumentOutOfRangeException("protectedText", "Invalid token.");

            var validationKey = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(_secret);

            var validationParameters = new Microsoft.IdentityModel.Tokens.TokenValidationParameters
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
                IssuerSigningKeys = new[] { validationKey }
            };
            System.Security.Claims.ClaimsPrincipal claimsPrincipal;
            Microsoft.IdentityModel.Tokens.SecurityToken securityToken;
            // ValidateToken throws on any failed check (signature, issuer, audience, lifetime)
            // instead of returning null, so reaching the next line means the token passed.
            claimsPrincipal = tokenHandler.ValidateToken(protectedText, validationParameters, out securityToken);
            var identity = claimsPrincipal.Identity as System.Security.Claims.ClaimsIdentity;
            var properties = new Microsoft.Owin.Security.AuthenticationProperties();
            var issuedUtc = securityToken.ValidFrom;
            // MinValue means the token had no nbf or exp claim; the property is then left unset
            // instead of recording year 1.
            if (issuedUtc != DateTime.MinValue)
            {
                properties.IssuedUtc = issuedUtc.ToUniversalTime();
            }
            var expiresUtc = securityToken.ValidTo;
            if (expiresUtc != DateTime.MinValue)
            {
                properties.ExpiresUtc = expiresUtc.ToUniversalTime();
            }
            return new Microsoft.Owin.Security.AuthenticationTicket(identity, properties);
        }
    }
}
