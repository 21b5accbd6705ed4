// Added for the build: the forms of CHelpers.StartProcess and CHelpers.GetFormatedWJ that the
// bookkeeping connectors of Dralalio (CDatevConnect, CDatevProConnect, CWACConnect, the DATEV
// export dialog) call, and GetFormatedWJ as an extension of the period text.
using System;
using System.Diagnostics;
using System.Globalization;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>Start of the business year of a period text, read in the current culture.</summary>
        public static DateTime GetFormatedWJ(string sWJ)
        {
            return GetFormatedWJ(sWJ, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Runs an external program (e.g. DATEV krexport) and waits for it at most nMaxWaitForExitMs
        /// milliseconds; a program still running then is ended. In backend mode it runs without a
        /// window. Returns false when it could not be started or had to be ended.
        /// </summary>
        public static bool StartProcess(string sFile, string sArguments, int nMaxWaitForExitMs, bool bBackendMode)
        {
            if (string.IsNullOrEmpty(sFile))
                return false;
            ProcessStartInfo psi = new ProcessStartInfo(sFile, sArguments ?? "")
            {
                UseShellExecute = false,
                CreateNoWindow = bBackendMode,
                WindowStyle = bBackendMode ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal,
            };
            try
            {
                using (Process p = Process.Start(psi))
                {
                    if (p == null)
                        return false;
                    if (p.WaitForExit(nMaxWaitForExitMs > 0 ? nMaxWaitForExitMs : int.MaxValue))
                        return true;
                    try { p.Kill(); } catch (InvalidOperationException) { }
                    return false;
                }
            }
            catch (Exception)
            {
                if (bBackendMode)
                    throw;
                return false;
            }
        }
    }

    /// <summary>Period texts of the bookkeeping ("MMyyyy", "yyyy", ...).</summary>
    public static class CHelpersPeriodExtensions
    {
        public static DateTime GetFormatedWJ(this string sWJ, CultureInfo culture)
        {
            return CHelpers.GetFormatedWJ(sWJ, culture);
        }
    }
}
