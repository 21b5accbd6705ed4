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
            _instances[instance.InstanceUID] = instance;
            return instance;
        }

        /// <summary>
        /// Sign-in of a user with password (or, with <paramref name="bAuthByRefreshToken"/>, with a
        /// permanent token checked before). The sign-in of the suite builds the user context, which
        /// checks password and licence (common_cs Dralalio.Context.CUserContext.Build); that context
        /// is not in the build yet, so every sign-in is refused here until it is.
        /// </summary>
        public static BoolResult StartNewInstance(string userName, string password, string clientId, bool bAuthByRefreshToken, OdbcConnection con, out UserInfo appUser)
        {
            appUser = null;
            return new BoolResult(false, "Die Anmeldung ist nicht möglich: Benutzer- und Lizenzprüfung (CUserContext) fehlen in dieser Installation.");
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
