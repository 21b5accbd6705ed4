/*
 * Stores and redeems refresh tokens through the instance objects of InstanceService. ReceiveAsync
 * runs first on a refresh request. It finds the instance by token, marks the refresh as started,
 * remembers the old token in the OWIN context and hands back the stored ticket. CreateAsync then
 * adds a new token to the instance found by the ticket's audience and user name, and closes the
 * refresh for the old token. It also sets the ticket's expiry from the same properties the
 * password grant writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Owin.Security.Infrastructure;

using AuthorizationService.Models;

namespace UAWebAuthorizationService.OAuthServerProvider
{
    public class RefreshTokenProvider : IAuthenticationTokenProvider
    {
        public async Task CreateAsync(AuthenticationTokenCreateContext context)
        {
            // A GUID without hyphens gives a 32-character hex id, which is the token value
            // returned to the client.
            var refreshTokenId = Guid.NewGuid().ToString().Replace("-", "");
            // The instance is found by the ticket's audience and identity name, so the grant must
            // already have set the audience property.
            var oSession = InstanceService.GetInstance(InstanceService.GetInstanceUID(context.Ticket.Properties.Dictionary["audience"], context.Ticket.Identity.Name));

            oSession.AddRefreshToken(refreshTokenId, context.Ticket);
            //Alten Refresh für Zuordnung entfernen
            var sOldTokenId = context.OwinContext.Get<string>("OLD_TOKEN");
            oSession.EndRefreshTokenProcess(sOldTokenId);

            string sDeepLinkExpiresUTC;
            // Uses the same expiry rule as the password grant: the deep-link end capped by the
            // token life, or else the custom expiry.
            if (context.Ticket.Properties.Dictionary.TryGetValue("deep_link_expires_utc", out sDeepLinkExpiresUTC))
            {
                //deep link expires utc und token lifetime keep the min
                context.Ticket.Properties.ExpiresUtc = new DateTimeOffset(new DateTime(Math.Min(DateTime.UtcNow.AddMinutes(InstanceService.TokenLifeTime).Ticks, long.Parse(sDeepLinkExpiresUTC)), DateTimeKind.Utc));
            }
            else
            {
                string sCustomExpiresUTC;
                if (context.Ticket.Properties.Dictionary.TryGetValue("custom_expires_utc", out sCustomExpiresUTC))
                {
                    context.Ticket.Properties.ExpiresUtc = new DateTimeOffset(new DateTime(long.Parse(sCustomExpiresUTC), DateTimeKind.Utc));
                }
            }

            context.SetToken(refreshTokenId);
        }

        /// <summary>
        /// Each failure writes status 400 or 401 and returns without calling SetTicket, so the
        /// refresh gets no ticket.
        /// </summary>
        public async Task ReceiveAsync(AuthenticationTokenReceiveContext context)
        {
            //Session String ermitteln
            var oSession = InstanceService.GetInstanceByToken(context.Token);
            if (oSession == null)
            {
                context.Response.StatusCode = 400;
                context.Response.ContentType = "application/json";
                context.Response.ReasonPhrase = "invalid token";
                return;
            }

            //Session als gesperrt markieren
            oSession.StartRefreshTokenProcess(context.Token);
            //Refreshtoken zum Entfernen nach Token Erstellung im nächsten Schritt markieren
            context.OwinContext.Set<string>("OLD_TOKEN", context.Token);

            // The token is marked and remembered before it is consumed, so that CreateAsync can
            // close the process for it after the new token is made.
            var authenticationTicket = oSession.ConsumeRefreshToken(context.Token);
            if (authenticationTicket != null)
            {
                // A ticket whose ExpiresUtc has passed yields 401; a null ExpiresUtc compares as
                // false, so the ticket is accepted.
                if (authenticationTicket.Properties.ExpiresUtc <= DateTime.UtcNow)
                {
                    context.Response.StatusCode = 401;
                    context.Response.ContentType = "application/json";
                    context.Response.ReasonPhrase = "unauthorized";
                    return;
                }

                context.SetTicket(authenticationTicket);
            }
            else
            {
                context.Response.StatusCode = 400;
                context.Response.ContentType = "application/json";
                context.Response.ReasonPhrase = "invalid token";
            }
        }

        /// <summary>
        /// Only the async members are supported; both synchronous ones throw NotSupportedException.
        /// </summary>
        public void Create(AuthenticationTokenCreateContext context)
        {
            throw new NotSupportedException();
        }

        public void Receive(AuthenticationTokenReceiveContext context)
        {
            throw new NotSupportedException();
        }
    }
}
