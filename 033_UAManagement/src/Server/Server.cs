/*
 * Reads and writes rows of the SYS_SERVER table over an ODBC connection and maps them to
 * ServerInfo objects, with input checks on each row's fields. Create and Update first pass their
 * arguments through CheckParametr, then query the table and insert or update the row; most
 * failures come back as an Error set on the returned object, not as an exception. Create, Update,
 * Delete, IsServerNameDBExist, GetUnfinishedJobsCount and GetBySQLPostfix open the connection when
 * it is not open. GetById, GetByType, ResetLastResponse and SetLastResponse expect the caller to
 * have opened it. None of the methods closes the connection, so its lifetime belongs to the
 * caller. GetAll and GetByName both go through GetBySQLPostfix, which appends a SQL tail to a
 * fixed select and binds positional values.
 */
using System;
using UAManagement;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Odbc;

using System.Data.Common;

namespace UAManagement.Server
{
    /// <summary>
    /// Enthält alle Operationen für den ServerManager
    /// </summary>
    public class Server
    {
        #region serverinfo

        /// <summary>
        /// Legt ein neues Server mit dem übergebenen Namen im Server an.
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="sBeschreibung"></param>
        /// <param name="sHost"></param>
        /// <param name="nPort"></param>
        /// <param name="nArt"></param>
        /// <param name="sFingerAbdruck"></param>
        /// <param name="bSecurity"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfo Create(string sName,string sBeschreibung,string sHost,int nPort,int nArt, string sFingerAbdruck, bool bSecurity,OdbcConnection con)
        {
            // Passes a null ID, so the called overload generates a GUID for the new server.
            return Create(null, sName, sBeschreibung, sHost, nPort, nArt, sFingerAbdruck, bSecurity, con);
        }

        /// <summary>
        /// Legt ein neues Server mit dem übergebenen Namen im Server an.
        /// </summary>
        /// <param name="sGUID"></param>
        /// <param name="sName"></param>
        /// <param name="sBeschreibung"></param>
        /// <param name="sHost"></param>
        /// <param name="nPort"></param>
        /// <param name="nArt"></param>
        /// <param name="sFingerAbdruck"></param>
        /// <param name="bSecurity"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfo Create(string sGUID, string sName, string sBeschreibung, string sHost, int nPort, int nArt, string sFingerAbdruck, bool bSecurity, OdbcConnection con)
        {


            // Without a caller-supplied ID, a fresh GUID is made in "N" format: 32 hex digits with
            // no hyphens. It fits the 64-character ID limit that CheckServerInfo enforces, and it
            // means CheckParametr's empty-ID check cannot fire on this path.
            if (string.IsNullOrEmpty(sGUID))
            {
                sGUID = Guid.NewGuid().ToString("N");
            }
            // CheckParametr returns a new ServerInfo that carries only an Error or no Error. All
            // data fields are filled in further down, and only when every check passes. Port and
            // type are not checked here.
            ServerInfo info = CheckParametr(sGUID, sName, sBeschreibung, sHost, sFingerAbdruck, con);
            if (info.Error == null)
            {
                // The duplicate-name check runs before the insert, so two servers cannot be
                // created under the same name through this method while the table holds one such
                // row.
                string sql = "select count(*) from SYS_SERVER where NAME = ?";

                OdbcCommand dbCmd = new OdbcCommand(sql, con);
                // ODBC binds ? placeholders by position and ignores the names, so the empty name
                // is enough here. The order of the AddWithValue calls must match the order of the
                // placeholders.
                dbCmd.Parameters.AddWithValue("", sName);

                try
                {

                    // Opening the connection here makes Create usable on a closed connection. The
                    // connection is left open afterwards.
                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }

                    // anzahl keeps -1 when the scalar is null or cannot be parsed. In that case no
                    // duplicate error is set and the insert goes ahead.
                    int anzahl = -1;
                    Object result = dbCmd.ExecuteScalar();
                    if (result != null && Int32.TryParse(result.ToString(), out anzahl))
                    {
                        // Only a count of exactly 1 sets the duplicate error.
                        if (anzahl == 1)
                        {
                            info.Error = new CManageError(String.Format("Die Server '{0}' existiert schon.", sName));
                        }
                    }

                    if (info.Error == null)
                    {
                        // Wenn kein Guid übergeben wurde dann erzeuge einen.
                        if (string.IsNullOrEmpty(sGUID))
                        {
                            // Erzeuge den Guid für den Server
                            sGUID = Guid.NewGuid().ToString("N");
                        }

                        // The ServerInfo fields are set before the insert, so if the insert
                        // throws, the returned object holds these values together with an Error.
                        // Callers must check Error before they trust the fields.
                        info.ID = sGUID;

                        // Gib der Server den Namen des Objekts
                        info.NAME = sName;
                        info.BESCHR = sBeschreibung;
                        info.HOST = sHost;
                        info.PORT = nPort;
                        info.ART = nArt;
                        info.FINGERABDRUCK = sFingerAbdruck;
                        info.SECURITY = bSecurity;


                        // The same command object is reused. Clearing the parameters is needed so
                        // the eight insert values bind from position one, not after the name value
                        // that is still attached from the count query.
                        dbCmd.Parameters.Clear();
                        dbCmd.CommandText = "insert into SYS_SERVER (SERVER_ID, HOST, PORT, NAME, BESCHR, FINGERABDRUCK, ART ,SECURITY)\r\n"
                        + "values (?,?,?,?,?,?,?,?)";

                        dbCmd.Parameters.AddWithValue("", info.ID);
                        dbCmd.Parameters.AddWithValue("", info.HOST);
                        dbCmd.Parameters.AddWithValue("", info.PORT);
                        dbCmd.Parameters.AddWithValue("", info.NAME);
                        dbCmd.Parameters.AddWithValue("", info.BESCHR);
                        dbCmd.Parameters.AddWithValue("", info.FINGERABDRUCK);
                        dbCmd.Parameters.AddWithValue("", info.ART);
                        // SECURITY is stored as the integer 1 or 0. The readers below treat only
                        // 1, or the text "1", as true.
                        dbCmd.Parameters.AddWithValue("", (info.SECURITY ? 1 :0));
                        dbCmd.ExecuteNonQuery();

                    }

                }
                catch(Exception ex)
                {
                    // An exception from either the count query or the insert ends up here, with
                    // the driver message placed on a new line after the German text.
                    info.Error = new CManageError(String.Format("ServerInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
                }

            }
            // On success, Error is null and the object mirrors the inserted row.
            return info;
        }

        /// <summary>
        /// Liest die Serverinformationen für die angegebene Server-Id. 
        /// Die Information werden in der Datenbank abgelegt.
        /// </summary>
        /// <param name="sServerId"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfo GetById(string sServerId, OdbcConnection con)
        {
            // No try/catch and no connection open: database or cast exceptions reach the caller,
            // and the connection must already be open.
            ServerInfo info = new ServerInfo();
      
            OdbcCommand dbCmd = new OdbcCommand("", con);

            // Wird benötigt für Sqlce as wenig wie möglich Command-Objekt zu erzeugen
            dbCmd.CommandText = "select * from SYS_SERVER where SERVER_ID=?";
            dbCmd.Parameters.AddWithValue("", sServerId);
            // Only the first row is used. SERVER_ID is meant to select a single row.
            OdbcDataReader reader = dbCmd.ExecuteReader();
            if (reader.Read())
            {
                info.ID = reader["SERVER_ID"].ToString();
                // The direct (int) casts unbox the column values. They need the driver to return
                // ART, PORT and SECURITY as non-null Int32, otherwise an InvalidCastException is
                // thrown to the caller.
                info.ART = (int)reader["ART"];
            
                info.BESCHR = reader["BESCHR"].ToString();
                info.FINGERABDRUCK = reader["FINGERABDRUCK"].ToString();
                info.HOST = reader["HOST"].ToString();
                info.NAME = reader["NAME"].ToString();
                info.PORT = (int)reader["PORT"];

                int zahl = 0;
                // Maps 1 to true and any other stored number to false.
                zahl = (int)reader["SECURITY"];
                {
                    info.SECURITY = (zahl == 1 ? true : false);
                }

               

                // A NULL LAST_RESPONSE leaves the property at its default value.
                if (reader["LAST_RESPONSE"] != DBNull.Value)
                {
                    info.LAST_RESPONSE = (DateTime)reader["LAST_RESPONSE"];
                }

   

            }
            else
            {
                // When no row matches, the returned object keeps its default field values together
                // with this Error, so a caller can go on with defaults.
                info.Error = new CManageError("Für diesen ServerTyp ist kein Eintrag vorhanden. Benutze Standardwerte.");
            }

            // Closes the reader on the normal path before returning.
            if (reader != null && !reader.IsClosed)
                reader.Close();

            return info;
        
        }
        /// <summary>
        /// Löscht in der Serverinformation eine letzte Statusmeldung.
        /// </summary>
        /// <param name="sServerId"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool ResetLastResponse(string sServerId, OdbcConnection con)
        {
            // Wird benötigt für Sqlce as wenig wie möglich Command-Objekt zu erzeugen
            ServerInfo info = new ServerInfo();

            // The connection is not opened here, so it must already be open.
            OdbcCommand dbCmd = new OdbcCommand("", con);
            dbCmd.CommandText = "update SYS_SERVER set LAST_RESPONSE = ? where SERVER_ID=?";


            // The reset writes the date 1900-01-01, not NULL. Readers such as GetById will
            // therefore load that date as a real LAST_RESPONSE value, not leave the default.
            dbCmd.Parameters.AddWithValue("", new DateTime(1900, 1, 1));
            dbCmd.Parameters.AddWithValue("", sServerId);
            // Returns true even when no row has the given ID, because the number of affected rows
            // is not checked. It returns false only when the statement throws.
            try
            {
                dbCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setzt in der Serverinformation eine letzte Statusmeldung.
        /// </summary>
        /// <param name="sServerId"></param>
        /// <param name="dt"></param>
        /// <param name="con"></param>
        /// <returns>Die Anzahl der aktuallisierten Datensätze</returns>
        public static int SetLastResponse(string sServerId, DateTime dt ,OdbcConnection con)
        {
            // Returns the affected row count: 1 for a known unique ID, and 0 both for an unknown
            // ID and for any exception, so the two cases look the same to the caller.
            int iOk = 0;
            // Wird benötigt für Sqlce as wenig wie möglich Command-Objekt zu erzeugen
            ServerInfo info = new ServerInfo();

            OdbcCommand dbCmd = new OdbcCommand("", con);
            dbCmd.CommandText = "update SYS_SERVER set LAST_RESPONSE = ? where SERVER_ID=?";
           

            // The timestamp is added before the ID to match the placeholder order SET ... WHERE.
            dbCmd.Parameters.AddWithValue("", dt);
            dbCmd.Parameters.AddWithValue("", sServerId); 
            try
            {
                iOk = dbCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return 0;
            }

            return iOk;
        }

        /// <summary>
        /// Liest die Serverinformationen für den angegeben Servertyp. 
        /// Die Information werden in der Datenbank abgelegt.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfo GetByType(WCFServerType type, OdbcConnection con)
        {
            // Same mapping and same preconditions as GetById (open connection, Int32 columns,
            // exceptions propagate), but the row is chosen by the ART column.
            ServerInfo info = new ServerInfo();
            
            OdbcCommand dbCmd = new OdbcCommand("", con);

            // Wird benötigt für Sqlce as wenig wie möglich Command-Objekt zu erzeugen
            dbCmd.CommandText = "select * from SYS_SERVER where ART=?";
            // The enum is stored as its integer value in ART, so the comparison uses the cast
            // number.
            dbCmd.Parameters.AddWithValue("", (int)type);
            OdbcDataReader reader = dbCmd.ExecuteReader();
            // If several rows share the same ART, only the first one the database returns is read.
            // There is no ORDER BY, so which row that is depends on the database.
            if (reader.Read())
            {
                info.ID = reader["SERVER_ID"].ToString();
                info.ART = (int)reader["ART"];
           
                info.BESCHR = reader["BESCHR"].ToString();
                info.FINGERABDRUCK = reader["FINGERABDRUCK"].ToString();
                info.HOST = reader["HOST"].ToString();
                info.NAME = reader["NAME"].ToString();
                info.PORT = (int)reader["PORT"];

                int zahl = 0;
                zahl = (int)reader["SECURITY"];
                {
                    info.SECURITY = (zahl == 1 ? true : false);
                }



                if (reader["LAST_RESPONSE"] != DBNull.Value)
                {
                    info.LAST_RESPONSE = (DateTime)reader["LAST_RESPONSE"];
                }
            

            }
            else
            {
                // Without a matching row, the caller gets default field values plus this Error and
                // may carry on with defaults.
                info.Error = new CManageError("Für diesen ServerTyp ist kein Eintrag vorhanden. Benutze Standardwerte.");
            }

            if (reader != null && !reader.IsClosed)
                reader.Close();

            return info;

        }

        /// <summary>
        /// Verschiedene auszugebende Ergebnis-Codes.
        /// </summary>
        public enum CheckServerInfoResult
        {
            /// <summary>
            /// The values are distinct powers of two, but each check method below returns exactly
            /// one member and never a combination. Success is OK = 1, not 0.
            /// </summary>
            OK = (1 << 0) // wert = 1
            , ID_EMPTY = (1 << 1)  // wert = 2
            , ID_TOOLONG = (1 << 2) // wert = 4
            , NAME_EMPTY = (1 << 3) // wert = 8
            , NAME_TOOLONG = (1 << 4) // wert = 16
            , BESCHR_TOOLONG = (1 << 5) // wert = 32
            , HOST_EMPTY = (1 << 6) // wert = 64
            , HOST_TOOLONG = (1 << 7) // wert = 128
            , PORT_IS_ZERO = (1 << 8) // wert = 256
            , ART_IS_ZERO = (1 << 9) // wert = 512
            , FINGERABDR_EMPTY = (1 << 10) // wert = 1024
            , FINGERABDR_TOOLONG = (1 << 11) // wert = 2048

        }



        /// <summary>
        /// Überprüft die übergebene Serverinformation, bis auf die ID.
        /// </summary>
        /// <param name="serverInfo"></param>
        /// <returns></returns>
        public static CheckServerInfoResult CheckServerInfoWithoutId(ServerInfo serverInfo)
        {
            // The checks run in a fixed order and the first failure wins. For example, a
            // ServerInfo with an empty NAME and PORT 0 yields NAME_EMPTY, never PORT_IS_ZERO.
            CheckServerInfoResult res;

            // Text limits are 255 characters for NAME, HOST, BESCHR and FINGERABDRUCK. A
            // 256-character HOST yields HOST_TOOLONG. A null serverInfo throws a
            // NullReferenceException.
            if (String.IsNullOrEmpty(serverInfo.NAME))
                res =  CheckServerInfoResult.NAME_EMPTY;
            else if (!String.IsNullOrEmpty(serverInfo.NAME) && serverInfo.NAME.Length > 255)
                res =  CheckServerInfoResult.NAME_TOOLONG;
            else if (String.IsNullOrEmpty(serverInfo.HOST))
                res =  CheckServerInfoResult.HOST_EMPTY;
            else if (!String.IsNullOrEmpty(serverInfo.HOST) && serverInfo.HOST.Length > 255)
                res =  CheckServerInfoResult.HOST_TOOLONG;
            else if (!String.IsNullOrEmpty(serverInfo.BESCHR) && serverInfo.BESCHR.Length > 255)
                res =  CheckServerInfoResult.BESCHR_TOOLONG;
            else if (serverInfo.PORT == 0)
                res =  CheckServerInfoResult.PORT_IS_ZERO;
            else if (serverInfo.ART == 0)
                res =  CheckServerInfoResult.ART_IS_ZERO;
            else if (String.IsNullOrEmpty(serverInfo.FINGERABDRUCK) && serverInfo.SECURITY == true)
                res =  CheckServerInfoResult.FINGERABDR_EMPTY;
            else if (!String.IsNullOrEmpty(serverInfo.FINGERABDRUCK) && serverInfo.FINGERABDRUCK.Length > 255)
                res = CheckServerInfoResult.FINGERABDR_TOOLONG;
            else
                res = CheckServerInfoResult.OK;

            // A fingerprint is only required when SECURITY is true. An empty fingerprint with
            // SECURITY false still passes as OK.
            return res;

        }

        /// <summary>
        /// Überprüft die übergebene Serverinformation mit allen Felder.
        /// </summary>
        /// <param name="serverInfo"></param>
        /// <returns></returns>
        public static CheckServerInfoResult CheckServerInfo(ServerInfo serverInfo)
        {
            CheckServerInfoResult res;

            // The ID is checked first, with a 64-character limit, and only then are the other
            // fields checked. A 32-character GUID from Create passes and reaches
            // CheckServerInfoWithoutId.
            if (String.IsNullOrEmpty(serverInfo.ID))
                res =  CheckServerInfoResult.ID_EMPTY;
            else if (serverInfo.ID.Length > 64)
                res = CheckServerInfoResult.ID_TOOLONG;
            else
                res = CheckServerInfoWithoutId(serverInfo);
            
            return res; 
        }

        /// <summary>
        /// Überprüft die übergebene Connection-Information.
        /// </summary>
        /// <param name="serverInfo"></param>
        /// <returns></returns>
        public static CheckServerInfoResult CheckSrvConnectionInfo(ServerInfo serverInfo)
        {
            CheckServerInfoResult res;

            // Checks only what a connection needs: host, non-zero port and type, and a fingerprint
            // when SECURITY is set. Name and the length limits are not checked here.
            if (String.IsNullOrEmpty(serverInfo.HOST))
                res = CheckServerInfoResult.HOST_EMPTY;
            else if (serverInfo.PORT == 0)
                res = CheckServerInfoResult.PORT_IS_ZERO;
            else if (serverInfo.ART == 0)
                res = CheckServerInfoResult.ART_IS_ZERO;
            else if (String.IsNullOrEmpty(serverInfo.FINGERABDRUCK) && serverInfo.SECURITY == true)
                res = CheckServerInfoResult.FINGERABDR_EMPTY;
            else
                res = CheckServerInfoResult.OK;

            return res;
        }

        /// <summary>
        /// Verschiedene Antwort-Codes für IsServerNameDBExist.
        /// </summary>
        public enum ServerNameDBExistResult
        {
            /// <summary>
            /// Die Server ist in DB vorhanden.
            /// </summary>
            YES = 1,  
            /// <summary>
            /// Die Server ist in DB nicht vorhanden.
            /// </summary>
            NO = 2,  
            /// <summary>
            /// Ein Datenbankfehler ist aufgetreten.
            /// </summary>
            ERROR = -1000  
        }

        /// <summary>
        /// Überprüft ob der Servername in die Datenbank vorhanden ist.
        /// </summary>
        /// <param name="sName">Der zu überprüfende Servername</param>
        /// <param name="con"></param>
        /// <returns>Das Ergebnis der Operation</returns>
        public static ServerNameDBExistResult IsServerNameDBExist(string sName, OdbcConnection con)
        {
            // The same count query Create uses for its duplicate check. Here any count above zero
            // means the name exists.
            string sql = "select count(*) from SYS_SERVER where NAME = ?";

            OdbcCommand dbCmd = new OdbcCommand(sql, con);
            dbCmd.Parameters.AddWithValue("", sName);

            try
            {
                // Opens the connection when needed and leaves it open.
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
          
                }
                Object result = dbCmd.ExecuteScalar();
                int anzahl = -1;

                // A null or non-numeric scalar is reported as ERROR, not as NO.
                if (result != null && Int32.TryParse(result.ToString(), out anzahl))
                {
                    if (anzahl > 0){
                        return ServerNameDBExistResult.YES;
                    }else{
                        return ServerNameDBExistResult.NO;
                    }
                }else 
                {
                    return ServerNameDBExistResult.ERROR;
                }
            }
            catch (Exception)
            {
                // Any exception, including a failure to open the connection, is reported as ERROR.
                return ServerNameDBExistResult.ERROR;
            }

        }

        /// <summary>
        /// Validates Create and Update arguments and returns a new ServerInfo whose only meaningful
        /// member is Error. The other fields stay at their defaults.
        /// </summary>
        private static ServerInfo CheckParametr(string sGuid, string sName, string sBeschreibung, string sHost, string sFingerAbdruck, OdbcConnection con)
        {
            ServerInfo info = new ServerInfo();
            // The ID failure does not return at once. A later failing check overwrites this
            // message, and if all later checks pass, this error is still returned.
            if (string.IsNullOrEmpty(sGuid))
            {
                info.Error = new CManageError("Der Parameter ID ist ungültig.");
            }



            // A null connection ends the checks at once, before any name or host check.
            if (con == null)
            {

                info.Error = new CManageError("Der Parameter con ist null.");
                return info;
            }


            // Name and host are both required and limited to 255 characters, the same limits as in
            // CheckServerInfoWithoutId.
            if (string.IsNullOrEmpty(sName) || (!string.IsNullOrEmpty(sName) && sName.Length > 255))
            {
                info.Error = new CManageError("Der Parameter sName ist ungültig.");
                return info;
            }

            if (string.IsNullOrEmpty(sHost) || (!string.IsNullOrEmpty(sHost) && sHost.Length > 255))
            {
                info.Error = new CManageError("Der Parameter sHost ist ungültig.");
                return info;
            }

            // Description and fingerprint may be empty, but are rejected when longer than 255
            // characters. Unlike the CheckServerInfo methods, SECURITY does not make the
            // fingerprint required here.
            if (!string.IsNullOrEmpty(sBeschreibung) && (sBeschreibung.Length > 255))
            {
                info.Error = new CManageError("Der Parameter sBeschreibung ist ungültig.");
                return info;
            }

            if (!string.IsNullOrEmpty(sFingerAbdruck) && (sFingerAbdruck.Length > 255))
            {
                info.Error = new CManageError("Der Parameter sFingerAbdruck ist ungültig.");
                return info;
            }

            return info;
        }



        /// <summary>
        /// Counts the rows in SYS_DMS_JOBS for the server whose Status is 1. The connection is
        /// opened when needed, and a null connection throws.
        /// </summary>
        public static int GetUnfinishedJobsCount(string sServerId, OdbcConnection con)
        {
            int iCount = 0;

            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }

            // The using blocks dispose the command and the reader even when the query throws.
            // Exceptions are not caught and reach the caller.
            using (OdbcCommand dbCmd = new OdbcCommand("", con))
            {
                dbCmd.CommandText = "select Count(*) as anzahl from SYS_DMS_JOBS where SERVER_ID=? and Status = 1";
                dbCmd.Parameters.AddWithValue("", sServerId);

                using (OdbcDataReader reader = dbCmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The direct cast needs the driver to return the count as Int32.
                        iCount = (int)reader["anzahl"];
                    }
                }
            }


            // Stays 0 when the reader yields no row.
            return iCount;
        }


        /// <summary>
        /// Update flow: argument checks via CheckParametr, then a lookup by SERVER_ID to confirm
        /// the row exists, then every column except the ID is overwritten. Unlike Create, the new
        /// NAME is not checked for duplicates.
        /// </summary>
        public static ServerInfo Update(ServerInfo serverInfo, OdbcConnection con)
        {

            ServerInfo newInfo = CheckParametr(serverInfo.ID, serverInfo.NAME, serverInfo.BESCHR, serverInfo.HOST, serverInfo.FINGERABDRUCK, con);
            if (newInfo.Error == null)
            {

                // The stored values copied below are replaced by the caller's values once the row
                // is found, so the returned object reflects the values passed in.
                string sql = "select SERVER_ID, HOST, PORT, BESCHR, FINGERABDRUCK, ART ,SECURITY from SYS_SERVER where SERVER_ID = ?";

                OdbcCommand dbCmd = new OdbcCommand(sql, con);
                dbCmd.Parameters.AddWithValue("", serverInfo.ID);

                OdbcDataReader reader = null;
                try
                {

                    if (con.State != System.Data.ConnectionState.Open)
                    {
                        con.Open();
                    }

                    reader = dbCmd.ExecuteReader();


                    if (reader.Read())
                    {
                        // The ID comes from the database row, so the returned object carries the
                        // stored key.
                        newInfo.ID = reader["SERVER_ID"].ToString();
                        newInfo.NAME = serverInfo.NAME;
                        int nResult = 0;
                        // A NULL or non-numeric PORT falls back to 0 rather than throwing, unlike
                        // the direct casts in GetById. ART is handled the same way.
                        newInfo.PORT =
                            (!reader.IsDBNull(reader.GetOrdinal("PORT")) && Int32.TryParse(reader["PORT"].ToString(), out nResult)) ? nResult : 0;
                        newInfo.BESCHR = reader["BESCHR"].ToString();
                        newInfo.FINGERABDRUCK = reader["FINGERABDRUCK"].ToString();
                        newInfo.ART =
                            (!reader.IsDBNull(reader.GetOrdinal("ART")) && Int32.TryParse(reader["ART"].ToString(), out nResult)) ? nResult : 0;
                        // Only the text "1" counts as secure. NULL and any other value read as
                        // false.
                        newInfo.SECURITY = (!reader.IsDBNull(reader.GetOrdinal("SECURITY")) && (reader["SECURITY"].ToString() == "1") ? true : false);

                    }
                    else
                    {
                        // An unknown ID stops the update. The message shows both the ID and the
                        // name that were passed in.
                        newInfo.Error = new CManageError(String.Format("Die Server '{0} ({1})' existiert nicht.", serverInfo.ID, serverInfo.NAME));
                    }
                    // The reader must be closed before the same command is reused for the update
                    // statement.
                    reader.Close();

                    if (newInfo.Error == null)
                    {
                        newInfo.HOST = serverInfo.HOST;
                        newInfo.PORT = serverInfo.PORT;
                        newInfo.BESCHR = serverInfo.BESCHR;
                        newInfo.FINGERABDRUCK = serverInfo.FINGERABDRUCK;
                        newInfo.ART = serverInfo.ART;
                        newInfo.SECURITY = serverInfo.SECURITY;
                        newInfo.NAME = serverInfo.NAME;

                        // The parameters are cleared and re-added in placeholder order. SERVER_ID
                        // is bound last for the WHERE clause and taken from the caller's object.
                        dbCmd.Parameters.Clear();
                        dbCmd.CommandText = "update SYS_SERVER set HOST = ?, PORT = ?, BESCHR = ?, FINGERABDRUCK =? , ART = ? ,SECURITY = ?, NAME=? where SERVER_ID =?";
                        dbCmd.Parameters.AddWithValue("", newInfo.HOST);
                        dbCmd.Parameters.AddWithValue("", newInfo.PORT);
                        dbCmd.Parameters.AddWithValue("", newInfo.BESCHR);
                        dbCmd.Parameters.AddWithValue("", newInfo.FINGERABDRUCK);
                        dbCmd.Parameters.AddWithValue("", newInfo.ART);
                        dbCmd.Parameters.AddWithValue("", newInfo.SECURITY == true ? 1 : 0);
                        dbCmd.Parameters.AddWithValue("", newInfo.NAME);
                        dbCmd.Parameters.AddWithValue("", serverInfo.ID);

                        // The affected row count is not checked.
                        dbCmd.ExecuteNonQuery();

                    }

                }
                catch (Exception ex)
                {
                    // Any exception, whether on open, select or update, becomes Error. newInfo may
                    // already hold the new values at that point.
                    newInfo.Error = new CManageError(String.Format("ServerInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
                }
                finally
                {
                    // The finally block closes a reader left open when an exception occurs before
                    // the explicit Close.
                    if (reader != null && !reader.IsClosed)
                        reader.Close();

                }

            }
            return newInfo;
        }

        /// <summary>
        /// Löscht die für den Server angegebene Eintrag.
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static CManageError Delete(string sName, OdbcConnection con)
        {
            // A null result means the row was deleted. Any non-null value describes why it was
            // not.
            CManageError error = null;

            if (con == null)
            {
                error = new CManageError("Der Parameter con ist null.");
                return error;
            }


            // The name gets the same rules as in CheckParametr: required, and at most 255
            // characters.
            if (string.IsNullOrEmpty(sName) || (!string.IsNullOrEmpty(sName) && sName.Length > 255))
            {
                error = new CManageError("Der Parameter sName ist ungültig.");
                return error;
            }

            // Counting first lets a missing name be reported as its own error instead of a silent
            // delete of zero rows.
            string sql = "select count(*) from SYS_SERVER where NAME = ?";

            OdbcCommand dbCmd = new OdbcCommand(sql, con);
            dbCmd.Parameters.AddWithValue("", sName);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                Object result = dbCmd.ExecuteScalar();
                int anzahl = -1;
                if (result != null && Int32.TryParse(result.ToString(), out anzahl))
                {
                    // If the count is null or cannot be parsed, no error is set and the delete
                    // still runs.
                    if (anzahl == 0)
                    {
                        error = new CManageError(String.Format("ServerInfo mit dem Namen '{0}' existiert nicht.", sName));
                        return error;
                    }

                }

                dbCmd.Parameters.Clear();
                // Deletes by NAME, so every row with this name is removed.
                dbCmd.CommandText = "delete from SYS_SERVER where NAME = ?";
                dbCmd.Parameters.AddWithValue("", sName);
                dbCmd.ExecuteNonQuery();

            }
            catch(Exception ex)
            {
                // Exceptions from the open, the count or the delete are turned into a returned
                // error with the driver message.
                error = new CManageError(String.Format("ServerInfo konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.Message));

            }

            return error;
        }

        /// <summary>
        /// Gibt die Liste aller Informationen zurück
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfos GetAll(OdbcConnection con)
        {
            // All rows are sorted by NAME. Passing true means the collection is built with the
            // connection even when the read fails, holding the rows read so far plus the Error.
            string sqlPostfix = "order by NAME";
            return  GetBySQLPostfix(sqlPostfix, con, true);
        }

        /// <summary>
        /// Gibt die Liste aller Informationen des angegebenen Nanmens zurück
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static ServerInfos GetByName(string sName, OdbcConnection con)
        {
            // This empty collection is returned for bad input and for a name with no rows, each
            // time with an Error set.
            ServerInfos infos = new ServerInfos(null);

            if(string.IsNullOrEmpty(sName))
            {
                infos.Error = new CManageError("Der Parameter sName ist ungültig..");
                return infos;
            }

            // The single ? in the tail is bound to sName by GetBySQLPostfix.
            string sqlPostfix = "where NAME = ?";
            // Passing false builds the result without the connection, whether or not any rows were
            // found.
            ServerInfos res = GetBySQLPostfix(sqlPostfix, con, false, sName);
            if (res.Error == null)
            {
                
                if (res.Count > 0)
                {
                    return res;
                }
                else
                {
                     // An empty result is turned into an error with the fixed text
                     // SERVERINFO_NOTEXIST. Callers can test for that text.
                     infos.Error = new CManageError("SERVERINFO_NOTEXIST");
                    return infos;
                }
                
            
            }
            else
            {

                // A read error is returned as it is, with the rows read before the failure and the
                // Error.
                return res;

            }
            

        }
  
        /// <summary>
        /// Liest die ServerInformationen mit dem angegeben SQL-Postfix
        /// </summary>
        /// <param name="sPostfix"></param>
        /// <param name="con"></param>
        /// <param name="bAllowDbAction"></param>
        /// <param name="parameters">Die Werte für die Platzhalter im SQL-Postfix</param>
        /// <returns></returns>
        private static ServerInfos GetBySQLPostfix(string sPostfix, OdbcConnection con, bool? bAllowDbAction, params object[] parameters)
        {
            // A null tail becomes empty, which selects every row in no set order.
            if (sPostfix == null)
                sPostfix = string.Empty;

            // The default result, returned unchanged when the connection is null, and in the
            // null-flag case when the read fails or finds no rows.
            ServerInfos infos = new ServerInfos(null);

            if (con == null)
            {
                infos.Error = new CManageError("Der Parameter con ist null.");
                return infos;
            }

            List<ServerInfo> sys_server = new List<ServerInfo>();
            // The tail is inserted verbatim into the SQL text. Each ? in it takes the next value
            // from parameters, in order.
            string sql = String.Format("select SERVER_ID, HOST, NAME, PORT, BESCHR, FINGERABDRUCK, ART ,SECURITY, LAST_RESPONSE from SYS_SERVER {0}", sPostfix);

            OdbcCommand dbCmd = new OdbcCommand(sql, con);
            // parameters is null only when a caller passes null explicitly. With no values given,
            // it is an empty array.
            if (parameters != null)
            {
                foreach (object param in parameters)
                    dbCmd.Parameters.AddWithValue("", param);
            }
            OdbcDataReader reader = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                reader = dbCmd.ExecuteReader();
                // Every row is read. NULL or non-numeric PORT and ART become 0, so these rows
                // never fail on casts, unlike GetById.
                while (reader.Read())
                {
                    int nResult = 0;

                    ServerInfo info = new ServerInfo();
                    info.ID = reader["SERVER_ID"].ToString();
                    info.NAME = reader["NAME"].ToString();
                    info.HOST = reader["HOST"].ToString();
                    info.PORT = 
                        (!reader.IsDBNull(reader.GetOrdinal("PORT")) && Int32.TryParse(reader["PORT"].ToString(), out nResult)) ? nResult : 0;
                    info.BESCHR = reader["BESCHR"].ToString();
                    info.FINGERABDRUCK = reader["FINGERABDRUCK"].ToString();
                    info.ART = 
                        (!reader.IsDBNull(reader.GetOrdinal("ART")) && Int32.TryParse(reader["ART"].ToString(), out nResult)) ? nResult : 0;
                    // Only the text "1" means secure. NULL gives false.
                    info.SECURITY = (!reader.IsDBNull(reader.GetOrdinal("SECURITY")) && (reader["SECURITY"].ToString() == "1") ? true : false);

                    
                    // LAST_RESPONSE keeps its default when the column is NULL.
                    if (reader["LAST_RESPONSE"] != DBNull.Value)
                    {
                        info.LAST_RESPONSE = (DateTime)reader["LAST_RESPONSE"];
                    }

                    // Rows are collected in a local list first, so the collection is built only
                    // once, after the read has finished or failed.
                    sys_server.Add(info);
                }

            }
            catch (Exception ex)
            {
                // On an exception, the rows added before the failure stay in sys_server and the
                // loop stops.
                infos.Error = new CManageError(String.Format("ServerInfos kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }
            finally
            {
                // The finally block closes the reader whether the read succeeded or threw.
                if (reader != null && !reader.IsClosed)
                    reader.Close();

            }

            // null keeps the empty, unconnected collection on error or with no rows; with a value,
            // the rows read so far are returned even after an error, together with the error.
            if (!bAllowDbAction.HasValue)
            {
                if (infos.Error == null && sys_server.Count > 0)
                {
                    // Example: two rows and no error give a collection of two entries built with
                    // the connection.
                    infos = new ServerInfos(sys_server, con);
                }
            }
            else
            {
                // The error is saved because a new ServerInfos replaces infos below and would
                // otherwise drop it.
                CManageError readError = infos.Error;
                if (bAllowDbAction.Value)
                {
                    // true passes the connection into the collection.
                    infos = new ServerInfos(sys_server, con);
                }
                else
                {
                    // false builds the collection with a null connection.
                    infos = new ServerInfos(sys_server, null);
                }
                // The saved read error is put back on the new collection, or null after a clean
                // read.
                infos.Error = readError;
            }
            // Callers always get a non-null ServerInfos and should check Error before using its
            // entries.
            return infos;
        }
        #endregion SERVERINFO


    }
}
