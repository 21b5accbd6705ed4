/*
 * Provides create, read, update and delete for the SYS_BU_MAPPING table, where each row links a BU
 * number to a MAP value and has a text ID as its key. Most methods open the given ODBC connection
 * if needed and wrap it in a using block. That block disposes the caller's connection when the
 * method returns, so the caller must pass a fresh connection for each call. GetByBuKey neither
 * opens nor disposes the connection, and CreateBuMappingInfo only builds an object in memory. No
 * method catches exceptions, so database and parse errors reach the caller.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public class SysBuMapping
    {
        #region SysBuMapping

        public static List<SysBuMappingInfo> GetAll(OdbcConnection odbcCon)
        {
            List<SysBuMappingInfo> infos = new List<SysBuMappingInfo>();
            // Disposing the connection here closes the connection the caller passed in.
            using (odbcCon)
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                // Rows come back sorted by BU, so callers get the list in BU order.
                OdbcCommand command = new OdbcCommand(@"SELECT ID, BU, MAP, BESCHREIBUNG FROM SYS_BU_MAPPING ORDER BY BU", odbcCon);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // int.Parse throws on a NULL or non-numeric BU, and that exception aborts
                        // the whole read.
                        infos.Add(new SysBuMappingInfo()
                        {
                            ID = reader["ID"].ToString(),
                            BU = int.Parse(reader["BU"].ToString()),
                            MAP = reader["MAP"].ToString(),
                            BESCHREIBUNG = reader["BESCHREIBUNG"].ToString()
                        });
                    }
                }
            }

            return infos;
        }

        /// <summary>
        /// 22.07.2016 D.h. ID wird weiterhin benötigt, weil es als primairy key in der Tabelle für die Zuordnung Torderel-Kontenrahmen(ID) zu Programmskontenrahmen(Map) fungiert.
        /// </summary>
        public static SysBuMappingInfo GetById(string ID, OdbcConnection odbcCon)
        {
            // As in GetAll, the passed connection is disposed when this block ends.
            using (odbcCon)
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                OdbcCommand command = new OdbcCommand(@"SELECT * FROM SYS_BU_MAPPING WHERE ID = ?", odbcCon);
                command.Parameters.AddWithValue("", ID);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // Returns inside the loop, so only the first matching row is used, and null is
                    // returned when no row matches.
                    while (reader.Read())
                    {
                        return new SysBuMappingInfo()
                        {
                            ID = reader["ID"].ToString(),
                            BU = int.Parse(reader["BU"].ToString()),
                            MAP = reader["MAP"].ToString(),
                            BESCHREIBUNG = reader["BESCHREIBUNG"].ToString()
                        };
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// 22.07.2016 Neue Funktion bietet die Möglichkeit einen bestimmten Datensatz über den realen (Buchungs)PK, BU auszulesen. Zusätzlich gibt es über id auch einen technischen PK.
        /// </summary>
        public static SysBuMappingInfo GetByBuKey(int BU, OdbcConnection odbcCon)
        {
            // The connection must already be open, because this method does not open it.
            OdbcCommand command = new OdbcCommand(@"SELECT * FROM SYS_BU_MAPPING WHERE BU = ?", odbcCon);
            command.Parameters.AddWithValue("", BU);
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                // If several rows share the BU, only the first one the reader returns is used, and
                // null means no match.
                while (reader.Read())
                {
                    return new SysBuMappingInfo()
                    {
                        ID = reader["ID"].ToString(),
                        BU = int.Parse(reader["BU"].ToString()),
                        MAP = reader["MAP"].ToString(),
                        BESCHREIBUNG = reader["BESCHREIBUNG"].ToString()
                    };
                }
            }

            return null;
        }
        public static SysBuMappingInfo CreateBuMappingInfo(string ID, int BU, string MAP, string BESCHREIBUNG, OdbcConnection odbcCon)
        {
            // Only fills a new object, and nothing is written to the table, so Insert must be
            // called to store it.
            return new SysBuMappingInfo() { ID = ID, BU = BU, MAP = MAP, BESCHREIBUNG = BESCHREIBUNG };
        }

        public static bool Delete(SysBuMappingInfo _BuMappingInfo, OdbcConnection odbcCon)
        {
            using (odbcCon)
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                using (OdbcCommand command = new OdbcCommand(@"DELETE FROM SYS_BU_MAPPING WHERE ID = ?", odbcCon))
                {
                    command.Parameters.AddWithValue("", _BuMappingInfo.ID);
                    // Returns true only when at least one row was affected; for example, an ID
                    // that does not exist deletes 0 rows and gives false.
                    if (command.ExecuteNonQuery() <= 0)
                        return false;
                    else
                        return true;
                }
            }
        }
        public static bool Modify(SysBuMappingInfo _BuMappingInfo, OdbcConnection odbcCon)
        {
            using (odbcCon)
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                // ID is the key in the WHERE clause, so BU, MAP and BESCHREIBUNG can all change
                // while ID stays the same.
                using (OdbcCommand command = new OdbcCommand(@"UPDATE SYS_BU_MAPPING SET BU = ?, MAP = ?, BESCHREIBUNG = ? WHERE ID = ?", odbcCon))
                {
                    command.Parameters.AddWithValue("", _BuMappingInfo.BU);
                    command.Parameters.AddWithValue("", _BuMappingInfo.MAP);
                    command.Parameters.AddWithValue("", _BuMappingInfo.BESCHREIBUNG);
                    // The ID goes last because its placeholder comes after the three SET
                    // placeholders.
                    command.Parameters.AddWithValue("", _BuMappingInfo.ID);
                    if (command.ExecuteNonQuery() <= 0)
                        return false;
                    else
                        return true;
                }
            }

        }
        public static bool Insert(SysBuMappingInfo _BuMappingInfo, OdbcConnection odbcCon)
        {
            using (odbcCon)
            {
                if (odbcCon.State != ConnectionState.Open)
                    odbcCon.Open();

                // The caller must supply the ID, because this statement does not generate one, and
                // any database error on insert is thrown to the caller.
                using (OdbcCommand command = new OdbcCommand(@"INSERT INTO SYS_BU_MAPPING(ID, BU, MAP, BESCHREIBUNG) VALUES(?, ?, ?, ?)", odbcCon))
                {
                    command.Parameters.AddWithValue("", _BuMappingInfo.ID);
                    command.Parameters.AddWithValue("", _BuMappingInfo.BU);
                    command.Parameters.AddWithValue("", _BuMappingInfo.MAP);
                    command.Parameters.AddWithValue("", _BuMappingInfo.BESCHREIBUNG);
                    if (command.ExecuteNonQuery() <= 0)
                        return false;
                    else
                        return true;
                }
            }

        }
        #endregion
    }

    /// <summary>
    /// Holds one SYS_BU_MAPPING row: a text ID, an integer BU, and text MAP and BESCHREIBUNG.
    /// </summary>
    public class SysBuMappingInfo
    {
        public string ID { get; set; }
        public int BU { get; set; }
        public string MAP { get; set; }
        public string BESCHREIBUNG { get; set; }
    }
}
