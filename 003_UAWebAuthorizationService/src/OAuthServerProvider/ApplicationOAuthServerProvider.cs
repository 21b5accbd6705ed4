/*
 * Issues OWIN OAuth tickets for a set of registered audiences. ValidateClientAuthentication checks
 * the client id against the known audiences and stores the comma-split scope list in the OWIN
 * context. GrantResourceOwnerCredentials later reads that list to switch on refresh-token login,
 * permanent tokens and deep links. The password grant checks the user and per-client permissions
 * on one ODBC connection, starts an instance through InstanceService, builds claims, and puts the
 * audience plus optional expiry keys into the ticket properties. GrantRefreshToken reuses the old
 * ticket's identity and can move the instance to another audience. RefreshTokenProvider uses the
 * audience property to find the instance.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin.Security.OAuth;
using System.Data.Odbc;
using Microsoft.Owin.Security;
using UAManagement;
using System.Linq;
using UAWebCommon.Helpers;
using UAManagement.FENSAREX;
using Dralalio.Context;

using AuthorizationService.Models;
using UAManagement.Helpers;
using common_cs;
using UAWebAuthorizationService.Entities;
using UAManagement.Viewer;

namespace UAWebAuthorizationService.OAuthServerProvider
{
    public class ApplicationOAuthServerProvider : OAuthAuthorizationServerProvider
    {
        /// <summary>
        /// Accepts the client when its id names an audience that InstanceService.FindAudience
        /// returns; any other id is rejected with an error.
        /// </summary>
        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            string clientId = string.Empty;
            string clientSecret = string.Empty;

            // Credentials from the Basic header come first, and the form fields are the fallback;
            // either call fills context.ClientId, which is tested next.
            if (!context.TryGetBasicCredentials(out clientId, out clientSecret))
            {
                context.TryGetFormCredentials(out clientId, out clientSecret);
            }

            if (context.ClientId == null)
            {
                context.SetError("invalid_client data", "client_Id or client secret is invalid");
                return Task.FromResult<object>(null);
            }

            var audience = InstanceService.FindAudience(context.ClientId);

            if (audience == null)
            {
                context.SetError("invalid_clientId", string.Format("Invalid client_id '{0}'", context.ClientId));
                return Task.FromResult<object>(null);
            }
            // A missing scope parameter yields a one-element array holding an empty string, never
            // null. For example, scope "AUTH_BY_REFRESH_TOKEN,confirmed" becomes two entries. The
            // array is read back in GrantResourceOwnerCredentials.
            var scopes = (context.Parameters["scope"] ?? "").Split(',');
            context.OwinContext.Set("scope", scopes);
            // Stored under as:client_id so that later stages of the same request can read it from
            // the OWIN context.
            context.OwinContext.Set("as:client_id", clientId);
            context.Validated();
            return Task.FromResult<object>(null);
        }

        #region Grant OAuth By UserName And Password
        public override Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            // The user name, password and client id are joined only so they can be tested together
            // for an apostrophe; any apostrophe rejects the login with the generic error.
            var cleancontext = context.UserName + " : " + context.Password + " : " + context.ClientId; 

            if(cleancontext.Contains("'"))
            {
                context.SetError("invalid_grant", "The user name or password is incorrect");
                return Task.FromResult<object>(null);
            }

            // GrantRefreshToken and RefreshTokenProvider.CreateAsync read the audience property
            // again to find the user's instance, so it must stay present; a null client id is
            // stored as an empty string.
            var props = new AuthenticationProperties(new Dictionary<string, string>
                {
                    {"audience", (context.ClientId == null) ? string.Empty : context.ClientId}
                });

            // check additional Features
            bool bAddFeatureAuthByRefreshtoken = false;
            bool bAddFeatureDeepLink = false;
            string sPID = "";
            // This is null when no scope array was stored for this request; in that case both
            // features stay off.
            string[] sValidScopes = context.OwinContext.Get<string[]>("scope");
            if (sValidScopes != null)
            {
                bAddFeatureAuthByRefreshtoken = sValidScopes.Contains("AUTH_BY_REFRESH_TOKEN");
                //PID = DeepLink
                int iPos = Array.FindIndex(sValidScopes, s => s.StartsWith("DEEP_LINK_PID_"));
                // "DEEP_LINK_PID_" is 14 characters, so a scope "DEEP_LINK_PID_abc" gives sPID
                // "abc". The assignment inside the condition sets the deep-link flag from whether
                // such a scope was found, and only the first match is used.
                if (bAddFeatureDeepLink = (iPos >= 0))
                {
                    sPID = sValidScopes[iPos].Substring(14);
                }
            }

            // A deep-link login uses the synthetic user name DEEP_LINK_USER_ followed by the PID.
            // Without a PID scope sPID is empty, so the bare name DEEP_LINK_USER_ still matches
            // and is rejected just below, because the deep-link feature is off.
            bool bUserNameEqualToDeepLink = context.UserName == ("DEEP_LINK_USER_" + sPID);
            if (string.IsNullOrEmpty(context.UserName) || (bUserNameEqualToDeepLink && !bAddFeatureDeepLink))
            {
                context.SetError("invalid_grant", "The user name or password is incorrect");
                return Task.FromResult<object>(null);
            }

            var identity = new ClaimsIdentity("JWT");

            // Init with nulls supplies the connection string. The connection stays open for the
            // whole grant and is disposed when the using block ends, including on the early
            // returns.
            CConnectionContext cConCntx = new CConnectionContext();
            cConCntx.Init(null, null);
            using (OdbcConnection odbcCon = new OdbcConnection(cConCntx.UnidesConnectionString))
            {
                odbcCon.Open();

                // sALogin starts as the request user name and is replaced by the user's KUERZEL
                // for normal users; ValidateDeepLink compares it with the link's IssuedTo.
                string sALogin = context.UserName;
                UserInfo oUserInfo = null;
                if (!bUserNameEqualToDeepLink)
                {
                    oUserInfo = InstanceService.GetUserInfoByUserName(context.UserName, odbcCon);
                    if (oUserInfo == null)
                    {
                        context.SetError("invalid_grant", "The user name or password is incorrect");
                        return Task.FromResult<object>(null);
                    }

                    sALogin = oUserInfo.KUERZEL;

                    // Begin Permission

                    bool bPermissionOK = false;
                    // Web-scan and hub clients need no right flag here, because they are checked
                    // by refresh token further down. Each listed client id maps to one right, two
                    // of them are always allowed, and any other client id leaves bPermissionOK
                    // false and is rejected.
                    if (
                        context.ClientId.Contains(".webscan.")
                        || context.ClientId.Contains(".hub.")
                        )
                    {
                        bPermissionOK = true;
                    }
                    else
                    {
                        switch (context.ClientId)
                        {
                            case "1991345352.capture.api.tordalio.com":
                                bPermissionOK = oUserInfo.RECHTE.CanStartWebUnicapture;
                                break;
                            case "1991345352.uniview.api.tordalio.com":
                                bPermissionOK = oUserInfo.RECHTE.CanStartWebUniView;
                                break;
                            case "1991345352.workflow.api.tordalio.com":
                                bPermissionOK = oUserInfo.RECHTE.CanStartWebWorkflow;
                                break;
                            case "1991345352.unides.api.tordalio.com":
                                bPermissionOK = oUserInfo.RECHTE.CanStartWebUnides;
                                break;

                            case "1991345352.dralalio.api.tordalio.com": // StdAudience
                                bPermissionOK = true;
                                break;
                            case "1991345352.deeplink.api.tordalio.com":
                                bPermissionOK = true;
                                break;

                            default:
                                break;
                        }
                    }

                    // Every permission failure returns the same message as a wrong password, so
                    // the caller cannot tell the two apart.
                    if (!bPermissionOK)
                    {
                        context.SetError("invalid_grant", "The user name or password is incorrect");
                        return Task.FromResult<object>(null);
                    }
                }

                // Erneut starten des Dienstes

                if (context.ClientId.Contains(".webscan."))
                {
                    // For web-scan clients the password field carries a refresh token, which is
                    // validated against the user's KUERZEL. The scope array is read again from the
                    // OWIN context before the role is chosen.
                    sValidScopes = context.OwinContext.Get<string[]>("scope");
                    if (!InstanceService.ValidateUserByRefreshToken(context.Password, oUserInfo.KUERZEL))
                    {
                        context.SetError("invalid_grant", "The user name or password is incorrect");
                        return Task.FromResult<object>(null);
                    }

                    // alte Token löschen
                    InstanceService.StartNewInstance(oUserInfo.KUERZEL, context.ClientId, "");

                    // The KUERZEL is put into the name, sub and actor claims alike.
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", oUserInfo.KUERZEL));

                    identity.AddClaim(new Claim("sub", oUserInfo.KUERZEL));
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2009/09/identity/claims/actor", oUserInfo.KUERZEL));

                    sValidScopes = context.OwinContext.Get<string[]>("scope");
                    // A scope entry exactly equal to "confirmed" selects the confirmed role;
                    // otherwise the unconfirmed role is given.
                    if (sValidScopes.Contains("confirmed"))
                    {
                        identity.AddClaim(new Claim(ClaimTypes.Role, "web_scan_app_confirmed"));
                    }
                    else
                    {
                        identity.AddClaim(new Claim(ClaimTypes.Role, "web_scan_app_unconfirmed"));
                    }

                }
                else if (context.ClientId.Contains(".hub."))
                {
                    // Hub clients get the same refresh-token check and name claims as web-scan
                    // clients, but receive the hub_client role instead.
                    if (!InstanceService.ValidateUserByRefreshToken(context.Password, oUserInfo.KUERZEL))
                    {
                        context.SetError("invalid_grant", "The user name or password is incorrect");
                        return Task.FromResult<object>(null);
                    }

                    // alte Token löschen
                    InstanceService.StartNewInstance(oUserInfo.KUERZEL, context.ClientId, "");

                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", oUserInfo.KUERZEL));

                    identity.AddClaim(new Claim("sub", oUserInfo.KUERZEL));
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2009/09/identity/claims/actor", oUserInfo.KUERZEL));

                    // custom_expires_utc is stored as UTC ticks one day ahead. It is turned into
                    // ExpiresUtc after the using block, unless a deep-link expiry is also present.
                    identity.AddClaim(new Claim(ClaimTypes.Role, "hub_client"));

                    // Cache für 1 Tag. 
                    props.Dictionary.Add("custom_expires_utc", DateTime.Now.AddDays(1).ToUniversalTime().Ticks.ToString());

                }
                else if (!bUserNameEqualToDeepLink && UAWebCommon.Helpers.OAuthSettings.GetStdDralalioAudienceIDs().Contains(context.ClientId.ToLower()))  // if scopeIds ok
                {
                    // This applies only to standard audience ids, compared in lower case. If an
                    // instance already exists for this client and user and
                    // ReleaseInvalidInstanceToken returns a positive count, the login is refused
                    // with instance_locked.
                    var oInstance = InstanceService.GetInstance(InstanceService.GetInstanceUID(context.ClientId, oUserInfo.KUERZEL));
                    if (oInstance != null)
                    {
                        if (InstanceService.ReleaseInvalidInstanceToken(oInstance) > 0)
                        {
                            context.SetError("instance_locked", "Der Benutzer ist im aktuellen Modul bereits registriert!");
                            return Task.FromResult<object>(null);
                        }
                    }
                }

                if (bAddFeatureDeepLink)
                {
                    BoolResult oResult = new BoolResult(false);
                    // NormailizeGUID returns an empty string unless the PID is exactly 32
                    // characters, so an invalid PID skips the database lookup.
                    string sValidPID = NormailizeGUID(sPID);
                    // Deeplink
                    if (!string.IsNullOrEmpty(sValidPID))
                    {
                        var deeplink = DeepLinkMng.LoadDeepLinkFromDB(sValidPID, odbcCon);
                        if (deeplink != null)
                        {
                            // When the link has IssuedTo set, it passes only if sALogin equals
                            // that value.
                            BoolResult oValidateDeepLinkResult = ValidateDeepLink(deeplink, sALogin, odbcCon, cConCntx.DbType);
                            if (oValidateDeepLinkResult.Result)
                            {
                                // Document links grant a role plus a doc_read_right claim naming
                                // that document. Workflow links grant only a role. Other issue
                                // types add no claim but still count as valid.
                                switch (deeplink.IssueType)
                                {
                                    case ISSUE_TYPE.DOCUMENT_VIEW:
                                        identity.AddClaim(new Claim(ClaimTypes.Role, "deep_link_arc_view"));
                                        identity.AddClaim(new Claim("doc_read_right", deeplink.DocUID));
                                        break;

                                    case ISSUE_TYPE.WORKFLOW_VIEW:
                                        identity.AddClaim(new Claim(ClaimTypes.Role, "deep_link_wf_view"));
                                        break;

                                    default: break;
                                }
                                // A default ValidTo means the link has no end date; otherwise the
                                // end is stored as UTC ticks for the expiry calculation after the
                                // using block.
                                if (!CHelpFunctions.IsDefaultDateTime(deeplink.ValidTo))
                                {
                                    props.Dictionary.Add("deep_link_expires_utc", deeplink.ValidTo.ToUniversalTime().Ticks.ToString());
                                }
                                oResult = new BoolResult(true);
                            }
                            else
                            {
                                oResult = oValidateDeepLinkResult;
                            }
                        }
                    }

                    // oResult is still the initial false result when the PID was invalid or no
                    // link was loaded, so those cases are rejected as well.
                    if (!oResult.Result)
                    {
                        context.SetError("invalid_grant", oResult.Error.ErrorMsg);
                        return Task.FromResult<object>(null);
                    }
                }

                string sPassword = context.Password;
                // "%2B" is the URL-encoded plus sign, and only this one escape is undone, so
                // "ab%2Bc" becomes "ab+c".
                sPassword = sPassword.Replace("%2B", "+"); //reverse encoding

                // temporär Token benutzen
                if (bAddFeatureAuthByRefreshtoken)
                {
                    // "PERMANENT_TOKEN_" is 16 characters, so the rest of the scope entry is the
                    // token. When that token validates for the user name, it replaces the password
                    // passed to StartNewInstance; without such a scope the password is used as
                    // given.
                    int iPos = Array.FindIndex(sValidScopes, s => s.StartsWith("PERMANENT_TOKEN_"));
                    if (iPos >= 0)
                    {
                        string sPermanentToken = sValidScopes[iPos].Substring(16);
                        var oTokenResult = InstanceService.ValidatePermanentToken(context.UserName, sPermanentToken);
                        if (!oTokenResult.Result)
                        {
                            context.SetError("invalid_grant", oTokenResult.Error.ErrorMsg);
                            return Task.FromResult<object>(null);
                        }

                        sPassword = sPermanentToken;
                    }
                }

                // The synthetic deep-link user gets only the name claims built from the request
                // user name and a three-argument instance start. Its rights come from the
                // deep-link roles added above.
                if (bUserNameEqualToDeepLink && bAddFeatureDeepLink)
                {
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", context.UserName));
                    identity.AddClaim(new Claim("sub", context.UserName));
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2009/09/identity/claims/actor", context.UserName));
                    InstanceService.StartNewInstance(context.UserName, context.ClientId, "");
                }
                else
                {
                    // Normal logins are checked here. StartNewInstance receives the KUERZEL, the
                    // password or permanent token and the refresh-token flag, and returns the
                    // application user whose rights become role claims.
                    var oSession = InstanceService.StartNewInstance(oUserInfo.KUERZEL, sPassword, context.ClientId, bAddFeatureAuthByRefreshtoken, odbcCon, out UserInfo oAppUser);

                    if (oSession.Result)
                    {
                        identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", oAppUser.KUERZEL));
                        identity.AddClaim(new Claim("sub", oAppUser.KUERZEL));
                        identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2009/09/identity/claims/actor", oAppUser.NAME));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "members"));
                        // Rights are encoded as role strings of the form NAME;True or NAME;False,
                        // since bool.ToString gives True or False.
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_START_UNIDES;" + oAppUser.RECHTE.CanStartWebUnides.ToString()));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_START_UNICAPTURE;" + oAppUser.RECHTE.CanStartWebUnicapture.ToString()));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_START_UNIVIEW;" + oAppUser.RECHTE.CanStartWebUniView.ToString()));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_START_VERWWALTUNG;" + oAppUser.RECHTE.CanStartWebVerwaltung.ToString()));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_START_WORKFLOW;" + oAppUser.RECHTE.CanStartWebWorkflow.ToString()));
                        identity.AddClaim(new Claim(ClaimTypes.Role, "UA_CAN_REDIRECT_WORKFLOW;" + oAppUser.RECHTE.CanRedirectWebWorkflow.ToString()));

                        // START_MODUL is read for the looked-up user over the same open
                        // connection.
                        int iStartModuls = UAManagement.FENSAREX.User.GetStartModul(oUserInfo.KUERZEL, odbcCon);
                        identity.AddClaim(new Claim(ClaimTypes.Role, "START_MODUL;" + iStartModuls.ToString()));
                        // GetSBAFlag opens its own second connection while this one is still open.
                        identity.AddClaim(new Claim(ClaimTypes.Role, "IS_SBA;" + GetSBAFlag().ToString()));
                    }
                    else
                    {
                        // When Error is null, the null-conditional operator passes a null
                        // description.
                        context.SetError("invalid_grant", oSession.Error?.ErrorMsg);
                        return Task.FromResult<object>(null);
                    }
                }
            }

            string sDeepLinkExpiresUTC;
            // A deep-link expiry takes precedence over the hub's custom expiry and is capped by
            // the normal token life. For example, with TokenLifeTime 60 minutes and now 10:00 UTC,
            // a link ValidTo of 10:30 UTC gives 10:30, and a ValidTo of 12:00 gives 11:00. Without
            // either key, ExpiresUtc is not set here.
            if (props.Dictionary.TryGetValue("deep_link_expires_utc", out sDeepLinkExpiresUTC))
            {
                //deep link expires utc und token lifetime keep the min
                props.ExpiresUtc = new DateTimeOffset(new DateTime(Math.Min(DateTime.UtcNow.AddMinutes(InstanceService.TokenLifeTime).Ticks, long.Parse(sDeepLinkExpiresUTC)), DateTimeKind.Utc));
            }
            else
            {
                string sCustomExpiresUTC;
                if (props.Dictionary.TryGetValue("custom_expires_utc", out sCustomExpiresUTC))
                {
                    props.ExpiresUtc = new DateTimeOffset(new DateTime(long.Parse(sCustomExpiresUTC), DateTimeKind.Utc));
                }
            }

            // The ticket carries the identity and the properties, including the audience and any
            // expiry keys, which RefreshTokenProvider.CreateAsync reads again.
            var ticket = new AuthenticationTicket(identity, props);

            context.Validated(ticket);
            return Task.FromResult<object>(null);
        }

        #endregion

        #region ValidateDeepLink
        /// <summary>
        /// Returns REQUIRE_USER_LOGIN when the link has IssuedTo set and the login name is empty or
        /// different. Otherwise it returns the result of DeepLinkMng.ValidateDeepLink, where only
        /// VALID_RES.OK counts as success.
        /// </summary>
        private static BoolResult ValidateDeepLink(DeepLinkInfo dli, string sAuthUserName, OdbcConnection odbcCon, DBType dbType)
        {
            bool bRequireUserLogin = false;
            if (!string.IsNullOrEmpty(dli.IssuedTo))
            {
                if (string.IsNullOrEmpty(sAuthUserName))
                {
                    bRequireUserLogin = true;
                }
                else if (sAuthUserName != dli.IssuedTo)
                {
                    bRequireUserLogin = true;
                }
            }

            if (bRequireUserLogin)
            {
                return new BoolResult(false, "REQUIRE_USER_LOGIN");
            }

            var oValidResult = DeepLinkMng.ValidateDeepLink(dli, sAuthUserName, dbType, odbcCon);
            return oValidResult.Result == DeepLinkMng.VALID_RES.OK ? new BoolResult(true) : new BoolResult(false, oValidResult.Error?.ErrorMsg);
        }

        /// <summary>
        /// Null, empty and any length other than 32 give an empty string, which the caller treats
        /// as no link; input of valid length is passed through CHelpers.OnlyASCII.
        /// </summary>
        private static string NormailizeGUID(string pid)
        {
            string s = pid;
            if (string.IsNullOrEmpty(s) || (s.Length != 32))
            {
                return string.Empty;
            }

            s = CHelpers.OnlyASCII(s, false);
            return s;
        }

        #endregion

        #region GrantRefreshToken

        /// <summary>
        /// Runs once RefreshTokenProvider.ReceiveAsync has supplied the stored ticket. If the
        /// requesting client differs from the ticket's audience, both must be known audiences, and
        /// the instance found by the old audience and user name is moved to the new one. If either
        /// audience is unknown or the move fails, the refresh is rejected.
        /// </summary>
        public override async Task GrantRefreshToken(OAuthGrantRefreshTokenContext context)
        {
            //token refresh
            var Audience = context.Ticket.Properties.Dictionary["audience"];
            var NewAudience = context.ClientId;

            if (Audience != NewAudience)
            {
                var oAudience = InstanceService.FindAudience(Audience);
                var oNewAudience = InstanceService.FindAudience(NewAudience);

                if (oAudience != null && oNewAudience != null)
                {
                    //Alte Instanz raus suchen
                    var sOldInstanceUID = InstanceService.GetInstanceUID(oAudience.ClientId, context.Ticket.Identity.Name);
                    var oInstance = InstanceService.GetInstance(sOldInstanceUID);
                    if (!InstanceService.ChangeInstanceAudience(oInstance, context.Ticket.Identity, oNewAudience.ClientId))
                    {
                        context.Rejected();
                        return;
                    }
                }
                else
                {
                    context.Rejected();
                    return;
                }
            }

            // The new identity copies the old claims and adds a marker claim. Its properties name
            // the requesting client as audience, which CreateAsync then uses to find the instance.
            var identity = new ClaimsIdentity(context.Ticket.Identity);
            identity.AddClaim(new Claim("newClaim", "refreshToken"));

            var props = new AuthenticationProperties(new Dictionary<string, string>
                {
                    {"audience", NewAudience},
                });

            var ticket = new AuthenticationTicket(identity, props);

            context.Validated(ticket);
        }

        #endregion

        #region GetSBAFlag
        /// <summary>
        /// Reads the SBA system parameter first as an integer, where any nonzero value means SBA,
        /// and falls back to its XML value parsed as a boolean string. If that does not give SBA,
        /// the OEM parameter is read the same way, as an enum number or an enum name. The result is
        /// true only when the final OEM_TYPE is SBA, so an unset SBA with OEM set to the SBA value
        /// also returns true.
        /// </summary>
        private bool GetSBAFlag()
        {
            OEM_TYPE eOemFromSysPara = OEM_TYPE.NONE;

            CConnectionContext cConCntx = new CConnectionContext();
            cConCntx.Init(null, null);
            using (OdbcConnection odbcCon = new OdbcConnection(cConCntx.UnidesConnectionString))
            {
                odbcCon.Open();

                //SYSPARA SBA
                string sSysPara = CHelpFunctions.GetValueFromSysPara("SBA", CHelpFunctions.SysParaValueType.INT_WERT, odbcCon);
                if (string.IsNullOrWhiteSpace(sSysPara))
                {
                    sSysPara = CHelpFunctions.GetValueFromSysPara("SBA", CHelpFunctions.SysParaValueType.VALUEFROMXML, odbcCon);
                    if ((!string.IsNullOrWhiteSpace(sSysPara)) && (Convert.ToBoolean(sSysPara)))
                    {
                        eOemFromSysPara = OEM_TYPE.SBA;
                    }
                }
                else
                {
                    int iOemValue = 0;
                    if (int.TryParse(sSysPara, out iOemValue))
                    {
                        if (Convert.ToBoolean(iOemValue))
                        {
                            eOemFromSysPara = OEM_TYPE.SBA;
                        }
                    }
                }


                //SYSPARA OEM (falls kein Sba vorhanden ist)
                if (eOemFromSysPara != OEM_TYPE.SBA)
                {
                    sSysPara = CHelpFunctions.GetValueFromSysPara("OEM", CHelpFunctions.SysParaValueType.INT_WERT, odbcCon);
                    if (string.IsNullOrWhiteSpace(sSysPara))
                    {
                        sSysPara = CHelpFunctions.GetValueFromSysPara("OEM", CHelpFunctions.SysParaValueType.VALUEFROMXML, odbcCon);
                        if (!string.IsNullOrWhiteSpace(sSysPara))
                        {
                            // This call resolves to Enum.TryParse, which accepts an enum name or a
                            // numeric string; on failure it sets eOemFromSysPara to the enum's
                            // default value.
                            OEM_TYPE.TryParse(sSysPara, out eOemFromSysPara);
                        }
                    }
                    else
                    {
                        int iOemValue = 0;
                        if (int.TryParse(sSysPara, out iOemValue))
                        {
                            // The integer is cast directly, so a number with no named member is
                            // kept as it is and simply does not equal SBA.
                            eOemFromSysPara = (OEM_TYPE)iOemValue;
                        }
                    }
                }

                if (eOemFromSysPara == OEM_TYPE.SBA)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
