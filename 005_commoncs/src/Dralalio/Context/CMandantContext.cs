/*
 * Holds the data context for one Mandant, Kanzlei and Betrieb and logs external users in against
 * the BENUTZER, MANDANTENRECHTE and MANDANTEN tables. An instance owns one CMandantContextData at
 * a time: BuildDataContext disposes the previous one, creates the next one, subscribes to its
 * three change events and raises MandantChanged. The static GetFromExternUser path checks the
 * factory ID, password hash format and module license, then finds or creates the BENUTZER row. It
 * syncs the stored hashes and Fibu credentials and builds a CUserContext. When a Mandant number is
 * given, SetNewMandant then grants access, updates MANDANTEN, builds the data context and builds
 * the Mandant folder.
 */
using System;

using System.Data.Odbc;
using UAManagement.FENSAREX;
using System.Windows.Forms;
using UAManagement.Fibu;
using UAManagement;
using System.Data;
using UAManagement.Helpers;
using common_cs;

namespace Dralalio.Context
{
    public class CMandantContext
    {
        /// <summary>
        /// Current per-Mandant data. It is null before the first BuildDataContext and after
        /// ReleaseContextData, and it is replaced and disposed on every rebuild.
        /// </summary>
        private CMandantContextData _Data;

        /// <summary>
        /// Native check in commonVALLERA.dll; GetFromExternUser rejects the login with
        /// INVALID_FACTORY_ID whenever it returns a negative value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll", EntryPoint = "CheckFactoryID")]
        public static extern int CheckFactoryID(string strHerstellerID);

        /// <summary>
        /// The three events below are re-raised from the matching events of the current
        /// CMandantContextData, with this context as sender, so subscribers survive a rebuild of
        /// the data.
        /// </summary>
        public event EventHandler<EventArgs> PflichtFelderChanged;
        public event EventHandler<EventArgs> ActivFelderChanged;
        public event EventHandler<EventArgs> MandantNoPrefDataUpdated;
        /// <summary>
        /// Raised at the end of every successful BuildDataContext, after the new data is in place
        /// and the user's accessible AROs are reloaded.
        /// </summary>
        public event EventHandler<EventArgs> MandantChanged;

        public CMandantContextData Data
        {
            get { return _Data; }
        }

        public CMandantContext()
        {
        }

        /// <summary>
        /// Opens its own connection from the user context's ConnStrUD and delegates to the overload
        /// taking a connection; the connection is closed again when the using block ends.
        /// </summary>
        public bool BuildDataContext(CSystemContext sysContext, CUserContext userContext, int nMandantNr, int nKanzleiNr, int nBetriebsNr)
        {
            using (OdbcConnection conn = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                return BuildDataContext(sysContext, userContext, nMandantNr, nKanzleiNr, nBetriebsNr, conn);
            }
       }

        /// <summary>
        /// Order matters: the old data must be unsubscribed and disposed before _Data is
        /// overwritten, and handlers must be attached to the new object before anyone can raise its
        /// events. MandantChanged fires last so listeners see the finished state.
        /// </summary>
        public bool BuildDataContext(CSystemContext sysContext, CUserContext userContext, int nMandantNr, int nKanzleiNr, int nBetriebsNr, OdbcConnection con){
            UnregisterEvents();

            _Data = new CMandantContextData(sysContext, userContext, nMandantNr, nKanzleiNr, nBetriebsNr, con);

            RegisterEvents();

            // Reloads the user's accessible AROs for the new Mandant number before MandantChanged
            // is raised, so handlers read access rights that match the new Mandant.
            userContext.Data.ReloadUserAccessibleCapAROs(nMandantNr, true);

            if (MandantChanged != null)
                MandantChanged.Invoke(this, new EventArgs());

            return true;
        }

        /// <summary>
        /// The default object is the triple Mandant -1, Kanzlei 0, Betrieb 0, the same triple that
        /// IsDefaultMandantObject and the first-selection branch of SetNewMandant test for. It
        /// returns null only if BuildDataContext reports false.
        /// </summary>
        public static CMandantContext GetDefaultMandantObject(CSystemContext sysContext, CUserContext userContext)
        {
            CMandantContext defMandantContext = new CMandantContext();

            if (!defMandantContext.BuildDataContext(sysContext, userContext, -1, 0, 0)) 
                return null;

            return defMandantContext;
        }

        /// <summary>
        /// True only for the exact triple -1/0/0; for example Mandant -1 with Kanzlei 3 is not the
        /// default object.
        /// </summary>
        public bool IsDefaultMandantObject()
        {
            bool bRet = false;

            if (_Data.MandantNr == -1 && _Data.Kanzlei == 0 && _Data.GlbBetriebNr == 0)
                bRet = true;

            return bRet;
        }

        /// <summary>
        /// Paired with UnregisterEvents; each subscription here must have a matching removal there,
        /// or the disposed data object would keep this context alive and keep firing into it.
        /// </summary>
        private void RegisterEvents()
        {
            _Data.ActivFelderChanged += new EventHandler<EventArgs>(OnData_ActivFelderChanged);
            _Data.PflichtFelderChanged += new EventHandler<EventArgs>(OnData_PflichtFelderChanged);
            _Data.MandantNoPrefDataUpdated += new EventHandler<EventArgs>(_Data_MandantNoPrefDataUpdated);
        }

        /// <summary>
        /// Detaches from and disposes the current data and leaves Data null; the events of this
        /// object stay subscribed by their callers.
        /// </summary>
        public void ReleaseContextData()
        { 
            UnregisterEvents();
        }

        private void UnregisterEvents()
        {
            if( _Data != null)
            {
                // Removal with a freshly created delegate works because delegates compare equal
                // when target and method match.
                _Data.ActivFelderChanged -= new EventHandler<EventArgs>(OnData_ActivFelderChanged);
                _Data.PflichtFelderChanged -= new EventHandler<EventArgs>(OnData_PflichtFelderChanged);
                _Data.MandantNoPrefDataUpdated -= new EventHandler<EventArgs>(_Data_MandantNoPrefDataUpdated);
                // The data object is disposed here, so a reference to the old Data taken before a
                // rebuild must not be used afterwards.
                _Data.Dispose(); 
            }

            _Data = null;
        }

        void _Data_MandantNoPrefDataUpdated(object sender, EventArgs e)
        {
            if (MandantNoPrefDataUpdated != null)
                MandantNoPrefDataUpdated.Invoke(this, new EventArgs());
        }

        void OnData_PflichtFelderChanged(object sender, EventArgs e)
        {
            if (PflichtFelderChanged != null)
                PflichtFelderChanged.Invoke(this, new EventArgs());
        }

        void OnData_ActivFelderChanged(object sender, EventArgs e)
        {
            if (ActivFelderChanged != null)
                ActivFelderChanged.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Reads the UDTEXT_AUSWAHL preference of one Mandant and Kanzlei. It opens the given
        /// connection if needed and leaves it open. Missing, non-numeric or failing reads all fall
        /// back to WITH_KONTO_DESCRIPTION.
        /// </summary>
        public static UDTEXT_AUSWAHL_RET GetMandanantSetting_UDTEXT_AUSWAHL(int nMandNr, int nKanzlei, int Fibu, OdbcConnection con)
        {
            UDTEXT_AUSWAHL_RET Ret = UDTEXT_AUSWAHL_RET.WITH_KONTO_DESCRIPTION;

            if (con.State != ConnectionState.Open)
                con.Open();

            try
            {
                OdbcCommand cmd = new OdbcCommand("select WERT from SYS_MAND_PREF where MANDANT = ? and KANZLEI =? and SCHLUESSEL = 'UDTEXT_AUSWAHL'", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                object obj = cmd.ExecuteScalar();
                int nValue = 0;
                // Only numeric WERT values are mapped: "1" parses to WITH_GKONTO_DESCRIPTION,
                // while a text such as "NO_CHANGE" fails TryParse and the default stays.
                // Enum.Parse also accepts numbers that name no member, such as "7".
                if (obj != null && Int32.TryParse(obj.ToString(), out nValue))
                    Ret = (UDTEXT_AUSWAHL_RET)Enum.Parse(typeof(UDTEXT_AUSWAHL_RET), obj.ToString());

            }
            catch (Exception)
            { }

            return Ret;
        }
        /// <summary>
        /// Same lookup as the UDTEXT reader, but for the UCTEXT_AUSWAHL key and the two-value
        /// UCTEXT enum: "1" maps to NO_CHANGE, and anything unreadable stays
        /// WITH_KONTO_DESCRIPTION.
        /// </summary>
        public static UCTEXT_AUSWAHL_RET GetMandanantSetting_UCTEXT_AUSWAHL(int nMandNr, int nKanzlei, int Fibu, OdbcConnection con)
        {
            UCTEXT_AUSWAHL_RET Ret = UCTEXT_AUSWAHL_RET.WITH_KONTO_DESCRIPTION;

            if (con.State != ConnectionState.Open)
                con.Open();

            try
            {
                OdbcCommand cmd = new OdbcCommand("select WERT from SYS_MAND_PREF where MANDANT = ? and KANZLEI =? and SCHLUESSEL = 'UCTEXT_AUSWAHL'", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                object obj = cmd.ExecuteScalar();
                int nValue = 0;
                if (obj != null && Int32.TryParse(obj.ToString(), out nValue))
                    Ret = (UCTEXT_AUSWAHL_RET)Enum.Parse(typeof(UCTEXT_AUSWAHL_RET), obj.ToString());

            }
            catch (Exception)
            { }

            return Ret;
        }

        /// <summary>
        /// Short overload: no plain-text password, so the Fibu user and password columns are not
        /// synced. Mandant -1 means no Mandant is set, so mandantContext is returned as null.
        /// </summary>
        public static CUserContext.Result GetFromExternUser(string herstellerID, string extUserName, string extPasswdMd5, out CMandantContext mandantContext, int maxKontoLenght = -1)
        {
            return GetFromExternUser(herstellerID, extUserName, extPasswdMd5, null, -1, -1, "", out mandantContext, maxKontoLenght);
        }

        /// <summary>
        /// Steps in order: factory ID, hash length, license model, user lookup or creation, hash
        /// and Fibu credential sync, MBF check and auto groups, CUserContext.Build, and finally
        /// SetNewMandant when mandantNr is not -1. The first failing step returns its result code,
        /// and mandantContext stays null unless SetNewMandant ran.
        /// </summary>
        public static CUserContext.Result GetFromExternUser(string herstellerID, string extUserName, string extPasswdMd5, 
                string extPasswortPlainText, int mandantNr, int kanzleiNr, string mandantBeschr, 
                out CMandantContext mandantContext, int maxKontoLenght = -1, bool syncUser = true, bool syncMandant = true, GlobaleRechteInfo autoUserRights = null, UniarchModul modul = UniarchModul.UD)
        {
            mandantContext = null;

            if (CheckFactoryID(herstellerID) < 0)
                return CUserContext.Result.INVALID_FACTORY_ID;

            // A hex-encoded MD5 digest has 32 characters, so any other length is rejected before
            // the database is touched.
            if (extPasswdMd5.Length != 32)
                return CUserContext.Result.UNVALID_MD5_FORMAT;

            // Lizenz für den Standard User überprüfen
            LicenseModel licModel = GetLicenseByModul(modul);
            if (licModel == LicenseModel.NOT_SET)
                return CUserContext.Result.LIC_ERROR;

            // The system context supplies the connection string, the Fibu type and the OEM setting
            // used further down.
            CSystemContext CSC = new CSystemContext(false);

            extUserName = extUserName.Replace("'", "`");

            // A Kanzlei number above 0 with no description gets the description "Kanzlei".
            if (kanzleiNr > 0 && String.IsNullOrEmpty(mandantBeschr))
                mandantBeschr = "Kanzlei";

            using (OdbcConnection con = new OdbcConnection(CSC.Data.DBContext.ConnStrUD))
            {
            con.Open();

            Blowfish Blwfsh = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");

            extUserName = extUserName.Replace("'", "\\'");
            extPasswdMd5 = extPasswdMd5.Replace("'", "\\'");
            mandantBeschr = mandantBeschr.Replace("'", "\\'");

            int MBF = 0;
            string strInternKuerzel = "";
            string strUserName = "";
            string strIntPassword = "";
            string strFibuUser = "";
            string strFibuPassword = "";
            string strWinktoPassword = "";

            
            // The external login name is matched against WIN_KTO_NAME. Only the first matching row
            // is read.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE WIN_KTO_NAME=?", con);
            cmd.Parameters.AddWithValue("", extUserName);
            OdbcDataReader rdr = cmd.ExecuteReader();
            bool found = false;
            if (rdr.Read())
            {
                found = true;

                strInternKuerzel = rdr["KUERZEL"].ToString();
                strUserName = rdr["NAME"].ToString();
                strIntPassword = rdr["PASSWORT"].ToString();
                strWinktoPassword = rdr["WIN_KTO_PASSWD"].ToString();
                strFibuUser = rdr["FIBUUSER"].ToString();
                strFibuPassword = rdr["FIBUPWD"].ToString();

                object objMand = rdr["MBF"];
                // A NULL or non-numeric MBF is treated as 0, which later counts as "no fixed
                // Mandant" and triggers the Auto_Anlage group.
                if( objMand == null || !Int32.TryParse(objMand.ToString(), out MBF))
                    MBF = 0; //Ich hatte einige NULLs bei MBF, diese Behandeln wir als 0, somit gibts 

                string strDecrypt = String.Empty;
                // The stored internal password is decrypted with the user's KUERZEL as first
                // argument; an empty stored password leaves the decrypted value empty.
                if (!String.IsNullOrEmpty(strIntPassword ))
                    Blwfsh.DecryptStr(strInternKuerzel, strIntPassword, ref strDecrypt );

                strIntPassword = strDecrypt;
            }
            rdr.Close();

            if (found)
            {
                // wenn externer user vorhanden, gucken ob sich das Passwort geändert hat. Dann synchronisieren wir es in die Datenbank.
                if (strWinktoPassword != extPasswdMd5)
                {
                    // For an existing user a changed hash is written back to WIN_KTO_PASSWD; with
                    // syncUser false a mismatch ends the login with PWD_FAILED instead.
                    if (!syncUser)
                        return CUserContext.Result.PWD_FAILED;

                    cmd.CommandText = "UPDATE BENUTZER SET WIN_KTO_PASSWD = ? WHERE WIN_KTO_NAME = ?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", extPasswdMd5);
                    cmd.Parameters.AddWithValue("", extUserName);
                    cmd.ExecuteScalar();
                }
            }
            else
            {
                // wenn externer user nicht vorhanden, erstellen wir einen neuen internen user.
                if (!syncUser)
                    return CUserContext.Result.USER_NOT_EXIST;

                // CreateExternUser fills strInternKuerzel through its ref parameter with the
                // KUERZEL of the new row; a result other than 0 aborts the login.
                if (CreateExternUser(herstellerID, extUserName, extPasswdMd5, ref strInternKuerzel, con) != 0)
                {
                    con.Close();
                    return CUserContext.Result.EXT_USER_CREATION_ERROR;
                }

                // For a newly created user, the password passed to CUserContext.Build is the hash
                // followed by "1"; a hash "abc…" becomes "abc…1".
                strIntPassword = String.Format("{0}1", extPasswdMd5);
                strUserName = extUserName;
            }



            // Runs only when a plain-text password was supplied. It sets FIBUUSER to the external
            // name and FIBUPWD to the plain text encrypted with the user name, and each column is
            // written only when its stored value differs.
            if (syncUser && extPasswortPlainText != null)
            {
                if (strFibuUser != extUserName)
                {
                    cmd.CommandText = "UPDATE BENUTZER SET FIBUUSER = ? WHERE WIN_KTO_NAME = ?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", extUserName);
                    cmd.Parameters.AddWithValue("", extUserName);
                    cmd.ExecuteScalar();
                }

                string strTarget = Blwfsh.EncryptStr(extUserName, extPasswortPlainText);
                if (strFibuPassword != strTarget)
                {
                    cmd.CommandText = "UPDATE BENUTZER SET FIBUPWD = ? WHERE WIN_KTO_NAME = ?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", strTarget);
                    cmd.Parameters.AddWithValue("", extUserName);
                    cmd.ExecuteScalar();
                }
            }


            if (syncUser)
            {
                // A user bound to a Mandant through MBF may only log into that number. For example
                // MBF 12 with mandantNr 15, or with the default -1, returns
                // USER_IS_MANDANT_NUMBER_MISMATCH.
                if (MBF > 0 && MBF != mandantNr)
                    return CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH;

                if (MBF <= 0)
                    CreateAutoAnlage(herstellerID, strInternKuerzel, con);

                // The auto user group is created for every synced login, with OEM mode taken from
                // the system context.
                CreateAutoUserGroup(herstellerID, strInternKuerzel, strUserName,  con, autoUserRights, CSC.Data.OEM);
            }


            CUserContext userContext = new CUserContext();
            // The license model chosen by GetLicenseByModul is passed on here; any result other
            // than SUCCESSFUL is returned unchanged.
            CUserContext.Result res = userContext.Build(CSC, herstellerID, strInternKuerzel, strIntPassword, licModel);

            if (res != CUserContext.Result.SUCCESSFUL)
                return res;

            // SetNewMandant receives the already open connection, so its MBF and rights checks run
            // on the same connection as the user sync.
            if (mandantNr != -1)
                res = SetNewMandant(strInternKuerzel, strUserName, mandantNr, kanzleiNr, 0, mandantBeschr, con, userContext, out mandantContext, maxKontoLenght, syncMandant, autoUserRights);

            return res;
            }
            
        }

        /// <summary>
        /// Maps the module to the license checked at login: UD to UNIDES, UC to CAP, UA to VIEWER.
        /// Any other module gives NOT_SET, which the caller turns into LIC_ERROR.
        /// </summary>
        private static LicenseModel GetLicenseByModul(UniarchModul modul)
        {
            LicenseModel licModel              = LicenseModel.LIC_FREE;

            switch (modul)
            {
                case UniarchModul.UD: licModel = LicenseModel.UNIDES;   break;
                case UniarchModul.UC: licModel = LicenseModel.CAP;      break;
                case UniarchModul.UA: licModel = LicenseModel.VIEWER;   break;
                default             : licModel = LicenseModel.NOT_SET;  break;
            }
            return licModel;
        }

        /// <summary>
        /// Opens a connection from ConnStrUD for the duration of the call and forwards to the
        /// overload that takes one.
        /// </summary>
        protected static CUserContext.Result SetNewMandant( string sKuerzel, string sUserName, int nMandantNr, int nKanzleiNr, int iBetriebsNr, string sBezeichnung, CUserContext userContext, out CMandantContext mandantContext, int maxKontoLenght = -1, bool syncMandant = true, GlobaleRechteInfo autoUserRights = null)
        {
            using (OdbcConnection conn = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                return SetNewMandant(sKuerzel, sUserName, nMandantNr, nKanzleiNr, iBetriebsNr, sBezeichnung, conn, userContext, out mandantContext, maxKontoLenght, syncMandant, autoUserRights);
            }
       }

        /// <summary>
        /// Grants the user access to the Mandant if needed, syncs its description and account
        /// length, builds the data context and then builds the Mandant folder. mandantContext is
        /// always assigned, even on the error returns.
        /// </summary>
        protected static CUserContext.Result SetNewMandant(string sKuerzel, string sUserName, int nMandantNr, int nKanzleiNr, int iBetriebsNr, string sBezeichnung, OdbcConnection conn, CUserContext userContext, out CMandantContext mandantContext, int maxKontoLenght = -1, bool syncMandant = true, GlobaleRechteInfo autoUserRights = null )
        {
            mandantContext = new CMandantContext();

            // Under KPA the Kanzlei number is replaced by the Mandant number whenever a Kanzlei is
            // given: Mandant 100 with Kanzlei 5 becomes Kanzlei 100.
            if (nKanzleiNr > 0 && userContext.Data.SystemContext.Data.Fibu == FIBU.KPA)
                nKanzleiNr = nMandantNr;

            if (nMandantNr == -1 && nKanzleiNr == 0 && iBetriebsNr == 0)
            {
                // Erstauswahl
                mandantContext.BuildDataContext(userContext.Data.SystemContext, userContext, -1, 0, 0);
                // The triple -1/0/0 only builds the default data context and returns
                // INITIALIZE_ERROR without touching the rights tables.
                return CUserContext.Result.INITIALIZE_ERROR;
            }

            if( conn.State != ConnectionState.Open)
                conn.Open();


            OdbcCommand cmdMbf = new OdbcCommand("SELECT MBF FROM BENUTZER WHERE KUERZEL=?", conn);
            cmdMbf.Parameters.AddWithValue("", sKuerzel);
            object obj = cmdMbf.ExecuteScalar();
            int mandantInUserSetting = 0;
            // Repeats the MBF check from the database row, because this overload can also be
            // reached without GetFromExternUser.
            if (obj != null && int.TryParse(obj.ToString() , out mandantInUserSetting)
             && mandantInUserSetting > 0 && mandantInUserSetting != nMandantNr)
                return CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH;


            OdbcCommand cmd = new OdbcCommand("SELECT * FROM MANDANTENRECHTE WHERE KUERZEL=? AND MANDANT=? AND KANZLEI=? AND FIBU=?", conn);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", nMandantNr);
            cmd.Parameters.AddWithValue("", nKanzleiNr);
            cmd.Parameters.AddWithValue("", (int)userContext.Data.SystemContext.Data.Fibu);
            OdbcDataReader rdr = cmd.ExecuteReader();
            // Any row in MANDANTENRECHTE for user, Mandant, Kanzlei and Fibu means access already
            // exists, and the whole grant block is skipped.
            bool mandantBecomingUser = rdr.Read();
            rdr.Close();
            if (!mandantBecomingUser)
            {
                if (!syncMandant)
                    return CUserContext.Result.MANDANT_ACCESS_ERROR;

                // The account length limit depends on the VALLERA flag: up to 19 with it, up to 9
                // without; -1 means no length was passed.
                if (userContext.Data.SystemContext.Data.VALLERA)
                {
                    if (maxKontoLenght > 19)
                        return CUserContext.Result.EXCEED_MAX_KTO_LEN;
                }
                else
                {
                    if (maxKontoLenght > 9)
                        return CUserContext.Result.EXCEED_MAX_KTO_LEN;
                }

                // AddMandantToUser creates the Mandant row if none exists for the number, Kanzlei
                // and Fibu, then links it to the user.
                int res2 = AddMandantToUser(sKuerzel, nMandantNr, nKanzleiNr, sBezeichnung, conn, userContext.Data.SystemContext, maxKontoLenght);
                if (res2 == -3)
                    return CUserContext.Result.MANDANT_NOT_EXIST;
                if (res2 != 0 && res2 != 1)
                    return CUserContext.Result.ADD_MANDANT_TO_USER_ERROR;

                // When enabled in the system context, the same Mandant is also linked to the "SU"
                // user, and optionally flagged KI-enabled by SU; each failure has its own result
                // code.
                if (userContext.Data.SystemContext.Data.AutoAddNewMandantToSU_Enabled)
                {
                    int resSU = AddMandantToUser("SU", nMandantNr, nKanzleiNr, sBezeichnung, conn, userContext.Data.SystemContext, maxKontoLenght);
                    if (resSU == -3)
                        return CUserContext.Result.MANDANT_NOT_EXIST;
                    if (resSU != 0 && resSU != 1)
                        return CUserContext.Result.ADD_MANDANT_TO_SU_USER_ERROR;
                }

                if (userContext.Data.SystemContext.Data.AutoAddNewMandantToSU_Enabled && userContext.Data.SystemContext.Data.AutoKIFlagForNewMandantBySU_Enabled)
                {
                    if (!Mandant.SetKIEnabledForMandantBySUUser(nMandantNr, nKanzleiNr, (int)(userContext.Data.SystemContext.Data.Fibu), true, conn).ToBool())
                        return CUserContext.Result.ADD_KIENABLED_4MANDANT_BY_SU_ERROR;
                }
            }

            if (syncMandant)
            {
                //Uniarch Daten übergeben
                if (maxKontoLenght != -1 && !String.IsNullOrEmpty(sBezeichnung))
                {
                    // Each UPDATE below carries an inequality condition on the columns it sets, so
                    // rows that already hold the values are not rewritten. The branch is picked by
                    // which of description and length (-1 meaning none) are present.
                    OdbcCommand cmdBeschrKtoLen = new OdbcCommand("UPDATE MANDANTEN SET BESCHR=?, SKTOLEN=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? AND (BESCHR!=? OR SKTOLEN!=?)", conn);
                    cmdBeschrKtoLen.Parameters.AddWithValue("", sBezeichnung ?? "");
                    cmdBeschrKtoLen.Parameters.AddWithValue("", maxKontoLenght);
                    cmdBeschrKtoLen.Parameters.AddWithValue("", nMandantNr);
                    cmdBeschrKtoLen.Parameters.AddWithValue("", nKanzleiNr);
                    cmdBeschrKtoLen.Parameters.AddWithValue("", (int)userContext.Data.SystemContext.Data.Fibu);
                    cmdBeschrKtoLen.Parameters.AddWithValue("", sBezeichnung ?? "");
                    cmdBeschrKtoLen.Parameters.AddWithValue("", maxKontoLenght);
                    cmdBeschrKtoLen.ExecuteScalar();
                }
                else if (maxKontoLenght != -1)
                {
                    OdbcCommand cmdKtoLen = new OdbcCommand("UPDATE MANDANTEN SET SKTOLEN=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? AND SKTOLEN!=?", conn);
                    cmdKtoLen.Parameters.AddWithValue("", maxKontoLenght);
                    cmdKtoLen.Parameters.AddWithValue("", nMandantNr);
                    cmdKtoLen.Parameters.AddWithValue("", nKanzleiNr);
                    cmdKtoLen.Parameters.AddWithValue("", (int)userContext.Data.SystemContext.Data.Fibu);
                    cmdKtoLen.Parameters.AddWithValue("", maxKontoLenght);
                    cmdKtoLen.ExecuteScalar();
                }
                else if (!String.IsNullOrEmpty(sBezeichnung))
                {
                    OdbcCommand cmdBeschr = new OdbcCommand("UPDATE MANDANTEN SET BESCHR=? WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=? AND BESCHR!=?", conn);
                    cmdBeschr.Parameters.AddWithValue("", sBezeichnung ?? "");
                    cmdBeschr.Parameters.AddWithValue("", nMandantNr);
                    cmdBeschr.Parameters.AddWithValue("", nKanzleiNr);
                    cmdBeschr.Parameters.AddWithValue("", (int)userContext.Data.SystemContext.Data.Fibu);
                    cmdBeschr.Parameters.AddWithValue("", sBezeichnung ?? "");
                    cmdBeschr.ExecuteScalar();
                }
             }

             // DATEV, ADV, NONE, CIMPORT and CDATA build the context with Kanzlei and Betrieb 0;
             // UMSATZLISTE and KPA pass both numbers on.
             switch (userContext.Data.SystemContext.Data.Fibu)
             {
                case FIBU.DATEV:
                case FIBU.ADV:
                case FIBU.NONE:
                case FIBU.CIMPORT:
                case FIBU.CDATA:
                    mandantContext.BuildDataContext(userContext.Data.SystemContext, userContext, nMandantNr, 0, 0, conn);
                    break;
                case FIBU.UMSATZLISTE:
                    mandantContext.BuildDataContext(userContext.Data.SystemContext, userContext, nMandantNr, nKanzleiNr, iBetriebsNr, conn);
                    break;
                case FIBU.KPA:
                    mandantContext.BuildDataContext(userContext.Data.SystemContext, userContext, nMandantNr, nKanzleiNr, iBetriebsNr, conn);
                    break;
            }

             if (syncMandant)
             {
                // The folder is built on a separate new connection, using the Mandant and Kanzlei
                // numbers read back from the freshly built context.
                using (OdbcConnection nconn = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    nconn.Open();
                    if (BuildMandantFolder("HERSTELLER_ID_PLACEHOLDER", sKuerzel, sUserName, mandantContext.Data.MandantNr, mandantContext.Data.Kanzlei, nconn, userContext, autoUserRights) != Mandant.BuildMandantFolderResult.BuildMandantFolderResult_NoError)
                          return CUserContext.Result.MAND_FOLDER_CREATION_ERROR;
                }
            }

            return CUserContext.Result.SUCCESSFUL;
            
        }

        /// <summary>
        /// Derives the OEM flag from the system context and passes Fibu type and database type on
        /// to Mandant.BuildMandantFolder.
        /// </summary>
        private static Mandant.BuildMandantFolderResult BuildMandantFolder(string herstellerID, string strInternKuerzel, string strUserName, int mandantNr, int kanzleiNr, OdbcConnection conn, CUserContext userContext, GlobaleRechteInfo autoUserRights = null)
        {
            bool isOem = (userContext.Data.SystemContext.Data.OEM != OEM_TYPE.Standard);
            return Mandant.BuildMandantFolder(herstellerID , strInternKuerzel, strUserName, mandantNr, kanzleiNr, userContext.Data.SystemContext.Data.Fibu, isOem, userContext.Data.SystemContext.Data.DBContext.DbType , conn, autoUserRights);
        }
        /// <summary>
        /// Returns -2 when the Mandant row has to be created and creation fails, otherwise 0 after
        /// the user link is added.
        /// </summary>
        private static int AddMandantToUser(string strInternKuerzel, int mandantNr, int kanzleiNr, string mandantBeschr, OdbcConnection conn, CSystemContext systemContext, int maxKontoLenght = -1)
        {
            MandantInfo myMandant = Mandant.GetById(mandantNr, kanzleiNr, (int)systemContext.Data.Fibu, conn);

            if (myMandant == null)
            {
                myMandant = Mandant.Create(mandantNr, kanzleiNr, (int)systemContext.Data.Fibu, systemContext.Data.VALLERA, conn, maxKontoLenght);
                if (myMandant == null || myMandant.Error != null)
                    return -2;
            }

            User.AddMandant(strInternKuerzel, mandantNr, kanzleiNr, (int)systemContext.Data.Fibu, conn);
            return 0;
        }

        /// <summary>
        /// OEM mode is any OEM type other than Standard; the group creation itself is done by
        /// Gruppe.CreateAutoUserGroup.
        /// </summary>
        private static GruppenInfo CreateAutoUserGroup(string herstellerID, string strInternKuerzel, string strUserName, OdbcConnection conn, GlobaleRechteInfo autoUserRights, OEM_TYPE oemType) 
        {
            bool isOem = (oemType != OEM_TYPE.Standard);
            return Gruppe.CreateAutoUserGroup(herstellerID, strInternKuerzel, strUserName, isOem, conn, autoUserRights);
        }

        /// <summary>
        /// Creates the group "Auto_Anlage" and adds the user to it; results of both calls are not
        /// checked, and the method returns 0.
        /// </summary>
        private static int CreateAutoAnlage(string herstellerID, String strInternKuerzel, OdbcConnection conn)
        {
            string strAAGruppe = "Auto_Anlage";

            //Auto_Anlagegruppe erstellen, Benutzer der Anlagegruppe zuordnen
            Gruppe.Create(strAAGruppe, null, null, conn, GroupTypes.Normal);
            Gruppe.AddUser(strAAGruppe, strInternKuerzel, conn);
            return 0;
        }

        /// <summary>
        /// Creates the BENUTZER row for the external name and hash. It returns -2 on a null result
        /// or a reported error, otherwise 0 with the new KUERZEL in strInternKuerzel.
        /// </summary>
        private static int CreateExternUser(string herstellerID, string extUserName, string passwdMd5, ref string strInternKuerzel, OdbcConnection con)
        {
            UAManagement.FENSAREX.UserInfo newUser = User.CreateExtUser(extUserName, passwdMd5, con);

            if (newUser == null || newUser.Error != null)
                return -2;

            strInternKuerzel = newUser.KUERZEL;

            return 0;
        }

        /// <summary>
        /// Values are matched against the numeric WERT stored in SYS_MAND_PREF under
        /// UDTEXT_AUSWAHL.
        /// </summary>
        public enum UDTEXT_AUSWAHL_RET
        {
            WITH_KONTO_DESCRIPTION      = 0,
            WITH_GKONTO_DESCRIPTION     = 1,
            NO_CHANGE                   = 2
        }

        /// <summary>
        /// Numeric values read from SYS_MAND_PREF under UCTEXT_AUSWAHL; this setting has no GKONTO
        /// option.
        /// </summary>
        public enum UCTEXT_AUSWAHL_RET
        {
            WITH_KONTO_DESCRIPTION      = 0,
            NO_CHANGE                   = 1
        }

        //MD5 password

        public static CUserContext.Result GetFromExternUserPlainText(string herstellerID, string extUserName
                , string extPlainTextPasswd, int mandantNr, int kanzleiNr, string mandantBeschr, out CMandantContext mandantContext, int maxKontoLenght = -1)
        {
            // Computes the MD5 of the plain text for the hash checks and also passes the plain
            // text itself, which turns on the FIBUUSER and FIBUPWD sync in GetFromExternUser.
            return CMandantContext.GetFromExternUser(herstellerID, extUserName, MD5Std.ComputeMD5(extPlainTextPasswd), extPlainTextPasswd, mandantNr, kanzleiNr, mandantBeschr, out mandantContext, maxKontoLenght);
        }

        public static CUserContext.Result GetFromExternUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, out CMandantContext mandantContext, int maxKontoLenght = -1)

        {
            // Uses Mandant -1 and Kanzlei -1 with an empty description, so no Mandant is selected
            // and mandantContext stays null.
            return CMandantContext.GetFromExternUserPlainText(herstellerID, extUserName, extPlainTextPasswd, -1, -1, "", out mandantContext, maxKontoLenght);
        }
    }
}
