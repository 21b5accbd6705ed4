// Added for the build: the member of UAManagement.FENSAREX.User that the program instances
// (031 UAInstance.SetNewMandant) call when a user signs in as "user is the client": the user is
// bound to that client (BENUTZER.MBF = client number); its right on the client (MANDANTENRECHTE)
// is given by the caller before.
using System;
using System.Data.Odbc;

namespace UAManagement.FENSAREX
{
    public static partial class User
    {
        /// <summary>
        /// Binds the user to the client nMandantNr; null on success, else the error.
        /// </summary>
        public static CManageError DoSetUserAsMandant(string sKuerzel, string sUserName, int nMandantNr, int nFibu, OEM_TYPE oem, OdbcConnection con)
        {
            try
            {
                Open(con);
                using (OdbcCommand cmd = new OdbcCommand("UPDATE BENUTZER SET MBF=? WHERE KUERZEL=?", con))
                {
                    cmd.Parameters.AddWithValue("", nMandantNr);
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    cmd.ExecuteNonQuery();
                }
                return null;
            }
            catch (Exception ex)
            {
                return new CManageError(string.Format("Der Benutzer '{0}' konnte nicht an den Mandanten {1} gebunden werden: {2}", sKuerzel, nMandantNr, ex.Message));
            }
        }
    }
}
