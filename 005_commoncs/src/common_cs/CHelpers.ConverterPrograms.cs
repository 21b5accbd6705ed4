using System;
using System.Diagnostics;
using System.IO;
using UAManagement;

namespace common_cs
{
    /// <summary>
    /// Starts of the product's converter programs (file converter, portfolio extractor). The
    /// programs are given by path; their options are passed in the "--name=value" form the
    /// product's programs take on the command line; the exit code is the result. A program that
    /// does not exist or does not end within the time allowed gives ARGUMENT_ERROR (-1).
    /// </summary>
    public partial class CHelpers
    {
        private static int RunTool(string sExe, string sArguments, int nTimeoutMinutes)
        {
            if (string.IsNullOrEmpty(sExe) || !File.Exists(sExe))
                return -1;
            ProcessStartInfo psi = new ProcessStartInfo(sExe, sArguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = Path.GetDirectoryName(sExe)
            };
            using (Process p = Process.Start(psi))
            {
                if (p == null)
                    return -1;
                if (!p.WaitForExit(Math.Max(1, nTimeoutMinutes) * 60000))
                {
                    try { p.Kill(); } catch { }
                    return -1;
                }
                return p.ExitCode;
            }
        }

        private static string Arg(string sName, object value)
        {
            return string.Format(" --{0}=\"{1}\"", sName, Convert.ToString(value)?.Replace("\"", "\\\""));
        }

        /// <summary>Renders the pages of a PDF as images (TIFF or PNG) into the destination folder.</summary>
        public static int StartPDFExtractExe(string sPdfFile, string sDestDir, string sConverterExe, ImageHelper.TARGET_IMAGE_FORMAT format,
                                             int nTimeoutMinutes, string sPwd, AdjustColorType colorType)
        {
            string args = Arg("file", sPdfFile) + Arg("tmpdir", sDestDir) + Arg("format", format) + Arg("color", colorType);
            if (!string.IsNullOrEmpty(sPwd))
                args += Arg("pwd", sPwd);
            return RunTool(sConverterExe, args, nTimeoutMinutes);
        }

        /// <summary>Asks the converter whether the PDF is encrypted (FileConverterReturnCodes).</summary>
        public static int StartPDFExtractExe4EncryptionCheck(string sPdfFile, string sDestDir, string sConverterExe, int nTimeoutMinutes)
        {
            return RunTool(sConverterExe, Arg("file", sPdfFile) + Arg("tmpdir", sDestDir) + Arg("checkencryption", "true"), nTimeoutMinutes);
        }

        /// <summary>Tries the password on the PDF; a result &gt; 0 means it opens the file.</summary>
        public static int StartPDFExtractExe4TrySetPassword(string sPdfFile, string sDestDir, string sConverterExe, int nTimeoutMinutes, string sPwd)
        {
            return RunTool(sConverterExe, Arg("file", sPdfFile) + Arg("tmpdir", sDestDir) + Arg("trypwd", sPwd ?? ""), nTimeoutMinutes);
        }

        /// <summary>Asks the portfolio extractor whether the PDF is a portfolio.</summary>
        public static PFExtReturnCodes StartPFExtExtractExe4PortFolioCheck(string sPdfFile, string sOutputDir, string sPFExtExe, int nTimeoutMinutes)
        {
            return (PFExtReturnCodes)RunTool(sPFExtExe, Arg("file", sPdfFile) + Arg("tmpdir", sOutputDir) + Arg("checkportfolio", "true"), nTimeoutMinutes);
        }
    }
}
