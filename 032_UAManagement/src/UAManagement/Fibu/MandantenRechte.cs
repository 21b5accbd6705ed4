/*
 * Reads and deletes rows of the MANDANTENRECHTE table through a caller-supplied ODBC connection.
 * Each method opens the connection only if it is not already open and leaves it open afterwards.
 * Both methods catch every exception and report it as a CManageError instead of throwing.
 * GetByFibu returns the error inside its result object, while DeleteByMandant returns the error
 * itself, or null on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public class MandantenRechte
    {
        public static MandantenRechteInfos GetByFibu(int nFibu, OdbcConnection con)
        {
            // selektiert alle Zeilen einer Fibu
            // MandantenRechte.MandantenRechte[*] == null => Der Kanzeipool hat zu der Fibu keine Rechte
            string sSQL = @"select MANDANT, KANZLEI, FIBU, KUERZEL from MANDANTENRECHTE where FIBU = ?";
            // The result object is created before the try block, so a failed query still returns
            // it, with Error set and MandantenRechte left unassigned.
            MandantenRechteInfos erg = new MandantenRechteInfos();
            try
            {
                List<MandantenRechteInfo> mandantenrechte = new List<MandantenRechteInfo>();
                using (OdbcCommand cmd = new OdbcCommand(sSQL, con))
                {
                    if (con.State != ConnectionState.Open) con.Open();
                    // The ? placeholders are positional, so only the order of the added parameters
                    // matters and their names are left empty.
                    cmd.Parameters.AddWithValue("", nFibu);
                    using (OdbcDataReader odbcReader = cmd.ExecuteReader())
                    {
                        while(odbcReader.Read())
                        {
                            MandantenRechteInfo info = new MandantenRechteInfo();
                            // A DB NULL gives an empty string here, so int.Parse throws a
                            // FormatException, which the catch below turns into Error.
                            info.MANDANT = int.Parse(odbcReader["MANDANT"].ToString());
                            info.KANZLEI = int.Parse(odbcReader["KANZLEI"].ToString());
                            info.FIBU = int.Parse(odbcReader["FIBU"].ToString());
                            info.KUERZEL = odbcReader["KUERZEL"].ToString();
                            mandantenrechte.Add(info);
                        }
                    }
                }
                // When no row matches, this stores an empty array, not null.
                erg.MandantenRechte = mandantenrechte.ToArray();
            }
            catch (Exception ex)
            {
                erg.Error = new CManageError("Es ist ein Fehler beim Abfragen der Mandantenrechte-Tabelle aufgetreten.", ex);
            }
            return erg;
        }

        /// <summary>
        /// The parameters are added in the order MANDANT, FIBU, KANZLEI to match the placeholders
        /// in the SQL, which is not the order of the method's arguments.
        /// </summary>
        public static CManageError DeleteByMandant(int nMandantennr, int nKanzlei, int nFIBU, OdbcConnection con)
        {
            // Stays null when the delete runs without an exception, so null means success to the
            // caller.
            CManageError err = null;
            string sSQL = "delete from MANDANTENRECHTE WHERE MANDANT =? and FIBU=? and KANZLEI = ?";
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                using (OdbcCommand cmd = new OdbcCommand(sSQL, con))
                {
                    cmd.Parameters.AddWithValue("", nMandantennr);
                    cmd.Parameters.AddWithValue("", nFIBU);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                err = new CManageError("Löschen von Mandantenrechten für Mandant( MNr:{0} KNr:{1} Fibu:{2} ) schlug fehl. ", ex);
            }
            return err;
        }

    }
}
