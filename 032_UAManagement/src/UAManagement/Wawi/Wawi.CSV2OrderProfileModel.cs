/*
 * Builds records that join a MANDANTEN row with its assignment in SYS_CSV2ORDER_PROFILES_MANDANT
 * and the watch settings stored in SYS_CSV2ORDER_PROFILES. BuildAllModelsByFibu runs one
 * three-table join for a FIBU value. It maps each result row through
 * SetCSV2OrderProfileModelInfoFromMandantReader into a CSV2OrderProfileModelInfo, whose
 * VolleBezeichnung formats the number and BESCHR for display. The query has no error handling, so
 * connection and cast errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    /// <summary>
    /// One assignment row joined with its MANDANTEN data and profile settings, as filled by
    /// CSV2OrderProfileModel.
    /// </summary>
    public class CSV2OrderProfileModelInfo
    {
        public string ID { get; set; }
        public int MANDANTENNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public string CSV2ORDER_PROFILE_ID { get; set; }
        public string CSV2ORDER_PROFILENAME { get; set; }
        public string FILE_FILTER { get; set; }
        public string WATCH_DIR { get; set; }
        public int IMPORT_TYPE { get; set; }
        public int WATCHER_TIMEOUT { get; set; }
        public string BESCHR { get; set; }



        /// <summary>
        /// Zeigt die Bezeichnung + eine Mandantennummer an
        /// </summary>
        public string VolleBezeichnung
        {
            get
            {
                // MANDANTENNR is padded to five digits: 42 with BESCHR "Nord" gives "00042 -
                // Nord". A number above 99999 keeps all its digits.
                return String.Format("{0} - {1}", MANDANTENNR.ToString("00000"), BESCHR);
            }
        }
    }

    public class CSV2OrderProfileModel
    {
        /// <summary>
        /// Returns one entry per profile assignment of each MANDANTEN row with this FIBU, matched
        /// on FIBU, KANZLEI and MANDANTENNR together. The inner joins drop rows that have no
        /// assignment or whose profile ID has no SYS_CSV2ORDER_PROFILES row.
        /// </summary>
        public static List<CSV2OrderProfileModelInfo> BuildAllModelsByFibu(int nFibu, OdbcConnection odbcCon)
        {
            List<CSV2OrderProfileModelInfo> lstReturn = new List<CSV2OrderProfileModelInfo>();
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();
            using (OdbcCommand comm = new OdbcCommand(@"SELECT MANDANTEN.MANDANTENNR, MANDANTEN.BESCHR, MANDANTEN.KANZLEI, MANDANTEN.FIBU, PM.ID, PM.CSV2ORDER_PROFILE_ID, SCp.FILE_FILTER, SCP.IMPORT_TYPE, SCp.PROFILENAME, SCP.WATCHER_TIMEOUT, SCP.WATCH_DIR
                                                  FROM MANDANTEN 
                                                  INNER JOIN SYS_CSV2ORDER_PROFILES_MANDANT AS PM ON MANDANTEN.FIBU = PM.FIBU AND MANDANTEN.KANZLEI = PM.KANZLEI AND MANDANTEN.MANDANTENNR = PM.MANDANTENNR 
                                                  INNER JOIN SYS_CSV2ORDER_PROFILES AS SCP ON SCP.ID = PM.CSV2ORDER_PROFILE_ID
                                                  WHERE MANDANTEN.FIBU=?", odbcCon))
            {
                comm.Parameters.AddWithValue("FIBU", nFibu);
                using (OdbcDataReader read = comm.ExecuteReader())
                {
                    while (read.Read())
                    {
                        CSV2OrderProfileModelInfo mI = new CSV2OrderProfileModelInfo();
                        SetCSV2OrderProfileModelInfoFromMandantReader(read, mI);
                        lstReturn.Add(mI);
                    }
                }
            }
            return lstReturn;
        }

        /// <summary>
        /// Reads the current row by column name. The direct int casts need non-null values boxed as
        /// int, otherwise InvalidCastException is thrown; only WATCHER_TIMEOUT maps NULL to 0. ID
        /// receives the assignment row's ID (PM.ID), while CSV2ORDER_PROFILE_ID holds the profile's
        /// ID.
        /// </summary>
        private static void SetCSV2OrderProfileModelInfoFromMandantReader(OdbcDataReader usedReader, CSV2OrderProfileModelInfo usedModelInfo)
        {
            usedModelInfo.ID = usedReader["ID"].ToString();
            usedModelInfo.MANDANTENNR = (int)usedReader["MANDANTENNR"];
            usedModelInfo.KANZLEI = (int)usedReader["KANZLEI"];
            usedModelInfo.FIBU = (int)usedReader["FIBU"];
            usedModelInfo.BESCHR = usedReader["BESCHR"].ToString();
            usedModelInfo.CSV2ORDER_PROFILE_ID = usedReader["CSV2ORDER_PROFILE_ID"].ToString();
            usedModelInfo.CSV2ORDER_PROFILENAME = usedReader["PROFILENAME"].ToString();
            usedModelInfo.FILE_FILTER = usedReader["FILE_FILTER"].ToString();
            usedModelInfo.WATCH_DIR = usedReader["WATCH_DIR"].ToString();
            usedModelInfo.WATCHER_TIMEOUT = usedReader["WATCHER_TIMEOUT"] == DBNull.Value ? 0 : (int)usedReader["WATCHER_TIMEOUT"];
            usedModelInfo.IMPORT_TYPE = (int)usedReader["IMPORT_TYPE"];
        }
        private static void SetCSV2OrderProfileModelInfoFromProfileReader(OdbcDataReader usedReader, CSV2OrderProfileModelInfo usedModelInfo)
        {

        }
    }
}
