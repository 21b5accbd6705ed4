using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Verwaltungsklasse für unsere WIADOK Scanner Schnittstelle
    /// 
    /// Legt die Datensätze an bzw. modifiziert sie.
    /// 
    /// 
    /// </summary>
    public class SysWiaDokData
    {
        /// <summary>
        /// Schreibt einen Datensatz weg.
        /// 
        /// Je nach bIsUpdate wird ein
        /// INSERT oder UPDATE Statement gebaut.
        /// </summary>
        /// <param name="wiaDokInfo">Die Datensatzinformationen</param>
        /// <param name="bIsUpdate">Mit false (default) wird ein neuer Datensatz eingefügt. 
        ///                         Mit true wird ein existierender Datensatz aktualisiert.</param>
        /// <param name="odbcCon">Die Open Database Connection (OdbcConnection)</param>
        /// <returns>BoolResult Objekt</returns>
        public static BoolResult WriteToDB(SysWiaDokDataInfo wiaDokInfo, bool bIsUpdate, OdbcConnection odbcCon)
        {
            BoolResult retval = new BoolResult(true, string.Empty);

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                if (!bIsUpdate)
                {
                    OdbcCommand odbcCmd = new OdbcCommand("INSERT INTO SYS_WIADOK_DATA (ID, MANDANTENNR, KANZLEI, FIBU, BETRIEBNR, TRANSACTION_ID) VALUES (?,?,?,?,?,?)", odbcCon);
                    odbcCmd.Parameters.AddWithValue("ID", wiaDokInfo.ID);
                    odbcCmd.Parameters.AddWithValue("MANDANTENNR", wiaDokInfo.MANDANTENNR);
                    odbcCmd.Parameters.AddWithValue("KANZLEI", wiaDokInfo.KANZLEI);
                    odbcCmd.Parameters.AddWithValue("FIBU", wiaDokInfo.FIBU);
                    odbcCmd.Parameters.AddWithValue("BETRIEBNR", wiaDokInfo.BETRIEBNR);
                    odbcCmd.Parameters.AddWithValue("TRANSACTION_ID", wiaDokInfo.TRANSACTION_ID);
                    odbcCmd.ExecuteNonQuery();
                }
                else
                {
                    // The parameter order must follow the SET list and put ID last, because ODBC
                    // binds by position.
                    OdbcCommand odbcCmd = new OdbcCommand("UPDATE SYS_WIADOK_DATA SET MANDANTENNR=?, KANZLEI=?, FIBU=?, BETRIEBNR=?, TRANSACTION_ID=? WHERE ID=?", odbcCon);
                    odbcCmd.Parameters.AddWithValue("MANDANTENNR", wiaDokInfo.MANDANTENNR);
                    odbcCmd.Parameters.AddWithValue("KANZLEI", wiaDokInfo.KANZLEI);
                    odbcCmd.Parameters.AddWithValue("FIBU", wiaDokInfo.FIBU);
                    odbcCmd.Parameters.AddWithValue("BETRIEBNR", wiaDokInfo.BETRIEBNR);
                    odbcCmd.Parameters.AddWithValue("TRANSACTION_ID", wiaDokInfo.TRANSACTION_ID);
                    odbcCmd.Parameters.AddWithValue("ID", wiaDokInfo.ID);
                    odbcCmd.ExecuteNonQuery();
                }
            }
            catch (Exception x)
            {
                // Errors are returned in the BoolResult, never thrown.
                retval.Error = new CManageError(x.Message.ToString());
                retval.Result = false;
            }

            return retval;
        }

        /// <summary>
        /// Prüft, ob zu der angegebenen MandantenNr bereits Datensätze vorhanden sind.
        /// </summary>
        /// <param name="nMandNr">Mandanten-Nr, zu der geprüft werden soll => WIADOK Abgleich vorhanden?</param>
        /// <param name="odbcCon">Die offene Datenbankverbindung</param>
        /// <returns>True wenn der Mandant bereits vorhanden ist, ansonsten False</returns>
        public static bool CheckExistance(int nMandNr, OdbcConnection odbcCon)
        {
            // Unlike the other methods, this one does not open the connection, so the caller must
            // pass an open one. Exceptions propagate.
            bool bExists = false;

            OdbcCommand cmd2 = new OdbcCommand("SELECT COUNT(*) AS ANZAHL FROM SYS_WIADOK_DATA WHERE MANDANTENNR=?", odbcCon);
            cmd2.Parameters.AddWithValue("MANDNR", nMandNr);
            object o1 = cmd2.ExecuteScalar();

            if (o1 != null)
            {
                // The cast assumes COUNT(*) comes back as a 32-bit integer; a driver returning a
                // 64-bit or decimal value makes it throw.
                if ((int)o1 > 0)
                {
                    bExists = true;
                }
            }

            return bExists;
        }

        /// <summary>
        /// Löscht einen Datensatz in SYS_WIADOK_DATA anhand der ID
        /// </summary>
        /// <param name="sID">Die ID des zu löschenden Datensatzes</param>
        /// <param name="odbcCon">Die offene DB Connection</param>
        /// <returns>BoolResult Objekt</returns>
        public static BoolResult Delete(string sID, OdbcConnection odbcCon)
        {
            BoolResult retval = new BoolResult(true, string.Empty);

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                var odbcCmd = new OdbcCommand("DELETE FROM SYS_WIADOK_DATA WHERE ID=?", odbcCon);
                odbcCmd.Parameters.AddWithValue("ID", sID);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                retval.Error = new CManageError(x.Message.ToString());
                retval.Result = false;
            }

            return retval;
        }

        /// <summary>
        /// Liest alle Datensätze aus der Datenbank.
        /// </summary>
        /// <param name="odbcCon">Die offene DB Connection</param>
        /// <returns>Eine Liste mit allen Datensätzen (List) - null bei Fehler</returns>
        public static List<SysWiaDokDataInfo> GetAll(OdbcConnection odbcCon)
        {
            var _Liste = new List<SysWiaDokDataInfo>();

            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                // SELECT * works because the columns are read by name in SetWiaDokInfoProps.
                OdbcCommand odbcCmd = new OdbcCommand("SELECT * FROM SYS_WIADOK_DATA", odbcCon);

                using (OdbcDataReader odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        var _item = new SysWiaDokDataInfo();

                        SetWiaDokInfoProps(odbcReader, _item);

                        _Liste.Add(_item);
                    }
                }
            }
            catch(Exception)
            {
                // Null signals an error, while an empty list means the table has no rows; callers
                // have to tell the two apart.
                return null;
            }

            return _Liste;
        }

        /// <summary>
        /// Setzt die "Standard-Properties" eines SysWiaDokDataInfo Datensatzes.
        /// </summary>
        /// <param name="odbcReader">Der OdbcDataReader (der bereits ein "Recordset" enthält)</param>
        /// <param name="wiaDokInfo">Der zu füllende Datensatz</param>
        private static void SetWiaDokInfoProps(OdbcDataReader odbcReader, SysWiaDokDataInfo wiaDokInfo)
        {
            wiaDokInfo.ID = odbcReader["ID"].ToString();
            wiaDokInfo.MANDANTENNR = (int)odbcReader["MANDANTENNR"];
            wiaDokInfo.FIBU = (int)odbcReader["FIBU"];
            wiaDokInfo.KANZLEI = (int)odbcReader["KANZLEI"];
            wiaDokInfo.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
            wiaDokInfo.TRANSACTION_ID = odbcReader["TRANSACTION_ID"].ToString();
        }
    }
}
