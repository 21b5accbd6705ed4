using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement.Logging;

namespace common_cs
{
    public partial class CHelpers
    {
        #region hashes, files, processes

        /// <summary>MD5 of the file's content as 32 lowercase hex digits (as MD5Std writes hashes).</summary>
        public static string ComputeHash(string sFile)
        {
            using (FileStream fs = File.OpenRead(sFile))
            using (MD5 md5 = MD5.Create())
                return ToHex(md5.ComputeHash(fs));
        }

        /// <summary>MD5 of the bytes as 32 lowercase hex digits.</summary>
        public static string ComputeHash(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return ToHex(md5.ComputeHash(data ?? new byte[0]));
        }

        private static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>A new, empty folder below sBaseDir (name: a new GUID).</summary>
        public static string CreateUniquePath(string sBaseDir)
        {
            string sPath = Path.Combine(string.IsNullOrEmpty(sBaseDir) ? Path.GetTempPath() : sBaseDir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sPath);
            return sPath;
        }

        public static void SetFileAttribute(string sFile, FileAttributes attributes)
        {
            if (File.Exists(sFile))
                File.SetAttributes(sFile, attributes);
        }

        /// <summary>True when another process of the program sProcessName runs on this machine.</summary>
        public static bool CheckMultipleInstances(string sProcessName)
        {
            int own = Process.GetCurrentProcess().Id;
            foreach (Process p in Process.GetProcessesByName(sProcessName))
                if (p.Id != own)
                    return true;
            return false;
        }

        /// <summary>
        /// Writes the exception to the event log of the source; where there is no event log (or the
        /// source cannot be written) it goes to the program log.
        /// </summary>
        public static void ToEventLog(string sSource, Exception ex, EventLogEntryType type)
        {
            string sText = ex?.ToString() ?? "";
            try
            {
                if (!System.Diagnostics.EventLog.SourceExists(sSource))
                    System.Diagnostics.EventLog.CreateEventSource(sSource, "Application");
                System.Diagnostics.EventLog.WriteEntry(sSource, sText, type);
            }
            catch
            {
                LogEntryType t = type == EventLogEntryType.Error ? LogEntryType.ERROR
                               : type == EventLogEntryType.Warning ? LogEntryType.WARNING : LogEntryType.INFO;
                CLogger.WriteLogEntry(t, sSource + ": " + sText);
            }
        }

        public static bool IsThisDebugMode()
        {
            return Debugger.IsAttached;
        }

        public static string GetOSVersionAndServicePack()
        {
            return Environment.OSVersion.VersionString;
        }

        #endregion

        #region archive folders

        private static readonly Regex _rxRechnungsOrdner = new Regex(@"^MANDANTEN:(?<mand>[0-9]{8}):(EINGANGSRECHNUNGEN|AUSGANGSRECHNUNGEN|RECHNUNGEN)$", RegexOptions.IgnoreCase);
        private static readonly Regex _rxLieferscheinOrdner = new Regex(@"^MANDANTEN:[0-9]{8}:LIEFERSCHEINE?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// True for the invoice folders of a Mandant (MANDANTEN:&lt;Mandant number, 8 digits&gt;:
        /// EINGANGSRECHNUNGEN / AUSGANGSRECHNUNGEN / RECHNUNGEN); nMandNr is the Mandant number.
        /// The ARO carries no Kanzlei, nKanzlei is 0.
        /// </summary>
        public static bool IsRechnung(string sAro, out int nMandNr, out int nKanzlei)
        {
            nMandNr = 0;
            nKanzlei = 0;
            Match m = _rxRechnungsOrdner.Match(sAro ?? "");
            if (!m.Success)
                return false;
            nMandNr = int.Parse(m.Groups["mand"].Value);
            return true;
        }

        public static bool IsRechnung(string sAro)
        {
            return IsRechnung(sAro, out _, out _);
        }

        /// <summary>True for the delivery-note folder of a Mandant (MANDANTEN:&lt;Mandant&gt;:LIEFERSCHEINE).</summary>
        public static bool IsLieferschein(string sAro)
        {
            return _rxLieferscheinOrdner.IsMatch(sAro ?? "");
        }

        #endregion

        #region values

        public static bool ColumnExists(IDataRecord record, string sColumn)
        {
            for (int i = 0; i < record.FieldCount; i++)
                if (string.Equals(record.GetName(i), sColumn, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public static bool IsDefaultDateTime(DateTime dt)
        {
            return dt == default(DateTime) || dt == DateTime.MaxValue;
        }

        public static int ConvertINT32(string s, int nDefault)
        {
            int n;
            return int.TryParse((s ?? "").Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out n) ? n : nDefault;
        }

        /// <summary>A number as text in the culture (else invariant); 0 when it is no number.</summary>
        public static double GetAsDouble(string s, CultureInfo culture)
        {
            double d;
            if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out d))
                return d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        /// <summary>Tells the user how many of the selected documents were exported.</summary>
        public static void ExportMessage(int nExported, int nSelected)
        {
            string sText = nExported == nSelected
                ? string.Format("Es wurden {0} Dokument(e) exportiert.", nExported)
                : string.Format("Es wurden {0} von {1} Dokumenten exportiert.", nExported, nSelected);
            MessageBox.Show(sText, "Export", MessageBoxButtons.OK, nExported == nSelected ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        #endregion

        #region thumbnails

        /// <summary>A document symbol with the file extension written on it (for files that are no image).</summary>
        public static Image GetMimeThmbUA(string sExt)
        {
            string ext = (sExt ?? "").Trim().TrimStart('.').ToUpperInvariant();
            Bitmap bmp = new Bitmap(48, 64);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                Point[] page = { new Point(4, 2), new Point(32, 2), new Point(44, 14), new Point(44, 61), new Point(4, 61) };
                g.FillPolygon(Brushes.White, page);
                g.DrawPolygon(Pens.Gray, page);
                g.DrawLines(Pens.Gray, new[] { new Point(32, 2), new Point(32, 14), new Point(44, 14) });
                using (Font f = new Font(FontFamily.GenericSansSerif, ext.Length > 3 ? 7f : 9f, FontStyle.Bold))
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString(ext, f, Brushes.DarkBlue, new RectangleF(4, 24, 40, 20), sf);
            }
            return bmp;
        }

        public static Image GetMimeThmb(string sExt)
        {
            return GetMimeThmbUA(sExt);
        }

        /// <summary>The image scaled to fit w x h (aspect kept), as a new image.</summary>
        public void GetThumb(Image source, int nWidth, int nHeight, out Image thumb)
        {
            thumb = null;
            if (source == null || nWidth <= 0 || nHeight <= 0)
                return;
            double scale = Math.Min((double)nWidth / source.Width, (double)nHeight / source.Height);
            int w = Math.Max(1, (int)(source.Width * scale));
            int h = Math.Max(1, (int)(source.Height * scale));
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(source, 0, 0, w, h);
            }
            thumb = bmp;
        }

        /// <summary>
        /// Thumbnail of a file: images are scaled (first page), other files get the symbol of
        /// their extension; bFallbackToMime also gives the symbol when an image cannot be read.
        /// </summary>
        public void GetThumb(string sFile, int nWidth, int nHeight, out Image thumb, bool bFallbackToMime)
        {
            thumb = null;
            string ext = Path.GetExtension(sFile ?? "");
            if (IsPicture(ext) && File.Exists(sFile))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(sFile))
                    using (Image img = Image.FromStream(fs))
                        GetThumb(img, nWidth, nHeight, out thumb);
                    return;
                }
                catch
                {
                    if (!bFallbackToMime)
                        return;
                }
            }
            GetThumb(GetMimeThmbUA(ext), nWidth, nHeight, out thumb);
        }

        public Image GetThumbFromExtension(FileInfo file, bool bUseMime, bool bFallbackToMime)
        {
            Image img;
            if (bUseMime || !IsPicture(file.Extension))
                return GetMimeThmbUA(file.Extension);
            GetThumb(file.FullName, 96, 128, out img, bFallbackToMime);
            return img;
        }

        #endregion

        #region accounting values

        /// <summary>
        /// Splits a Gegenkonto "KONTO.UKNR" (also with ',') into account and sub-account number;
        /// without a sub-account part nUKNR is -1 (no sub-account, as the callers test it). False
        /// when the account is no number.
        /// </summary>
        public static bool SplitGKonto(string sGKonto, out long lKonto, out int nUKNR)
        {
            lKonto = -1;
            nUKNR = -1;
            string[] parts = (sGKonto ?? "").Trim().Split(new[] { '.', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !long.TryParse(parts[0].Trim(), out lKonto))
            {
                lKonto = -1;
                return false;
            }
            if (parts.Length > 1 && !int.TryParse(parts[1].Trim(), out nUKNR))
                nUKNR = -1;
            return true;
        }

        private static readonly string[] _monthAbbr = { "JAN", "FEB", "MAR", "APR", "MAI", "JUN", "JUL", "AUG", "SEP", "OKT", "NOV", "DEZ" };

        /// <summary>A period "Mär 23" (German month abbreviation, two-digit year) as "MMyyyy" ("032023").</summary>
        public static string ConvertBUPeriode(string sPeriode)
        {
            Match m = Regex.Match(sPeriode ?? "", @"(?<mon>\w{3}) (?<year>\d{2,4})");
            if (!m.Success)
                return sPeriode;
            string mon = m.Groups["mon"].Value.ToUpperInvariant().Replace("Ä", "A");
            if (mon == "MRZ") mon = "MAR";
            int nMonth = Array.IndexOf(_monthAbbr, mon) + 1;
            if (nMonth == 0)
                return sPeriode;
            int nYear = NormalizeYear(int.Parse(m.Groups["year"].Value));
            return nMonth.ToString("00") + nYear.ToString("0000");
        }

        /// <summary>
        /// Start of a business year given as text ("2023", "MMyyyy", "MM.yyyy" or a date in the
        /// culture); DateTime.MinValue when the text is none of these.
        /// </summary>
        public static DateTime GetFormatedWJ(string sWJ, CultureInfo culture)
        {
            string s = (sWJ ?? "").Trim();
            int n;
            if (Regex.IsMatch(s, "^[0-9]{4}$") && int.TryParse(s, out n))
                return new DateTime(n, 1, 1);
            if (Regex.IsMatch(s, "^[0-9]{6}$"))
                return new DateTime(int.Parse(s.Substring(2)), Math.Max(1, Math.Min(12, int.Parse(s.Substring(0, 2)))), 1);
            Match m = Regex.Match(s, @"^(?<m>[0-9]{1,2})[./](?<y>[0-9]{4})$");
            if (m.Success)
                return new DateTime(int.Parse(m.Groups["y"].Value), Math.Max(1, Math.Min(12, int.Parse(m.Groups["m"].Value))), 1);
            DateTime dt;
            if (DateTime.TryParse(s, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }

        #endregion

        #region checks

        /// <summary>IBAN check: country code, check digits and the mod-97 test (ISO 13616).</summary>
        public static bool bISIBAN(string sIban)
        {
            string s = (sIban ?? "").Replace(" ", "").ToUpperInvariant();
            if (!Regex.IsMatch(s, "^[A-Z]{2}[0-9]{2}[A-Z0-9]{10,30}$"))
                return false;
            string r = s.Substring(4) + s.Substring(0, 4);
            int mod = 0;
            foreach (char c in r)
            {
                string digits = char.IsLetter(c) ? (c - 'A' + 10).ToString() : c.ToString();
                foreach (char d in digits)
                    mod = (mod * 10 + (d - '0')) % 97;
            }
            return mod == 1;
        }

        /// <summary>True when a document with this id is archived (SYS_SUCHTAB.UID_THIS).</summary>
        public static bool IsIdInArchiv(string sUID, System.Data.Odbc.OdbcConnection conn)
        {
            System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("select count(*) from SYS_SUCHTAB where UID_THIS=?", conn);
            cmd.Parameters.AddWithValue("", sUID ?? "");
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        /// <summary>True for the folders of a Mandant or of the Kanzlei (archives MANDANTEN / KANZLEI).</summary>
        public static bool IsMandKanzFolder(string sAro)
        {
            string a = (sAro ?? "").ToUpperInvariant();
            return a.StartsWith("MANDANTEN:") || a.StartsWith("KANZLEI:");
        }

        /// <summary>A date text in German form (dd.MM.yyyy); text that is no date comes back unchanged.</summary>
        public static string TryParseAndNormDateToGerman(string sValue)
        {
            DateTime dt;
            if (DateTime.TryParse(sValue, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out dt)
                || DateTime.TryParse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return dt.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            return sValue;
        }

        #endregion
    }
}
