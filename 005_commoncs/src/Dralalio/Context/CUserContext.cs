/*
 * Builds and holds the logged-in user's session. A CUserContext ties a CUserContextData instance
 * to a licence, checks the user's secret, and pushes the user's kuerzel and temp folder into the
 * native commonVALLERA library. Login runs through Build, either with a kuerzel and password or
 * through the two Windows-account factories. Those factories look the user up by Windows account
 * name and then call Build with a one-time GUID that only their own verifier accepts. Build
 * disposes any previous data, verifies the secret, gets a licence, creates user views and writes a
 * login entry; Dispose writes the matching logout entry once. Static helpers read and delete
 * per-user viewer settings in SYS_USER_PREF and per-user layout and config files.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.ServiceModel.Description;
using System.Web;
using common_cs;
using common_cs.Context;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Logging;
using static System.Environment;
using static common_cs.LicenseModel;
using static UAManagement.Helpers.CHelpFunctions;
using static UAManagement.Logging.ACTIVITY;


namespace Dralalio.Context
{
    /// <summary>
    /// Implements IDisposable so the logout log entry and the disposal of the data run once; the
    /// finalizer also routes to Dispose.
    /// </summary>
    public sealed class CUserContext : IDisposable
    {
        #region Dll-Imports

        /// <summary>
        /// Entry points into the native commonVALLERA library. Values set through them live in that
        /// library, not in this instance, so a later successful Build overwrites them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void SetGlbUserKuerzel(string sGlbuserKuerzel);

        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void SetGlbUserIni(string sGlbUserIni);

        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void Set_DEF_TMP(string sTempDir);

        #endregion Dll-Imports

        #region Fields

        private string _HerstellerID = string.Empty;
        private CLicense License = null;
        /// <summary>
        /// Checks kuerzel and secret during Build. The constructor wires it to IsPwdValid against
        /// the database; the Windows-account factories replace it with a check against a one-time
        /// nonce.
        /// </summary>
        private SecretVerifier _SecretVerifier = null;
        /// <summary>
        /// Set by the first Dispose so the logout entry and the disposal of the data happen only
        /// once.
        /// </summary>
        private bool _bDispose = false;
        /// <summary>
        /// Assigned only in the default branch of Build's licence switch; it is null before login
        /// and after Build's earlier checks fail.
        /// </summary>
        private CUserContextData _Data = null;

        #endregion Fields

        #region Constructors

        public CUserContext()
        {
            License = new CLicense();
            // Default verifier: the password passed to Build is checked against the BENUTZER table
            // through IsPwdValid, using the connection string Build supplies.
            _SecretVerifier = new SecretVerifier(new SecretVerifier.VerifyDelegate((u, s, d) => IsPwdValid(u, s, d)));
        }

        ~CUserContext()
        {
            Dispose();
        }

        #endregion Constructors

        #region Enums

        /// <summary>
        /// Build's outcome. SUCCESSFUL is 0, ALLREADY_STARTED is the only positive value, and every
        /// failure is negative, so callers can test for a value below zero.
        /// </summary>
        public enum Result
        {
            ALLREADY_STARTED = 1,
            SUCCESSFUL = 0,
            ADD_MANDANT_TO_USER_ERROR = -1,
            EXT_USER_CREATION_ERROR = -2,
            LOGIN_ERROR = -3,
            MAND_FOLDER_CREATION_ERROR = -4,
            INVALID_FACTORY_ID = -5,
            UNVALID_MD5_FORMAT = -6,
            INITIALIZE_ERROR = -7,
            NO_USER = -8,
            USER_NOT_EXISTED = -9,
            PWD_FAILED = -10,
            NO_LICENSE = -11,
            DEMOLIC_EXPIRED = -12,
            LIC_ERROR = -13,
            USER_IS_MANDANT_NUMBER_MISMATCH = -14,
            USER_NOT_EXIST = -15,
            MANDANT_NOT_EXIST = -16,
            MANDANT_ACCESS_ERROR = -17,
            NO_MODUL_GRANT = -18,
            NOT_UNIQUE_USER = -19,
            EXCEED_MAX_KTO_LEN = -20,
            ADD_MANDANT_TO_SU_USER_ERROR = -21,
            ADD_KIENABLED_4MANDANT_BY_SU_ERROR = -22,
            SET_USER_IS_MANDANT_ERROR = -23,
            USER_IS_MANDANT_AS_KANZLEI_NOT_SUPPORTED = -24,
            FIELD_AUFTR_NR_TYP_ERROR = -25,
            FIELD_POSTEINGANG_TYP_ERROR = -26,
            FIELD_POST_AUFTR_CREATION_FAILED = -27
        }

        #endregion Enums

        #region Properties
        /// <summary>
        /// Hersteller-ID
        /// </summary>
        public string HerstellerID { get { return _HerstellerID; } }

        /// <summary>
        /// Inhaltsinformationen des CUserContext
        /// </summary>
        public CUserContextData Data { get { return _Data; } }
        /// <summary>
        /// Reads the model of the licence attached to this context, which Build replaces with the
        /// licence obtained at login; NOT_SET is returned when no licence object exists.
        /// </summary>
        public LicenseModel LicModel 
        {
            get
            {
                if (License != null)
                    return License.LicModel;

                return NOT_SET;
            }
        }

        /// <summary>True when the user's licence grants one of the models (its key data); false without a licence.</summary>
        public bool LicenseGrants(ICollection<LicenseModel> models)
        {
            // Short-circuits to false when either the licence or its key data is missing, before
            // Grants is consulted.
            return License != null && License.KeyData != null && License.KeyData.Grants(models);
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// OnData_PropertyAppliedByView-Event für den Data-Kontext
        /// </summary>
        public event EventHandler<CContextPropertyAppliedEventArgs> PropertyAppliedByView;
        /// <summary>
        /// Raised by ReloadUserAccessibleCapAROs after every reload attempt, even when no data is
        /// loaded or the reload returned false.
        /// </summary>
        public event EventHandler<EventArgs> UserAccessibleCapAROsChanged;

        #endregion Events

        #region Methods

        /// <summary>
        /// Delegates to the data object with the given mandant number (-1 by default) and flag. It
        /// returns false when there is no data, and listeners are notified either way.
        /// </summary>
        public bool ReloadUserAccessibleCapAROs(int nMandnr = -1, bool bOnlyCaptureOrdner = true)
        {
            bool ret = false;
            if (Data != null)
            {
                ret = Data.ReloadUserAccessibleCapAROs(nMandnr, bOnlyCaptureOrdner);
            }
            if (UserAccessibleCapAROsChanged != null)
            {
                UserAccessibleCapAROsChanged(this, new EventArgs());
            }
            return ret;
        }

        public static string GetKuerzelFromCombinedUserString(string sCombinedUserString)
        {
            // Matches two uppercase letters or digits in square brackets, followed by ' - ' and a
            // word. For example, '[K7] - Text' yields 'K7', while '[k7]' or '[ABC]' do not match
            // and give an empty string; the match may start anywhere in the input.
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\[(?<KUERZEL>[A-Z0-9]{2})\] - \w*");
            System.Text.RegularExpressions.Match m = rx.Match(sCombinedUserString);
            if (m.Success)
            {
                return m.Groups["KUERZEL"].Value;
            }
            return string.Empty;
        }

        public static Result GetFromCurrentWinAccountNET(CSystemContext systemContext, string herstellerID, LicenseModel inLicModel, out CUserContext userContext)
        {
            userContext = null;
            // Uses the identity of the running process; anonymous or guest accounts are refused
            // before any database lookup.
            WindowsIdentity ident = WindowsIdentity.GetCurrent();
            if (ident == null || ident.IsAnonymous || ident.IsGuest) return Result.LOGIN_ERROR;
            // allowWithoutDomain is true here, so a desktop process can fall back to its own user
            // name when no standard domain is configured.
            UserInfo ui = GetUserByWindowsIdentity(ident, true, systemContext.Data.DBContext.ConnStrUD);
            if (ui == null || ui.Error != null) return Result.USER_NOT_EXIST;
            // A fresh GUID is used as the secret. The verifier below accepts only this user's
            // kuerzel together with this exact GUID, so Build's secret check passes without a
            // stored password.
            string nonce = Guid.NewGuid().ToString();
            userContext = new CUserContext();
            userContext._SecretVerifier = new SecretVerifier(new SecretVerifier.VerifyDelegate((u, s, d) => u == ui.KUERZEL && s == nonce));
            return userContext.Build(systemContext, herstellerID, ui.KUERZEL, nonce, inLicModel);
        }

        public static Result GetFromCurrentWinAccountASP(CSystemContext systemContext, string herstellerID, LicenseModel inLicModel, out CUserContext userContext)
        {
            userContext = null;
            // Looks up the user behind the current HTTP request; a null result covers both a
            // missing identity and an unknown account.
            UserInfo ui = GetUserByRequestWindowsIdentity(systemContext);
            if (ui == null || ui.Error != null) return Result.USER_NOT_EXIST;
            string nonce = Guid.NewGuid().ToString();
            userContext = new CUserContext();
            // Same one-time-secret scheme as the desktop factory, bound to this request's user.
            userContext._SecretVerifier = new SecretVerifier(new SecretVerifier.VerifyDelegate((u, s, d) => u == ui.KUERZEL && s == nonce));
            return userContext.Build(systemContext, herstellerID, ui.KUERZEL, nonce, inLicModel);
        }

        private static UserInfo GetUserByRequestWindowsIdentity(CSystemContext systemContext)
        {
            // Prefers the request's logon identity. If that is missing, anonymous or guest, the
            // principal's identity is tried, and it only counts when it is a WindowsIdentity.
            WindowsIdentity ident = HttpContext.Current?.Request?.LogonUserIdentity;
            if (ident == null || ident.IsAnonymous || ident.IsGuest)
            {
                if (HttpContext.Current.User?.Identity != null)
                    ident = HttpContext.Current.User.Identity as WindowsIdentity;
            }
            // allowWithoutDomain is false on this path, so the process account is never
            // substituted for the web user.
            if (ident == null || ident.IsAnonymous || ident.IsGuest) return null;
            return GetUserByWindowsIdentity(ident, false, systemContext.Data.DBContext.ConnStrUD);
        }

        public static UserInfo GetUserByWindowsIdentity(WindowsIdentity wi, bool allowWithoutDomain, string sConn)
        {
            string winName = wi.Name;
            UserInfo ui = GetUserByWinKtoName(winName, sConn);
            if (ui == null)
            {
                string domain = GetValueFromSysPara("WIN_KTO_STD_DOMAIN", SysParaValueType.CHAR_WERT, sConn);
                if (!string.IsNullOrEmpty(domain))
                {
                    var winNamesplit = winName.Split('\\');
                    if (winNamesplit.Length > 1 && winNamesplit[0].ToUpper() == domain.ToUpper())
                    {
                        winName = winNamesplit[1];
                        ui = GetUserByWinKtoName(winName, sConn);
                    }
                }
                else if (allowWithoutDomain)
                {
                    // Runs only when no standard domain is configured, and uses the process's own
                    // user name rather than the identity passed in.
                    ui = GetUserByWinKtoName(Environment.UserName, sConn);
                }
            }
            return ui;
        }

        private static UserInfo GetUserByWinKtoName(string winKtoName, string sConn)
        {
            UserInfo ui = null;
            using (var conn = new OdbcConnection(sConn))
            {
                conn.Open();
                // A found user counts only if it has a Windows account name and USE_WIN_ACC equals
                // 1; otherwise null is returned, as if no user existed.
                ui = User.GetByExternUser(winKtoName, conn);
                if (string.IsNullOrEmpty(ui?.WIN_KTO_NAME) || ui.USE_WIN_ACC != 1)
                    return null;
            }
            return ui;
        }

        /// <summary>
        /// initialize UserContext with user context data
        /// </summary>
        public Result Build(string sHerstellerID, CUserContextData data, LicenseModel inLicModel)
        {
            // Disposes any data from an earlier Build before anything else, so a failed rebuild
            // leaves the context without data.
            UnregisterEvents();
            _Data = null;

            if (data == null)
                return Result.LOGIN_ERROR;

            // The secret is always checked, but a failure is ignored for the SYSTEM licence model.
            // On rejection the passed data is disposed, as it also is below for any licence result
            // other than OK.
            if (_SecretVerifier.Verify(data.StrKuerzel, data.StrPasswd, data.SystemContext.Data.DBContext.ConnStrUD) == false && inLicModel != SYSTEM)
            {
                data.Dispose();
                return Result.PWD_FAILED;
            }

            _HerstellerID = sHerstellerID;
            // The lookup uses a new licence object; the context's License is swapped for it only
            // after the user views exist, so a failed Build keeps the previous licence.
            CLicense lic = new CLicense();
            CLicense.Result licResult = lic.GetLicence(sHerstellerID, data, inLicModel);

            if (licResult != CLicense.Result.OK)
                data.Dispose();

            // Maps each licence error onto the matching Result; PRODUCER_NOT_ACCEPTED becomes
            // INVALID_FACTORY_ID, and any result not listed falls into the default branch.
            switch (licResult)
            {
                case CLicense.Result.NO_USER:
                    return Result.NO_USER;

                case CLicense.Result.USER_NOT_EXISTED:
                    return Result.USER_NOT_EXISTED;

                case CLicense.Result.PWD_FAILED:
                    return Result.PWD_FAILED;

                case CLicense.Result.NO_LICENSE:
                    return Result.NO_LICENSE;

                case CLicense.Result.DEMOLIC_EXPIRED:
                    return Result.DEMOLIC_EXPIRED;

                case CLicense.Result.LIC_ERROR:
                    return Result.LIC_ERROR;

                case CLicense.Result.LOGIN_ERROR:
                    return Result.LOGIN_ERROR;

                case CLicense.Result.PRODUCER_NOT_ACCEPTED:
                    return Result.INVALID_FACTORY_ID;

                default:
                    // The data is attached and its PropertyAppliedByView event relayed before the
                    // views are created. A non-null result from CreateIfNotExistUserViews returns
                    // INITIALIZE_ERROR before the native globals and the licence are set.
                    _Data = data;
                    RegisterEvents();
                    var iRet = _Data.CreateIfNotExistUserViews();
                    if (iRet != null)
                        return Result.INITIALIZE_ERROR;
                    // Pushes the kuerzel and the data's DEF_TMP folder into the native library.
                    SetGlbUserKuerzel(data.StrKuerzel);
                    Set_DEF_TMP(_Data.DEF_TMP);
                    // Must come before WriteLoginLog, which reads License.LicModel to decide
                    // whether to log and under which module.
                    License = lic;

                    WriteLoginLog(LOGIN);
                    return Result.SUCCESSFUL;
            }
        }

        /// <summary>
        /// Writes a login or logout entry for the current user. It returns quietly when no data is
        /// loaded, when the licence model is NOT_SET, VIEWER or SYSTEM, or when reading the
        /// connection settings throws.
        /// </summary>
        private void WriteLoginLog(ACTIVITY activity)
        {
            string sConn = null;
            string sKuerzel = null;
            DBType dbType;
            LicenseModel lm = NOT_SET;
            try
            {
                if (Data == null)
                    return;
                lm = License.LicModel;
                if (lm == NOT_SET || lm == VIEWER || lm == SYSTEM)
                    return;
                sConn = Data.SystemContext.Data.DBContext.ConnStrUD;
                sKuerzel = Data.StrKuerzel;
                dbType = Data.SystemContext.Data.DBContext.DbType;
            }
            catch
            {
                return;
            }
            using (OdbcConnection OdbcConn = new OdbcConnection(sConn))
            {
                UniarchModulInternal lm2UaModulInternal = UniarchModulInternal.INVALID;
                // CAP maps to Capture and UNIDES to DocMgmt; a model without a case leaves the
                // value at INVALID, and no entry is written.
                switch (LicModel)
                {
                    case VIEWER:
                        lm2UaModulInternal = UniarchModulInternal.DocViewer;
                        break;

                    case CAP:
                        lm2UaModulInternal = UniarchModulInternal.Capture;
                        break;

                    case UNIDES:
                        lm2UaModulInternal = UniarchModulInternal.DocMgmt;
                        break;
                }
                if (lm2UaModulInternal != UniarchModulInternal.INVALID)
                {
                    // The entry records the machine name of the running process.
                    CLoginLogger.WriteDBLogEntry(activity, sKuerzel, Environment.MachineName, lm2UaModulInternal, OdbcConn, dbType);
                }
            }
        }

        /// <summary>
        /// initialize UserContext
        /// </summary>
        /// <param name="SystemContext">SystemContext-object</param>
        /// <param name="sHerstellerID">Hersteller-ID</param>
        /// <param name="sUserKuerzel">User-Kuerzel</param>
        /// <param name="sPasswd">User-Password</param>
        public Result Build(CSystemContext SystemContext, string sHerstellerID, string sUserKuerzel, string sPasswd, LicenseModel inLicModel)
        {
            UnregisterEvents();
            _Data = null;

            // Builds the data object from the system context and credentials, then delegates to
            // the data-based Build, which verifies, licenses and attaches it.
            CUserContextData data = new CUserContextData(SystemContext, sUserKuerzel, sPasswd);
            if (data == null)
                return Result.LOGIN_ERROR;

            return Build(sHerstellerID, data, inLicModel);
        }

        /// <summary>
        /// alle Funktionen registrieren und lokalen
        /// </summary>
        private void RegisterEvents()
        {
            // Only the view-applied event is relayed; the handler forwards it with this context as
            // the sender.
            _Data.PropertyAppliedByView += new EventHandler<CContextPropertyAppliedEventArgs>(OnData_PropertyAppliedByView);
        }

        private void OnData_PropertyAppliedByView(object sender, CContextPropertyAppliedEventArgs e)
        {
            if (PropertyAppliedByView != null)
            {
                PropertyAppliedByView(this, e);
            }
        }

        private void OnData_PropertiesChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes every stored viewer tab order of the user. The '%' in the LIKE pattern matches
        /// the key for all modules, while the loader reads one module at a time.
        /// </summary>
        public static void DeleteViewSpecificUserSettings(string sSelUserKuerzel, string sConnStrUD)
        {
            // SYS_USER_PREF: Tabreihenfolge imageViewer
            using (OdbcConnection conn = new OdbcConnection(sConnStrUD))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("", conn);
                cmd.CommandText = "delete from SYS_USER_PREF where KUERZEL=? and SCHLUESSEL like 'ANNDOCVIEWER_TAB_ORDER_%'";
                // ODBC uses positional '?' markers, so the parameter name is ignored and the order
                // of parameters matters.
                cmd.Parameters.AddWithValue("", sSelUserKuerzel);
                cmd.ExecuteNonQuery();
            }
        }

        public static int GetSecondaryViewPosFromSettings(string sSelUserKuerzel, common_cs.UniarchModul modul, string sConnStrUD)
        {
            // SYS_USER_PREF: Tabreihenfolge imageViewer
            string wert = LoadImageViewerTabOrderUserSetting(sSelUserKuerzel, modul, sConnStrUD);
            int tabPos = 0;
            string[] tabOrder = new string[0];
            if (!string.IsNullOrWhiteSpace(wert))
            {
                foreach (var tabName in tabOrder)
                {
                    if (tabName == "XRechnung")
                        return tabPos;
                    ++tabPos;
                }
            }
            return 1;   // 1 entspricht der Position, hinter der XR eingebaut wird, falls keine XRechnung am Auftrag oder Dokument vorhanden
        }

        public static string LoadImageViewerTabOrderUserSetting(string sSelUserKuerzel, common_cs.UniarchModul modul, string sConnStrUD)
        {
            // SYS_USER_PREF: Tabreihenfolge imageViewer
            using (OdbcConnection conn = new OdbcConnection(sConnStrUD))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("", conn);
                // The module enum is formatted by name into the key after
                // 'ANNDOCVIEWER_TAB_ORDER_'; the kuerzel is passed as a parameter.
                cmd.CommandText = string.Format("select WERT from SYS_USER_PREF where KUERZEL=? and SCHLUESSEL like 'ANNDOCVIEWER_TAB_ORDER_{0}'", modul);
                cmd.Parameters.AddWithValue("", sSelUserKuerzel);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first matching row is read; when there is no row the method returns
                    // null.
                    if (dr.Read())
                    {
                        return dr["WERT"].ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// prüft, ob das Kennwort zum Kürzel passt
        /// </summary>
        /// <param name="strKuerzel">Kürzel</param>
        /// <param name="strPWD2test">2 testendes Kennwort</param>
        /// <returns>True oder False</returns>
        private bool IsPwdValid(string strKuerzel, string strPWD2test, string sDSN)
        {
            // Returns false when no BENUTZER row has the kuerzel. Otherwise the stored PASSWORT is
            // decrypted (an empty column leaves the plain text empty) and compared exactly. If
            // that differs, the MD5 of the candidate is compared with WIN_KTO_PASSWD, so either
            // secret is accepted.
            bool Ret = false;

            System.Data.Odbc.OdbcConnection oConn = new System.Data.Odbc.OdbcConnection(sDSN);

            try
            {
                if (oConn.State != System.Data.ConnectionState.Open)
                    oConn.Open();

                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=?", oConn);
                cmd.Parameters.AddWithValue("", strKuerzel);
                System.Data.Odbc.OdbcDataReader r = cmd.ExecuteReader();
                if (r.Read())
                {
                    UAManagement.Helpers.Blowfish bf = new UAManagement.Helpers.Blowfish("YOUR_BLOWFISH_KEY");
                    string str = string.Empty;
                    string encPassword = r["PASSWORT"].ToString();
                    if (string.IsNullOrEmpty(encPassword) == false)
                        bf.DecryptStr(strKuerzel, encPassword, ref str);

                    if (str.Equals(strPWD2test))
                        Ret = true;
                    else
                        Ret = r["WIN_KTO_PASSWD"].ToString() == MD5Std.ComputeMD5(strPWD2test);
                }

                r.Close();
            }
            catch (Exception)
            {
                // Any database or decryption error is replaced by a generic exception carrying
                // this message.
                throw new Exception("Fehler bei der Passwortüberprüfung");
            }
            finally
            {
                // The connection is disposed on every path, including when the exception is
                // thrown.
                oConn.Dispose();
            }
            return Ret;
        }
        
        public static UAManagement.BoolResult DeleteSDKIntegratedConfigs(string sKuerzel, string sSourceDir)
        {
            // Both arguments are required; a null, empty or whitespace value throws.
            if (String.IsNullOrWhiteSpace(sKuerzel)) throw new ArgumentNullException("sKuerzel");
            if (String.IsNullOrWhiteSpace(sSourceDir)) throw new ArgumentNullException("sSourceDir");

            List<string> sFiles2Copy = new List<string>();

            // Collects the user's JobCtrl, WorkflowCtrl and VorgangCtrl layout files, e.g.
            // 'AB_JobCtrlLayout_Unides.xml' for kuerzel 'AB'. A missing directory throws here,
            // outside the try.
            sFiles2Copy.AddRange(Directory.GetFiles(sSourceDir, sKuerzel + "_JobCtrlLayout_*.xml"));
            sFiles2Copy.AddRange(Directory.GetFiles(sSourceDir, sKuerzel + "_WorkflowCtrlLayout_*.xml"));
            sFiles2Copy.AddRange(Directory.GetFiles(sSourceDir, sKuerzel + "_VorgangCtrlLayout_*.xml"));

            try
            {
                // The first failed delete stops the loop and returns false with the exception
                // text; files already deleted stay deleted.
                foreach (var file in sFiles2Copy)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }

            return new BoolResult(true);
        }

        public static string[] GetViewSpecificConfigFiles(string sKuerzel, CSystemContext sysContext)
        {
            // Each suffix is prefixed with the kuerzel and the order is kept, so 'AB' yields
            // 'AB_DMud.config', then 'AB_App.config', and so on.
            return new string[]
            {
                "_DMud.config",
                "_App.config",
                "_DMadv.config",
                "_DMdv.config",
                "_DMua.config",
                "_DMuadv.config",
                "_DMuc.config",
                "_JobCtrlLayout_Unides.xml",
                "_JobCtrlLayout_Unicap.xml",
                "_WorkflowCtrlLayout_Unides.xml",
                "_WorkflowCtrlLayout_Unicap.xml",
                "_VorgangCtrlLayout_Unides",
                "_VorgangCtrlLayout_Unicap",
                "_MDIuc.config",
                "_MDIud.config",
                "_TBMhve.config",
                "_TBMua.config",
                "_TBMuc.config",
                "_TBMud.config",             
                "_SBA_DMadv.config",
                "_DMhve.config",
                "_DMsc.config",
                "_TBMsc.config"
             }.Select(c => sKuerzel + c).ToArray();
        }

        /// <summary>
        /// Disposes the current data rather than detaching its handler; Build sets the field to
        /// null right after.
        /// </summary>
        private void UnregisterEvents()
        {
            if (_Data != null)
                _Data.Dispose();
        }

        /// <summary>
        /// dispose this context
        /// </summary>
        public void Dispose()
        {
            // Guarded by _bDispose, so a second call, including the finalizer's, neither logs out
            // again nor disposes the data twice. The licence is not freed here; DisposeLicense
            // does that.
            if (!_bDispose)
            {
                WriteLoginLog(LOGOUT);
                if (_Data != null)
                {
                    _Data.Dispose();
                }
            }

            _bDispose = true;
        }

        /// <summary>
        /// dispose License-Object
        /// </summary>
        public void DisposeLicense()
        {
            // Frees the licence if one exists; the reference is kept, so LicModel keeps reading
            // from it.
            if (License != null)
                License.Free();
        }

        #endregion Methods
    }
}
