// Added for the build: further CHelpers members that callers in 019, 026, 031, 043 and 047 use,
// written from those callers and the neighbouring members: folder ids (ARO) of a Mandant
// ("MANDANTEN:<Mandant, 8 digits>:...") or of a Kanzlei ("KANZLEI:<Kanzlei>:...", see
// CMandantContextData.GetZielAroString), the installation id (SYSPARA_ SystemUID), a setting that
// may be set at several levels, the full-text search expression (as SuchTabTyped builds it), a
// TIFF page turned into a bitonal CCITT G4 TIFF and a date read from OCR text (month names from
// datums.txt in the sync folder, as UATextInfo reads them) and a stored date in German form.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dralalio.Context;

namespace common_cs
{
    public partial class CHelpers
    {
        private static readonly Regex _rxMandantenOrdner = new Regex(@"^MANDANTEN:(?<mand>[0-9]{8})(:.*)?$", RegexOptions.IgnoreCase);
        private static readonly Regex _rxMandKanzAro = new Regex(@"^(?<art>MANDANTEN|KANZLEI):(?<nr>[0-9]+)(:.*)?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// True for a folder of a Mandant (MANDANTEN:&lt;Mandant&gt; and the folders below it);
        /// nMandNr is the Mandant number. As with IsRechnung the ARO carries no Kanzlei: 0.
        /// </summary>
        public static bool IsMandantenOrdner(string sAro, out int nMandNr, out int nKanzlei)
        {
            nMandNr = 0;
            nKanzlei = 0;
            Match m = _rxMandantenOrdner.Match(sAro ?? "");
            if (!m.Success)
                return false;
            nMandNr = int.Parse(m.Groups["mand"].Value, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Mandant and Kanzlei number of a folder id: MANDANTEN:&lt;n&gt; gives Mandant n, KANZLEI:&lt;n&gt;
        /// gives Kanzlei n; the other number is 0. False (both 0) for any other folder.
        /// </summary>
        public static bool GetMandantValuesFromAro(string sAro, out int nMandNr, out int nKanzlei)
        {
            nMandNr = 0;
            nKanzlei = 0;
            Match m = _rxMandKanzAro.Match(sAro ?? "");
            int nNr;
            if (!m.Success || !int.TryParse(m.Groups["nr"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out nNr))
                return false;
            if (string.Equals(m.Groups["art"].Value, "KANZLEI", StringComparison.OrdinalIgnoreCase))
                nKanzlei = nNr;
            else
                nMandNr = nNr;
            return true;
        }

        /// <summary>
        /// The id of the installation (SYSPARA_ SystemUID, CHAR_WERT); empty when none is stored.
        /// </summary>
        public static string GetSystemUID(string sConnectionString)
        {
            using (OdbcConnection con = new OdbcConnection(sConnectionString))
            {
                con.Open();
                using (OdbcCommand cmd = new OdbcCommand("SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME = ?", con))
                {
                    cmd.Parameters.AddWithValue("", "SystemUID");
                    object o = cmd.ExecuteScalar();
                    return o == null || o == DBNull.Value ? string.Empty : o.ToString().Trim();
                }
            }
        }

        /// <summary>
        /// A setting that can be set at several levels: the first of the values given that is
        /// set (not null, not negative) wins, in the order of the parameters; otherwise nDefault.
        /// </summary>
        public static long GetOverloadSetting(long? nFirst, long? nSecond, long? nThird, long nDefault)
        {
            foreach (long? n in new[] { nFirst, nSecond, nThird })
            {
                if (n.HasValue && n.Value >= 0)
                    return n.Value;
            }
            return nDefault;
        }

        /// <summary>
        /// The full-text search expression for the database type (see SuchTabTyped): null for a
        /// term shorter than 4 characters without a leading or trailing '*'.
        /// </summary>
        public static string PrepareForFulltextSearch(string sValue, DBType dbType)
        {
            return SuchTabTyped.PrepareForFulltextSearch(sValue ?? string.Empty, dbType);
        }

        /// <summary>
        /// Rewrites the image file in place as a bitonal TIFF with CCITT group 4 compression (every
        /// page of a multi-page TIFF), through the GdPicture imaging stand-in. 1 on success, 0 when
        /// the file could not be converted.
        /// </summary>
        public static int Tiff2CCIT4(string sFile)
        {
            if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                return 0;
            string sTmp = sFile + ".g4.tmp";
            GdPicture.GdPictureImaging imaging = new GdPicture.GdPictureImaging();
            int id = imaging.CreateGdPictureImageFromFile(sFile);
            if (id == 0)
                return 0;
            try
            {
                int nPages = Math.Max(1, imaging.TiffGetPageCount(id));
                for (int i = 1; i <= nPages; i++)
                {
                    if (nPages > 1 && imaging.TiffSelectPage(id, i) != GdPicture.GdPictureStatus.OK)
                        return 0;
                    if (imaging.ConvertTo1Bpp(id) != GdPicture.GdPictureStatus.OK)
                        return 0;
                    GdPicture.GdPictureStatus st = i == 1
                        ? imaging.TiffSaveAsMultiPageFile(id, sTmp, GdPicture.TiffCompression.TiffCompressionCCITT4)
                        : imaging.TiffAddToMultiPageFile(id, id);
                    if (st != GdPicture.GdPictureStatus.OK)
                        return 0;
                }
                imaging.TiffCloseMultiPageFile(id);
                imaging.ReleaseGdPictureImage(id);
                id = 0;
                File.Copy(sTmp, sFile, true);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                if (id != 0)
                    imaging.ReleaseGdPictureImage(id);
                if (File.Exists(sTmp))
                    File.Delete(sTmp);
            }
        }

        /// <summary>
        /// Reads a date from OCR text: month names (datums.txt in sSyncDir, lines "MM&lt;name&gt;")
        /// become month numbers, common OCR slips (O/Q/Ø for 0) are corrected and the first German
        /// date (day, month, year, also two-digit years) is taken.
        /// </summary>
        public static bool TryExtractDate(string sText, out DateTime dt, string sSyncDir)
        {
            dt = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(sText))
                return false;
            string s = sText.Trim();
            string sDatums = string.IsNullOrEmpty(sSyncDir) ? null : Path.Combine(sSyncDir, "datums.txt");
            if (sDatums != null && File.Exists(sDatums))
            {
                foreach (string line in File.ReadAllLines(sDatums, Encoding.Default))
                {
                    if (line.Length > 2)
                        s = Regex.Replace(s, @"\s*" + Regex.Escape(line.Substring(2)) + @"\.?\s*", "." + line.Substring(0, 2) + ".", RegexOptions.IgnoreCase);
                }
            }
            s = Regex.Replace(s, @"(?<=\d)[OQØ]|[OQØ](?=\d)", "0");
            s = Regex.Replace(s, @"\.{2,}", ".");
            foreach (Match m in ParseDates(s, true))
            {
                int nYear = NormalizeYear(int.Parse(m.Groups["year"].Value, CultureInfo.InvariantCulture));
                int nMonth = int.Parse(m.Groups["month"].Value, CultureInfo.InvariantCulture);
                int nDay = int.Parse(m.Groups["day"].Value, CultureInfo.InvariantCulture);
                if (nYear >= 1 && nDay <= DateTime.DaysInMonth(nYear, nMonth))
                {
                    dt = new DateTime(nYear, nMonth, nDay);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A date in the stored form (yyyy-MM-dd, also yyyyMMdd) as day, month and year joined by
        /// sSeparator, the year with four digits when bLongYear, else two; other text comes back
        /// unchanged.
        /// </summary>
        public static string ConvertLastBinaryToStdDate(string sValue, string sSeparator, bool bLongYear)
        {
            DateTime dt;
            string s = (sValue ?? string.Empty).Trim();
            if (!DateTime.TryParseExact(s, new[] { "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return sValue;
            string sep = sSeparator ?? string.Empty;
            return dt.ToString("dd", CultureInfo.InvariantCulture) + sep + dt.ToString("MM", CultureInfo.InvariantCulture) + sep
                + dt.ToString(bLongYear ? "yyyy" : "yy", CultureInfo.InvariantCulture);
        }
    }
}
