// Added: UAWebCaptureService.Startup was missing (048 GarlaTix.Startup builds the "/api/cap"
// branch with it). Written in the style of the other services' Startup classes (018/039/042/043).
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Security.OAuth;
using Owin;
using UAWebCommon;
using UAWebCommon.Helpers;

namespace UAWebCaptureService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            app.UseCors(CorsOptions.AllowAll);
            app.Use<OwinExceptionHandling>();

            ConfigureOAuth(app);

            app.UseWebApi(ConfigureWebApi());
        }

        /// <summary>
        /// The capture controllers serve signed-in module users ("members") and the mobile scan app
        /// (WebScan); the token may also come as "access_token" in the query (download links).
        /// </summary>
        private void ConfigureOAuth(IAppBuilder app)
        {
            var audiences = new List<string>(OAuthSettings.GetStdDralalioAudienceIDs());
            audiences.AddRange(OAuthSettings.GetMobileScanClientAudienceIDs());

            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions
            {
                AccessTokenFormat = new CustomJwtFormat(OAuthSettings.GetIssuer(), audiences.ToArray(), OAuthSettings.GetSecretID()),
                Provider = new QueryStringOAuthBearerProvider("access_token")
            });
        }

        private HttpConfiguration ConfigureWebApi()
        {
            var config = new HttpConfiguration();
            config.Filters.Add(new UnhandledExceptionFilterAttribute());

            // Only this assembly's controllers and attribute routes.
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new TypedHttpControllerTypeResolver<Startup>());
            config.MapHttpAttributeRoutes(new TypedDirectRouteProvider<Startup>());

            config.Formatters.JsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();
            return config;
        }
    }
}
