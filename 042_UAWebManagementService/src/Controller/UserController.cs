/*
 * Serves the api/man/User HTTP endpoints to callers in the members role: reading the signed-in
 * user's rights and start module, saving the start module, loading hotkey settings, listing users
 * and changing a password. Each endpoint opens its own ODBC connection inside a using block and
 * calls static methods of the management library's User class. Results are wrapped in an
 * ObservableResult and most failures travel inside it with HTTP 200; only the basic user list
 * answers an exception with HTTP 500. User lists have PASSWORT cleared before they are returned. A
 * password change checks that the new passwords match, checks their characters, verifies the old
 * password and then stores the new one encrypted.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Data.Odbc;

using System.Web.Http;
using UAWebManagementService.Contract;
using System.Security.Claims;

using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAWebCommon;
using UAWebCommon.Helpers ;
using UAWebCommon.Models;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/User")]
    [AuthorizeAttribute(Roles = "members")]
    public class UserController : ApiController
    {
        #region Rechte lesen für User
        [HttpGet]
        [Route("getGlobalRightsForUser")]
        public IHttpActionResult GetGlobalRightsForUser()
        {
            // The connection string comes from the global machine settings, and the using block
            // disposes the connection even if the lookup throws.
            using (OdbcConnection odbcCon = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                odbcCon.Open();

                ObservableResult<GlobaleRechteInfo> observableResult = new ObservableResult<GlobaleRechteInfo>(true);

                // The user is taken from the authenticated identity name rather than from a
                // parameter, so a caller only ever reads their own rights.
                UserInfo userInfo = UAManagement.FENSAREX.User.GetById(User.Identity.Name, odbcCon);

                // When the lookup reports an error, RECHTE is not copied and ResultObject keeps
                // its default value.
                if (userInfo.Error != null)
                {
                    observableResult.Error = userInfo.Error;
                }
                else
                {
                    observableResult.ResultObject = userInfo.RECHTE;
                }


                return Ok(observableResult);
            }
        }
        #endregion
        #region Startmodul lesen für user
        [HttpGet]
        [Route("getStartModul")]
        public IHttpActionResult GetStartModul()
        {
            using (OdbcConnection odbcCon = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                odbcCon.Open();

                ObservableResult<int> observableResult = new ObservableResult<int>(true);

                // The returned number is passed through as is, with no error check.
                int iStartModul = UAManagement.FENSAREX.User.GetStartModul(User.Identity.Name, odbcCon);

                observableResult.ResultObject = iStartModul;


                return Ok(observableResult);
            }
        }
        #endregion

        #region Startmodul speichern für user
        /// <summary>
        /// Although it writes data, this is a GET, and Web API binds the simple startModul
        /// parameter from the query string.
        /// </summary>
        [HttpGet]
        [Route("setStartModul")]
        public IHttpActionResult SetStartModul(int startModul)
        {
            using (OdbcConnection odbcCon = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                odbcCon.Open();

                ObservableResult<BoolResult> observableResult = new ObservableResult<BoolResult>(true);

                bool bSetStartModul = UAManagement.FENSAREX.User.SetStartModul(User.Identity.Name, startModul, odbcCon);

                // Success carries an empty message, and failure carries a fixed German error text;
                // both report the boolean from SetStartModul.
                if (!bSetStartModul)
                {
                    observableResult.ResultObject = new BoolResult(bSetStartModul, "Fehler beim Setzen des Startmoduls.");
                }
                else
                {
                    observableResult.ResultObject = new BoolResult(bSetStartModul, "");
                }


                return Ok(observableResult);
            }
        }
        #endregion

        /// <summary>
        /// Settings are loaded for the user named by the kuerzel query parameter, not for the
        /// authenticated identity.
        /// </summary>
        [HttpGet]
        [Route("geterfassunghotkeys")]
        public IHttpActionResult GetErfassungHotKeys(string kuerzel)
        {
            ObservableResult<UserErfassungHotKeys> observableResult = new ObservableResult<UserErfassungHotKeys>(true);

            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();

            UserErfassungHotKeys userHotKeys = new UserErfassungHotKeys();

            // These defaults stay in place for any setting whose stored value is null, empty or
            // whitespace; for example, a stored HOTKEY_SAVE of " " leaves it at "S".
            userHotKeys.HOTKEY_SAVE = "S";
            userHotKeys.HOTKEY_ACCEPT = "U";

            userHotKeys.BUTTONS_ADD = "H";
            userHotKeys.BUTTONS_ENTER = "S";
            userHotKeys.BUTTONS_SPLIT = "B";

            using (OdbcConnection odbcCon = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                string sResult = "";
                string sKeyResult = "";
                odbcCon.Open();

                // Each call overwrites sResult through its out parameter, so each check must run
                // right after its own call and before the next load.
                UAManagement.FENSAREX.User.LoadUserSetting(kuerzel, "HOTKEY_SAVE", out sResult, out sKeyResult, odbcCon);
                if (!String.IsNullOrWhiteSpace(sResult))
                {
                    userHotKeys.HOTKEY_SAVE = sResult;
                }

                UAManagement.FENSAREX.User.LoadUserSetting(kuerzel, "HOTKEY_ACCEPT", out sResult, out sKeyResult, odbcCon);
                if (!String.IsNullOrWhiteSpace(sResult))
                {
                    userHotKeys.HOTKEY_ACCEPT = sResult;
                }

                UAManagement.FENSAREX.User.LoadUserSetting(kuerzel, "BUTTONS_ADD", out sResult, out sKeyResult, odbcCon);
                if (!String.IsNullOrWhiteSpace(sResult))
                {
                    userHotKeys.BUTTONS_ADD = sResult;
                }

                UAManagement.FENSAREX.User.LoadUserSetting(kuerzel, "BUTTONS_ENTER", out sResult, out sKeyResult, odbcCon);
                if (!String.IsNullOrWhiteSpace(sResult))
                {
                    userHotKeys.BUTTONS_ENTER = sResult;
                }

                UAManagement.FENSAREX.User.LoadUserSetting(kuerzel, "BUTTONS_SPLIT", out sResult, out sKeyResult, odbcCon);
                if (!String.IsNullOrWhiteSpace(sResult))
                {
                    userHotKeys.BUTTONS_SPLIT = sResult;
                }

                observableResult.ResultObject = userHotKeys;
            }

            return Ok(observableResult);
        }

        [HttpGet]
        [Route("getallcanRedirectTo")]
        public IHttpActionResult GetAllCanRedirectTo()
        {
            // The connection context is initialized with two nulls instead of being taken from the
            // global machine settings, and the connection string is read from that context.
            CConnectionContext connContext = new CConnectionContext();
            connContext.Init(null, null);

            using (OdbcConnection odbcCon = new OdbcConnection(connContext.ConnStrUD))
            {
                ObservableResult<UserInfo> observableResult = new ObservableResult<UserInfo>(false);

                UserInfos userInfos = UAManagement.FENSAREX.User.GetAll(odbcCon);

                if (userInfos.Error != null)
                {
                    observableResult.Error = userInfos.Error;
                }
                else
                {
                    // Only users whose INAKTIV equals InactiveState.Active and whose
                    // CAN_RECEIVE_REDIRECT is exactly 1 are kept.
                    UserInfo[] arrUserInfo = userInfos.Result.Where(c => c.INAKTIV == (int)InactiveState.Active && c.CAN_RECEIVE_REDIRECT == 1).ToArray();

                    foreach (UserInfo info in arrUserInfo)
                    {
                        // PASSWORT is nulled on the returned objects so that stored password
                        // values are not serialized to the client.
                        info.PASSWORT = null;
                    }

                    observableResult.ResultObjectCollection = arrUserInfo;
                }



                return Ok(observableResult);

            }


        }
        /// <summary>
        /// Each of the three parameters is an optional exact-match filter, and passing the
        /// IsActive.Invalid value switches that filter off. For example, if inactiv is the Active
        /// value and the other two are Invalid, only the INAKTIV filter applies. Active filters
        /// combine as AND because each one narrows the previous result.
        /// </summary>
        [HttpGet]
        [Route("getallfull")]
        public IHttpActionResult GetAllUser( int inactiv, int canReceiveRedirect, int canWorkAsDeputy)
        {
            CConnectionContext connContext = new CConnectionContext();
            connContext.Init(null, null);

            using (OdbcConnection odbcCon = new OdbcConnection(connContext.ConnStrUD))
            {
                ObservableResult<UserInfo> observableResult = new ObservableResult<UserInfo>(false);

                UserInfos userInfos = UAManagement.FENSAREX.User.GetAll(odbcCon);

                if (userInfos.Error != null)
                {
                    observableResult.Error = userInfos.Error;
                }
                else
                {
                    // Reassigning userInfos.Result after each filter lets the next filter and the
                    // password clearing work on the narrowed array.
                    if (inactiv != (int)IsActive.Invalid)
                    { 
                        userInfos.Result = userInfos.Result.Where(c => c.INAKTIV == inactiv).ToArray();
                    }
                    if (canReceiveRedirect != (int)IsActive.Invalid)
                    { 
                        userInfos.Result = userInfos.Result.Where(c => c.CAN_RECEIVE_REDIRECT == canReceiveRedirect).ToArray();
                    }
                    if (canWorkAsDeputy != (int)IsActive.Invalid)
                    { 
                        userInfos.Result = userInfos.Result.Where(c => c.CAN_WORK_AS_DEPUTY == canWorkAsDeputy).ToArray();
                    }

                    // Passwords are cleared only after filtering, so only the users actually
                    // returned are touched.
                    foreach (UserInfo info in userInfos.Result)
                    {
                        info.PASSWORT = null;
                    }

                    observableResult.ResultObjectCollection = userInfos.Result;
                }
                    

                
                return Ok(observableResult);

            }
        }

        [HttpGet]
        [Route("getallbasic")]
        public IHttpActionResult GetAllBasicUserInfos()
        {
            // Logs the function name before any database work.
            PrintFunctionInfo.PrintInfo("GetAllBasicUserInfos");
            try
            {
                CConnectionContext connContext = new CConnectionContext();
                connContext.Init(null, null);

                using (OdbcConnection odbcCon = new OdbcConnection(connContext.ConnStrUD))
                {
                    // Unlike the other list endpoints, this one opens the connection explicitly
                    // before querying.
                    odbcCon.Open();

                    ObservableResult<UserBasicInfo> observableResult = new ObservableResult<UserBasicInfo>(false);

                    UserBasicInfo[] userBasicInfos = UAManagement.FENSAREX.User.GetAllBasicInfos(odbcCon);

                    observableResult.ResultObjectCollection = userBasicInfos;

                    return Ok(observableResult);

                }
            }
            catch (Exception e)
            {
                // Any exception, including a failed Open, becomes an HTTP 500 that carries the
                // exception.
                return InternalServerError(e);
            }
        }

        /// <summary>
        /// The checks run in order: new passwords match, characters are allowed, old password is
        /// correct, and only then is the new password written. The first failing check returns at
        /// once with ResultObject false and a German message.
        /// </summary>
        [HttpPost]
        [Route("setpwd")]
        public IHttpActionResult UpdateUserPWD(UserPwdInfo newPwdInfo)
        {
            ObservableResult<bool> observableResult = new ObservableResult<bool>(true);

            CBaseSystemContext client = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                // Plain string equality is case-sensitive, so "Abc" and "abc" count as different.
                if (!CheckPasswordEquality(newPwdInfo.PWD, newPwdInfo.PWD2))
                {
                    observableResult.ResultObject = false;
                    observableResult.Error = new CManageError("Die neuen Passwörter stimmen nicht überein!");
                    return Ok(observableResult);

                }

               
                // Any password rejected by IsPwdCharsValid stops the change before the database is
                // contacted; the message names ' and € as the disallowed characters.
                if(!UAManagement.FENSAREX.User.IsPwdCharsValid(newPwdInfo.PWD) || !UAManagement.FENSAREX.User.IsPwdCharsValid(newPwdInfo.PWD2))
                {
                    observableResult.ResultObject = false;
                    observableResult.Error = new CManageError("' und € sind keine zulässigen Zeichen!");
                    return Ok(observableResult);

                }

                using (OdbcConnection odbcCon = new OdbcConnection(client.ConContext.ConnStrUD))
                {
                    odbcCon.Open();
                    // The old password is checked against the KUERZEL sent in the request body,
                    // not against the authenticated identity.
                    if (ValidateUser(newPwdInfo.OLDPWD, newPwdInfo.KUERZEL, odbcCon))
                    {
                        // The key and the EncryptStr argument order (KUERZEL, then password) must
                        // match ValidateUser, otherwise a password stored here could never be
                        // verified there.
                        UAManagement.Helpers.Blowfish blowFish = new UAManagement.Helpers.Blowfish("<USER_PW_SALT>");

                        // ResultObject takes whatever boolean UpdatePwd returns, and Error is
                        // cleared even if that value is false.
                        observableResult.ResultObject = UAManagement.FENSAREX.User.UpdatePwd(newPwdInfo.KUERZEL, blowFish.EncryptStr(newPwdInfo.KUERZEL, newPwdInfo.PWD), odbcCon);
                        observableResult.Error = null;
                    }
                    else
                    {
                        observableResult.ResultObject = false;
                        observableResult.Error = new CManageError("Das derzeitige Passwort ist nicht korrekt!");
                    }

                }

                return Ok(observableResult);


            }
            catch (Exception e)
            {
                // Exceptions, including database failures, are returned as an error message with
                // HTTP 200 rather than as a server error.
                observableResult.Error = new CManageError(e.Message.ToString());
                observableResult.ResultObject = false;
                return Ok(observableResult);

            }
        }

        /// <summary>
        /// Two null passwords compare as equal here.
        /// </summary>
        private bool CheckPasswordEquality(string sPwd1, string sPwd2)
        {
            return (sPwd1 == sPwd2);
        }

        /// <summary>
        /// Encrypts the supplied password with the user's KUERZEL and compares it with the stored
        /// PASSWORT. The user is the first in the full list whose KUERZEL matches exactly. The
        /// comparison upper-cases both strings, so letter case differences between the stored and
        /// computed values are ignored. It returns false when no user matches or the stored
        /// password is null.
        /// </summary>
        private bool ValidateUser(string sPasswd, string sKuerzel, OdbcConnection odbcCon)
        {
            UAManagement.Helpers.Blowfish blowFish = new UAManagement.Helpers.Blowfish("<USER_PW_SALT>");

            string sHashPW = blowFish.EncryptStr(sKuerzel, sPasswd);

            UserInfo userInfo = UAManagement.FENSAREX.User.GetAll(odbcCon).Result.Where(info => info.KUERZEL == sKuerzel).FirstOrDefault();

            return (userInfo != null && userInfo.PASSWORT != null && userInfo.PASSWORT.ToUpper() == sHashPW.ToUpper());

        }


    }
}
