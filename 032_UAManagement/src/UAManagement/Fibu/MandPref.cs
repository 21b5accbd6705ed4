/*
 * Reads and writes key/value preferences for a client in SYS_MAND_PREF (keyed by MANDANT, KANZLEI
 * and SCHLUESSEL) and for a user within a client in SYS_USERMAND_PREF (keyed additionally by
 * KUERZEL and FIBU). Every statement uses positional ODBC parameters on a connection the caller
 * passes in. The typed getters funnel through GetByKeyAndMand and fall back to a caller default
 * when no row exists. There are two write styles. The Set* methods check for a row, then update or
 * insert, and report failure through a BoolResult. Write deletes and then inserts, and lets
 * exceptions propagate. Delete, DeleteAll, Write and the Get* methods open a closed connection
 * themselves, whereas GetUserMandPrefValue and the Set* methods expect it to be open already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using UAManagement.SystemClasses;
using Dralalio.Context;

namespace UAManagement.Fibu
{
    public class MandPref
    {
        //Nach:
        // USER + MANDANT (Spezielle Einstellung für Mandant SST)
        public static string GetUserMandPrefValue(int nMandNr, int nKanzlei, string sKuerzel, FIBU fibu, string sSCHLUESSEL, string sDefaultValue, OdbcConnection con)
        {
            // Resolves one preference in two layers so the most specific row wins. It starts from
            // sDefaultValue, replaces it with the client-level WERT if a SYS_MAND_PREF row exists,
            // then replaces that with the user-level WERT if a SYS_USERMAND_PREF row exists.
            // Example: default "0", client row "1" and no user row gives "1"; adding a user row
            // "2" gives "2". Neither query opens the connection, and their errors are not caught
            // here.
            OdbcCommand sqlCmd = new OdbcCommand(string.Format("SELECT SCHLUESSEL, WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? and SCHLUESSEL=?;"), con);
            // ODBC binds each "?" by the order of the AddWithValue calls and ignores the empty
            // names, so this order must match MANDANT, KANZLEI, SCHLUESSEL in the SQL text.
            sqlCmd.Parameters.AddWithValue("", nMandNr);
            sqlCmd.Parameters.AddWithValue("", nKanzlei);
            sqlCmd.Parameters.AddWithValue("", sSCHLUESSEL);

            string sValue = sDefaultValue;

            using (OdbcDataReader dr = sqlCmd.ExecuteReader())
            {
                // Only the first returned row is used; any further rows for the same key are
                // ignored.
                if (dr.Read())
                {
                    // A NULL WERT becomes an empty string through DBNull.ToString, and that empty
                    // string still replaces the default.
                    sValue = dr["WERT"].ToString();
                }
            }

            // Hole nur eine bestimmte SystemPref von einem bestimmten Mandanten für einen Benutzer.
            OdbcCommand sqlComA = new OdbcCommand(string.Format("SELECT SCHLUESSEL, WERT FROM SYS_USERMAND_PREF WHERE MANDNR = ? AND KUERZEL = ? AND KANZLEI=? AND FIBU = ? and SCHLUESSEL=?;"), con);
            sqlComA.Parameters.AddWithValue("", nMandNr);
            sqlComA.Parameters.AddWithValue("", sKuerzel);
            sqlComA.Parameters.AddWithValue("", nKanzlei);
            // FIBU is stored as the enum's integer value.
            sqlComA.Parameters.AddWithValue("", (int)fibu);
            sqlComA.Parameters.AddWithValue("", sSCHLUESSEL);

            using (OdbcDataReader dr = sqlComA.ExecuteReader())
            {
                if (dr.Read())
                {
                    sValue = dr["WERT"].ToString();
                }
            }

            return sValue;
        }

        // MANDANT
        public static BoolResult SetMandPrefValue(int nMandNr, int nKanzlei, string sSCHLUESSEL, string sWert, OdbcConnection con)
        {
            // Upserts one client-level key: an existence check followed by UPDATE or INSERT. Any
            // exception, including one caused by a closed connection, becomes a failed BoolResult
            // carrying the full exception text, so callers must inspect the result rather than
            // catch.
            try
            {
                OdbcCommand sqlComA = new OdbcCommand(string.Format("SELECT SCHLUESSEL, WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=?  and SCHLUESSEL=?;"), con);
                sqlComA.Parameters.AddWithValue("", nMandNr);
                sqlComA.Parameters.AddWithValue("", nKanzlei);
                sqlComA.Parameters.AddWithValue("", sSCHLUESSEL);
                bool bFound = false;
                using (OdbcDataReader dr = sqlComA.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        bFound = true;
                    }
                }
                if (bFound == true)
                {
                    OdbcCommand sqlComB = new OdbcCommand(string.Format("update SYS_MAND_PREF set WERT=? WHERE MANDANT = ? AND KANZLEI=? and SCHLUESSEL=?"), con);
                    // WERT binds first here because its placeholder comes before the WHERE
                    // placeholders in the UPDATE text.
                    sqlComB.Parameters.AddWithValue("", sWert);
                    sqlComB.Parameters.AddWithValue("", nMandNr);
                    sqlComB.Parameters.AddWithValue("", nKanzlei);
                    sqlComB.Parameters.AddWithValue("", sSCHLUESSEL);
                    sqlComB.ExecuteNonQuery();
                }
                else
                {
                    // Only the four key and value columns are filled; XML_SETTINGS is left to the
                    // table's default.
                    OdbcCommand sqlComC = new OdbcCommand(string.Format("insert into SYS_MAND_PREF(MANDANT, KANZLEI, SCHLUESSEL, WERT) values (?,?,?,?)"), con);
                    sqlComC.Parameters.AddWithValue("", nMandNr);
                    sqlComC.Parameters.AddWithValue("", nKanzlei);
                    sqlComC.Parameters.AddWithValue("", sSCHLUESSEL);
                    sqlComC.Parameters.AddWithValue("", sWert);
                    sqlComC.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, $"Fehler beim speichern der SYS_USERMAND_PREF Eigenschaft {sSCHLUESSEL} MandNr: {nMandNr} - Kanzlei: {nKanzlei}. Details: {ex}");
            }

            return new BoolResult(true, null);
        }

        // MANDANT + USER
        public static BoolResult SetUserMandPrefValue(int nMandNr, int nKanzlei, FIBU fibu, string sSCHLUESSEL, string sKuerzel, string sWert, OdbcConnection con)
        {
            // Works like SetMandPrefValue but on SYS_USERMAND_PREF, with KUERZEL and FIBU as extra
            // key parts. The parameter order differs per statement: KUERZEL comes second in the
            // SELECT and INSERT, while WERT comes first in the UPDATE. Each list must track its
            // own SQL text.
            try
            {
                OdbcCommand sqlComA = new OdbcCommand(string.Format("SELECT SCHLUESSEL, WERT FROM SYS_USERMAND_PREF WHERE MANDNR = ? AND KUERZEL = ? AND KANZLEI=? AND FIBU = ? and SCHLUESSEL=?;"), con);
                sqlComA.Parameters.AddWithValue("", nMandNr);
                sqlComA.Parameters.AddWithValue("", sKuerzel);
                sqlComA.Parameters.AddWithValue("", nKanzlei);
                sqlComA.Parameters.AddWithValue("", (int)fibu);
                sqlComA.Parameters.AddWithValue("", sSCHLUESSEL);
                bool bFound = false;
                using (OdbcDataReader dr = sqlComA.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        bFound = true;
                    }
                }
                if (bFound == true)
                {
                    OdbcCommand sqlComB = new OdbcCommand(string.Format("update SYS_USERMAND_PREF set WERT=? WHERE MANDNR = ? AND KUERZEL = ? AND KANZLEI=? AND FIBU = ? and SCHLUESSEL=?"), con);
                    sqlComB.Parameters.AddWithValue("", sWert);
                    sqlComB.Parameters.AddWithValue("", nMandNr);
                    sqlComB.Parameters.AddWithValue("", sKuerzel);
                    sqlComB.Parameters.AddWithValue("", nKanzlei);
                    sqlComB.Parameters.AddWithValue("", (int)fibu);
                    sqlComB.Parameters.AddWithValue("", sSCHLUESSEL);
                    sqlComB.ExecuteNonQuery();
                }
                else
                {
                    OdbcCommand sqlComC = new OdbcCommand(string.Format("insert into SYS_USERMAND_PREF(MANDNR, KUERZEL, KANZLEI, FIBU, SCHLUESSEL, WERT) values (?,?,?,?,?,?)"), con);
                    sqlComC.Parameters.AddWithValue("", nMandNr);
                    sqlComC.Parameters.AddWithValue("", sKuerzel);
                    sqlComC.Parameters.AddWithValue("", nKanzlei);
                    sqlComC.Parameters.AddWithValue("", (int)fibu);
                    sqlComC.Parameters.AddWithValue("", sSCHLUESSEL);
                    sqlComC.Parameters.AddWithValue("", sWert);
                    sqlComC.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, $"Fehler beim speichern der SYS_USERMAND_PREF Eigenschaft {sSCHLUESSEL} MandNr: {nMandNr} - Kanzlei: {nKanzlei} - Kuerzel: {sKuerzel}. Details: {ex}");
            }

            return new BoolResult(true, null);
        }

        public static CManageError Delete(int nMandantNr, int nKanzlei, string sSchluessel, OdbcConnection con)
        {
            // Returns null on success and a CManageError on failure; the exception message goes
            // into the error text instead of being rethrown.
            CManageError error = null;
            if(con == null)
            {
                error = new CManageError("Der Parametr con ist null.");
            }

            OdbcCommand cmdDel = new OdbcCommand("delete from SYS_MAND_PREF where MANDANT = ? and KANZLEI = ? and SCHLUESSEL = ?", con);
            cmdDel.Parameters.AddWithValue("", nMandantNr);
            cmdDel.Parameters.AddWithValue("", nKanzlei);
            cmdDel.Parameters.AddWithValue("", sSchluessel);

            try
            {
                // Opens the connection on demand and leaves it open afterwards.
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                // Deleting a key that does not exist is not an error; the statement simply affects
                // zero rows.
                cmdDel.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                error = new CManageError($"SYS_MAND_PREF Datensatz konnte nicht gelöscht werden.{Environment.NewLine}{ex.Message}");
            }

            return error;
        }

        public static CManageError DeleteAll(int nMandantNr, int nKanzlei, OdbcConnection con)
        {
            CManageError error = null;
            if (con == null)
            {
                error = new CManageError("Der Parametr con ist null.");
            }

            // Removes every key of one client in one Kanzlei; rows with the same client number
            // under another Kanzlei are kept.
            OdbcCommand cmdDel = new OdbcCommand("delete from SYS_MAND_PREF where MANDANT = ? and KANZLEI = ?", con);
            cmdDel.Parameters.AddWithValue("", nMandantNr);
            cmdDel.Parameters.AddWithValue("", nKanzlei);

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                cmdDel.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                error = new CManageError($"SYS_MAND_PREF Datensatz konnte nicht gelöscht werden.{Environment.NewLine}{ex.Message}");
            }

            return error;
        }

        /// <summary>
        /// Builds an in-memory record only; nothing reaches the database until it is passed to
        /// Write.
        /// </summary>
        public static MandPrefInfo Create(int Mandant, string Schluessel, string Wert, int Kanzlei)
        {
            MandPrefInfo MandPrefInfo_Objekt = new MandPrefInfo();
            MandPrefInfo_Objekt.MANDANT = Mandant;
            MandPrefInfo_Objekt.SCHLUSSEL = Schluessel;
            MandPrefInfo_Objekt.KANZLEI = Kanzlei;
            MandPrefInfo_Objekt.WERT = Wert;
            MandPrefInfo_Objekt.XML_SETTINGS = null;
            MandPrefInfo_Objekt.Error = null;

            return MandPrefInfo_Objekt;
        }

        public static Boolean Write(MandPrefInfo MandPrefInfo_Objekt, OdbcConnection odbcCon)
        {
            // Write catches nothing, so a failing delete or insert propagates, and the true result
            // only comes back after both statements ran.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCmd;

            // Replaces by delete-then-insert, so an existing row for the key is removed before the
            // new one is added and the key is not duplicated.
            odbcCmd = new OdbcCommand("DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?", odbcCon);
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.MANDANT);
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.KANZLEI);
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.SCHLUSSEL);

            odbcCmd.ExecuteNonQuery();

            odbcCmd = new OdbcCommand("INSERT INTO SYS_MAND_PREF(MANDANT, SCHLUESSEL, KANZLEI, WERT) VALUES (?, ?, ?, ?)", odbcCon);
            // The column order in this INSERT is MANDANT, SCHLUESSEL, KANZLEI, WERT, unlike
            // SetMandPrefValue, and the parameters follow it.
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.MANDANT);
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.SCHLUSSEL);
            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.KANZLEI);

            odbcCmd.Parameters.AddWithValue("", MandPrefInfo_Objekt.WERT);

            odbcCmd.ExecuteNonQuery();

            return true;
        }

        public static MandPrefInfo[] GetAll(OdbcConnection odbcCon)
        {
            // Loads the whole table without a filter.
            List<MandPrefInfo> MandPrefInfo_All = new List<MandPrefInfo>();

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCmd;
            OdbcDataReader reader;
            odbcCmd = new OdbcCommand("SELECT * FROM SYS_MAND_PREF", odbcCon);
            reader = odbcCmd.ExecuteReader();

            while (reader.Read())
            {
                // The (int) casts unbox directly, so MANDANT and KANZLEI must arrive as non-NULL
                // 32-bit integers or an InvalidCastException is thrown. WERT and SCHLUESSEL turn
                // NULL into empty strings.
                MandPrefInfo_All.Add(
                    new MandPrefInfo()
                    {
                        MANDANT = (int)reader["MANDANT"],
                        KANZLEI = (int)reader["KANZLEI"],
                        WERT = reader["WERT"].ToString(),
                        SCHLUSSEL = reader["SCHLUESSEL"].ToString(),
                        Error = null,
                        XML_SETTINGS = null
                    }
                    );
            }

            reader.Close();

            return MandPrefInfo_All.ToArray();
        }

        public static MandPrefInfo[] GetAllByKey(OdbcConnection odbcCon, string Key)
        {
            List<MandPrefInfo> MandPrefInfo_All = new List<MandPrefInfo>();

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCmd;
            OdbcDataReader reader;
            // Returns the rows for one key across all clients and Kanzleien; an unknown key yields
            // an empty array, not null.
            odbcCmd = new OdbcCommand("SELECT * FROM SYS_MAND_PREF WHERE SCHLUESSEL = ?", odbcCon);
            odbcCmd.Parameters.AddWithValue("", Key);

            reader = odbcCmd.ExecuteReader();

            while (reader.Read())
            {
                MandPrefInfo_All.Add(
                    new MandPrefInfo()
                    {
                        MANDANT = (int)reader["MANDANT"],
                        KANZLEI = (int)reader["KANZLEI"],
                        WERT = reader["WERT"].ToString(),
                        SCHLUSSEL = reader["SCHLUESSEL"].ToString(),
                        Error = null,
                        XML_SETTINGS = null
                    }
                    );
            }

            reader.Close();

            return MandPrefInfo_All.ToArray();
        }

        public static MandPrefInfo GetByKeyAndMand(OdbcConnection odbcCon, string Key, int Mandant, int nKanzlei)
        {
            // Stays null when no row matches, which the typed getters below use to pick their
            // defaults.
            MandPrefInfo MandPrefInfo_McReturn = null;

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCmd;
            OdbcDataReader reader;

            odbcCmd = new OdbcCommand("SELECT * FROM SYS_MAND_PREF WHERE SCHLUESSEL = ? AND MANDANT = ? and KANZLEI = ?", odbcCon);
            odbcCmd.Parameters.AddWithValue("", Key);
            odbcCmd.Parameters.AddWithValue("", Mandant);
            odbcCmd.Parameters.AddWithValue("", nKanzlei);

            reader = odbcCmd.ExecuteReader();

            // Loops over every match, so if duplicates exist the last row read is the one
            // returned.
            while (reader.Read())
            {
                MandPrefInfo_McReturn = new MandPrefInfo()
                {
                    MANDANT = (int)reader["MANDANT"],
                    KANZLEI = (int)reader["KANZLEI"],
                    WERT = reader["WERT"].ToString(),
                    SCHLUSSEL = reader["SCHLUESSEL"].ToString(),
                    Error = null,
                    XML_SETTINGS = null
                };
            }

            reader.Close();

            return MandPrefInfo_McReturn;
        }

        public static bool GetPrefKeyBoolValueByMandant(OdbcConnection odbcCon, string Key, int Mandant, int nKanzlei, bool bDefaultValue = false)
        {
            // bDefaultValue applies only when the row is missing. A found row gives true only for
            // the exact text "1", so "true", " 1" or "2" give false even when the default is true.
            MandPrefInfo PrefInfo = GetByKeyAndMand(odbcCon, Key, Mandant, nKanzlei);
            if (PrefInfo == null)
            {
                return bDefaultValue;
            }

            //TESTE OB WERT EINS IST ;)
            bool bValue = false;
            if (string.Equals(PrefInfo.WERT, "1"))
            {
                bValue = true;
            }

            return bValue;
        }

        public static int GetPrefKeyIntValueByMandant(OdbcConnection odbcCon, string Key, int Mandant, int nKanzlei, int nDefaultValue = 0)
        {
            string sIntDefaultValue = nDefaultValue.ToString();
            MandPrefInfo PrefInfo = GetByKeyAndMand(odbcCon, Key, Mandant, nKanzlei);
            if (PrefInfo == null)
            {
                return nDefaultValue;
            }

            int nValue = 0;
            // A non-numeric or empty WERT falls back to the default: "42" gives 42, while "4.2" or
            // "" gives nDefaultValue.
            if (int.TryParse(PrefInfo.WERT, out nValue))
            {
                return nValue;
            }

            return nDefaultValue;
        }

        public static string GetPrefKeyValueByMandant(OdbcConnection odbcCon, string Key, int Mandant, int nKanzlei, string sDefaultValue = "")
        {
            // A found row returns WERT as is, possibly an empty string; the default is used only
            // when no row exists.
            MandPrefInfo PrefInfo = GetByKeyAndMand(odbcCon, Key, Mandant, nKanzlei);

            if (PrefInfo == null)
            {
                return sDefaultValue;
            }

            return PrefInfo.WERT;
        }
    }
}
