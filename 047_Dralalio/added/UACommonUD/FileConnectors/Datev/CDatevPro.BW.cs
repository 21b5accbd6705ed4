// Added for the build: the booking half of CDatevPro (see CDatevPro.cs), used by CExportDatevProBW.
// WriteBW writes TblBW as a DATEV format file of category 21 (Buchungsstapel) with the columns of
// BwMap, the same ones LadeDatev reads back. Header as in Write, plus the booking period (index
// 14/15), booking type 1 (Finanzbuchführung) at 18, the lock flag (Festschreibung) at 20 and the
// currency at 21. The Belegdatum is written as DDMM, amounts with two decimals.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public partial class CDatevPro
    {
        /// <summary>Writes TblBW into the directory sPath; returns the file written, or null without bookings.</summary>
        public string WriteBW(string sPath, string sBerater, int nMandNr, int nJahr, int nSKLen, string sBenKurz, string sBezeichnung,
            DateTime dtVon, DateTime dtBis, bool bFestschreibung)
        {
            if (TblBW == null)
                return null;
            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
            const string formatName = "Buchungsstapel";
            string file = Path.Combine(sPath, "EXTF_Buchungsstapel_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");
            CultureInfo de = CultureInfo.GetCultureInfo("de-DE");

            List<string> lines = new List<string>();
            lines.Add(DatevCsv.Line(new object[]
            {
                "EXTF", 700, KATEGORIE_BW, formatName, 13, DateTime.Now.ToString("yyyyMMddHHmmssfff"), "", "", sBenKurz, "",
                sBerater, nMandNr, new DateTime(nJahr > 0 ? nJahr : DateTime.Now.Year, 1, 1).ToString("yyyyMMdd"), nSKLen,
                dtVon.ToString("yyyyMMdd"), dtBis.ToString("yyyyMMdd"), sBezeichnung, sBenKurz, 1, 0, bFestschreibung ? 1 : 0, "EUR"
            }));
            lines.Add(string.Join(";", Enumerable.Range(0, BwMap.GetLength(0)).Select(i => BwMap[i, 0])));
            foreach (DataRow r in TblBW.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                    continue;
                lines.Add(DatevCsv.Line(Enumerable.Range(0, BwMap.GetLength(0)).Select(i =>
                {
                    string col = BwMap[i, 1];
                    object v = CDatev.Value(r, col);
                    if (col == "BELEGDATUM" && r[col] is DateTime)
                        return ((DateTime)r[col]).ToString("ddMM");
                    if (v is double)
                        return ((double)v).ToString("0.00", de);
                    if (v is decimal)
                        return ((decimal)v).ToString("0.00", de);
                    return v;
                })));
            }
            File.WriteAllLines(file, lines, DatevCsv.FileEncoding);
            Vorlauf = new CDatevVorlauf
            {
                sKennung = "EXTF", nKategorie = KATEGORIE_BW, sFormatName = formatName, sBerater = sBerater, sMandant = nMandNr.ToString(),
                nJahr = nJahr, nSKLen = nSKLen, sBenKurz = sBenKurz, dtVon = dtVon, dtBis = dtBis
            };
            return file;
        }
    }
}
