// Missing own members of common_cs.CHelpers that the workflow code of 047 calls
// (WorkflowManager, CStack): the ID of the newest revision of a workflow (table WFPOOL: one row per
// revision, NAME, REVISION, SYS_ID), the display name of an archive folder from its internal ID
// (table ORDNER: ARO, BESCHR) and the client of an archived document, read from its folder ID
// ("MANDANTEN:<client>:..." or "KANZLEI:<office>:...", see CMandantContextData.GetZielAroString).
using System;
using System.Data.Odbc;
using Dralalio.Context;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>SYS_ID of the highest REVISION of the workflow named sWFName; "" when there is none.</summary>
        public static string GetLastRevisionIdFromWorkflowName(string sWFName, CSystemContext systemContext)
        {
            if (string.IsNullOrEmpty(sWFName))
                return string.Empty;
            using (OdbcConnection con = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                using (OdbcCommand cmd = new OdbcCommand("select SYS_ID from WFPOOL where NAME=? order by REVISION desc", con))
                {
                    cmd.Parameters.AddWithValue("", sWFName);
                    object o = cmd.ExecuteScalar();
                    return o == null || o == DBNull.Value ? string.Empty : o.ToString();
                }
            }
        }

        /// <summary>Display name (BESCHR) of the archive folder sARO; sARO itself when the folder is unknown.</summary>
        public static string GetARODescriptionFromInterARO(string sARO, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sARO))
                return string.Empty;
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            using (OdbcCommand cmd = new OdbcCommand("select BESCHR from ORDNER where ARO=?", con))
            {
                cmd.Parameters.AddWithValue("", sARO);
                object o = cmd.ExecuteScalar();
                string s = o == null || o == DBNull.Value ? null : o.ToString();
                return string.IsNullOrWhiteSpace(s) ? sARO : s;
            }
        }

        /// <summary>
        /// Client (nMandNr), office (nKanzlei) and business (nBetriebNr, always the main business 0)
        /// of the archived document sUID_THIS, taken from the ID of its folder. False (values -1, 0,
        /// 0) when the document is unknown or its folder belongs to no client.
        /// </summary>
        public static bool GetMandantKanzleiBetriebNrValuesFromUID_THIS(string sUID_THIS, out int nMandNr, out int nKanzlei, out int nBetriebNr, FIBU fibu, OdbcConnection con)
        {
            nMandNr = -1;
            nKanzlei = 0;
            nBetriebNr = 0;
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            string sAro;
            using (OdbcCommand cmd = new OdbcCommand("select ARO from SYS_SUCHTAB where UID_THIS=?", con))
            {
                cmd.Parameters.AddWithValue("", sUID_THIS);
                object o = cmd.ExecuteScalar();
                sAro = o == null || o == DBNull.Value ? null : o.ToString();
            }
            if (string.IsNullOrEmpty(sAro))
                return false;
            string[] parts = sAro.Split(':');
            int nNr;
            if (parts.Length < 2 || !int.TryParse(parts[1], out nNr))
                return false;
            if (parts[0] == "MANDANTEN")
            {
                nMandNr = nNr;
                return true;
            }
            if (parts[0] == "KANZLEI")
            {
                nKanzlei = nNr;
                return true;
            }
            return false;
        }
    }
}
