// Added for the build: starts of the product's helper programs that callers in 047 use (CPage,
// CStack, ChromiumPrintItem): page data extraction (EXE/PADAEXT), portfolio extraction (PFExt),
// deskewing (UAFileDeskew), web page to PDF (UAWebPage2PdfConv) and the KoSIT e-invoice validator
// in the program folder. As the other starts in CHelpers (see CHelpers.ConverterPrograms.cs), the options go in the
// "--name=value" form and the exit code is the result. These programs are not on this machine:
// there the start reports the program as missing (PADA_EXE_NOT_FOUND, ARGUMENT_ERROR, -1, false).
using System;
using System.Diagnostics;
using System.IO;
using Dralalio.Context;
using UAManagement;
using UAManagement.Context;

namespace common_cs
{
    public partial class CHelpers
    {
        // Starts the program and waits up to nTimeoutMs; the exit code, or null when the program
        // is missing, could not start or did not end in time (it is then stopped).
        private static int? RunToolMs(string sExe, string sArguments, int nTimeoutMs)
        {
            if (string.IsNullOrEmpty(sExe) || !File.Exists(sExe))
                return null;
            ProcessStartInfo psi = new ProcessStartInfo(sExe, sArguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = Path.GetDirectoryName(sExe)
            };
            using (Process p = Process.Start(psi))
            {
                if (p == null)
                    return null;
                if (!p.WaitForExit(nTimeoutMs > 0 ? nTimeoutMs : 60000))
                {
                    try { p.Kill(); } catch { }
                    return null;
                }
                return p.ExitCode;
            }
        }

        /// <summary>
        /// Lets the page data extractor work on the page (read codes, OCR); its exit code is the
        /// PADA_EXT_RESULT. PADA_EXE_NOT_FOUND when the program is missing, UNKNOW_ERROR when it
        /// does not end in time.
        /// </summary>
        public static PADA_EXT_RESULT StartPageDataExtractEXE(CBaseSystemContext systemContext, string sPageUID, PADA_EXT_ACTION action, int nTimeoutMs = 60000)
        {
            if (string.IsNullOrEmpty(sPageUID))
                return PADA_EXT_RESULT.PAGE_UID_NOT_SET;
            string sExe = systemContext?.Dirs?.Exe?.PAGE_DATA_EXTRACTOR;
            if (string.IsNullOrEmpty(sExe) || !File.Exists(sExe))
                return PADA_EXT_RESULT.PADA_EXE_NOT_FOUND;
            int? nExit = RunToolMs(sExe, Arg("pageuid", sPageUID) + Arg("action", (int)action), nTimeoutMs);
            return nExit.HasValue ? (PADA_EXT_RESULT)nExit.Value : PADA_EXT_RESULT.UNKNOW_ERROR;
        }

        /// <summary>
        /// Extracts the files of a PDF portfolio into sOutputDir (pages in the colour type) and
        /// returns them; empty when nothing was extracted. rResult is the program's result.
        /// </summary>
        public static string[] StartPFExtExtractExe(string sPdfFile, string sOutputDir, string sPFExtExe, int nTimeoutMinutes,
            ref PFExtReturnCodes rResult, AdjustColorType colorType)
        {
            rResult = (PFExtReturnCodes)RunTool(sPFExtExe, Arg("file", sPdfFile) + Arg("tmpdir", sOutputDir) + Arg("color", colorType), nTimeoutMinutes);
            if (rResult != PFExtReturnCodes.OK || string.IsNullOrEmpty(sOutputDir) || !Directory.Exists(sOutputDir))
                return new string[0];
            return Directory.GetFiles(sOutputDir);
        }

        /// <summary>
        /// Deskews the image file into sOutputDir\sOutputFileName (nMode is passed on). The
        /// program's exit code; -1 when it is missing or does not end within 5 minutes.
        /// </summary>
        public static int StartDeskewProcess(string sFile, string sOutputDir, string sDeskewExe, string sOutputFileName, int nMode)
        {
            return RunTool(sDeskewExe, Arg("file", sFile) + Arg("tmpdir", sOutputDir) + Arg("outfile", sOutputFileName) + Arg("mode", nMode), 5);
        }

        /// <summary>
        /// Renders the web page or HTML file into the PDF sPdfFile with the configured converter.
        /// True when the program ended with 0 and the PDF exists.
        /// </summary>
        public static bool ConvertWebFileToPdf(string sFile, string sPdfFile, CSystemContext systemContext, int nTimeoutMs)
        {
            string sExe = systemContext?.Data?.DirectoryContext?.Exe?.UAWebPage2PdfConv;
            int? nExit = RunToolMs(sExe, Arg("file", sFile) + Arg("out", sPdfFile), nTimeoutMs);
            return nExit == 0 && File.Exists(sPdfFile);
        }

        /// <summary>
        /// Validates the e-invoice XML of the document with the KoSIT validator
        /// (KoSITValidatorC.exe in the program folder sBinDir), which stores its result with the
        /// document (KoSITValidationIndex). False when the validator is missing or failed.
        /// </summary>
        public static bool RunKoSITValidatorC(string sDocUID, string sXmlFile, string sBinDir)
        {
            string sExe = string.IsNullOrEmpty(sBinDir) ? null : Path.Combine(sBinDir, "KoSITValidatorC.exe");
            int? nExit = RunToolMs(sExe, Arg("docuid", sDocUID) + Arg("file", sXmlFile), 5 * 60000);
            return nExit == 0;
        }
    }
}
