// Written for the build: XRHelper was missing from the source. Only the members its callers use
// (ContainsXRechnung, ContainsXRechnungVorgang, CheckJob4ContainsXMLFiles), worked out from them:
// an e-invoice (XRechnung) is an XML file among the documents of a folder.
using System;
using System.Data.Odbc;
using Dralalio.Context;

namespace Dralalio.UACommon
{
    /// <summary>
    /// Tells whether a job, a Vorgang or a folder holds an e-invoice. The statements are plain SQL
    /// every supported database reads, so the DBType passed in selects nothing.
    /// </summary>
    public static class XRHelper
    {
        // Documents of a folder (SYS_MAPPEN) with at least one stored XML file.
        private const string SqlFolderXmlCount =
            "SELECT COUNT(*) FROM SYS_DMS_HEFT " +
            "INNER JOIN SYS_DMS_PAGES ON SYS_DMS_PAGES.HEFT_ID = SYS_DMS_HEFT.ID " +
            "INNER JOIN SYS_DMS_DOC ON SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID " +
            "WHERE SYS_DMS_HEFT.MAPPEN_ID = ? AND UPPER(SYS_DMS_DOC.EXTENSION) = 'XML'";

        /// <summary>
        /// A job holds an e-invoice when it was marked so when it was sent (CONTAINS_XRECHNUNG) or
        /// when its folder holds an XML file.
        /// </summary>
        public static bool ContainsXRechnung(string sJobId, string sFolderId, OdbcConnection con, DBType dbType)
        {
            using (OdbcCommand cmd = new OdbcCommand("SELECT CONTAINS_XRECHNUNG FROM SYS_DMS_JOBS WHERE ID = ?", con))
            {
                cmd.Parameters.AddWithValue("", sJobId ?? "");
                object o = cmd.ExecuteScalar();
                if (o != null && o != DBNull.Value && Convert.ToInt32(o) != 0)
                    return true;
            }
            return FolderHasXml(sFolderId, con);
        }

        /// <summary>
        /// A Vorgang has no job row; its folder decides.
        /// </summary>
        public static bool ContainsXRechnungVorgang(string sVorgangsId, string sFolderId, OdbcConnection con, DBType dbType)
        {
            return FolderHasXml(sFolderId, con);
        }

        /// <summary>
        /// True when the documents of the job's folder include an XML file.
        /// </summary>
        public static bool CheckJob4ContainsXMLFiles(string sJobId, OdbcConnection con)
        {
            string sFolderId = null;
            using (OdbcCommand cmd = new OdbcCommand("SELECT FOLDERID FROM SYS_DMS_JOBS WHERE ID = ?", con))
            {
                cmd.Parameters.AddWithValue("", sJobId ?? "");
                object o = cmd.ExecuteScalar();
                if (o != null && o != DBNull.Value)
                    sFolderId = o.ToString();
            }
            return FolderHasXml(sFolderId, con);
        }

        private static bool FolderHasXml(string sFolderId, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sFolderId))
                return false;
            using (OdbcCommand cmd = new OdbcCommand(SqlFolderXmlCount, con))
            {
                cmd.Parameters.AddWithValue("", sFolderId);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}
