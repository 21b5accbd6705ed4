/*
 * Reads and writes rows of the SYS_SERVER table through ODBC and maps each row to a ServerInfo,
 * and validates ServerInfo values against fixed length and presence rules. Create and Update first
 * run CheckParametr, then query by NAME or SERVER_ID before writing, and report failures by
 * setting Error on the returned object instead of throwing; GetById, GetByType, GetAllByType and
 * GetUnfinishedJobsCount let exceptions reach the caller. SetLastResponse and ResetLastResponse
 * write the LAST_RESPONSE timestamp, and CheckIfServerIsAvailable compares that stored value with
 * the database clock. ServerInfos is an observable list that, when given a connection, turns Add
 * into Server.Create and Remove into Server.Delete and collects their errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

using UAManagement.Context;
using UAManagement.Helpers;

namespace UAManagement.Server
{
    /// <summary>
    /// Every member is static and receives the connection from the caller, so the caller owns its
    /// lifetime; some methods open a closed connection, but none of them closes a connection it was
    /// given.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Passes a null id, so the other overload generates a new GUID for the row.
        /// </summary>
        public static ServerInfo Create(string sName, string sBeschreibung, string sHost, int nPort, int nArt,
        string sFingerAbdruck, bool bSecurity, OdbcConnection con)
        {
            return Create(null, sName, sBeschreibung, sHost, nPort, nArt,
        sFingerAbdruck, bSecurity, con);
        }

        /// <summary>
        /// Fills in the id, validates the arguments, checks for a row with the same NAME and then
        /// inserts. The returned ServerInfo has Error set on failure; on success it carries the
        /// stored values.
        /// </summary>
        public static ServerInfo Create(string sGUID, string sName, string sBeschreibung, string sHost, int nPort, int nArt,
            string sFingerAbdruck, bool bSecurity, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sGUID))
            {
                // Format "N" gives 32 hex digits with no hyphens, which stays within the
                // 64-character ID limit enforced by CheckServerInfo.
                sGUID = Guid.NewGuid().ToString("N");
            }

            // The object built by CheckParametr becomes the result; at this point only its Error
            // may be set.
            ServerInfo serverCreateInfo = CheckParametr(sGUID, sName, sBeschreibung, sHost, sFingerAbdruck, con);
            if (serverCreateInfo.Error == null)
            {
                // The same command object is reused for the insert further down.
                OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_SERVER where NAME = ?", con);
                cmd.Parameters.AddWithValue("", sName);

                try
                {
                    // The connection is opened here if needed and is left open when the method
                    // returns.
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    int nCount = -1;
                    // ExecuteScalar may return any numeric type the driver chooses; going through
                    // ToString and TryParse accepts all of them. If the value can't be parsed,
                    // nCount becomes 0, no duplicate error is raised and the insert goes ahead.
                    object oResult = cmd.ExecuteScalar();
                    if (oResult != null)
                    {
                        if (int.TryParse(oResult.ToString(), out nCount))
                        {
                            // Only a count of exactly 1 sets the duplicate error.
                            if (nCount == 1)
                            {
                                serverCreateInfo.Error = new CManageError(string.Format("Die ServerInfo '{0}' existiert schon.", sName));
                            }
                        }
                    }

                    if (serverCreateInfo.Error == null)
                    {
                        if (string.IsNullOrEmpty(sGUID))
                        {
                            sGUID = Guid.NewGuid().ToString("N");
                        }

                        // The fields are copied only after the duplicate check, so a failed call
                        // returns an object whose only set member is Error.
                        serverCreateInfo.ID = sGUID;
                        serverCreateInfo.NAME = sName;
                        serverCreateInfo.BESCHR = sBeschreibung;
                        serverCreateInfo.HOST = sHost;
                        serverCreateInfo.PORT = nPort;
                        serverCreateInfo.ART = nArt;
                        serverCreateInfo.FINGERABDRUCK = sFingerAbdruck;
                        serverCreateInfo.SECURITY = bSecurity;

                        // The select's NAME parameter must be removed first. ODBC binds ? markers
                        // by position, so a leftover parameter would shift every value in the
                        // insert.
                        cmd.Parameters.Clear();
                        cmd.CommandText = @"insert into SYS_SERVER (SERVER_ID, HOST, PORT, NAME, BESCHR, FINGERABDRUCK, ART ,SECURITY)
values (?,?,?,?,?,?,?,?)";

                        // The order of these AddWithValue calls must match the column list:
                        // SERVER_ID, HOST, PORT, NAME, BESCHR, FINGERABDRUCK, ART, SECURITY.
                        cmd.Parameters.AddWithValue("", serverCreateInfo.ID);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.HOST);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.PORT);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.NAME);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.BESCHR);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.FINGERABDRUCK);
                        cmd.Parameters.AddWithValue("", serverCreateInfo.ART);
                        // SECURITY is stored as the integer 1 or 0. The readers map the value 1
                        // back to true.
                        cmd.Parameters.AddWithValue("", serverCreateInfo.SECURITY ? 1 : 0);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // An exception from opening, counting or inserting becomes the Error, with the
                    // exception message placed on a new line after the fixed text.
                    serverCreateInfo.Error = new CManageError(string.Format("ServerInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
                }
            }
            return serverCreateInfo;
        }

        /// <summary>
        /// Does not open the connection, so con must already be open. An unknown id gives a
        /// ServerInfo whose Error is set and whose other fields stay at their defaults (null
        /// strings, 0, false).
        /// </summary>
        public static ServerInfo GetById(string sServerId, OdbcConnection con)
        {
            ServerInfo serverInfo = new ServerInfo();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_SERVER where SERVER_ID=?";
            cmd.Parameters.AddWithValue("", sServerId);
            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                serverInfo.ID = dr["SERVER_ID"].ToString();
                // Direct int casts need the column value boxed as Int32. A DBNull or another
                // numeric type throws InvalidCastException, which leaves this method.
                serverInfo.ART = (int)dr["ART"];
                serverInfo.BESCHR = dr["BESCHR"].ToString();
                serverInfo.FINGERABDRUCK = dr["FINGERABDRUCK"].ToString();
                serverInfo.HOST = dr["HOST"].ToString();
                serverInfo.NAME = dr["NAME"].ToString();
                serverInfo.PORT = (int)dr["PORT"];
                serverInfo.USRNAME = dr["USRNAME"].ToString();
                serverInfo.PASSWD = dr["PASSWD"].ToString();
                // Kept as an int, not a bool; SetServerClientCredentials writes 1 or 0 here.
                serverInfo.ValidateClientWithChainTrust = (int)dr["ValidateClientWithChainTrust"];
                int nSec = 0;

                nSec = (int)dr["SECURITY"];

                // Only the value 1 maps to true. For example, SECURITY = 2 gives false.
                serverInfo.SECURITY = (nSec == 1 ? 1 : 0) != 0;

                // LAST_RESPONSE stays null when the column is NULL.
                if (dr["LAST_RESPONSE"] != DBNull.Value)
                {
                    serverInfo.LAST_RESPONSE = (DateTime)dr["LAST_RESPONSE"];
                }
            }
            else
            {
                serverInfo.Error = new CManageError("Für diesen ServerTyp ist kein Eintrag vorhanden. Benutze Standardwerte.");
            }
            if ((dr != null) && (dr.IsClosed == false))
            {
                dr.Close();
            }

            return serverInfo;
        }

        /// <summary>
        /// Writes 1900-01-01 instead of NULL; CheckIfServerIsAvailable treats exactly that value as
        /// not available. Returns false only when an exception occurs, so an unknown id still
        /// returns true.
        /// </summary>
        public static bool ResetLastResponse(string sServerId, OdbcConnection con)
        {
            ServerInfo serverInfo = new ServerInfo();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"update SYS_SERVER set LAST_RESPONSE = ? where SERVER_ID=?";
            cmd.Parameters.AddWithValue("", new DateTime(1900, 1, 1));
            cmd.Parameters.AddWithValue("", sServerId);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the number of affected rows. Both an unknown id and any exception yield 0, so
        /// the caller can't tell them apart. The connection must already be open.
        /// </summary>
        public static int SetLastResponse(string sServerId, DateTime dt, OdbcConnection con)
        {
            int nResult = 0;
            ServerInfo serverInfo = new ServerInfo();
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"update SYS_SERVER set LAST_RESPONSE = ? where SERVER_ID=?";
            cmd.Parameters.AddWithValue("", dt);
            cmd.Parameters.AddWithValue("", sServerId);

            try
            {
                nResult = cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return 0;
            }
            return nResult;
        }

        /// <summary>
        /// Returns every row whose ART equals the integer value of type, or an empty array if there
        /// are none. Exceptions from the reader or the casts are not caught.
        /// </summary>
        public static ServerInfo[] GetAllByType(WCFServerType type, OdbcConnection con)
        {
            List<ServerInfo> liServerInfos = new List<ServerInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_SERVER where ART=?";
            cmd.Parameters.AddWithValue("", ((int)type));

            OdbcDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                int nSec = 0;

                nSec = (int)dr["SECURITY"];
                // Nullable, so a NULL column stays null in the object initializer below.
                DateTime? dt = null;
                if (dr["LAST_RESPONSE"] != DBNull.Value)
                {
                    dt = (DateTime)dr["LAST_RESPONSE"];
                }

                liServerInfos.Add(new UAManagement.Server.ServerInfo()
                {
                    ID = dr["SERVER_ID"].ToString(),
                    ART = (int)dr["ART"],
                    BESCHR = dr["BESCHR"].ToString(),
                    FINGERABDRUCK = dr["FINGERABDRUCK"].ToString(),
                    HOST = dr["HOST"].ToString(),
                    NAME = dr["NAME"].ToString(),
                    PORT = (int)dr["PORT"],
                    SECURITY = (nSec == 1 ? 1 : 0) != 0,
                    LAST_RESPONSE = dt,
                    USRNAME = dr["USRNAME"].ToString(),
                    PASSWD = dr["PASSWD"].ToString(),
                    ValidateClientWithChainTrust = (int)dr["ValidateClientWithChainTrust"]
                });

            }
            if ((dr != null) && (dr.IsClosed == false))
            {
                dr.Close();
            }
            return liServerInfos.ToArray();
        }

        /// <summary>
        /// Runs the same query as GetAllByType but keeps only the first row read. There is no ORDER
        /// BY, so when several rows share the ART value, the database decides which one comes back.
        /// </summary>
        public static ServerInfo GetByType(WCFServerType type, OdbcConnection con)
        {
            ServerInfo serverInfo = new ServerInfo();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_SERVER where ART=?";
            cmd.Parameters.AddWithValue("", ((int)type));

            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                serverInfo.ID = dr["SERVER_ID"].ToString();
                serverInfo.ART = (int)dr["ART"];
                serverInfo.BESCHR = dr["BESCHR"].ToString();
                serverInfo.FINGERABDRUCK = dr["FINGERABDRUCK"].ToString();
                serverInfo.HOST = dr["HOST"].ToString();
                serverInfo.NAME = dr["NAME"].ToString();
                serverInfo.PORT = (int)dr["PORT"];
                serverInfo.USRNAME = dr["USRNAME"].ToString();
                serverInfo.PASSWD = dr["PASSWD"].ToString();
                serverInfo.ValidateClientWithChainTrust = (int)dr["ValidateClientWithChainTrust"];
                int nSec = 0;

                nSec = (int)dr["SECURITY"];

                serverInfo.SECURITY = (nSec == 1 ? 1 : 0) != 0;

                if (dr["LAST_RESPONSE"] != DBNull.Value)
                {
                    serverInfo.LAST_RESPONSE = (DateTime?)dr["LAST_RESPONSE"];
                }
            }
            else
            {
                // No row for this ART: Error is set and every other field keeps its default.
                serverInfo.Error = new CManageError("Für diesen ServerTyp ist kein Eintrag vorhanden. Benutze Standardwerte.");
            }
            if ((dr != null) && (dr.IsClosed == false))
            {
                dr.Close();
            }

            return serverInfo;
        }

        /// <summary>
        /// The values are distinct powers of two, but each check method returns a single value,
        /// never a combination. Each alias below has the same numeric value as its original name,
        /// so the two compare equal.
        /// </summary>
        public enum CheckServerInfoResult
        {
            OK = 1,
            ID_EMPTY = 2,
            ID_TOOLONG = 4,
            NAME_EMPTY = 8,
            NAME_TOOLONG = 16,
            BESCHR_TOOLONG = 32,
            HOST_EMPTY = 64,
            HOST_TOOLONG = 128,
            PORT_IS_ZERO = 256,
            ART_IS_ZERO = 512,
            FINGERABDR_EMPTY = 1024,
            FINGERABDR_TOOLONG = 2048,
            // Added for callers that use these names.
            None = OK,
            BeschreibungTooLong = BESCHR_TOOLONG,
            PortIllegal = PORT_IS_ZERO,
            ArtNotSelected = ART_IS_ZERO,
            FingerAbdruckEmpty = FINGERABDR_EMPTY,
            FingerAbdruckTooLong = FINGERABDR_TOOLONG,
            NameEmpty = NAME_EMPTY,
            NameTooLong = NAME_TOOLONG,
            HostEmpty = HOST_EMPTY,
            HostTooLong = HOST_TOOLONG
        }

        /// <summary>
        /// Tests the fields in a fixed order and returns only the first failure. For example, an
        /// empty NAME together with PORT 0 gives NAME_EMPTY. NAME and HOST must have 1 to 255
        /// characters, and BESCHR may be empty but not longer than 255.
        /// </summary>
        public static CheckServerInfoResult CheckServerInfoWithoutId(ServerInfo serverInfo)
        {
            CheckServerInfoResult result = CheckServerInfoResult.OK;

            if (string.IsNullOrEmpty(serverInfo.NAME))
            {
                result = CheckServerInfoResult.NAME_EMPTY;
            }
            else if (serverInfo.NAME.Length > 255)
            {
                result = CheckServerInfoResult.NAME_TOOLONG;
            }

            else if (string.IsNullOrEmpty(serverInfo.HOST))
            {
                result = CheckServerInfoResult.HOST_EMPTY;
            }
            else if (serverInfo.HOST.Length > 255)
            {
                result = CheckServerInfoResult.HOST_TOOLONG;
            }

            else if (string.IsNullOrEmpty(serverInfo.BESCHR) == false && serverInfo.BESCHR.Length > 255)
            {
                result = CheckServerInfoResult.BESCHR_TOOLONG;
            }

            else if (serverInfo.PORT == 0)
            {
                // PORT is only compared with zero, so any nonzero value passes, including a
                // negative one.
                result = CheckServerInfoResult.PORT_IS_ZERO;
            }

            else if (serverInfo.ART == 0)
            {
                result = CheckServerInfoResult.ART_IS_ZERO;
            }

            else if (string.IsNullOrEmpty(serverInfo.FINGERABDRUCK) && serverInfo.SECURITY == true)
            {
                // FINGERABDRUCK is required only when SECURITY is true; otherwise an empty value
                // is accepted.
                result = CheckServerInfoResult.FINGERABDR_EMPTY;
            }

            else if (string.IsNullOrEmpty(serverInfo.FINGERABDRUCK) == false && serverInfo.FINGERABDRUCK.Length > 255)
            {
                result = CheckServerInfoResult.FINGERABDR_TOOLONG;
            }

            return result;
        }

        /// <summary>
        /// Adds the ID rules (not empty, at most 64 characters) before the other checks. A
        /// 32-character id from Guid "N" passes and moves on to CheckServerInfoWithoutId.
        /// </summary>
        public static CheckServerInfoResult CheckServerInfo(ServerInfo serverInfo)
        {
            CheckServerInfoResult result = CheckServerInfoResult.OK;

            if (string.IsNullOrEmpty(serverInfo.ID))
            {
                result = CheckServerInfoResult.ID_EMPTY;
            }
            else if (serverInfo.ID.Length > 64)
            {
                result = CheckServerInfoResult.ID_TOOLONG;
            }
            else
            {
                result = CheckServerInfoWithoutId(serverInfo);
            }

            return result;
        }

        /// <summary>
        /// Checks only HOST, PORT, ART and the SECURITY/FINGERABDRUCK pair. There is no NAME check
        /// and no length limit.
        /// </summary>
        public static CheckServerInfoResult CheckSrvConnectionInfo(ServerInfo serverInfo)
        {
            CheckServerInfoResult result = CheckServerInfoResult.OK;

            if (string.IsNullOrEmpty(serverInfo.HOST))
            {
                result = CheckServerInfoResult.HOST_EMPTY;
            }

            else if (serverInfo.PORT == 0)
            {
                result = CheckServerInfoResult.PORT_IS_ZERO;
            }

            else if (serverInfo.ART == 0)
            {
                result = CheckServerInfoResult.ART_IS_ZERO;
            }

            else if (string.IsNullOrEmpty(serverInfo.FINGERABDRUCK) && serverInfo.SECURITY == true)
            {
                result = CheckServerInfoResult.FINGERABDR_EMPTY;
            }

            return result;
        }

        /// <summary>
        /// ERROR is the starting value, and it is returned whenever no count could be read.
        /// </summary>
        public enum ServerNameDBExistResult
        {
            YES = 1,
            NO = 2,
            ERROR = -1000
        }

        /// <summary>
        /// Returns YES for any count above zero and NO for zero. It returns ERROR when the query
        /// throws (the empty catch swallows the exception) or when the result is null or can't be
        /// parsed.
        /// </summary>
        public static ServerNameDBExistResult IsServerNameDBExist(string sName, OdbcConnection con)
        {
            ServerNameDBExistResult result = ServerNameDBExistResult.ERROR;
            OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_SERVER where NAME = ?", con);
            cmd.Parameters.AddWithValue("", sName);

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                object oResult = cmd.ExecuteScalar();
                int nCount = -1;

                if (oResult != null)
                {
                    if (int.TryParse(oResult.ToString(), out nCount))
                    {
                        if (nCount > 0)
                        {
                            result = ServerNameDBExistResult.YES;
                        }
                        else
                        {
                            result = ServerNameDBExistResult.NO;
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Builds a new ServerInfo whose only possibly set member is Error. The ID check doesn't
        /// return, so a later failing check replaces its message; if no later check fails, the ID
        /// message is what the caller sees.
        /// </summary>
        private static ServerInfo CheckParametr(string sGuid, string sName, string sBeschreibung, string sHost, string sFingerAbdruck,
        OdbcConnection con)
        {
            ServerInfo serverCreateInfo = new ServerInfo();

            if (string.IsNullOrEmpty(sGuid))
            {
                serverCreateInfo.Error = new CManageError("Der Parameter ID ist ungültig.");
            }

            if (con == null)
            {
                serverCreateInfo.Error = new CManageError("Der Parameter con ist null.");
                return serverCreateInfo;
            }

            // sName must have 1 to 255 characters. For example, a 256-character name fails here.
            if (string.IsNullOrEmpty(sName) || (string.IsNullOrEmpty(sName) == false && sName.Length > 255))
            {
                serverCreateInfo.Error = new CManageError("Der Parameter sName ist ungültig.");
                return serverCreateInfo;
            }

            if (string.IsNullOrEmpty(sHost) || (string.IsNullOrEmpty(sHost) == false && sHost.Length > 255))
            {
                serverCreateInfo.Error = new CManageError("Der Parameter sHost ist ungültig.");
                return serverCreateInfo;
            }

            // BESCHR and FINGERABDRUCK are optional here and only have a length limit. SECURITY is
            // not considered, unlike in CheckServerInfoWithoutId.
            if (string.IsNullOrEmpty(sBeschreibung) == false && sBeschreibung.Length > 255)
            {
                serverCreateInfo.Error = new CManageError("Der Parameter sBeschreibung ist ungültig.");
                return serverCreateInfo;
            }

            if (string.IsNullOrEmpty(sFingerAbdruck) == false && sFingerAbdruck.Length > 255)
            {
                serverCreateInfo.Error = new CManageError("Der Parameter sFingerAbdruck ist ungültig.");
                return serverCreateInfo;
            }

            return serverCreateInfo;
        }

        /// <summary>
        /// Counts the SYS_DMS_JOBS rows for the server with Status = 1. A null or unparseable
        /// scalar gives 0, and exceptions reach the caller.
        /// </summary>
        public static int GetUnfinishedJobsCount(string sServerId, OdbcConnection con)
        {
            int nResult = 0;

            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            // The using block disposes the command even if ExecuteScalar throws.
            using (OdbcCommand cmdJobs = new OdbcCommand("", con))
            {
                cmdJobs.CommandText = "select Count(*) as anzahl from SYS_DMS_JOBS where SERVER_ID=? and Status = 1";
                cmdJobs.Parameters.AddWithValue("", sServerId);

                object oCount = cmdJobs.ExecuteScalar();

                int nCount = 0;

                if (oCount != null && int.TryParse(oCount.ToString(), out nCount))
                {
                    nResult = nCount;
                }
            }

            return nResult;
        }

        /// <summary>
        /// A blank or whitespace-only password changes only ValidateClientWithChainTrust and leaves
        /// PASSWD and USRNAME as they are. Otherwise PASSWD, the flag and a fixed USRNAME of
        /// "jobclient" are written together.
        /// </summary>
        public static ServerInfo SetServerClientCredentials(string sJobServerId, string sPasswd, bool bValidateCert, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            OdbcCommand cmd = new OdbcCommand("", con);

            if (string.IsNullOrWhiteSpace(sPasswd))
            {
                // only update ValidateClientWithChainTrust when Passwd is empty
                cmd.CommandText = "update SYS_SERVER set ValidateClientWithChainTrust=? where SERVER_ID=?";
                int nValidateCertificates = bValidateCert ? 1 : 0;
                cmd.Parameters.AddWithValue("", nValidateCertificates);
            }
            else
            {
                string sEncryptedPasswd = string.Empty;
                Blowfish Bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                // The Encrypt output is what gets stored, and GetById later returns that stored
                // value in PASSWD.
                sEncryptedPasswd = Bf.Encrypt(sPasswd);

                cmd.CommandText = "update SYS_SERVER set PASSWD=?, ValidateClientWithChainTrust=?, USRNAME=? where SERVER_ID=?";
                cmd.Parameters.AddWithValue("", sEncryptedPasswd);
                int nValidateCertificates = bValidateCert ? 1 : 0;
                cmd.Parameters.AddWithValue("", nValidateCertificates);
                cmd.Parameters.AddWithValue("", "jobclient");
            }

            // SERVER_ID is the last ? in both statements, so it is added after the branch-specific
            // parameters.
            cmd.Parameters.AddWithValue("", sJobServerId);
            int nAffRows = cmd.ExecuteNonQuery();
            // No matching row returns null rather than a ServerInfo with Error, so callers must
            // check for null.
            if (nAffRows == 0)
            {
                return null;
            }

            // Re-reads the row so the caller sees the stored values, including the PASSWD written
            // above.
            return GetById(sJobServerId, con);
        }

        /// <summary>
        /// Validates, confirms the row exists by reading it, then writes the caller's values for
        /// HOST, PORT, BESCHR, FINGERABDRUCK, ART, SECURITY, NAME, ValidateClientWithChainTrust and
        /// PASSWD. USRNAME is copied into the returned object but is not in the update statement,
        /// so the stored USRNAME does not change.
        /// </summary>
        public static ServerInfo Update(ServerInfo serverInfo, OdbcConnection con)
        {
            ServerInfo updateServerInfo = CheckParametr(serverInfo.ID, serverInfo.NAME, serverInfo.BESCHR, serverInfo.HOST,
                serverInfo.FINGERABDRUCK, con);

            if (updateServerInfo.Error == null)
            {
                OdbcCommand cmd = new OdbcCommand("select * from SYS_SERVER where SERVER_ID = ?", con);
                cmd.Parameters.AddWithValue("", serverInfo.ID);

                OdbcDataReader rd = null;
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // The reader runs on the same command, so it is closed before that command is
                    // reused for the update.
                    rd = cmd.ExecuteReader();
                    if (rd.Read())
                    {
                        updateServerInfo.ID = rd["SERVER_ID"].ToString();
                        updateServerInfo.NAME = serverInfo.NAME;

                        int nHelp = 0;

                        // A NULL or unparseable PORT becomes 0; ART follows the same rule below.
                        updateServerInfo.PORT = !rd.IsDBNull(rd.GetOrdinal("PORT")) && int.TryParse(rd["PORT"].ToString(), out nHelp) ? nHelp : 0;
                        updateServerInfo.BESCHR = rd["BESCHR"].ToString();
                        updateServerInfo.FINGERABDRUCK = rd["FINGERABDRUCK"].ToString();
                        updateServerInfo.ART = !rd.IsDBNull(rd.GetOrdinal("ART")) && int.TryParse(rd["ART"].ToString(), out nHelp) ? nHelp : 0;
                        updateServerInfo.SECURITY = !rd.IsDBNull(rd.GetOrdinal("SECURITY")) && rd["SECURITY"].ToString() == "1" ? true : false;
                        updateServerInfo.PASSWD = rd["PASSWD"].ToString();
                        updateServerInfo.USRNAME = rd["USRNAME"].ToString();
                        // A direct cast; a NULL here throws, the catch below turns that into
                        // Error, and nothing is updated.
                        updateServerInfo.ValidateClientWithChainTrust = (int)rd["ValidateClientWithChainTrust"];
                    }
                    else
                    {
                        // An unknown id sets Error, and the update below is skipped.
                        updateServerInfo.Error = new CManageError(string.Format("Die Server '{0} ({1})' existiert nicht.", serverInfo.ID, serverInfo.NAME));
                    }
                    rd.Close();

                    if (updateServerInfo.Error == null)
                    {
                        updateServerInfo.HOST = serverInfo.HOST;
                        updateServerInfo.PORT = serverInfo.PORT;
                        updateServerInfo.BESCHR = serverInfo.BESCHR;
                        updateServerInfo.FINGERABDRUCK = serverInfo.FINGERABDRUCK;
                        updateServerInfo.ART = serverInfo.ART;
                        updateServerInfo.SECURITY = serverInfo.SECURITY;
                        updateServerInfo.NAME = serverInfo.NAME;
                        updateServerInfo.USRNAME = serverInfo.USRNAME;
                        updateServerInfo.PASSWD = serverInfo.PASSWD;
                        updateServerInfo.ValidateClientWithChainTrust = serverInfo.ValidateClientWithChainTrust;

                        cmd.Parameters.Clear();
                        // The parameters must follow this ? order, with SERVER_ID last.
                        cmd.CommandText = @"update SYS_SERVER set HOST = ?, PORT = ?, BESCHR = ?, FINGERABDRUCK =? , ART = ? ,SECURITY = ?, NAME=?, ValidateClientWithChainTrust=?, PASSWD=? where SERVER_ID =?";

                        cmd.Parameters.AddWithValue("", updateServerInfo.HOST);
                        cmd.Parameters.AddWithValue("", updateServerInfo.PORT);
                        cmd.Parameters.AddWithValue("", updateServerInfo.BESCHR);
                        cmd.Parameters.AddWithValue("", updateServerInfo.FINGERABDRUCK);
                        cmd.Parameters.AddWithValue("", updateServerInfo.ART);
                        cmd.Parameters.AddWithValue("", updateServerInfo.SECURITY ? 1 : 0);
                        cmd.Parameters.AddWithValue("", updateServerInfo.NAME);
                        cmd.Parameters.AddWithValue("", updateServerInfo.ValidateClientWithChainTrust);
                        cmd.Parameters.AddWithValue("", updateServerInfo.PASSWD);
                        cmd.Parameters.AddWithValue("", serverInfo.ID);

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from opening, reading or updating become Error, with the
                    // exception message on a new line.
                    updateServerInfo.Error = new CManageError(string.Format("ServerInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
                }
                finally
                {
                    // Closes the reader if an exception was thrown while it was still open.
                    if ((rd != null) && (rd.IsClosed == false))
                    {
                        rd.Close();
                    }
                }
            }

            return updateServerInfo;
        }

        /// <summary>
        /// Returns null on success, otherwise a CManageError. Only SYS_SERVER is touched. If the
        /// existence count is null or can't be parsed, the delete is still run.
        /// </summary>
        public static CManageError Delete(string sServerId, OdbcConnection con)
        {
            CManageError result = null;

            if (con == null)
            {
                result = new CManageError("Der Parameter con ist null.");
                return result;
            }

            // Rejects whitespace-only ids as well as empty ones.
            if (string.IsNullOrWhiteSpace(sServerId))
            {
                result = new CManageError("Der Parameter sServerId ist ungültig.");
                return result;
            }

            OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_SERVER where SERVER_ID = ?", con);
            cmd.Parameters.AddWithValue("", sServerId);

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                object oResult = cmd.ExecuteScalar();
                int nCount = -1;
                if (oResult != null)
                {
                    if (int.TryParse(oResult.ToString(), out nCount))
                    {
                        if (nCount == 0)
                        {
                            result = new CManageError(string.Format("ServerInfo mit der Id '{0}' existiert nicht.", sServerId));
                            return result;
                        }
                    }
                }

                cmd.Parameters.Clear();
                cmd.CommandText = "delete from SYS_SERVER where SERVER_ID = ?";
                cmd.Parameters.AddWithValue("", sServerId);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result = new CManageError(string.Format("ServerInfo konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.Message));
                return result;
            }

            return result;
        }

        /// <summary>
        /// Returns all rows ordered by NAME in a collection bound to con, so later Add and Remove
        /// calls on it write to the database.
        /// </summary>
        public static ServerInfos GetAll(OdbcConnection con)
        {
            return GetBySQLPostfix("order by NAME", con, true);
        }

        /// <summary>
        /// An empty name gives an Error; no match gives an empty collection with Error
        /// "SERVERINFO_NOTEXIST". Matches come back in a collection without a connection, so
        /// changes to it are not written back.
        /// </summary>
        public static ServerInfos GetByName(string sName, OdbcConnection con)
        {
            ServerInfos result = new ServerInfos(null);
            if (string.IsNullOrEmpty(sName))
            {
                result.Error = new CManageError("Der Parameter sName ist ungültig..");
                return result;
            }

            // The name is passed as a parameter and binds to the ? in the postfix.
            ServerInfos ret = GetBySQLPostfix("where NAME = ?", con, false, sName);
            if (ret.Error == null)
            {
                if (ret.Count > 0)
                {
                    return ret;
                }
                else
                {
                    result.Error = new CManageError("SERVERINFO_NOTEXIST");
                    return result;
                }
            }

            return ret;
        }

        /// <summary>
        /// sPostfix is inserted as text after the FROM clause, so values must go through
        /// parameters, in the order of the ? markers in the postfix. bAllowDbAction set to true
        /// binds the result to con and false leaves it unbound; null binds it only if rows were
        /// found, and otherwise returns the empty unbound collection.
        /// </summary>
        private static ServerInfos GetBySQLPostfix(string sPostfix, OdbcConnection con, bool? bAllowDbAction, params object[] parameters)
        {
            if (sPostfix == null)
            {
                sPostfix = string.Empty;
            }

            ServerInfos result = new ServerInfos(null);
            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }

            List<ServerInfo> liResult = new List<ServerInfo>();

            // Columns are listed by name, and each one is read by name below.
            OdbcCommand cmd = new OdbcCommand(
                string.Format(@"select SERVER_ID, HOST, NAME, PORT, BESCHR, FINGERABDRUCK, ART ,SECURITY, LAST_RESPONSE,USRNAME, PASSWD,ValidateClientWithChainTrust from SYS_SERVER {0}", sPostfix), con);
            if (parameters != null)
            {
                foreach (object oParam in parameters)
                {
                    cmd.Parameters.AddWithValue("", oParam);
                }
            }
            OdbcDataReader dr = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    int nService = 0;
                    ServerInfo serverInfo = new ServerInfo();
                    serverInfo.ID = dr["SERVER_ID"].ToString();
                    serverInfo.NAME = dr["NAME"].ToString();
                    serverInfo.HOST = dr["HOST"].ToString();
                    // nService is reused only as the TryParse output for PORT and ART.
                    serverInfo.PORT = !dr.IsDBNull(dr.GetOrdinal("PORT")) && int.TryParse(dr["PORT"].ToString(), out nService) ? nService : 0;
                    serverInfo.BESCHR = dr["BESCHR"].ToString();
                    serverInfo.FINGERABDRUCK = dr["FINGERABDRUCK"].ToString();
                    serverInfo.ART = !dr.IsDBNull(dr.GetOrdinal("ART")) && int.TryParse(dr["ART"].ToString(), out nService) ? nService : 0;
                    serverInfo.SECURITY = !dr.IsDBNull(dr.GetOrdinal("SECURITY")) && dr["SECURITY"].ToString() == "1" ? true : false;
                    serverInfo.USRNAME = dr["USRNAME"].ToString();
                    serverInfo.PASSWD = dr["PASSWD"].ToString();
                    // A NULL here throws InvalidCastException; the catch then returns an empty
                    // collection with Error, and rows read so far are dropped.
                    serverInfo.ValidateClientWithChainTrust = (int)dr["ValidateClientWithChainTrust"];

                    if (dr["LAST_RESPONSE"] != DBNull.Value)
                    {
                        serverInfo.LAST_RESPONSE = (DateTime)dr["LAST_RESPONSE"];
                    }
                    liResult.Add(serverInfo);
                }
            }
            catch (Exception ex)
            {
                // Any rows already read are discarded; the caller gets the empty collection
                // created above.
                result.Error = new CManageError(string.Format("ServerInfos kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
                return result;
            }
            finally
            {
                if ((dr != null) && (dr.IsClosed == false))
                {
                    dr.Close();
                }
            }

            if (bAllowDbAction.HasValue)
            {
                if (bAllowDbAction.Value)
                {
                    // Rows passed in through the constructor raise no CollectionChanged event, so
                    // loading them does not insert them again.
                    result = new ServerInfos(liResult, con);
                }
                else
                {
                    result = new ServerInfos(liResult, null);
                }
            }
            else
            {
                if (result.Error == null && liResult.Count > 0)
                {
                    result = new ServerInfos(liResult, con);
                }
            }

            return result;
        }

        /// <summary>
        /// Opens its own connection and reads the database time. If that time is unavailable, the
        /// server counts as available. It counts as unavailable when LAST_RESPONSE is null, equals
        /// 1900-01-01, or lies more than 600000 ms (10 minutes) before the database time. Example:
        /// LAST_RESPONSE 12:00:00 with DB time 12:10:01 gives false; with DB time 12:10:00 it gives
        /// true.
        /// </summary>
        public static bool CheckIfServerIsAvailable(ServerInfo serverInfoToCheck, CBaseSystemContext baseSystemContext)
        {
            bool bIsAvailable = true;
            // The using block closes this private connection on every return path, including the
            // early ones.
            using (OdbcConnection oCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                oCon.Open();

                // The database clock is used rather than the local one, so the comparison uses the
                // same clock source as the stored timestamp.
                DateTime? dbTime = CDbFunctions.GetDBTime(baseSystemContext.ConContext.DbType, oCon);
                DateTime DTDefaultValue = new DateTime(1900, 1, 1);
                if (dbTime.HasValue == false)
                {
                    return bIsAvailable;
                }
                else if (serverInfoToCheck.LAST_RESPONSE.HasValue == false || serverInfoToCheck.LAST_RESPONSE == DTDefaultValue || serverInfoToCheck.LAST_RESPONSE.Value.AddMilliseconds(600000d) < dbTime.Value)
                {
                    return false;
                }
                return bIsAvailable;
            }
        }
    }

    /// <summary>
    /// Carries one SYS_SERVER row plus Error. The Server methods fill it from readers and write its
    /// fields back in the same positional order.
    /// </summary>
    public class ServerInfo : IManageInfo
    {
        public string ID { get; set; }

        public string HOST { get; set; }

        public int PORT { get; set; }

        public string NAME { get; set; }

        public string BESCHR { get; set; }

        public string FINGERABDRUCK { get; set; }

        public int ART { get; set; }

        public bool SECURITY { get; set; }

        /// <summary>
        /// Null when the column is NULL; ResetLastResponse sets it to 1900-01-01.
        /// </summary>
        public DateTime? LAST_RESPONSE { get; set; }

        public string USRNAME { get; set; }

        public string PASSWD { get; set; }

        public int ValidateClientWithChainTrust { get; set; }

        /// <summary>
        /// Null means the operation that produced this object succeeded.
        /// </summary>
        public CManageError Error
        {
            get;
            set;
        }
    }

    /// <summary>
    /// An observable list of ServerInfo. When built with a non-null connection, Add calls
    /// Server.Create and Remove calls Server.Delete for each item; other change kinds do nothing in
    /// the database. Failures accumulate in Error instead of throwing.
    /// </summary>
    public class ServerInfos : System.Collections.ObjectModel.ObservableCollection<ServerInfo>, IManageInfo
    {
        /// <summary>
        /// Null means changes stay in memory only.
        /// </summary>
        private OdbcConnection _con;
        private bool _bIsDbActionAllowed = false;
        /// <summary>
        /// Creates an empty collection; a non-null connection makes later Add and Remove calls
        /// write to the database.
        /// </summary>
        public ServerInfos(OdbcConnection con)
        {
            _con = con;
            if (_con != null)
            {
                this.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ServerInfos_CollectionChanged);
                _bIsDbActionAllowed = true;
            }
        }

        /// <summary>
        /// Opens the connection only if it is closed, and closes it at the end only in that case,
        /// so a connection the caller already opened stays open.
        /// </summary>
        private void ServerInfos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_con == null)
            {
                return;
            }

            bool bOpened = false;
            if (_con.State != ConnectionState.Open)
            {
                _con.Open();
                bOpened = true;
            }

            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (ServerInfo newItem in e.NewItems)
                    {
                        if (string.IsNullOrEmpty(newItem.ID))
                        {
                            // The id is assigned before Create, so the item carries the same id as
                            // the inserted row.
                            newItem.ID = System.Guid.NewGuid().ToString("N");
                        }

                        ServerInfo create = Server.Create(newItem.ID, newItem.NAME, newItem.BESCHR, newItem.HOST,
                        newItem.PORT, newItem.ART, newItem.FINGERABDRUCK, newItem.SECURITY, _con);

                        // Error messages are appended on new lines, so after two failed adds Error
                        // holds both messages. A failed item still stays in the collection.
                        if (create.Error != null)
                        {
                            if (this.Error != null)
                            {
                                this.Error.ErrorMsg += string.Format("{0}{1}", Environment.NewLine, create.Error.ErrorMsg);
                            }
                            else
                            {
                                this.Error = create.Error;
                            }
                        }
                        else
                        {
                            // create.ID equals newItem.ID because that id was passed in, and
                            // FINGERABDRUCK is the value just inserted.
                            newItem.ID = create.ID;
                            newItem.FINGERABDRUCK = create.FINGERABDRUCK;
                        }
                    }
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (var oldItem in e.OldItems)
                    {
                        // Deletes by ID. If the delete fails, the item is still gone from the
                        // collection but its row remains.
                        var cmErr = UAManagement.Server.Server.Delete(((ServerInfo)oldItem).ID, _con);
                        if (cmErr != null)
                        {
                            if (this.Error != null)
                            {
                                this.Error.ErrorMsg += string.Format("{0}{1}", Environment.NewLine, cmErr.ErrorMsg);
                            }
                            else
                            {
                                this.Error = cmErr;
                            }
                        }
                    }
                    break;

                // Reset, raised for example by Clear, deletes nothing, just like Replace and Move.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                default:
                    break;
            }

            if (bOpened)
            {
                _con.Close();
            }
        }

        /// <summary>
        /// True only when the collection was constructed with a non-null connection.
        /// </summary>
        public bool IsDbActionAllowed
        {
            get
            {
                return _bIsDbActionAllowed;
            }
        }

        /// <summary>
        /// The handler is attached after base(list) has copied the rows, so those initial items
        /// never trigger Create.
        /// </summary>
        public ServerInfos(List<ServerInfo> list, OdbcConnection con)
            : base(list)
        {
            _con = con;
            if (_con != null)
            {
                this.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ServerInfos_CollectionChanged);
                _bIsDbActionAllowed = true;
            }
        }

        /// <summary>
        /// Returns this same instance, not a copy.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ServerInfo> Result
        {
            get { return this; }
        }

        /// <summary>
        /// Accumulates messages from failed adds and removes; this class never clears it.
        /// </summary>
        public CManageError Error
        {
            get;
            set;
        }
    }

}
