/*
 * Builds the OWIN pipeline in a fixed order: CORS for all origins, the exception-handling
 * middleware, bearer-token authentication through CustomJwtFormat, and Web API last. Because of
 * this order, controller actions see only requests that have already passed the earlier stages.
 */
using Microsoft.Owin.Security.OAuth;
using Owin;
using System;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using UAWebCommon;
using UAWebCommon.Helpers;

namespace UAWebJobService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {           
            // Activate cors
            app.UseCors(Microsoft.Owin.Cors.CorsOptions.AllowAll);

            // Unhandled-Exception Middleware
            app.Use<OwinExceptionHandling>();

            ConfigureOAuth(app);

            HttpConfiguration config = ConfigureWebApi();

            app.UseWebApi(config);
        }

        /// <summary>
        /// Tokens are checked against exactly the issuer, audience IDs and secret bytes read here
        /// from OAuthSettings. Changing any one of them makes tokens built with the old value fail
        /// validation.
        /// </summary>
        private void ConfigureOAuth(IAppBuilder app)
        {
            string issuer = OAuthSettings.GetIssuer();

            string[] audienceIds = OAuthSettings.GetStdDralalioAudienceIDs();

            byte[] keyByteArr = OAuthSettings.GetSecretID();


            var options = new OAuthBearerAuthenticationOptions
            {
                AccessTokenFormat = new CustomJwtFormat(issuer, audienceIds, keyByteArr)
            };


            app.UseOAuthBearerAuthentication(options);
        }

        private HttpConfiguration ConfigureWebApi()
        {
            var config = CreateTypedConfiguration();

            // Assigns fresh default JSON serializer settings, replacing whatever settings the
            // formatter had before.
            config.Formatters.JsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();

            return config;
        }

        private static HttpConfiguration CreateTypedConfiguration()
        {
            var config = new HttpConfiguration();
            
            // ExceptionFilter
            config.Filters.Add(new UAWebCommon.UnhandledExceptionFilterAttribute());
        
            // Web API will look only in routes defined in the given controllers              
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new TypedHttpControllerTypeResolver<Startup>());
            config.MapHttpAttributeRoutes(new TypedDirectRouteProvider<Startup>());

            return config;
        }
    }
}
