/*
 * Runs the login dialog that a module shows before it starts. On load it reads the BENUTZER table
 * over ODBC and checks for a row linked to the current Windows account. Depending on what it
 * finds, it refuses the module, fills in and locks a single user, or fills the user list. OK turns
 * the entered name into a Kuerzel, builds a CUserContext, takes a session module lock, applies the
 * password policy and sets DialogResult. The _ShowUserList flag decides whether comboBoxUser or
 * textBoxUserName holds the user name, and every name helper branches on it. UserContext,
 * StrKuerzel and StrPasswd hold the outcome after the dialog closes.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Dralalio.Context;
using UAManagement.FENSAREX;
using UAManagement.Helpers;


namespace common_cs
{
    public partial class StartDlg2 : System.Windows.Forms.Form
    {
        [DllImport("commonVALLERA.dll")]
        public static extern int BuildDSN(StringBuilder sbDsnBack, int nLenDsnBack);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        public int nRet;
        public string strBeschreibung;
        public string strBenutzerEmail;
        public string strUnidesIni;
        public string strSNIni;
        /// <summary>
        /// Set to false when the database cannot be read, either in Load or while loading the
        /// Mandanten list.
        /// </summary>
        public bool bInit;
        private UniarchModul m_enumModul;
        public UniarchModul EnumModul
        {
            get
            {
                return m_enumModul;
            }
        }
        public int nMandantenNr;
        /// <summary>
        /// Shared connection used by Load and InitMandantenListe, which each assign ConnStrUD, then
        /// open and close it; btnOK_Click opens its own connection instead.
        /// </summary>
        public OdbcConnection conn = new OdbcConnection();

        /// <summary>
        /// Stays null until btnOK_Click builds it successfully, and is reset to null again when the
        /// module is locked.
        /// </summary>
        private CUserContext _UserContext;
        public CUserContext UserContext
        {
            get
            {
                return _UserContext;
            }
        }       

        private string m_strPasswd;
        private string m_strKuerzel;

        public string StrKuerzel
        {
            get
            {
                return m_strKuerzel;
            }
            set
            {
                m_strKuerzel = value;
            }
        }
        public string StrPasswd
        {
            get
            {
                return m_strPasswd;
            }
            set
            {
                m_strPasswd = value;
            }
        }

        public DBType m_eunmDBtype = DBType.ODBC;
        /// <summary>
        /// Taken from the system context in the constructor; true means users are picked from
        /// comboBoxUser, false means a name is typed into textBoxUserName.
        /// </summary>
        private bool _ShowUserList = true;
        private LicenseModel _LicModel;
        private string _sHerstellerID;

        private CSystemContext _SystemContext;

        public StartDlg2(CSystemContext systemContext, UniarchModul enumModul, LicenseModel LicModel, string sHerstellerID)
        {
            // InitializeComponent must run first so that comboBoxUser and textBoxUserName exist
            // before their Visible flags are set below.
            InitializeComponent();
            _SystemContext = systemContext;
            _ShowUserList = systemContext.Data.ShowLoginUserList;
            m_enumModul = enumModul;
            _LicModel = LicModel;
            _sHerstellerID = sHerstellerID;

            // Exactly one of the two name controls is visible, matching the mode that every name
            // helper checks.
            comboBoxUser.Visible = _ShowUserList;
            textBoxUserName.Visible = !_ShowUserList;
        }

        public void ClearUserNameText()
        {
            // In list mode this empties the user list; in text mode it only blanks the typed name.
            if (_ShowUserList)
            {
                comboBoxUser.Items.Clear();
            }
            else
            {
                textBoxUserName.Text = "";
            }
        }
        public void SetUserNameText(string sUserName)
        {
            if (_ShowUserList)
            {
                // Duplicate display strings are skipped, so adding the same "[KZ] - Name" twice
                // leaves one entry.
                if (!comboBoxUser.Items.Contains(sUserName))
                {
                    comboBoxUser.Items.Add(sUserName);
                }
            }
            else
            {
                textBoxUserName.Text = sUserName;
            }
        }

        public void SetFirstUserName()
        {           
            if (_ShowUserList)
            {
                // Throws if the list is empty, so callers only use it after entries have been
                // added.
                comboBoxUser.SelectedIndex = 0;
            }
        }
        public void SetLastUserName()
        {
            // Without a stored last Kuerzel nothing is preselected and the name controls are left
            // as they are.
            if (String.IsNullOrEmpty(_SystemContext.Data.LastUserData.Kuerzel))
                return;

            // Builds the same "[Kuerzel] - Name" form that Load puts into the list, so a previous
            // user can be found by exact string match.
            String sText = "[" + _SystemContext.Data.LastUserData.Kuerzel + "] - " + _SystemContext.Data.LastUserData.Beschreibung;

            if (_ShowUserList)
            {
                if (sText.Length > 0)
                {
                    // A last user who is no longer in the list, for example one who lost module
                    // rights, falls back to the first entry.
                    if (comboBoxUser.Items.Contains(sText))
                        comboBoxUser.SelectedItem = sText;
                    else
                        comboBoxUser.SelectedIndex = 0;
                }
            }
            else
            {
                textBoxUserName.Text = sText;
            }
        }
        public void SetReadOnlyUserName()
        {
            if (_ShowUserList)
            {
                comboBoxUser.Enabled = false;
            }
            else {
                textBoxUserName.Enabled = false;
            }
        }
        public bool IsUserExist()
        {
            if (_ShowUserList)
            {
                // In list mode a user exists as soon as the list has any entry; in text mode a
                // non-empty typed name counts.
                return (comboBoxUser.Items.Count > 0);
            }
            else {
                return (!String.IsNullOrEmpty(textBoxUserName.Text));
            }
        }

        private string GetUserName()
        {
            if (_ShowUserList)
            {
                // Throws when nothing is selected; the catch in btnOK_Click then turns this into
                // the generic login failure message.
                return comboBoxUser.SelectedItem.ToString();
            }
            else {
                return textBoxUserName.Text;
            }
        }

        private void StartDlg2_Load(object sender, EventArgs e)
        {

            string sWinUser = _SystemContext.Resources.WinUser;
            string sWinDomainUser = "";
            try
            {
                // Any failure to read the Windows identity is swallowed and handled by the
                // fallback below.
                sWinDomainUser = System.Security.Principal.WindowsIdentity.GetCurrent()?.Name;
            }
            catch
            {

            }

            // Fallback-Text, sofern der Windows-Name fehlen sollte:

            if (String.IsNullOrEmpty(sWinDomainUser) )
                sWinDomainUser = "NO_WINDOW_IDENTITY_INFO_" + Guid.NewGuid().ToString();
            // A random GUID suffix keeps a missing name from matching a stored WIN_KTO_NAME, which
            // an empty string might do.
            if (String.IsNullOrEmpty(sWinUser))
                sWinUser = "NO_WINDOW_IDENTITY_INFO_" + Guid.NewGuid().ToString();


            conn.ConnectionString = _SystemContext.Data.DBContext.ConnStrUD;
            try
            {
                conn.Open();
                Boolean bRechte = true;
                string fallbackWinUser = string.Empty;
                OdbcCommand cmdWinUser = new OdbcCommand("", conn)
                {
                    CommandText = "SELECT RECHTE, KUERZEL, USE_WIN_ACC, WIN_KTO_NAME,MBF FROM BENUTZER where USE_WIN_ACC=1 and (WIN_KTO_NAME=? OR WIN_KTO_NAME=?)"
                };
                
                // ODBC uses positional "?" placeholders, so the parameters get empty names and
                // must be added in the order of the placeholders.
                cmdWinUser.Parameters.AddWithValue("", sWinUser);
                cmdWinUser.Parameters.AddWithValue("", sWinDomainUser);

                using (OdbcDataReader drWinUser = cmdWinUser.ExecuteReader())
                {
                    // Only the first row linked to this Windows account is examined.
                    if (drWinUser.Read())
                    {
                        int MBF = 0;
                        // If MBF cannot be parsed it stays 0, and the refusal below cannot happen.
                        Int32.TryParse(drWinUser["MBF"].ToString(), out MBF);

                        // RECHTE is a string of '0'/'1' flags, indexed at the position
                        // GetRechtePosition returns for this module. The module is refused only
                        // when that flag is '0' and MBF is above 0.
                        if (drWinUser["RECHTE"].ToString()[(int)CHelpers.GetRechtePosition(m_enumModul)] == '0' && MBF > 0)
                        {
                            bRechte = false;
                            fallbackWinUser = drWinUser["KUERZEL"].ToString();
                        }
                        else {
                            bRechte = true;
                        }
                    }
                }

                // Keine Berechtigung für das Modul
                if (!bRechte)
                {
                    // Looks up the user again only to get a readable name for the message; if that
                    // lookup fails, the bare Kuerzel is shown.
                    UserInfo ui = UAManagement.FENSAREX.User.GetById(fallbackWinUser, this.conn);
                    string sBeschr = fallbackWinUser;
                    if (ui != null && ui.Error == null)
                        sBeschr = ui.CombinedUserString;
                    MessageBox.Show(String.Format("Der Benutzer {0} hat keinen Zugang für dieses Modul.", sBeschr), "Rechte", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Sets Cancel and leaves Load before any user is listed, so the caller gets a
                    // cancelled dialog.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }

                // ORDER BY KUERZEL makes the combo list appear sorted by Kuerzel.
                OdbcCommand cmd = new OdbcCommand("SELECT RECHTE, USE_WIN_ACC, WIN_KTO_NAME, KUERZEL, NAME, REQUEST_PASS, PASSWORT "
                                                  + "FROM BENUTZER ORDER BY KUERZEL", conn);
                OdbcDataReader dr = cmd.ExecuteReader();
                Boolean bFoundWinAccount = false;
                while (dr.Read())
                {
                    // Only users whose module flag in RECHTE is '1' are considered, for the
                    // Windows match and for the list alike.
                    if (dr["RECHTE"].ToString()[(int)CHelpers.GetRechtePosition(m_enumModul)] == '1')
                    {
                        if (dr["USE_WIN_ACC"].ToString().Length > 0 && Convert.ToInt32(dr["USE_WIN_ACC"].ToString()) == 1)
                        {
                            if (string.Equals(dr["WIN_KTO_NAME"].ToString(), sWinUser, StringComparison.CurrentCultureIgnoreCase)
                                || string.Equals(dr["WIN_KTO_NAME"].ToString(), sWinDomainUser, StringComparison.CurrentCultureIgnoreCase)
                                )
                            {
                                // A Windows match discards every entry added so far and leaves
                                // just this user, with the name control disabled. For rows AA, BB
                                // (match), CC the list ends up holding only "[BB] - name".
                                ClearUserNameText();
                                string sText = "[" + dr["KUERZEL"].ToString() + "] - " + dr["NAME"].ToString();
                                SetUserNameText(sText);
                                SetReadOnlyUserName();
                                bFoundWinAccount = true;
                                // When REQUEST_PASS is 0, the stored password is decrypted into
                                // the disabled password box and the login runs at once, without a
                                // click.
                                if (Convert.ToInt32(dr["REQUEST_PASS"]) == 0)
                                {
                                    Blowfish objSecret = new Blowfish("<BLOWFISH_KEY>");
                                    string sPasswd = string.Empty;
                                    objSecret.DecryptStr(dr["PASSWORT"].ToString(), dr["PASSWORT"].ToString(), ref sPasswd);
                                    textBoxPwd.Text = sPasswd;
                                    textBoxPwd.Enabled = false;  
                                    // Selects the single entry so that GetUserName inside
                                    // btnOK_Click finds a SelectedItem.
                                    SetFirstUserName();
                                    btnOK_Click(this,null);
                                }
                                // Stops reading, so users sorted after the matched account are
                                // never added to the list.
                                break;
                            }
                        }
                        if (_ShowUserList)
                        {
                            string sText = "[" + dr["KUERZEL"].ToString() + "] - " + dr["NAME"].ToString();

                            SetUserNameText(sText);
                        }
                    }
                }
                dr.Close();

                // Runs when the list has entries or the dialog is in text mode; an empty list in
                // list mode leaves the controls untouched.
                if (IsUserExist() || !_ShowUserList)
                {
                    if (!bFoundWinAccount)
                    {
                        // With no Windows link, the user from the previous login is preselected.
                        SetLastUserName();
                    }
                    else
                    {
                        // Repeats the selection and disabling for the matched Windows account,
                        // which covers the case where no automatic login happened above.
                        SetFirstUserName();
                        SetReadOnlyUserName();
                    }
                }
            }
            catch (Exception e1)
            {
                // Only the inner exception's message is appended; a top-level message without an
                // inner exception shows just the fixed text.
                bInit = false;
                string sMsg = "Kann Verbindung zur Datenbank nicht aufbauen\n\n";
                if (e1.InnerException != null)
                    sMsg += e1.InnerException.Message;

                MessageBox.Show(sMsg , "Initialisierungsfehler");
            }
            conn.Close();

            // icon und logo laden
            Bitmap oLogoBitmap = null;
            Icon oIcon = null;
            // holt logo into bitmaps
            switch (m_enumModul)
            {
                // UD, UC and UA each get their own icon; every other module, listed or not, falls
                // through to default.
                case UniarchModul.UD:
                    // The same icon resource supplies both the form icon and, through ToBitmap,
                    // the picture next to the password box.
                    oLogoBitmap = common_cs.Properties.Resources.logudb.ToBitmap();
                    oIcon = common_cs.Properties.Resources.logudb;
                    break;
                case UniarchModul.UC:
                    oIcon = common_cs.Properties.Resources.logucb;
                    oLogoBitmap = common_cs.Properties.Resources.logucb.ToBitmap();
                    break;
                case UniarchModul.UA:
                    oIcon = common_cs.Properties.Resources.loguvbhg;
                    oLogoBitmap = common_cs.Properties.Resources.loguvbhg.ToBitmap();
                    break;
                case UniarchModul.AM:
                case UniarchModul.DATA_EXP:
                case UniarchModul.DATA_DRUCKEN:
                case UniarchModul.DATA_REWRITE:                
                case UniarchModul.IMP_DORRINEX:
                default:
                    oIcon = common_cs.Properties.Resources.logumb;
                    oLogoBitmap = common_cs.Properties.Resources.logumb.ToBitmap();
                    break;
            }

            this.pictureBox.Image = oLogoBitmap;
            this.Icon = oIcon;
            int iOffsetY = 0;
            // Computes how far the bottom of the centered image lies below the bottom of
            // textBoxPwd. Example with the designer values: Y = 71, box height 32, image height 16
            // gives 71 + 16 + 8 = 95; the box bottom is 83 + 20 = 103, so the offset is -8.
            iOffsetY = this.pictureBox.Location.Y + this.pictureBox.Image.Height + (this.pictureBox.Size.Height - this.pictureBox.Image.Height) / 2 - this.textBoxPwd.Bounds.Bottom;
            // Subtracting the offset moves the box so that the image's bottom edge lines up with
            // the password box. In the example, Y becomes 79 and the image bottom becomes 79 + 8 +
            // 16 = 103.
            this.pictureBox.Location = new Point(this.pictureBox.Location.X, this.pictureBox.Location.Y - iOffsetY);
        }
        void InitMandantenListe()
        {
            conn.ConnectionString = _SystemContext.Data.DBContext.ConnStrUD;
            try
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM MANDANTEN WHERE FIBU=" + ((long)_SystemContext.Data.Fibu).ToString() + " ORDER BY MANDANTENNR", conn);

                OdbcDataReader dr = cmd.ExecuteReader();
                string sText;
                while (dr.Read())
                {
                    // Pads the number to five digits, so Mandant 42 with BESCHR "Nord" becomes
                    // "[00042] - Nord". This is the same form btnMandAuswahl_Click searches for.
                    sText = "[" + string.Format("{0:00000}", Convert.ToInt32(dr["MANDANTENNR"].ToString())) + "] - " + dr["BESCHR"].ToString();
                    if (!cmbMandanten.Items.Contains(sText))
                    {
                        cmbMandanten.Items.Add(sText);
                    }
                }
                // The reader is closed before conn.Close below; both happen on the success path.
                dr.Close();
                if (comboBoxUser.Items.Count > 0)
                {
                    string sMandanten = _SystemContext.Data.LastMandantData.Beschreibung;
                    if (sMandanten.Length > 0)
                    {
                        if (cmbMandanten.Items.Contains(sMandanten) == true)
                        {
                            cmbMandanten.SelectedItem = sMandanten;
                        }
                        else
                        {
                            cmbMandanten.SelectedItem = 0;
                        }
                    }
                    else
                    {
                        cmbMandanten.SelectedItem = 0;
                    }
                }

            }
            catch (Exception)
            {
                bInit = false;
            }
            conn.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string sUserName = GetUserName();
                m_strPasswd = textBoxPwd.Text;


                // An empty name does nothing at all: no message is shown and DialogResult is
                // unchanged.
                if (sUserName.Length > 0)
                {
                    m_strKuerzel = string.Empty;

                    // A list entry such as "[AB] - Meier" is reduced to the Kuerzel "AB", the two
                    // characters inside the brackets.
                    if(System.Text.RegularExpressions.Regex.IsMatch(sUserName, "\\[.{2}\\] - .+"))
                    {
                        //Kuerzel ist das erste was in [] steht
                        sUserName = sUserName.Substring(1, 2);
                    }   

                    //wir können das Kuerzel gleich auslesen
                    string sQuery = "select * from BENUTZER  where INAKTIV = 0 and ";
                    
                    if (sUserName.Length == 2)
                    {
                        sQuery += "KUERZEL = ?";
                    }
                    else if (sUserName.Length > 2)
                    {
                        if(System.Text.RegularExpressions.Regex.IsMatch(sUserName, ".+@.+\\..+"))
                        {
                            // The input is passed to LIKE as it is, so any '%' or '_' typed by the
                            // user acts as a wildcard.
                            sQuery += "EMAIL LIKE ?";
                        }
                        else
                        {
                            sQuery += "NAME = ?";
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Stays USER_NOT_EXISTED when no active row matches, and that case reaches
                    // ShowErorMassage.
                    CUserContext.Result resSql = CUserContext.Result.USER_NOT_EXISTED;
                    using (OdbcConnection objConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        objConnection.Open();
                        OdbcCommand objCommand = new OdbcCommand(sQuery, objConnection);
                        objCommand.Parameters.AddWithValue("", sUserName);
                        OdbcDataReader drR = objCommand.ExecuteReader();

                        bool bFirstRow = true;
                        while (drR.Read())
                        {
                            // A second matching row makes the name ambiguous. The Kuerzel is
                            // cleared, and the user is asked below to log in with the Kuerzel
                            // instead.
                            if (!bFirstRow)
                            {
                                m_strKuerzel = "";
                                strBeschreibung = "";
                                resSql = CUserContext.Result.NOT_UNIQUE_USER;
                                break;
                            }
                            else
                            {
                                // The first row counts only if its module flag in RECHTE is '1';
                                // otherwise m_strKuerzel stays empty and NO_MODUL_GRANT is
                                // reported.
                                if(drR["RECHTE"].ToString()[(int)CHelpers.GetRechtePosition(m_enumModul)] == '1')
                                {
                                    m_strKuerzel = drR["KUERZEL"].ToString();
                                    strBeschreibung = drR["NAME"].ToString();
                                    resSql = CUserContext.Result.SUCCESSFUL;
                                }
                                else
                                {
                                    resSql = CUserContext.Result.NO_MODUL_GRANT;
                                }
                            }
                            bFirstRow = false;
                        }
                        drR.Close();
                    }                   

                    if (string.IsNullOrEmpty(m_strKuerzel))
                    {
                        if (resSql == CUserContext.Result.NO_MODUL_GRANT)
                        {
                            MessageBox.Show(string.Format("Der Benutzer {0} hat keinen Zugang für dieses Modul.", sUserName), "Rechte", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (resSql == CUserContext.Result.NOT_UNIQUE_USER)
                        {
                            MessageBox.Show(string.Format("Fehler bei der Identifikation des Benutzers!\nBitte melden Sie sich mit dem Benutzerkürzel an."), "Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else {
                            ShowErorMassage(resSql);
                        }

                        return;
                    }

                    //das Kuerzel haben wir, nun gleich usercontext initialisieren
                    _UserContext = new CUserContext();
                    // Build checks the password and the license for the resolved Kuerzel; every
                    // later step needs it to return SUCCESSFUL.
                    CUserContext.Result res = _UserContext.Build(_SystemContext, "<LICENSE_KEY>", m_strKuerzel, m_strPasswd, _LicModel);


                    if (res == CUserContext.Result.SUCCESSFUL)
                    {
                        //prüfe Lock
                        var enumlockStd = CSessionMng.GetStdUserModulLockType(m_enumModul);

                        // Registers this session for the module with the module's standard lock
                        // type; a LOCKED result means the module cannot be used now.
                        var uiLockRes = _SystemContext.Data.SessionMng.AddUserModulLock(_UserContext.Data.SessionUID, m_enumModul, DralalioModulClient.STAND_ALONE, enumlockStd);

                        if (uiLockRes.Result == SESSION_RES.LOCKED)
                        {
                            // After showing who blocks the module, the new context is disposed and
                            // cleared, and the dialog stays open with DialogResult unchanged.
                            _SystemContext.Data.SessionMng.ShowModalBlockedModulMsg(_UserContext.Data.SessionUID, m_enumModul, enumlockStd, _SystemContext?.Resources?.MessageBox);
                            _UserContext.Dispose();
                            _UserContext = null;
                            return;
                        }

                        //hole den BenutzerDaten nach wenn der berechtigt ist
                        switch (m_enumModul)
                        {
                            // For these three modules a user whose MBF is above 0 is turned away
                            // with LOGIN_ERROR, even though Build succeeded.
                            case UniarchModul.MM:
                            case UniarchModul.DATA_DRUCKEN:
                            case UniarchModul.DATA_EXP:
                                //prüfen ob Benutzer in der Benutzerverwaltung abgeschaltet ist
                                using (OdbcConnection objConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    UserInfo ui = UAManagement.FENSAREX.User.GetById(_UserContext.Data.StrKuerzel, objConnection);
                                    if (ui.MBF > 0)
                                    {
                                        res = CUserContext.Result.LOGIN_ERROR;
                                    }
                                }
                                break;
                        }


                        if (res == CUserContext.Result.SUCCESSFUL)
                        {
                            //Last Username
                            CSystemContextData.UserData lastUserData = _SystemContext.Data.LastUserData;
                            lastUserData.Beschreibung = strBeschreibung;
                            lastUserData.Kuerzel = m_strKuerzel;
                            _SystemContext.Data.LastUserData = lastUserData;

                            //Validate PW
                            PasswordPolicy passwordPolicy = new PasswordPolicy(_SystemContext.Data.GetBaseSystemContext());
                            string errorMsg = "";
                            // A password that no longer meets the policy forces the change dialog.
                            // The login's DialogResult then becomes whatever that dialog returns.
                            if (!passwordPolicy.ValidatePassword(m_strKuerzel, textBoxPwd.Text, out errorMsg))
                            {
                                MessageBox.Show("Ihr Passwort entspricht nicht den aktuellen Passwortrichtlinien, bitte ändern Sie Ihr Passwort.\n\n" + errorMsg, "Passwort", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                DlgChangePwd dlg = new DlgChangePwd(_UserContext);
                                DialogResult = dlg.ShowDialog();
                                return;
                            }

                            //Check PW Age
                            int daysLeftForPassword = passwordPolicy.CheckPasswordAge(m_strKuerzel);
                            // Warns only within the hint window. If GetDaysForPasswordLeftHint
                            // returned 7: 3 days left prompts, 10 days left goes straight to OK,
                            // and 0 days forces a change.
                            if (daysLeftForPassword > 0 && daysLeftForPassword <= passwordPolicy.GetDaysForPasswordLeftHint())
                            {
                                if (MessageBox.Show(string.Format("Ihr Passwort läuft in {0} Tag(en) ab.\nMöchten Sie es jetzt ändern?", daysLeftForPassword), "Passwort", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    DlgChangePwd dlg = new DlgChangePwd(_UserContext);
                                    DialogResult = dlg.ShowDialog();
                                    return;
                                }
                                else
                                {
                                    // Declining the early change still completes the login.
                                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                                }
                            }
                            else if (daysLeftForPassword == 0)
                            {
                                // Zero days left means the password has expired, so the change
                                // dialog is compulsory and its result becomes the login result.
                                MessageBox.Show("Ihr Passwort ist abgelaufen, bitte ändern Sie Ihr Passwort.","Passwort", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                DlgChangePwd dlg = new DlgChangePwd(_UserContext);
                                DialogResult = dlg.ShowDialog();
                                return;

                            }
                            else
                            {
                                // Covers days left above the hint window and any negative value;
                                // both complete the login.
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }

                        }
                    }

                    // Reports a failed Build and the LOGIN_ERROR set for blocked users; the lock
                    // path has already returned before this point.
                    if (res != CUserContext.Result.SUCCESSFUL)
                        ShowErorMassage(res);
                }
            }
            catch
            {
                // Any exception in the login sequence ends up here, including a missing list
                // selection or a database error.
                MessageBox.Show("Anmeldung fehlgeschlagen!", Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        void ShowErorMassage(CUserContext.Result res)
        {
            string sMsg;
            bool bShowWizard = false;
            // CreateLoginErrorMessage supplies both the text and whether offering the wizard makes
            // sense for this result.
            CHelpers.CreateLoginErrorMessage(res, out sMsg, out bShowWizard, true);

            // A wrong password always gets a plain warning, whatever the wizard flag says.
            if (res == CUserContext.Result.PWD_FAILED)
            {
                MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (bShowWizard)
            {
                // If the user answers Yes, the UNIBM executable from the directory context is
                // started.
                if (MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CHelpers.StartProcess(_SystemContext.Data.DirectoryContext.Exe.UNIBM);
                }
            }
            else
            {
                MessageBox.Show(sMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ultraButton2_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel and is the form's CancelButton, so
            // Escape ends the dialog as cancelled.
            Close();
        }

        private void btnMandAuswahl_Click(object sender, EventArgs e)
        {
            string text;
            // Init is called after the Fibu, connection string and Kuerzel are set, and before
            // ShowDialog.
            dlgMandAUswahl dlg = new dlgMandAUswahl();
            dlg.nFibu = (int)_SystemContext.Data.Fibu;
            dlg.strConnect = _SystemContext.Data.DBContext.ConnStrUD;
            dlg.strKuerzel = m_strKuerzel;
            dlg.Init();
            dlg.ShowDialog();
            if (dlg.bOK)
            {
                // Builds the same zero-padded "[00042] - text" form used for cmbMandanten entries,
                // so the chosen Mandant can be found by exact string match.
                text = "[" + string.Format("{0:00000}", dlg.nMandantenNummer) + "] - " + dlg.strMandantenBezeichnung;
                if (text.Length > 0)
                {
                    if (cmbMandanten.Items.Contains(text))
                        cmbMandanten.SelectedItem = text;
                    else
                        cmbMandanten.SelectedItem = 0;
                }
                else
                    cmbMandanten.SelectedItem = 0;
            }
        }

        private void textBoxPwd_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box starts the login with null EventArgs, which btnOK_Click
            // never reads.
            if (e.KeyCode == Keys.Return)
                btnOK_Click(sender, null);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            string sModulName = string.Empty;
            // Modules without a case here pass an empty topic name.
            switch (m_enumModul)
            {
                case UniarchModul.UD:
                    sModulName = "STARTUD";
                    break;
                case UniarchModul.UC:
                    sModulName = "STARTUC";
                    break;
                case UniarchModul.UA:
                    sModulName = "STARTUA";
                    break;
                case UniarchModul.AM:
                    sModulName = "STARTAM";
                    break;
                case UniarchModul.BM:
                    sModulName = "STARTBM";
                    break;
            }
            string sHelpFileName = string.Empty;
            // The help file is chosen per Fibu; DORRINEX and MANDANT share one file, and any other
            // Fibu passes an empty path.
            switch (_SystemContext.Data.Fibu)
            {
                case FIBU.DATEV:
                    sHelpFileName = @"\Datev\dralalio.chm";
                    break;
                case FIBU.DORRINEX:
                case FIBU.MANDANT:
                    sHelpFileName = @"\Dorrinex\dralalio.chm";
                    break;
                case FIBU.ADATA:
                    sHelpFileName = @"\Adata\dralalio.chm";
                    break;
            }
            // MAIN_START and the topic name pick the help entry; the path from UnidesIniPath goes
            // along with the file name.
            CHelpers.getHelpFromHelpFile("MAIN_START", sModulName, this, sHelpFileName, _SystemContext.Data.DirectoryContext.UnidesIniPath);
        }
    }
}
