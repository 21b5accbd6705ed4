// Added for the build: CHelpers members for archived documents that callers in 026 (SearchReport)
// and 038 (UAView) use. Archived documents are the rows of SYS_SUCHTAB: UID_THIS (the document),
// UID_BASE (shared by all revisions of a document), ARO (its folder, e.g. MANDANTEN:<Mandant>:...)
// and VOLLTEXT (its full text).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;

namespace common_cs
{
    public partial class CHelpers
    {
        private static void OpenIfClosed(OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();
        }

        /// <summary>
        /// Checks whether several of the documents are revisions of one document (same UID_BASE).
        /// Result is true when the check ran; Error is then set when such revisions were found.
        /// A failed query gives Result false with the error.
        /// </summary>
        public static BoolResult ArchivIdsInsideFromSameBaseId(string[] sUIDs, OdbcConnection con)
        {
            BoolResult result = new BoolResult();
            try
            {
                OpenIfClosed(con);
                HashSet<string> bases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string sUID in (sUIDs ?? new string[0]).Distinct())
                {
                    using (OdbcCommand cmd = new OdbcCommand("SELECT UID_BASE FROM SYS_SUCHTAB WHERE UID_THIS = ?", con))
                    {
                        cmd.Parameters.AddWithValue("", sUID ?? string.Empty);
                        object o = cmd.ExecuteScalar();
                        string sBase = o == null || o == DBNull.Value ? null : o.ToString().Trim();
                        if (string.IsNullOrEmpty(sBase))
                            continue;
                        if (!bases.Add(sBase))
                            result.Error = new CManageError("Mehrere Revisionen des Dokuments " + sBase + " sind ausgewählt.");
                    }
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.Message, ex);
            }
            return result;
        }

        /// <summary>The folder (ARO) of the archived document; empty when it is unknown. sTable is not needed.</summary>
        public static string GetARO2UIDThis(string sUID, string sTable, OdbcConnection con)
        {
            OpenIfClosed(con);
            using (OdbcCommand cmd = new OdbcCommand("SELECT ARO FROM SYS_SUCHTAB WHERE UID_THIS = ?", con))
            {
                cmd.Parameters.AddWithValue("", sUID ?? string.Empty);
                object o = cmd.ExecuteScalar();
                return o == null || o == DBNull.Value ? string.Empty : o.ToString();
            }
        }

        /// <summary>
        /// The folders (ARO) holding documents whose full text contains the term, limited to the
        /// folders the user may read.
        /// </summary>
        public static List<string> GetAROs2Volltext(string sTerm, string sKuerzel, DBType dbType, OdbcConnection con)
        {
            List<string> lst = new List<string>();
            if (string.IsNullOrWhiteSpace(sTerm))
                return lst;
            OpenIfClosed(con);
            using (OdbcCommand cmd = new OdbcCommand("SELECT DISTINCT ARO FROM SYS_SUCHTAB WHERE VOLLTEXT LIKE ?", con))
            {
                cmd.Parameters.AddWithValue("", "%" + sTerm.Trim() + "%");
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        if (!rd.IsDBNull(0))
                            lst.Add(rd.GetValue(0).ToString());
                    }
                }
            }
            Dictionary<string, string> readable;
            if (!string.IsNullOrEmpty(sKuerzel) && InitUserFolderFullNamesDic(con.ConnectionString, sKuerzel, out readable) && readable != null)
                lst = lst.Where(a => readable.ContainsKey(a)).ToList();
            return lst;
        }

        /// <summary>
        /// The Mandant all the documents belong to (from their folders MANDANTEN:&lt;Mandant&gt;):
        /// its number; 0 when none of them lies in a Mandant folder; -1 when they belong to
        /// several Mandanten.
        /// </summary>
        public static int GetMandNr2SelDocs(List<string> lstUIDs, string sConnectionString)
        {
            HashSet<int> mandanten = new HashSet<int>();
            using (OdbcConnection con = new OdbcConnection(sConnectionString))
            {
                con.Open();
                foreach (string sUID in lstUIDs ?? new List<string>())
                {
                    int nMandNr, nKanzlei;
                    if (IsMandantenOrdner(GetARO2UIDThis(sUID, "SU", con), out nMandNr, out nKanzlei))
                        mandanten.Add(nMandNr);
                }
            }
            if (mandanten.Count > 1)
                return -1;
            return mandanten.Count == 1 ? mandanten.First() : 0;
        }

        /// <summary>Tells the user why GetMandNr2SelDocs gave the error value nResult.</summary>
        public static void GetMandNr2SelDocsErrorReport(int nResult)
        {
            if (nResult < 0)
                MessageBox.Show("Die ausgewählten Dokumente gehören zu mehreren Mandanten.\nBitte wählen Sie nur Dokumente eines Mandanten aus.",
                    "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
