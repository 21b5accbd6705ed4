/*
 * Publishes documents as permanent links stored as rows in SYS_PUBLISHED_DOCS, and later reads,
 * checks and removes them. The three publish helpers all call PublishDoc, which fills a
 * DeepLinkInfo, inserts it through SavePublishDeepLinkToDB and builds the URL with GetLink. When a
 * link is used, LoadDeepLinkFromDB turns a row back into a DeepLinkInfo, and ValidateDeepLink
 * checks its time window against database time and its recipient against the requesting user.
 * DeleteDeepLink copies a row into SYS_PUBLISHED_DOCS_ARC before deleting it. The load and delete
 * paths open the given OdbcConnection if needed, while the insert path needs it already open.
 */
using System;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;
using UAManagement.FENSAREX;

namespace UAManagement.Viewer
{
    /// <summary>
    /// Root of all Published Documents.
    /// </summary>
    public class DeepLinkMng
    {
        /// <summary>
        /// Holt den Permanentlink. Wenn halname für Hostname ungültig ist, wird null zurückgegeben.
        /// </summary>
        public static string GetLink(DeepLinkInfo info)
        {
            // A blank host gives null rather than a relative path, so callers must handle a
            // missing link.
            if(string.IsNullOrWhiteSpace(info.Hostname)) return null;

            return info.Hostname + "/PDV?PID=" + info.PublishUID;
        }

        /// <summary>
        /// Veröffentlicht ein Archivdokument für einen bestimmten Benutzer.
        /// </summary>
        /// <returns>Der Deeplink ist fertig, es muss in SYS_PUBLISH_DOCS nichts mehr geueb werden</returns>
        public static string PublishArcDocToUser(string docUID, string issuedFromUser, string issuedToUser, string hostName, OdbcConnection conn,
            DateTime? validFrom = null, DateTime? validTo = null, string publishID = "")
        {
            return PublishDoc(docUID, issuedFromUser, issuedToUser, hostName, DL_DOC_SOURCE.ARCHIVE, ISSUE_TYPE.DOCUMENT_VIEW, conn, validFrom, validTo, publishID);
        }

        /// <summary>
        /// Veröffentlicht ein Archivdokument für einen anonymen Benutzer.
        /// </summary>
        public static string PublishArcDocToAnonym(string docUID, string issuedFromUser, string hostName, OdbcConnection conn,
            DateTime? validFrom = null, DateTime? validTo = null, string publishID = "")
        {
            // GAST is the stored recipient for anonymous links; LoadDeepLinkFromDB maps it back to
            // an empty IssuedTo, which ValidateDeepLink lets any user pass.
            return PublishDoc(docUID, issuedFromUser, "GAST", hostName, DL_DOC_SOURCE.ARCHIVE, ISSUE_TYPE.DOCUMENT_VIEW, conn, validFrom, validTo, publishID);
        }

        /// <summary>
        /// Veröffentlicht ein Archivdokument für alle Benutzer, die einem bestimmten Archiv zugriff haben.
        /// </summary>
        public static string PublishArcDocToAllGrantedUsers(string docUID, string issuedFromUser, string hostName, OdbcConnection conn,
            DateTime? validFrom = null, DateTime? validTo = null, string publishID = "")
        {
            // The marker HAS_ARC_FOLDER_RIGHT makes ValidateDeepLink check the requesting user's
            // read right on the document instead of matching a name, and lets LoadDeepLinkFromDB
            // find the row by document UID.
            return PublishDoc(docUID, issuedFromUser, "HAS_ARC_FOLDER_RIGHT", hostName, DL_DOC_SOURCE.ARCHIVE, ISSUE_TYPE.DOCUMENT_VIEW, conn, validFrom, validTo, publishID);
        }

        /// <summary>
        /// Publishes a document (Used by APA)
        /// </summary>
        /// <param name="docUID">UID of the Document</param>
        /// <param name="issuedFromUser">UserID of requestor</param>
        /// <param name="issuedToUser">the user the deep-link will be issued to - can be DEEP_LINK_USER_{n} or {archiveUID}.HAS.ARC_ACCESS or empty for no access constrains</param>
        /// <param name="hostName">the exact host name including the scheme</param>
        /// <param name="docSource">the required doc source - normally ARCHIVE</param>
        /// <param name="issueType">the issue type normally DOCUMENT_VIEW</param>
        /// <param name="validFrom">start of validity</param>
        /// <param name="validTo">end of validity - null means unlimited</param>
        /// <param name="publishID">existing or new publish UID - if specified and table contains the id the document will be republished and will lost the creation datetime</param>
        public static string PublishDoc(string docUID, string issuedFromUser, string issuedToUser, string hostName, DL_DOC_SOURCE docSource, ISSUE_TYPE issueType, OdbcConnection conn,
            DateTime? validFrom = null, DateTime? validTo = null, string publishID = "")
        {
            DeepLinkInfo dli = new DeepLinkInfo();
            dli.Hostname = hostName;
            dli.IssuedFrom = issuedFromUser;
            dli.IssuedTo = issuedToUser;

            // Without a start, the local clock's current time is used, while ValidateDeepLink
            // compares against database time.
            if (validFrom != null)
                dli.ValidFrom = validFrom.Value;
            else
                dli.ValidFrom = DateTime.Now;

            // Without an end, ValidTo is left unset; ValidateDeepLink skips the end check when
            // IsDefaultDateTime reports it as default.
            if (validTo != null)
                dli.ValidTo = validTo.Value;

            dli.DocUID = docUID;

            // A new ID is a GUID written as 32 uppercase hex digits without dashes; a given
            // publishID is used unchanged.
            if (string.IsNullOrEmpty(publishID)) dli.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
            else dli.PublishUID = publishID;

            dli.Source = docSource;
            dli.IssueType = issueType;

            // The row is stored before the link is built, so an insert that throws means no URL is
            // returned.
            SavePublishDeepLinkToDB(dli, conn);

            return GetLink(dli);
        }

        /// <summary>
        /// Inserts one row stamped with the current local time as issue time; ODBC parameters are
        /// positional, so the AddWithValue order must match the column list.
        /// </summary>
        public static void SavePublishDeepLinkToDB(DeepLinkInfo dli, OdbcConnection conn)
        {
            OdbcCommand insertCommand = new OdbcCommand("insert into SYS_PUBLISHED_DOCS(UID,DOC_UID,DOC_SOURCE,ISSUE_TYPE,ISSUED_FROM,ISSUED_TO,VALID_FROM,VALID_TO, HOSTNAME,ISSUED_TIME) values(?,?,?,?,?,?,?,?,?,?)", conn);

            insertCommand.Parameters.AddWithValue("", dli.PublishUID);
            insertCommand.Parameters.AddWithValue("", dli.DocUID);
            insertCommand.Parameters.AddWithValue("", dli.Source);
            // IssueType is stored as its int value, and LoadDeepLinkFromDB reads it back through
            // an int cast.
            insertCommand.Parameters.AddWithValue("", (int)dli.IssueType);
            insertCommand.Parameters.AddWithValue("", dli.IssuedFrom);
            insertCommand.Parameters.AddWithValue("", dli.IssuedTo);
            insertCommand.Parameters.AddWithValue("", dli.ValidFrom);
            insertCommand.Parameters.AddWithValue("", dli.ValidTo);
            // A null host is stored as an empty string.
            insertCommand.Parameters.AddWithValue("", dli.Hostname ?? "");
            insertCommand.Parameters.AddWithValue("", DateTime.Now);
            insertCommand.ExecuteScalar();
        }

        /// <summary>
        /// Builds a link in memory only and writes nothing; the archive document UID also serves as
        /// publish UID, and the link is issued from and to the same user. Example: database time
        /// 10:00 and a validTime of 2 hours give a window from 10:00 to 12:00. With the empty host,
        /// GetLink would return null for it.
        /// </summary>
        public static DeepLinkInfo CreateDeepLinkFromArcDocUID(string sUserID, string arcDocUID, TimeSpan validTime, DBType dbtype, OdbcConnection conn)
        {
            // Database time is used so the window matches the clock that ValidateDeepLink checks
            // against.
            DateTime? dbTime = CDbFunctions.GetDBTime(dbtype, conn);            
            
            return new DeepLinkInfo
            {
                PublishUID = arcDocUID,
                DocUID = arcDocUID,
                Source = DL_DOC_SOURCE.ARCHIVE,
                IssuedFrom = sUserID,
                IssuedTo = sUserID,
                ValidFrom = dbTime.Value,
                ValidTo = dbTime.Value + validTime,
                IssueType = ISSUE_TYPE.DOCUMENT_VIEW,
                Hostname = "",
            };
        }

        /// <summary>
        /// Loads DeepLink from Database - Used for Edit and Validation
        /// </summary>
        public static DeepLinkInfo LoadDeepLinkFromDB(string sPublishID, OdbcConnection conn)
        {
            DeepLinkInfo info = null;
            
            // Opens the connection if needed and leaves it open afterwards.
            if (conn.State != ConnectionState.Open) conn.Open();

            // Matches either a publish UID or a document UID published to HAS_ARC_FOLDER_RIGHT, so
            // the same ID is bound to both placeholders; if several rows match, only the first one
            // read is used.
            OdbcCommand command = new OdbcCommand("select * from SYS_PUBLISHED_DOCS where UID=? or (DOC_UID=? and ISSUED_TO='HAS_ARC_FOLDER_RIGHT')", conn);

            command.Parameters.AddWithValue("", sPublishID);
            command.Parameters.AddWithValue("", sPublishID);

            using (OdbcDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    info = new DeepLinkInfo();
                    info.PublishUID = reader["UID"].ToString();
                    info.DocUID = reader["DOC_UID"].ToString();
                    info.Source = (DL_DOC_SOURCE)reader["DOC_SOURCE"];
                    info.IssuedFrom = reader["ISSUED_FROM"].ToString();
                    info.IssuedTo = reader["ISSUED_TO"].ToString();
                    info.ValidFrom = (DateTime)reader["VALID_FROM"];
                    info.ValidTo = (DateTime)reader["VALID_TO"];
                    info.IssueType = (ISSUE_TYPE)(int)reader["ISSUE_TYPE"];

                    // GAST is turned into an empty string so anonymous links pass the recipient
                    // check in ValidateDeepLink.
                    if (info.IssuedTo == "GAST") info.IssuedTo = "";
                    info.Hostname = reader["HOSTNAME"].ToString();
                }
            }

            return info;
        }

        /// <summary>
        /// Outcome codes of ValidateDeepLink; each failure comes with a German message for the
        /// user.
        /// </summary>
        public enum VALID_RES
        {
            OK,
            UNKNOW_ERROR,
            VALID_FROM_CHECK_FAIL,
            VALID_TO_CHECK_FAIL,
            ISSUED_TO_NOT_MATCHED,
            ISSUED_TO_NO_RIGHTS,
        }

        /// <summary>
        /// The checks run in order, time window first and recipient second, and the first failure
        /// is returned; any exception, including one from the database calls, becomes UNKNOW_ERROR.
        /// </summary>
        public static ResultAt<VALID_RES> ValidateDeepLink(DeepLinkInfo dli, string sAuthentificatedUser, DBType dbType, OdbcConnection conn)
        {
            try
            {
                if (dli == null)
                {
                    return new ResultAt<VALID_RES>(VALID_RES.UNKNOW_ERROR, "Es ist ein unbekannter Fehler aufgetreten!");
                }

                // Example: ValidFrom 09:00, ValidTo 17:00 and database time 18:00 fail with
                // VALID_TO_CHECK_FAIL. When ValidFrom is default, the end date is not checked
                // either.
                if (!CHelpFunctions.IsDefaultDateTime(dli.ValidFrom))
                {
                    DateTime? dbTime = CDbFunctions.GetDBTime(dbType, conn);

                    if (dbTime < dli.ValidFrom)
                    {
                        return new ResultAt<VALID_RES>(VALID_RES.VALID_FROM_CHECK_FAIL, "Das veröffentlichte Dokument ist noch nicht verfügbar!");
                    } 
                    else if (!CHelpFunctions.IsDefaultDateTime(dli.ValidTo) && dbTime > dli.ValidTo)
                    {
                        return new ResultAt<VALID_RES>(VALID_RES.VALID_TO_CHECK_FAIL, "Das veröffentlichte Dokument ist nicht mehr verfügbar!");
                    }
                }

                // An empty IssuedTo or an exact name match passes; otherwise only the
                // HAS_ARC_FOLDER_RIGHT case can still succeed.
                if (!string.IsNullOrEmpty(dli.IssuedTo) && sAuthentificatedUser != dli.IssuedTo)
                {                                        
                    // Users whose ID starts with DEEP_LINK_USER never reach the folder-right check
                    // and get ISSUED_TO_NOT_MATCHED instead.
                    if (sAuthentificatedUser.StartsWith("DEEP_LINK_USER") == false &&
                        dli.IssuedTo == "HAS_ARC_FOLDER_RIGHT")
                    {
                        var ret = Rechte.HasArcDocReadRight(sAuthentificatedUser, dli.DocUID, conn);

                        if (ret.Result == false)
                            return new ResultAt<VALID_RES>(VALID_RES.ISSUED_TO_NO_RIGHTS, "Keine Zugriffsberechtigung!");
                    }
                    else
                    {
                        return new ResultAt<VALID_RES>(VALID_RES.ISSUED_TO_NOT_MATCHED, "Die Benutzeridentität stimmt nicht überein!");
                    }
                }
            }
            catch
            {
                return new ResultAt<VALID_RES>(VALID_RES.UNKNOW_ERROR, "Es ist ein unbekannter Fehler aufgetreten!");
            }

            return new ResultAt<VALID_RES>(VALID_RES.OK, "");
        }

        /// <summary>
        /// The copy into SYS_PUBLISHED_DOCS_ARC runs first so the row is kept in the archive table
        /// before the delete; the select * copy needs both tables to have the same column layout.
        /// An unknown ID copies nothing and returns false with an error message.
        /// </summary>
        public static BoolResult DeleteDeepLink(string sPublishID, OdbcConnection con)
        {
            BoolResult ret = new BoolResult(false, (string)null);

            // open the given connection if it wasn't
            if (con.State != ConnectionState.Open) con.Open();

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText =
@"insert into SYS_PUBLISHED_DOCS_ARC 
select * from SYS_PUBLISHED_DOCS where UID=?";

            cmd.Parameters.AddWithValue("", sPublishID);

            if (cmd.ExecuteNonQuery() == 0)
            {
                ret.Error = new CManageError("Fehler beim Hinzufügen des SYS_PUBLISHED_DOCS_ARC Datensatzes.");
                return ret;
            }

            // Parameters are cleared so the delete binds only its own single placeholder.
            cmd.Parameters.Clear();
            cmd.CommandText =
@"delete from SYS_PUBLISHED_DOCS where UID=?";

            cmd.Parameters.AddWithValue("", sPublishID);

            if (cmd.ExecuteNonQuery() == 0)
            {
                ret.Result = false;
                ret.Error = new CManageError("Fehler beim Löschen des Permanentlinks.");
            }

            ret.Result = true;
            return ret;
        }
    }
}
