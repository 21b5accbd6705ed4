/*
 * Builds the OWIN pipeline for the service: CORS, an exception-handling middleware, bearer token
 * authentication, then Web API. Middleware runs in registration order, so authentication sets the
 * user before Web API checks the Authorize attributes on the controllers.
 */
using Microsoft.Owin.Security.OAuth;
using Microsoft.Owin.Cors;
using Owin;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;
using UAManagement.Helpers;
using UAWebCommon;
using UAWebCommon.Helpers;
using UAWebCommon.Models;

namespace UAWebManagementService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // Allow CORS for all origins.
            app.UseCors(CorsOptions.AllowAll);

            // Registered ahead of authentication and Web API, so those stages run inside it.
            app.Use<OwinExceptionHandling>();

            ConfigureOAuth(app);
                 
            var config = ConfigureWebApi();
            app.UseWebApi(config);

        }

        private void ConfigureOAuth(IAppBuilder app)
        {
            // Tokens are accepted for any audience in the management, standard and deep-link
            // lists. The secret is passed as bytes, unlike the base64 form the controllers hand to
            // JobAccess.
            var issuer = OAuthSettings.GetIssuer();
            var audienceList = new List<string>();
            audienceList.AddRange(OAuthSettings.GetManagementAudienceIDs());
            audienceList.AddRange(OAuthSettings.GetStdDralalioAudienceIDs());
            audienceList.AddRange(OAuthSettings.GetDeepLinkAudienceIDs());
            var secret = OAuthSettings.GetSecretID();

            // Bearer tokens are decoded by CustomJwtFormat, and the provider is constructed with
            // the access_token name.
            app.UseOAuthBearerAuthentication(
                new OAuthBearerAuthenticationOptions
                {
                    AccessTokenFormat = new CustomJwtFormat(issuer, audienceList.ToArray(), secret),
                    Provider = new QueryStringOAuthBearerProvider("access_token")
                });
        }

        private HttpConfiguration ConfigureWebApi()
        {
            HttpConfiguration config = CreateTypedConfiguration();
            // Replaces the JSON formatter's settings with a fresh instance, so plain Json.NET
            // defaults apply to every response.
            config.Formatters.JsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();

            return config;
        }

        private static HttpConfiguration CreateTypedConfiguration()
        {
            // Create configuration with Startup type-based controller resolution.
            var config = new HttpConfiguration();
            // Registered in the configuration's global filters, so it applies to every action.
            config.Filters.Add(new UnhandledExceptionFilterAttribute());

            // Override resolver with type-based version.
            config.Services.Replace(
                typeof(IHttpControllerTypeResolver), new TypedHttpControllerTypeResolver<Startup>());

            // Add explicit route/directDispatcher types, in order of precedence.
            config.MapHttpAttributeRoutes(new TypedDirectRouteProvider<Startup>());

            return config;
        }
    }
}
