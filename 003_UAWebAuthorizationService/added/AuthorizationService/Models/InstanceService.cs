// Added: AuthorizationService.Models.InstanceService was missing. Written from its callers in 003
// (ApplicationOAuthServerProvider, RefreshTokenProvider, CustomJwtFormat, the controllers): the
// sign-in sessions ("instances") of this host, one per user and client (audience), each holding
// the refresh tokens issued to it and a message channel (MessageInstanceContext). Sessions live in
// memory, as long as this host runs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Odbc;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using common_cs;
using Dralalio.Context;
using Microsoft.Owin.Security;
using UAManagement;
using UAManagement.FENSAREX;
using UAWebAuthorizationService.Entities;
using UAWebAuthorizationService.Models;

namespace AuthorizationService.Models
{
    public class InstanceService
    {
        private static readonly ConcurrentDictionary<string, InstanceService> _instances = new ConcurrentDictionary<string, InstanceService>();
        private static readonly AudiencesStore _audiences = new AudiencesStore();

        private readonly object _lock = new object();
        private readonly Dictionary<string, AuthenticationTicket> _refreshTokens = new Dictionary<string, AuthenticationTicket>();
        private readonly HashSet<string> _tokensInRefresh = new HashSet<string>();
        private CUserContext _userContext;

        private InstanceService(string clientId, string userName)
        {
            ClientId = clientId;
            UserName = userName;
            InstanceUID = GetInstanceUID(clientId, userName);
            Messages = new MessageInstanceContext();
        }

        public string InstanceUID { get; private set; }
        public string ClientId { get; private set; }
        public string UserName { get; private set; }
        public MessageInstanceContext Messages { get; private set; }

        /// <summary>Lifetime of access tokens in minutes: appSettings "OAUTH_TOKEN_LIFETIME_MINUTES", else 20.</summary>
        public static int TokenLifeTime
        {
            get
            {
                int minutes;
                return int.TryParse(ConfigurationManager.AppSettings["OAUTH_TOKEN_LIFETIME_MINUTES"], out minutes) && minutes > 0 ? minutes : 20;
            }
        }

        #region Registry

        public static string GetInstanceUID(string clientId, string userName)
        {
            return (clientId ?? "").ToLowerInvariant() + "/" + (userName ?? "");
        }

        public static InstanceService GetInstance(string instanceUID)
        {
            InstanceService instance;
            return instanceUID != null && _instances.TryGetValue(instanceUID, out instance) ? instance : null;
        }

        /// <summary>The session that issued <paramref name="refreshToken"/> (also while it is being refreshed).</summary>
        public static InstanceService GetInstanceByToken(string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
                return null;
            return _instances.Values.FirstOrDefault(i => i.HoldsToken(refreshToken));
        }

        public static Audience FindAudience(string clientId)
        {
            return _audiences.FindAudience(clientId);
        }

        /// <summary>The audience ("aud") claim of a token's identity.</summary>
        public static Claim GetAudienceID(IIdentity identity)
        {
            var claims = identity as ClaimsIdentity;
            return claims == null ? null : claims.FindFirst("aud");
        }

        /// <summary>
        /// A fresh session of <paramref name="userName"/> at <paramref name="clientId"/>; an older one
        /// ends together with its refresh tokens. For callers that have checked the user already
        /// (refresh token of the user's session, deep link); <paramref name="password"/> is not checked.
        /// </summary>
        public static InstanceService StartNewInstance(string userName, string clientId, string password)
        {
            var instance = new InstanceService(clientId, userName);
            InstanceService older = GetInstance(instance.InstanceUID);
            _instances[instance.InstanceUID] = instance;
            if (older != null)
                older.ReleaseInstance();
            return instance;
        }

        /// <summary>
        /// Sign-in of a user with password (or, with <paramref name="bAuthByRefreshToken"/>, with a
        /// token of a running session of the same user). The password sign-in is the suite's own:
        /// the user context (common_cs Dralalio.Context.CUserContext.Build) checks user, password
        /// and the licence of the module the client stands for; its refusal comes back with the
        /// suite's login message (CHelpers.CreateLoginErrorMessage). The new session keeps that
        /// context (and with it the licence) until it ends.
        /// </summary>
        public static BoolResult StartNewInstance(string userName, string password, string clientId, bool bAuthByRefreshToken, OdbcConnection con, out UserInfo appUser)
        {
            appUser = null;
            CUserContext userContext;
            if (bAuthByRefreshToken && GetInstanceByToken(password) != null)
            {
                // the session the token belongs to has signed in already; the new one takes over its context
                InstanceService previous = GetInstanceByToken(password);
                if (previous.UserName != userName || previous._userContext == null)
                    return new BoolResult(false, "Ungültiges Token.");
                userContext = previous._userContext;
                previous._userContext = null;
            }
            else
            {
                userContext = new CUserContext();
                CUserContext.Result result;
                lock (_signInLock)
                {
                    try
                    {
                        if (_systemContext == null)
                            _systemContext = new CSystemContext(false);
                    }
                    catch (Exception ex)
                    {
                        return new BoolResult(false, "Die Anmeldung ist nicht möglich: " + ex.Message);
                    }
                    result = userContext.Build(_systemContext, HerstellerID, userName, password, GetLicenseModel(clientId));
                }
                if (result != CUserContext.Result.SUCCESSFUL)
                {
                    string message;
                    bool licenceProblem;
                    CHelpers.CreateLoginErrorMessage(result, out message, out licenceProblem, false);
                    userContext.Dispose();
                    return new BoolResult(false, message);
                }
            }

            appUser = userContext.Data.UsrInfo ?? GetUserInfoByUserName(userName, con);
            InstanceService instance = StartNewInstance(userName, clientId, password);
            instance._userContext = userContext;
            return new BoolResult(true);
        }

        /// <summary>Producer id the suite's web services sign in with.</summary>
        private const string HerstellerID = "5973916284575656";

        /// <summary>
        /// The system context of this host, built from the installed configuration at the first
        /// sign-in (as every program's start does; again at the next one when that failed). Sign-ins
        /// run one at a time on it.
        /// </summary>
        private static CSystemContext _systemContext;
        private static readonly object _signInLock = new object();

        /// <summary>
        /// Licence model of the module a client stands for (the permission switch of the sign-in
        /// names the same modules); the other clients sign in as the web client.
        /// </summary>
        public static LicenseModel GetLicenseModel(string clientId)
        {
            switch ((clientId ?? "").ToLowerInvariant())
            {
                case "1991345352.unides.api.tordalio.com": return LicenseModel.UNIDES;
                case "1991345352.capture.api.tordalio.com": return LicenseModel.CAP;
                case "1991345352.uniview.api.tordalio.com": return LicenseModel.VIEWER;
                default: return LicenseModel.ModulWebClient;
            }
        }

        /// <summary>The user whose code (KUERZEL) is <paramref name="userName"/>, or null.</summary>
        public static UserInfo GetUserInfoByUserName(string userName, OdbcConnection con)
        {
            UserInfo user = User.GetById(userName, con);
            return user == null || user.Error != null ? null : user;
        }

        /// <summary>A permanent token is a refresh token of a session of the same user.</summary>
        public static BoolResult ValidatePermanentToken(string userName, string permanentToken)
        {
            InstanceService instance = GetInstanceByToken(permanentToken);
            if (instance == null || instance.UserName != userName)
                return new BoolResult(false, "Ungültiges Token.");
            return new BoolResult(true);
        }

        /// <summary>True when <paramref name="refreshToken"/> belongs to a session of <paramref name="userName"/>.</summary>
        public static bool ValidateUserByRefreshToken(string refreshToken, string userName)
        {
            InstanceService instance = GetInstanceByToken(refreshToken);
            return instance != null && instance.UserName == userName;
        }

        /// <summary>Drops the expired refresh tokens of <paramref name="instance"/>; returns how many valid ones it still holds.</summary>
        public static int ReleaseInvalidInstanceToken(InstanceService instance)
        {
            lock (instance._lock)
            {
                DateTimeOffset now = DateTimeOffset.UtcNow;
                foreach (string token in instance._refreshTokens.Where(t => t.Value.Properties.ExpiresUtc <= now).Select(t => t.Key).ToList())
                    instance._refreshTokens.Remove(token);
                return instance._refreshTokens.Count;
            }
        }

        /// <summary>Moves the session of <paramref name="identity"/> to the client <paramref name="newClientId"/>.</summary>
        public static bool ChangeInstanceAudience(InstanceService instance, IIdentity identity, string newClientId)
        {
            if (instance == null || identity == null || instance.UserName != identity.Name)
                return false;
            InstanceService removed;
            _instances.TryRemove(instance.InstanceUID, out removed);
            instance.ClientId = newClientId;
            instance.InstanceUID = GetInstanceUID(newClientId, instance.UserName);
            _instances[instance.InstanceUID] = instance;
            return true;
        }

        public static MessageInstanceContext GetMessageInstanceContext(IIdentity identity)
        {
            Claim audience = GetAudienceID(identity);
            return audience == null ? null : GetMessageInstanceContext(GetInstanceUID(audience.Value, identity.Name));
        }

        public static MessageInstanceContext GetMessageInstanceContext(string instanceUID)
        {
            InstanceService instance = GetInstance(instanceUID);
            return instance == null ? null : instance.Messages;
        }

        #endregion

        #region Refresh tokens of this session

        private bool HoldsToken(string token)
        {
            lock (_lock)
                return _refreshTokens.ContainsKey(token) || _tokensInRefresh.Contains(token);
        }

        public void AddRefreshToken(string refreshTokenId, AuthenticationTicket ticket)
        {
            lock (_lock)
                _refreshTokens[refreshTokenId] = ticket;
        }

        /// <summary>Marks <paramref name="token"/> as being redeemed; it is gone for good at EndRefreshTokenProcess.</summary>
        public void StartRefreshTokenProcess(string token)
        {
            lock (_lock)
                _tokensInRefresh.Add(token);
        }

        public void EndRefreshTokenProcess(string token)
        {
            if (token == null)
                return;
            lock (_lock)
            {
                _refreshTokens.Remove(token);
                _tokensInRefresh.Remove(token);
            }
        }

        /// <summary>The ticket <paramref name="token"/> stands for, or null; a token is redeemed once.</summary>
        public AuthenticationTicket ConsumeRefreshToken(string token)
        {
            lock (_lock)
            {
                AuthenticationTicket ticket;
                if (token == null || !_refreshTokens.TryGetValue(token, out ticket))
                    return null;
                _refreshTokens.Remove(token);
                return ticket;
            }
        }

        /// <summary>Ends this session.</summary>
        public void ReleaseInstance()
        {
            ((ICollection<KeyValuePair<string, InstanceService>>)_instances).Remove(new KeyValuePair<string, InstanceService>(InstanceUID, this));
            if (_userContext != null)
            {
                _userContext.DisposeLicense();
                _userContext.Dispose();
                _userContext = null;
            }
        }

        /// <summary>Ends this session when it belongs to <paramref name="identity"/>.</summary>
        public void ReleaseInstance(IIdentity identity)
        {
            if (identity != null && identity.Name == UserName)
                ReleaseInstance();
        }

        #endregion
    }
}
