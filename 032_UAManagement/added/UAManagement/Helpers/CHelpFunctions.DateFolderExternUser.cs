// Missing own members of UAManagement.Helpers.CHelpFunctions that the workflow and
// capture code of 047 calls: a stored date as dd.MM.yyyy, deleting a temporary folder that may still
// be in use for a moment, and finding or creating the external workflow user a workflow is sent to
// (table EXTERN_WORKFLOW_USER through UAManagement.Fibu.WorkflowExternUser).
using System;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UAManagement.Fibu;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        private static readonly string[] _InternDateFormats = { "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "dd.MM.yyyy", "ddMMyyyy" };

        /// <summary>
        /// A date as stored in an index (yyyy-MM-dd, also a full date/time text) written as
        /// dd.MM.yyyy, e.g. "2024-01-31" gives "31.01.2024". Text that is no date comes back unchanged.
        /// </summary>
        public static string InternDate2ExternDateTTMMJJJJ(string sDate)
        {
            if (string.IsNullOrWhiteSpace(sDate))
                return sDate;
            DateTime dt;
            string s = sDate.Trim();
            if (DateTime.TryParseExact(s, _InternDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)
                || DateTime.TryParse(s, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out dt))
                return dt.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            return sDate;
        }

        /// <summary>
        /// Deletes a folder with its content. A file still held by another process makes the delete
        /// fail for a moment, so it is tried up to five times with a growing pause; false when the
        /// folder is still there at the end. A missing folder counts as deleted.
        /// </summary>
        public static bool DeleteDirectorySaveWithDelayOnError(string sDirectory)
        {
            for (int nTry = 1; nTry <= 5; nTry++)
            {
                try
                {
                    if (!Directory.Exists(sDirectory))
                        return true;
                    Directory.Delete(sDirectory, true);
                    return true;
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                Thread.Sleep(200 * nTry);
            }
            return !Directory.Exists(sDirectory);
        }

        /// <summary>
        /// Finds the external user (name and e-mail) of the sender for the client and scope, or
        /// creates it. 0 with the user in extUserInfo; -1 when name or e-mail is missing or the
        /// e-mail is no address; -2 when the user cannot be created.
        /// </summary>
        public static int PrepareExternWorkflowUser(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sKuerzel, string sExternUserName,
            string sExternUserEmail, SCOPE_TYPE scopeType, out WorkflowExternUserInfo extUserInfo, OdbcConnection con)
        {
            extUserInfo = null;
            if (string.IsNullOrWhiteSpace(sExternUserName) || string.IsNullOrWhiteSpace(sExternUserEmail))
                return -1;
            string sEmail = sExternUserEmail.Trim();
            int nAt = sEmail.IndexOf('@');
            if (nAt <= 0 || nAt != sEmail.LastIndexOf('@') || sEmail.IndexOf('.', nAt) < 0)
                return -1;
            string sName = sExternUserName.Trim();

            WorkflowExternUserInfo[] existing = WorkflowExternUser.GetById(nMandNr, nKanzlei, nBetriebNr, nFibu, sKuerzel, scopeType, con);
            extUserInfo = existing == null ? null : existing.FirstOrDefault(u => u.Error == null
                && string.Equals(u.EXT_USERNAME, sName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(u.EXT_EMAIL, sEmail, StringComparison.OrdinalIgnoreCase));
            if (extUserInfo != null)
                return 0;

            extUserInfo = WorkflowExternUser.Create(nMandNr, nKanzlei, nBetriebNr, nFibu, sKuerzel, sName, sEmail, scopeType, con);
            if (extUserInfo == null || extUserInfo.Error != null)
            {
                extUserInfo = null;
                return -2;
            }
            return 0;
        }
    }
}
