// Added for the build: the DATEV exchange files (namespace Dralalio.UACommonUD.FileConnectors.Datev)
// whose reader/writer classes are not in the snapshot. Written from the callers:
//  - CDatev: the postal exchange file ("DV"/"EV" file) of the account master data, written by the
//    export dialogs (Write) and read by the import dialogs and the system jobs (LadeDatev). One file
//    holds a header record (Vorlauf: who wrote it for which advisor/mandant, general ledger account
//    length, period) and the records; fields are separated by ';' and quoted with '"' where needed.
//  - CDatevPro: the DATEV format (ASCII, "EXTF" header line, heading line, data lines) as DATEV
//    programs write it for Debitoren/Kreditoren (category 16), Sachkontenbeschriftungen (20) and
//    Buchungsstapel (21); columns are found through the heading line.
// Tables are the typed tables the callers consume: accounts as DsKonten.KONTEN, personal accounts
// as DsLieferanten.LIEFERANTEN, bookings as DsDatev.DatevBD (CDatev) or dSBewegungsDaten.SYS_BU_MAIN
// (CDatevPro).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dralalio.Context;
using Dralalio.DB;
using UAManagement;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    /// <summary>Header record of a DATEV exchange file.</summary>
    public class CDatevVorlauf
    {
        public string sKennung = "";
        public int nIdentNr;
        public int nAbrNr;
        public string sBenKurz = "";
        public string sBenKurz2 = "";
        public string sBerater = "";
        public string sMandant = "";
        public int nJahr;
        public int nSKLen;
        public DateTime dtVon;
        public DateTime dtBis;
        public string sPasswort = "";
        public int nKategorie;
        public string sFormatName = "";
    }

    /// <summary>Reads and writes ';'-separated records with '"' as quote character.</summary>
    internal static class DatevCsv
    {
        public static readonly Encoding FileEncoding = Encoding.GetEncoding(1252);

        public static string Field(object value)
        {
            string s = value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.GetCultureInfo("de-DE"));
            if (s.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        public static string Line(IEnumerable<object> values)
        {
            return string.Join(";", values.Select(Field));
        }

        public static List<string> Split(string line)
        {
            List<string> ret = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                        else quoted = false;
                    }
                    else
                        sb.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ';')
                {
                    ret.Add(sb.ToString());
                    sb.Clear();
                }
                else
                    sb.Append(c);
            }
            ret.Add(sb.ToString());
            return ret;
        }

        public static string At(List<string> f, int i)
        {
            return i >= 0 && i < f.Count ? f[i].Trim() : "";
        }

        public static int Int(string s)
        {
            int n;
            return int.TryParse((s ?? "").Trim(), out n) ? n : 0;
        }

        public static long Long(string s)
        {
            long n;
            return long.TryParse((s ?? "").Trim(), out n) ? n : 0;
        }

        public static double Amount(string s)
        {
            double d;
            return double.TryParse((s ?? "").Trim(), NumberStyles.Any, CultureInfo.GetCultureInfo("de-DE"), out d) ? d : 0;
        }

        public static DateTime Date(string s, int year)
        {
            s = (s ?? "").Trim();
            DateTime d;
            string[] formats = { "ddMMyyyy", "yyyyMMdd", "dd.MM.yyyy", "ddMMyy" };
            if (DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            // DDMM without a year (DATEV Belegdatum): the year of the header.
            if (s.Length == 3)
                s = "0" + s;
            if (s.Length == 4 && year > 0 && DateTime.TryParseExact(s + year.ToString("0000"), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Postal exchange file of the DATEV master data. The first record is the header
    /// ("EV";ident;abrnr;kuerzel;kuerzel2;berater;mandant;jahr;sklen;von;bis;typ;passwort), then one
    /// record per account: "S";nr;beschreibung for general ledger accounts, "P";... for personal
    /// accounts (columns as in PkColumns), "B";... for bookings (columns as in BwColumns).
    /// </summary>
    public class CDatev
    {
        /// <summary>Which program wrote the file.</summary>
        public enum SELF_TYP
        {
            NONE = 0,
            VALLERA = 1
        }

        internal static readonly string[] PkColumns =
        {
            "NR", "BEZEICHNUNG", "FIRMENBEZ", "STRASSE", "POSTFACH", "PLZ", "ORT", "LAND", "LKZ", "TEL1", "TEL2", "FAX", "EMAIL",
            "U_ST_ID", "STEUERNR", "KUNDENNR", "BLZ", "BANKKONTO", "IBAN", "BIC1", "BLZ2", "BANKKONTO2", "IBAN2", "BIC2",
            "KOST_1", "KOST_2", "KOST_WERT", "SA", "UKNR"
        };

        internal static readonly string[] BwColumns =
        {
            "BRUTTO", "SL_BU", "BELEGDATUM", "GKONTO", "KONTO", "BELEGFELD1", "BELEGFELD2", "BUTEXT", "UST_ID", "WKZ", "KOST1", "KOST2", "KOSTMENGE"
        };

        private readonly CMandantContextData _mcd;
        private readonly bool _bBackendMode;

        public CDatev(CMandantContextData mcd) : this(mcd, false)
        {
        }

        public CDatev(CMandantContextData mcd, bool bBackendMode)
        {
            _mcd = mcd;
            _bBackendMode = bBackendMode;
            Vorlauf = new CDatevVorlauf();
            SKLen = mcd != null ? mcd.SKTOLEN : 4;
        }

        public SELF_TYP Typ { get; set; } = SELF_TYP.NONE;

        public CDatevVorlauf Vorlauf { get; private set; }

        /// <summary>Length of the general ledger account numbers in the file.</summary>
        public int SKLen { get; set; }

        public DsKonten.KONTENDataTable TblSK { get; set; }

        public DsLieferanten.LIEFERANTENDataTable TblPK { get; set; }

        public DsDatev.DatevBDDataTable TblBW { get; set; }

        public string LastError { get; private set; } = "";

        /// <summary>
        /// Reads a file written by Write (or by a DATEV program in the same layout). The tables are
        /// replaced by the records of the file; a table without records stays null.
        /// </summary>
        public bool LadeDatev(string sFileName)
        {
            LastError = "";
            TblSK = null;
            TblPK = null;
            TblBW = null;
            Vorlauf = new CDatevVorlauf();
            try
            {
                string[] lines = File.ReadAllLines(sFileName, DatevCsv.FileEncoding);
                foreach (string raw in lines)
                {
                    if (string.IsNullOrWhiteSpace(raw))
                        continue;
                    List<string> f = DatevCsv.Split(raw);
                    string kind = DatevCsv.At(f, 0).ToUpperInvariant();
                    switch (kind)
                    {
                        case "EV":
                        case "DV":
                            ReadVorlauf(kind, f);
                            break;
                        case "S":
                            ReadSK(f);
                            break;
                        case "P":
                            ReadPK(f);
                            break;
                        case "B":
                            ReadBW(f);
                            break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                if (_bBackendMode)
                    throw;
                return false;
            }
        }

        private void ReadVorlauf(string kind, List<string> f)
        {
            Vorlauf.sKennung = kind;
            Vorlauf.nIdentNr = DatevCsv.Int(DatevCsv.At(f, 1));
            Vorlauf.nAbrNr = DatevCsv.Int(DatevCsv.At(f, 2));
            Vorlauf.sBenKurz = DatevCsv.At(f, 3);
            Vorlauf.sBenKurz2 = DatevCsv.At(f, 4);
            Vorlauf.sBerater = DatevCsv.At(f, 5);
            Vorlauf.sMandant = DatevCsv.At(f, 6);
            Vorlauf.nJahr = DatevCsv.Int(DatevCsv.At(f, 7));
            Vorlauf.nSKLen = DatevCsv.Int(DatevCsv.At(f, 8));
            Vorlauf.dtVon = DatevCsv.Date(DatevCsv.At(f, 9), 0);
            Vorlauf.dtBis = DatevCsv.Date(DatevCsv.At(f, 10), 0);
            SELF_TYP typ;
            Typ = Enum.TryParse(DatevCsv.At(f, 11), true, out typ) ? typ : SELF_TYP.NONE;
            Vorlauf.sPasswort = DatevCsv.At(f, 12);
            if (Vorlauf.nSKLen > 0)
                SKLen = Vorlauf.nSKLen;
        }

        private void ReadSK(List<string> f)
        {
            if (TblSK == null)
                TblSK = new DsKonten.KONTENDataTable();
            DataRow r = TblSK.NewRow();
            r["NR"] = DatevCsv.Long(DatevCsv.At(f, 1));
            r["BESCHREIBUNG"] = DatevCsv.At(f, 2);
            Stamp(r);
            TblSK.Rows.Add(r);
        }

        private void ReadPK(List<string> f)
        {
            if (TblPK == null)
                TblPK = new DsLieferanten.LIEFERANTENDataTable();
            DataRow r = TblPK.NewRow();
            for (int i = 0; i < PkColumns.Length; i++)
                SetValue(r, PkColumns[i], DatevCsv.At(f, i + 1));
            Stamp(r);
            TblPK.Rows.Add(r);
        }

        private void ReadBW(List<string> f)
        {
            if (TblBW == null)
                TblBW = new DsDatev.DatevBDDataTable();
            DataRow r = TblBW.NewRow();
            for (int i = 0; i < BwColumns.Length; i++)
                SetValue(r, BwColumns[i], DatevCsv.At(f, i + 1));
            TblBW.Rows.Add(r);
        }

        internal static void SetValue(DataRow r, string col, string value)
        {
            if (!r.Table.Columns.Contains(col))
                return;
            Type t = r.Table.Columns[col].DataType;
            if (string.IsNullOrEmpty(value))
            {
                if (t == typeof(string))
                    r[col] = "";
                return;
            }
            if (t == typeof(string)) r[col] = value;
            else if (t == typeof(int)) r[col] = DatevCsv.Int(value);
            else if (t == typeof(long)) r[col] = DatevCsv.Long(value);
            else if (t == typeof(double) || t == typeof(decimal)) r[col] = Convert.ChangeType(DatevCsv.Amount(value), t);
            else if (t == typeof(DateTime)) r[col] = DatevCsv.Date(value, 0);
            else r[col] = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Imported accounts belong to the mandant of this reader.</summary>
        private void Stamp(DataRow r)
        {
            if (_mcd == null)
                return;
            if (r.Table.Columns.Contains("MANDNR")) r["MANDNR"] = _mcd.MandantNr;
            if (r.Table.Columns.Contains("KANZLEI")) r["KANZLEI"] = _mcd.Kanzlei;
            if (r.Table.Columns.Contains("BETRIEBNR")) r["BETRIEBNR"] = _mcd.GlbBetriebNr;
        }

        /// <summary>
        /// Writes the tables that are set (TblSK, TblPK, TblBW) into the file "EV01" in sPath
        /// (a directory; "EV02", ... if the name is taken). False when nothing could be written.
        /// </summary>
        public bool Write(string sPath, SELF_TYP typ, int nIdentNr, int nAbrNr, string sBenKurz, string sBenKurz2, string sBerater, int nMandNr,
                          int nJahr, string sPasswort, int nSKLen, DateTime dtVon, DateTime dtBis)
        {
            LastError = "";
            try
            {
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                string file;
                int n = 1;
                do
                {
                    file = Path.Combine(sPath, "EV" + n.ToString("00"));
                    n++;
                } while (File.Exists(file));

                List<string> lines = new List<string>();
                lines.Add(DatevCsv.Line(new object[]
                {
                    "EV", nIdentNr, nAbrNr, sBenKurz, sBenKurz2, sBerater, nMandNr, nJahr, nSKLen,
                    dtVon.ToString("ddMMyyyy"), dtBis.ToString("ddMMyyyy"), typ.ToString(), sPasswort
                }));
                if (TblSK != null)
                    foreach (DataRow r in TblSK.Rows)
                        if (r.RowState != DataRowState.Deleted)
                            lines.Add(DatevCsv.Line(new object[] { "S", r["NR"], r["BESCHREIBUNG"] }));
                if (TblPK != null)
                    foreach (DataRow r in TblPK.Rows)
                        if (r.RowState != DataRowState.Deleted)
                            lines.Add(DatevCsv.Line(new object[] { "P" }.Concat(PkColumns.Select(c => Value(r, c)))));
                if (TblBW != null)
                    foreach (DataRow r in TblBW.Rows)
                        if (r.RowState != DataRowState.Deleted)
                            lines.Add(DatevCsv.Line(new object[] { "B" }.Concat(BwColumns.Select(c => Value(r, c)))));
                File.WriteAllLines(file, lines, DatevCsv.FileEncoding);

                Typ = typ;
                SKLen = nSKLen;
                Vorlauf = new CDatevVorlauf
                {
                    sKennung = "EV", nIdentNr = nIdentNr, nAbrNr = nAbrNr, sBenKurz = sBenKurz, sBenKurz2 = sBenKurz2, sBerater = sBerater,
                    sMandant = nMandNr.ToString(), nJahr = nJahr, nSKLen = nSKLen, dtVon = dtVon, dtBis = dtBis, sPasswort = sPasswort
                };
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                if (_bBackendMode)
                    throw;
                return false;
            }
        }

        internal static object Value(DataRow r, string col)
        {
            if (!r.Table.Columns.Contains(col))
                return "";
            object v = r[col];
            if (v is DateTime)
                return ((DateTime)v).ToString("ddMMyyyy");
            return v;
        }
    }
}
