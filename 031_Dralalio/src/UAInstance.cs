/*
 * Abstract session base holding system, user and mandant contexts; it logs an external user in
 * against the BENUTZER table and then tracks server reachability. The constructors build default
 * contexts and reset a per-document-server temp cache folder. LoginAsExtUser syncs or creates the
 * user row, assigns groups and optionally binds a mandant through SetNewMandant. It then calls
 * Login, which builds the real user context, takes a module lock and, on success, sets the
 * registered flag and runs OnStart. OnStart probes the servers and starts two UI timers that
 * re-probe on worker tasks. Dispose stops those timers, disposes the user contexts and deletes the
 * cache.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UAManagement;
using Dralalio.Common;
using Dralalio.Context;
using System.Data.Odbc;
using System.Windows.Forms;
using WELTADOR;
using Dralalio.UAServiceLib;
using COMMON_UD = Dralalio.UACommonUD;
using FENSAREX = UAManagement.FENSAREX;

using common_cs;

namespace Dralalio
{
    /// <summary>
    /// Is done via Inheritance by <see cref="UniView"/> and <see cref="UniCapture"/>
    /// </summary>
    public abstract class UAInstance : IDisposable, WELTADOR.Dralalio.IUniarchModulVersion, IUAInstance
    {
        
        /// <summary>
        /// Read by Login. It is passed to the main CUserContext.Build, and the value LM_NURVIEW
        /// also makes Login build a second, view-only user context with its own module lock.
        /// </summary>
        public abstract common_cs.LicenseModel LicModel { get; }

        /// <summary>
        /// Read by Login for the session lock and by InitializeServerAccessTimer. Only
        /// UniarchModul.UniView and UniarchModul.UniCapture take their intervals from the user
        /// data; any other module keeps the 60000 ms default on both timers.
        /// </summary>
        public abstract common_cs.UniarchModul Modul { get; }
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string section, string key,
      string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Native manufacturer-ID check. LoginAsExtUser rejects the call with INVALID_FACTORY_ID
        /// when it returns a negative value, while Login runs its own check through
        /// CHelpers.CheckFactoryID.
        /// </summary>
        [DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int CheckFactoryID(string strHerstellerID);

        public abstract System.Version GetVersion();


        /// <summary>
        /// InitInstance assigns either the caller's context or a dummy built for "SU". Login
        /// rebuilds this same object in place and sets the field to null on a negative result;
        /// Dispose disposes and clears it.
        /// </summary>
        protected CUserContext _UserContext;
        /// <summary>
        /// LoginAsExtUser writes _syncUser, _syncMandant and _autoUserRights just before Login,
        /// using the values the login actually used. When bUsrIsMandant is set, _syncUser ends up
        /// false and _autoUserRights holds the rights read back from the user record.
        /// </summary>
        protected bool _syncUser = false;
        protected bool _syncMandant = false;
        protected FENSAREX.GlobaleRechteInfo _autoUserRights = null;

        /// <summary>
        /// Returns null until Login has succeeded, even though the field already holds the dummy
        /// context from InitInstance. Members that run before registration, such as InitInstance
        /// and Login, read _UserContext directly.
        /// </summary>
        public CUserContext UserContext
        {
            get
            {
                if (!SuccessfullRegistered)
                    return null;
                return _UserContext;
            }
        }


        /// <summary>
        /// Defaults to true whenever the instance is not registered or any of SystemContext, its
        /// Resources or their ProgressInfo is null. In those same cases the setter discards the
        /// value, so a value set before login is lost.
        /// </summary>
        public bool ShowProgress
        {
            get
            {
                if (!SuccessfullRegistered)
                    return true;
                if(SystemContext == null || SystemContext.Resources == null || SystemContext.Resources.ProgressInfo == null)
                    return true;
                return SystemContext.Resources.ProgressInfo.ShowProgress;
            }
            set
            {
                if (!SuccessfullRegistered)
                    return;
                if (SystemContext == null || SystemContext.Resources == null || SystemContext.Resources.ProgressInfo == null)
                    return;
                SystemContext.Resources.ProgressInfo.ShowProgress = value;
            }
        }

        /// <summary>
        /// Created by Login only when LicModel is LM_NURVIEW; otherwise it stays null. Dispose
        /// disposes it before the main user context.
        /// </summary>
        protected CUserContext _ViewUserContext;

        public CUserContext ViewUserContext
        {
            get
            {
                if (!SuccessfullRegistered)
                    return null;
                return _ViewUserContext;
            }
        }

        /// <summary>
        /// Never null after construction, because InitInstance substitutes a new CSystemContext for
        /// a null argument. The public SystemContext property still hides it until registration,
        /// while GetSystemContext does not.
        /// </summary>
        protected CSystemContext _SystemContext;

        public CSystemContext SystemContext
        {
            get
            {
                if (!SuccessfullRegistered)
                    return null;
                return _SystemContext;
            }
        }

        protected CMandantContext _MandantenContext;

        /// <summary>
        /// Unlike the other context getters, this one is not gated by SuccessfullRegistered, so it
        /// exposes the default or empty context from InitInstance before login. SetNewMandant fills
        /// this same object through BuildDataContext.
        /// </summary>
        public CMandantContext MandantenContext
        {
            get { return _MandantenContext; }
        }

        /// <summary>
        /// Set to true at the end of a successful Login, after the optional view context is built.
        /// OnStart resets it to false when the user cancels the document-server retry dialog.
        /// </summary>
        protected bool _bSuccessfullRegistered = false;

        private string _InstanceUID;

        /// <summary>
        /// InitInstance fills it with a new GUID as 32 upper-case hex characters without dashes.
        /// The public setter lets callers replace it; the cache folder name does not depend on it.
        /// </summary>
        public string InstanceUID
        {
            get { return _InstanceUID; }
            set { _InstanceUID = value; }
        }
        
        protected bool disposed;
        
        /// <summary>
        /// Initializes the UA
        /// </summary>
        public UAInstance()
            : base()
        {
            // With no contexts passed, InitInstance creates a fresh CSystemContext and a dummy
            // "SU" user context.
            InitInstance(null, null, null);
        }

        /// <summary>
        /// Initializes the UA
        /// </summary>
        /// <param name="SystemContextIn"></param>
        /// <param name="UserContextIn"></param>
        public UAInstance(CSystemContext SystemContextIn, CUserContext UserContextIn)
        {
            // Neither constructor passes a mandant context, so InitInstance derives one from the
            // user context or creates an empty one.
            InitInstance(SystemContextIn, UserContextIn, null);
        }

        /// <summary>
        /// This is the main initialization routine which is triggered by <see cref="UniView"/> and <see cref="UniCapture"/>
        /// </summary>
        /// <param name="systemContextIn"></param>
        /// <param name="userContextIn"></param>
        /// <param name="mandContextIn"></param>
        private void InitInstance(CSystemContext systemContextIn, CUserContext userContextIn, CMandantContext mandContextIn)
        {
            // Everything below dereferences _SystemContext.Data, so a missing system context is
            // replaced rather than let through.
            if (systemContextIn == null)
            {
                systemContextIn = new CSystemContext();
               
            }

            _SystemContext = systemContextIn;            

           
            // create dummy UserContext
            if (userContextIn == null)
            {
                userContextIn = new CUserContext();             // always try to build a dummy CUserContext
                // The Build result is ignored. Login later rebuilds this same object with the real
                // Kuerzel and password.
                userContextIn.Build(_SystemContext, _InternHerstellerID, "SU", "", LicenseModel.LM_None);
            }

            _UserContext = userContextIn;
            

            // create dummy MandantenContext
            if (mandContextIn == null)
            {
                // Always allow to GET the Default Mandant Object! (it needs the user data: while the dummy
                // UserContext is refused, the context stays empty until the login builds it)
                mandContextIn = _UserContext.Data != null ? CMandantContext.GetDefaultMandantObject(_SystemContext, _UserContext) : new CMandantContext();
            }

            _MandantenContext = mandContextIn;    
            

            // Application.EnableVisualStyles only affects controls created after the call, so it
            // must run before the forms that should use the styles are created. DoEvents then
            // processes pending window messages.
            if (_SystemContext.Data.VSTYLES)
            {
                Application.EnableVisualStyles();
                Application.DoEvents();
            }
           


            // Instanz-ID erzeugen
            InstanceUID = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            // cache-directory erstellen
            if (_SystemContext.Data.DocSrvInfo != null)
            {
                // The folder is the user's temp path joined with DocSrvInfo.ID, so its name
                // depends only on the server ID, not on InstanceUID. Without a DocSrvInfo,
                // _cacheDir stays empty and Dispose finds nothing to delete.
                _cacheDir = Path.Combine(Path.GetTempPath(), _SystemContext.Data.DocSrvInfo.ID);
                // Any I/O error, for example a file still held open in the old folder, is
                // swallowed. The folder may then be missing or only partly built while _cacheDir
                // is still set.
                try
                {
                    // The existing folder is deleted with its contents so each start begins with
                    // an empty cache. After a successful delete the check below is true, and the
                    // four subfolders _ocrin, _ocrout, rdata and thmb are created beneath it.
                    if (System.IO.Directory.Exists(_cacheDir))
                        System.IO.Directory.Delete(_cacheDir, true);

                    if (!System.IO.Directory.Exists(_cacheDir))
                    {
                        System.IO.Directory.CreateDirectory(_cacheDir);
                        string sOcrInDir = System.IO.Path.Combine(_cacheDir, "_ocrin");
                        string sOcrOutDir = System.IO.Path.Combine(_cacheDir, "_ocrout");
                        string sRDataDir = System.IO.Path.Combine(_cacheDir, "rdata");
                        string sThdrDir = System.IO.Path.Combine(_cacheDir, "thmb");

                        if (!System.IO.Directory.Exists(sOcrInDir))
                            System.IO.Directory.CreateDirectory(sOcrInDir);
                        if (!System.IO.Directory.Exists(sOcrOutDir))
                            System.IO.Directory.CreateDirectory(sOcrOutDir);
                        if (!System.IO.Directory.Exists(sRDataDir))
                            System.IO.Directory.CreateDirectory(sRDataDir);
                        if (!System.IO.Directory.Exists(sThdrDir))
                            System.IO.Directory.CreateDirectory(sThdrDir);
                    }
                }
                catch (Exception)
                {
                    
                }
            }
        }
        

        /// <summary>
        /// Browsable(false) hides the flag from designer property grids. Within this class the
        /// backing field is written in Login and OnStart.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool SuccessfullRegistered
        {
            get
            {
                return _bSuccessfullRegistered;
            }
        }

        /// <summary>
        /// Returns the field directly, so unlike the SystemContext property it is non-null before
        /// registration.
        /// </summary>
        public CSystemContext GetSystemContext()
        {
            return _SystemContext;

        }   

        /// <summary>
        /// Used for the dummy user in InitInstance. It is also passed to BuildMandantFolder in
        /// place of the herstellerID given to the login.
        /// </summary>
        internal string _InternHerstellerID = "<HERSTELLER_ID>";

        #region CReate user stuff  
        /// <summary>
        /// Creates an external user (needed for AutoSync)
        /// </summary>
        /// <param name="herstellerID">Internal Hersteller ID</param>
        /// <param name="extUserName">Name of the external ("Windows" user)</param>
        /// <param name="passwdMd5">The MD5 of the password of the extUserName</param>
        /// <param name="strInternKuerzel">will return the internal abbreviation of the newly generated user</param>
        /// <param name="con">valid and open ODBC connection</param>
        /// <returns>0: User has been created, -2: the user could not be created</returns>
        private int CreateExternUser(string herstellerID, string extUserName, string passwdMd5,
            ref string strInternKuerzel, OdbcConnection con)
        {
            // Returns -2 when CreateExtUser yields null or an info with Error set. Only on success
            // is strInternKuerzel replaced by the new user's KUERZEL, so callers keep their old
            // value on failure.
            FENSAREX.UserInfo newUserInfo = FENSAREX.User.CreateExtUser(extUserName, passwdMd5, con);
            if (newUserInfo == null || newUserInfo.Error != null)
                return -2;
            strInternKuerzel = newUserInfo.KUERZEL;
            return 0;
        }

        #endregion

       
        /// <summary>
        /// Short overload: no plain-text password and mandantNr -1, so the mandant step is skipped.
        /// Both sync flags are true and no preset rights are passed.
        /// </summary>
        public CUserContext.Result LoginAsExtUser(string herstellerID, string extUserName, string extPasswdMd5, int maxKontoLenght = -1)
        {

            return LoginAsExtUser(herstellerID, extUserName, extPasswdMd5, null, -1, -1, "", maxKontoLenght );
        }

        /// <summary>
        /// Checks the FELDER table for two additional fields, 'Auftragsnummer' with ART 4 and
        /// 'Posteingang' with ART 14, and creates the missing ones. For each name, a row with the
        /// expected ART and none with another ART means nothing to do. Rows with both the expected
        /// and another ART return the matching _TYP_ERROR result. No row with the expected ART
        /// marks the field for creation, whether or not a row with another ART exists.
        /// </summary>
        private CUserContext.Result IsAuftrgsPosteingOk(string sConnStr)
        {
            bool bHaveAuftrgsFieldsNew = false;
            bool bHaveAuftrgsFields_ExistingData = false;
            bool bHavePosteingFieldsNew = false;
            bool bHavePosteingFields_ExistingData = false;
            bool bCreateAuftrgsField = false;
            bool bCreatePosteingField = false;
            // Opens its own connection from sConnStr. LoginAsExtUser passes ConnStrUD, so this
            // runs alongside the caller's still-open connection to the same database.
            using (OdbcConnection conn = new OdbcConnection(sConnStr))
            {
                conn.Open();

                OdbcCommand cmd = new OdbcCommand() { Connection = conn };
                using (OdbcCommand ocmd = cmd)
                {
                    ocmd.CommandText = "select count(*) from FELDER where NAME='Auftragsnummer' and ART=4";
                    int icount = 0;
                    // count(*) is read as text and parsed. If parsing fails the flag stays false,
                    // which later marks the field for creation.
                    if (int.TryParse(ocmd.ExecuteScalar().ToString(), out icount))
                    {
                        if (icount > 0)
                            bHaveAuftrgsFieldsNew = true;
                    }
                }

                cmd = new OdbcCommand() { Connection = conn };
                using (OdbcCommand ocmd = cmd)
                {
                    ocmd.CommandText = "select count(*) from FELDER where NAME='Auftragsnummer' and ART<>4";
                    int icount = 0;
                    if (int.TryParse(ocmd.ExecuteScalar().ToString(), out icount))
                    {
                        if (icount > 0)
                            bHaveAuftrgsFields_ExistingData = true;
                    }
                }

                // Example: one Auftragsnummer row with ART 4 and one with ART 2 returns
                // FIELD_AUFTR_NR_TYP_ERROR before Posteingang is even counted. With only the ART 2
                // row, the field is marked for creation.
                if (bHaveAuftrgsFieldsNew)
                {
                    if (!bHaveAuftrgsFields_ExistingData)
                        bCreateAuftrgsField = false;
                    else
                        return CUserContext.Result.FIELD_AUFTR_NR_TYP_ERROR;

                }
                else
                    bCreateAuftrgsField = true;


                cmd = new OdbcCommand() { Connection = conn };
                using (OdbcCommand ocmd = cmd)
                {
                    // Same pair of counts for Posteingang, with 14 as the expected ART.
                    ocmd.CommandText = "select count(*) from FELDER where NAME='Posteingang' and ART=14";
                    int icount = 0;
                    if (int.TryParse(ocmd.ExecuteScalar().ToString(), out icount))
                    {
                        if (icount > 0)
                            bHavePosteingFieldsNew = true;
                    }
                }

                cmd = new OdbcCommand() { Connection = conn };
                using (OdbcCommand ocmd = cmd)
                {
                    ocmd.CommandText = "select count(*) from FELDER where NAME='Posteingang' and ART<>14";
                    int icount = 0;
                    if (int.TryParse(ocmd.ExecuteScalar().ToString(), out icount))
                    {
                        if (icount > 0)
                            bHavePosteingFields_ExistingData = true;
                    }
                }

                if (bHavePosteingFieldsNew)
                {
                    if (!bHavePosteingFields_ExistingData)
                        bCreatePosteingField = false;
                    else
                        return CUserContext.Result.FIELD_POSTEINGANG_TYP_ERROR;
                }
                else
                    bCreatePosteingField = true;

                // Both missing fields go into one AddNewZusatzfeld call, made through a
                // Common.Archive on a freshly built "SU" user context. A false BoolResult returns
                // FIELD_POST_AUFTR_CREATION_FAILED; otherwise the method falls through to
                // SUCCESSFUL.
                if ((bCreateAuftrgsField) || (bCreatePosteingField))
                {
                    List<UACommon.ZusatzFeld> lstZuFelder = new List<UACommon.ZusatzFeld>();
                    CUserContext uc = new CUserContext();
                    uc.Build(_SystemContext, "<HERSTELLER_ID>", "SU", "", LicenseModel.LM_None);
                    Common.Archive eAdm = new Common.Archive(uc);
                    if (bCreateAuftrgsField)
                        lstZuFelder.Add(new UACommon.ZusatzfeldText("Auftragsnummer", ""));
                    if (bCreatePosteingField)
                        lstZuFelder.Add(new UACommon.ZusatzfeldDate("Posteingang"));

                    BoolResult resEx = eAdm.AddNewZusatzfeld(lstZuFelder.ToArray(), true, true);
                    if (!resEx.Result)
                    {
                        return CUserContext.Result.FIELD_POST_AUFTR_CREATION_FAILED;
                    }
                }
            }

            return CUserContext.Result.SUCCESSFUL; // OK
        }

        /// <summary>
        /// Full external login, in order: reject if already registered, then validate the
        /// manufacturer ID and MD5 length. Next it finds or creates the BENUTZER row by
        /// WIN_KTO_NAME and syncs the password and FIBU credentials. It then checks the user's MBF,
        /// assigns Auto_Anlage and the auto user group, and optionally checks the FWER fields and
        /// binds the mandant. Login runs last, on the same connection. Every failure returns its
        /// own Result before Login, so the instance stays unregistered even though earlier database
        /// writes remain.
        /// </summary>
        public CUserContext.Result LoginAsExtUser(string herstellerID, string extUserName, string extPasswdMd5,
            string extPasswortPlainText, int mandantNr, int kanzleiNr, string mandantBeschr,
            int maxKontoLenght = -1, bool syncUser = true, bool syncMandant = true,
            FENSAREX.GlobaleRechteInfo autoUserRights = null, bool bUsrIsMandant = false)
        {
            OdbcConnection conn = null;
            OdbcCommand oCmd = null;
            OdbcDataReader odr = null;
            try
            {
                if (SuccessfullRegistered)
                {
                    // A second call after success returns ALLREADY_STARTED without touching the
                    // database.
                    return CUserContext.Result.ALLREADY_STARTED;
                }

                //Sonderzeichen nicht erlaubt, werden hier prophylaktisch ersetzt
                extUserName = extUserName.Replace("'", "`");

                //Defaultbeschreibung Kanzlei falls nach Kanzlei gefragt, aber keine Beschriftung  vorhanden
                if (kanzleiNr > 0 && string.IsNullOrEmpty(mandantBeschr))
                {
                    // Example: kanzleiNr 3 with an empty description makes "Kanzlei" the
                    // description that SetNewMandant writes to MANDANTEN when syncMandant is set.
                    mandantBeschr = "Kanzlei";
                }

                if (CheckFactoryID(herstellerID) < 0)
                    return CUserContext.Result.INVALID_FACTORY_ID;

                // Only the length is checked, since an MD5 in hex has 32 characters. The content
                // is not validated before it is compared with WIN_KTO_PASSWD.
                if (extPasswdMd5.Length != 32)
                    return CUserContext.Result.UNVALID_MD5_FORMAT;


                // This one connection serves every query, the user creation, the group assignment,
                // the mandant step and Login. The finally block disposes it on every exit path.
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
                // blw decrypts the stored PASSWORT, with the Kuerzel as first argument. It also
                // encrypts the FIBU password, with the external user name as first argument.
                UAManagement.Helpers.Blowfish blw = new UAManagement.Helpers.Blowfish("<BLOWFISH_KEY>");
                extUserName = extUserName.Replace("'", "\\'");
                extPasswdMd5 = extPasswdMd5.Replace("'", "\\'");
                mandantBeschr = mandantBeschr.Replace("'", "\\'");
                int mBF = 0;
                string strInternKuerzel = "";
                string strUserName = "";
                string pwNotEnc = "";
                string currFibuUser = "";
                string currFibuPwd = "";
                string currWinKtoPasswd = "";
                // The lookup is by WIN_KTO_NAME with a positional ODBC parameter, and only the
                // first matching row is read.
                oCmd = new OdbcCommand(
                    "SELECT * FROM BENUTZER WHERE WIN_KTO_NAME=?", conn);
                oCmd.Parameters.AddWithValue("", extUserName);
                odr = oCmd.ExecuteReader();
                bool bIsUserInSASys = false;
                if (odr.Read())
                {
                    bIsUserInSASys = true;

                    strInternKuerzel = odr["KUERZEL"].ToString();
                    strUserName = odr["NAME"].ToString();
                    pwNotEnc = odr["PASSWORT"].ToString();
                    currWinKtoPasswd = odr["WIN_KTO_PASSWD"].ToString();
                    currFibuUser = odr["FIBUUSER"].ToString();
                    currFibuPwd = odr["FIBUPWD"].ToString();
                    // A missing or non-numeric MBF counts as 0. The checks below treat only values
                    // above 0 as a fixed mandant.
                    object oMBF = odr["MBF"];
                    if ((oMBF == null) || (!int.TryParse(oMBF.ToString(), out mBF)))
                        mBF = 0;

                    // pwNotEnc becomes the decrypted password, or empty when the column was empty.
                    // For an existing user this is the password Login receives.
                    string dec = string.Empty;
                    if (!string.IsNullOrEmpty(pwNotEnc))
                    {
                        blw.DecryptStr(strInternKuerzel, pwNotEnc, ref dec);
                    }
                    pwNotEnc = dec;
                }
                // The reader is closed before oCmd is reused for the UPDATE statements, which run
                // on the same connection.
                odr.Close();

                if (bIsUserInSASys)
                {
                    // Exact string comparison of the stored and the given MD5. With syncUser false
                    // a mismatch ends the login with PWD_FAILED; with syncUser true the stored
                    // value is overwritten and the login goes on.
                    if (currWinKtoPasswd != extPasswdMd5)
                    {
                        if (!syncUser)
                        {
                            return CUserContext.Result.PWD_FAILED;
                        }
                        // Passwort in Us-PW ändern
                        oCmd.CommandText = "UPDATE BENUTZER SET WIN_KTO_PASSWD = ? WHERE WIN_KTO_NAME = ?";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.AddWithValue("", extPasswdMd5);
                        oCmd.Parameters.AddWithValue("", extUserName);
                        oCmd.ExecuteScalar();
                    }
                }
                else    // neuer Benutzer soll angelegt werden
                {
                    // Without syncUser an unknown Windows account is not created, and
                    // USER_NOT_EXIST is returned.
                    if (!syncUser)
                    {
                        return CUserContext.Result.USER_NOT_EXIST;
                    }
                    if (CreateExternUser(herstellerID, extUserName, extPasswdMd5, ref strInternKuerzel, conn) != 0)
                    {
                        conn.Close();
                        return CUserContext.Result.EXT_USER_CREATION_ERROR;
                    }

                    // For a newly created user with MD5 h, the password handed to Login is h
                    // followed by "1", 33 characters in all.
                    pwNotEnc = string.Format("{0}1", extPasswdMd5);
                    strUserName = extUserName;
                }

                // Runs only when a plain-text password is known, as in the LoginAsExtUserPlainText
                // overloads. The MD5-only overload passes null and leaves FIBUUSER and FIBUPWD
                // untouched.
                if(syncUser && extPasswortPlainText != null)
                {
                    // fibu user setzen
                    if (currFibuUser != extUserName)
                    {
                        oCmd.CommandText = "UPDATE BENUTZER SET FIBUUSER = ? WHERE WIN_KTO_NAME = ?";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.AddWithValue("", extUserName);
                        oCmd.Parameters.AddWithValue("", extUserName);
                        oCmd.ExecuteScalar();
                    }

                    // The plain password is encrypted with the user name as first argument. Like
                    // FIBUUSER above, it is written only when it differs from the stored value.
                    string cryptedStr = blw.EncryptStr(extUserName, extPasswortPlainText);

                    // fibu password setzen
                    if (currFibuPwd != cryptedStr)
                    {
                        oCmd.CommandText = "UPDATE BENUTZER SET FIBUPWD = ? WHERE WIN_KTO_NAME = ?";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.AddWithValue("", cryptedStr);
                        oCmd.Parameters.AddWithValue("", extUserName);
                        oCmd.ExecuteScalar();
                    }
                }

                // nach den oben liegenden Exit() ist klar, dass der Benutzer angelegt wurde
                // bzw. die AD-Rechte in der Datenbank richtig stehen
                if (syncUser)
                {
                    // Benutzer nicht erlauben, wenn er einem Mandanten direkt fest zugewiesen ist, 
                    // aber nicht dem mit dem Mandant, in den er wil
                    if (!bUsrIsMandant)
                    {
                        // Example: MBF 12 with mandantNr 7 returns
                        // USER_IS_MANDANT_NUMBER_MISMATCH, and MBF 12 with mandantNr -1 fails too.
                        // MBF 0 accepts any mandant.
                        if (mBF > 0 && mBF != mandantNr)
                        {
                            return CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH;
                        }
                    }

                    // Only users without a fixed mandant are put into Auto_Anlage. The auto user
                    // group is handled for every synced user, with autoUserRights passed through.
                    if (mBF <= 0)
                        CreateAutoAnlage(herstellerID, strInternKuerzel, conn);
                    CreateAutoUserGroup(herstellerID, strInternKuerzel, strUserName, conn, autoUserRights);
                }

                // mandantNr -1 skips both the field check and the mandant binding.
                if (mandantNr != -1)
                {
                    CUserContext.Result setRes;
                    if (_SystemContext.Data.Fibu == FIBU.FWER)
                    {
                        // Only for FIBU.FWER, the additional fields must exist with the right
                        // types before a mandant is bound. Any result other than SUCCESSFUL ends
                        // the login.
                        if ((setRes = IsAuftrgsPosteingOk(_SystemContext.Data.DBContext.ConnStrUD)) != CUserContext.Result.SUCCESSFUL)
                        {
                            return setRes;
                        }
                    }

                    if (_SystemContext.Data.Fibu == FIBU.FDV && bUsrIsMandant == true && kanzleiNr > 0)
                    {
                        // Eine Kanzlei eines Multimandant darf nicht als Benutzer(Mandant) angelegt werden
                        return CUserContext.Result.USER_IS_MANDANT_AS_KANZLEI_NOT_SUPPORTED;
                    }

                    // Binds or creates the mandant on the shared connection. With bUsrIsMandant,
                    // SetNewMandant also calls DoSetUserAsMandant for this user.
                    setRes = SetNewMandant(strInternKuerzel, strUserName, mandantNr, kanzleiNr, 0, mandantBeschr,
                        conn, maxKontoLenght, syncMandant, autoUserRights, bUsrIsMandant);
                    if (setRes != CUserContext.Result.SUCCESSFUL)
                    {
                        return setRes;
                    }
                }

                if (bUsrIsMandant)
                {
                    // From here on the user counts as not synced, so _syncUser is stored as false.
                    syncUser = false;
                    //  bei userIsMandant autoUserRights vom user holen, damit Rechtegruppen richtige Rechte haben
                    FENSAREX.UserInfo userInfo = FENSAREX.User.GetById(strInternKuerzel, conn);
                    // Re-reads the user after SetNewMandant. An MBF bound to a number other than
                    // mandantNr still ends the login with a mismatch.
                    if (userInfo.MBF > 0 && userInfo.MBF != mandantNr)
                    {
                        return CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH;
                    }
                    autoUserRights = userInfo.RECHTE;
                }

                _syncUser = syncUser;
                _syncMandant = syncMandant;
                _autoUserRights = autoUserRights;

                // Login gets the internal Kuerzel rather than the Windows name, plus the password
                // derived above, and uses the same open connection.
                return Login(herstellerID, strInternKuerzel, pwNotEnc, conn);
            }
            catch (Exception ex)
            {
                // The error log replaces both password arguments with "deleted" before rethrowing.
                // The finally block still runs afterwards.
                UAManagement.Logging.LogPool.Get(default(UAManagement.Logging.ProductName), "").WriteLogEntry(UAManagement.Logging.LogEntryType.ERR, LogLoginParams(herstellerID, extUserName, "deleted", "deleted", mandantNr, kanzleiNr, mandantBeschr, maxKontoLenght,
                    syncUser, syncMandant, autoUserRights));
                throw ex;
            }
            finally
            {
                // Disposal runs on every return, including the early ones, in reverse order of
                // creation. The null-conditional calls cover paths that end before these objects
                // exist.
                odr?.Dispose();
                oCmd?.Dispose();
                conn?.Dispose();
                // When IncludeLoginProcess is set, every login call is logged with the real
                // password arguments. LogLoginParams passes those values through FilterPwd and
                // encrypts them.
                if (UAManagement.Logging.FirstChanceExceptionLogger.IncludeLoginProcess)
                {
                    UAManagement.Logging.FirstChanceExceptionLogger.Log(LogLoginParams(
                        herstellerID, extUserName, extPasswdMd5, extPasswortPlainText, mandantNr, kanzleiNr, mandantBeschr,
                        maxKontoLenght, syncUser, syncMandant, autoUserRights));
                }
            }
        }

        /// <summary>
        /// Builds a readable parameter list and appends a second part holding the filtered password
        /// values, encrypted with its own Blowfish instance. Any exception while building yields an
        /// empty string rather than escaping into the caller's catch or finally.
        /// </summary>
        private static string LogLoginParams(string herstellerID, string extUserName, string extPasswdMd5, 
                                            string extPasswortPlainText, int mandantNr, int kanzleiNr, 
                                            string mandantBeschr, int maxKontoLenght, bool syncUser, bool syncMandant, UAManagement.FENSAREX.GlobaleRechteInfo autoUserRights)
        {
            try
            {
                UAManagement.Helpers.Blowfish blw = new UAManagement.Helpers.Blowfish("<LOG_BLOWFISH_KEY>");
                string sParams = $"LoginAsExtUser(extUserName: {extUserName} mandantNr: {mandantNr} kanzleiNr: {kanzleiNr} mandantBeschr: {mandantBeschr} " +
                                $"maxKontoLenght: {maxKontoLenght} syncUser: {syncUser} syncMandant: {syncMandant} autoUserRights: {(autoUserRights != null ? autoUserRights.ToString() : null )})"; 

                // FilterPwd returns an empty string for null or empty input, so a missing
                // plain-text password shows up as an empty value inside the encrypted part.
                string sSecrect = "Secret--> extPasswdMd5: " + FilterPwd(extPasswdMd5) + " extPasswortPlainText: " + FilterPwd(extPasswortPlainText);

                if (!string.IsNullOrEmpty(sSecrect))
                {
                    sSecrect = blw.Encrypt(sSecrect);
                }

                return sParams + sSecrect;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Masks a password for logging. Positions where the upper-cased password equals its
        /// OnlyASCII result become '_', other characters are kept, and the length in characters and
        /// in Encoding.Default bytes is appended. If OnlyASCII turns "ab" into "AB", the result is
        /// "[CH]__[L]2[LB]2".
        /// </summary>
        private static string FilterPwd(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
                return "";

            string by_ASCII = common_cs.CHelpers.OnlyASCII(pwd.ToUpper(), false);
            var orginal = new StringBuilder(pwd);
            string pwd_ToUpper = pwd.ToUpper();
            var result = "";
            // The loop runs over the OnlyASCII result and reads pwd_ToUpper at the same position.
            // An exception here ends in LogLoginParams' catch, which returns an empty string.
            for (int i = 0; i < by_ASCII.Length; i++)
            {
                if (by_ASCII[i] == pwd_ToUpper[i])
                    orginal[i] = '_';

            }

            result = orginal.ToString();
            result = $"[CH]{result}[L]{pwd.Length}[LB]{Encoding.Default.GetBytes(pwd).Length}";


            return result;
        }

        /// <summary>
        /// Initiates a with ExtUser
        /// </summary>
        /// <param name="herstellerID">Obligatory: Hersteller ID</param>
        /// <param name="extUserName">Obligatory: A valid Windows/AD username</param>
        /// <param name="extPlainTextPasswd">Obligatory: A valid Windows/AD Password</param>
        /// <param name="mandantNr">Obligatory: A valid mandant number saved in the mandant.xml</param>
        /// <param name="kanzleiNr">Obligatory: A valid kanzleiNr number saved in the mandant.xml</param>
        /// <param name="mandantBeschr">Obligatory: A valid description string</param>
        /// <param name="bUsrIsMandant">Default = false - in FENSAREX soll der User als "Mandant" vorhanden sein (Multimandantenauswahl auf Mandantenebene)</param>
        /// <param name="maxKontoLenght"></param>
        /// <returns><see cref="CUserContext.Result.SUCCESS"/> etc.</returns>
        virtual public CUserContext.Result LoginAsExtUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, int mandantNr, int kanzleiNr, string mandantBeschr, bool bUsrIsMandant, int maxKontoLenght = -1)
        {
            

            // Hashes the plain password with MD5Std.ComputeMD5 and passes both forms on, so this
            // path also sets FIBUUSER and FIBUPWD. bUsrIsMandant is passed by name because it
            // follows the sync parameters.
            return LoginAsExtUser(herstellerID, extUserName, MD5Std.ComputeMD5(extPlainTextPasswd), extPlainTextPasswd, mandantNr, kanzleiNr, mandantBeschr, maxKontoLenght, bUsrIsMandant: bUsrIsMandant);
        }

        /// <summary>
        /// Initiates a with ExtUser
        /// </summary>
        /// <param name="herstellerID">Obligatory: Hersteller ID</param>
        /// <param name="extUserName">Obligatory: A valid Windows/AD username</param>
        /// <param name="extPlainTextPasswd">Obligatory: A valid Windows/AD Password</param>
        /// <param name="mandantNr">Obligatory: A valid mandant number saved in the mandant.xml</param>
        /// <param name="kanzleiNr">Obligatory: A valid kanzleiNr number saved in the mandant.xml</param>
        /// <param name="mandantBeschr">Obligatory: A valid description string</param>
        /// <param name="maxKontoLenght"></param>
        /// <returns><see cref="CUserContext.Result.SUCCESS"/> etc.</returns>
        virtual public CUserContext.Result LoginAsExtUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, int mandantNr, int kanzleiNr, string mandantBeschr, int maxKontoLenght = -1)
        {


            // Same as the overload above, with bUsrIsMandant left at false.
            return LoginAsExtUser(herstellerID, extUserName, MD5Std.ComputeMD5(extPlainTextPasswd), extPlainTextPasswd, mandantNr, kanzleiNr, mandantBeschr, maxKontoLenght);
        }



        public CUserContext.Result LoginAsExtUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, int maxKontoLenght = -1)
        {


            // Resolves to the overload without bUsrIsMandant, since the other one requires that
            // argument. mandantNr -1 skips the mandant binding.
            return LoginAsExtUserPlainText(herstellerID, extUserName, extPlainTextPasswd, -1, -1, "", maxKontoLenght: maxKontoLenght);
        }

        /// <summary>
        /// Creates if needed the group "Auto_Anlage" during first login
        /// </summary>
        /// <param name="herstellerID">Hersteller ID</param>
        /// <param name="strInternKuerzel">The abbreviation of the requesting user</param>
        /// <param name="conn">Valid and open odbc connection</param>
        /// <returns></returns>
        private static int CreateAutoAnlage(string herstellerID, string strInternKuerzel, OdbcConnection conn)
        {
            // Create and AddUser run on every qualifying login, and their results are discarded.
            // The method returns 0 in all cases, and LoginAsExtUser does not read the result.
            string gName = "Auto_Anlage";
            FENSAREX.Gruppe.Create(gName, null, null, conn, GroupTypes.SystemGroup);
            FENSAREX.Gruppe.AddUser(gName, strInternKuerzel, conn);
            return 0;
        }

        #region Mandanten
        
        /// <summary>
        /// Add a mandant to the user
        /// </summary>
        /// <param name="strInternKuerzel"></param>
        /// <param name="mandantNr"></param>
        /// <param name="kanzleiNr"></param>
        /// <param name="mandantBeschr"></param>
        /// <param name="conn">open odbc connection</param>
        /// <param name="maxKontoLenght">(optional) account length used when the mandant is created</param>
        /// <returns>0 on success    -2 Mandant could not be created</returns>
        private int AddMandantToUser(string strInternKuerzel, int mandantNr, int kanzleiNr, string mandantBeschr, OdbcConnection conn, int maxKontoLenght = -1)
        {
            // Looks the mandant up by number, kanzlei and FIBU, and creates it with the VALLERA
            // flag and maxKontoLenght only when none exists. A failed creation returns -2 before
            // the user is linked; otherwise the user is linked and 0 is returned, so callers see
            // only 0 or -2.
            UAManagement.Fibu.MandantInfo newMand =
                UAManagement.Fibu.Mandant.GetById(mandantNr, kanzleiNr, (int)_SystemContext.Data.Fibu, conn);
            if (newMand == null)
            {
                newMand = UAManagement.Fibu.Mandant.Create(mandantNr, kanzleiNr, (int)_SystemContext.Data.Fibu,
                    _SystemContext.Data.VALLERA, conn, maxKontoLenght);
                if (newMand == null || newMand.Error != null)
                    return -2;
            }

            FENSAREX.User.AddMandant(strInternKuerzel, mandantNr, kanzleiNr, (int)_SystemContext.Data.Fibu, conn);
            return 0;
        }

        /// <summary>
        /// bOEM is true for any OEM type other than NONE. The manufacturer ID passed on is
        /// _InternHerstellerID, not the one given to the login.
        /// </summary>
        private UAManagement.Fibu.Mandant.BuildMandantFolderResult BuildMandantFolder
            (string strInternKuerzel, string strUserName, int mandantNr, int kanzleiNr, OdbcConnection conn, FENSAREX.GlobaleRechteInfo autoUserRights = null)
        {
            bool bOEM = _SystemContext.Data.OEM != OEM_TYPE.NONE;
            return UAManagement.Fibu.Mandant.BuildMandantFolder(_InternHerstellerID, strInternKuerzel, strUserName, mandantNr,
                kanzleiNr, _SystemContext.Data.Fibu, bOEM, _SystemContext.Data.DBContext.DbType, conn, autoUserRights);
        }

        private FENSAREX.GruppenInfo CreateAutoUserGroup(string herstellerID, string strInternKuerzel,
            string strUserName, OdbcConnection conn, FENSAREX.GlobaleRechteInfo autoUserRights)
        {
            // Uses the same OEM flag as BuildMandantFolder. The result is returned, but
            // LoginAsExtUser ignores it.
            bool bOEM = (_SystemContext.Data.OEM != OEM_TYPE.NONE);

            return FENSAREX.Gruppe.CreateAutoUserGroup(herstellerID, strInternKuerzel, strUserName, bOEM, conn, autoUserRights);
        }

        #endregion Mandanten

        /// <summary>
        /// 
        /// </summary>
        /// <param name="herstellerID"></param>
        /// <param name="strKuerzel"></param>
        /// <param name="strPasswd"></param>
        /// <returns><see cref="CUserContext.Login"/></returns>
        private CUserContext.Result Login(string herstellerID, string strKuerzel, string strPasswd)
        {
            // This overload opens its own connection for the duration of the login.
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                return Login(herstellerID, strKuerzel, strPasswd, conn);
            }
        }

        /// <summary>
        /// Builds the real user context with LicModel, then requests a module lock for its session.
        /// With LM_NURVIEW a second context is built, and its Build result replaces the first one.
        /// Only a final SUCCESSFUL sets the registered flag and runs OnStart; a negative result
        /// drops both contexts.
        /// </summary>
        private CUserContext.Result Login(string herstellerID, string strKuerzel, string strPasswd, OdbcConnection con)
        {
            if (CHelpers.CheckFactoryID(herstellerID) < 0)
                return CUserContext.Result.INVALID_FACTORY_ID;

            var result = _UserContext.Build(_SystemContext, herstellerID, strKuerzel, strPasswd, LicModel);
            if (result == CUserContext.Result.SUCCESSFUL)   
            {
                var lockType = CSessionMng.GetStdUserModulLockType(Modul);
                // Lock fuer UniView/UniCapture setzen
                var lockRes =
                    _SystemContext.Data.SessionMng.AddUserModulLock(_UserContext.Data.SessionUID, Modul, DralalioModulClient.STAND_ALONE, lockType);
                // Only LOCKED is examined. It shows the blocked-module message and deactivates the
                // session, yet the login continues to registration.
                if (lockRes.Result == SESSION_RES.LOCKED)
                {
                    _SystemContext.Data.SessionMng.ShowModalBlockedModulMsg(_UserContext.Data.SessionUID, Modul, lockType, _SystemContext?.Resources?.MessageBox);

                    _SystemContext.Data.SessionMng.UpdateSessionState(_UserContext.Data.SessionUID, SESSION_STATE.DEACTIVATED);
                }

                if (LicModel == LicenseModel.LM_NURVIEW)
                {
                    _ViewUserContext = new CUserContext();
                    result = _ViewUserContext.Build(_SystemContext, herstellerID, strKuerzel, strPasswd, LicenseModel.LM_NURVIEW);
                    // The view lock is requested for the view context's session with the NurView
                    // lock type, while the module argument stays Modul. Its result is not checked.
                    lockType = CSessionMng.GetStdUserModulLockType(UniarchModul.NurView);
                    var viewLockRes = _SystemContext.Data.SessionMng.
                        AddUserModulLock(_ViewUserContext.Data.SessionUID, Modul, DralalioModulClient.STAND_ALONE, lockType);
                }
                if (result == CUserContext.Result.SUCCESSFUL)
                {
                    _bSuccessfullRegistered = true;
                    OnStart();
                }
            }

            // Negative Result values count as failures. A non-successful result that is not
            // negative leaves both contexts in place.
            if (result < 0)
            {
                _UserContext = null;
                _ViewUserContext = null;
            }
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="sUserName"></param>
        /// <param name="nMandantNr"></param>
        /// <param name="nKanzleiNr"></param>
        /// <param name="iBetriebsNr"></param>
        /// <param name="sBezeichnung"></param>
        /// <param name="maxKontoLenght"></param>
        /// <param name="syncMandant"></param>
        /// <param name="autoUserRights"></param>
        /// <returns></returns>
        protected CUserContext.Result SetNewMandant(string sKuerzel, string sUserName, int nMandantNr, int nKanzleiNr, int iBetriebsNr, string sBezeichnung,
            int maxKontoLenght = -1, bool syncMandant = true, FENSAREX.GlobaleRechteInfo autoUserRights = null)
        {
            // Opens a connection just for this call, and bUsrIsMandant stays false on this path.
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                return SetNewMandant(sKuerzel, sUserName, nMandantNr, nKanzleiNr, iBetriebsNr, sBezeichnung, conn,
                    maxKontoLenght, syncMandant, autoUserRights);

            }

        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="sUserName"></param>
        /// <param name="nMandantNr"></param>
        /// <param name="nKanzleiNr"></param>
        /// <param name="iBetriebsNr"></param>
        /// <param name="sBezeichnung"></param>
        /// <param name="conn">must be opened</param>
        /// <param name="maxKontoLenght"></param>
        /// <param name="syncMandant"></param>
        /// <param name="autoUserRights"></param>
        /// <param name="bUsrIsMandant">Default = false - in FENSAREX soll der User als "Mandant" vorhanden sein (Multimandantenauswahl auf Mandantenebene)</param>
        /// <returns></returns>
        protected CUserContext.Result SetNewMandant(string sKuerzel, string sUserName, int nMandantNr, int nKanzleiNr, int iBetriebsNr, string sBezeichnung,
            OdbcConnection conn, int maxKontoLenght = -1, bool syncMandant = true, FENSAREX.GlobaleRechteInfo autoUserRights = null, bool bUsrIsMandant = false)
        {
            // With FIBU.FDV, a given kanzlei is replaced by the mandant number: mandant 5 with
            // kanzlei 3 becomes kanzlei 5. A kanzlei of 0 or less stays as given.
            if(nKanzleiNr > 0)
            {
                if (_SystemContext.Data.Fibu == FIBU.FDV)
                    nKanzleiNr = nMandantNr;
            }

            // The combination -1/0/0 means no mandant. The context is still rebuilt for it, and
            // then MANDANT_NOT_EXIST is returned.
            if (nMandantNr == -1 && nKanzleiNr == 0 && iBetriebsNr == 0)
            {
                MandantenContext.BuildDataContext(_SystemContext, _UserContext, -1, 0, 0);
                return CUserContext.Result.MANDANT_NOT_EXIST;
            }
            // The caller's connection is reopened if it is closed.
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();

            // The fixed-mandant check is skipped only when bUsrIsMandant and syncMandant are both
            // true. That is the case in which the code further down makes the user the mandant.
            if (!bUsrIsMandant || !syncMandant)
            {
                OdbcCommand mbfCmd = new OdbcCommand("SELECT MBF FROM BENUTZER WHERE KUERZEL=?", conn);
                mbfCmd.Parameters.AddWithValue("", sKuerzel);
                object o = mbfCmd.ExecuteScalar();
                int currMBF;
                if ((o != null) && (int.TryParse(o.ToString(), out currMBF)))
                {
                    // Example: MBF 4 with nMandantNr 9 returns USER_IS_MANDANT_NUMBER_MISMATCH.
                    // MBF 0, a NULL column or a non-numeric value passes.
                    if ((currMBF > 0) && (currMBF != nMandantNr))
                        return CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH;
                }
            }

            OdbcCommand oCmd;
            OdbcDataReader odr;
            int iRes;
            bool bFound;

            // Ist der Mandant dem Benutzer schon zugewiesen
            oCmd = new OdbcCommand(
                "SELECT * FROM MANDANTENRECHTE WHERE KUERZEL=? AND MANDANT=? AND KANZLEI=? AND FIBU=?", conn);
            // ODBC binds '?' markers by position and ignores the empty parameter names, so the
            // AddWithValue calls must stay in marker order.
            oCmd.Parameters.AddWithValue("", sKuerzel);
            oCmd.Parameters.AddWithValue("", nMandantNr);
            oCmd.Parameters.AddWithValue("", nKanzleiNr);
            oCmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
            odr = oCmd.ExecuteReader();
            bFound = odr.Read();
            odr.Close();

            if (!bFound)
            {
                // Without syncMandant, a mandant the user does not have yet is refused rather than
                // assigned.
                if (!syncMandant)
                {
                    return CUserContext.Result.MANDANT_ACCESS_ERROR;
                }
                // Limits the account length for a new assignment to 19 with VALLERA and 9
                // otherwise; the default -1 passes both. Example: 12 is accepted with VALLERA and
                // returns EXCEED_MAX_KTO_LEN without it.
                if (_SystemContext.Data.VALLERA)
                {
                    if (maxKontoLenght > 19)
                    {
                        return CUserContext.Result.EXCEED_MAX_KTO_LEN;
                    }
                }
                else
                {
                    if (maxKontoLenght > 9)
                    {
                        return CUserContext.Result.EXCEED_MAX_KTO_LEN;
                    }
                }
                // AddMandantToUser returns 0 or -2, so a failure maps to ADD_MANDANT_TO_USER_ERROR
                // through the second check.
                iRes = AddMandantToUser(sKuerzel, nMandantNr, nKanzleiNr, sBezeichnung, conn, maxKontoLenght);
                if (iRes == -3)
                    return CUserContext.Result.ADD_MANDANT_TO_USER_ERROR;

                if (iRes != 0 && iRes != 1)
                    return CUserContext.Result.ADD_MANDANT_TO_USER_ERROR;

                // When enabled, each newly assigned mandant is also given to the "SU" user. With
                // the KI option on, SU also sets the KI flag; a false result there returns
                // ADD_KIENABLED_4MANDANT_BY_SU_ERROR.
                if (_SystemContext.Data.AutoAddNewMandantToSU_Enabled)
                {
                    if (AddMandantToUser("SU", nMandantNr, nKanzleiNr, sBezeichnung, conn, maxKontoLenght) == -3)
                        return CUserContext.Result.ADD_MANDANT_TO_SU_USER_ERROR;
                    if (iRes != 0 && iRes != 1)
                        return CUserContext.Result.ADD_MANDANT_TO_SU_USER_ERROR;

                    if (_SystemContext.Data.AutoAddNewMandantToSU_Enabled
                        && _SystemContext.Data.AutoKIFlagForNewMandantBySU_Enabled
                        && !UAManagement.BoolResult.ToBool(UAManagement.Fibu.Mandant.SetKIEnabledForMandantBySUUser(nMandantNr, nKanzleiNr, (int)_SystemContext.Data.Fibu, true, conn))
                        )

                    {
                        return CUserContext.Result.ADD_KIENABLED_4MANDANT_BY_SU_ERROR;
                    }

                }
            }

            // With syncMandant, the MANDANTEN row is brought in line with the arguments:
            // description and account length together, the length alone, or the description alone,
            // depending on which were supplied. A maxKontoLenght of -1 or an empty description
            // leaves that column as it is.
            if (syncMandant)
            {

                if (maxKontoLenght != -1 && !string.IsNullOrEmpty(sBezeichnung))
                {
                    // The trailing BESCHR!=? OR SKTOLEN!=? condition restricts the UPDATE to rows
                    // that differ. Example: a row with BESCHR 'A' and SKTOLEN 6 is updated for
                    // arguments 'A' and 8, but not for 'A' and 6.
                    OdbcCommand cmd = new OdbcCommand("UPDATE MANDANTEN SET BESCHR=?, SKTOLEN=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? " +
                                                      "AND (BESCHR!=? OR SKTOLEN!=?)", conn);
                    cmd.Parameters.AddWithValue("", (sBezeichnung ?? ""));                    
                    cmd.Parameters.AddWithValue("", maxKontoLenght);
                    cmd.Parameters.AddWithValue("", nMandantNr);              
                    cmd.Parameters.AddWithValue("", nKanzleiNr);
                    cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                    cmd.Parameters.AddWithValue("", (sBezeichnung ?? "")); 
                    cmd.Parameters.AddWithValue("", maxKontoLenght);
                    cmd.ExecuteScalar();
                }
                else if (maxKontoLenght != -1)
                {
                    OdbcCommand cmd = new OdbcCommand("UPDATE MANDANTEN SET SKTOLEN=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? AND SKTOLEN!=?", conn);
                    cmd.Parameters.AddWithValue("", maxKontoLenght);
                    cmd.Parameters.AddWithValue("", nMandantNr);
                    cmd.Parameters.AddWithValue("", nKanzleiNr);
                    cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                    cmd.Parameters.AddWithValue("", maxKontoLenght);
                    cmd.ExecuteScalar();
                }
                else if (!string.IsNullOrEmpty(sBezeichnung))
                {
                    OdbcCommand cmd = new OdbcCommand("UPDATE MANDANTEN SET BESCHR=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? AND BESCHR!=?", conn);
                    cmd.Parameters.AddWithValue("", (sBezeichnung ?? ""));
                    cmd.Parameters.AddWithValue("", nMandantNr);
                    cmd.Parameters.AddWithValue("", nKanzleiNr);
                    cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                    cmd.Parameters.AddWithValue("", (sBezeichnung ?? ""));
                    cmd.ExecuteScalar();
                }

            }
            // With bUsrIsMandant, the mandant folder is built synchronously on a separate
            // connection, and a failure throws. Clearing syncMandant afterwards stops the
            // background build further down from running.
            if (bUsrIsMandant)
            {
                if (syncMandant)
                {
                    using (OdbcConnection c = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        c.Open();
                        if (BuildMandantFolder(sKuerzel, sUserName, nMandantNr, nKanzleiNr, c, autoUserRights) != UAManagement.Fibu.Mandant.BuildMandantFolderResult.SUCCESS) throw new Exception("CUserContext.Result.MAND_FOLDER_CREATION_ERROR");

                    }
                }

                syncMandant = false; // auf false -> damit unten einmal ausgeführt

                // DoSetUserAsMandant is called only when the user's MBF is not already this
                // mandant number. A non-null return counts as an error and returns
                // SET_USER_IS_MANDANT_ERROR.
                if (FENSAREX.User.GetById(sKuerzel, conn).MBF != nMandantNr)
                {
                    if (FENSAREX.User.DoSetUserAsMandant(sKuerzel, sUserName, nMandantNr, (int)_SystemContext.Data.Fibu, _SystemContext.Data.OEM, conn) != null)
                    {
                        return CUserContext.Result.SET_USER_IS_MANDANT_ERROR;
                    }
                }
            }
            // The first group of FIBU types builds the context from the mandant number alone, with
            // kanzlei and Betrieb set to 0. FIBU.LEXWARE and FIBU.FDV also pass kanzlei and
            // Betriebs number; an unlisted FIBU value leaves the context unchanged.
            switch (_SystemContext.Data.Fibu)
            {
                case FIBU.NONE:
                case FIBU.DATEV:
                case FIBU.FWER:
                case FIBU.DATEV_UO:
                case FIBU.DVFLOW:
                case FIBU.FISCALOGIC:
                case FIBU.SIMULAA_ZF:
                    MandantenContext.BuildDataContext(_SystemContext, _UserContext, nMandantNr, 0, 0, conn);
                    break;
                case FIBU.LEXWARE:
                    MandantenContext.BuildDataContext(_SystemContext, _UserContext, nMandantNr, nKanzleiNr, iBetriebsNr, conn);
                    break;
                case FIBU.FDV:
                    MandantenContext.BuildDataContext(_SystemContext, _UserContext, nMandantNr, nKanzleiNr, iBetriebsNr, conn);
                    break;
            }

            if (syncMandant)
            {
                // The folder build runs on a pool task, using the numbers now in
                // MandantenContext.Data rather than the raw arguments. SetNewMandant returns
                // SUCCESSFUL without waiting, and a failure rethrown in the continuation does not
                // reach the caller.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    using (OdbcConnection c = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        c.Open();
                        if (BuildMandantFolder(sKuerzel, sUserName,
                            MandantenContext.Data.MandantNr, MandantenContext.Data.Kanzlei, c, autoUserRights) != UAManagement.Fibu.Mandant.BuildMandantFolderResult.SUCCESS) throw new Exception("CUserContext.Result.MAND_FOLDER_CREATION_ERROR");

                    }
                }).ContinueWith((task) =>
                {
                    // exception handling
                    if (task.Exception != null)
                    {
                        throw task.Exception;
                    }
                });
            }

            return CUserContext.Result.SUCCESSFUL;
        }

        /// <summary>
        /// Returns true and does nothing else. Contexts and timers are released in Dispose.
        /// </summary>
        public bool Logout()
        {
          
            return true;
        }

        #region OCR

        /// <summary>
        /// Holds the transmitter that most recently reported activation. OnOcrTextReceived forwards
        /// OCR text only to it, and deactivating that transmitter clears it.
        /// </summary>
        protected IOcrTransmitter _ActiveOcrTransmitter;

        /// <summary>
        /// A transmitter already in the list is ignored, so its handlers are never attached twice.
        /// Extended transmitters also get the three find-button events.
        /// </summary>
        public void AddOcrTransmitter(IOcrTransmitter transmitter)
        {
            if (_OcrTransmitters.Contains(transmitter))
                return;

            transmitter.ActivationStateChanged += new EventHandler<ActivationStateChangedEventArgs>(transmitter_ActivationStateChanged);
            transmitter.OcrTextSelected += new EventHandler<OcrTextSelectedEventArgs>(OnOcrTextSelected);

            if (transmitter is IOcrTransmitterExt)
            {
                IOcrTransmitterExt extender = (IOcrTransmitterExt)transmitter;
                extender.FindFirstTextPressed += new EventHandler<EventArgs>(OnFindFirstTextPressed);
                extender.FindNextTextPressed += new EventHandler<EventArgs>(OnFindNextTextPressed);
                extender.FindPreviousTextPressed += new EventHandler<EventArgs>(OnFindPreviousTextPressed);
            }

            _OcrTransmitters.Add(transmitter);
        }

        public void DeleteOcrTransmitters()
        {
            // Iterates over a copy, because DeleteOcrTransmitter removes each entry from
            // _OcrTransmitters and would otherwise invalidate the enumerator.
            foreach (var i in _OcrTransmitters.ToArray())
            {
                DeleteOcrTransmitter(i);
            }
        }

        public void DeleteOcrTransmitter(IOcrTransmitter transmitter)
        {
            if (!_OcrTransmitters.Contains(transmitter))
                return;

            // Removing with new delegate instances works because delegates compare equal when
            // their target and method match.
            transmitter.ActivationStateChanged -= new EventHandler<ActivationStateChangedEventArgs>(transmitter_ActivationStateChanged);
            transmitter.OcrTextSelected -= new EventHandler<OcrTextSelectedEventArgs>(OnOcrTextSelected);

            if (transmitter is IOcrTransmitterExt)
            {
                IOcrTransmitterExt extender = (IOcrTransmitterExt)transmitter;
                extender.FindFirstTextPressed -= new EventHandler<EventArgs>(OnFindFirstTextPressed);
                extender.FindNextTextPressed -= new EventHandler<EventArgs>(OnFindNextTextPressed);
                extender.FindPreviousTextPressed -= new EventHandler<EventArgs>(OnFindPreviousTextPressed);
            }

            _OcrTransmitters.Remove(transmitter);
        }

        /// <summary>
        /// Activation by a non-null sender makes it the active transmitter and returns at once. Any
        /// other change clears the active transmitter if it was this sender. It then calls
        /// OnOcrTextSelected with arguments (null, false, false), even when the sender was not the
        /// active one.
        /// </summary>
        private void transmitter_ActivationStateChanged(object sender, ActivationStateChangedEventArgs e)
        {
            if (e.Activated && sender != null)
            {
                _ActiveOcrTransmitter = (IOcrTransmitter)sender;
                return;
            }

            if (_ActiveOcrTransmitter == sender)
                _ActiveOcrTransmitter = null;

            OnOcrTextSelected(sender, new OcrTextSelectedEventArgs(null, false, false));
        }

        /// <summary>
        /// Membership in this list decides whether AddOcrTransmitter and DeleteOcrTransmitter wire
        /// or unwire the event handlers.
        /// </summary>
        protected List<IOcrTransmitter> _OcrTransmitters = new List<IOcrTransmitter>();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void OnOcrTextReceived(object sender, OcrTextReceivedEventArgs args)
        {
            // Text received while no transmitter is active is dropped.
            if (_ActiveOcrTransmitter != null)
                _ActiveOcrTransmitter.OnOcrTextReceived(sender, args);
        }

        /// <summary>
        /// The default handlers for the transmitter events do nothing. They are virtual, so a
        /// derived class can react to selections and the find buttons.
        /// </summary>
        protected virtual void OnOcrTextSelected(object sender, OcrTextSelectedEventArgs e)
        {
            // do nothing by default
        }

        protected virtual void OnFindFirstTextPressed(object sender, EventArgs e)
        {
            // do nothing by default
        }

        protected virtual void OnFindNextTextPressed(object sender, EventArgs e)
        {
            // do nothing by default
        }

        protected virtual void OnFindPreviousTextPressed(object sender, EventArgs e)
        {
            // do nothing by default
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// this is invoked when exiting UAInstance/UniCapture/UniView
        /// </summary>
        public void Dispose()
        {
            // The timers are stopped before the contexts are disposed, so no tick starts a probe
            // during teardown.
            StopServerAccessTimer();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Windows Forms timers raise Tick on the thread that runs the message loop. Both are
        /// created with the instance, configured and started by OnStart, and stopped by Dispose or
        /// a cancelled document-server check.
        /// </summary>
        System.Windows.Forms.Timer _workflowAccessTimer = new System.Windows.Forms.Timer();
        System.Windows.Forms.Timer _jobAccessTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// 
        /// </summary>
        internal virtual void UnregisterAll()
        {
        }

        /// <summary>
        /// All cleanup sits under disposing, so the finalizer path, called with false, releases
        /// nothing. The view context is disposed before the main one, and a failed cache deletion
        /// is swallowed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    if (_ViewUserContext != null)
                    {
                        _ViewUserContext.Dispose();
                        _ViewUserContext = null;
                    }
                    if (_UserContext != null)
                    {
                        _UserContext.Dispose();
                        _UserContext = null;
                    }
                    try
                    {
                        // Without a document server _cacheDir is empty, and Directory.Exists
                        // returns false for it, so nothing is deleted.
                        if (System.IO.Directory.Exists(_cacheDir))
                            System.IO.Directory.Delete(_cacheDir, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~UAInstance()
        {
            Dispose(false);
        }

        #endregion


        #region Manager Stuff
        /// <summary>
        /// 
        /// </summary>
        public void StartBenutzerManager()
        {
            // Starts the program whose path DirectoryContext.Exe holds. It reads the field, so it
            // also works before registration; the three methods below follow the same pattern with
            // other paths.
            CHelpers.StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIBM);
        }

        /// <summary>
        /// 
        /// </summary>
        public void StartArchivManager()
        {
            CHelpers.StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIAM);

        }

        /// <summary>
        /// 
        /// </summary>
        public void StartMandantenManager()
        {
            CHelpers.StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIMM);
        }

        /// <summary>
        /// 
        /// </summary>
        public void StartUniView()
        {
            CHelpers.StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIARC);
        }
        #endregion


        /// <summary>
        /// Reads the registered servers and probes the job, workflow and document servers in that
        /// order, but only if at least one server exists. With none, the accessibility flags keep
        /// their previous values, and OnStart's loop sees whatever UADocSrvAccessible already
        /// holds.
        /// </summary>
        protected void UpdateServerConnetionState()
        {
            UAManagement.Server.ServerInfos result = null;
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                result = UAManagement.Server.Server.GetAll(conn);
            }

            if (result != null && result.Result.Count > 0)
            {
                UpdateConnectionStateJobSrv();
                UpdateConnectionStateWFSrv();
                UpdateConnectionStateDocumentServer();
            }

        }

        /// <summary>
        /// Empty until InitInstance finds a DocSrvInfo. Dispose deletes the folder named here.
        /// </summary>
        protected string _cacheDir = string.Empty;

        /// <summary>
        /// Login calls it after a successful login, once the registered flag is set. It probes the
        /// servers, starts the timers and then loops until the document server is reachable, not
        /// configured or in an unknown state. Cancel in the retry dialog stops the timers and
        /// clears the registered flag, while Login still returns its successful result.
        /// </summary>
        protected virtual void OnStart()
        {

            UpdateServerConnetionState();
            InitializeServerAccessTimer();

            #region check Docsrv connetion
            while (true)
            {
                // The exit cases, in order, are: state unknown, reachable, or unreachable with no
                // DocSrvInfo. Only unreachable with a DocSrvInfo reaches the dialog.
                if (!_SystemContext.Data.UADocSrvAccessible.HasValue)
                    break;
                if (_SystemContext.Data.UADocSrvAccessible.HasValue && _SystemContext.Data.UADocSrvAccessible.Value)
                    break;
                if (!_SystemContext.Data.UADocSrvAccessible.Value && _SystemContext.Data.DocSrvInfo == null)
                    break;
                if (!_SystemContext.Data.UADocSrvAccessible.Value)
                {
                    if (_SystemContext.Data.DocSrvInfo != null)
                    {
                        switch (_SystemContext.Resources.MessageBox.Show("Die Verbindung zum DokumentenServer schlug fehl.\nBitte überprüfen Sie den Status des Servers und versuchen Sie es erneut.", "DokumentenServer", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand))
                        {
                            case DialogResult.Cancel:
                                StopServerAccessTimer();
                                _bSuccessfullRegistered = false;
                                return;
                            // Retry re-probes and loops, and a probe that sets the state to null
                            // or true ends the loop on the next pass. Any dialog result other than
                            // Cancel or Retry shows the dialog again.
                            case DialogResult.Retry:
                                UpdateConnectionStateDocumentServer();
                                break;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        private void StopServerAccessTimer()
        {
            // Stops both timers without disposing them, so the interval setters below can start
            // them again.
            _workflowAccessTimer.Stop();
            _jobAccessTimer.Stop();
        }

        #region workflow

        /// <summary>
        /// 
        /// </summary>
        private void InitializeServerAccessTimer()
        {
            // Each interval is the configured refresh minus one minute when the setting exceeds
            // one minute, else one minute. Example: 300000 ms gives 240000 ms, 90000 ms gives
            // 30000 ms and 45000 ms gives 60000 ms. UserContext is non-null here because OnStart
            // runs after registration.
            int intervall = 60000;
            if (Modul == UniarchModul.UniView)
            {
                intervall = UserContext.Data.UD_Workflow_RefreshInterval > 60 * 1000 ? UserContext.Data.UD_Workflow_RefreshInterval - 60 * 1000 : 60 * 1000;
            }
            else if (Modul == UniarchModul.UniCapture)
            {
                intervall = UserContext.Data.UC_Workflow_RefreshInterval > 60 * 1000 ? UserContext.Data.UC_Workflow_RefreshInterval - 60 * 1000 : 60 * 1000;
            }
            _workflowAccessTimer.Interval = intervall;
            // Removing the handler before adding it keeps a repeated call from attaching it twice.
            _workflowAccessTimer.Tick -= new EventHandler(workflowAccessTimer_Tick);
            _workflowAccessTimer.Tick += new EventHandler(workflowAccessTimer_Tick);
            _workflowAccessTimer.Start();

            intervall = 60000;
            if (Modul == UniarchModul.UniView)
            {
                intervall = UserContext.Data.UD_Job_RefreshInterval > 60 * 1000 ? UserContext.Data.UD_Job_RefreshInterval - 60 * 1000 : 60 * 1000;
            }
            else if (Modul == UniarchModul.UniCapture)
            {
                intervall = UserContext.Data.UC_Job_RefreshInterval > 60 * 1000 ? UserContext.Data.UC_Job_RefreshInterval - 60 * 1000 : 60 * 1000;
            }
            _jobAccessTimer.Interval = intervall;
            _jobAccessTimer.Tick -= new EventHandler(jobAccessTimer_Tick);
            _jobAccessTimer.Tick += new EventHandler(jobAccessTimer_Tick);
            _jobAccessTimer.Start();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void workflowAccessTimer_Tick(object sender, EventArgs e)
        {
            // The AsyncOperation captures the synchronization context of the tick's thread. The
            // probe runs on a pool task and posts its result back, so WFSrvAccessible is written
            // on the UI thread.
            System.ComponentModel.AsyncOperation op = System.ComponentModel.AsyncOperationManager.CreateOperation(null);

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    WorkflowManager wMan = new WorkflowManager(_SystemContext);
                    bool bAccessible = wMan.CheckWorkflowService();
                    op.Post((o) =>
                    {
                        _SystemContext.Data.WFSrvAccessible = bAccessible;
                    }, null);
                }
                catch (Exception)
                {
                    // On any exception the flag is posted as false.
                    op.Post((o) =>
                    {
                        WorkflowManager wMan = new WorkflowManager(_SystemContext);
                        _SystemContext.Data.WFSrvAccessible = false;
                    }, null);
                }
            });
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobAccessTimer_Tick(object sender, EventArgs e)
        {
            System.ComponentModel.AsyncOperation op = System.ComponentModel.AsyncOperationManager.CreateOperation(null);

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Uses the registration-gated SystemContext property; a null there throws into
                    // the outer catch, which posts false. Disconnect errors are ignored so that
                    // they do not overturn the IsAlive result.
                    JobManager jMan = new JobManager(SystemContext.Data.DBContext);
                    bool bAlive = jMan.IsAlive;
                    try
                    {
                        jMan.Disconnect();
                    }
                    catch (Exception)
                    {
                    }
                    op.Post((o) =>
                    {
                        if (!bAlive)
                            _SystemContext.Data.JobSrvAccessible = false;
                        else
                            _SystemContext.Data.JobSrvAccessible = true;
                    }, null);
                }
                catch (Exception)
                {
                    op.Post((o) =>
                    {
                        _SystemContext.Data.JobSrvAccessible = false;
                    }, null);
                }
            });
        }

        /// <summary>
        /// Uses the same mapping as InitializeServerAccessTimer: 120000 ms becomes 60000 ms, and
        /// anything up to 60000 ms becomes 60000 ms. The timer is stopped and restarted, which also
        /// starts it if it was stopped.
        /// </summary>
        public void SetWorkflowServerPoolingInterval(int nInterval)
        {
            nInterval = nInterval > 60 * 1000 ? nInterval - 60 * 1000 : 60 * 1000;
            _workflowAccessTimer.Stop();
            _workflowAccessTimer.Interval = nInterval;
            _workflowAccessTimer.Start();
        }

        /// <summary>
        /// Job-timer counterpart of the method above, with the same interval mapping and restart.
        /// </summary>
        public void SetJobServerPoolingInterval(int nInterval)
        {
            nInterval = nInterval > 60 * 1000 ? nInterval - 60 * 1000 : 60 * 1000;
            _jobAccessTimer.Stop();
            _jobAccessTimer.Interval = nInterval;
            _jobAccessTimer.Start();
        }
        #endregion workflow        



        #region other connections

        /// <summary>
        /// Returns a tri-state: null when DocSrvInfo is missing or has Error set, false when no
        /// service proxy is obtained or Alive fails, and true when Alive returns. Each probe uses a
        /// fresh session ID and disposes the client.
        /// </summary>
        public bool? UpdateConnectionStateDocumentServer()
        {
            try
            {
                if (_SystemContext.Data.DocSrvInfo != null && _SystemContext.Data.DocSrvInfo.Error == null)
                {
                    string sessionID = Guid.NewGuid().ToString("N").ToUpper();
                    var client = new UAManagement.UADocSrvClientManager<UADocSrv.IUADocSrv>(_SystemContext.Data.DocSrvInfo, sessionID);
                    using (client)
                    {
                        if (client.Service == null)
                        {
                            _SystemContext.Data.UADocSrvAccessible = false;
                        }
                        else
                        {
                            try
                            {
                                client.Service.Alive();
                                _SystemContext.Data.UADocSrvAccessible = true;

                            }
                            catch (Exception)
                            {
                                _SystemContext.Data.UADocSrvAccessible = false;
                            }


                        }
                    }
                }
                else
                {
                    _SystemContext.Data.UADocSrvAccessible = null;

                }
            }
            catch (Exception)
            {
                _SystemContext.Data.UADocSrvAccessible = false;
            }
            return _SystemContext.Data.UADocSrvAccessible;

        }

        /// <summary>
        /// Any exception while constructing the manager or running the check counts as not
        /// accessible.
        /// </summary>
        public bool UpdateConnectionStateWFSrv()
        {
            try
            {
                WorkflowManager wMan = new WorkflowManager(_SystemContext);
                _SystemContext.Data.WFSrvAccessible = wMan.CheckWorkflowService();
            }
            catch (Exception)
            {
                _SystemContext.Data.WFSrvAccessible = false;
            }
            return _SystemContext.Data.WFSrvAccessible;
        }

        /// <summary>
        /// With no WCFJobServer registered, the flag is set to false without contacting anything.
        /// Otherwise a client is requested and UAConnectTest decides, with a null client counting
        /// as false.
        /// </summary>
        public bool UpdateConnectionStateJobSrv()
        {
            try
            {
                using (OdbcConnection c = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    c.Open();
                    if (UAManagement.Server.Server.GetAllByType(UAManagement.Server.WCFServerType.WCFJobServer, c).Length == 0)
                    {
                        _SystemContext.Data.JobSrvAccessible = false;
                        return _SystemContext.Data.JobSrvAccessible;
                    }
                }

                IServiceUA jobSrvClient;
                jobSrvClient = COMMON_UD.UAWCF.GetJobServerClient(_SystemContext.Data.DBContext);
                    if (jobSrvClient != null && jobSrvClient.UAConnectTest())
                    {
                        _SystemContext.Data.JobSrvAccessible = true;
                    }
                    else
                    {
                        _SystemContext.Data.JobSrvAccessible = false;
                    }
                COMMON_UD.UAWCF.Disconnect(jobSrvClient);
            }
            catch (Exception)
            {
                _SystemContext.Data.JobSrvAccessible = false;
            }
            return _SystemContext.Data.JobSrvAccessible;
        }
        #endregion other connections

        #region the ugly implicit links

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sArrUADocIds"></param>
        /// <param name="sOutputDir"></param>
        /// <param name="sMessage"></param>
        /// <param name="bCheckMarkAsDeleted"></param>
        /// <param name="resArchivIds"></param>
        /// <returns></returns>
        public int CreateExchangeFilesFromUA_Ext(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted, out Dictionary<string, string> resArchivIds)
        {
            // Forwards with no mandant mapping.
            return CreateExchangeFilesFromUA_Ext(sArrUADocIds, sOutputDir, out sMessage, bCheckMarkAsDeleted, out resArchivIds, null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sArrUADocIds"></param>
        /// <param name="sOutputDir"></param>
        /// <param name="sMessage"></param>
        /// <param name="bCheckMarkAsDeleted"></param>
        /// <param name="resArchivIds"></param>
        /// <param name="map2MandNr"></param>
        /// <returns></returns>
        public int CreateExchangeFilesFromUA_Ext(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted, out Dictionary<string, string> resArchivIds, int? map2MandNr)
        {
            // Each call creates a new Common.Archive from the fields rather than the gated
            // properties, so before registration it runs with the dummy user context.
            return (new Common.Archive(_SystemContext, _UserContext)).CreateExchangeFilesFromUA_Ext(sArrUADocIds, sOutputDir, out sMessage, bCheckMarkAsDeleted, out resArchivIds, map2MandNr);
        }

        /// <summary>
        /// Exports the given Dokument IDs to this export directy and creates the
        /// needed export file
        /// </summary>
        /// <param name="sArrUADocIds">doc  ids to export</param>
        /// <param name="sOutputDir">output directory</param>
        /// <param name="sMessage">error message</param>
        /// <param name="bCheckMarkAsDeleted">check if marked as delete</param>
        /// <returns>
        /// // 0  = OK
        /// // -1 = documents are marked as deleted and bCheckMarkAsDeleted = true
        /// // -2 = other error
        /// </returns>
        public int CreateExchangeFilesFromUA(string[] sArrUADocIds, string sOutputDir,
            out string sMessage, bool bCheckMarkAsDeleted)
        {
            // Forwards with map2MandNr null.
            return CreateExchangeFilesFromUA(sArrUADocIds, sOutputDir, out sMessage, bCheckMarkAsDeleted, null);
        }

        public int CreateExchangeFilesFromUA(string[] sArrUADocIds, string sOutputDir,
            out string sMessage, bool bCheckMarkAsDeleted, int? map2MandNr)
        {
            // Delegates to a new Common.Archive built from the current system and user context
            // fields.
            return (new Common.Archive(_SystemContext, _UserContext)).CreateExchangeFilesFromUA(sArrUADocIds, sOutputDir,
                out sMessage, bCheckMarkAsDeleted, map2MandNr);
        }

        /// <summary>
        /// Imports Files (documents) to Dralalio.
        /// The method does this by "reading" all file names (.ua and .sqa) in the given 
        /// directory (import directory). </br>
        /// </summary>
        /// <param name="sImpFieleName">.ua file that holds the information to be imported</param>
        /// <param name="sMessage">An error string if the method exited with error</param>
        /// <returns>
        ///  0 = successful<br></br>
        /// -1 documents have been marked as deleted in the .ua file<br></br>
        /// -2 other error<br></br>
        /// -3 if one part of any of the documents is missing<br></br>
        /// -4 if another instance is currently exporting/importing. In that case you'll just have to try again<br></br>
        /// -5	bad mandant to server connection.Should not occur.<br></br>
        /// -6	images are to big<br></br>
        /// -7	no set export right<br></br>
        /// -8	no set import right<br></br>
        /// -9	couldn't access signature directory on imported mandant<br></br>
        /// 1	ok but with some errors (documents are marked as deleted or Ki-Dokument-Zuordnung could not be copied)<br></br>
        /// </returns>
        /// <remarks>
        /// This method should bot be used on a web server (for threading reasons)
        /// </remarks>
        public int ImportExchangeFileInUa(string sImpFieleName, out string sMessage)
        {
            // Delegates to a new Common.Archive built from the current system and user context
            // fields.
            return (new Common.Archive(_SystemContext, _UserContext)).ImportExchangeFileInUa(sImpFieleName, out sMessage);
        }

        /// <summary>
        /// Imports the specified exchange file into the archive
        /// </summary>
        /// <param name="sImpFieleName">export file name</param>
        /// <param name="sMessage">output string</param>
        /// <returns>status code</returns>
        public int ImportExchangeFileInUa2(string sImpFieleName, out string sMessage)
        {
            // Same delegation pattern as ImportExchangeFileInUa.
            return (new Common.Archive(_SystemContext, _UserContext)).ImportExchangeFileInUa2(sImpFieleName, out sMessage);
        }

        /// <summary>
        /// Imports a exchange file and resturns all imported ua doks
        /// </summary>
        /// <param name="sImpFieleName">File to import</param>
        /// <param name="sMessage">error message</param>
        /// <param name="resArchivIDs">resulting archive items ids</param>
        /// <returns>0 = OK</returns>
        public int ImportExchangeFileInUa_Ext(string sImpFieleName, out string sMessage, out Dictionary<string, string> resArchivIDs)
        {
            // Same delegation pattern, with the imported archive IDs returned through
            // resArchivIDs.
            return (new Common.Archive(_SystemContext, _UserContext)).ImportExchangeFileInUa_Ext(sImpFieleName, out sMessage, out resArchivIDs);
        }
        #endregion the ugly implicit links


    }
}
