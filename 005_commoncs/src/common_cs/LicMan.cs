/*
 * Manages licence serial keys held in the LIC, LICCHK, LICUSER and LICAKT tables over ODBC. It
 * adds, activates and deletes keys, assigns them to users or machines, and authorizes a subject
 * against them. Signed rows carry an MD5 signature from ComputeSignature, built from the serial, a
 * subject or insert date, and a demo or activated marker; CheckModus later matches it to tell demo
 * rows from activated ones and to reject rows that match neither. Most operations come in pairs:
 * one opens its own connection from the stored connection string, the other works on an open
 * OdbcConnection. AuthorizeSubject lists candidate serials, loads each with GetDBKey, checks it
 * with ValidateDBKey and records a seat through AssignLicenseKeyToSubject, while concurrent seats
 * are refreshed by MakeAlivePing and swept by DisposeExpiredLicenseKeys.
 */
using System;
using System.Text;

using System.Collections.Generic;

using System.Data;
using System.Data.Odbc;

using System.Security.Cryptography;
using System.Linq;
using Dralalio.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;


namespace common_cs
{
    public class LicMan
    {
        /// <summary>
        /// Connection string for the self-opening overloads; ValidateDBKey and
        /// GetValidMaschineLicense also use it to read the database time.
        /// </summary>
        private String _sConn;
        private DBType _dbType;
        /// <summary>
        /// System key used by LicKeyData.ReadSNKeyData to decode every serial; ActivateLicenseKey
        /// also uses it, or its first 24 characters, to check activation keys.
        /// </summary>
        private string _SysSnKey;

        /// <summary>System key of the licence data; the real value is not in the snapshot (placeholder like the other keys).</summary>
        public const string DEFAULT_USR_BINDING_SECRET = "<LICENSE_USER_BINDING_SECRET>";

        /// <summary>
        /// Takes the connection string and database type from the context's data layer and passes
        /// them to the main constructor.
        /// </summary>
        public LicMan(CSystemContext systemContext, String sSysKey) :
            this(systemContext.Data.DBContext.ConnStrUD, systemContext.Data.DBContext.DbType, sSysKey)
        {}

        public LicMan(String sConn,DBType dbType, String sSysKey)
        {
            _sConn = sConn;
            _dbType = dbType;
            _SysSnKey = sSysKey;
        }

        /// <summary>
        /// Opens its own connection and delegates to the overload below. Any exception from Open or
        /// the inner call is swallowed, so the caller just gets false. The connection is closed in
        /// finally only if it actually reached the Open state.
        /// </summary>
        public bool AddLicenseKey(String sSNKey)
        {
            OdbcConnection conn = new OdbcConnection(_sConn);
            try
            {
                conn.Open();
                return AddLicenseKey(sSNKey, conn);
            }
            catch
            {
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return false;
        }
        /// <summary>
        /// Formats the database server's date as "yyyy-M-d", without leading zeros. It returns an
        /// empty string when the time can't be read. This text is both signed into LIC.CODE and
        /// parsed back by GetDBKey, so all three must keep the same format.
        /// </summary>
        public static string GetLicSysTime(DBType dbtype, OdbcConnection conn)
        {
            var date = CDbFunctions.GetDBTime(dbtype,conn);
            return date.HasValue ? date.Value.ToString("yyyy-M-d") : "";
        }

        /// <summary>
        /// When ReadSNKeyData can't decode the serial, nothing is written and the method still
        /// returns true. For a decodable serial, the LICCHK row holds the demo signature of the
        /// serial with the fixed subject "LICCHK". An existing match means the serial was already
        /// registered, and the method returns false.
        /// </summary>
        public bool AddLicenseKey(String sSNKey, OdbcConnection conn)
        {
            if (null != LicKeyData.ReadSNKeyData(sSNKey, _SysSnKey))
            {
                try
                {
                    String CODE = ComputeSignature(sSNKey, "LICCHK", false);
                    OdbcCommand cmd4 = new OdbcCommand("select COUNT(*) from LICCHK where CHK=?", conn);
                    cmd4.Parameters.AddWithValue("", CODE);
                    if (int.Parse(cmd4.ExecuteScalar().ToString()) > 0)
                        return false;

                    OdbcCommand cmUp = new OdbcCommand("insert into LICCHK values(?,0,2)", conn);
                    cmUp.Parameters.AddWithValue("", CODE);
                    cmUp.ExecuteScalar();

                    // The insert date comes from the database server rather than the local clock.
                    // ValidateDBKey later measures trial expiry against that same server clock.
                    var time1 = GetLicSysTime(_dbType,conn);
                    if (string.IsNullOrEmpty(time1))
                        throw new Exception();

                    // The LIC row stores the serial, the date text and the demo signature over
                    // that date. GetDBKey needs the signature to check against the date as "demo",
                    // otherwise it treats the key as corrupted.
                    OdbcCommand cmd3 = new OdbcCommand("insert into LIC values(?,?,?)", conn);
                    cmd3.Parameters.AddWithValue("", sSNKey);
                    cmd3.Parameters.AddWithValue("", time1);
                    cmd3.Parameters.AddWithValue("", ComputeSignature(sSNKey, time1, false));
                    cmd3.ExecuteScalar();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same connection handling as AddLicenseKey: any failure yields false, and an opened
        /// connection is closed.
        /// </summary>
        public bool DeleteLicenseKey(String sSNKey)
        {
            OdbcConnection conn = new OdbcConnection(_sConn);
            try
            {
                conn.Open();
                return DeleteLicenseKey(sSNKey, conn);
            }
            catch
            {
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return false;
        }

        /// <summary>
        /// If GetDBKey returns null, reading its properties throws and the method returns false.
        /// Otherwise it removes the LICCHK marker (only for activated keys), then all seat rows in
        /// the table that matches the licence type, and finally the LIC row.
        /// </summary>
        public bool DeleteLicenseKey(String sSNKey, OdbcConnection conn)
        {
            try
            {
                DBLicKey key = GetDBKey(sSNKey, _SysSnKey, conn);
                if (key.Aktivated)
                {
                    String CODE = ComputeSignature(sSNKey, "LICCHK", false);
                    OdbcCommand cmUp4 = new OdbcCommand("delete from LICCHK where CHK=?", conn);
                    cmUp4.Parameters.AddWithValue("", CODE);
                    cmUp4.ExecuteScalar();
                }
                String tabName = LicenseType.CONCURENT == key.KeyData.LicType ? "LICAKT" : "LICUSER";
                OdbcCommand cmd2 = new OdbcCommand(String.Format("delete from {0} where SN=?",tabName), conn);
                cmd2.Parameters.AddWithValue("", sSNKey);
                cmd2.ExecuteScalar();
                OdbcCommand cmd1 = new OdbcCommand("delete from LIC where SN=?", conn);
                cmd1.Parameters.AddWithValue("", sSNKey);
                cmd1.ExecuteScalar();
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A native helper writes the PID into a buffer with a capacity of 256 characters.
        /// </summary>
        public static string GetPID()
        {
            var sb = new StringBuilder(256);
            CHelpers.GetPID(sb);
            return sb.ToString();
        }

        /// <summary>
        /// Wrapper that opens its own connection; exceptions become false.
        /// </summary>
        public bool ActivateLicenseKey(String sSNKey, String sPID, String sICKey)
        {
            OdbcConnection conn = new OdbcConnection(_sConn);
            try
            {
                conn.Open();
                return this.ActivateLicenseKey(sSNKey, sPID, sICKey, conn);
            }
            catch
            {
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return false;
        }

        /// <summary>
        /// Non-managed serials are checked by CHelpers.ICCheck, which must return 1. Managed
        /// serials first try the current activation key, then fall back to the full system key for
        /// older activation keys. On success, the LIC row is re-signed as activated over its stored
        /// insert date, and for non-concurrent keys the LICUSER rows get activated signatures. Any
        /// exception, including a null key from GetDBKey, yields false.
        /// </summary>
        public bool ActivateLicenseKey(String sSNKey, String sPID, String sICKey, OdbcConnection conn)
        {
            try
            {
                LicKeyData licData = LicKeyData.ReadSNKeyData(sSNKey,_SysSnKey);
                bool ret = false;
                if (!licData.ManagedVersion)
                {
                    ret = CHelpers.ICCheck(sSNKey, sPID, sICKey) == 1;
                }
                else
                {
                    // The current activation key is the first 24 characters of the system key plus
                    // "0". A system key shorter than 24 characters makes Substring throw, and the
                    // catch below turns that into false.
                    string ikey = _SysSnKey.Substring(0, 24) + "0";
                    //Actuell gültiger Aktivierungsschlüssel
                    bool b1 = IsValidICKey(sSNKey, sPID, sICKey, _SysSnKey, ikey);

                    //Abwärtskompatibilität
                    bool b2 = false;
                    if(!b1)
                       b2 = IsValidICKey(sSNKey, sPID, sICKey, _SysSnKey, _SysSnKey);
                    ret = b1 || b2;
                }
                if (ret)
                {
                    DBLicKey key = GetDBKey(sSNKey, _SysSnKey, conn);

                    OdbcCommand cmUp3 = new OdbcCommand("update LIC set CODE=? where SN=?", conn);
                    cmUp3.Parameters.AddWithValue("", ComputeSignature(sSNKey, key.InsertTime.ToString("yyyy-M-d"), true));
                    cmUp3.Parameters.AddWithValue("", sSNKey);
                    cmUp3.ExecuteScalar();
                    if (LicenseType.CONCURENT != key.KeyData.LicType)
                        foreach (DBAssignInfo ai in key.Assigns )
                        {
                            OdbcCommand cmUp2 = new OdbcCommand("update LICUSER set KENNUNG=?, CODE=? where SN=?", conn);
                            cmUp2.Parameters.AddWithValue("", ai.SubjectName);
                            cmUp2.Parameters.AddWithValue("", ComputeSignature(sSNKey, ai.SubjectName, true));
                            cmUp2.Parameters.AddWithValue("", sSNKey);
                            cmUp2.ExecuteScalar();
                        }
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// IC1 is a CRC32 over text combining the dash-free serial, that serial linked with
        /// decryptKeySN through CJSLcD.LinkCNToM, and the PID. IC2 is the code read from the
        /// activation key using decryptKeyActivation. The unsigned IC2 is cast to int so both sides
        /// compare with the same sign.
        /// </summary>
        static bool IsValidICKey(String sSNKey, String sPID, String sICKey, string decryptKeySN, string decryptKeyActivation)
        {
            string dkeySN = CJSLcD.LinkCNToM(sSNKey.Replace("-", ""), decryptKeySN);

            int IC1 = CRC32.Compute(String.Format("SN:{0}DEC:{1}PID:{2}", sSNKey.Replace("-", ""), dkeySN, sPID));

            uint IC2 = LicKeyData.ReadSNKeyDataCode(sICKey, decryptKeyActivation);
            return IC1 == (int)IC2;
        }

        /// <summary>
        /// Returns false for an unknown or corrupted key, or when the subject already holds a seat
        /// on it. It also returns false when a service licence's rights recalculation reports an
        /// error, or when validation fails.
        /// </summary>
        public bool AssignLicenseKeyToSubject(String sSNKey, String sSubjectName, OdbcConnection conn)
        {
            try
            {
                DBLicKey key = GetDBKey(sSNKey, _SysSnKey, conn);
                if (null != key && !Array.Exists(key.Assigns, ai => ai.SubjectName == sSubjectName))
                {
                    DBAssignInfo assign = new DBAssignInfo();
                    assign.SubjectName = sSubjectName;
                    assign.Aktivated = key.Aktivated;
                    assign.CODE = ComputeSignature(sSNKey, sSubjectName, assign.Aktivated);

                    // The new seat is appended to the in-memory key before validating.
                    // ValidateDBKey then finds the subject exactly once and returns
                    // KEY_ALREADY_USED when the count and trial checks pass. That value is the
                    // success signal that lets the insert run.
                    List<DBAssignInfo> lstAssigns = new List<DBAssignInfo>(key.Assigns);
                    lstAssigns.Add(assign);
                    key.Assigns = lstAssigns.ToArray();


                    // For service licences, the user is flagged as a service user and their global
                    // rights are recalculated before the seat row is written. A reported error
                    // message aborts with false.
                    if (key.KeyData.IsServiceLicense)
                    {
                        var cmd = new OdbcCommand("update BENUTZER set SERVICE_USER=1 where KUERZEL=?", conn);
                        cmd.Parameters.AddWithValue("", sSubjectName);
                        cmd.ExecuteScalar();

                        var globalRightsResult = UAManagement.FENSAREX.CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sSubjectName, conn, false);
                        if(globalRightsResult?.ErrorMsg != null)
                            return false;
                    }
                    
                    if (VALIDATION_RESULT.KEY_ALREADY_USED == ValidateDBKey(key, sSubjectName))
                    {
                        // Concurrent seats go to LICAKT and all other types to LICUSER. This is
                        // the same table rule GetDBKey uses when reading seats back.
                        String tabName = LicenseType.CONCURENT == key.KeyData.LicType ? "LICAKT" : "LICUSER";
                        OdbcCommand cmUp = new OdbcCommand(String.Format("insert into {0} (SN,KENNUNG,CODE) VALUES (?,?,?)",tabName),conn);
                        cmUp.Parameters.AddWithValue("", key.SN);
                        cmUp.Parameters.AddWithValue("", assign.SubjectName);
                        cmUp.Parameters.AddWithValue("", assign.CODE);
                        cmUp.ExecuteScalar();
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Wrapper with its own connection for the instance overload below; exceptions become
        /// false.
        /// </summary>
        public bool DisposeLicenseKeyFromSubject(String sSNKey, String sSubjectName)
        {
            OdbcConnection conn = new OdbcConnection(_sConn);

            try
            {
                conn.Open();
                return this.DisposeLicenseKeyFromSubject(sSNKey, sSubjectName, conn);
            }
            catch
            {
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return false;
        }
        /// <summary>
        /// Static wrapper that opens a connection from the given string; exceptions become false.
        /// </summary>
        public static bool DisposeExpiredLicenseKeys(int iSessionTimeout, DBType type, String sConn)
        {
            OdbcConnection conn = new OdbcConnection(sConn);
            try
            {
                conn.Open();
                return DisposeExpiredLicenseKeys(iSessionTimeout, type, conn);
            }
            catch
            {
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return false;
        }
        /// <summary>
        /// Stamps LAST_PING on one concurrent seat. When no time is passed, it uses the database
        /// time. It returns false when no row matched, for example because
        /// DisposeExpiredLicenseKeys already removed the seat.
        /// </summary>
        public static bool MakeAlivePing(string sn, string kennung, OdbcConnection conn, DBType dbtype,DateTime? dtDBNow = null)
        {
            if (!dtDBNow.HasValue) dtDBNow = CDbFunctions.GetDBTime(dbtype, conn);
            OdbcCommand cmd = new OdbcCommand("update LICAKT set LAST_PING=? where SN=? AND KENNUNG=?", conn);
            cmd.Parameters.AddWithValue("", dtDBNow);
            cmd.Parameters.AddWithValue("", sn);
            cmd.Parameters.AddWithValue("", kennung);

            return cmd.ExecuteNonQuery() > 0;

        }
        /// <summary>
        /// Deletes every LICAKT seat whose last ping is more than iSessionTimeout minutes old. SQL
        /// Server uses DATEDIFF/GetDate, and every other type uses TIMESTAMPDIFF/now(). For
        /// example, with a timeout of 6, a seat pinged 7 minutes ago is removed and one pinged 6
        /// minutes ago is kept. The int timeout is formatted straight into the SQL.
        /// </summary>
        public static bool DisposeExpiredLicenseKeys(int iSessionTimeout, DBType type, OdbcConnection conn)
        {
            try
            {
                string sqlSelect = "delete from LICAKT where ";
                if (type == DBType.SQLSERVER)
                {
                    sqlSelect += string.Format("DATEDIFF(minute,LAST_PING,GetDate())>{0}", iSessionTimeout);
                }
                else
                {
                    sqlSelect += string.Format("TIMESTAMPDIFF(minute,LAST_PING,now())>{0}", iSessionTimeout);
                }
                OdbcCommand cmDelete = new OdbcCommand(sqlSelect, conn);
                cmDelete.ExecuteNonQuery();

            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Delegates with the stored system key.
        /// </summary>
        public bool DisposeLicenseKeyFromSubject(String sSNKey, String sSubjectName, OdbcConnection conn)
        {
            return DisposeLicenseKeyFromSubject(sSNKey, sSubjectName, _SysSnKey, conn);
        }

        /// <summary>
        /// Decodes a serial with the stored system key without touching the database.
        /// </summary>
        public LicKeyData GetKeyData(String sSNKey)
        {
            return LicKeyData.ReadSNKeyData(sSNKey, _SysSnKey);
        }

        /// <summary>
        /// For service licences, the service-user flag is cleared and rights are recalculated
        /// first. A reported error returns false before the seat is deleted. A delete that matches
        /// no row still returns true.
        /// </summary>
        public static bool DisposeLicenseKeyFromSubject(String sSNKey, String sSubjectName, String sSysKey, OdbcConnection conn)
        {
            try
            {
                LicKeyData keydata = LicKeyData.ReadSNKeyData(sSNKey, sSysKey);
                if (keydata.IsServiceLicense)
                {
                    var cmd = new OdbcCommand("update BENUTZER set SERVICE_USER=0 where KUERZEL=?", conn);
                    cmd.Parameters.AddWithValue("", sSubjectName);
                    cmd.ExecuteScalar();

                    var globalRightsResult = UAManagement.FENSAREX.CGlobaleRechte.CalcAndSafeGlobaleBenRechte(sSubjectName, conn, false);
                    if (globalRightsResult?.ErrorMsg != null)
                        return false;
                }
                String tabName = LicenseType.CONCURENT == keydata.LicType ? "LICAKT" : "LICUSER";
                OdbcCommand cmDelete = new OdbcCommand(String.Format("delete from {0} where SN=? and KENNUNG=?", tabName), conn);
                cmDelete.Parameters.AddWithValue("", sSNKey);
                cmDelete.Parameters.AddWithValue("", sSubjectName);
                cmDelete.ExecuteScalar();
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Used by ComputeSignature to put the serial into the signed text in reversed character
        /// order.
        /// </summary>
        public static string ReverseString(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Checks the demo signature first, then the activated one. A code matching neither is
        /// reported as corrupted.
        /// </summary>
        public static KEY_MODUS_RESULT CheckModus(String sSN, String sSubject, String sCODE)
        {
            if (ComputeSignature(sSN, sSubject, false) == sCODE)
                return KEY_MODUS_RESULT.KEY_DEMO;
            if (ComputeSignature(sSN, sSubject, true) == sCODE)
                return KEY_MODUS_RESULT.KEY_AKTIV;
            return KEY_MODUS_RESULT.KEY_CORRUPTED;
        }
        /// <summary>
        /// Hashes "subject-reversedSerial-marker". For example, serial "AB-12", subject "X" and
        /// activated give MD5 of "X-21-BA-TORDALIO", while the demo form ends in "-DEMO".
        /// </summary>
        private static String ComputeSignature(String sSN, String sSubject, bool bActivated)
        {
            String act = bActivated ? "TORDALIO" : "DEMO";
            return MD5Std.ComputeMD5(String.Format("{0}-{1}-{2}", sSubject, ReverseString(sSN),act));
                
        }
        /// <summary>
        /// Validation runs in order. For non-machine, non-service keys, a count of zero means
        /// corrupted and more seats than the count means a mismatch. A subject seated twice is also
        /// a mismatch. A subject seated once yields KEY_ALREADY_USED. Otherwise, concurrent or DMS
        /// keys report KEY_VALID while a seat is free, and all others yield KEY_INVALID.
        /// </summary>
        private VALIDATION_RESULT ValidateDBKey(DBLicKey key, String subjectName)
        {
            if (LicenseType.MACHINE != key.KeyData.LicType && !key.KeyData.IsServiceLicense)
            {
                if (0 == key.KeyData.LicCount)
                    return VALIDATION_RESULT.KEY_CORRUPTED;
                if (key.Assigns.Length > key.KeyData.LicCount)
                    return VALIDATION_RESULT.KEY_COUNT_MISMATCH;
            }
            
            DBAssignInfo[] besInfos = key.GetAssignsBySubject(subjectName);
            if (besInfos.Length > 1)
                return VALIDATION_RESULT.KEY_COUNT_MISMATCH;

            // The trial check applies when the key or the subject's seat is not activated. Age is
            // counted in whole days since the insert date. With DayCount 30, a key inserted 30
            // days ago still passes and one inserted 31 days ago is expired.
            if (!key.Aktivated || (1 == besInfos.Length && !besInfos[0].Aktivated))
            {
                DateTime? now = CDbFunctions.GetDBTime(_dbType, _sConn);
                if (!now.HasValue)
                    return VALIDATION_RESULT.KEY_VALIDATION_ERROR;
                if ((now.Value - key.InsertTime).Days > key.KeyData.DayCount)
                    return VALIDATION_RESULT.KEY_TIME_EXPIRED;
            }

            if (1 == besInfos.Length)
                return VALIDATION_RESULT.KEY_ALREADY_USED;

            if ( LicenseType.CONCURENT == key.KeyData.LicType || key.KeyData.LicModel == LicenseModel.DMS)
            {
                // With LicCount 5, four existing seats still leave room (KEY_VALID), while five
                // give KEY_COUNT_EXPIRED.
                if (key.Assigns.Length < key.KeyData.LicCount)
                    return VALIDATION_RESULT.KEY_VALID;
                else
                    return VALIDATION_RESULT.KEY_COUNT_EXPIRED;
            }
            return VALIDATION_RESULT.KEY_INVALID;
        }

        /// <summary>
        /// The left join yields one row per seat, or a single row with empty seat columns when
        /// there are none. The first row builds the key from the LIC columns. The key is null when
        /// the date doesn't parse as "yyyy-M-d", when the LIC signature fails CheckModus, or when
        /// any seat's signature fails. A serial without a LIC row also gives null.
        /// </summary>
        public static DBLicKey GetDBKey(LicKeyData keydata, String sSN, String sSysKey, OdbcConnection conn)
        {
            OdbcCommand cmd;
            if (keydata.LicType == LicenseType.CONCURENT)
            {
                cmd = new OdbcCommand("select LIC.SN as SN, DATE, LIC.CODE as LIC_CODE, KENNUNG, LICAKT.CODE as ASSIGNED_CODE from LIC left join LICAKT on LIC.SN=LICAKT.SN where LIC.SN=?", conn);
            }
            else
            {
                cmd = new OdbcCommand("select LIC.SN as SN, DATE, LIC.CODE as LIC_CODE, KENNUNG, LICUSER.CODE as ASSIGNED_CODE from LIC left join LICUSER on LIC.SN=LICUSER.SN where LIC.SN=?", conn);
            }
            cmd.Parameters.AddWithValue("", sSN);
            OdbcDataReader reader = cmd.ExecuteReader();
            DBLicKey retVal = null;
            List<DBAssignInfo> assigns = null;

            while (reader.Read())
            {
                if (null == retVal)
                {
                    retVal = new DBLicKey();
                    assigns = new List<DBAssignInfo>();
                    retVal.KeyData = keydata;
                    retVal.SN = sSN;
                    retVal.CODE = reader["LIC_CODE"].ToString();
                    DateTime dt;
                    if (!DateTime.TryParseExact(reader["DATE"].ToString(), "yyyy-M-d", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dt))
                        return null;
                    retVal.InsertTime = dt;
                    KEY_MODUS_RESULT kmr = CheckModus(sSN, retVal.InsertTime.ToString("yyyy-M-d"), retVal.CODE);
                    if (KEY_MODUS_RESULT.KEY_CORRUPTED == kmr)
                        return null;
                    retVal.Aktivated = KEY_MODUS_RESULT.KEY_AKTIV == kmr;
                }

                // An empty ASSIGNED_CODE marks the join row of a key without seats, so no seat
                // entry is created for it.
                String ASSIGNED_CODE = reader["ASSIGNED_CODE"].ToString();
                if (!String.IsNullOrEmpty(ASSIGNED_CODE))
                {
                    DBAssignInfo ba = new DBAssignInfo();
                    ba.CODE = ASSIGNED_CODE;
                    ba.SubjectName = reader["KENNUNG"].ToString();

                    KEY_MODUS_RESULT kmr = LicMan.CheckModus(sSN, ba.SubjectName, ba.CODE);
                    if (KEY_MODUS_RESULT.KEY_CORRUPTED == kmr)
                        return null;
                    ba.Aktivated = KEY_MODUS_RESULT.KEY_AKTIV == kmr;
                    assigns.Add(ba);
                }
            }
            if (null != retVal)
                retVal.Assigns = assigns.ToArray();
            return retVal;
        }

        /// <summary>
        /// Decodes the serial with the given system key and loads it from the database.
        /// </summary>
        public static DBLicKey GetDBKey(String sSN, String sSysKey, OdbcConnection conn)
        {
            return GetDBKey(LicKeyData.ReadSNKeyData(sSN, sSysKey), sSN, sSysKey, conn);
        }

        public enum AUTHORIZE_RESULT { NO_LIZENZ, ERROR, OK };
        /// <summary>
        /// Order of results from CheckModus: activated, demo, or a signature matching neither.
        /// </summary>
        public enum KEY_MODUS_RESULT { KEY_AKTIV, KEY_DEMO, KEY_CORRUPTED }

        /// <summary>
        /// Result of ValidateDBKey. Callers act only on KEY_VALID and KEY_ALREADY_USED.
        /// </summary>
        public enum VALIDATION_RESULT
        {
            KEY_COUNT_MISMATCH,
            KEY_CORRUPTED,
            KEY_TIME_EXPIRED,
            KEY_VALIDATION_ERROR,
            KEY_COUNT_EXPIRED,
            KEY_VALID,
            KEY_INVALID,
            KEY_ALREADY_USED,

        };

        /// <summary>
        /// Only a failure to open the connection is mapped to ERROR. Exceptions from the inner call
        /// propagate to the caller.
        /// </summary>
        public AUTHORIZE_RESULT AuthorizeSubject(LicenseModel model, String sSubject, LicenseType licType, out DBLicKey retKey)
        {

            using (var conn = new OdbcConnection(_sConn))
            {
                try
                {
                    conn.Open();
                }
                catch
                {
                    retKey = null;
                    return AUTHORIZE_RESULT.ERROR;
                }
                return AuthorizeSubject(model, sSubject, licType, out retKey, conn);
            }

        }



        /// <summary>
        /// Machine licences ignore the given subject and use the local machine name. For concurrent
        /// licences, seats idle for more than 6 minutes are swept first.
        /// </summary>
        public AUTHORIZE_RESULT AuthorizeSubject(LicenseModel model, String sSubject, LicenseType licType, out DBLicKey retKey, OdbcConnection conn)
        {
            retKey = null;

            if (licType == LicenseType.MACHINE)
            {
                var name = System.Environment.MachineName;
                sSubject = name;
                 
            }
            else if (licType == LicenseType.CONCURENT)
            {
                DisposeExpiredLicenseKeys(6, this._dbType,conn);
            }

            List<String> lstAllSN;

            // DMS checks every serial. Named and machine checks list only serials already seated
            // for the subject in LICUSER. Concurrent checks list every serial in LIC.
            if (model == LicenseModel.DMS)
            {
                lstAllSN = GetAllSN(null, true, conn);
            }
            else
            {
                lstAllSN = GetAllSN(sSubject, LicenseType.CONCURENT != licType, conn);
            }

            // Serials whose decoded model or type differ from the request are skipped. The first
            // serial that validates as already used, or that validates and takes a new seat, wins.
            foreach (String sSN in lstAllSN)
            {
                LicKeyData keydata = LicKeyData.ReadSNKeyData(sSN,_SysSnKey);
                if (keydata.LicModel != model || keydata.LicType != licType)
                    continue;

                DBLicKey key = GetDBKey(keydata, sSN, _SysSnKey, conn);
                if (null != key)
                {
                    VALIDATION_RESULT res = ValidateDBKey(key, sSubject);

                    if (VALIDATION_RESULT.KEY_ALREADY_USED == res)
                    {
                        // A concurrent seat already held by the subject is deleted and inserted
                        // again.
                        if (LicenseType.CONCURENT == key.KeyData.LicType)
                            if(DisposeLicenseKeyFromSubject(sSN, sSubject, conn))
                                AssignLicenseKeyToSubject(sSN, sSubject, conn);

                        retKey = key;
                        return AUTHORIZE_RESULT.OK;
                    }

                    if (VALIDATION_RESULT.KEY_VALID == res && AssignLicenseKeyToSubject(sSN, sSubject, conn))
                    {
                        retKey = key;
                        return AUTHORIZE_RESULT.OK;
                    }
                }
            }
            return AUTHORIZE_RESULT.NO_LIZENZ;
        }

        /// <summary>
        /// Collects every machine licence of the given model, with no seat or count checks.
        /// Unactivated keys are dropped once their trial days are exceeded or when the database
        /// time can't be read.
        /// </summary>
        public DBLicKey[] GetValidMaschineLicense(LicenseModel model, OdbcConnection conn)
        {
            var keys = new List<DBLicKey>();
            List<String> lstAllSN = GetAllSN(null, true, conn);
            foreach (String sSN in lstAllSN)
            {
                LicKeyData keydata = LicKeyData.ReadSNKeyData(sSN, _SysSnKey);

                if (keydata.LicModel != model || keydata.LicType != LicenseType.MACHINE)
                    continue;

                DBLicKey key = GetDBKey(keydata, sSN, _SysSnKey, conn);
                if (null != key)
                {
                    if (!key.Aktivated)
                    {
                        DateTime? now = CDbFunctions.GetDBTime(_dbType, _sConn);
                        if (!now.HasValue)
                            continue;
                        if ((now.Value - key.InsertTime).Days > key.KeyData.DayCount)
                            continue;
                    }
                    keys.Add(key);
                }
            }
            return keys.ToArray();
        }

        public static List<String> GetAllSN(bool bOnlyNamed, OdbcConnection conn)
        {
            return GetAllSN(null, bOnlyNamed, conn);
        }
        /// <summary>
        /// Reads all serials from LIC unless bOnlyNamed is set and a subject is given. In that
        /// case, it reads the distinct serials seated for that subject in LICUSER. For example,
        /// (null, true) still lists every serial in LIC.
        /// </summary>
        public static List<String> GetAllSN(String sSubject, bool bOnlyNamed, OdbcConnection conn)
        {

            OdbcCommand cmd;
            if (!bOnlyNamed || String.IsNullOrEmpty(sSubject))
            {
                cmd = new OdbcCommand("select SN from LIC", conn);
            }
            else
            {
                string commandText = "select distinct SN from LICUSER";
                if (!String.IsNullOrEmpty(sSubject))
                {
                    commandText = "select distinct SN from LICUSER";
                    commandText += " where KENNUNG=?";
                    cmd = new OdbcCommand(commandText, conn);
                    cmd.Parameters.AddWithValue("", sSubject);
                }
                else
                {
                    cmd = new OdbcCommand(commandText, conn);
                }
            }
            List<String> retVal = new List<String>();
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                retVal.Add(reader["SN"].ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Unlike AuthorizeSubject, a failure to open the connection is not caught here and
        /// propagates to the caller.
        /// </summary>
        public AUTHORIZE_RESULT AuthorizeUser(LicenseModel model, String sUserKuerzel, out DBLicKey retKey)
        {
            using (var conn = new OdbcConnection(_sConn))
            {
                conn.Open();
                return AuthorizeUser(model, sUserKuerzel, out retKey, conn);
            }
        }

        /// <summary>
        /// Tries machine, then named, then concurrent licences, and returns the first OK. The
        /// concurrent attempt's result, including NO_LIZENZ, is returned as is.
        /// </summary>
        public AUTHORIZE_RESULT AuthorizeUser(LicenseModel model, String sUserKuerzel, out DBLicKey retKey, OdbcConnection con)
        {
            AUTHORIZE_RESULT retVal = AuthorizeSubject(model, sUserKuerzel, LicenseType.MACHINE, out retKey, con);
            if (AUTHORIZE_RESULT.OK == retVal)
            {
                    return retVal;
            }
            retVal = AuthorizeSubject(model, sUserKuerzel, LicenseType.NAMED, out retKey, con);
            
            if (AUTHORIZE_RESULT.OK == retVal)
            {
                    return retVal;
            }
            return AuthorizeSubject(model, sUserKuerzel, LicenseType.CONCURENT, out retKey, con);
        }
    }
}
