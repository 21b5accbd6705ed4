/*
 * Keeps an in-memory, thread-safe map from client id to Audience. The constructor seeds ten fixed
 * audiences whose secrets each come from OAuthSettings.GetSecretIDBase64, AddAudience creates and
 * registers a new audience with a random key, and FindAudience looks one up by client id. Entries
 * live only as long as the store instance; nothing in this class persists them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web;
using Microsoft.Owin.Security.DataHandler.Encoder;
using UAWebAuthorizationService.Entities;
using UAWebCommon.Helpers;

namespace UAWebAuthorizationService.Models
{
    public class AudiencesStore
    {
        /// <summary>
        /// Public field that callers can read and change directly; every insertion in this class
        /// uses the audience's ClientId as the key.
        /// </summary>
        public ConcurrentDictionary<string, Audience> AudiencesList = new ConcurrentDictionary<string, Audience>();
        public AudiencesStore()
        {
            // TryAdd ignores a key that already exists, so if a client id were repeated the first
            // entry would be kept.
            AudiencesList.TryAdd("1991345352.unides.api.tordalio.com", new Audience { ClientId = "1991345352.unides.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO Unides-Service" });
            AudiencesList.TryAdd("1991345352.capture.api.tordalio.com", new Audience { ClientId = "1991345352.capture.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO Capture-Service" });
            AudiencesList.TryAdd("1991345352.uniview.api.tordalio.com", new Audience { ClientId = "1991345352.uniview.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO Uniview-Service" });
            AudiencesList.TryAdd("1991345352.workflow.api.tordalio.com", new Audience { ClientId = "1991345352.workflow.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO Workflow-Service" });
            AudiencesList.TryAdd("1991345352.dralalio.api.tordalio.com", new Audience { ClientId = "1991345352.dralalio.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO Dralalio" });
            AudiencesList.TryAdd("1991345352.webscan.workflow.api.tordalio.com", new Audience { ClientId = "1991345352.webscan.workflow.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO WebScan für Workflow" });
            AudiencesList.TryAdd("1991345352.webscan.capture.api.tordalio.com", new Audience { ClientId = "1991345352.webscan.capture.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO WebScan für Capture" });
            AudiencesList.TryAdd("1991345352.webscan.unides.api.tordalio.com", new Audience { ClientId = "1991345352.webscan.unides.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO WebScan für Unides" });
            AudiencesList.TryAdd("1991345352.deeplink.api.tordalio.com", new Audience { ClientId = "1991345352.deeplink.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO DeepLinkAccess für Unides" });
            AudiencesList.TryAdd("1991345352.hub.api.tordalio.com", new Audience { ClientId = "1991345352.hub.api.tordalio.com", Base64Secret = OAuthSettings.GetSecretIDBase64(), Name = "TORDALIO SignalR für Unides-SDK" });
        }
        public Audience AddAudience(string name)
        {
            // Format N yields 32 hex digits with no dashes, exactly filling the 32-character
            // ClientId limit.
            var clientId = Guid.NewGuid().ToString("N");
            // 32 random bytes encode to 43 Base64Url characters (44 in standard Base64, minus the
            // padding), within the 80-character secret limit, and decode back to a 256-bit HMAC
            // key in CustomJwtFormat.Protect.
            var key = new byte[32];
            System.Security.Cryptography.RandomNumberGenerator.Create().GetBytes(key);
            var base64Secret = TextEncodings.Base64Url.Encode(key);

            Audience newAudience = new Audience { ClientId = clientId, Base64Secret = base64Secret, Name = name };
            // The new audience is returned whatever TryAdd reports.
            AudiencesList.TryAdd(clientId, newAudience);
            return newAudience;
        }
        public Audience FindAudience(string clientId)
        {

            Audience aud = null;
            // Returns null for an unknown client id; a null clientId makes TryGetValue throw
            // ArgumentNullException.
            if (AudiencesList.TryGetValue(clientId, out aud))
            {
                return aud;
            }
            return null;
        }
    }
}
