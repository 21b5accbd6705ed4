/*
 * Reads and writes change notes on invoice positions in the working table SYS_XRECH_ANNO and the
 * archive table SYS_XRECH_ANNO_ARC over ODBC, using only static methods that share no state beyond
 * the connection the caller passes in. Most public methods first open the connection if it is
 * closed, then build an OdbcCommand with positional "?" parameters and report failures through a
 * CManageError on the returned result object. A note is found either by its own ID or by the
 * triple of position ID or note ID, KUERZEL and CREATED, so the CREATED value read from the
 * database must be passed back unchanged. Update calls the private Exists check before it writes,
 * and SaveToDB copies notes into either table.
 */
using System;
using System.Collections.Generic;
using UAManagement.Helpers;
using System.Linq;
using Dralalio.Context;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Änderungsvermerke ++STORY: 23565
    /// </summary>
    public class SysXRechAnno
    {

        public SysXRechAnno() { }

        public static string HeftAnnoPos0Key = "HeftAnnoPos0";

        
        /// <summary>
        /// SYS_XRECH_ANNO
        ///     ID varchar2(64) not null
        ///     , X_RECH_POSITION_ID   varchar2(64) not null
        ///     , KUERZEL varchar2(64)
        ///     , CREATED DATE
        ///     , LAST_EDITED   DATE
        ///     , ANNOTEXT varchar2(1024)
        /// </summary>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="sKUERZEL"></param>
        /// <param name="sANNOTEXT"></param>
        /// <param name="dbtype"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static SysXRechAnnoInfo Create(string X_RECH_POSITION_ID, string sKUERZEL, string sANNOTEXT, DBType dbtype, OdbcConnection con )
        {
            // Prefix for the parameter error message below. On every early return the caller gets
            // an info object whose only set member is Error, so callers must check Error before
            // reading ID or CREATED.
            string sSource = "Das Objekt SysXRechAnnoInfo konnte nicht erzeugt werden.";

            SysXRechAnnoInfo info = new SysXRechAnnoInfo();

            // The limit of 64 matches the KUERZEL column width. A null or empty KUERZEL passes,
            // while a 65-character value is rejected before any database work is done. Only
            // KUERZEL is checked here; the other values go to the insert as given.
            if (!string.IsNullOrEmpty(sKUERZEL) && sKUERZEL.Length > 64)
            {
                info.Error = new CManageError(
                        string.Format("{0} Der Parameter {1} ist ungültig.", sSource, nameof(sKUERZEL) )
                    );
                return info;
            }

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                info.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Create");
                return info;
            }

            // The database clock is used rather than the local clock. The same value becomes both
            // CREATED and LAST_EDITED, and CREATED later forms part of the key that Delete, Update
            // and CanModify match on.
            DateTime? datetime = CDbFunctions.GetDBTime(dbtype, con);
            if (!datetime.HasValue)
            {
                info.Error = new CManageError("Datenbankzeit konnte nicht ermittelt werden: Create");
                return info;
            }

            // OdbcCommand binds "?" parameters by position and ignores their names, so the
            // AddWithValue calls below must stay in the same order as the column list.
            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "insert into SYS_XRECH_ANNO " +
                "(ID, X_RECH_POSITION_ID,  KUERZEL, CREATED, LAST_EDITED, ANNOTEXT) " +
                "values (?,?,?,?,?,?)";

            // Format "N" gives 32 hex digits without hyphens, which fits the 64-character ID
            // column.
            string sID = Guid.NewGuid().ToString("N");
            command.Parameters.AddWithValue("", sID );
            command.Parameters.AddWithValue("", X_RECH_POSITION_ID);
            command.Parameters.AddWithValue("", sKUERZEL);
            command.Parameters.AddWithValue("", datetime.Value );
            command.Parameters.AddWithValue("", datetime.Value);
            command.Parameters.AddWithValue("", sANNOTEXT);
            // This call is not wrapped in try/catch, so a database exception propagates to the
            // caller instead of being stored in info.Error.
            int nrows = command.ExecuteNonQuery();
            if (nrows == 0)
            {
                info.Error = new CManageError("Fehler beim Hinzufügen der Notiz: Create");
                return info;
            }

            // The returned object is filled only after the insert reports at least one row, and it
            // carries the exact timestamp that was stored.
            info.ID = sID;
            info.X_RECH_POSITION_ID = X_RECH_POSITION_ID;
            info.KUERZEL = sKUERZEL;
            info.CREATED = datetime.Value;
            info.LAST_EDITED = datetime.Value;
            info.ANNOTEXT = sANNOTEXT;
            return info;
        }


        /// <summary>
        /// Zu einer Änderungsnotiz wird die Sachbuchreferenz aus der Datenbank geliefert.
        /// Es wird ein Join über die Positions-ID durchgeführt.
        /// </summary>
        /// <param name="annoUID"></param>
        /// <param name="con"></param>
        /// <returns>CManageError oder null bei Erfolg[string] (die Sachbuch-referenz oder null)</returns>
        public static StringResult GetDocUIDByAnnoUID(
                        string annoUID,
                        OdbcConnection con
                    )
        {
            // Joins the note to its position and returns that position's UID. The result is null
            // when no note has this ID, because ExecuteScalar then returns null. It is an empty
            // string when the UID column is NULL, because DBNull converts to "". On an exception
            // it is also "" with Error set.
            StringResult result = new StringResult();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                // On this error path Result is set to an empty string rather than null, so callers
                // should test Error rather than Result to detect failure.
                result.Result = "";
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText =
                "select SYS_XRECH_POSITIONS.UID from SYS_XRECH_ANNO" +
                " inner join SYS_XRECH_POSITIONS on SYS_XRECH_ANNO.X_RECH_POSITION_ID=SYS_XRECH_POSITIONS.ID" +
                " where SYS_XRECH_ANNO.ID=?";
            command.Parameters.AddWithValue("", annoUID);
            try
            {
                // Only the first column of the first row is read; any further joined rows are
                // ignored.
                object oRsult = command.ExecuteScalar();
                result.Result = oRsult?.ToString();
            }
            catch (Exception ex2)
            {
                result.Result = "";
                result.Error = new CManageError("Fehler beim Laden der Daten: GetDocUIDByAnnoUID: " + ex2.ToString() );
                return result;
            }
            return result;
        }


        /// <summary>
        /// Über den    X_RECH_POSITION_ID werden die Anmerkungen aus der Archivdatenbank ermittelt.
        /// [out]SysERechAnnoInfos GetByIDFromArc
        /// </summary>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static SysERechAnnoInfosView GetByIDFromArc(string X_RECH_POSITION_ID, OdbcConnection con)
        {
            // Reads the archived notes of one position, oldest CREATED first, with the writer's
            // full name. The left join keeps notes whose KUERZEL has no BEN_FULLNAME row; for
            // them, FULLNAME converts from DBNull to "".
            SysERechAnnoInfosView result2 = new SysERechAnnoInfosView();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result2.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetByIDFromArc");
                return result2;
            }
            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText =
                "select \r\n"+
                "SYS_XRECH_ANNO_ARC.ID\r\n"+
                ", SYS_XRECH_ANNO_ARC.X_RECH_POSITION_ID\r\n"+
                ", SYS_XRECH_ANNO_ARC.KUERZEL\r\n"+
                ", SYS_XRECH_ANNO_ARC.CREATED\r\n"+
                ", SYS_XRECH_ANNO_ARC.LAST_EDITED\r\n"+
                ", SYS_XRECH_ANNO_ARC.ANNOTEXT\r\n"+
                ", BEN_FULLNAME.FULLNAME \r\n"+
                "from SYS_XRECH_ANNO_ARC\r\n" +
                "left join BEN_FULLNAME on SYS_XRECH_ANNO_ARC.KUERZEL = BEN_FULLNAME.KUERZEL " +
                "where X_RECH_POSITION_ID=?  order by  CREATED"; 
            command.Parameters.AddWithValue("", X_RECH_POSITION_ID);
            List<SysERechAnnoInfoView> sysERechAnnoInfos = new List<SysERechAnnoInfoView>();
            // Reader errors are not caught here, so they propagate to the caller.
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    SysERechAnnoInfoView info = new SysERechAnnoInfoView();
                    info.ANNOTEXT = reader["ANNOTEXT"].ToString();
                    info.ID = reader["ID"].ToString();
                    info.X_RECH_POSITION_ID = reader["X_RECH_POSITION_ID"].ToString();
                    // The direct casts require CREATED and LAST_EDITED to be non-NULL in every
                    // returned row; a DBNull value would make the cast throw.
                    info.CREATED = (DateTime)reader["CREATED"];
                    info.LAST_EDITED = (DateTime)reader["LAST_EDITED"];
                    info.KUERZEL = reader["KUERZEL"].ToString();
                    info.FULLNAME = reader["FULLNAME"].ToString();

                    sysERechAnnoInfos.Add(info);
                }
            }
            // When no row matches, Results is an empty array, not null.
            result2.Results = sysERechAnnoInfos.ToArray();
            return result2;
        }


        /// <summary>
        /// Eine Änderungsnotiz wird anhand der ID gelöscht.
        /// </summary>
        /// <param name="annoUID"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult DeleteByPK( string annoUID, OdbcConnection con)
        {
            // The result starts as true and is set to false only on a connection or execution
            // error. The affected row count is ignored, so deleting an ID that does not exist
            // still reports success.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText =
                "delete from SYS_XRECH_ANNO where ID=? ";
            command.Parameters.AddWithValue("", annoUID);
            try
            {
                command.ExecuteNonQuery();
            }
            catch( Exception ex )
            {
                // Unlike the catch in the three-key Delete overloads, this one includes the
                // exception text in the error message.
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Notiz: DeleteByPK: "+ex.ToString());
                return result;
            }
            return result;
        }


        /// <summary>
        /// Alle Änderungsnotizen mit der Positions- und KUERZEL-ID können gelöscht werden.
        /// </summary>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="sKUERZEL"></param>
        /// <param name="dtCreated"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult Delete(
                    string X_RECH_POSITION_ID,
                    string sKUERZEL,
                    DateTime dtCreated,
                    OdbcConnection con
                )
        {
            // Deletes the notes that match position ID, KUERZEL and CREATED all together. The
            // connection is opened before the parameters are validated, and the number of deleted
            // rows is not checked.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            // Both key strings are limited to 64 characters, matching the column widths. Null or
            // empty values pass this check and go to the statement as they are.
            if (!string.IsNullOrEmpty(X_RECH_POSITION_ID) && X_RECH_POSITION_ID.Length > 64)
            {
                result.Result = false;
                result.Error = new CManageError(
                        string.Format("{0} Der Parameter {1} ist ungültig.", nameof(Delete), nameof(X_RECH_POSITION_ID))
                    );
                return result;
            }
            if (!string.IsNullOrEmpty(sKUERZEL) && sKUERZEL.Length > 64)
            {
                result.Result = false;
                result.Error = new CManageError(
                        string.Format("{0} Der Parameter {1} ist ungültig.", nameof(Delete), nameof(sKUERZEL))
                    );
                return result;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "delete from SYS_XRECH_ANNO where X_RECH_POSITION_ID=? and KUERZEL=? and CREATED=?";
            command.Parameters.AddWithValue("", X_RECH_POSITION_ID);
            command.Parameters.AddWithValue("", sKUERZEL);
            // CREATED is compared for equality, so the caller must pass the exact stored
            // timestamp, for example one read back by GetByID, and not a value rounded or
            // re-entered by hand.
            command.Parameters.AddWithValue("", dtCreated);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // The exception text is not included in this message, so the cause of the failure
                // is lost at this point.
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Notiz: Delete");
                return result;
            }
            return result;
        }


        /// <summary>
        /// DELETE from SYS_XRECH_ANNO where X_RECH_POSITION_ID=? 
        /// Alle Änderungsnotizen mit der RechnungsposITIONS-ID werden gelöscht.
        /// </summary>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult Delete(string X_RECH_POSITION_ID, OdbcConnection con)
        {
            // Removes every note of one position in a single statement. A position without notes
            // deletes nothing and still returns Result true.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText =
                "delete from SYS_XRECH_ANNO where X_RECH_POSITION_ID=? ";
            command.Parameters.AddWithValue("", X_RECH_POSITION_ID);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex )
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Notiz: Delete: "+ex.ToString());
                return result;
            }
            return result;
        }


        /// <summary>
        /// Die Änderungsnotiz 'annoInfo' mit der ID, dem KUERZEL und dem Erstellungsdatum wird aus der Datenbank gelöscht.
        /// DELETE from SYS_XRECH_ANNO where ID=? and KUERZEL=? and CREATED=?
        /// Ist ID oder KUERZEL ungültig,
        /// wird stattdessen eine CManageError geliefert.
        /// </summary>
        /// <param name="annoInfo"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult Delete(
            SysXRechAnnoInfo annoInfo,
            OdbcConnection con
        )
        {
            // annoInfo must not be null: its ID is read at the validation step without a null
            // check. Here the note is identified by its own ID, together with KUERZEL and CREATED.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            // The same 64-character limits are applied to ID and KUERZEL as in the other
            // overloads.
            if (!string.IsNullOrEmpty(annoInfo.ID) && annoInfo.ID.Length > 64)
            {
                result.Result = false;
                result.Error = new CManageError(
                        string.Format("{0} Der Parameter {1} ist ungültig.", nameof(Delete), nameof(annoInfo.ID))
                    );
                return result;
            }
            if (!string.IsNullOrEmpty(annoInfo.KUERZEL) && annoInfo.KUERZEL.Length > 64)
            {
                result.Result = false;
                result.Error = new CManageError(
                        string.Format("{0} Der Parameter {1} ist ungültig.", nameof(Delete), nameof(annoInfo.KUERZEL))
                    );
                return result;
            }

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "delete from SYS_XRECH_ANNO where ID=? and KUERZEL=? and CREATED=?";
            command.Parameters.AddWithValue("", annoInfo.ID);
            command.Parameters.AddWithValue("", annoInfo.KUERZEL);
            // CREATED has to equal the stored value exactly for the row to match.
            command.Parameters.AddWithValue("", annoInfo.CREATED);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Notiz: Delete");
                return result;
            }
            return result;
        }


        /// <summary>
        /// Änderungsvermerke werden gelöscht.
        /// </summary>
        /// <param name="sArrAnnoIDs"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult Delete(string[] sArrAnnoIDs, OdbcConnection con)
        {
            // Deletes several notes by ID in one statement. sArrAnnoIDs must not be null, because
            // its Length is read unguarded.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            // Builds one placeholder per ID. For example, three IDs give "?,?,?" and the statement
            // becomes "ID in (?,?,?)". An empty array gives "''", so the statement stays valid
            // SQL, since "in ()" would be a syntax error.
            string placeholders = sArrAnnoIDs.Length == 0 ? "''" : string.Join(",", sArrAnnoIDs.Select(id => "?"));
            OdbcCommand command = new OdbcCommand(
                                        "",
                                        con
                                    );
            command.CommandText =
                "delete from SYS_XRECH_ANNO where ID in ("+placeholders+")";
            foreach (string id in sArrAnnoIDs)
            {
                // The parameters are added in the same order as the placeholders. A null entry is
                // bound as an empty string so that the count of parameters still matches.
                command.Parameters.AddWithValue("", id ?? "");
            }
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Notiz: Delete: "+ex.ToString());
                return result;
            }
            return result;
        }


        /// <summary>
        /// Diese Methode dient dazu, in die Arbeitsdatenbank oder in die ARchiv-Db 
        /// Änderungsvermerke zu Speichern.
        /// Die Rechnungspositions-ID wird dem Parameter 'X_RECH_POSITION_ID' entnommen.
        /// Beim Speichern in die Archiv-Db wird eine neue ID errechnet.
        /// </summary>
        /// <param name="sysERechAnnoInfos"></param>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="dbtype"></param>
        /// <param name="con"></param>
        /// <param name="bIsArchive">Wenn true, wird in die Archiv-Db gespeichert.</param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult SaveToDB( 
            SysXRechAnnoInfo[] sysERechAnnoInfos, 
            string X_RECH_POSITION_ID, 
            DBType dbtype,
            OdbcConnection con,
            bool bIsArchive = false
        )
        {
            // Inserts each note with the position ID given as a parameter, which takes the place
            // of the note's own X_RECH_POSITION_ID. An empty array inserts nothing and returns
            // Result true.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return result;
            }

            // There is no transaction here. If a later note fails, the notes inserted before it
            // stay in the table, and the loop stops at that first failure.
            foreach (SysXRechAnnoInfo info in sysERechAnnoInfos)
            {
                // A failed time lookup aborts the save. The timestamps written below are taken
                // from the note itself, so copies keep their original CREATED and LAST_EDITED.
                DateTime? datetime = CDbFunctions.GetDBTime(dbtype, con);
                if (!datetime.HasValue)
                {
                    result.Result = false;
                    result.Error = new CManageError("Datenbankzeit konnte nicht ermittelt werden: SaveToDB");
                    return result;
                }

                DateTime CREATED = info.CREATED;
                DateTime LAST_EDITED = info.LAST_EDITED;

                string table = "";
                string ID = "";
                // Archive rows get a fresh GUID as ID, so the same note can be archived more than
                // once without an ID clash. Working-table rows keep info.ID.
                if (bIsArchive)
                {
                    table = "SYS_XRECH_ANNO_ARC";
                    ID = Guid.NewGuid().ToString("N");
                }
                else
                {
                    table = "SYS_XRECH_ANNO";
                    ID = info.ID;
                }
                OdbcCommand command = new OdbcCommand(
                                        "",
                                        con
                                    );
                // The table name is interpolated into the SQL but can only be one of the two
                // constants chosen above; all values are still bound as parameters.
                command.CommandText =
                    $"insert into {table} (ID, X_RECH_POSITION_ID,  KUERZEL, CREATED, LAST_EDITED, ANNOTEXT) " +
                    "values (?,?,?,?,?,?)";

                command.Parameters.AddWithValue("", ID);
                command.Parameters.AddWithValue("", X_RECH_POSITION_ID);
                command.Parameters.AddWithValue("", info.KUERZEL);
                command.Parameters.AddWithValue("", CREATED);
                command.Parameters.AddWithValue("", LAST_EDITED);
                command.Parameters.AddWithValue("", info.ANNOTEXT);
                // Exceptions from the insert are not caught and propagate to the caller.
                int nrows = command.ExecuteNonQuery();
                if (nrows == 0)
                {
                    result.Result= false;
                    result.Error = new CManageError("Fehler beim Speichern des Datensatzes: SaveToDB");
                    return result;
                }
            }
            return result;
        }


        /// <summary>
        /// UPDATE SYS_XRECH_ANNO where ID=? and KUERZEL=? and CREATED=?
        /// </summary>
        /// <param name="info"></param>
        /// <param name="dbType"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult mit Error oder BoolResult{Result=true}[BoolResult]</returns>
        public static BoolResult Update(SysXRechAnnoInfo info, DBType dbType, OdbcConnection con)
        {
            // Changes only ANNOTEXT and LAST_EDITED. It first checks existence by position ID,
            // KUERZEL and CREATED, then takes a fresh database time, then updates the row that
            // matches by ID, KUERZEL and CREATED. Both keys therefore have to be consistent in
            // info.
            BoolResult result = new BoolResult(true);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Result = false;
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Update");
                return result;
            }

            // Exists does not open the connection itself; it relies on the open done just above.
            // Any error inside Exists also yields false here, so a query failure is reported as
            // "does not exist".
            if (!Exists(
                info.X_RECH_POSITION_ID,
                info.KUERZEL,
                info.CREATED,
                con).Result )
            {
                result.Result = false;
                result.Error = new CManageError("Der Eintrag exisitiert nicht: Update");
                return result;
            }

            DateTime? datetime = CDbFunctions.GetDBTime(dbType, con);
            if (!datetime.HasValue)
            {
                result.Result = false;
                result.Error = new CManageError("Datenbankzeit konnte nicht ermittelt werden: Update");
                return result;
            }
            // The caller's object receives the new LAST_EDITED before the update runs. It keeps
            // this value even if the update then affects no row.
            info.LAST_EDITED = datetime.Value;

            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText =
                "update SYS_XRECH_ANNO set " +
                "LAST_EDITED=?, " +
                "ANNOTEXT=? " +
                "where ID=? and KUERZEL=?  and CREATED=?";

            // The parameter order must follow the placeholders: LAST_EDITED and ANNOTEXT in the
            // SET clause first, then ID, KUERZEL and CREATED in the WHERE clause.
            command.Parameters.AddWithValue("",datetime.Value);
            command.Parameters.AddWithValue("", info.ANNOTEXT);
            command.Parameters.AddWithValue("", info.ID);
            command.Parameters.AddWithValue("", info.KUERZEL);
            command.Parameters.AddWithValue("", info.CREATED);

            // A count of zero means the ID, KUERZEL and CREATED triple matched no row, for example
            // because the ID belongs to a different note than the position key did.
            int nrows = command.ExecuteNonQuery();
            if (nrows == 0)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Aktualisieren der Notiz: Update");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Nur der Bearbeiter darf seine Änderungsnotiz bearbeiten.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="sKUERZELToEdit"></param>
        /// <param name="con"></param>
        /// <returns>BoolResult</returns>
        public static BoolResult CanModify(SysXRechAnnoInfo info, string sKUERZELToEdit, OdbcConnection con)
        {
            // Unlike the other methods, which return errors in a result object, this one throws
            // for a null note or a blank KUERZEL.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            if (string.IsNullOrWhiteSpace(sKUERZELToEdit))
            {
                throw new ArgumentNullException(nameof(sKUERZELToEdit));
            }

            // The result starts as false, so a note that is not found yields false without an
            // Error. The connection is not opened here and must already be open; otherwise the
            // resulting exception becomes an Error.
            BoolResult result = new BoolResult(false);
            try
            {
                OdbcCommand command = new OdbcCommand("", con);
                // The row is looked up with the note's own KUERZEL. A match below therefore means
                // that the note's stored writer equals the editing user.
                command.CommandText = "select * from SYS_XRECH_ANNO where ID=? and KUERZEL=? and CREATED=?";
                command.Parameters.AddWithValue("", info.ID);
                command.Parameters.AddWithValue("", info.KUERZEL);
                command.Parameters.AddWithValue("", info.CREATED);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        string kuerzel = reader["KUERZEL"].ToString();
                        // String == is an ordinal, case-sensitive comparison. For example, a note
                        // by "ABC" checked with "ABC" gives true, while "abc" gives false.
                        if (kuerzel == sKUERZELToEdit)
                        {
                            result.Result = true;
                        }
                        else
                        {
                            result.Result = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                result.Result = false;
                // Database errors are stored in Error with the full exception text, and Result
                // stays false.
                result.Error = new CManageError(string.Format("Fehler bei {0}: {1}", nameof(CanModify), ex));
            }

            return result;
        }


        /// <summary>
        /// Liefert true, wenn eine Notiz mit Datum der Erstellung, der Rechnungspositions-ID,
        /// und dem die Notiz schreibenden Kürzel existiert.
        /// </summary>
        /// <param name="sX_RECH_POSITION_ID"></param>
        /// <param name="sKUERZEL"></param>
        /// <param name="dtCreated"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        static BoolResult Exists(string sX_RECH_POSITION_ID, string sKUERZEL,  DateTime dtCreated, OdbcConnection con)
        {
            // Private, so only Update uses it. It does not open the connection, and its Result is
            // false both for no match and on an exception.
            BoolResult result = new BoolResult(false);
            try
            {
                OdbcCommand command = new OdbcCommand("", con);
                command.CommandText = "select * from SYS_XRECH_ANNO where X_RECH_POSITION_ID=? and KUERZEL=? and CREATED=?";
                command.Parameters.AddWithValue("", sX_RECH_POSITION_ID);
                command.Parameters.AddWithValue("", sKUERZEL);
                command.Parameters.AddWithValue("", dtCreated);

                // The return value of ExecuteNonQuery is taken as the answer: 0 counts as not
                // found, and any other value counts as found.
                if (command.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                }
                else
                {
                    result.Result = true;
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(string.Format("Fehler bei {0}: {1}", nameof(Exists), ex));
            }
            
            return result;
        }


        /// <summary>
        /// Diese Funktion prüft, ob die Rechnungsposition
        /// eine Änderungsnotiz(en) besitzt.
        /// </summary>
        /// <param name="sX_RECH_POSITION_ID"></param>
        /// <param name="con"></param>
        /// <returns>true bei vorhandener Änderungsnotiz oder false, wenn keine vorhanden.</returns>
        public static BoolResult HasAnno(string sX_RECH_POSITION_ID, OdbcConnection con)
        {
            // Reports whether a position has at least one note. It reads only the first row and
            // does not open the connection, so the connection must already be open.
            BoolResult result = new BoolResult(false);
            try
            {
                OdbcCommand command = new OdbcCommand("", con);
                command.CommandText = "select ID from SYS_XRECH_ANNO where  X_RECH_POSITION_ID=?";
                command.Parameters.AddWithValue("", sX_RECH_POSITION_ID);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // If no row is read, Result keeps its starting value of false and Error
                        // stays null, which tells "no notes" apart from a failed query.
                        result.Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(string.Format("Fehler bei {0}: {1}", nameof(HasAnno), ex));
            }

            return result;
        }


        /// <summary>
        /// Die Notizen für der Rechnungspositions-ID werden ermittelt.
        /// </summary>
        /// <param name="sX_RECH_POSITION_ID"></param>
        /// <param name="sPOS_ID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static SysERechAnnoInfos GetByID(string sX_RECH_POSITION_ID, string sPOS_ID, OdbcConnection con, bool bIsArchiv = false)
        {
            // Reads the notes of one position from the working table, or from the archive when
            // bIsArchiv is true. They are ordered by LAST_EDITED, whereas the view methods order
            // by CREATED.
            SysERechAnnoInfos result = new SysERechAnnoInfos();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetByID");
                return result;
            }
            string strTable = bIsArchiv ? "SYS_XRECH_ANNO_ARC" : "SYS_XRECH_ANNO";
            OdbcCommand command = new OdbcCommand("", con);
            // The table name comes from one of the two constants above; the position ID is bound
            // as a parameter.
            command.CommandText = $"select * from {strTable} where X_RECH_POSITION_ID=?  order by LAST_EDITED";
            command.Parameters.AddWithValue("", sX_RECH_POSITION_ID);
            List<SysXRechAnnoInfo> sysERechAnnoInfos = new List<SysXRechAnnoInfo>();
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    SysXRechAnnoInfo info = new SysXRechAnnoInfo();
                    info.ANNOTEXT = reader["ANNOTEXT"].ToString();
                    info.ID = reader["ID"].ToString();
                    info.X_RECH_POSITION_ID = reader["X_RECH_POSITION_ID"].ToString();
                    // CREATED and LAST_EDITED must be non-NULL in every row, or the cast throws.
                    // Reader errors are not caught and propagate to the caller.
                    info.CREATED = (DateTime)reader["CREATED"];
                    info.LAST_EDITED = (DateTime)reader["LAST_EDITED"];
                    info.KUERZEL = reader["KUERZEL"].ToString();

                    sysERechAnnoInfos.Add(info);
                }
            }
            // An empty array is returned when the position has no notes.
            result.Results = sysERechAnnoInfos.ToArray();
            return result;
        }


        /// <summary>
        /// Die Notiz wird anhand der ID ermittelt.
        /// </summary>
        /// <param name="sAnnoID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static SysXRechAnnoInfo GetByID(string sAnnoID, OdbcConnection con)
        {
            // Returns an info with Error set when the connection fails, but returns null when no
            // note has this ID, so callers must handle both cases.
            SysXRechAnnoInfo info = new SysXRechAnnoInfo();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                info.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetByID");
                return info;
            }
            OdbcCommand command = new OdbcCommand("", con);
            command.CommandText = "select * from SYS_XRECH_ANNO where ID=? order by X_RECH_POSITION_ID, CREATED";
            command.Parameters.AddWithValue("", sAnnoID);

            SysXRechAnnoInfo retInfo = null;
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                // Only the first matching row is read; IDs are GUIDs created by Create or
                // SaveToDB.
                if (reader.Read())
                {
                    retInfo = new SysXRechAnnoInfo();
                    retInfo.ANNOTEXT = reader["ANNOTEXT"].ToString();
                    retInfo.X_RECH_POSITION_ID = reader["X_RECH_POSITION_ID"].ToString();
                    retInfo.ID = reader["ID"].ToString();
                    retInfo.CREATED = (DateTime)reader["CREATED"];
                    retInfo.LAST_EDITED = (DateTime)reader["LAST_EDITED"];
                    retInfo.KUERZEL = reader["KUERZEL"].ToString();
                }
            }
            // The info created at the start is used only for the connection error; a successful
            // lookup returns the separately built object.
            return retInfo;
        }


        /// <summary>
        /// //STORY: 23491 Die Notizen des Benutzers können in der Annotations-Liste angezeigt werden.
        /// Die Notizen für der Rechnungspositions-ID werden ermittelt.
        /// </summary>
        /// <param name="X_RECH_POSITION_ID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static SysERechAnnoInfosView GetByID4View(string X_RECH_POSITION_ID, OdbcConnection con)
        {
            // Same query shape as GetByIDFromArc but on the working table. It adds FULLNAME
            // through a left join, so notes without a BEN_FULLNAME row still appear with an empty
            // name.
            SysERechAnnoInfosView result = new SysERechAnnoInfosView();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                result.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetByID");
                return result;
            }
            OdbcCommand command = new OdbcCommand("", con);
            // FULLNAME
            command.CommandText =
                "select SYS_XRECH_ANNO.ID,\r\n" +
                " SYS_XRECH_ANNO.X_RECH_POSITION_ID,\r\n" +
                " SYS_XRECH_ANNO.KUERZEL,\r\n" +
                " SYS_XRECH_ANNO.CREATED,\r\n" +
                " SYS_XRECH_ANNO.LAST_EDITED,\r\n" +
                " SYS_XRECH_ANNO.ANNOTEXT,\r\n" +
                " BEN_FULLNAME.FULLNAME\r\n" +
                " from SYS_XRECH_ANNO \r\n" +
                " left join BEN_FULLNAME on SYS_XRECH_ANNO.KUERZEL = BEN_FULLNAME.KUERZEL \r\n" +
                " where X_RECH_POSITION_ID=?  order by  CREATED\r\n";
            command.Parameters.AddWithValue("", X_RECH_POSITION_ID );
            List<SysERechAnnoInfoView> sysERechAnnoInfos = new List<SysERechAnnoInfoView>();
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The fields are filled in the same way as in GetByIDFromArc; the non-NULL
                    // rule for CREATED and LAST_EDITED applies here too.
                    SysERechAnnoInfoView info = new SysERechAnnoInfoView();
                    info.ANNOTEXT = reader["ANNOTEXT"].ToString();
                    info.ID = reader["ID"].ToString();
                    info.X_RECH_POSITION_ID = reader["X_RECH_POSITION_ID"].ToString();
                    info.CREATED = (DateTime)reader["CREATED"];
                    info.LAST_EDITED = (DateTime)reader["LAST_EDITED"];
                    info.KUERZEL = reader["KUERZEL"].ToString();
                    info.FULLNAME = reader["FULLNAME"].ToString();

                    sysERechAnnoInfos.Add(info);
                }
            }
            // Rows come oldest CREATED first; no rows give an empty array, not null.
            result.Results = sysERechAnnoInfos.ToArray();
            return result;
        }

        /// <summary>
        /// Diese Eigenschaft dient für die Übersetzung der Views SpalteBeschriftungen
        /// für die Tabelle Rechnungspositionsnotiz.
        /// </summary>
        public static readonly Dictionary<string, string> DIC_IvoiceAnnoDataColumnCaption4ViewModel_DE = new Dictionary<string, string>()
        {
            { nameof(SysERechAnnoInfoView.KUERZEL), "Kuerzel" },
            { nameof(SysERechAnnoInfoView.FULLNAME), "Benutzer" },
            { nameof(SysERechAnnoInfoView.CREATED), "Erstellt am" },
            { nameof(SysERechAnnoInfoView.LAST_EDITED), "Geändert am" },
            { nameof(SysERechAnnoInfoView.ANNOTEXT), "Anmerkung" }
        };
    }
}
