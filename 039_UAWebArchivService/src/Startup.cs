/*
 * Configures the OWIN pipeline for this service and validates incoming JSON Web Tokens.
 * Configuration registers CORS, exception-handling middleware, bearer authentication, SignalR at
 * /api/arc/hubs, and finally Web API. Later components run inside earlier ones, so requests reach
 * the hubs and controllers with the principal already set. CustomJwtFormat is the token format
 * that the bearer middleware uses: it checks signature, issuer, audience and lifetime against
 * values read in ConfigureOAuth, then turns the token into an authentication ticket. Web API uses
 * typed controller resolution, attribute routes and a global authorize filter.
 */
using Owin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Newtonsoft.Json.Converters;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using UAWebCommon.Helpers;
using Microsoft.Owin.Security.OAuth;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Security.DataHandler;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using Microsoft.Owin;
using UAWebCommon;

namespace UAWebArchivService
{
    /// <summary>
    /// Only reads tokens: Protect throws, so this format cannot be used to issue them.
    /// </summary>
    public class CustomJwtFormat : Microsoft.Owin.Security.ISecureDataFormat<Microsoft.Owin.Security.AuthenticationTicket>
    {
        private readonly String[] _audiences;
        private readonly byte[] _secret;
        private readonly String _issuer;

        public CustomJwtFormat(String issuer, String[] audiences, byte[] secret)
        {
            this._issuer = issuer;
            this._audiences = audiences;
            this._secret = secret;
        }

        public String Protect(Microsoft.Owin.Security.AuthenticationTicket data)
        {
            throw new NotSupportedException();
        }

        public Microsoft.Owin.Security.AuthenticationTicket Unprotect(String protectedText)
        {
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Set before validation so that the sub claim becomes the identity's Name.
            // LongTaskHubFilter builds its group names from that Name.
            tokenHandler.InboundClaimTypeMap["sub"] = ClaimTypes.Name;

            // Empty or whitespace text is rejected before any parsing.
            if (String.IsNullOrWhiteSpace(protectedText))
            {
                throw new ArgumentNullException("protectedText");
            }

            // ReadToken only parses the token. A token that is not a JWT is rejected here, before
            // the signature is checked.
            var token = tokenHandler.ReadToken(protectedText);
           
            if (!(token is JwtSecurityToken))
            {
                throw new ArgumentOutOfRangeException("protectedText", "Invalid token.");
            }

            var signKey = new SymmetricSecurityKey(_secret);

            // The token must come from the configured issuer, carry one of the listed audiences,
            // have an expiry that has not passed, and be signed with the shared secret.
            var validationParams = new TokenValidationParameters()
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
                IssuerSigningKeys = new SymmetricSecurityKey[] { signKey }

            };

            Microsoft.IdentityModel.Tokens.SecurityToken validatedToken;
            // ValidateToken throws if any check fails, so the code below runs only for a token
            // that passed validation.
            System.Security.Claims.ClaimsIdentity identity = (System.Security.Claims.ClaimsIdentity) tokenHandler.ValidateToken(protectedText, validationParams, out validatedToken).Identity;

            var authProperties = new Microsoft.Owin.Security.AuthenticationProperties();

            // DateTime.MinValue means the token has no not-before time, and the ticket's IssuedUtc
            // then stays unset. The expiry below is handled the same way.
            DateTime issued = validatedToken.ValidFrom;
            if (issued != DateTime.MinValue)
            {
                authProperties.IssuedUtc = issued.ToUniversalTime();
            }

            DateTime expires = validatedToken.ValidTo;
            if (expires != DateTime.MinValue)
            {
                authProperties.ExpiresUtc = expires.ToUniversalTime();
            }

            return new Microsoft.Owin.Security.AuthenticationTicket(identity, authProperties);
        }
    }

    public class Startup
    {
        // Diese Methode wird von der Laufzeit aufgerufen. Verwenden Sie diese Methode, um Ihre Middlewarekomponenten hinzuzufügen.
        public void Configuration(IAppBuilder app)
        {
            // Order matters: CORS and exception handling wrap everything after them.
            // Authentication runs before SignalR and Web API so that both see the principal.
            app.UseCors(Microsoft.Owin.Cors.CorsOptions.AllowAll);
            app.Use(typeof(OwinExceptionHandling));
            ConfigureOAuth(app);

            HttpConfiguration config = ConfigureWebApi();

            app.UseWebApi(config);

        }


        private void ConfigureOAuth(IAppBuilder app)
        {
            string issuer = OAuthSettings.GetIssuer();

            // The token is accepted if its audience matches any entry in the combined list of
            // standard and deep-link audience IDs.
            List<string> audiences = new List<string>(OAuthSettings.GetStdDralalioAudienceIDs());
            byte[] signKey = OAuthSettings.GetSecretID();

            audiences.AddRange(OAuthSettings.GetDeepLinkAudienceIDs());

            // In Active mode the middleware checks the token on every request. The provider is
            // given the query parameter name access_token.
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions
            {
                AuthenticationMode = Microsoft.Owin.Security.AuthenticationMode.Active,
                AccessTokenFormat = new CustomJwtFormat(issuer, audiences.ToArray(), signKey),
                Provider = new QueryStringOAuthBearerProvider("access_token"),

            });

            //Middleware für SignalR registrieren
            app.MapSignalR("/api/arc/hubs", new HubConfiguration
            {
                EnableJSONP = false,
                EnableJavaScriptProxies = true,
                EnableDetailedErrors = true,
            });
        }

        private HttpConfiguration ConfigureWebApi()
        {
            // The JSON formatter's settings are then replaced with a fresh default
            // JsonSerializerSettings. A global AuthorizeAttribute is also added, so any action
            // without an opt-out needs an authenticated principal.
            HttpConfiguration config = CreateTypedConfiguration();

            

            ((JsonMediaTypeFormatter)config.Formatters.JsonFormatter).SerializerSettings = new JsonSerializerSettings()
            {
                
            };

            //standard authorization - request header must contain Bearer token
            config.Filters.Add(new System.Web.Http.AuthorizeAttribute());

            return config;
        }


        private static HttpConfiguration CreateTypedConfiguration()
        {
            HttpConfiguration typedConfiguration = new HttpConfiguration();

            // Added before routing is set up, so unhandled exceptions from every controller reach
            // this filter.
            typedConfiguration.Filters.Add(new UAWebCommon.UnhandledExceptionFilterAttribute());

            // Controller discovery uses the typed resolver for Startup in place of the default.
            typedConfiguration.Services.Replace(
                typeof(System.Web.Http.Dispatcher.IHttpControllerTypeResolver),
                new TypedHttpControllerTypeResolver<Startup>());

            // Routes come only from route attributes, read through the typed provider. No
            // convention routes are registered.
            typedConfiguration.MapHttpAttributeRoutes(
                new TypedDirectRouteProvider<Startup>());

            return typedConfiguration;
        }
    }
}
