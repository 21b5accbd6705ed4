// Missing own member (CapContext/CHelpers): CHelpers.StartPFCreateExe, called by 037
// (UAThmbCtrl) and by Dralalio.Common.Archive. It packs every file of an input folder into one PDF
// portfolio by starting the external PFCtr program (path from the configuration, EXE/PFCtr) and
// waiting for it; the program's exit code is the CreatePDFPortfolioRetCodes value. The parameter
// checks map to the codes of the enum before anything starts. (PFCtr.exe is not on this machine:
// there the start fails and the result is PDF_CREATION_FAILED.)
using System;
using System.Diagnostics;
using System.IO;
using UAManagement;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <param name="sOutputFilename">Full name of the portfolio PDF to write.</param>
        /// <param name="sInputDirectory">Folder whose files go into the portfolio.</param>
        /// <param name="sOutputPath">Folder of the result.</param>
        /// <param name="sExePath">Path of PFCtr.exe.</param>
        /// <param name="nTimeoutMinutes">How long to wait for the program.</param>
        /// <param name="colorType">Colour adjustment of the pages, passed on to the program.</param>
        public static CreatePDFPortfolioRetCodes StartPFCreateExe(string sOutputFilename, string sInputDirectory, string sOutputPath,
            string sExePath, int nTimeoutMinutes, AdjustColorType colorType)
        {
            if (string.IsNullOrEmpty(sOutputFilename))
                return CreatePDFPortfolioRetCodes.OUTPUT_FILENAME_NO_SET;
            if (string.IsNullOrEmpty(sOutputPath))
                return CreatePDFPortfolioRetCodes.OUTPUTPATH_NOT_SET;
            if (string.IsNullOrEmpty(sInputDirectory) || !Directory.Exists(sInputDirectory)
                || Directory.GetFiles(sInputDirectory).Length == 0)
                return CreatePDFPortfolioRetCodes.NO_INPUT_FILES;

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(sExePath,
                    "\"" + sOutputFilename + "\" \"" + sInputDirectory + "\" \"" + sOutputPath + "\" " + ((int)colorType).ToString())
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = Path.GetDirectoryName(sExePath) ?? ""
                };
                using (Process p = Process.Start(psi))
                {
                    if (p == null)
                        return CreatePDFPortfolioRetCodes.PDF_CREATION_FAILED;
                    if (!p.WaitForExit(Math.Max(1, nTimeoutMinutes) * 60 * 1000))
                    {
                        try { p.Kill(); } catch (Exception) { }
                        return CreatePDFPortfolioRetCodes.PDF_CREATION_FAILED;
                    }
                    CreatePDFPortfolioRetCodes ret = (CreatePDFPortfolioRetCodes)p.ExitCode;
                    if (ret == CreatePDFPortfolioRetCodes.OK && !File.Exists(sOutputFilename))
                        return CreatePDFPortfolioRetCodes.PDF_PORTFOLIO_SAVE_FAILED;
                    return ret;
                }
            }
            catch (Exception)
            {
                return CreatePDFPortfolioRetCodes.PDF_CREATION_FAILED;
            }
        }
    }
}
