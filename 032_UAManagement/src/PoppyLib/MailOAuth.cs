/*
 * Obtains OAuth2 access tokens through MSAL public client applications and wraps them as a MailKit
 * SASL OAuth2 mechanism. The MSAL token cache lives in MsalV3Token as an encrypted string. Before
 * each cache access the string is decrypted and loaded, and after an access that changed the
 * cache, the cache is serialized, encrypted and written back. CheckOAuth builds an instance from
 * stored settings, seeds MsalV3Token, runs AcquireTokenSilent and copies the possibly refreshed
 * cache back to the settings object; for POP3 account settings it also writes the cache to the
 * database. AcquireToken signs in interactively to fill an empty cache.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using MailKit.Security;
using Microsoft.Identity.Client;
using UAManagement;
using UAManagement.Email;
using UAManagement.Helpers;
using UAManagement.Server;

namespace PoppyLib
{
    public class MailOAuth
    {
        private readonly string redirectUri;
        private readonly string mailScope;
        private readonly string clientId;
        private readonly string tenantId;

        /// <summary>
        /// Set this before AcquireTokenSilent so the cache can be restored, and read it afterwards
        /// to persist any refresh; null or empty means the silent call starts with an empty cache.
        /// </summary>
        public string MsalV3Token { get; set; }

        /// <summary>
        /// Set only by a successful AcquireTokenSilent; AcquireToken never sets it.
        /// </summary>
        public SaslMechanismOAuth2 SaslOAuth2 { get; private set; }

        public MailOAuth(string redirectUri, string mailScope, string clientId, string tenantId)
        {
            this.redirectUri = redirectUri;
            this.mailScope = mailScope;
            this.clientId = clientId;
            this.tenantId = tenantId;
        }

        /// <summary>
        /// A new client is built per call, so its only cached state is what the before-access hook
        /// loads from MsalV3Token; async calls are blocked on with Result, and any exception is
        /// returned as a false BoolResult carrying the message.
        /// </summary>
        public BoolResult AcquireTokenSilent()
        {
            AuthenticationResult result;
            try
            {
                IPublicClientApplication app = PublicClientApplicationBuilder
                    .Create(clientId)
                    .WithTenantId(tenantId)
                    .WithRedirectUri(redirectUri)
                    .Build();
                // The before-access hook must load the cache so GetAccountsAsync can find an
                // account; the after-access hook captures tokens MSAL refreshed during the call.
                app.UserTokenCache.SetBeforeAccess(BeforeAccessNotification);
                app.UserTokenCache.SetAfterAccess(AfterAccessNotification);
                string[] scopes = new[] { "email", "offline_access", mailScope };
                // With an empty cache the account is null, the silent call throws, and the method
                // returns false.
                IAccount account = app.GetAccountsAsync().Result.FirstOrDefault();
                result = app.AcquireTokenSilent(scopes, account).ExecuteAsync().Result;
                // The account's user name and the access token are the XOAUTH2 credentials MailKit
                // sends at login.
                SaslOAuth2 = new SaslMechanismOAuth2(result.Account.Username, result.AccessToken);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
            return new BoolResult(true, null);
        }

        /// <summary>
        /// Only the after-access hook is registered, so an existing MsalV3Token is not loaded but
        /// replaced by the new cache once sign-in changes it; call AcquireTokenSilent later to turn
        /// that cache into credentials.
        /// </summary>
        public async System.Threading.Tasks.Task<BoolResult> AcquireToken()
        {
            try
            {
                IPublicClientApplication app = PublicClientApplicationBuilder
                 .Create(clientId)
                 .WithTenantId(tenantId)
                 .WithRedirectUri(redirectUri)
                 .Build();
                app.UserTokenCache.SetAfterAccess(AfterAccessNotification);
                string[] scopes = new[] { "email", "offline_access", mailScope };
                await app.AcquireTokenInteractive(scopes)
                    .ExecuteAsync();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
            return new BoolResult(true, null);
        }

        /// <summary>
        /// Decrypt or deserialize errors are swallowed and leave the cache empty, so the failure
        /// surfaces as a failed silent acquisition instead.
        /// </summary>
        private void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            if (!string.IsNullOrEmpty(MsalV3Token))
            {
                try
                {
                    var blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                    string decryptedToken = blowfish.Decrypt(MsalV3Token);
                    byte[] byteArray = blowfish.StringToByteArray(decryptedToken);
                    args.TokenCache.DeserializeMsalV3(byteArray);
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes only when MSAL reports a change, so an unchanged cache keeps the previous string;
        /// the steps mirror the before-access hook in reverse: bytes to string, then encrypt.
        /// </summary>
        private void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            if (args.HasStateChanged)
            {
                var blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                string cacheToken = blowfish.ByteArrayToString(args.TokenCache.SerializeMsalV3());
                MsalV3Token = blowfish.Encrypt(cacheToken);
            }
        }

        /// <summary>
        /// smtpMode selects the OAUTH_SMTP_* fields, otherwise the OAUTH_* fields; returns null
        /// when the chosen enabled flag is off, which makes MailProxy use password login; throws
        /// with the MSAL message when silent acquisition fails.
        /// </summary>
        public static SaslMechanismOAuth2 CheckOAuth(string connStrUD, CPop3AccInfo pop3AccInfo, bool smtpMode)
        {
            if (smtpMode)
            {
                if (pop3AccInfo.OAUTH_SMTP_ENABLED)
                {
                    MailOAuth oauth = new MailOAuth(pop3AccInfo.OAUTH_SMTP_REDIRECT_URI, pop3AccInfo.OAUTH_SMTP_MAIL_SCOPE, pop3AccInfo.OAUTH_SMTP_CLIENT_ID, pop3AccInfo.OAUTH_SMTP_TENANT_ID);
                    oauth.MsalV3Token = pop3AccInfo.OAUTH_SMTP_MSALV3_TOKEN;
                    BoolResult oauthResult = oauth.AcquireTokenSilent();
                    if (!oauthResult.Result)
                        throw new Exception(oauthResult.Error.ErrorMsg);

                    // Copied back on every success, so the in-memory settings always carry the
                    // latest cache.
                    pop3AccInfo.OAUTH_SMTP_MSALV3_TOKEN = oauth.MsalV3Token;

                    // Persisted only when both a connection string and a record ID exist, and
                    // rewritten even if the cache did not change.
                    if (connStrUD != null && pop3AccInfo.PKey.ID != null)
                    {
                        using (OdbcConnection conn = new OdbcConnection(connStrUD))
                        {
                            conn.Open();
                            // ODBC binds positional ? markers, so parameter names are irrelevant
                            // but the Add order must be token first, then ID.
                            using (OdbcCommand comm = new OdbcCommand("UPDATE SYS_POP3_ACCOUNTS SET OAUTH_SMTP_MSALV3_TOKEN = ? WHERE ID = ?", conn))
                            {
                                comm.Parameters.AddWithValue("", pop3AccInfo.OAUTH_SMTP_MSALV3_TOKEN);
                                comm.Parameters.AddWithValue("", pop3AccInfo.PKey.ID);
                                comm.ExecuteNonQuery();
                            }
                        }
                    }

                    return oauth.SaslOAuth2;
                }
            }
            else
            {
                // Receiving path: same steps as above with the OAUTH_* fields and column.
                if (pop3AccInfo.OAUTH_ENABLED)
                {
                    MailOAuth oauth = new MailOAuth(pop3AccInfo.OAUTH_REDIRECT_URI, pop3AccInfo.OAUTH_MAIL_SCOPE, pop3AccInfo.OAUTH_CLIENT_ID, pop3AccInfo.OAUTH_TENANT_ID);
                    oauth.MsalV3Token = pop3AccInfo.OAUTH_MSALV3_TOKEN;
                    BoolResult oauthResult = oauth.AcquireTokenSilent();
                    if (!oauthResult.Result)
                        throw new Exception(oauthResult.Error.ErrorMsg);

                    pop3AccInfo.OAUTH_MSALV3_TOKEN = oauth.MsalV3Token;

                    if (connStrUD != null && pop3AccInfo.PKey.ID != null)
                    {
                        using (OdbcConnection conn = new OdbcConnection(connStrUD))
                        {
                            conn.Open();
                            using (OdbcCommand comm = new OdbcCommand("UPDATE SYS_POP3_ACCOUNTS SET OAUTH_MSALV3_TOKEN = ? WHERE ID = ?", conn))
                            {
                                comm.Parameters.AddWithValue("", pop3AccInfo.OAUTH_MSALV3_TOKEN);
                                comm.Parameters.AddWithValue("", pop3AccInfo.PKey.ID);
                                comm.ExecuteNonQuery();
                            }
                        }
                    }

                    return oauth.SaslOAuth2;
                }
            }
            return null;
        }

        /// <summary>
        /// No enabled-flag check here: smtpMode true always attempts OAuth and updates only
        /// smtpInfo, never the database; smtpMode false returns null without doing anything.
        /// </summary>
        public static SaslMechanismOAuth2 CheckOAuth(string connStrUD, SMTPSettingsInfo smtpInfo, bool smtpMode)
        {
            if (smtpMode)
            {
                MailOAuth oauth = new MailOAuth(smtpInfo.OAUTH_SMTP_REDIRECT_URI, smtpInfo.OAUTH_SMTP_MAIL_SCOPE, smtpInfo.OAUTH_SMTP_CLIENT_ID, smtpInfo.OAUTH_SMTP_TENANT_ID);
                oauth.MsalV3Token = smtpInfo.OAUTH_SMTP_MSALV3_TOKEN;
                BoolResult oauthResult = oauth.AcquireTokenSilent();
                if (!oauthResult.Result)
                    throw new Exception(oauthResult.Error.ErrorMsg);

                smtpInfo.OAUTH_SMTP_MSALV3_TOKEN = oauth.MsalV3Token;

                return oauth.SaslOAuth2;
            }
            return null;
        }
    }
}
