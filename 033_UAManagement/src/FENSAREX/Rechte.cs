/*
 * Reads and writes archive-folder access rights in an ODBC database, where each right row links a
 * group NAME or a user KUERZEL to an ARO folder id and three J/N flags for write, read and delete.
 * Public methods check their parameters and confirm the group or folder exists, then hand off to
 * internal WithoutParamCheck variants that run the actual SQL. No method lets a database exception
 * escape its try block; failures come back in an Error property or as a returned CManageError, so
 * callers must test Error before using results. Methods that take a connection open it when needed
 * but never close it; only the connection-string overload of GetUserRechteByARO owns and closes
 * its connection. UpdateUserRightsTabFromView refills the BENUTZERRECHTE table from the
 * V_BENUTZERRECHTE view, which GetUserRechteByARO queries directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Stateless static helpers; every database call works on a connection supplied by the caller.
    /// </summary>
    public class Rechte
    {
        /// <summary>
        /// Owns its connection: opens it, delegates to the connection overload, and closes it in
        /// finally. If anything in the try throws, the result is replaced by a fresh RechteInfo
        /// whose only set field is an Error about opening the connection; Id, ARO and the flags
        /// stay default.
        /// </summary>
        public static RechteInfo GetUserRechteByARO(string sARO, string sKuerzel, string sCon)
        {
            RechteInfo ri = null;

            using (OdbcConnection con = new OdbcConnection(sCon))            
            {
                try
                {
                    con.Open();
                    ri = GetUserRechteByARO(sARO, sKuerzel, con);
                }                
                catch
                {
                    ri = new RechteInfo();
                    ri.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung!");
                }
                finally
                {
                    // Close only when the open succeeded; the using block disposes the connection
                    // afterwards either way.
                    if (con.State == ConnectionState.Open)
                    {                        
                        con.Close();
                    }
                }
            }

            return ri;
        }
        /// <summary>
        /// Makes sure the user's group from Gruppe.CreateAutoUserGroup can read and write the
        /// folder. If the group already has an entry for this ARO with both LESEN and SCHREIBEN
        /// set, nothing is written and true is returned. Otherwise the group gets read and write on
        /// the folder, then the group "Administratoren" gets read, write and delete on it. Returns
        /// false as soon as either update reports an Error.
        /// </summary>
        public static bool SetFolderRightToUser(UserInfo user, Archiv.OrdnerInfo ordner, bool bSBAFlag, OdbcConnection conn)
        {
            GruppenInfo gi = Gruppe.CreateAutoUserGroup(null, user.KUERZEL, user.NAME, bSBAFlag, conn);

            RechteInfo ri = null;
            // With no folder rights on the group, ri stays null and the grant path below runs.
            if (gi.OrdnerRechte != null)
                ri = Array.Find<RechteInfo>(gi.OrdnerRechte, r => r.ARO == ordner.Id);
            // Example: an entry with LESEN true and SCHREIBEN false still triggers the update,
            // because both flags are required.
            if ((ri == null) || (!ri.LESEN) || (!ri.SCHREIBEN))
            {
                // Passing null for the delete flag keeps an existing row's LOESCHEN value; for a
                // new row it becomes N.
                RechteInfos rights = Rechte.UpdateGruppenRechte(gi.NAME, new string [] { ordner.Id }, true, true, null, conn);
                if (rights.Error != null)
                {
                    return false;
                }
                //auch denn Administratoren zugruff geben
                rights = Rechte.UpdateGruppenRechte("Administratoren", new string[] { ordner.Id }, true, true, true, conn);
                if (rights.Error != null)
                {
                    return false;
                }
               

            }
            return true;
        }

        /// <summary>
        /// Lists every BENUTZERRECHTE row for one KUERZEL. Each RechteInfo takes its Id from the
        /// argument rather than from the column. With no matching rows, Result is an empty array,
        /// not null. On an exception, Result stays null and Error carries the message.
        /// </summary>
        public static RechteInfos GetUserRechteByKuerzel(string sKuerzel, OdbcConnection con)
        {

            RechteInfos ris = new RechteInfos();
            string sSql = @"
SELECT KUERZEL, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM BENUTZERRECHTE
WHERE KUERZEL = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            // A null KUERZEL is sent as DBNull; under standard SQL, "KUERZEL = NULL" matches
            // nothing, so Result is empty.
            cmd.Parameters.AddWithValue("", (object)sKuerzel ?? DBNull.Value);
            OdbcDataReader reader = null;
            try
            {
                // The connection is opened if needed and left open for the caller.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                reader = cmd.ExecuteReader();

                List<RechteInfo> lri = new List<RechteInfo>();
                while (reader.Read())
                {
                    RechteInfo ri = new RechteInfo();
                    ri.Id = sKuerzel;
                    ri.ARO = reader["ARO"].ToString();
                    // Only the exact text "J" counts as true; "N", "j", NULL and anything else
                    // give false.
                    ri.SCHREIBEN = reader["SCHREIBEN"].ToString() == "J";
                    ri.LESEN = reader["LESEN"].ToString() == "J";
                    ri.LOESCHEN = reader["LOESCHEN"].ToString() == "J";
                    lri.Add(ri);
                }
                ris.Result = lri.ToArray();
            }
            catch (Exception e)
            {
                ris.Error = new CManageError($"RechteInfos konnte nicht erstellt werden.{Environment.NewLine} -{e.Message}");
            }
            finally
            {
                // Closing the reader frees the connection for later commands, even after an
                // exception.
                if (reader != null)
                {
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                    }
                    reader = null;
                }
            }

            return ris;

        }


        /// <summary>
        /// Reads one user's rights on one folder from the view V_BENUTZERRECHTE. If no row matches,
        /// all three flags are false and Error stays null, so a missing user and a user with no
        /// rights look the same. If ExecuteReader throws, Id and ARO remain unset and only Error is
        /// filled.
        /// </summary>
        public static RechteInfo GetUserRechteByARO(string sARO, string sKuerzel, OdbcConnection con)
        {

            RechteInfo ri = new RechteInfo();

            string sSql = @"
SELECT KUERZEL, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM V_BENUTZERRECHTE
WHERE KUERZEL = ? AND ARO = ?";

            OdbcCommand cmd = new OdbcCommand(sSql, con);
            // ODBC binds "?" placeholders by position and ignores the empty names, so KUERZEL must
            // be added before ARO.
            cmd.Parameters.AddWithValue("", (object)sKuerzel ?? DBNull.Value);
            cmd.Parameters.AddWithValue("", (object)sARO ?? DBNull.Value);
            OdbcDataReader reader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                reader = cmd.ExecuteReader();

                ri.Id = sKuerzel;
                ri.ARO = sARO;
                // Only the first row is used; any further rows for the same pair are ignored.
                if (reader.Read())
                {

                    ri.SCHREIBEN = reader["SCHREIBEN"].ToString() == "J";
                    ri.LESEN = reader["LESEN"].ToString() == "J";
                    ri.LOESCHEN = reader["LOESCHEN"].ToString() == "J";
                }
                else
                {
                    ri.SCHREIBEN = false;
                    ri.LESEN = false;
                    ri.LOESCHEN = false;
                }

            }
            catch (Exception e)
            {
                ri.Error = new CManageError($"RechteInfos konnte nicht erstellt werden.{Environment.NewLine} -{e.Message}");
            }
            finally
            {
                if (reader != null)
                {
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                    }
                    reader = null;
                }
            }

            return ri;

        }
        /// <summary>
        /// Checks the connection and group name, confirms the group exists in GRUPPE, then
        /// delegates to GetGruppenRechteWithoutParamCheck. Example: a count of 0 sets a "does not
        /// exist" Error and skips the query. A null or unparseable count sets no Error, so the
        /// rights query still runs.
        /// </summary>
        public static RechteInfos GetGruppenRechte(string sGruppenName, OdbcConnection con)
        {
            RechteInfos ris = new RechteInfos();

            if (con == null)
            {
                ris.Error = new CManageError(@"Der Parameter con ist null.");
                return ris;
            }

            if (!Gruppe.IsValidName(sGruppenName))
            {
                ris.Error = new CManageError(@"Der Parameter sGruppenName ist ungültig.");
                return ris;
            }

            // Gruppe vorhanden?
            string sSql = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                object result = cmd.ExecuteScalar();

                // The placeholder -1 is overwritten by TryParse; a failed parse leaves iCount at 0
                // but inside a branch that is then skipped.
                int iCount = -1;
                if (result != null && (Int32.TryParse(result.ToString(), out iCount)))
                {
                    if (iCount == 0)
                    {
                        ris.Error = new CManageError($"Die Gruppe '{sGruppenName}' existiert nicht.");
                    }
                }
            }
            catch (Exception e)
            {
                // An exception during the existence check returns right away, so the rights query
                // is never attempted.
                ris.Error = new CManageError($@"Gruppenrechte konnten nicht erstellt werden. {Environment.NewLine}{e.Message}");
                return ris;
            }

            if (ris.Error == null)
            {
                ris = GetGruppenRechteWithoutParamCheck(sGruppenName, con);
            }

            return ris;
        }
        /// <summary>
        /// Reads all GRUPPENRECHTE rows for one group without validating anything, opening the
        /// connection if needed. Unlike GetUserRechteByKuerzel, each Id comes from the NAME column.
        /// </summary>
        internal static RechteInfos GetGruppenRechteWithoutParamCheck(string sGruppenName, OdbcConnection con)
        {
            RechteInfos ris = new RechteInfos();

            List<RechteInfo> listRi = new List<RechteInfo>();
            string sSql = @"
SELECT NAME, ARO, SCHREIBEN, LESEN, LOESCHEN
FROM GRUPPENRECHTE
WHERE NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", (object)sGruppenName ?? DBNull.Value);
            OdbcDataReader reader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    RechteInfo ri = new RechteInfo();
                    ri.Id = reader["NAME"].ToString();
                    ri.ARO = reader["ARO"].ToString();
                    ri.SCHREIBEN = reader["SCHREIBEN"].ToString() == "J";
                    ri.LESEN = reader["LESEN"].ToString() == "J";
                    ri.LOESCHEN = reader["LOESCHEN"].ToString() == "J";

                    listRi.Add(ri);
                }
            }
            catch (Exception e)
            {
                ris.Error = new CManageError($"RechteInfos konnte nicht erstellt werden.{Environment.NewLine} -{e.Message}");
            }
            finally
            {
                if (reader != null)
                {
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                    }
                    reader = null;
                }
            }

            // Result stays null both on error and when the group has no rows; callers must treat a
            // null Result with a null Error as "no rights".
            if ((ris.Error == null) && (listRi.Count > 0))
            {
                ris.Result = listRi.ToArray();
            }

            return ris;
        }

        /// <summary>
        /// Checks the connection, group name and group existence the same way GetGruppenRechte
        /// does, then removes every GRUPPENRECHTE row of the group. Returns null on success,
        /// otherwise the first error found.
        /// </summary>
        public static CManageError DeleteGruppenRechte(string sGruppenName, OdbcConnection con)
        {
            CManageError ret = null;
            if (con == null)
            {
                ret = new CManageError(@"Der Parameter con ist null.");
                return ret;
            }

            if (!Gruppe.IsValidName(sGruppenName))
            {
                ret = new CManageError(@"Der sGruppenName con ist ungültig.");
                return ret;
            }

            // Gruppe vorhanden?
            string sSql = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                object result = cmd.ExecuteScalar();

                int iCount = -1;
                if (result != null && (Int32.TryParse(result.ToString(), out iCount)))
                {
                    if (iCount == 0)
                    {
                        ret = new CManageError($"Die Gruppe '{sGruppenName}' existiert nicht.");
                    }
                }
            }
            catch (Exception e)
            {
                ret = new CManageError($@"Gruppenrechte konnten nicht gelöscht werden. {Environment.NewLine}{e.Message}");
                return ret;
            }

            if(ret == null)
            {
                ret = DeleteGruppenRechteWithoutParamCheck(sGruppenName, con);
            }

            return ret;
        }
        /// <summary>
        /// Deletes all rights rows of the group with no checks; deleting zero rows is not an error
        /// and returns null.
        /// </summary>
        internal static CManageError DeleteGruppenRechteWithoutParamCheck(string sGruppenName, OdbcConnection con)
        {
            CManageError ret = null;

            string sSql = "delete from GRUPPENRECHTE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ret = new CManageError($@"Gruppenrechte konnten nicht gelöscht werden. {Environment.NewLine}{e.Message}");
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Adds one rights row after checking the connection, group name and folder id format, then
        /// confirms that both the group in GRUPPE and the folder in ORDNER exist. The folder is
        /// checked only when the group check set no Error. Nothing here tests for an existing row
        /// with the same NAME and ARO, so whether a duplicate is rejected depends on the database;
        /// a rejection comes back as Error.
        /// </summary>
        public static RechteInfo Create(string sGruppenName, string sArchivOrdnerId, bool bSreiben, bool bLesen, bool bLoeschen, OdbcConnection con)
        {
            RechteInfo ri = new RechteInfo();

            if (con == null)
            {
                ri.Error = new CManageError(@"Der Parameter con ist null.");
                return ri;
            }

            if (!Gruppe.IsValidName(sGruppenName))
            {
                ri.Error = new CManageError(@"Der Parameter sGrupenName ist ungültig.");
                return ri;
            }

            if (!Archiv.Ordner.IsValidId(sArchivOrdnerId))
            {
                ri.Error = new CManageError(@"Der Parameter sArchivOrdnerId ist ungültig.");
                return ri;
            }

            // Gruppe vorhanden?
            string sSql = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                int iCount = -1;
                object result = cmd.ExecuteScalar();

                if (result != null && (Int32.TryParse(result.ToString(), out iCount)))
                {
                    if (iCount == 0)
                    {
                        ri.Error = new CManageError($"Die Gruppe '{sGruppenName}' existiert nicht.");
                    }
                }

                if (ri.Error == null)
                {
                    // Archivordner vorhanden?
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from ORDNER where ARO = ?";
                    cmd.Parameters.AddWithValue("", sArchivOrdnerId);

                    iCount = -1;
                    result = cmd.ExecuteScalar();

                    if (result != null && (Int32.TryParse(result.ToString(), out iCount)))
                    {
                        if (iCount == 0)
                        {
                            ri.Error = new CManageError($"Der Archivordner mit ID'{sArchivOrdnerId}' existiert nicht.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // No early return here: the Error check before delegating is what stops the
                // insert.
                ri.Error = new CManageError($"RechteInfo kann nicht erstellt werden. {Environment.NewLine}{e.Message}");
            }

            if (ri.Error == null)
            {
                ri = CreateWithoutParamCheck(sGruppenName, sArchivOrdnerId, bSreiben, bLesen, bLoeschen, con);
            }
            return ri;
        }
        /// <summary>
        /// Inserts one GRUPPENRECHTE row without checking the group or folder. On success the
        /// returned RechteInfo echoes the arguments; on failure only Error is set and the flags
        /// stay false.
        /// </summary>
        internal static RechteInfo CreateWithoutParamCheck(string sGruppenName, string sArchivOrdnerId, bool bSreiben, bool bLesen, bool bLoeschen, OdbcConnection con)
        {
            RechteInfo ri = new RechteInfo();

            string sSql = "select count(*) from GRUPPE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }


                if (ri.Error == null)
                {

                    cmd.Parameters.Clear();
                    // Parameters must follow the column order NAME, ARO, SCHREIBEN, LESEN,
                    // LOESCHEN.
                    cmd.CommandText = "insert into GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) values (?, ?, ?, ?, ?)";
                    cmd.Parameters.AddWithValue("", sGruppenName);
                    cmd.Parameters.AddWithValue("", sArchivOrdnerId);
                    // true maps to "J" and false to "N", matching the readers that treat only "J"
                    // as granted.
                    cmd.Parameters.AddWithValue("", bSreiben ? "J" : "N");
                    cmd.Parameters.AddWithValue("", bLesen ? "J" : "N");
                    cmd.Parameters.AddWithValue("", bLoeschen ? "J" : "N");
                    cmd.ExecuteNonQuery();

                }
            }
            catch (Exception e)
            {
                ri.Error = new CManageError($"RechteInfo kann nicht erstellt werden. {Environment.NewLine}{e.Message}");
            }

            // Fields are filled only after a successful insert, so a failed call never looks like
            // a granted right.
            if (ri.Error == null)
            {
                ri.Id = sGruppenName;
                ri.ARO = sArchivOrdnerId;
                ri.SCHREIBEN = bSreiben;
                ri.LESEN = bLesen;
                ri.LOESCHEN = bLoeschen;
            }

            return ri;
        }


        /// <summary>
        /// Sets rights for one group on many folders at once. For each flag, null keeps a stored
        /// value (or N for a new row), while true or false overwrites it. Existing rows whose
        /// merged flags are all false are deleted, and new rows with all flags false are never
        /// inserted. Result lists only rows that end up with at least one right, carrying their
        /// merged values. The statements share no transaction, so an exception part-way leaves
        /// earlier writes applied while Result is null.
        /// </summary>
        public static RechteInfos UpdateGruppenRechte(string sGruppenName, string[] sAroArr, bool? bSreiben, bool? bLesen, bool? bLoeschen, OdbcConnection con)
        {
            RechteInfos ris = new RechteInfos();

            // Rows already stored for the requested AROs.
            List<RechteInfo> lriAlteRi = new List<RechteInfo>();
            // Requested AROs with no stored row, starting with all flags false.
            List<RechteInfo> lriNeuRi = new List<RechteInfo>();
            // Rows written with at least one right; this becomes Result.
            List<RechteInfo> lriGeanRi = new List<RechteInfo>();

            if (con == null)
            {
                ris.Error = new CManageError(@"Der Parameter con ist null.");
                return ris;
            }

            if (!Gruppe.IsValidName(sGruppenName))
            {
                ris.Error = new CManageError(@"Der Parameter sGrupenName ist ungültig.");
                return ris;
            }


            // A null array returns with neither Result nor Error. An empty array passes all checks
            // and returns an empty Result.
            if (sAroArr == null)
            {
                return ris;
            }
            bool bOK = true;
            foreach (string sARO in sAroArr)
            {
                if (!Archiv.Ordner.IsValidId(sARO))
                {
                    bOK = false;
                    break;
                }
            }
            // An invalid id sets Error but the method does not return; the group lookup still
            // runs, and the write block is skipped because Error is set. A missing group replaces
            // this message with the "does not exist" one.
            if (!bOK)
            {
                ris.Error = new CManageError("Mindestens ein ArcOrdnerId ist ungültig.");
            }

            // Gruppe vorhanden?
            string sSql = "select NAME, BESCHR, RECHTE, INAKTIV from GRUPPE where NAME = ?";
            OdbcCommand cmd = new OdbcCommand(sSql, con);
            cmd.Parameters.AddWithValue("", sGruppenName);
            OdbcDataReader reader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    bool bInaktiv = reader["INAKTIV"].ToString() == "1";
                }
                else
                {
                    ris.Error = new CManageError($"Die Gruppe '{sGruppenName}' existiert nicht.");
                }

                // The reader must be closed before the same connection can run the next command.
                reader.Close();

                if (ris.Error == null)
                {

                    // Ermitteln welche Datensätze für diese Gruppe und ARO bereits existieren
                    foreach (string sARO in sAroArr)
                    {
                        // Every ARO is classified before any write happens. If an ARO appears
                        // twice in the array with no stored row, it lands in the new list twice
                        // and two inserts are issued.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "select NAME, ARO, SCHREIBEN, LESEN, LOESCHEN from GRUPPENRECHTE where NAME = ? and ARO = ?";
                        cmd.Parameters.AddWithValue("", sGruppenName);
                        cmd.Parameters.AddWithValue("", sARO);

                        reader = cmd.ExecuteReader();
                        if (reader.Read())
                        {
                            RechteInfo ri = new RechteInfo()
                            {
                                Id = reader["NAME"].ToString(),
                                ARO = reader["ARO"].ToString(),
                                LESEN = reader["LESEN"].ToString() == "J" ? true : false,
                                LOESCHEN = reader["LOESCHEN"].ToString() == "J" ? true : false,
                                SCHREIBEN = reader["SCHREIBEN"].ToString() == "J" ? true : false
                            };
                            lriAlteRi.Add(ri);
                        }
                        else
                        {
                            RechteInfo ri = new RechteInfo()
                            {
                                Id = sGruppenName,
                                ARO = sARO,
                                LESEN = false,
                                LOESCHEN = false,
                                SCHREIBEN = false
                            };
                            lriNeuRi.Add(ri);
                        }
                        reader.Close();
                    }



                    // Rechte für bestehende Datensätze aktualisieren:
                    //
                    // Vorhandene Datensätze mit allen falschen Werten werden gelöscht wenn sie geändert werden, da
                    // die Datensätze später nicht mehr benötigt werden. Sie werden nur zur Rückgabe des Aktionsergebnisses verwendet.
                    // Das gleiche gilt für Datensätze mit allen falschen Werten bei vorhandenen Datensätzen.
                    List<RechteInfo> lriAltToDeleteRi = new List<RechteInfo>();
                    cmd.Parameters.Clear();
                    // Parameters are rebuilt for each row in the order SCHREIBEN, LESEN, LOESCHEN,
                    // NAME, ARO, matching the SET clause followed by the WHERE clause.
                    cmd.CommandText = "update GRUPPENRECHTE set SCHREIBEN = ?, LESEN = ?, LOESCHEN = ? where NAME = ? and ARO = ?";

                    foreach (RechteInfo ri in lriAlteRi)
                    {
                        cmd.Parameters.Clear();
                        // Die neuen Werte werden, falls und nur falls sie existieren in die Datensätze geschrieben. 
                        // Bei fehlenden (null) Werten biben die entspechenden Werte erhalten.
                        // Die Rückgabe erfolgt aber bei diesen Werten mit Inhalt.
                        string sVal = bSreiben == null ? (ri.SCHREIBEN ? "J" : "N") : bSreiben.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.SCHREIBEN = sVal == "J";

                        sVal = bLesen == null ? (ri.LESEN ? "J" : "N") : bLesen.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.LESEN = sVal == "J";

                        sVal = bLoeschen == null ? (ri.LOESCHEN ? "J" : "N") : bLoeschen.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.LOESCHEN = sVal == "J";

                        cmd.Parameters.AddWithValue("", sGruppenName);
                        cmd.Parameters.AddWithValue("", ri.ARO);
                        // Example: stored J/J/N updated with (false, false, null) merges to N/N/N,
                        // so the row is queued for deletion instead of being updated.
                        if (ri.LOESCHEN || ri.SCHREIBEN || ri.LESEN)
                        {
                            // Der Datensatz gilt sowohl für gelöschte als auch für geänderte Rechteinfos
                            lriGeanRi.Add(ri);
                            cmd.ExecuteNonQuery();
                        }
                        else
                        {
                            // Datensätze ohne Rechte in neuen Datensätzen müssen gelöscht werden.
                            lriAltToDeleteRi.Add(ri);
                        }


                    }

                    // Insert parameters use the order NAME, ARO, then the flags, which differs
                    // from the update's order.
                    cmd.CommandText = "insert into GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) " +
                        " values (?, ?, ?, ?, ?)";


                    // Fehlende Datensätze anlegen
                    foreach (RechteInfo ri in lriNeuRi)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", sGruppenName);
                        cmd.Parameters.AddWithValue("", ri.ARO);

                        // For a new row the "stored" value is the false set during classification,
                        // so null becomes N.
                        string sVal = bSreiben == null ? (ri.SCHREIBEN ? "J" : "N") : bSreiben.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.SCHREIBEN = sVal == "J";

                        sVal = bLesen == null ? (ri.LESEN ? "J" : "N") : bLesen.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.LESEN = sVal == "J";

                        sVal = bLoeschen == null ? (ri.LOESCHEN ? "J" : "N") : bLoeschen.Value ? "J" : "N";
                        cmd.Parameters.AddWithValue("", sVal);
                        ri.LOESCHEN = sVal == "J";

                        // Example: a new ARO with (null, false, null) merges to N/N/N; nothing is
                        // inserted and the ARO is missing from Result.
                        if (ri.LOESCHEN || ri.SCHREIBEN || ri.LESEN)
                        {
                            // Der Datensatz gilt sowohl für gelöschte als auch für geänderte Rechteinfos
                            lriGeanRi.Add(ri);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Datensätze die mit falschen Angaben für diese Gruppe und ARO vorhanden sind werden gelöscht
                    cmd.CommandText = "delete from GRUPPENRECHTE where NAME = ? and ARO = ?";

                    // Deletions run last, after all updates and inserts.
                    foreach (RechteInfo ri in lriAltToDeleteRi)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", sGruppenName);
                        cmd.Parameters.AddWithValue("", ri.ARO);
                        cmd.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception e)
            {
                // Cleared so that a partial run never returns a list of rows.
                ris.Result = null;
                ris.Error = new CManageError($"RechteInfos kann nicht erstellt werden. {Environment.NewLine}{e.Message}");
            }
            finally
            {
                if (reader != null)
                {
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                    }
                    reader = null;
                }
            }


            if (ris.Error == null)
            {
                // Example: one stored row updated and one new row inserted give a two-element
                // Result; deleted rows are not listed.
                ris.Result = lriGeanRi.ToArray();
            }

            return ris;
        }
        /// <summary>
        /// Rebuilds BENUTZERRECHTE by truncating it and copying in every row of V_BENUTZERRECHTE.
        /// These run as two separate statements, so if the copy fails after the truncate, the
        /// returned error is the only signal and the table may stay empty. Returns null on success.
        /// </summary>
        public static CManageError UpdateUserRightsTabFromView(OdbcConnection con)
        {
            CManageError error = null;

            if (con == null)
            {
                error = new CManageError(@"Der Parameter con ist null.");
                return error;
            }
            OdbcCommand cmd = null;

            string sSql = "TRUNCATE TABLE BENUTZERRECHTE";
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sSql, con);
                cmd.ExecuteNonQuery();

                // The column list matches the select order: KUERZEL, ARO, SCHREIBEN, LESEN,
                // LOESCHEN.
                cmd.CommandText = "insert into BENUTZERRECHTE (KUERZEL, ARO,SCHREIBEN,LESEN,LOESCHEN)\r\n  select V_BENUTZERRECHTE.KUERZEL, V_BENUTZERRECHTE.ARO,V_BENUTZERRECHTE.SCHREIBEN,V_BENUTZERRECHTE.LESEN,V_BENUTZERRECHTE.LOESCHEN \r\n  from V_BENUTZERRECHTE;";
                cmd.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                error = new CManageError($"Die BENUTZERRECHTE-Tabelle konnte nicht aktualisiert werden. {Environment.NewLine}{e.Message}");
            }

            return error;
        }
    }


    /// <summary>
    /// One rights entry. Id holds a group NAME or a user KUERZEL depending on which method filled
    /// it, ARO is the folder id, and the three flags are decoded from J/N. A non-null Error means
    /// the other fields may be default or only partly set.
    /// </summary>
    public class RechteInfo: IManageInfo
    {
        public string Id { get; set; }
        public string ARO { get; set; }
        public bool SCHREIBEN { get; set; }
        public bool LESEN { get; set; }
        public bool LOESCHEN { get; set; }

        public CManageError Error { get; set; }

    }

    /// <summary>
    /// A list of rights entries plus an Error. Depending on the method, Result can be null or empty
    /// even when Error is null.
    /// </summary>
    public class RechteInfos : IManageInfo
    {
        public RechteInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }

}
