/*
 * Reads, inserts and deletes rows of the MAND_WF table, which ties a mandant key of four numbers
 * (MANDANTENNR, KANZLEI, FIBU, BETRIEBNR) to a workflow name and a generated GUID. Every method
 * takes an OdbcConnection and opens it if it is not already open. GetAll and Create close it again
 * before they return, while GetByMandant and the delete methods leave it open for the caller. Rows
 * are mapped through GetInfoFromDataReader, which drops any row whose number columns do not parse.
 */
namespace UAManagement.FENSAREX
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;

    public class Mand_WFInfo
    {
        public int MandantNr { get; set; }

        public int KanzleiNr { get; set; }

        public int FiBu { get; set; }

        public int BetriebNr { get; set; }

        public string WF_NAME { get; set; }

        public string MAND_WF_GUID { get; set; }
    }

    public class Mand_WF
    {
        /// <summary>
        /// Returns every row that maps cleanly, and an empty table gives an empty array. The
        /// connection is closed at the end even if it was already open when it was passed in.
        /// </summary>
        public static Mand_WFInfo[] GetAll(OdbcConnection odbcCon)
        {
            List<Mand_WFInfo> list = new List<Mand_WFInfo>();

            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand command = new OdbcCommand("SELECT * FROM MAND_WF", odbcCon);
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Mand_WFInfo mands = GetInfoFromDataReader(reader);
                    if (mands != null)
                    {
                        list.Add(mands);
                    }
                }
            }
            odbcCon.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Returns null when the reader is null or when any of MANDANTENNR, KANZLEI, FIBU or
        /// BETRIEBNR fails to parse as Int32. For example, a NULL column turns into empty text,
        /// which does not parse, and callers then skip the row. WF_NAME and MAND_WF_GUID are taken
        /// as text without a check.
        /// </summary>
        private static Mand_WFInfo GetInfoFromDataReader(OdbcDataReader odbcReader)
        {
            Mand_WFInfo mand = null;
            //Parameter überprüfen
            if (odbcReader != null && Int32.TryParse(odbcReader["MANDANTENNR"].ToString(), out int mandantednnr) && Int32.TryParse(odbcReader["KANZLEI"].ToString(), out int kanzleinr) &&
                Int32.TryParse(odbcReader["FIBU"].ToString(), out int fibu) && Int32.TryParse(odbcReader["BETRIEBNR"].ToString(), out int betriebnr))
            {

                mand = new Mand_WFInfo
                {
                    MandantNr = mandantednnr,
                    KanzleiNr = kanzleinr,
                    FiBu = fibu,
                    BetriebNr = betriebnr,
                    WF_NAME = odbcReader["WF_NAME"].ToString(),
                    MAND_WF_GUID = odbcReader["MAND_WF_GUID"].ToString(),
                };
            }
            return mand;

        }

        /// <summary>
        /// Any exception from opening or inserting is caught and turned into false after the
        /// connection is closed. True means the insert ran.
        /// </summary>
        public static bool Create(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_NAME, OdbcConnection odbcCon)
        {
            try
            {
                // Format N gives 32 hex digits with no hyphens, and that is the form stored in
                // MAND_WF_GUID.
                string guid = Guid.NewGuid().ToString("N");
                if (odbcCon.State != ConnectionState.Open)
                {
                    odbcCon.Open();
                }
                OdbcCommand odbc = new OdbcCommand("INSERT INTO MAND_WF (MANDANTENNR, KANZLEI, FIBU, BETRIEBNR, WF_NAME, MAND_WF_GUID) VALUES (?, ?, ?, ?, ?, ?)", odbcCon);
                // ODBC binds ? placeholders by position, so the empty names are ignored and the
                // order of the adds must match the column list.
                odbc.Parameters.AddWithValue("", nMandNr);
                odbc.Parameters.AddWithValue("", nKanzlei);
                odbc.Parameters.AddWithValue("", nFiBu);
                odbc.Parameters.AddWithValue("", nBetriebNr);
                odbc.Parameters.AddWithValue("", sWF_NAME);
                odbc.Parameters.AddWithValue("", guid);
                odbc.ExecuteNonQuery();
                odbcCon.Close();
                return true;
            }
            catch(Exception)
            {
                odbcCon.Close();
                return false;
            }
        }

        /// <summary>
        /// Returns all workflow rows for one exact mandant key. Unlike GetAll, it leaves the
        /// connection open.
        /// </summary>
        public static Mand_WFInfo[] GetByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, OdbcConnection odbcCon)
        {
            List<Mand_WFInfo> list = new List<Mand_WFInfo>();
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand command = new OdbcCommand("SELECT * FROM MAND_WF WHERE MANDANTENNR = ? and KANZLEI = ? and FIBU =? and BETRIEBNR = ?", odbcCon);
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nFiBu);
            command.Parameters.AddWithValue("", nBetriebNr);
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Mand_WFInfo mands = GetInfoFromDataReader(reader);
                    if (mands != null)
                    {
                        list.Add(mands);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Removes the rows for this workflow name under every mandant. Returns true whenever no
        /// exception is thrown, even if no row matched, and exceptions reach the caller.
        /// </summary>
        public static bool DeleteByWF_NAME(string WF_NAME, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand command = new OdbcCommand("DELETE FROM MAND_WF WHERE WF_NAME = ?", odbcCon);
            command.Parameters.AddWithValue("", WF_NAME);
            command.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Deletes only the one assignment of this workflow to this mandant key.
        /// </summary>
        public static bool DeleteByPK(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_NAME, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand command = new OdbcCommand("DELETE FROM MAND_WF WHERE MANDANTENNR = ? and KANZLEI = ? and FIBU =? and BETRIEBNR = ? and WF_NAME = ?", odbcCon);
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nFiBu);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.Parameters.AddWithValue("", sWF_NAME);
            command.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Without a workflow name, this removes every workflow assignment of the mandant key.
        /// </summary>
        public static bool DeleteByPK(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand command = new OdbcCommand("DELETE FROM MAND_WF WHERE MANDANTENNR = ? and KANZLEI = ? and FIBU =? and BETRIEBNR = ?", odbcCon);
            command.Parameters.AddWithValue("", nMandNr);
            command.Parameters.AddWithValue("", nKanzlei);
            command.Parameters.AddWithValue("", nFiBu);
            command.Parameters.AddWithValue("", nBetriebNr);
            command.ExecuteNonQuery();
            return true;
        }
    }
}
