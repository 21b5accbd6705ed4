// Added: UAWebUAWebAuthorizationService.Startup was missing (048 GarlaTix.Startup builds the
// "/api/auth" and "/Token" branch with it). Written in the style of the other services' Startup
// classes (018/039/042/043): CORS, exception middleware, the token endpoint "/Token" (password and
// refresh-token grants, JWT access tokens), bearer authentication for this service's own
// controllers, Web API.
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using AuthorizationService.Models;
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Security.OAuth;
using Owin;
using UAWebAuthorizationService.Formats;
using UAWebAuthorizationService.OAuthServerProvider;
using UAWebCommon;
using UAWebCommon.Helpers;

namespace UAWebUAWebAuthorizationService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // CORS first, so preflight requests of browser clients are answered before anything else.
            app.UseCors(CorsOptions.AllowAll);
            app.Use<OwinExceptionHandling>();

            ConfigureOAuth(app);

            app.UseWebApi(ConfigureWebApi());
        }

        private void ConfigureOAuth(IAppBuilder app)
        {
            // The controllers here serve signed-in module users and deep links (AppInstance,
            // RefreshTokens) and the mobile scan app (FileTransfer).
            var audiences = new List<string>(OAuthSettings.GetStdDralalioAudienceIDs());
            audiences.AddRange(OAuthSettings.GetMobileScanClientAudienceIDs());
            audiences.AddRange(OAuthSettings.GetDeepLinkAudienceIDs());
            var tokenFormat = new CustomJwtFormat(OAuthSettings.GetIssuer(), audiences.ToArray(), OAuthSettings.GetSecretID());

            app.UseOAuthAuthorizationServer(new OAuthAuthorizationServerOptions
            {
                TokenEndpointPath = new PathString("/Token"),
                AllowInsecureHttp = true,
                Provider = new ApplicationOAuthServerProvider(),
                AccessTokenFormat = tokenFormat,
                RefreshTokenProvider = new RefreshTokenProvider(),
                AccessTokenExpireTimeSpan = TimeSpan.FromMinutes(InstanceService.TokenLifeTime)
            });

            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions
            {
                AccessTokenFormat = tokenFormat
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
