/*
 * Reads and inserts rows of the SYS_LO_ART table over an ODBC connection supplied by the caller,
 * which each method opens if needed and leaves open. GetAllByTyp selects all rows with a given TYP
 * and maps each one through GetInfoFromReader into a SysLoArtInfo. Create binds all twelve
 * properties of a SysLoArtInfo, in order, into an INSERT. Errors inside the try blocks are
 * reported only as a null array or false.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.CapManage
{
    /// <summary>
    /// A plain row holder with one property per column that GetInfoFromReader fills; text
    /// properties come back as empty strings and numeric ones as 0 when the column is NULL.
    /// </summary>
    public class SysLoArtInfo
    {
        public string SYS_ID { get; set; }
        public string NAME { get; set; }
        public string BESCHREIBUNG { get; set; }
        public string PATH { get; set; }
        public string Kuerzel { get; set; }
        public string PWD { get; set; }
        public string IP { get; set; }
        public int PORT { get; set; }
        public int BINDING { get; set; }
        public int TYP { get; set; }
        public int Archiv { get; set; }
        public int MODUL { get; set; }
    }

    // *****************************************************************************************************
    // *****************************************************************************************************

    public class SysLoArt
    {
        /// <summary>
        /// Gibt alle Lagerorte in Abhängigkeit des Lagerorttypes zurück
        /// </summary>
        /// <param name="odbcCon"></param>
        /// <param name="nTyp"></param>
        /// <returns></returns>
        public static SysLoArtInfo[] GetAllByTyp(OdbcConnection odbcCon, int nTyp)
        {
            List<SysLoArtInfo> LorteList = new List<SysLoArtInfo>();

            // The connection is opened before the try block, so a connection failure is thrown to
            // the caller rather than returning null.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand command = new OdbcCommand(@"SELECT * FROM SYS_LO_ART WHERE TYP=?", odbcCon);
                // The value is bound by position to the single ? marker; the name TYP is not
                // matched against the SQL text.
                command.Parameters.AddWithValue(@"TYP", nTyp);

                using (OdbcDataReader oReader = command.ExecuteReader())
                {
                    while (oReader.Read())
                    {
                        SysLoArtInfo newLagerort = new SysLoArtInfo();
                        GetInfoFromReader(oReader, newLagerort);

                        LorteList.Add(newLagerort);
                    }
                }
            }
            catch
            {
                // Any failure during execution or row mapping returns null and drops the rows
                // already collected, while a TYP with no rows gives an empty array.
                return null;
            }
            return LorteList.ToArray();
        }

        /// <summary>
        /// Neuer SysLoArt erstellen
        /// </summary>
        /// <param name="odbcCon">Datencontext</param>
        /// <param name="newLoArtInfo">zu erstellendes Objekt</param>
        /// <returns>Ergebnis BoolResult</returns>
        public static bool Create(OdbcConnection odbcCon, SysLoArtInfo newLoArtInfo)
        {
            bool bSuccess = true;
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                // The INSERT has no column list, so the twelve values must match the table's
                // column order. The parameter names are labels only, because ODBC binds ? markers
                // by position, so reordering these lines changes which column receives which
                // value.
                OdbcCommand command = new OdbcCommand(@"INSERT INTO SYS_LO_ART VALUES (?,?,?,?,?,?,?,?,?,?,?,?)", odbcCon);
                command.Parameters.AddWithValue("SYS_ID", newLoArtInfo.SYS_ID);
                command.Parameters.AddWithValue("NAME", newLoArtInfo.NAME);
                command.Parameters.AddWithValue("BESCHREIBUNG", newLoArtInfo.BESCHREIBUNG);
                command.Parameters.AddWithValue("PATH", newLoArtInfo.PATH);
                command.Parameters.AddWithValue("Kuerzel", newLoArtInfo.Kuerzel);
                command.Parameters.AddWithValue("PWD", newLoArtInfo.PWD);
                command.Parameters.AddWithValue("IP", newLoArtInfo.IP);
                command.Parameters.AddWithValue("PORT", newLoArtInfo.PORT);
                command.Parameters.AddWithValue("BINDING", newLoArtInfo.BINDING);
                command.Parameters.AddWithValue("TYP", newLoArtInfo.TYP);
                command.Parameters.AddWithValue("Archiv", newLoArtInfo.Archiv);
                command.Parameters.AddWithValue("MODUL", newLoArtInfo.MODUL);

                command.ExecuteNonQuery();
            }
            catch
            {
                // The exception is discarded, so callers see only false without the reason.
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Holt die aus dem OdbcReader resultierenden Objektinfos.
        /// </summary>
        /// <param name="usedReader">OdbcReader</param>
        /// <param name="newLoArtInfo">zu füllendes SysLoArtInfo Objekt</param>
        private static void GetInfoFromReader(OdbcDataReader usedReader, SysLoArtInfo newLoArtInfo)
        {
            // Columns are read by name, so their order here does not matter. The int casts unbox
            // directly and throw if the driver returns another numeric type, which the catch in
            // GetAllByTyp turns into null.
            newLoArtInfo.Archiv = usedReader["Archiv"] == DBNull.Value ? 0 : (int)usedReader["Archiv"];
            newLoArtInfo.BESCHREIBUNG = usedReader["BESCHREIBUNG"] == DBNull.Value ? "" : usedReader["BESCHREIBUNG"].ToString();
            newLoArtInfo.BINDING = usedReader["BINDING"] == DBNull.Value ? 0 : (int)usedReader["BINDING"];
            newLoArtInfo.IP = usedReader["IP"] == DBNull.Value ? "" : usedReader["IP"].ToString();
            newLoArtInfo.Kuerzel = usedReader["Kuerzel"] == DBNull.Value ? "" : usedReader["Kuerzel"].ToString();
            newLoArtInfo.MODUL = usedReader["MODUL"] == DBNull.Value ? 0 : (int)usedReader["MODUL"];
            newLoArtInfo.NAME = usedReader["NAME"] == DBNull.Value ? "" : usedReader["NAME"].ToString();
            newLoArtInfo.PATH = usedReader["PATH"] == DBNull.Value ? "" : usedReader["PATH"].ToString();
            newLoArtInfo.PORT = usedReader["PORT"] == DBNull.Value ? 0 : (int)usedReader["PORT"];
            newLoArtInfo.PWD = usedReader["PWD"] == DBNull.Value ? "" : usedReader["PWD"].ToString();
            newLoArtInfo.SYS_ID = usedReader["SYS_ID"] == DBNull.Value ? "" : usedReader["SYS_ID"].ToString();
            newLoArtInfo.TYP = usedReader["TYP"] == DBNull.Value ? 0 : (int)usedReader["TYP"];
        }
    }
}
