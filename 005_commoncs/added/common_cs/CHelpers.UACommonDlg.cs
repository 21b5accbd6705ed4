// Missing own members of common_cs.CHelpers that the UACommonDlg screens call (CtrlMndDokOverview,
// DlgCheckInOut, DlgMandEdit; the print job ShellPJItem uses the same StartProcess form):
// reading a query into a DataTable, starting a program with verb/window options, and checking
// a German VAT id.
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>Runs the query and returns its rows as a table with the given name. A failure
        /// is thrown as ApplicationException with the original error text.</summary>
        public static DataTable QuerySQL(OdbcCommand cmd, string tableName)
        {
            DataTable table = new DataTable(tableName);
            try
            {
                using (OdbcDataAdapter adapter = new OdbcDataAdapter(cmd))
                {
                    adapter.Fill(table);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Kann adapter.Fill nicht durchführen (DataAdapter)" + ex.ToString());
            }
            return table;
        }

        /// <summary>
        /// Starts a program or opens a file/folder with its program. sVerb is the shell verb
        /// ("" = open, e.g. "printto" with the printer as argument); bWait waits for the end;
        /// bShowError shows a message when the start fails (otherwise it is only returned as
        /// null); bCreateNoWindow and windowStyle are passed to the started process.
        /// </summary>
        public static Process StartProcess(string sFile, string sArguments, string sVerb, bool bWait, bool bShowError, bool bCreateNoWindow, ProcessWindowStyle windowStyle)
        {
            if (string.IsNullOrEmpty(sFile))
                return null;
            ProcessStartInfo psi = new ProcessStartInfo(sFile, sArguments ?? "")
            {
                UseShellExecute = true,
                CreateNoWindow = bCreateNoWindow,
                WindowStyle = windowStyle,
            };
            if (!string.IsNullOrEmpty(sVerb))
                psi.Verb = sVerb;
            try
            {
                Process p = Process.Start(psi);
                if (bWait && p != null)
                    p.WaitForExit();
                return p;
            }
            catch (Exception ex)
            {
                if (bShowError)
                    System.Windows.Forms.MessageBox.Show(string.Format("'{0}' konnte nicht geöffnet werden:\r\n{1}", sFile, ex.Message), "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// True for a well-formed German VAT id: "DE" and nine digits (spaces ignored), the last
        /// digit being the check digit of the first eight (ISO 7064 MOD 11,10).
        /// </summary>
        public bool bIsValidUStIdDE(string sUStId)
        {
            if (string.IsNullOrEmpty(sUStId))
                return false;
            string s = sUStId.Replace(" ", "").ToUpperInvariant();
            if (!Regex.IsMatch(s, @"^DE[0-9]{9}$"))
                return false;
            int product = 10;
            for (int i = 2; i < 10; i++)
            {
                int sum = (s[i] - '0' + product) % 10;
                if (sum == 0) sum = 10;
                product = (2 * sum) % 11;
            }
            int check = 11 - product;
            if (check == 10) check = 0;
            return check == s[10] - '0';
        }
    }
}
