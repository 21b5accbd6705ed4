/*
 * Reads SYS_DMS_INFO2 task rows over ODBC, using the user-data connection string of a
 * CBaseSystemContext. One query returns the full records of a single mandant, office and business
 * number as VorgangInfoBase objects, with a recipient display name joined from BENUTZER. The other
 * counts the tasks addressed to a user or to that user's groups, limited to mandants the user has
 * rights for. It groups the counts per mandant, office and business number into a CBenStatistic.
 * Each call opens its own connection and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagment.MandantStatistics;
using UAManagment.UserStatistics;

namespace UAManagement.Vorgang
{
    public class VorgangStatistics
    {
        /// <summary>
        /// Builds a context from two null arguments and uses its connection string; the overload
        /// below does the actual work.
        /// </summary>
        public static VorgangInfoBase[] GetVorgangStatistics(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            CBaseSystemContext _baseSys = new CBaseSystemContext(null, null);
            return GetVorgangStatistics(nMandNr, nKanzlei, nBetriebNr, _baseSys);
        }
        public static VorgangInfoBase[] GetVorgangStatistics(int nMandNr, int nKanzlei, int nBetriebNr, CBaseSystemContext baseSysContext)
        {
            List<VorgangInfoBase> vgInfo = new List<VorgangInfoBase>();

            using (OdbcConnection cCon = new OdbcConnection(baseSysContext.ConContext.ConnStrUD))
            {
                cCon.Open();

                OdbcCommand cmdFind = new OdbcCommand("", cCon);
                // The LEFT JOIN keeps tasks whose AN value matches no BENUTZER.KUERZEL; for those,
                // NAME comes back as NULL.
                cmdFind.CommandText = @"select *, BENUTZER.NAME from SYS_DMS_INFO2
                left join BENUTZER on SYS_DMS_INFO2.AN = KUERZEL where MANDANTENNR =? and KANZLEI=? and BETRIEBNR=?";

                // Positional binding: the three values must follow the order of the three markers,
                // mandant, office, business number.
                cmdFind.Parameters.AddWithValue("", nMandNr);
                cmdFind.Parameters.AddWithValue("", nKanzlei);
                cmdFind.Parameters.AddWithValue("", nBetriebNr);

                using (var reader = cmdFind.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // DBNull.ToString() gives an empty string, so a missing name falls back to
                        // the AN code. For example, AN "ABC" with no name gives "ABC", and with
                        // NAME "Sales" gives "Sales (ABC)".
                        string sAN = reader["NAME"].ToString();
                        if (string.IsNullOrWhiteSpace(sAN))
                            sAN = reader["AN"].ToString();
                        else
                            sAN = sAN + " (" + reader["AN"].ToString() + ")";

                        // A NULL due date stays null instead of failing the DateTime cast.
                        DateTime? payload = null;
                        if (reader["FAELLIG"] != DBNull.Value)
                            payload = (DateTime)reader["FAELLIG"];

                        // Mandant, office and business number come from the arguments and not from
                        // the row, since the WHERE clause already matches them. The direct casts
                        // of ERSTELLT and EMPFAENGER_ART throw on NULL or on another type, and
                        // such an exception leaves this method after the using blocks dispose the
                        // reader and the connection.
                        vgInfo.Add(new VorgangInfoBase(nMandNr, reader["MANDANTNAME"].ToString(), nKanzlei, nBetriebNr,
                            reader["BETREFF"].ToString(), reader["BEARBEITER"].ToString(),
                            (DateTime)reader["ERSTELLT"], payload,
                            reader["U_ID"].ToString(), reader["ERSTELLER"].ToString(), sAN, (int)reader["EMPFAENGER_ART"],
                            reader["FOLDER_ID"].ToString(),
                            reader["FIX"].ToString(), reader["VERLAUF"].ToString()));
                    }
                }
            }
            return vgInfo.ToArray();
        }

        /// <summary>
        /// Counts the tasks visible to one user code. A task counts when its AN value is that code
        /// or the name of a group the code belongs to, and only when MANDANTENRECHTE gives the user
        /// a right to the task's mandant and office under the context's Fibu value.
        /// </summary>
        public static CBenStatistic GetVorgangStatisticsByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel, CBaseSystemContext baseSysContext)
        {
            CBenStatistic StatResult = new CBenStatistic();
            int count = 0;
            string DBFilter = "";
            List<CMandStatistic> MandStats = new List<CMandStatistic>();

            // nMandNr = -1 drops the mandant, office and business-number filter and counts over
            // all mandants. Otherwise those three numbers are written into the SQL as integers,
            // while the user code is still bound as a parameter.
            if (nMandNr != -1)
                DBFilter = $"SYS_DMS_INFO2.MANDANTENNR ={nMandNr} and SYS_DMS_INFO2.KANZLEI ={nKanzlei} and SYS_DMS_INFO2.BETRIEBNR ={nBetriebNr} and (An in (select GRPNAME from GRPBEN where BENKUERZEL=?) or AN=?) ";
            else
                DBFilter = "(An in (select GRPNAME from GRPBEN where BENKUERZEL=?) or AN=?) ";

            using (OdbcConnection cCon = new OdbcConnection(baseSysContext.ConContext.ConnStrUD))
            {
                cCon.Open();

                Gruppe.GetByIncludetUser(sKuerzel, cCon);

                OdbcCommand cmdFind = new OdbcCommand("", cCon);
                // The Fibu value is written into the SQL twice as an integer. The markers appear
                // in this order: MANDANTENRECHTE.KUERZEL, then the group subquery and AN in
                // DBFilter, so the same code is bound three times below.
                cmdFind.CommandText = string.Format(@"select * from SYS_DMS_INFO2 
INNER JOIN MANDANTENRECHTE 
ON (SYS_DMS_INFO2.MANDANTENNR = MANDANTENRECHTE.MANDANT and SYS_DMS_INFO2.KANZLEI=MANDANTENRECHTE.KANZLEI) 
 and (MANDANTENRECHTE.FIBU={0} and MANDANTENRECHTE.KUERZEL =? )
left join MANDANTEN  MANDANT_MAND_NR on (MANDANT_MAND_NR.MANDANTENNR = SYS_DMS_INFO2.MANDANTENNR
and MANDANT_MAND_NR.KANZLEI = SYS_DMS_INFO2.Kanzlei and MANDANT_MAND_NR.FIBU={1}) where ", (int)baseSysContext.ConContext.Fibu, (int)baseSysContext.ConContext.Fibu) + DBFilter;

                cmdFind.Parameters.AddWithValue("", sKuerzel);
                cmdFind.Parameters.AddWithValue("", sKuerzel);
                cmdFind.Parameters.AddWithValue("", sKuerzel);

                using (var reader = cmdFind.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        count++;

                        int MandNr = (int)reader["MANDANTENNR"];
                        int Kanzlei = (int)reader["Kanzlei"];
                        int BetriebNr = (int)reader["BetriebNr"];

                        // Groups rows by mandant, office and business number with a linear search
                        // of the list already built. For example, rows for mandants 10, 10 and 20
                        // give Count 3 and two entries with counts 2 and 1.
                        CMandStatistic stat = MandStats.Where(c => c.nMandNr == MandNr && c.nKanzlei == Kanzlei && c.nBetriebNr == BetriebNr && c.nFibu == (int)baseSysContext.ConContext.Fibu).FirstOrDefault();

                        if (stat != null)
                        {
                            stat.Count++;
                        }
                        else
                        {
                            CMandStatistic m = new CMandStatistic();
                            m.nMandNr = (int)reader["MANDANTENNR"];
                            m.nKanzlei = (int)reader["Kanzlei"];
                            m.nBetriebNr = (int)reader["BetriebNr"];
                            m.nFibu = (int)baseSysContext.ConContext.Fibu;
                            // The description is taken from the first row of each group. It is
                            // empty when the left join to MANDANTEN found no row, because
                            // DBNull.ToString() returns an empty string.
                            m.sDescription = reader["BESCHR"].ToString();
                            m.Count = 1;
                            MandStats.Add(m);
                        }
                    }

                    // With no matching rows, the result holds Count 0 and an empty MandStats
                    // array, not null.
                    StatResult.Count = count;
                    StatResult.MandStats = MandStats.ToArray();
                }
            }

            return StatResult;
        }
    }
}
