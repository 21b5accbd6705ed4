/*
 * Maps the SYS_SCHLAGWOERTER table, which holds keyword rows with an ID, a group ID and the
 * keyword text, onto the generic CDBRecordset base through its insert, modify, delete and select
 * overrides, and adds group-level queries. Each override catches exceptions and builds its Result
 * with true and the exception message, while success builds it with false and an empty message.
 * SelectByWhere is the single read path; SelectByKey and GetByGroupId build its raw filter text
 * and double any single quotes in the values they embed. IsGroupOfOtherMandant works without
 * SYS_SCHLAGWOERTER and checks whether a group ID is bound to cost centers or accounts and whether
 * any of those belong to the given Mandant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UAManagement.Fibu
{
    #region Sys_Schlagwort
    public class CSys_SchlagwortKey : IDBRecordKey
    {
        public string ID;
    }

    public class CSys_SchlagwortInfo : IDBRecord<CSys_SchlagwortKey>
    {
        public string ID_GRUPPE;
        public string SCHLAGWORT;

        public CSys_SchlagwortInfo()
        {
        }

        public CSys_SchlagwortInfo(string sSchlagwort)
        {
            this.SCHLAGWORT = sSchlagwort;
        }
    }

    public class CSys_Schlagwort : CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>
    {
        #region Override DB Actions

        protected override Result InsertRecord(CSys_SchlagwortInfo info, System.Data.Odbc.OdbcConnection con)
        {
            // The new ID is a Guid in "N" format, 32 hex digits without dashes, upper-cased.
            string sID = System.Guid.NewGuid().ToString("N").ToUpper(); 

            try
            {
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("INSERT INTO SYS_SCHLAGWOERTER (ID,ID_GRUPPE,SCHLAGWORT) VALUES(?, ?, ?)", con);
                cmd.Parameters.AddWithValue("", sID);
                // Null group and keyword values are written as empty strings rather than NULL.
                cmd.Parameters.AddWithValue("", info.ID_GRUPPE ?? "");
                cmd.Parameters.AddWithValue("", info.SCHLAGWORT ?? "");
                cmd.ExecuteNonQuery();

                // PKey is assigned only after the insert succeeds, so on failure the info keeps
                // whatever key it had before.
                info.PKey = new CSys_SchlagwortKey();
                info.PKey.ID = sID;
            }
            catch (System.Exception ex)
            {
                return new Result(true, ex.Message, info);
            }


            return new Result(false, "", info);
        }

        protected override Result ModifyRecord(CSys_SchlagwortInfo info, System.Data.Odbc.OdbcConnection con)
        {
            try
            {
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("UPDATE SYS_SCHLAGWOERTER SET ID_GRUPPE = ?, SCHLAGWORT = ? WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", info.ID_GRUPPE ?? "");
                cmd.Parameters.AddWithValue("", info.SCHLAGWORT ?? "");
                // The row is matched by its primary key alone, and the ID itself is never changed.
                cmd.Parameters.AddWithValue("", info.PKey.ID);
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                return new Result(true, ex.Message, info);
            }

            return new Result(false, "", info);
        }

        protected override Result DeleteRecord(CSys_SchlagwortKey key, System.Data.Odbc.OdbcConnection con)
        {
            CSys_SchlagwortInfo info = new CSys_SchlagwortInfo();
            info.PKey.ID = key.ID;
            try
            {
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("DELETE FROM SYS_SCHLAGWOERTER WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", key.ID);
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                return new Result(true, ex.Message, info);
            }

            return new Result(false, "", info);
        }

        protected override Result SelectByWhere(string sFilter, System.Data.Odbc.OdbcConnection con)
        {
            List<CSys_SchlagwortInfo> lInfo = new List<CSys_SchlagwortInfo>();
            try
            {
                // The filter is placed verbatim after WHERE, so callers must quote and escape any
                // values they build into it, as SelectByKey and GetByGroupId do.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(string.Format("SELECT * from SYS_SCHLAGWOERTER WHERE {0}", sFilter), con);
                using (System.Data.Odbc.OdbcDataReader rd = cmd.ExecuteReader())
                while (rd.Read())
                {
                    // Every column is read with ToString, so a NULL ID_GRUPPE or SCHLAGWORT comes
                    // back as an empty string.
                    CSys_SchlagwortInfo info = new CSys_SchlagwortInfo();
                    info.PKey.ID = rd["ID"].ToString();
                    info.ID_GRUPPE = rd["ID_GRUPPE"].ToString();
                    info.SCHLAGWORT = rd["SCHLAGWORT"].ToString();
                    lInfo.Add(info);
                }
            }
            catch (System.Exception ex)
            {
                // If reading fails partway, the rows collected so far are still returned together
                // with the error.
                return new Result(true, ex.Message, lInfo.ToArray());
            }

            return new Result(false, "", lInfo.ToArray());
        }

        protected override Result SelectByKey(CSys_SchlagwortKey key, System.Data.Odbc.OdbcConnection con)
        {
            // Single quotes in the key are doubled, so an ID such as O'B becomes the literal
            // 'O''B'; a null key searches for the empty ID.
            return SelectByWhere(string.Format("ID = '{0}'", (key.ID ?? "").Replace("'", "''")), con);
        }
        #endregion

        #region Spezial-Funktionen
        public Result GetByGroupId(string sID_GRUPPE, System.Data.Odbc.OdbcConnection con)
        {
            // The ORDER BY rides along inside the filter text, so the group's keywords come back
            // sorted alphabetically.
            return SelectByWhere(string.Format("ID_GRUPPE = '{0}' order by SCHLAGWORT", (sID_GRUPPE ?? "").Replace("'", "''")), con);
        }

        public Result DeleteByGroupID(string sID_GRUPPE, System.Data.Odbc.OdbcConnection con)
        {
            // The returned info carries only the group ID, because no single row or key identifies
            // the whole batch deleted here.
            CSys_SchlagwortInfo info = new CSys_SchlagwortInfo();
            info.ID_GRUPPE = sID_GRUPPE;
            try
            {
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("DELETE FROM SYS_SCHLAGWOERTER WHERE ID_GRUPPE = ?", con);
                cmd.Parameters.AddWithValue("", sID_GRUPPE);
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                return new Result(true, ex.Message, info);
            }

            return new Result(false, "", info);
        }

        /// <summary>
        /// Ob die Schlagwortgruppe (die ID einer Kostenstelle oder die V_ID eines Sachkontos) nur zu
        /// anderen Mandanten gehört; eine noch an nichts gebundene Gruppe gehört keinem.
        /// </summary>
        public static bool IsGroupOfOtherMandant(string sIdGruppe, int mandNr, int kanzlei, int fibu, int betriebNr, System.Data.Odbc.OdbcConnection con)
        {
            // This clause is appended to the second pair of subqueries to restrict the counts to
            // the given Mandant, Kanzlei, Fibu and Betrieb.
            const string sOwn = " AND MANDNR = ? AND KANZLEI = ? AND FIBU = ? AND BETRIEBNR = ?";
            using (var cmd = new System.Data.Odbc.OdbcCommand("SELECT (SELECT COUNT(*) FROM SYS_KOSTENSTELLEN_460 WHERE ID = ?) + (SELECT COUNT(*) FROM KONTEN WHERE V_ID = ?), " +
                "(SELECT COUNT(*) FROM SYS_KOSTENSTELLEN_460 WHERE ID = ?" + sOwn + ") + (SELECT COUNT(*) FROM KONTEN WHERE V_ID = ?" + sOwn + ")", con))
            {
                // The twelve values match the placeholders in order: the group ID for each of the
                // two unfiltered counts, then the group ID plus the four own-Mandant values for
                // each filtered count.
                foreach (object value in new object[] { sIdGruppe ?? "", sIdGruppe ?? "", sIdGruppe ?? "", mandNr, kanzlei, fibu, betriebNr, sIdGruppe ?? "", mandNr, kanzlei, fibu, betriebNr })
                    cmd.Parameters.AddWithValue("", value);
                using (var rd = cmd.ExecuteReader())
                {
                    rd.Read();
                    // True only when the group is bound somewhere but never to this Mandant; for
                    // example, one foreign cost center gives 1 and 0 and so true, while an unbound
                    // group gives 0 and so false.
                    return Convert.ToInt32(rd[0]) > 0 && Convert.ToInt32(rd[1]) == 0;
                }
            }
        }
        #endregion
    }
    #endregion

}
