// Added: UAWebCommon.Helpers.OAuthSettings was missing. Written from its callers: the services'
// Startup classes (issuer, accepted audiences, signing secret for CustomJwtFormat), 003 (token
// issuing, AudiencesStore secrets, standard-audience check) and the 041 access classes that
// compare a caller's key with GetSecretIDBase64().
using System;
using System.Configuration;
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.Owin.Security.DataHandler.Encoder;

namespace UAWebCommon.Helpers
{
    /// <summary>
    /// Settings shared by the token issuer (003) and the services that check its tokens. Issuer and
    /// secret come from appSettings "OAUTH_ISSUER" / "OAUTH_SECRET" (base64url, at least 32 bytes);
    /// without "OAUTH_SECRET" a random secret is made once per process, so tokens stay valid only
    /// while this host runs (as the refresh-token sessions of 003, which live in memory).
    /// </summary>
    public static class OAuthSettings
    {
        /// <summary>Claim type the "sub" of a token is mapped to, so Identity.Name is the user.</summary>
        public const string dralalioUsernameClaimtype = ClaimTypes.Name;

        private static readonly Lazy<string> _secret = new Lazy<string>(() =>
        {
            string configured = ConfigurationManager.AppSettings["OAUTH_SECRET"];
            if (!string.IsNullOrWhiteSpace(configured))
                return configured.Trim();
            var key = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(key);
            return TextEncodings.Base64Url.Encode(key);
        });

        public static string GetIssuer()
        {
            string configured = ConfigurationManager.AppSettings["OAUTH_ISSUER"];
            return string.IsNullOrWhiteSpace(configured) ? "UAWebAuthorizationService" : configured.Trim();
        }

        /// <summary>The signing secret as base64url text (the form 003's audiences keep it in).</summary>
        public static string GetSecretIDBase64()
        {
            return _secret.Value;
        }

        /// <summary>The signing secret as bytes (what the services check signatures with).</summary>
        public static byte[] GetSecretID()
        {
            return TextEncodings.Base64Url.Decode(GetSecretIDBase64());
        }

        /// <summary>Clients of the suite's own web modules (and the SignalR hub of 039).</summary>
        public static string[] GetStdDralalioAudienceIDs()
        {
            return new[]
            {
                "1991345352.unides.api.tordalio.com",
                "1991345352.capture.api.tordalio.com",
                "1991345352.uniview.api.tordalio.com",
                "1991345352.workflow.api.tordalio.com",
                "1991345352.dralalio.api.tordalio.com",
                "1991345352.hub.api.tordalio.com",
            };
        }

        public static string[] GetDeepLinkAudienceIDs()
        {
            return new[] { "1991345352.deeplink.api.tordalio.com" };
        }

        public static string[] GetMobileScanClientAudienceIDs()
        {
            return new[]
            {
                "1991345352.webscan.workflow.api.tordalio.com",
                "1991345352.webscan.capture.api.tordalio.com",
                "1991345352.webscan.unides.api.tordalio.com",
            };
        }

        /// <summary>
        /// Clients of the management service beyond the standard ones: the token issuer (003) knows
        /// no such client, so only those listed in appSettings "OAUTH_MANAGEMENT_AUDIENCES"
        /// (comma-separated).
        /// </summary>
        public static string[] GetManagementAudienceIDs()
        {
            string configured = ConfigurationManager.AppSettings["OAUTH_MANAGEMENT_AUDIENCES"] ?? "";
            return configured.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
