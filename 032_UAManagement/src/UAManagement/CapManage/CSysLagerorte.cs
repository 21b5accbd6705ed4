/*
 * Reads and inserts rows of the SYS_LAGERORTE table over an ODBC connection supplied by the
 * caller, opening it if needed and leaving it open afterwards. GetAllByLO_ID runs a parameterised
 * SELECT and maps each row through GetInfoFromReader into a SysLagerorteInfo. Create binds the six
 * properties by position into an INSERT. Both methods catch every exception inside their try block
 * and report it only as null or false.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.CapManage
{
    public class SysLagerorteInfo
    {
        public int LO_ID { get; set; }              // nicht ändern! Datenbanksequenz!
        public string PATH { get; set; }            // nicht ändern! Datenbanksequenz!
        public string NAME { get; set; }            // nicht ändern! Datenbanksequenz!
        public int SEGSIZE { get; set; }            // nicht ändern! Datenbanksequenz!
        public string LO_ART_ID { get; set; }       // nicht ändern! Datenbanksequenz!
        public string ZUS_INFO1 { get; set; }       // nicht ändern! Datenbanksequenz!
    }

    // *****************************************************************************************************
    // *****************************************************************************************************

    public class SysLagerorte
    {
        /// <summary>
        /// Gibt alle Lagerorte in Abhängigkeit von der LO_ID  zurück
        /// </summary>
        /// <param name="odbcCon"></param>
        /// <param name="nLO_ID"></param>
        /// <returns></returns>
        public static SysLagerorteInfo[] GetAllByLO_ID(OdbcConnection odbcCon, int nLO_ID)
        {
            List<SysLagerorteInfo> LorteList = new List<SysLagerorteInfo>();

            // The connection is opened outside the try block, so a failure to connect is thrown to
            // the caller instead of producing null.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {
                OdbcCommand command = new OdbcCommand(@"SELECT * FROM SYS_LAGERORTE WHERE LO_ID = ?", odbcCon);
                // ODBC binds ? markers by position, so the parameter name is only a label and the
                // single value fills the one marker.
                command.Parameters.AddWithValue(@"LO_ID", nLO_ID);

                using (OdbcDataReader oReader = command.ExecuteReader())
                {
                    while (oReader.Read())
                    {
                        SysLagerorteInfo newLagerort = new SysLagerorteInfo();
                        GetInfoFromReader(oReader, newLagerort);

                        LorteList.Add(newLagerort);
                    }
                }
            }
            catch
            {
                // Any error in the query or in mapping a row, such as a column that is not an
                // Int32, discards the rows already read and yields null. No matching rows yields
                // an empty array instead.
                return null;
            }
            return LorteList.ToArray();
        }

        /// <summary>
        /// Neuen Lagerort erstellen
        /// </summary>
        /// <param name="odbcCon">Datencontext</param>
        /// <param name="newSysLagerorteInfo">zu erstellendes Objekt</param>
        /// <returns>Ergebnis BoolResult</returns>
        public static bool Create(OdbcConnection odbcCon, SysLagerorteInfo newSysLagerorteInfo)
        {
            bool bSuccess = true;
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            try
            {                        //LO_ID, PATH, NAME, SEGSIZE, LO_ART_ID, ZUS_INFO1
                // With no column list, the values must follow the table's column order, so the six
                // parameters below are added in exactly that sequence. Empty names work because
                // binding is positional.
                OdbcCommand command = new OdbcCommand(@"INSERT INTO SYS_LAGERORTE VALUES (?,?,?,?,?,?)", odbcCon);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.LO_ID);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.PATH);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.NAME);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.SEGSIZE);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.LO_ART_ID);
                command.Parameters.AddWithValue("", newSysLagerorteInfo.ZUS_INFO1);

                command.ExecuteNonQuery();
            }
            catch
            {
                // A failed insert only returns false; the cause is not passed on.
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Holt die aus dem OdbcReader resultierenden Objektinfos.
        /// </summary>
        /// <param name="usedReader">OdbcReader</param>
        /// <param name="newLagerorteInfo">zu füllendes SysLagerorteInfo Objekt</param>
        private static void GetInfoFromReader(OdbcDataReader usedReader, SysLagerorteInfo newLagerorteInfo)
        {
            
            // Each NULL column becomes 0 for numbers or an empty string for text. The integer
            // columns are unboxed with a direct int cast, so they must arrive as Int32 values.
            newLagerorteInfo.LO_ID = usedReader["LO_ID"] == DBNull.Value ? 0 : (int)usedReader["LO_ID"];
            newLagerorteInfo.LO_ART_ID = usedReader["LO_ART_ID"] == DBNull.Value ? "" : usedReader["LO_ART_ID"].ToString();
            newLagerorteInfo.NAME = usedReader["NAME"] == DBNull.Value ? "" : usedReader["NAME"].ToString();
            newLagerorteInfo.SEGSIZE = usedReader["SEGSIZE"] == DBNull.Value ? 0 : (int)usedReader["SEGSIZE"];
            newLagerorteInfo.PATH = usedReader["PATH"] == DBNull.Value ? "" : usedReader["PATH"].ToString();
            newLagerorteInfo.ZUS_INFO1 = usedReader["ZUS_INFO1"] == DBNull.Value ? "" : usedReader["ZUS_INFO1"].ToString();
        }
    }
}
