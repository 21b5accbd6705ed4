using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Interfaces;
using UAManagement.Server;

namespace common_cs
{
    /// <summary>
    /// Helpers shared by all programs of the suite: ini files, start of a program (multi
    /// configuration, login), paths, file kinds, dates and amounts.
    /// </summary>
    public partial class CHelpers
    {
        #region ini files and native library

        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        // Byte-buffer form: the whole buffer comes back (a key list holds NULs, where a StringBuilder ends).
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("commonVALLERA.dll", EntryPoint = "CheckFactoryID")]
        public static extern int CheckFactoryID(string strHerstellerID);

        /// <summary>Checks an activation key (IC) against serial number and PID; 1 = valid.</summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "ICCheck")]
        public static extern int ICCheck(string sSNKey, string sPID, string sICKey);

        /// <summary>Writes the PID of this installation into sb.</summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "GetPID")]
        public static extern int GetPID(StringBuilder sb);

        /// <summary>Value of the active Unides.ini (multi configuration respected).</summary>
        public static string GetValueFromUnidesIni(string sSection, string sKey, string sDefault)
        {
            return L1.CHelpFunctions.GetValueFromUnidesIni(sSection, sKey, sDefault, L1.CHelpFunctions.GetUnidesIniPath());
        }

        public static string GetSNIniPath()
        {
            return L1.CHelpFunctions.GetSNIniPath();
        }

        /// <summary>
        /// Looks for the multi configuration: returns the path of MultiConf.cfg when Unides.ini
        /// names a MULTICONF folder that holds one, "FILE_NOT_FOUND" when the folder is named but
        /// the file is missing, and "" when no multi configuration is set up.
        /// </summary>
        public static string CheckMultiConfig()
        {
            StringBuilder sb = new StringBuilder(255);
            L1.CHelpFunctions.GetWindowsDirectory(sb, 255);
            string sUnidesIni = Path.Combine(sb.ToString(), "Unides.ini");
            if (!File.Exists(sUnidesIni))
                return "";

            string sMultiConfDir = L1.CHelpFunctions.GetValueFromUnidesIni("DIR", "MULTICONF", string.Empty, sUnidesIni);
            if (string.IsNullOrWhiteSpace(sMultiConfDir))
                return "";

            string sMultiConfFile = Path.Combine(sMultiConfDir, "MultiConf.cfg");
            return File.Exists(sMultiConfFile) ? sMultiConfFile : "FILE_NOT_FOUND";
        }

        private static string ReadIni(string sSection, string sKey, string sDefault, string sFile)
        {
            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(sSection, sKey, sDefault, sb, sb.Capacity, sFile);
            return sb.ToString();
        }

        #endregion

        #region rights

        /// <summary>Position of the start right of the module in the RECHTE string of BENUTZER.</summary>
        public static CGlobaleRechte.RechtePosition GetRechtePosition(UniarchModul modul)
        {
            switch (modul)
            {
                case UniarchModul.UD: return CGlobaleRechte.RechtePosition.FlagPosStartUnides;
                case UniarchModul.UC: return CGlobaleRechte.RechtePosition.FlagPosStartUnicaptute;
                case UniarchModul.UA:
                case UniarchModul.View:
                case UniarchModul.UAVIEW:
                case UniarchModul.UAView:
                case UniarchModul.VIEWER:
                case UniarchModul.Viewer: return CGlobaleRechte.RechtePosition.FlagPosStartUniView;
                case UniarchModul.BM: return CGlobaleRechte.RechtePosition.FlagPosStartBenutzerManager;
                case UniarchModul.DATA_EXP: return CGlobaleRechte.RechtePosition.FlagPosExport;
                case UniarchModul.DATA_DRUCKEN: return CGlobaleRechte.RechtePosition.FlagPosPrint;
                case UniarchModul.DATA_REWRITE: return CGlobaleRechte.RechtePosition.FlagPosEdit;
                case UniarchModul.IMP_DORRINEX: return CGlobaleRechte.RechtePosition.FlagPosImportDorrinex;
                case UniarchModul.JobManager: return CGlobaleRechte.RechtePosition.FlagPosStartJobManager;
                case UniarchModul.WorkflowManager: return CGlobaleRechte.RechtePosition.FlagPosStartWorkflowManager;
                default: return CGlobaleRechte.RechtePosition.FlagPosStartArchivManager;
            }
        }

        #endregion

        #region user strings

        private static readonly Regex _rxCombinedUser = new Regex(@"\[(?<KUERZEL>[A-Z0-9]{2})\] - \w*");

        /// <summary>True for a string of the form "[KZ] - Name".</summary>
        public static bool IsCombinedUserString(string s)
        {
            return !string.IsNullOrEmpty(s) && _rxCombinedUser.IsMatch(s);
        }

        /// <summary>"[KZ] - Name" of the user, or the Kürzel itself when the user is unknown.</summary>
        public static string GetCombinedUserString(string sKuerzel, OdbcConnection conn)
        {
            if (string.IsNullOrEmpty(sKuerzel))
                return "";
            UserInfo ui = User.GetById(sKuerzel, conn);
            if (ui == null || ui.Error != null)
                return sKuerzel;
            return "[" + ui.KUERZEL + "] - " + ui.NAME;
        }

        #endregion

        #region paths, processes and files

        public static string CleanPath(string strPath)
        {
            if (strPath == null)
                return null;
            return strPath.TrimEnd('\\', '/');
        }

        public static Process StartProcess(string sFile)
        {
            return StartProcess(sFile, "", false);
        }

        public static Process StartProcess(string sFile, string sArguments)
        {
            return StartProcess(sFile, sArguments, false);
        }

        /// <summary>Starts a program (or opens a file/folder with its program); bWait waits for its end.</summary>
        public static Process StartProcess(string sFile, string sArguments, bool bWait)
        {
            if (string.IsNullOrEmpty(sFile))
                return null;
            ProcessStartInfo psi = new ProcessStartInfo(sFile, sArguments ?? "") { UseShellExecute = true };
            Process p = Process.Start(psi);
            if (bWait && p != null)
                p.WaitForExit();
            return p;
        }

        public static string[] GetFilesFromDir(string sDir, string sPattern)
        {
            if (string.IsNullOrEmpty(sDir) || !Directory.Exists(sDir))
                return new string[0];
            return Directory.GetFiles(sDir, sPattern);
        }

        private static string NormExt(string sExt)
        {
            return (sExt ?? "").Trim().TrimStart('.').ToUpperInvariant();
        }

        private static readonly string[] _PictureExts = { "TIF", "TIFF", "JPG", "JPEG", "JPE", "BMP", "PNG", "GIF" };
        private static readonly string[] _OfficeExts = { "DOC", "DOCX", "DOCM", "DOT", "DOTX", "XLS", "XLSX", "XLSM", "XLT", "XLTX", "PPT", "PPTX", "PPS", "PPSX", "RTF", "VSD", "VSDX", "MSG" };

        /// <summary>True for the image formats the archive stores as pages (extension with or without dot).</summary>
        public static bool IsPicture(string sExt)
        {
            return _PictureExts.Contains(NormExt(sExt));
        }

        public static bool IsMsOfficeFile(string sExt)
        {
            return _OfficeExts.Contains(NormExt(sExt));
        }

        /// <summary>Number of pages (frames) of a TIFF file; 0 when it cannot be read.</summary>
        public static int TiffPages(string sFile)
        {
            try
            {
                using (Image img = Image.FromFile(sFile))
                {
                    return img.GetFrameCount(FrameDimension.Page);
                }
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region dates, amounts, versions

        /// <summary>
        /// German dates (day, month, year) in the text; groups "day", "month", "year". bShortYear
        /// also accepts two-digit years; sSep is the separator pattern (default . / -).
        /// </summary>
        public static MatchCollection ParseDates(string sValue, bool bShortYear, string sSep = @"[./\-]")
        {
            string year = bShortYear ? @"(?<year>\d{4}|\d{2})" : @"(?<year>\d{4})";
            string pattern = @"(?<!\d)(?<day>0?[1-9]|[12][0-9]|3[01])" + sSep + @"(?<month>0?[1-9]|1[0-2])" + sSep + year + @"(?!\d)";
            return Regex.Matches(sValue ?? "", pattern);
        }

        /// <summary>Two-digit years: 00-49 become 20xx, 50-99 become 19xx; others stay.</summary>
        public static int NormalizeYear(int nYear)
        {
            if (nYear >= 0 && nYear < 50) return 2000 + nYear;
            if (nYear >= 50 && nYear < 100) return 1900 + nYear;
            return nYear;
        }

        /// <summary>Date in the form the archive stores and searches dates: yyyy-MM-dd.</summary>
        public static string NormDate(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string NormDate(DateTime? dt)
        {
            return dt.HasValue ? NormDate(dt.Value) : "";
        }

        /// <summary>A German date text (dd.MM.yyyy, also short years) as yyyy-MM-dd; other text unchanged.</summary>
        public static string NormDate(string sDate)
        {
            if (string.IsNullOrWhiteSpace(sDate))
                return sDate;
            MatchCollection m = ParseDates(sDate, true);
            if (m.Count > 0)
            {
                try
                {
                    return NormDate(new DateTime(NormalizeYear(int.Parse(m[0].Groups["year"].Value)),
                        int.Parse(m[0].Groups["month"].Value), int.Parse(m[0].Groups["day"].Value)));
                }
                catch (ArgumentOutOfRangeException)
                {
                    return sDate;
                }
            }
            DateTime dt;
            if (DateTime.TryParse(sDate, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out dt))
                return NormDate(dt);
            return sDate;
        }

        /// <summary>
        /// An amount as typed (German "1.234,56", also "1234.56") in invariant form "1234.56"
        /// without sign; empty text stays empty.
        /// </summary>
        public static string NormUmsatz(string sUmsatz)
        {
            if (string.IsNullOrWhiteSpace(sUmsatz))
                return "";
            string s = sUmsatz.Trim().Replace(" ", "").Replace("€", "").TrimStart('-', '+');
            int lastComma = s.LastIndexOf(',');
            int lastDot = s.LastIndexOf('.');
            if (lastComma >= 0 && lastComma > lastDot)
                s = s.Replace(".", "").Replace(',', '.');
            else if (lastDot >= 0 && lastComma >= 0)
                s = s.Replace(",", "");
            else if (lastDot >= 0 && s.Count(c => c == '.') > 1)
                s = s.Replace(".", "");
            return s;
        }

        /// <summary>"a.b.c.d" as one number (16 bits per part) so versions compare as numbers.</summary>
        public static ulong BuildLongVers(string sVersion)
        {
            ulong ret = 0;
            string[] parts = (sVersion ?? "").Split('.');
            for (int i = 0; i < 4; i++)
            {
                ulong part = 0;
                if (i < parts.Length)
                    ulong.TryParse(parts[i].Trim(), out part);
                ret = (ret << 16) | (part & 0xFFFF);
            }
            return ret;
        }

        #endregion

        #region user interface

        /// <summary>German texts for the controls: sets the German UI culture on this thread.</summary>
        public static void SetInfragisticsCtrlGermanLanguage()
        {
            CultureInfo de = CultureInfo.GetCultureInfo("de-DE");
            Thread.CurrentThread.CurrentUICulture = de;
        }

        /// <summary>
        /// Opens the help file (relative to the help folder of the installation) at the topic that
        /// the ini file names under [sSection] sEntry; without such an entry at the keyword sEntry.
        /// </summary>
        public static void getHelpFromHelpFile(string sSection, string sEntry, Control parent, string sHelpFile, string sIniPath)
        {
            string sRoot = ReadIni("DIR", "ROOT", @"c:\Dralalio", sIniPath);
            string sHelpDir = ReadIni("DIR", "HILFE", Path.Combine(CleanPath(sRoot), "Hilfe"), sIniPath);
            string sFile = CleanPath(sHelpDir) + "\\" + (sHelpFile ?? "").TrimStart('\\', '/');
            string sTopic = ReadIni(sSection, sEntry, "", sIniPath);
            if (!string.IsNullOrEmpty(sTopic))
                Help.ShowHelp(parent, sFile, HelpNavigator.Topic, sTopic);
            else
                Help.ShowHelp(parent, sFile, HelpNavigator.KeywordIndex, sEntry);
        }

        #endregion

        #region folders of the user

        /// <summary>
        /// Folders the user may read (view V_&lt;KZ&gt;_ORDNER_EXT): internal ARO to its full
        /// display name. bOnlyCaptureOrdner keeps only the Mandant folders (archive MANDANTEN, the
        /// folders capture files into); nMandnr &gt; 0 keeps only the shelves of that Mandant
        /// (the Mandant shelf is named by the Mandant number in eight digits).
        /// </summary>
        public static bool InitUserFolderFullNamesDic(string sConn, string sKuerzel, out Dictionary<string, string> dic,
                                                      bool bOnlyCaptureOrdner = false, int nMandnr = -1)
        {
            dic = null;
            if (string.IsNullOrEmpty(sKuerzel) || !Regex.IsMatch(sKuerzel, "^[A-Za-z0-9_]+$"))
                return false;
            try
            {
                Dictionary<string, string> ret = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                using (OdbcConnection conn = new OdbcConnection(sConn))
                {
                    conn.Open();
                    OdbcCommand cmd = new OdbcCommand(string.Format("select ANAME, RNAME, ONAME, AROEXT from V_{0}_ORDNER_EXT order by AROEXT", sKuerzel), conn);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            string aname = rd["ANAME"].ToString();
                            string rname = rd["RNAME"].ToString();
                            if (bOnlyCaptureOrdner && !string.Equals(aname, "MANDANTEN", StringComparison.OrdinalIgnoreCase))
                                continue;
                            long nShelf;
                            if (nMandnr > 0 && !(Regex.IsMatch(rname, "^[0-9]{8}$") && long.TryParse(rname, out nShelf) && nShelf == nMandnr))
                                continue;
                            string aro = aname + ":" + rname + ":" + rd["ONAME"];
                            ret[aro] = rd["AROEXT"].ToString();
                        }
                    }
                }
                dic = ret;
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// A settings file of the user interface behind one of the providers (local folder or
    /// document server).
    /// </summary>
    public class CConfigFileProvider : IUserConfigProvider
    {
        private readonly IUserConfigProvider _inner;

        public CConfigFileProvider(IUserConfigProvider inner)
        {
            _inner = inner;
        }

        public string ConfigName { get { return _inner.ConfigName; } }
        public byte[] Load() { return _inner.Load(); }
        public BoolResult Delete() { return _inner.Delete(); }
        public bool Save(MemoryStream stream) { return _inner.Save(stream); }
        public bool Exists() { return _inner.Exists(); }
    }
}
