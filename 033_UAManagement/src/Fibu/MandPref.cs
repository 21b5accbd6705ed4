/*
 * Deletes mandant preference rows from SYS_MAND_PREF over ODBC, either one key or every key of a
 * mandant in a Kanzlei. Both methods open the connection if needed and leave it open. A returned
 * null means the delete ran without an exception.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public class MandPref
    {
        /// <summary>
        /// Deletes the row matching mandant, Kanzlei and key. A key with no matching row deletes
        /// nothing and still returns null.
        /// </summary>
        public static CManageError Delete(int nMandantNr, int nKanzlei, string sSchluessel, OdbcConnection con)
        {
            CManageError cme = null;

            if (con == null)
            {
                cme = new CManageError("Der Parametr con ist null.");
            }

            string sql = "delete from SYS_MAND_PREF where MANDANT = ? and KANZLEI = ? and SCHLUESSEL = ?";

            OdbcCommand cmd = new OdbcCommand(sql, con);
            // ODBC binds the '?' placeholders by position, so parameters must be added in the
            // SQL's order, and their names stay empty.
            cmd.Parameters.AddWithValue("", nMandantNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", sSchluessel);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                cme = new CManageError(string.Format("SYS_MAND_PREF Datensatz konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.Message));
            }

            return cme;
        }

        /// <summary>
        /// Works like Delete but without the key condition, so every preference of that mandant in
        /// that Kanzlei is removed.
        /// </summary>
        public static CManageError DeleteAll(int nMandantNr, int nKanzlei, OdbcConnection con)
        {
            CManageError cme = null;

            if (con == null)
            {
                cme = new CManageError("Der Parametr con ist null.");
            }

            string sql = "delete from SYS_MAND_PREF where MANDANT = ? and KANZLEI = ?";

            OdbcCommand cmd = new OdbcCommand(sql, con);
            cmd.Parameters.AddWithValue("", nMandantNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                cme = new CManageError(string.Format("SYS_MAND_PREF Datensatz konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.Message));
            }

            return cme;
        }
    }
}
