// Added for the build (see CDatev.cs): the DATEV format files of DATEV pro. Line 1 is the "EXTF"
// header (version, data category, format name, format version, created, ..., advisor at index 10,
// mandant at 11, start of the business year at 12, general ledger account length at 13, period at
// 14/15, description at 16), line 2 the column headings, then one line per record. Columns are
// found through their headings, so files of any format version are read. Write produces category 16
// (Debitoren/Kreditoren) or 20 (Kontenbeschriftungen) with the headings below.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Dralalio.Context;
using Dralalio.DB;
using UAManagement;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public partial class CDatevPro
    {
        public const int KATEGORIE_PK = 16;
        public const int KATEGORIE_SK = 20;
        public const int KATEGORIE_BW = 21;

        /// <summary>Heading of a DATEV column and the column of the archive table it maps to.</summary>
        private static readonly string[,] PkMap =
        {
            { "Konto", "NR" },
            { "Name (Adressattyp Unternehmen)", "BEZEICHNUNG" },
            { "Kurzbezeichnung", "FIRMENBEZ" },
            { "EU-Land", "LKZ" },
            { "EU-UStID", "U_ST_ID" },
            { "Straße", "STRASSE" },
            { "Postfach", "POSTFACH" },
            { "Postleitzahl", "PLZ" },
            { "Ort", "ORT" },
            { "Land", "LAND" },
            { "Telefon", "TEL1" },
            { "E-Mail", "EMAIL" },
            { "Fax", "FAX" },
            { "Bankleitzahl 1", "BLZ" },
            { "Bank-Kontonummer 1", "BANKKONTO" },
            { "IBAN-Nr. 1", "IBAN" },
            { "SWIFT-Code 1", "BIC1" },
            { "Bankleitzahl 2", "BLZ2" },
            { "Bank-Kontonummer 2", "BANKKONTO2" },
            { "IBAN-Nr. 2", "IBAN2" },
            { "SWIFT-Code 2", "BIC2" },
            { "Kundennummer", "KUNDENNR" },
            { "Steuernummer", "STEUERNR" },
        };

        private static readonly string[,] SkMap =
        {
            { "Konto", "NR" },
            { "Kontenbeschriftung", "BESCHREIBUNG" },
        };

        private static readonly string[,] BwMap =
        {
            { "Umsatz (ohne Soll/Haben-Kz)", "BRUTTO" },
            { "Soll/Haben-Kennzeichen", "SH" },
            { "WKZ Umsatz", "WKZ" },
            { "Konto", "KONTO" },
            { "Gegenkonto (ohne BU-Schlüssel)", "GKONTO" },
            { "BU-Schlüssel", "SL_BU" },
            { "Belegdatum", "BELEGDATUM" },
            { "Belegfeld 1", "BELEGFELD1" },
            { "Belegfeld 2", "BELEGFELD2" },
            { "Buchungstext", "BUTEXT" },
            { "KOST1 - Kostenstelle", "KOST1" },
            { "KOST2 - Kostenstelle", "KOST2" },
            { "Kost-Menge", "KOSTMENGE" },
            { "EU-Land u. UStID", "UST_ID" },
        };

        private readonly CMandantContextData _mcd;

        /// <param name="sInstanceId">Identifies this reader/writer (callers pass a new GUID); it names temporary files.</param>
        public CDatevPro(CMandantContextData mcd, string sInstanceId)
        {
            _mcd = mcd;
            InstanceId = sInstanceId;
            Vorlauf = new CDatevVorlauf { nSKLen = mcd != null ? mcd.SKTOLEN : 4 };
        }

        public string InstanceId { get; private set; }

        public CDatevVorlauf Vorlauf { get; private set; }

        public DsKonten.KONTENDataTable TblSK { get; set; }

        public DsLieferanten.LIEFERANTENDataTable TblPK { get; set; }

        public dSBewegungsDaten.SYS_BU_MAINDataTable TblBW { get; set; }

        /// <summary>Reads a DATEV format file; the table of its data category is filled, the others are null.</summary>
        public BoolResult LadeDatev(string sFileName)
        {
            TblSK = null;
            TblPK = null;
            TblBW = null;
            Vorlauf = new CDatevVorlauf();
            try
            {
                string[] lines = File.ReadAllLines(sFileName, DatevCsv.FileEncoding);
                if (lines.Length < 2)
                    return new BoolResult(false, "Die Datei enthält keine Daten im DATEV-Format.");
                List<string> head = DatevCsv.Split(lines[0]);
                string kennung = DatevCsv.At(head, 0).ToUpperInvariant();
                if (kennung != "EXTF" && kennung != "DTVF")
                    return new BoolResult(false, "Die Datei ist keine Datei im DATEV-Format.");
                Vorlauf.sKennung = kennung;
                Vorlauf.nKategorie = DatevCsv.Int(DatevCsv.At(head, 2));
                Vorlauf.sFormatName = DatevCsv.At(head, 3);
                Vorlauf.sBerater = DatevCsv.At(head, 10);
                Vorlauf.sMandant = DatevCsv.At(head, 11);
                DateTime wj = DatevCsv.Date(DatevCsv.At(head, 12), 0);
                Vorlauf.nJahr = wj == DateTime.MinValue ? 0 : wj.Year;
                Vorlauf.nSKLen = DatevCsv.Int(DatevCsv.At(head, 13));
                Vorlauf.dtVon = DatevCsv.Date(DatevCsv.At(head, 14), 0);
                Vorlauf.dtBis = DatevCsv.Date(DatevCsv.At(head, 15), 0);
                Vorlauf.sBenKurz = DatevCsv.At(head, 17);

                List<string> headings = DatevCsv.Split(lines[1]).Select(h => h.Trim()).ToList();
                string[,] map;
                DataTable table;
                switch (Vorlauf.nKategorie)
                {
                    case KATEGORIE_PK: map = PkMap; table = TblPK = new DsLieferanten.LIEFERANTENDataTable(); break;
                    case KATEGORIE_SK: map = SkMap; table = TblSK = new DsKonten.KONTENDataTable(); break;
                    case KATEGORIE_BW: map = BwMap; table = TblBW = new dSBewegungsDaten.SYS_BU_MAINDataTable(); break;
                    default:
                        return new BoolResult(false, "Die Datenkategorie " + Vorlauf.nKategorie + " der Datei wird nicht unterstützt.");
                }
                int[] idx = new int[map.GetLength(0)];
                for (int m = 0; m < idx.Length; m++)
                    idx[m] = headings.FindIndex(h => string.Equals(h, map[m, 0], StringComparison.OrdinalIgnoreCase));

                for (int l = 2; l < lines.Length; l++)
                {
                    if (string.IsNullOrWhiteSpace(lines[l]))
                        continue;
                    List<string> f = DatevCsv.Split(lines[l]);
                    DataRow r = table.NewRow();
                    for (int m = 0; m < idx.Length; m++)
                    {
                        if (idx[m] < 0)
                            continue;
                        string value = DatevCsv.At(f, idx[m]);
                        if (map[m, 1] == "BELEGDATUM")
                            r["BELEGDATUM"] = DatevCsv.Date(value, Vorlauf.nJahr);
                        else
                            CDatev.SetValue(r, map[m, 1], value);
                    }
                    Stamp(r);
                    table.Rows.Add(r);
                }
                return new BoolResult(true, null);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }

        private void Stamp(DataRow r)
        {
            if (_mcd == null)
                return;
            if (r.Table.Columns.Contains("MANDNR")) r["MANDNR"] = _mcd.MandantNr;
            if (r.Table.Columns.Contains("KANZLEI")) r["KANZLEI"] = _mcd.Kanzlei;
            if (r.Table.Columns.Contains("BETRIEBNR")) r["BETRIEBNR"] = _mcd.GlbBetriebNr;
        }

        /// <summary>
        /// Writes TblPK (category 16) or, without personal accounts, TblSK (category 20) as a DATEV
        /// format file into the directory sPath; returns the file written, or null.
        /// </summary>
        public string Write(string sPath, string sBerater, int nMandNr, int nJahr, int nSKLen, string sBenKurz, string sBezeichnung)
        {
            bool pk = TblPK != null;
            if (!pk && TblSK == null)
                return null;
            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
            int kat = pk ? KATEGORIE_PK : KATEGORIE_SK;
            string formatName = pk ? "Debitoren/Kreditoren" : "Kontenbeschriftungen";
            string file = Path.Combine(sPath, (pk ? "EXTF_Debitoren_Kreditoren_" : "EXTF_Kontenbeschriftungen_") + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");
            string[,] map = pk ? PkMap : SkMap;
            DataTable table = pk ? (DataTable)TblPK : TblSK;

            List<string> lines = new List<string>();
            lines.Add(DatevCsv.Line(new object[]
            {
                "EXTF", 700, kat, formatName, pk ? 5 : 2, DateTime.Now.ToString("yyyyMMddHHmmssfff"), "", "", sBenKurz, "",
                sBerater, nMandNr, new DateTime(nJahr > 0 ? nJahr : DateTime.Now.Year, 1, 1).ToString("yyyyMMdd"), nSKLen, "", "", sBezeichnung, sBenKurz
            }));
            lines.Add(string.Join(";", Enumerable.Range(0, map.GetLength(0)).Select(i => map[i, 0])));
            foreach (DataRow r in table.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                    continue;
                lines.Add(DatevCsv.Line(Enumerable.Range(0, map.GetLength(0)).Select(i => CDatev.Value(r, map[i, 1]))));
            }
            File.WriteAllLines(file, lines, DatevCsv.FileEncoding);
            Vorlauf = new CDatevVorlauf
            {
                sKennung = "EXTF", nKategorie = kat, sFormatName = formatName, sBerater = sBerater, sMandant = nMandNr.ToString(),
                nJahr = nJahr, nSKLen = nSKLen, sBenKurz = sBenKurz
            };
            return file;
        }
    }
}
