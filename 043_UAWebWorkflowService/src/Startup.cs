/*
 * Builds the OWIN pipeline for the workflow service in order: open CORS, exception handling, JWT
 * bearer authentication, then Web API. Authentication must come before Web API so that controller
 * [Authorize] attributes and User see the validated identity.
 */
using System.Collections.Generic;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using UAWebCommon.Helpers;
using Microsoft.Owin.Security.OAuth;
using System.Web.Http;
using System.Web.Http.Dispatcher;

using Owin;

[assembly: OwinStartup(typeof(UAWebWorkflowService.Startup))]
namespace UAWebWorkflowService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            app.UseCors(Microsoft.Owin.Cors.CorsOptions.AllowAll);
            app.Use<UAWebCommon.OwinExceptionHandling>();

            ConfigureOAuth(app);

            var conf = ConfigureWebApi();
            app.UseWebApi(conf);
        }

        private void ConfigureOAuth(IAppBuilder app)
        {
            string issuer = OAuthSettings.GetIssuer();
            // Tokens issued for any of three audience groups are accepted; all of them go into a
            // single array given to CustomJwtFormat with the issuer and secret.
            var listAudiences = new List<string>(OAuthSettings.GetStdDralalioAudienceIDs());
            var secret = OAuthSettings.GetSecretID();
            listAudiences.AddRange(OAuthSettings.GetMobileScanClientAudienceIDs());
            listAudiences.AddRange(OAuthSettings.GetDeepLinkAudienceIDs());
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions
            {
                AuthenticationMode = AuthenticationMode.Active,
                AccessTokenFormat = new CustomJwtFormat(issuer, listAudiences.ToArray(), secret),
                Provider = new UAWebCommon.Helpers.QueryStringOAuthBearerProvider("access_token")
            });
        }

        /// <summary>
        /// Konfiguriert die WebApi.
        /// </summary>
        private HttpConfiguration ConfigureWebApi()
        {
            HttpConfiguration config = CreateTypedConfiguration();
            // Replaces the formatter's serializer settings with a fresh default object, discarding
            // whatever settings it had before.
            config.Formatters.JsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();
            return config;
        }

        private static HttpConfiguration CreateTypedConfiguration()
        {
            var config = new HttpConfiguration();

            config.Filters.Add(new UAWebCommon.UnhandledExceptionFilterAttribute());

            // Both the controller type resolver and the attribute route provider are swapped for
            // versions typed on Startup; routes come only from the attributes on the controllers.
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new TypedHttpControllerTypeResolver<Startup>());
            config.MapHttpAttributeRoutes(new TypedDirectRouteProvider<Startup>());
            return config;
        }
    }
}
