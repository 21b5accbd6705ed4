/*
 * Manages rows of the SYS_STAPEL table over ODBC: creating, reading, renaming, modifying and
 * deleting stacks, and checking for a standard stack. Every public method first calls CheckCon,
 * which opens a closed connection. Most paths report failures through a CManageError on the
 * returned StapelInfo or BoolResult. Stacks are grouped by USER_ID, MODUL, MANDNR, KANZLEI and
 * BETRIEBNR, and within a group POS numbers them from 1. Create appends at count plus one and
 * Delete shifts the later rows down, which keeps the numbering gapless. Connections passed in are
 * left open for the caller.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Capture
{
    public class Stapel
    {
        /// <summary>
        /// The flag values are powers of two so kinds can be combined; CUSTOM is 0, the empty
        /// combination. ART stores the value cast to int.
        /// </summary>
        [Flags()]
        public enum StackTypes
        {
            CUSTOM = 0
            ,
            STANDARD = 1
            ,
            SYSTEM = 2
            ,
            APPROVE_REJECT = 4
            ,
            LIEFERSCHEIN = 8
            ,
            KVK = 16
        }

        /// <summary>
        /// Builds a STANDARD stack named Standard with a fresh ID and the current month and year as
        /// period. A failed connection check returns an info that carries only the Error.
        /// </summary>
        public static StapelInfo CreateStandardStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            CManageError errorcheck = CheckCon(con);
            StapelInfo stapelInfo = new StapelInfo();
            if (errorcheck != null)
            {
                stapelInfo.Error = errorcheck;
                return stapelInfo;
            }

            // The ID is a GUID without dashes in upper case, 32 hex characters. The period joins
            // month and year with no padding: month 3 with year Y gives 3Y, and month 11 gives
            // 11Y. With a four-digit year, the period therefore has five or six digits.
            stapelInfo = Stapel.Create(System.Guid.NewGuid().ToString().Replace("-", "").ToUpper()
                , sKuerzel, "Standard", "Globaler Standard Stapel", modul, 200000, nMandNr, StackTypes.STANDARD, DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(), nKanzlei, nBetriebNr, con);
            return stapelInfo;
        }

        public static StapelInfo Create(string guid,
                    string sKuerzel
                    , string sName
                    , string sBeschreibung
                    , int modul
                    , int nLO_ID
                    , int nMandNr
                    , StackTypes type
                    , string sAktBuPeriode
                    , int nKanzlei
                    , int nBetriebNr
                    , string sConnStrUD)
        {
           
            // Opens a connection from the string for this one call and closes it after the inner
            // Create returns.
            OdbcConnection con = new OdbcConnection(sConnStrUD);
            StapelInfo stapelInfo = Create(guid, sKuerzel, sName, sBeschreibung, modul, nLO_ID, nMandNr, type, sAktBuPeriode, nKanzlei, nBetriebNr, con);
            con.Close();
            return stapelInfo;
        }

        public static StapelInfo Create(string guid
                    , string sKuerzel
                    , string sName
                    , string sBeschreibung
                    , int modul
                    , int nLO_ID
                    , int nMandNr
                    , StackTypes type
                    , string sAktBuPeriode
                    , int nKanzlei
                    , int nBetriebNr
                    , OdbcConnection con)
        {
            CManageError errorcheck = null;
            // Module 0 together with MANDNR -1 is rejected before the database is touched.
            if (modul == 0 && nMandNr == -1)
            {
                errorcheck = new CManageError(string.Format("Zustand nicht zulässig :\nModul : {0}\nMandantennummer : {1}", modul.ToString(), nMandNr));
            }

            if (errorcheck == null)
                errorcheck = CheckCon(con);
            StapelInfo stapelInfo = new StapelInfo();
            if (errorcheck != null)
            {
                stapelInfo.Error = errorcheck;
                return stapelInfo;
            }

            // Stays 1 when the position query fails, because that exception is swallowed below.
            int nstackPos = 1;
            try
            {
                // The new stack goes after the existing ones in its group: with 3 rows present,
                // POS becomes 4.
                nstackPos = Stapel.GetStackPos(sKuerzel, nMandNr, nKanzlei, nBetriebNr, modul, con) + 1;
            }
            catch (Exception)
            {

            }

            stapelInfo.ID = guid;
            stapelInfo.NAME = sName;
            stapelInfo.USER_ID = sKuerzel;
            stapelInfo.BESCHREIBUNG = sBeschreibung;
            stapelInfo.MODUL = modul;
            stapelInfo.LO_ID = nLO_ID;
            stapelInfo.MANDNR = nMandNr;
            stapelInfo.ART = (int)type;
            // A non-numeric period throws FormatException here. This line is outside any try, so
            // the exception leaves Create instead of becoming an Error.
            stapelInfo.BUPERIODE = Convert.ToInt32(sAktBuPeriode);
            stapelInfo.ZUS_INFO1 = "";
            stapelInfo.ZUS_INFO2 = "";
            stapelInfo.ZUS_INFO3 = "";
            stapelInfo.ERSTELLT = DateTime.Now;
            stapelInfo.ERSTELLER = sKuerzel;
            stapelInfo.KANZLEI = nKanzlei;
            stapelInfo.BETRIEBNR = nBetriebNr;
            stapelInfo.POS = nstackPos;

            OdbcCommand cmd = new OdbcCommand("", con);
            // ODBC uses positional ? markers, so the parameters must be added in exactly the
            // listed column order. The empty parameter names play no role.
            cmd.CommandText = "INSERT INTO SYS_STAPEL(ID,NAME,USER_ID,BESCHREIBUNG,MODUL,LO_ID,MANDNR,ART,BUPERIODE,ZUS_INFO1,ZUS_INFO2,ZUS_INFO3,ERSTELLT,ERSTELLER,KANZLEI,BETRIEBNR,POS) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            cmd.Parameters.AddWithValue("", stapelInfo.ID);

            // NAME is cut to 63 characters, and the returned info also keeps the cut value.
            stapelInfo.NAME = UAManagement.Helpers.CHelpFunctions.TruncateString(stapelInfo.NAME, 63);
            cmd.Parameters.AddWithValue("", stapelInfo.NAME);

            cmd.Parameters.AddWithValue("", stapelInfo.USER_ID);
            cmd.Parameters.AddWithValue("", stapelInfo.BESCHREIBUNG);
            cmd.Parameters.AddWithValue("", stapelInfo.MODUL);
            cmd.Parameters.AddWithValue("", stapelInfo.LO_ID);
            cmd.Parameters.AddWithValue("", stapelInfo.MANDNR);
            cmd.Parameters.AddWithValue("", stapelInfo.ART);
            cmd.Parameters.AddWithValue("", stapelInfo.BUPERIODE);
            cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO1);
            cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO2);
            cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO3);
            cmd.Parameters.AddWithValue("", stapelInfo.ERSTELLT);
            cmd.Parameters.AddWithValue("", stapelInfo.ERSTELLER);
            cmd.Parameters.AddWithValue("", stapelInfo.KANZLEI);
            cmd.Parameters.AddWithValue("", stapelInfo.BETRIEBNR);
            cmd.Parameters.AddWithValue("", stapelInfo.POS);
            // An insert failure sets Error but still returns the filled info, so callers must
            // check Error before using ID.
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                stapelInfo.Error = new CManageError("Fehler beim hinzufügen des Stapels in die Datenbank.");
            }
            return stapelInfo;
        }

        /// <summary>
        /// Loads the stack, replaces only its name (cut to 63 characters) and writes it back
        /// through Modify. An error from the load skips the update.
        /// </summary>
        public static StapelInfo Rename(string sID, string sNewName, OdbcConnection con)
        {
            CManageError errorcheck = CheckCon(con);
            StapelInfo stapelInfo = new StapelInfo();
            if (errorcheck != null)
            {
                stapelInfo.Error = errorcheck;
                return stapelInfo;
            }

            stapelInfo = Stapel.GetById(sID, con);
            if (stapelInfo.Error == null)
            {
                stapelInfo.NAME = UAManagement.Helpers.CHelpFunctions.TruncateString(sNewName, 63);
                stapelInfo = Stapel.Modify(stapelInfo, con);
            }
            return stapelInfo;
        }

        /// <summary>
        /// Fills an info from the row with the given ID. When no row matches, all fields of the
        /// returned info keep their defaults and Error is null; an empty ID shows the miss.
        /// </summary>
        public static StapelInfo GetById(string ID, OdbcConnection con)
        {
            CManageError errorcheck = CheckCon(con);

            StapelInfo stapelInfo = new StapelInfo();
            if (errorcheck != null)
            {
                stapelInfo.Error = errorcheck;
                return stapelInfo;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_STAPEL where ID=?";
            cmd.Parameters.AddWithValue("", ID);

            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // The direct casts need the columns to come back as int and DateTime. A DB
                    // null or another type throws, and the catch turns that into an Error.
                    stapelInfo.ART = (int)dr["ART"];
                    stapelInfo.BESCHREIBUNG = dr["BESCHREIBUNG"].ToString();
                    stapelInfo.BETRIEBNR = (int)dr["BETRIEBNR"];
                    stapelInfo.BUPERIODE = (int)dr["BUPERIODE"];
                    stapelInfo.ERSTELLER = dr["ERSTELLER"].ToString();
                    stapelInfo.ERSTELLT = (DateTime)dr["ERSTELLT"];
                    stapelInfo.ID = dr["ID"].ToString();
                    stapelInfo.KANZLEI = (int)dr["KANZLEI"];
                    stapelInfo.LO_ID = (int)dr["LO_ID"];
                    stapelInfo.MANDNR = (int)dr["MANDNR"];
                    stapelInfo.MODUL = (int)dr["MODUL"];
                    stapelInfo.NAME = dr["NAME"].ToString();
                    stapelInfo.POS = (int)dr["POS"];
                    stapelInfo.USER_ID = dr["USER_ID"].ToString();
                    stapelInfo.ZUS_INFO1 = dr["ZUS_INFO1"].ToString();
                    stapelInfo.ZUS_INFO2 = dr["ZUS_INFO2"].ToString();
                    stapelInfo.ZUS_INFO3 = dr["ZUS_INFO3"].ToString();
                }
            }
            catch (Exception)
            {
                stapelInfo.Error = new CManageError("Fehler beim ermitteln der Stapeldaten.");
                return stapelInfo;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            return stapelInfo;
        }

        /// <summary>
        /// Updates the editable columns of an existing stack. MODUL, MANDNR, KANZLEI and BETRIEBNR
        /// must equal the stored row, and POS and LO_ID are never written. When no row has the ID,
        /// nothing is written and Error stays null.
        /// </summary>
        public static StapelInfo Modify(StapelInfo stapelInfo, OdbcConnection con)
        {
            CManageError errorcheck = CheckCon(con);

            if (errorcheck != null)
            {
                stapelInfo.Error = errorcheck;
                return stapelInfo;
            }

            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "select * from SYS_STAPEL where ID=?";
            cmd.Parameters.AddWithValue("", stapelInfo.ID);

            OdbcDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    if (stapelInfo.MODUL != (int)dr["MODUL"] || stapelInfo.MANDNR != (int)dr["MANDNR"] || stapelInfo.KANZLEI != (int)dr["KANZLEI"] || stapelInfo.BETRIEBNR != (int)dr["BETRIEBNR"])
                    {
                        stapelInfo.Error = new CManageError("Übergebene StapelInfo-Daten unterscheiden sich von dem vorhandenen Stapel-Daten in der Datenbank. Dies ist nicht zulässig.");
                        return stapelInfo;
                    }

                    // The reader is closed before the command is reused, because an open reader
                    // keeps the connection busy and would block the UPDATE.
                    if (dr != null && !dr.IsClosed)
                        dr.Close();

                    // Clears the old ID parameter so the new parameters line up with the eleven
                    // UPDATE markers, with ID last.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "update SYS_STAPEL set NAME =?,USER_ID=?,BESCHREIBUNG=?,ART=?,BUPERIODE=?,ZUS_INFO1=?,ZUS_INFO2=?,ZUS_INFO3=?,ERSTELLT=?,ERSTELLER=? where ID=?";

                    stapelInfo.NAME = UAManagement.Helpers.CHelpFunctions.TruncateString(stapelInfo.NAME, 63);
                    cmd.Parameters.AddWithValue("", stapelInfo.NAME);

                    cmd.Parameters.AddWithValue("", stapelInfo.USER_ID);
                    cmd.Parameters.AddWithValue("", stapelInfo.BESCHREIBUNG);
                    cmd.Parameters.AddWithValue("", stapelInfo.ART);
                    cmd.Parameters.AddWithValue("", stapelInfo.BUPERIODE);
                    cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO1);
                    cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO2);
                    cmd.Parameters.AddWithValue("", stapelInfo.ZUS_INFO3);
                    cmd.Parameters.AddWithValue("", stapelInfo.ERSTELLT);
                    cmd.Parameters.AddWithValue("", stapelInfo.ERSTELLER);
                    cmd.Parameters.AddWithValue("", stapelInfo.ID);
                    // Zero affected rows means no row was updated, and this is reported as an
                    // Error.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        stapelInfo.Error = new CManageError(string.Format("Der Datensatz mit der StapelId : {0} konnte nicht aktualisiert werden.", stapelInfo.ID));
                        return stapelInfo;
                    }
                }
            }
            catch (Exception)
            {
                stapelInfo.Error = new CManageError("Fehler beim Abfragen der Stapel-Daten aus der Datenbank.");
                return stapelInfo;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            return stapelInfo;
        }

        /// <summary>
        /// Deletes the stack and closes the gap in its group's positions, and returns null on
        /// success. The group and POS come from the passed info, not from a reload, so the info
        /// must match the stored row. Database exceptions are not caught here and reach the caller.
        /// </summary>
        public static CManageError Delete(StapelInfo stapelInfo, OdbcConnection con)
        {
           CManageError errorcheck = CheckCon(con);

            if (errorcheck != null)
            {
                return errorcheck;
            }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from SYS_STAPEL where ID=?";
            cmd.Parameters.AddWithValue("", stapelInfo.ID);
            if (cmd.ExecuteNonQuery() == 0)
            {
                return new CManageError("Der Stapel konnte nicht gelöscht werden.");
            }

            // Later stacks move up one: deleting POS 2 of four turns positions 3 and 4 into 2 and
            // 3, so count plus one stays the next free position.
            cmd.CommandText = "UPDATE SYS_STAPEL SET POS = POS-1 WHERE USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and POS > ?";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", stapelInfo.USER_ID);
            cmd.Parameters.AddWithValue("", stapelInfo.MODUL);
            cmd.Parameters.AddWithValue("", stapelInfo.MANDNR);
            cmd.Parameters.AddWithValue("", stapelInfo.KANZLEI);
            cmd.Parameters.AddWithValue("", stapelInfo.BETRIEBNR);
            cmd.Parameters.AddWithValue("", stapelInfo.POS);
            cmd.ExecuteNonQuery();

            return errorcheck;
        }

        /// <summary>
        /// The result is true when at least one stack with ART 1, the STANDARD flag, exists in the
        /// group. ExecuteReader runs before the try, so a failing query throws instead of producing
        /// an error result.
        /// </summary>
        public static BoolResult CheckStandardStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            CManageError errorcheck = CheckCon(con);
            if (errorcheck != null)
            {
                return new BoolResult(false, errorcheck.ErrorMsg);
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select ID from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and ART=?";
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", modul);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", 1);

            OdbcDataReader dr = cmd.ExecuteReader();
            BoolResult boolResult = null;
            try
            {

                if (dr.Read())
                {
                    boolResult = new BoolResult(true, null);
                }
                else
                {
                    boolResult = new BoolResult(false, null);
                }
            }
            catch (Exception exp)
            {
                boolResult = new BoolResult(false, exp.ToString());
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            return boolResult;
        }

        /// <summary>
        /// Opens the connection only when it is Closed and leaves any other state unchanged.
        /// Returns null on success, so callers treat null as no error.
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
        /// Counts the group's rows with a non-null POS rather than taking the highest POS. This
        /// equals the last position only while positions run 1..n, which Delete maintains. Errors
        /// are rethrown to the caller.
        /// </summary>
        private static int GetStackPos(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            int apos = 0;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select COUNT(POS) as POS from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=?";
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", modul);
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);

            OdbcDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    apos = (int)dr["POS"];
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            return apos;
        }
    }
}
