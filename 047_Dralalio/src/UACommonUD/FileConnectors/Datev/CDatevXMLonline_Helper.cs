/*
 * Builds German warning texts for stacks, folders or documents (Heftungen) chosen for export, and
 * collects the date and receipt-number index values of Heftungen whose date falls inside or
 * outside a booking period. Each public method opens its own ODBC connection from the connection
 * string, runs a parameterized query and closes the connection through using blocks. The size
 * checks list Heftungen whose summed ART = 0 document sizes exceed the limit from
 * GetMaxPackageSize; each match becomes a line formatted by GetString4Line under the size heading.
 * Errors are caught: the warning methods return sErrMsg plus the exception text, and the period
 * lookup returns what it had read so far.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors.Datev.Models;
using UAManagement.Capture;
using UAServiceDS;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public class CDatevXMLonline_Helper
    {
        /// <summary>
        /// Prefix for the result of every size-check method when an exception is caught; the full
        /// exception text follows it on a new line.
        /// </summary>
        static string sErrMsg = "Bei der Ermittlung der ungültigen Heftung(en) für 'DATEV Unternehmen Online' Exporte ist ein Fehler aufgetreten.";
        static string sWarnMsg0Umsatz = "Die Auswahl beinhaltet Heftung(en) ohne Umsatz:";
        /// <summary>
        /// The {0} placeholder receives the limit in whole megabytes, not bytes.
        /// </summary>
        static string sWarnMsgGTMinPackageSize = "Die Auswahl beinhaltet Heftung(en) deren Datengröße {0} MB übersteigt:";

        /// <summary>
        /// Returns null when no Heftung of the stack exceeds the limit, unlike the folder and
        /// document variants, which return an empty string. Otherwise it returns the heading and up
        /// to six Heftung lines; once the sixth line is written, "..." is appended and reading
        /// stops.
        /// </summary>
        public static string GetWarningMsg4Stack(string sStackId, string sConnString, int nExpVersion)
        {
            // Limit in bytes, e.g. export version 4 gives 20971520.
            long nVersionThreshold = GetMaxPackageSize(nExpVersion);
            string sOut = "";
            try
            {
                StringBuilder sb = null;
                using (OdbcConnection con = new OdbcConnection(sConnString))
                {
                    con.Open();


                    // The limit is formatted into the SQL text because it is a number, while the
                    // stack id is bound as a parameter. Rows are grouped per Heftung, and only
                    // Heftungen that are not yet exported (STAT_EXP_FIBU = 0) and have
                    // SIGNAL_STATE = 3 are compared. The comparison uses the summed FILESIZE of
                    // their ART = 0 documents against the limit.
                    string sql = string.Format(@"select sdp.HEFT_ID, sdh.NAME from SYS_DMS_PAGES sdp 
  inner join SYS_DMS_DOC sdd on (sdp.SYS_ID = sdd.PAGE_ID) 
  inner join SYS_DMS_HEFT sdh on sdp.HEFT_ID = sdh.ID 
  inner join SYS_MAPPEN sm on sdh.MAPPEN_ID = sm.ID
  inner join SYS_STAPEL ss on sm.STAPEL_ID = ss.ID
  where 
  ss.ID =  ? and 
  sdd.ART =0 and  sdh.SIGNAL_STATE = 3 and sdh.STAT_EXP_FIBU = 0
  group by sdp.HEFT_ID, sdh.NAME
  having  sum(sdd.FILESIZE) > {0}", nVersionThreshold);
                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        // ODBC binds "?" placeholders by position, so the parameter name stays
                        // empty.
                        cmd.Parameters.AddWithValue("", sStackId);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            // The heading is written only when at least one Heftung matches, which
                            // is what keeps the result null otherwise.
                            if (reader.Read())
                            {
                                int nCnt = 1;
                                if (sb == null)
                                    sb = new StringBuilder();
                                else
                                    sb.AppendLine();
                                // With a limit of 20971520 bytes, 20971520 / 1024 / 1024 gives
                                // "20" in the heading.
                                sb.AppendLine(string.Format(sWarnMsgGTMinPackageSize, nVersionThreshold / 1024 / 1024));
                                sb.AppendLine(GetString4Line(reader["NAME"].ToString(), reader["HEFT_ID"].ToString()));
                                while (reader.Read())
                                {
                                    nCnt = nCnt + 1;
                                    sb.AppendLine(GetString4Line(reader["NAME"].ToString(), reader["HEFT_ID"].ToString()));
                                    // nCnt already counts the first row, so the sixth listed name
                                    // triggers the "..." line.
                                    if (nCnt > 5)
                                    {
                                        sb.AppendLine("...");
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // sb is created only inside the first Read branch, so null here means no match.
                sOut = sb == null ? null : sb.ToString();
            }
            catch (Exception _ex)
            {
                sOut = string.Format("{0}{1}{2}", sErrMsg, Environment.NewLine, _ex);
            }
            return sOut;
        }
        /// <summary>
        /// buPeriode is read as month followed by year (MMYYYY); a five-digit value has lost its
        /// leading zero. isBeyond switches the date filter from LIKE to NOT LIKE. The result holds
        /// one entry per Heftung with its 'Datum' and 'Belegfeld 1' values.
        /// </summary>
        public static List<DatevExportCheckPeriodEntry> GetListDatevExports(List<string> ids, NodeType nodeType, int buPeriode, bool isBeyond, string sConnString)
        {
            List<DatevExportCheckPeriodEntry> listDatevExports = new List<DatevExportCheckPeriodEntry>();
            // Example: 32024 becomes "032024", giving month "03" and year "2024" and the pattern
            // "2024-03-%". A value with fewer than two digits makes Substring throw here, before
            // the try block, so that exception reaches the caller.
            string sBuPeriod = buPeriode.ToString().Length == 5 ? "0" + buPeriode.ToString() : buPeriode.ToString();
            string sMonth = sBuPeriod.Substring(0, 2);
            string sYear = sBuPeriod.Substring(2);
            try
            {

                using (OdbcConnection con = new OdbcConnection(sConnString))
                {
                    con.Open();

                    // sIdIn carries the extra joins needed to reach the selected node, and sSql
                    // carries the id condition placed in the WHERE clause.
                    string sIdIn = "";
                    string sSql = "";

                    // Stack filters by a single stack and binds only ids[0]. Folder and Document
                    // build an IN list with one placeholder per id, in the same order as the
                    // binding loop below.
                    if (nodeType == NodeType.STAPEL)
                    {
                        sIdIn = @"inner join SYS_MAPPEN sm on sdh.MAPPEN_ID = sm.ID
inner join SYS_STAPEL ss on sm.STAPEL_ID = ss.ID";
                        sSql = "ss.ID = ?";
                    }
                    if (nodeType == NodeType.MAPPE)
                    {
                        sIdIn = @"inner join SYS_MAPPEN sm on sdh.MAPPEN_ID = sm.ID";
                        sSql = "sm.ID IN (";
                    }

                    if (nodeType == NodeType.MAPPE || nodeType == NodeType.HEFTUNG)
                    {
                        if (nodeType == NodeType.HEFTUNG)
                        {
                            sSql = "sdh.ID IN (";
                        }

                        // One placeholder per id, e.g. three ids give "sm.ID IN (?,?,?)".
                        for (int i = 0; i < ids.Count; i++)
                        {
                            sSql += "?";
                            if (i < ids.Count - 1)
                                sSql += ",";
                        }
                        sSql += ")";
                    }


                    // The subquery picks Heftungen whose 'Datum' index value matches (or, with
                    // isBeyond, does not match) the period pattern. The outer query then returns
                    // both their 'Datum' and 'Belegfeld 1' rows, so one Heftung can yield two
                    // rows. The pattern assumes WERT stores dates as year-month-day text.
                    string sql = @"select s2.HEFT_ID, s2.NAME, s2.WERT from SYS_INDEX s2 
inner join (select si.HEFT_ID
	from SYS_INDEX si 
    inner join SYS_DMS_HEFT sdh on si.HEFT_ID = sdh.ID
	" + sIdIn + @"
  where 
  " + sSql + " and sdh.STAT_EXP_FIBU = 0 and si.Name = 'Datum' and si.WERT " + (isBeyond ? "NOT LIKE" : "LIKE") + @" ?) 
  x on s2.HEFT_ID = x.HEFT_ID 
  WHERE s2.Name = 'Datum' or s2.Name = 'Belegfeld 1'; ";

                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        // Bind order must follow the placeholder order in the SQL text: node ids
                        // first, then the period pattern, whose "?" comes last.
                        if (nodeType == NodeType.STAPEL)
                            cmd.Parameters.AddWithValue("", ids[0]);
                        if (nodeType == NodeType.MAPPE || nodeType == NodeType.HEFTUNG)
                        {
                            foreach (string sId in ids)
                                cmd.Parameters.AddWithValue("", sId);
                        }
                        cmd.Parameters.AddWithValue("", sYear + "-" + sMonth + "-%");
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string sHeftId = reader["HEFT_ID"].ToString();
                                // Rows of the same Heftung are merged into one entry; an entry is
                                // added only when none exists for that id, so SingleOrDefault
                                // finds at most one.
                                DatevExportCheckPeriodEntry entry = listDatevExports.Where(x => x.HeftId == sHeftId).SingleOrDefault();
                                if (entry != null)
                                {
                                    // Only the NAME column distinguishes the two rows, compared
                                    // after trimming and ignoring case.
                                    string sWert = reader["Wert"].ToString();
                                    // The 'Datum' row is stored as the date and the 'Belegfeld 1'
                                    // row is stored as the receipt number.
                                    if (string.Equals(reader["NAME"].ToString().Trim(), "Datum", StringComparison.OrdinalIgnoreCase))
                                        entry.Datum = sWert;
                                    else
                                        entry.Belegnummer = sWert;
                                }
                                else
                                {
                                    // A new entry gets the value read from this row, and the other
                                    // field starts as an empty string until that Heftung's second
                                    // row arrives.
                                    string sWert = reader["Wert"].ToString();
                                    bool bIsDate = string.Equals(reader["NAME"].ToString().Trim(), "Datum", StringComparison.OrdinalIgnoreCase);
                                    listDatevExports.Add(new DatevExportCheckPeriodEntry
                                    {
                                        HeftId = sHeftId,
                                        Belegnummer = bIsDate ? "" : sWert,
                                        Datum = bIsDate ? sWert : ""
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The list may already hold entries read before the failure; they are returned as
                // they are.
                return listDatevExports;
            }
            return listDatevExports;
        }

        /// <summary>
        /// Reads two client preferences for the given MANDANT and KANZLEI on the open connection,
        /// using the same SQL for both and binding the key as the parameter. DTV_XML_ONLINE_PF_ON
        /// sets bDatevXmlPF when its WERT is "1", and UDPFLICHT_UMSATZ sets bUmsatzPF when its WERT
        /// is "J". When a key has no row, the caller's value passed by ref stays unchanged.
        /// </summary>
        private static void GetPFFlags(int nMandantNr, int nKanzlei, OdbcConnection con, ref bool bUmsatzPF, ref bool bDatevXmlPF)
        {
            // MANDANT is quoted as text in the SQL while KANZLEI is inserted as a number.
            string sql = string.Format("SELECT  WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = '{0}' AND KANZLEI={1} AND SCHLUESSEL = ?;", nMandantNr, nKanzlei);
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", @"DTV_XML_ONLINE_PF_ON");
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        bDatevXmlPF = reader["WERT"].ToString() == "1";
                    }
                }
                // Clearing is needed because the command is reused; otherwise the second query
                // would bind the first key.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", @"UDPFLICHT_UMSATZ");
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        bUmsatzPF = reader["WERT"].ToString() == "J";
                    }
                }
            }
        }

        /// <summary>
        /// Reads MANDNR and KANZLEI of one stack on the caller's open connection. It throws when
        /// the stack is missing or when either value is not an integer or is negative, so the out
        /// values are only usable when it returns normally.
        /// </summary>
        private static void GetMandNrKanzleiFromStack(string sStackId, out int nMandantNr, out int nKanzlei, OdbcConnection con)
        {
            string sql = "select * from SYS_STAPEL where ID = ?";
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", sStackId);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        if (!int.TryParse(reader["MANDNR"].ToString(), out nMandantNr) || nMandantNr < 0)
                            throw new Exception(string.Format("Unzulässiger Mandantennummer {0}", reader["MANDNR"]));
                        if (!int.TryParse(reader["KANZLEI"].ToString(), out nKanzlei) || nKanzlei < 0)
                            throw new Exception(string.Format("Unzulässiger Kanzleinummer {0}", reader["KANZLEI"]));
                    }
                    else
                    {
                        throw new Exception(@"Stapel mit ID:'" + sStackId + "' wurde nicht gefunden.");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the size query once per folder id on a single reused command, collecting matches
        /// into listLines under a heading added up front. nCnt spans all folders rather than
        /// resetting per folder. A null or empty array returns "" without opening a connection.
        /// </summary>
        public static string GetWarningMsg4FolderArr(string[] sFolderIdArr, string sConnString, int nExpVersion)
        {
            long nVersionThreshold = GetMaxPackageSize(nExpVersion);
            string sOut = "";
            if (sFolderIdArr == null || sFolderIdArr.Length == 0)
                return sOut;
            try
            {
                StringBuilder sb = null;
                using (OdbcConnection con = new OdbcConnection(sConnString))
                {
                    con.Open();
                    List<string> listLines = new List<string>();
                    string sql = string.Format(@"select sdp.HEFT_ID, sdh.NAME from SYS_DMS_PAGES sdp 
  inner join SYS_DMS_DOC sdd on (sdp.SYS_ID = sdd.PAGE_ID) 
  inner join SYS_DMS_HEFT sdh on sdp.HEFT_ID = sdh.ID 
  inner join SYS_MAPPEN sm on sdh.MAPPEN_ID = sm.ID
  where 
  sm.ID =  ? and 
  sdd.ART =0 and  sdh.SIGNAL_STATE = 3 and sdh.STAT_EXP_FIBU = 0
  group by sdp.HEFT_ID, sdh.NAME
  having  sum(sdd.FILESIZE) > {0}", nVersionThreshold);

                    listLines.Clear();
                    // The heading is always the first line, so a count above one means at least
                    // one Heftung matched.
                    listLines.Add(string.Format(sWarnMsgGTMinPackageSize, nVersionThreshold / 1024 / 1024));
                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        int nCnt = 0;
                        foreach (string f in sFolderIdArr)
                        {
                            // The command is reused for every folder, so the previous id must be
                            // cleared before binding the next one.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("", f);
                            using (OdbcDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    nCnt = nCnt + 1;
                                    listLines.Add(GetString4Line(reader["NAME"].ToString(), reader["HEFT_ID"].ToString()));
                                    if (nCnt > 5)
                                    {
                                        listLines.Add("...");
                                        // break leaves only the current folder's reader; the
                                        // foreach continues with the next folder.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (listLines.Count > 1)
                    {
                        if (sb == null)
                            sb = new StringBuilder();
                        else
                            sb.AppendLine();
                        sb.AppendLine(string.Join(Environment.NewLine, listLines));
                    }
                }
                // No match gives "" here, not null.
                sOut = sb == null ? "" : sb.ToString();
            }
            catch (Exception _ex)
            {
                sOut = string.Format("{0}{1}{2}", sErrMsg, Environment.NewLine, _ex);
            }
            return sOut;
        }

        /// <summary>
        /// Same flow as GetWarningMsg4FolderArr, but each id is a Heftung id, so the query needs no
        /// folder or stack join and each id can add at most one line.
        /// </summary>
        public static string GetWarningMsg4DocArr(string[] sHeftIdArr, string sConnString, int nExpVersion)
        {
            long nVersionThreshold = GetMaxPackageSize(nExpVersion);
            string sOut = "";
            if (sHeftIdArr == null || sHeftIdArr.Length == 0)
                return sOut;
            try
            {
                StringBuilder sb = null;
                using (OdbcConnection con = new OdbcConnection(sConnString))
                {
                    con.Open();
                    List<string> listLines = new List<string>();
                    string sql = string.Format(@"select sdp.HEFT_ID, sdh.NAME from SYS_DMS_PAGES sdp 
  inner join SYS_DMS_DOC sdd on (sdp.SYS_ID = sdd.PAGE_ID) 
  inner join SYS_DMS_HEFT sdh on sdp.HEFT_ID = sdh.ID  
  where 
  sdh.ID =  ? and 
  sdd.ART =0 and  sdh.SIGNAL_STATE = 3 and sdh.STAT_EXP_FIBU = 0
  group by sdp.HEFT_ID, sdh.NAME
  having  sum(sdd.FILESIZE) > {0}", nVersionThreshold);

                    listLines.Clear();
                    listLines.Add(string.Format(sWarnMsgGTMinPackageSize, nVersionThreshold / 1024 / 1024));
                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        int nCnt = 0;
                        foreach (string heftId in sHeftIdArr)
                        {
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("", heftId);
                            using (OdbcDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    nCnt = nCnt + 1;
                                    listLines.Add(GetString4Line(reader["NAME"].ToString(), reader["HEFT_ID"].ToString()));
                                    if (nCnt > 5)
                                    {
                                        listLines.Add("...");
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (listLines.Count > 1)
                    {
                        if (sb == null)
                            sb = new StringBuilder();
                        else
                            sb.AppendLine();
                        sb.AppendLine(string.Join(Environment.NewLine, listLines));
                    }
                }
                sOut = sb == null ? "" : sb.ToString();
            }
            catch (Exception _ex)
            {
                sOut = string.Format("{0}{1}{2}", sErrMsg, Environment.NewLine, _ex);
            }
            return sOut;
        }

        /// <summary>
        /// Example: name "Rechnung" and id "42" give 'Rechnung' (ID: 42).
        /// </summary>
        private static string GetString4Line(string sHeftName, string sHeftId)
        {
            return "'" + sHeftName + "' (ID: " + sHeftId + ")";
        }
        /// <summary>
        /// Export versions 4 and 5 allow 20 MB (20971520 bytes); version 6 and any other value
        /// allow 100 MB (104857600 bytes). Both products fit in int before being widened to long.
        /// </summary>
        private static long GetMaxPackageSize(int nExpVersion)
        {
            switch (nExpVersion)
            {
                case 4:
                    return 20 * 1024 * 1024;
                case 5:
                    return 20 * 1024 * 1024;
                case 6:
                    return 100 * 1024 * 1024;
            }
            return 100 * 1024 * 1024;
        }
    }
}
