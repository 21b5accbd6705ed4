/*
 * Reads and writes rows of the MAND_BANKKONTEN table over ODBC and maps them to and from
 * MandBankKontenInfo objects. Every statement uses positional ? placeholders, so parameters must
 * be added in exactly the order the placeholders appear, and the empty names given to AddWithValue
 * play no part. Single rows are addressed by the string ID, while GetByMandNr and DeleteByMandant
 * select by the mandant key fields. Only Create and DeleteByMandant open the connection
 * themselves, and GetByMandNr, GetByID, Modify and Delete let database exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Helpers;
using UAManagement;
using System.Data.Odbc;
using Dralalio.Context;

namespace UAManagement.Fibu
{
    public class MandBankKonten
    {

        /// <summary>
        /// Inserts info as a new row and reports the outcome in a BoolResult, where a caught
        /// exception sets Result false and copies its message into Error. The duplicate check can
        /// return null instead of a BoolResult, so callers have to test for null.
        /// </summary>
        public static BoolResult Create(MandBankKontenInfo info, OdbcConnection con)
        {
            BoolResult ret = new BoolResult(true);

            string query = "select COUNT(*) FROM MAND_BANKKONTEN WHERE ID = ?";

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                // The check runs only for a non-empty ID, so a null or empty ID is inserted as
                // given. A count of exactly 1, a null scalar or a value that doesn't parse as an
                // int returns null without inserting, while a count of 0 goes on to the insert.
                if (!string.IsNullOrEmpty(info.ID))
                {
                    OdbcCommand cmdQuery = new OdbcCommand(query, con);
                    cmdQuery.Parameters.AddWithValue("", info.ID);
                    Object o = cmdQuery.ExecuteScalar();

                    int iCount = -1;
                    if (o == null || !Int32.TryParse(o.ToString(), out iCount) || iCount == 1)
                    {
                        return null;
                    }
                }
                OdbcCommand cmd = new OdbcCommand("", con) { CommandText = "insert MAND_BANKKONTEN( ID,\r\n                MANDNR,\r\n                KANZLEI,\r\n                BETRIEBNR,\r\n                FIBU,\r\n                NAME,\r\n                IBAN,\r\n                BIC,\r\n                KONTONR,\r\n                BLZ) values (?,?,?,?,?,?,?,?,?,?)" };


                // The order must match the column list: ID, MANDNR, KANZLEI, BETRIEBNR, FIBU,
                // NAME, IBAN, BIC, KONTONR, BLZ.
                cmd.Parameters.AddWithValue("", info.ID);
                cmd.Parameters.AddWithValue("", info.MANDNR);
                cmd.Parameters.AddWithValue("", info.KANZLEI);
                cmd.Parameters.AddWithValue("", info.BETRIEBNR);
                cmd.Parameters.AddWithValue("", info.FIBU);
                cmd.Parameters.AddWithValue("", info.NAME);
                cmd.Parameters.AddWithValue("", info.IBAN);
                cmd.Parameters.AddWithValue("", info.BIC);
                cmd.Parameters.AddWithValue("", info.KONTONR);
                // A null BLZ is stored as an empty string rather than passed as null.
                cmd.Parameters.AddWithValue("", info.BLZ ?? "");

                if (cmd.ExecuteNonQuery() == 0)
                {
                    ret.Result = false;
                    ret.Error = new CManageError("Fehler beim hinzufügen des Datensatzes.");
                }

            }
            catch (Exception ex)
            {
                ret.Result = false;
                ret.Error = new CManageError(ex.Message);
            }


            return ret;
        }

        /// <summary>
        /// Returns every account that matches all four mandant key fields, or an empty array when
        /// none match. The key fields of each result are taken from the arguments, not read back
        /// from the row.
        /// </summary>
        public static MandBankKontenInfo[] GetByMandNr(int nMandNr, int nKanzlei,
            int nBetriebNr, int nFIBU, OdbcConnection con)
        {


            List<MandBankKontenInfo> list = new List<MandBankKontenInfo>();

            OdbcCommand cmd = new OdbcCommand("", con) { CommandText = "select * from MAND_BANKKONTEN where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?" };
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFIBU);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    MandBankKontenInfo info = new MandBankKontenInfo(nMandNr, nKanzlei, nBetriebNr, nFIBU, reader["ID"].ToString());
                    // ToString turns a database NULL into an empty string for the text columns,
                    // but the direct (int) unbox of KONTONR throws if that column is NULL or not
                    // an int.
                    info.BIC = reader["BIC"].ToString();
                    info.BLZ = reader["BLZ"].ToString();
                    info.IBAN = reader["IBAN"].ToString();
                    info.KONTONR = (int)reader["KONTONR"];
                    info.NAME = reader["NAME"].ToString();
                    list.Add(info);
                }
            }

            return list.ToArray();
        }
        /// <summary>
        /// Returns the row with the given ID, or null when none exists, and only the first row read
        /// is used. Unlike GetByMandNr, it reads every key field from the row itself.
        /// </summary>
        public static MandBankKontenInfo GetByID(string sId, OdbcConnection con)
        {
            MandBankKontenInfo info = null;
            OdbcCommand cmd = new OdbcCommand("", con) { CommandText = "select * from MAND_BANKKONTEN where ID=?" };
            cmd.Parameters.AddWithValue("", sId);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    info = new MandBankKontenInfo((int)reader["MANDNR"], (int)reader["KANZLEI"], (int)reader["BETRIEBNR"],
                        (int)reader["FIBU"], reader["ID"].ToString());
                    info.BIC = reader["BIC"].ToString();
                    info.BLZ = reader["BLZ"].ToString();
                    info.IBAN = reader["IBAN"].ToString();
                    info.KONTONR = (int)reader["KONTONR"];
                    info.NAME = reader["NAME"].ToString();
                }
            }
            return info;
        }

        /// <summary>
        /// Overwrites only NAME, IBAN, BIC, KONTONR and BLZ of the row with info.ID and leaves the
        /// mandant key fields as they are. Result is false when no row has that ID.
        /// </summary>
        public static BoolResult Modify(MandBankKontenInfo info, OdbcConnection con)
        {
                        BoolResult ret = new BoolResult(true);
            OdbcCommand cmd = new OdbcCommand("", con) { CommandText = "update MAND_BANKKONTEN set NAME=?, IBAN=?, BIC=?, KONTONR=?, BLZ=? where ID=?" };
            cmd.Parameters.AddWithValue("", info.NAME);
            cmd.Parameters.AddWithValue("", info.IBAN);
            cmd.Parameters.AddWithValue("", info.BIC);
            cmd.Parameters.AddWithValue("", info.KONTONR);
            cmd.Parameters.AddWithValue("", info.BLZ);
            cmd.Parameters.AddWithValue("", info.ID);
            if (cmd.ExecuteNonQuery() == 0)
            {
                ret.Result = false;
                ret.Error = new CManageError("Es wurde kein Datensatz aktualisiert.");
            }
            return ret;
        }

        /// <summary>
        /// Deletes every account matching MANDNR, KANZLEI and FIBU, whatever its BETRIEBNR, and
        /// stores the FIBU enum as its integer value. It returns true even when no row was deleted,
        /// and on an exception the message carries the full exception text.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {

            // This call sits before the try block, so an exception thrown here reaches the caller
            // instead of becoming a false BoolResult.
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {

                OdbcCommand cmd = new OdbcCommand("DELETE FROM MAND_BANKKONTEN where MANDNR=? and KANZLEI=? and FIBU=?", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }
            catch (Exception EX)
            {
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Bankkonten.\nDetails: " + EX.ToString());
            }
            return new BoolResult(true, null);
        }

        /// <summary>
        /// Removes the row with the given ID, and Result is false with an Error when no row
        /// matched.
        /// </summary>
        public static BoolResult Delete(string sId, OdbcConnection con)
        {
            BoolResult ret = new BoolResult(true);
            OdbcCommand cmd = new OdbcCommand("", con) { CommandText = "delete from MAND_BANKKONTEN where ID=?" };
            cmd.Parameters.AddWithValue("", sId);
            if (cmd.ExecuteNonQuery() == 0)
            {
                ret.Error = new CManageError("Es wurde kein Datensatz mit dieser Kennung gefunden.");
                ret.Result = false;
            }
            return ret;
        }

    }
}
