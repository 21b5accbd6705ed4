/*
 * Reads single-valued field metadata from FELDER for a given field name and ART, and turns a
 * field's Info text into a CheckBoxInfo. Both lookups run on a connection the caller has already
 * opened. They first count the distinct values and read the value only when exactly one exists;
 * otherwise they return "" or 0. An optional SQL condition can narrow the rows and is inserted as
 * text inside "and( ... )".
 */
using System.Linq;
using System.Data.Odbc;
using UAManagement.Archiv;

namespace UAMaskSearch
{
    public class SEARCH_FIELD_Helper
    {
        /// <summary>
        /// A name whose rows all carry INFO "A" counts 1 distinct pair and returns "A"; rows with
        /// "A" and "B" count 2 and return "". nArt is formatted into the text, while the name is
        /// the single ? parameter, which the second query reuses because only CommandText changes.
        /// </summary>
        public static string GetGeneralFieldInfo(string sCheckBoxFeldName, int nArt, OdbcConnection conn, string strSqlAROWhere = null)
        {
            #region count befehl

            string strAROWhere = (!string.IsNullOrEmpty(strSqlAROWhere)) ? @"and(" + strSqlAROWhere + ")" : "";
            string strSqlCount =
                string.Format(
                                @"select count(*) as ANZ from (select  distinct Name, INFO from FELDER where Name = ? and Art = {0} {1}) as TMPAB"
                                , nArt
                                , strAROWhere ); 


            #endregion
            #region eigentlicher befehl
            string strAROWhere1 = (!string.IsNullOrEmpty(strSqlAROWhere)) ? @"and(" + strSqlAROWhere + ")" : "";
            string strSqlAllInfo =
                            string.Format(
                                @"select  distinct  INFO from FELDER where Name = ? and Art = {0} {1}"
                                , nArt
                                , strAROWhere1);
            #endregion

            string sRes ="";

            using (OdbcCommand cmd = new OdbcCommand(strSqlCount, conn))
            {
                cmd.Parameters.AddWithValue("", sCheckBoxFeldName);
	            int nRes;
                // A count that does not parse as int is treated as 0, which leads to the empty
                // result.
                if (!int.TryParse(cmd.ExecuteScalar().ToString(), out nRes))
		            nRes = 0;
	            if (nRes == 1)
	            {
                    cmd.CommandText = strSqlAllInfo;
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            sRes = reader["INFO"].ToString();
                    }
                    
	            }
            }
            return sRes;
        }

        /// <summary>
        /// Same count-then-read scheme as GetGeneralFieldInfo, applied to TAB. The value is cast
        /// directly, so the column must read back as int, and 0 is returned unless exactly one
        /// distinct TAB exists.
        /// </summary>
        public static int GetGeneralFieldTab(string sCheckBoxFeldName, int nArt, OdbcConnection conn, string strSqlAROWhere = null)
        {
            #region count befehl

            string strAROWhere = (!string.IsNullOrEmpty(strSqlAROWhere)) ? @"and(" + strSqlAROWhere + ")" : "";
            string strSqlCount =
                string.Format(
                                @"select count(*) as ANZ from (select  distinct Name, TAB from FELDER where Name = ? and Art = {0} {1}) as TMPAB"
                                , nArt
                                , strAROWhere); 


            #endregion
            #region eigentlicher befehl
            string strAROWhere1 = (!string.IsNullOrEmpty(strSqlAROWhere)) ? @"and(" + strSqlAROWhere + ")" : "";
            string strSqlAllInfo =
                            string.Format(
                                @"select  distinct  TAB from FELDER where Name = ? and Art = {0} {1}"
                                , nArt
                                , strAROWhere1);
            #endregion

            int sRes = 0;

            using (OdbcCommand cmd = new OdbcCommand(strSqlCount, conn))
            {
                cmd.Parameters.AddWithValue("", sCheckBoxFeldName);
                int nRes;
                if (!int.TryParse(cmd.ExecuteScalar().ToString(), out nRes))
                    nRes = 0;
                if (nRes == 1)
                {
                    cmd.CommandText = strSqlAllInfo;
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            sRes = (int)reader["TAB"];
                    }

                }
            }
            return sRes;
        }

        /// <summary>
        /// Never returns null: a default CheckBoxInfo stands in when Info is null or empty or when
        /// GetFromInfoString returns null.
        /// </summary>
        public static UAManagement.Archiv.CheckBoxInfo GetCheckBoxInfo4SEARCH_FIELD(SEARCH_FIELD sf)
        {
            UAManagement.Archiv.CheckBoxInfo dmRes = new CheckBoxInfo();
            if (!string.IsNullOrEmpty(sf.Info))
            {
                dmRes = UAManagement.Archiv.CheckBoxInfo.GetFromInfoString(sf.Info);

            }

            if (dmRes == null) dmRes = new CheckBoxInfo();

            return dmRes;
        }
    }
}
