/*
 * Reads and writes folder rows of the SYS_MAPPEN table over a caller-supplied ODBC connection and
 * maps each row to a FolderInfo. Folder positions within a stack are kept numbered in sequence as
 * long as all changes go through these methods. Create appends after the highest POS of the stack,
 * Move closes the gap in the source stack and opens one in the target, and Delete can renumber the
 * folders behind the removed one. Most methods open a closed connection themselves, while Move and
 * ModifyForCapDiag expect it to be open already. Failures come back in several forms depending on
 * the method: an Error on the returned FolderInfo, a null result, a BoolResult, a CManageError
 * return value, or an exception left to propagate.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Capture
{
    /// <summary>
    /// Verwaltung der Mappen (Ordner) (SYS_MAPPEN)
    /// </summary>
    public class Folder : IManageInfo
    {
        #region Field
        /// <summary>
        /// Backs the instance Error property; the static methods never use it and report failures
        /// through their return values instead.
        /// </summary>
        private CManageError _Error;
        #endregion

        #region "General"
        /// <summary>
        /// Erstellung einer neuen Mappe
        /// </summary>
        /// <param name="sName">Mappenname</param>
        /// <param name="sErsteller">Kürzel des Erstellers</param>
        /// <param name="sStapelId">Stapel in dem die neue Mappe angelegt wird</param>
        public static FolderInfo Create(string sName, string sErsteller, FolderTypes type, string sProjektNr, string sStapelId, string sARO, string sWORKING_JOB_ID, OdbcConnection con)
        {
            // The ID is a new GUID in "N" format (32 hex digits, no hyphens), so every folder made
            // through this overload gets a fresh key before the full overload appends it at the
            // end of the stack.
            return Create(System.Guid.NewGuid().ToString("N").ToString(), sName, sErsteller, type, sProjektNr, sStapelId, sARO, sWORKING_JOB_ID, con);
        }

        /// <summary>
        /// Mit dieser Funktion lassen sich alle Einträge abfragen die das Feld WORKING_JOB_ID gefüllt haben. Es wir keine Fehlermeldung
        /// generiert im Ergebnis.
        /// </summary>
        /// <param name="sStackID">ID des Stapel</param>
        /// <param name="odbcCon">Verbindung zur Datenbank</param>
        /// <returns>Array mit allen Einträgen der Mappenliste</returns>
        public static FolderInfo[] GetWorkingEntries(string sStackID, OdbcConnection odbcCon)
        {
            // Collects the folders of the stack whose WORKING_JOB_ID holds any non-whitespace
            // text; NULL columns arrive from GetByStapelID as "" and are skipped.
            List<FolderInfo> aWorkings = new List<FolderInfo>();
            // GetByStapelID yields an empty array when the connection cannot be opened and only
            // the rows read so far when reading fails, so a database problem shows up here only as
            // a shorter list.
            foreach (FolderInfo fi in Folder.GetByStapelID(sStackID, odbcCon))
            {
                if (!string.IsNullOrWhiteSpace(fi.WORKING_JOB_ID))
                {
                    aWorkings.Add(fi);
                }
            }
            // The result is an empty array, never null, when no folder in the stack carries a job
            // ID.
            return aWorkings.ToArray();
        }

        /// <summary>
        /// Mit dieser Funktion lässt sich die Mappe abfragen, die eine bestimmte Job_ID eingetragen hat.
        /// </summary>
        /// <param name="sWorkingJobID">Die ID des Jobs</param>
        /// <param name="odbcCon">Verbindung zur Datenbank</param>
        /// <returns>Zuletzt gelesener Eintrag mit dieser Job_ID oder null</returns>
        public static FolderInfo GetByWorkingJobId(string sWorkingJobID, OdbcConnection odbcCon)
        {
            // Stays null when no row matches, which callers receive as the "not found" result.
            FolderInfo fi = null;
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_MAPPEN WHERE WORKING_JOB_ID=?", odbcCon);
                // ODBC binds ? placeholders by position, so the parameter name has no effect on
                // the query.
                cmd.Parameters.AddWithValue("JOB_ID", sWorkingJobID);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // Every matching row replaces fi, so when several folders share one job ID the
                    // last row read wins; the query has no ORDER BY, so which row that is depends
                    // on the database.
                    while (dr.Read())
                    {
                        // NULL columns become "" or 0, and ERSTELLT becomes DateTime.MinValue;
                        // ERROR_FLAG is not read here and keeps its default of 0.
                        fi = new FolderInfo()
                        {
                            ARO = dr["ARO"] == DBNull.Value ? "" : dr["ARO"].ToString(),
                            ERSTELLER = dr["ERSTELLER"] == DBNull.Value ? "" : dr["ERSTELLER"].ToString(),
                            ERSTELLT = dr["ERSTELLT"] == DBNull.Value ? DateTime.MinValue : (DateTime)dr["ERSTELLT"],
                            FolderType = dr["FolderType"] == DBNull.Value ? 0 : (int)dr["FolderType"],
                            ID = dr["ID"] == DBNull.Value ? "" : dr["ID"].ToString(),
                            NAME = dr["NAME"] == DBNull.Value ? "" : dr["NAME"].ToString(),
                            POS = dr["POS"] == DBNull.Value ? 0 : (int)dr["POS"],
                            PROJECTNR = dr["PROJEKTNR"] == DBNull.Value ? "" : dr["PROJEKTNR"].ToString(),
                            STAPEL_ID = dr["STAPEL_ID"] == DBNull.Value ? "" : dr["STAPEL_ID"].ToString(),
                            WORKING_JOB_ID = dr["WORKING_JOB_ID"] == DBNull.Value ? "" : dr["WORKING_JOB_ID"].ToString(),
                            Error = null,
                            INFO = dr["INFO"] == DBNull.Value ? "" : dr["INFO"].ToString()
                        };
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure, including a failed Open or an invalid cast, returns null, so a
                // caller cannot tell an error from a missing folder.
                return null;
            }
            return fi;
        }

        /// <summary>
        /// Funktion erstellt eine neue Mappe wenn die Mappe noch nicht vorhanden ist.
        /// </summary>
        /// <param name="sName">Name der Mappe</param>
        /// <param name="sKuerzel">Benutzer der die Aktion auslöst</param>
        /// <param name="sStackID">Stack / Stapel für die Erstellung</param>
        /// <returns>FolderInfo</returns>
        public static FolderInfo CreateFolderIfNotExits(string sName, string sKuerzel, string sStackID, FolderTypes folderType, OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            // Looks the folder up by name, creator and stack; if the lookup returns a FolderInfo
            // that carries an Error, it is returned as is, so a failed lookup does not create a
            // folder.
            FolderInfo folderInfo = Folder.GetByName_User_Stack(sName, sKuerzel, sStackID, odbcCon);
            if (folderInfo == null)
            {
                // Only a null result (no matching row) leads to creation, with a new GUID and with
                // empty project number, ARO and job ID.
                folderInfo = Folder.Create(sName, sKuerzel, folderType, "", sStackID, "", "", odbcCon);
            }
            return folderInfo;
        }

        /// <summary>
        /// Funktion erstellt eine neue Mappe wenn die Mappe noch nicht vorhanden ist.
        /// </summary>
        /// <param name="sGuid">Guid der Mappe</param>
        /// <param name="sName">Name der Mappe</param>
        /// <param name="sKuerzel">Benutzer der die Aktion auslöst</param>
        /// <param name="sStackID">Stack / Stapel für die Erstellung</param>
        /// <param name="sInfo">Info-Feld</param>
        /// <returns>FolderInfo</returns>
        public static FolderInfo CreateFolderIfNotExits(string sGuid, string sName, string sKuerzel, string sStackID, FolderTypes folderType, string sInfo, OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            // Looks the folder up by its GUID rather than by name, so the caller controls the key
            // of a folder created here.
            FolderInfo folderInfo = Folder.GetById(sGuid, odbcCon);
            // Unlike the name-based overload, a lookup that returned an Error also leads to a
            // create attempt under the same GUID.
            if (folderInfo == null || folderInfo.Error != null)
            {
                // sInfo is passed through to Create's optional INFO value; the name-based overload
                // leaves it at its default "".
                folderInfo = Folder.Create(sGuid, sName, sKuerzel, folderType, "", sStackID, "", "", odbcCon, sInfo);
            }
            return folderInfo;
        }

        /// <summary>
        /// Gibt die Infos zu einer bestimmten Mappe in einem bestimmten Stapel zurueck
        /// </summary>
        public static FolderInfo GetByUser_Stack_Pos(string sKuerzel, string sStackID, int nPos, OdbcConnection odbcCon)
        {
            // fi exists before the query so that the catch block has an object on which to set the
            // error.
            FolderInfo fi = new FolderInfo();
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                // Creator, stack and position together select the folder.
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_MAPPEN WHERE ERSTELLER=? AND STAPEL_ID=? AND POS=?", odbcCon);
                // ODBC binds the ? placeholders by position, so these three AddWithValue calls
                // must stay in the same order as ERSTELLER, STAPEL_ID and POS in the SQL.
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sStackID);
                cmd.Parameters.AddWithValue("", nPos);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first matching row is used; when no row matches, the method returns
                    // null.
                    if (dr.Read())
                    {
                        fi.ARO = dr["ARO"] == DBNull.Value ? "" : dr["ARO"].ToString();
                        fi.ERSTELLER = dr["ERSTELLER"] == DBNull.Value ? "" : dr["ERSTELLER"].ToString();
                        // A NULL ERSTELLT gives 1 Jan 1900, while a value whose text does not
                        // parse gives DateTime.MinValue, because TryParse overwrites its out
                        // argument on failure.
                        if (dr["ERSTELLT"] == DBNull.Value)
                        {
                            fi.ERSTELLT = new DateTime(1900, 1, 1);
                        }
                        else
                        {

                            DateTime dt = new DateTime(1900, 1, 1);
                            DateTime.TryParse(dr["ERSTELLT"].ToString(), out dt);
                            fi.ERSTELLT = dt;
                        }
                        fi.FolderType = dr["FolderType"] == DBNull.Value ? 0 : (int)dr["FolderType"];
                        fi.ID = dr["ID"] == DBNull.Value ? "" : dr["ID"].ToString();
                        fi.NAME = dr["NAME"] == DBNull.Value ? "" : dr["NAME"].ToString();
                        fi.POS = dr["POS"] == DBNull.Value ? 0 : (int)dr["POS"];
                        fi.PROJECTNR = dr["PROJEKTNR"] == DBNull.Value ? "" : dr["PROJEKTNR"].ToString();
                        fi.STAPEL_ID = dr["STAPEL_ID"] == DBNull.Value ? "" : dr["STAPEL_ID"].ToString();
                        fi.WORKING_JOB_ID = dr["WORKING_JOB_ID"] == DBNull.Value ? "" : dr["WORKING_JOB_ID"].ToString();
                        // Unlike GetByWorkingJobId, this read also fills ERROR_FLAG.
                        fi.ERROR_FLAG = dr["ERROR_FLAG"] == DBNull.Value ? 0 : (int)dr["ERROR_FLAG"];
                        fi.INFO = dr["INFO"] == DBNull.Value ? "" : dr["INFO"].ToString();
                        fi.Error = null;
                    }
                    else
                    {
                        fi = null;
                    }
                }
            }
            catch (Exception e)
            {
                // The message embeds the full exception text, including the stack trace from
                // e.ToString().
                fi.Error = new CManageError("Unerwarteter fehler beim Laden der Mappen-Informationen:\n\n" + e.ToString());
            }
            return fi;
        }

        /// <summary>
        /// Mit dieser Funktion lässt sich die Mappe jederzeit über den Namen herausholen (der Stack und der Name muss aber bekannt sein)
        /// </summary>
        public static FolderInfo GetByName_User_Stack(string sName, string sKuerzel, string sStackID, OdbcConnection odbcCon)
        {
            FolderInfo fi = new FolderInfo();
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open)
                {
                    odbcCon.Open();
                }

                // Name, creator and stack together select the folder; the same name under another
                // creator or stack does not match.
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_MAPPEN WHERE NAME=? AND ERSTELLER=? AND STAPEL_ID=?", odbcCon);
                // The positional order name, creator, stack must match the placeholders in the SQL
                // above.
                cmd.Parameters.AddWithValue("", sName);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sStackID);

                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first matching row is read; no match returns null, which
                    // CreateFolderIfNotExits treats as "create it".
                    if (dr.Read())
                    {
                        fi.ARO = dr["ARO"] == DBNull.Value ? "" : dr["ARO"].ToString();
                        fi.ERSTELLER = dr["ERSTELLER"] == DBNull.Value ? "" : dr["ERSTELLER"].ToString();
                        if (dr["ERSTELLT"] == DBNull.Value)
                        {
                            fi.ERSTELLT = new DateTime(1900, 1, 1);
                        }
                        else
                        {

                            DateTime dt = new DateTime(1900, 1, 1);
                            DateTime.TryParse(dr["ERSTELLT"].ToString(), out dt);
                            fi.ERSTELLT = dt;
                        }
                        fi.FolderType = dr["FolderType"] == DBNull.Value ? 0 : (int)dr["FolderType"];
                        fi.ID = dr["ID"] == DBNull.Value ? "" : dr["ID"].ToString();
                        fi.NAME = dr["NAME"] == DBNull.Value ? "" : dr["NAME"].ToString();
                        fi.POS = dr["POS"] == DBNull.Value ? 0 : (int)dr["POS"];
                        fi.PROJECTNR = dr["PROJEKTNR"] == DBNull.Value ? "" : dr["PROJEKTNR"].ToString();
                        fi.STAPEL_ID = dr["STAPEL_ID"] == DBNull.Value ? "" : dr["STAPEL_ID"].ToString();
                        fi.WORKING_JOB_ID = dr["WORKING_JOB_ID"] == DBNull.Value ? "" : dr["WORKING_JOB_ID"].ToString();
                        fi.ERROR_FLAG = dr["ERROR_FLAG"] == DBNull.Value ? 0 : (int)dr["ERROR_FLAG"];
                        fi.INFO = dr["INFO"] == DBNull.Value ? "" : dr["INFO"].ToString();
                        fi.Error = null;
                    }
                    else
                    {
                        fi = null;
                    }
                }
            }
            catch
            {
                // The message names the folder that was searched for but drops the exception
                // details.
                fi.Error = new CManageError("Ziel-Mappe '" + sName + "' konnte nicht ermittelt werden!");
            }
            return fi;
        }

        /// <summary>
        /// Setzt WORKING_JOB_ID für die Mappe mit angegebener ID
        /// </summary>
        /// <param name="guid">Mappen-GUID</param>
        /// <param name="sNewValue">der neue Wert des Feldes WORKING_JOB_ID</param>
        /// <param name="con">Verbindung zur Datenbank</param>
        /// <returns>Bool und Fehlermeldung</returns>
        public static BoolResult SetWORKING_JOB_ID_ByMappenID(string guid, string sNewValue, OdbcConnection con)
        {
            BoolResult result = new BoolResult();
            string sError = "Fehler beim Aktualisieren der Mappe (WORKING_JOB_ID)";
            // CheckCon opens a closed connection; if that fails the method returns at once with
            // the error set and Result left at BoolResult's default.
            CManageError we = CheckCon(con);
            if (we != null)
            {
                result.Error = we;
                return result;
            }
            try
            {
                if (con.State == System.Data.ConnectionState.Closed)
                {
                    con.Open();
                }

                using (OdbcCommand dc = new OdbcCommand())
                {
                    dc.Connection = con;
                    // The new value is bound first and the folder ID second, matching the order of
                    // the two placeholders.
                    dc.CommandText = "update SYS_MAPPEN set WORKING_JOB_ID=? where ID=?";
                    dc.Parameters.AddWithValue("", sNewValue);
                    dc.Parameters.AddWithValue("", guid);

                    // Zero affected rows means no folder has this ID, which is reported as a
                    // failure with the same message as an exception.
                    if (dc.ExecuteNonQuery() == 0)
                    {
                        result.Result = false;
                        result.Error = new CManageError(sError);
                    }
                    else
                    {
                        result.Result = true;
                    }
                }
            }
            catch (Exception)
            {
                // Any database exception gives the same generic message, and its details are
                // dropped.
                result.Result = false;
                result.Error = new CManageError(sError);
            }
            return result;
        }

        /// <summary>
        /// Schreiben des ERROR_FLAG für eine Mappe
        /// </summary>
        public static BoolResult SetERROR_FLAG_ByMappenID(string guid, int nNewValue, OdbcConnection con, bool bResetInfoBy0)
        {
            BoolResult result = new BoolResult();
            string sError = "Fehler beim Aktualisieren der Mappe (ERROR_FLAG)";
            CManageError we = CheckCon(con);
            if (we != null)
            {
                result.Error = we;
                return result;
            }
            try
            {
                if (con.State == System.Data.ConnectionState.Closed)
                {
                    con.Open();
                }

                using (OdbcCommand dc = new OdbcCommand())
                {
                    // INFO is cleared only when the caller asks for it and the new flag is 0. For
                    // example, (id, 0, con, true) runs "update SYS_MAPPEN set ERROR_FLAG=?, INFO=?
                    // where ID=?" with 0, DBNull and id, while (id, 2, con, true) leaves INFO
                    // untouched.
                    bool bInfoReset = bResetInfoBy0 && (nNewValue == 0);
                    string sAddInfo = "";
                    if (bInfoReset)
                        sAddInfo = ", INFO=?";
                    dc.Connection = con;
                    dc.CommandText = "update SYS_MAPPEN set ERROR_FLAG=?" + sAddInfo + " where ID=?";
                    dc.Parameters.AddWithValue("", nNewValue);
                    if (bInfoReset)
                        dc.Parameters.AddWithValue("", DBNull.Value);
                    dc.Parameters.AddWithValue("", guid);

                    // Zero affected rows means no folder has this ID and is reported as a failure.
                    if (dc.ExecuteNonQuery() == 0)
                    {
                        result.Result = false;
                        result.Error = new CManageError(sError);
                    }
                    else
                    {
                        result.Result = true;
                    }
                }
            }
            catch (Exception)
            {
                result.Result = false;
                result.Error = new CManageError(sError);
            }
            return result;
        }

        /// <summary>
        /// Erstellung einer neuen Mappe
        /// </summary>
        /// <param name="sInfo">Mit sInfo kann der Library mitgeteilt werden was mit der Mappe geschehen ist. Mussaber nicht</param>
        /// <returns>FolderInfo</returns>
        public static FolderInfo Create(string sID, string sName, string sErsteller, FolderTypes type, string sProjektNr, string sStapelId, string sARO, string sWORKING_JOB_ID, OdbcConnection con, string sInfo = "")
        {
            CManageError cme = null;
            cme = CheckCon(con);
            FolderInfo fi = new FolderInfo();
            // When the connection cannot be opened, the caller gets an otherwise empty FolderInfo
            // with Error set, and nothing is inserted.
            if (cme != null)
            {
                fi.Error = cme;
                return fi;
            }

            int nPos = 1;
            try
            {
                // The new folder goes one past the highest position in the stack: a stack at
                // positions 1..3 gives 4, and an empty stack gives 0 + 1 = 1 because MAX(POS) is
                // NULL there.
                nPos = Folder.GetMappenPos(sStapelId, con) + 1;
            }
            catch (Exception)
            {
                // If the position cannot be read, the method returns before any insert.
                fi.Error = new CManageError("Fehler beim Ermitteln der Mappenposition.");
                return fi;
            }

            // Creator and name pass through CHelpFunctions.TruncateString with a limit of 63
            // before they are stored.
            fi.ERSTELLER = CHelpFunctions.TruncateString(sErsteller, 63);
            // ERSTELLT uses this machine's local clock, not the database server's time.
            fi.ERSTELLT = System.DateTime.Now;
            fi.FolderType = (int)type;
            fi.ID = sID;
            fi.NAME = CHelpFunctions.TruncateString(sName, 63);
            fi.POS = nPos;
            fi.PROJECTNR = sProjektNr;
            fi.STAPEL_ID = sStapelId;
            fi.ARO = sARO;
            fi.INFO = sInfo;

            OdbcCommand cmd = new OdbcCommand("", con);
            // The column list and the twelve positional parameters below must stay in the same
            // order.
            cmd.CommandText = "INSERT INTO SYS_MAPPEN(ID, STAPEL_ID, NAME, POS, ERSTELLT,ERSTELLER, FOLDERTYPE, PROJEKTNR,ARO, WORKING_JOB_ID, ERROR_FLAG, INFO) VALUES(?,?,?,?,?,?,?,?,?,?,?,?)";
            cmd.Parameters.AddWithValue("", fi.ID);
            cmd.Parameters.AddWithValue("", fi.STAPEL_ID);
            fi.NAME = CHelpFunctions.TruncateString(fi.NAME, 63);
            cmd.Parameters.AddWithValue("", fi.NAME);
            cmd.Parameters.AddWithValue("", fi.POS);
            cmd.Parameters.AddWithValue("", fi.ERSTELLT);
            cmd.Parameters.AddWithValue("", fi.ERSTELLER);
            cmd.Parameters.AddWithValue("", fi.FolderType);
            // Null project number, ARO and job ID are replaced by "" before binding, so these
            // columns receive empty strings and the returned object shows the same values.
            if (fi.PROJECTNR == null)
                fi.PROJECTNR = "";
            cmd.Parameters.AddWithValue("", fi.PROJECTNR);
            if (fi.ARO == null)
                fi.ARO = "";
            cmd.Parameters.AddWithValue("", fi.ARO);
            if (fi.WORKING_JOB_ID == null)
                fi.WORKING_JOB_ID = "";
            cmd.Parameters.AddWithValue("", fi.WORKING_JOB_ID);
            // ERROR_FLAG is never set above, so a new folder is stored with the int default 0.
            cmd.Parameters.AddWithValue("", fi.ERROR_FLAG);
            // INFO is bound as given; it defaults to "" when the caller omits it.
            cmd.Parameters.AddWithValue("", fi.INFO);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // On an insert failure the returned object still carries all field values, so only
                // Error tells the caller that nothing was stored.
                fi.Error = new CManageError("Fehler beim Hinzufügen der Mappe in die Datenbank.");
            }
            return fi;
        }

        /// <summary>
        /// Gibt die höchste Mappenposition in einem Stapel zurück.
        /// </summary>
        private static int GetMappenPos(string sStackId, OdbcConnection con)
        {
            // Stays 0 when MAX(POS) is NULL for an empty stack, since DBNull.ToString() gives ""
            // and TryParse then fails.
            int nCount = 0;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select MAX(POS) as POS from SYS_MAPPEN where STAPEL_ID=? ";
            cmd.Parameters.AddWithValue("", sStackId);
            // Database exceptions propagate from here; Create catches them, while Move does not.
            using (OdbcDataReader odr = cmd.ExecuteReader())
            {
                if (odr.Read())
                {
                    int.TryParse(odr["POS"].ToString(), out nCount);
                }
            }
            return nCount;
        }

        /// <summary>
        /// Verschiebt die angegebene Mappe an das Ende des Ziel-Stacks
        /// </summary>
        /// <param name="folderInfo">Folderinfo der zu verschiebenden Mappe</param>
        /// <param name="sDestStackID">Zielstack</param>
        public static FolderInfo Move(FolderInfo folderInfo, string sDestStackID, OdbcConnection odbcCon)
        {
            // Target position is one past the current highest position in the target stack; an
            // empty stack yields 0 + 1 = 1. Within the same stack the folder already holds a
            // position there, so the current highest position is the last one.
            return Move(folderInfo, sDestStackID, GetMappenPos(sDestStackID, odbcCon) + (sDestStackID == folderInfo.STAPEL_ID ? 0 : 1), odbcCon);
        }

        /// <summary>
        /// Verschiebt die angegebene Mappe an die angegebene Position im Ziel-Stack
        /// </summary>
        /// <param name="folderInfo">FolderInfo der zu verschiebenden Mappe</param>
        /// <param name="sDestStackID">Zielstack</param>
        /// <param name="nDestPos">Postion im Zielstack</param>
        public static FolderInfo Move(FolderInfo folderInfo, string sDestStackID, int nDestPos, OdbcConnection odbcCon)
        {

            // Closes the gap left in the source stack first, using the folder's old stack and
            // position, which are still held in folderInfo because the fields are only updated
            // below. Only folders after the old position move, so the moved folder stays put.
            OdbcCommand cmd = new OdbcCommand("UPDATE SYS_MAPPEN SET POS = POS-1 WHERE STAPEL_ID = ? AND POS > ?", odbcCon);
            cmd.Parameters.AddWithValue("", folderInfo.STAPEL_ID);
            cmd.Parameters.AddWithValue("", folderInfo.POS);
            // Move runs without CheckCon, so the connection must already be open; exceptions from
            // any of the three updates propagate to the caller.
            cmd.ExecuteNonQuery();

            // Opens a gap at nDestPos in the target stack, so the moved folder never shares
            // a position with another folder there; every folder at or after the target position
            // moves back by one.
            cmd.CommandText = "UPDATE SYS_MAPPEN SET POS = POS+1 WHERE STAPEL_ID = ? AND POS >= ?";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sDestStackID);
            cmd.Parameters.AddWithValue("", nDestPos);
            cmd.ExecuteNonQuery();

            // Writes the folder's own stack and position last, so any shift the two earlier
            // updates applied to its row is overwritten. Example: in a stack at 1..4, moving the
            // folder at 2 to the end of the same stack gives nDestPos 4; the first update turns
            // 3,4 into 2,3, the second finds no POS of 4 or more, and this update puts the folder
            // at 4, giving 1,2,3,4.
            cmd.CommandText = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?, POS = ? WHERE ID = ?";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sDestStackID);
            cmd.Parameters.AddWithValue("", nDestPos);
            cmd.Parameters.AddWithValue("", folderInfo.ID);
            cmd.ExecuteNonQuery();

            // The in-memory object is updated only after the database, and the same instance is
            // returned to the caller.
            folderInfo.POS = nDestPos;
            folderInfo.STAPEL_ID = sDestStackID;
            return folderInfo;
        }

        /// <summary>
        /// Aendert den Namen der Mappe
        /// </summary>
        public static FolderInfo Rename(string sID, string sNewName, OdbcConnection con)
        {
            CManageError cme = null;
            // A connection failure returns a fresh FolderInfo that carries only the error.
            cme = CheckCon(con);
            FolderInfo fi = new FolderInfo();
            if (cme != null)
            {
                fi.Error = cme;
                return fi;
            }

            // GetById returns null when no row exists; that case is reported as an error.
            fi = Folder.GetById(sID, con);
            if (fi == null)
            {
                fi = new FolderInfo();
                fi.Error = new CManageError("Der Datensatz mit der MappenId ist nicht vorhanden.");
            }
            else if (fi.Error == null)
            {
                // The new name passes through TruncateString with a limit of 63, and Modify then
                // rewrites the whole row from the loaded values.
                fi.NAME = CHelpFunctions.TruncateString(sNewName, 63);
                // Modify's result replaces fi, so any error from the update reaches the caller on
                // the returned object.
                fi = Folder.Modify(fi, con);
            }
            return fi;
        }

        /// <summary>
        /// Holt FolderInfo aus DB
        /// </summary>
        /// <param name="ID">ID der abzufragenden Mappe</param>
        public static FolderInfo GetById(string ID, OdbcConnection con)
        {
            CManageError cme = CheckCon(con);
            // Remains null when no row matches; Rename and CreateFolderIfNotExits rely on that
            // null to mean "not present".
            FolderInfo fi = null;
            if (cme != null)
            {
                fi = new FolderInfo();
                fi.Error = cme;
                return fi;
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_MAPPEN where ID=?";
            cmd.Parameters.AddWithValue("", ID);
            OdbcDataReader odr = null;
            try
            {
                odr = cmd.ExecuteReader();
                // Only the first row is read; ID is expected to be unique.
                if (odr.Read())
                {
                    fi = new FolderInfo();
                    // String columns that are NULL become "", but a NULL in ERSTELLT, FolderType,
                    // POS or ERROR_FLAG makes the direct cast throw, which the catch turns into an
                    // error result.
                    fi.ERSTELLER = odr["ERSTELLER"].ToString();
                    fi.ERSTELLT = (DateTime)odr["ERSTELLT"];
                    fi.FolderType = (int)odr["FolderType"];
                    fi.ID = odr["ID"].ToString();
                    fi.NAME = odr["NAME"].ToString();
                    fi.POS = (int)odr["POS"];
                    fi.PROJECTNR = odr["PROJEKTNR"].ToString();
                    fi.STAPEL_ID = odr["STAPEL_ID"].ToString();
                    fi.ARO = odr["ARO"].ToString();
                    fi.WORKING_JOB_ID = odr["WORKING_JOB_ID"].ToString();
                    fi.ERROR_FLAG = (int)odr["ERROR_FLAG"];
                    fi.INFO = odr["INFO"].ToString();
                }
            }
            catch (Exception)
            {
                // On any exception a fresh FolderInfo carrying only Error is returned, discarding
                // anything already read.
                fi = new FolderInfo();
                fi.Error = new CManageError("Fehler beim ermitteln der Mappendaten.");
            }
            finally
            {
                // Closing the reader in finally frees the connection for the next command whether
                // the read succeeded or failed.
                if (odr != null && !odr.IsClosed)
                {
                    odr.Close();
                }
            }
            return fi;
        }

        /// <summary>
        /// Modifikation der FolderInfo in der Datenbank
        /// </summary>
        /// <param name="folderInfo">Informationen zu der zu modifizierenden Mappe</param>
        public static FolderInfo Modify(FolderInfo folderInfo, OdbcConnection con)
        {
            CManageError cme = CheckCon(con);
            if (cme != null)
            {
                folderInfo.Error = cme;
                return folderInfo;
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_MAPPEN where ID=?";
            cmd.Parameters.AddWithValue("", folderInfo.ID);
            OdbcDataReader odr = null;
            try
            {
                // Checks that the row exists before updating, so a missing folder gets its own
                // message instead of an update that affects zero rows.
                odr = cmd.ExecuteReader();
                if (odr.Read())
                {
                    // The reader is closed before cmd is reused for the update on the same
                    // connection.
                    if (odr != null && !odr.IsClosed)
                    {
                        odr.Close();
                    }
                    string sInfo = "";
                    string sSubstr = "";
                    // INFO is written only when it is non-empty, so an empty or null INFO leaves
                    // the stored value unchanged; SetERROR_FLAG_ByMappenID is what clears it.
                    bool bInfoIsEmpty = string.IsNullOrEmpty(folderInfo.INFO);
                    if (!bInfoIsEmpty)
                    {
                        sSubstr = folderInfo.INFO;
                        // INFO is cut to 255 characters, so a 300-character text is stored as its
                        // first 255.
                        if (sSubstr.Length > 255)
                            sSubstr = folderInfo.INFO.Substring(0, 255);
                        sInfo = ", INFO =? ";
                    }
                    cmd.Parameters.Clear();
                    // ARO is not in the SET list, so changes to ARO are never stored by this
                    // method.
                    cmd.CommandText = "update SYS_MAPPEN set STAPEL_ID=?, NAME =?, POS=?, ERSTELLT=?,ERSTELLER=?,FOLDERTYPE=?, PROJEKTNR=?, WORKING_JOB_ID = ? , ERROR_FLAG = ?" + sInfo + " where ID=?";
                    // NAME is truncated on the object itself as well, so the caller sees the value
                    // that was stored.
                    folderInfo.NAME = CHelpFunctions.TruncateString(folderInfo.NAME, 63);
                    cmd.Parameters.AddWithValue("", folderInfo.STAPEL_ID);
                    cmd.Parameters.AddWithValue("", CHelpFunctions.TruncateString(folderInfo.NAME, 63));
                    cmd.Parameters.AddWithValue("", folderInfo.POS);
                    cmd.Parameters.AddWithValue("", folderInfo.ERSTELLT);
                    cmd.Parameters.AddWithValue("", CHelpFunctions.TruncateString(folderInfo.ERSTELLER, 63));
                    cmd.Parameters.AddWithValue("", folderInfo.FolderType);
                    cmd.Parameters.AddWithValue("", folderInfo.PROJECTNR);
                    cmd.Parameters.AddWithValue("", folderInfo.WORKING_JOB_ID);
                    cmd.Parameters.AddWithValue("", folderInfo.ERROR_FLAG);
                    if (!bInfoIsEmpty)
                    {
                        cmd.Parameters.AddWithValue("", sSubstr);
                    }
                    cmd.Parameters.AddWithValue("", folderInfo.ID);
                    // Zero affected rows after a successful existence check is reported with the
                    // folder ID in the message.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        folderInfo.Error = new CManageError(string.Format("Der Datensatz mit der MappenId : {0} konnte nicht aktualisiert werden.", folderInfo.ID));
                        return folderInfo;
                    }
                }
                else
                {
                    folderInfo.Error = new CManageError(string.Format("Der Datensatz mit der MappenId ist nicht vorhanden.", folderInfo.ID));
                    return folderInfo;
                }
            }
            catch (Exception)
            {
                // Any exception, in the read or the update, gives one generic message without
                // details.
                folderInfo.Error = new CManageError("Fehler beim Abfragen der Mappen-Daten aus der Datenbank.");
                return folderInfo;
            }
            finally
            {
                if (odr != null && !odr.IsClosed)
                {
                    odr.Close();
                }
            }
            // On success Error is left as it was, so an Error already set on the incoming object
            // is still present.
            return folderInfo;
        }

        /// <summary>
        /// Entfernen einer Mappe incl. aller Dokumente (Mappe muss leer sein)
        /// </summary>
        /// <param name="folderInfo">Informationen zu dem zu entfernenden Ordner</param>
        public static CManageError Delete(FolderInfo folderInfo, OdbcConnection con, bool bRenumberFollowing = true)
        {
            CManageError cme = CheckCon(con);
            if (cme != null)
            {
                return cme;
            }
            // The ID, POS and STAPEL_ID are taken from the object, so POS must match the stored
            // position for the renumbering to close the right gap.
            cme = Delete(folderInfo.ID, folderInfo.POS, folderInfo.STAPEL_ID, con, bRenumberFollowing);
            return cme;
        }

        /// <summary>
        /// Deletes only the SYS_MAPPEN row with this ID and, by default, moves every folder behind
        /// nFolderPos in sStackId forward by one; deleting position 2 from 1..4 leaves 1,2,3. The
        /// method returns null on success, and database exceptions propagate.
        /// </summary>
        public static CManageError Delete(string sFolderId, int nFolderPos, string sStackId, OdbcConnection con, bool bRenumberFollowing = true)
        {
            CManageError cme = CheckCon(con);
            if (cme != null)
            {
                return cme;
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from SYS_MAPPEN where ID=?";
            cmd.Parameters.AddWithValue("", sFolderId);
            // When no row is deleted, the error is returned and the other positions are left
            // untouched.
            if (cmd.ExecuteNonQuery() == 0)
            {
                return new CManageError("Der Mappe konnte nicht gelöscht werden.");
            }
            // Passing false leaves a gap at nFolderPos in the stack's numbering.
            if (bRenumberFollowing)
            {
                cmd.CommandText = "UPDATE SYS_MAPPEN SET POS = POS-1 WHERE STAPEL_ID=? and POS > ?";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", sStackId);
                cmd.Parameters.AddWithValue("", nFolderPos);
                cmd.ExecuteNonQuery();
            }
            // cme is null here, which is what signals success to the caller.
            return cme;
        }

        /// <summary>
        /// Getter und Setter für einen aufgetretenen Fehler
        /// </summary>
        public CManageError Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }
        }
        #endregion

        /// <summary>
        /// Gibt die IDs der zur Mappe gehöhrenden Heftungen zurück
        /// </summary>
        /// <param name="sFolderId">Mappen-Guid des Foldes für welches die Heftungs-IDs ermittelt werden sollen</param>
        /// <param name="con">Bestehende Datenbankverbindung</param>
        /// <returns>Array der ermittelten Heft-IDs</returns>
        public static string[] GetHeftIDs(string sFolderId, OdbcConnection con)
        {
            // The null check comes before CheckCon, which would dereference the connection.
            if (con == null)
            {
                return null;
            }
            // The CheckCon result is not inspected; if opening fails, ExecuteReader throws and the
            // catch returns null.
            CManageError cme = CheckCon(con);
            if (string.IsNullOrEmpty(sFolderId))
            {
                return null;
            }
            string[] asReturn = null;
            List<string> lId = new List<string>();
            // The IDs come back in the POS order of the SYS_DMS_HEFT rows for this folder.
            string sSQL = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ? order by POS";
            OdbcDataReader odr = null;
            try
            {
                OdbcCommand cmd = new OdbcCommand(sSQL, con);
                cmd.Parameters.AddWithValue("", sFolderId);
                odr = cmd.ExecuteReader();
                while (odr.Read())
                {
                    string sId = odr["ID"].ToString();
                    // Empty IDs are skipped, so the array can be shorter than the row count.
                    if (!string.IsNullOrEmpty(sId))
                    {
                        lId.Add(sId);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (odr != null && !odr.IsClosed)
                {
                    odr.Close();
                }
            }
            // A folder with no entries gives null rather than an empty array, so null stands for
            // "none" as well as for every failure above.
            if (lId.Count > 0)
            {
                asReturn = lId.ToArray();
            }
            return asReturn;
        }

        /// <summary>
        /// Ermittelt die Anzahl der Heftungen in der angegebenen Mappe
        /// </summary>
        /// <param name="sFolderId">Mappen-GUID für die Ermittlung</param>
        /// <param name="con">Datenbankverbindung</param>
        public static int GetHeftCount(string sFolderId, OdbcConnection con)
        {
            // Unlike GetHeftIDs, an empty folder ID throws here instead of returning null.
            if (string.IsNullOrEmpty(sFolderId))
            {
                throw new Exception("Parameter 'sFolderId' ist NULL oder leer");
            }
            // The CheckCon result is not inspected, so a failed open surfaces as an exception from
            // ExecuteScalar, which propagates.
            CManageError cme = CheckCon(con);
            using (OdbcCommand cmd = new OdbcCommand("select count(ID) from SYS_DMS_HEFT where MAPPEN_ID = ?", con))
            {
                cmd.Parameters.AddWithValue("", sFolderId);
                object o = cmd.ExecuteScalar();
                int num = 0;
                // COUNT returns 0 for a folder with no entries, so the exception is raised only
                // for a null or non-numeric scalar.
                if (o == null || !int.TryParse(o.ToString(), out num))
                {
                    throw new Exception("Die Anzahl der Heftungen konnte nicht ermittelt werden!");
                }
                return num;
            }
        }

        /// <summary>
        /// Opens the connection only when its state is Closed and returns null when it is open or
        /// was opened; a failure to open is turned into an error without the exception details, and
        /// a null connection throws NullReferenceException.
        /// </summary>
        private static CManageError CheckCon(OdbcConnection con)
        {
            if (con.State == System.Data.ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                }
            }
            return null;
        }

        /// <summary>
        /// Listet alle Ordner im angegeben Stapel auf
        /// </summary>
        /// <param name="STAPEL_ID">Gib den stapel an in dem die Ordner gelistet werden sollen</param>
        public static FolderInfo[] GetByStapelID(string STAPEL_ID, OdbcConnection con)
        {
            CManageError cme = CheckCon(con);
            List<FolderInfo> aFolderInfo = new List<FolderInfo>();
            // A connection failure returns an empty array, just like a stack with no folders.
            if (cme != null)
            {
                return new FolderInfo[] { };
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            // The result is sorted by POS, the order of the folders within the stack.
            cmd.CommandText = "select * from SYS_MAPPEN where STAPEL_ID=? ORDER BY POS";
            cmd.Parameters.AddWithValue("", STAPEL_ID);
            OdbcDataReader odr = null;
            try
            {
                odr = cmd.ExecuteReader();
                while (odr.Read())
                {
                    // Int and DateTime columns are cast without DBNull checks; a cast error ends
                    // the loop, the empty catch swallows it, and the rows read so far are
                    // returned. ERROR_FLAG is not read and stays 0.
                    aFolderInfo.Add(new FolderInfo()
                    {
                        ERSTELLER = odr["ERSTELLER"].ToString(),
                        ERSTELLT = (DateTime)odr["ERSTELLT"],
                        FolderType = (int)odr["FolderType"],
                        ID = odr["ID"].ToString(),
                        NAME = odr["NAME"].ToString(),
                        POS = (int)odr["POS"],
                        PROJECTNR = odr["PROJEKTNR"].ToString(),
                        STAPEL_ID = odr["STAPEL_ID"].ToString(),
                        ARO = odr["ARO"].ToString(),
                        WORKING_JOB_ID = odr["WORKING_JOB_ID"].ToString(),
                        INFO = odr["INFO"].ToString()
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (odr != null && !odr.IsClosed)
                {
                    odr.Close();
                }
            }
            return aFolderInfo.ToArray();
        }

        /// <summary>
        /// Writes every listed column from the object unconditionally. ID is bound both in SET and
        /// in WHERE, so the key does not change. ERROR_FLAG and INFO are not written and no
        /// truncation is applied. There is no CheckCon, so the connection must be open, exceptions
        /// propagate, and the affected-row count is not checked.
        /// </summary>
        public static FolderInfo ModifyForCapDiag(FolderInfo folderInfo, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("UPDATE SYS_MAPPEN SET ID =?, STAPEL_ID =?, NAME =?, POS =?, ERSTELLT =?, ERSTELLER =?, FOLDERTYPE =?, PROJEKTNR =?, ARO =?, WORKING_JOB_ID =? WHERE ID = ?", con);

            cmd.Parameters.AddWithValue("", folderInfo.ID);
            cmd.Parameters.AddWithValue("", folderInfo.STAPEL_ID);
            cmd.Parameters.AddWithValue("", folderInfo.NAME);
            cmd.Parameters.AddWithValue("", folderInfo.POS);
            cmd.Parameters.AddWithValue("", folderInfo.ERSTELLT);
            cmd.Parameters.AddWithValue("", folderInfo.ERSTELLER);
            cmd.Parameters.AddWithValue("", folderInfo.FolderType);
            cmd.Parameters.AddWithValue("", folderInfo.PROJECTNR);
            cmd.Parameters.AddWithValue("", folderInfo.ARO);
            cmd.Parameters.AddWithValue("", folderInfo.WORKING_JOB_ID);
            cmd.Parameters.AddWithValue("", folderInfo.ID);

            cmd.ExecuteNonQuery();

            return folderInfo;
        }

        /// <summary>
        /// Lists folders from all stacks whose name matches the pattern below, in no particular
        /// order; a connection failure returns an empty array.
        /// </summary>
        public static FolderInfo[] GetFolder_ErrorOnly(OdbcConnection con)
        {
            CManageError cme = CheckCon(con);
            List<FolderInfo> aFolderInfo = new List<FolderInfo>();
            if (cme != null)
            {
                return new FolderInfo[] { };
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            // In SQL LIKE the underscore matches any single character, so the pattern selects
            // names that start with FEHLERHAFT followed by at least one more character.
            cmd.CommandText = "select * from SYS_MAPPEN where NAME like 'FEHLERHAFT_%'";
            OdbcDataReader odr = null;
            try
            {
                odr = cmd.ExecuteReader();
                // All matching rows are read, so every matching folder is returned.
                while (odr.Read())
                {
                    // Uses the same mapping as GetByStapelID, so a cast error on a NULL column
                    // ends the read and returns only the folders collected before it.
                    aFolderInfo.Add(new FolderInfo()
                    {
                        ERSTELLER = odr["ERSTELLER"].ToString(),
                        ERSTELLT = (DateTime)odr["ERSTELLT"],
                        FolderType = (int)odr["FolderType"],
                        ID = odr["ID"].ToString(),
                        NAME = odr["NAME"].ToString(),
                        POS = (int)odr["POS"],
                        PROJECTNR = odr["PROJEKTNR"].ToString(),
                        STAPEL_ID = odr["STAPEL_ID"].ToString(),
                        ARO = odr["ARO"].ToString(),
                        WORKING_JOB_ID = odr["WORKING_JOB_ID"].ToString(),
                        INFO = odr["INFO"].ToString()
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (odr != null && !odr.IsClosed)
                {
                    odr.Close();
                }
            }
            return aFolderInfo.ToArray();
        }
    }
}
