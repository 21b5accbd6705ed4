/*
 * Writes booking documents from a dataset into a semicolon-delimited text file named Export.asc,
 * appending to it when it already exists. ImportBW runs the whole export: it takes the target
 * directory from the user context, reloads the tax-rate table from St-Satz.csv, and finds the last
 * record number already in the file so numbering continues. It then writes one HB line per header
 * row, followed by one or more BP lines. MwFaktor and EuUSt read the shared _tableStSatz, so
 * InitMwFaktor must run first, which ImportBW does on every call. GetKontoTyp sorts each account
 * number into a type through CKonten.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Globalization;

using UAManagement;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.Konten;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.FileConnectors.Integra
{
    /// <summary>
    /// Fulfils IBewegungsDatenImport, although the data flows out of the application into a file
    /// rather than in.
    /// </summary>
    public class CExportIntegra : IBewegungsDatenImport
    {
        public string ExportPath
        {
            get { return _ExportPath; }
            set
            {
                // A path that is not rooted is ignored without an error, so the previous directory
                // and file stay in force. ImportBW relies on this when it checks _ExportPath
                // afterwards.
                if (Path.IsPathRooted(value))
                {
                    _ExportPath = value;
                    // The file name is fixed, and it is derived only here, so _ExportFile stays
                    // empty until a rooted path has been set.
                    _ExportFile = Path.Combine(_ExportPath, "Export.asc");
                }
            }
        }
        public Encoding ExportEncoding
        {
            get { return _ExportEncoding; }
            set { _ExportEncoding = value; }
        }

        /// <summary>
        /// The two contexts are required; the constructor throws if either one is null.
        /// </summary>
        private CSystemContext _SystemContext = null;
        private CMandantContext _MandantContext = null;
        private CKonten _Konten = null;
        /// <summary>
        /// Holds one row per company and tax key: Mandant, StSchl, the rate as a fraction (for
        /// example 0.19), and the EU flag. Mandant 0 marks the default rows.
        /// </summary>
        private System.Data.DataTable _tableStSatz = null;

        private string _ExportFile = string.Empty;
        private string _ExportPath = string.Empty;
        /// <summary>
        /// Used as the encoding of the StreamWriter in ImportBW. Callers can change it before
        /// exporting.
        /// </summary>
        private Encoding _ExportEncoding = Encoding.Default;

        public CExportIntegra(string exportPath, CSystemContext systemContext, CMandantContext mandantContext)
        {
            // Runs before the null checks, so a rooted path is stored even if the constructor then
            // throws.
            ExportPath = exportPath;

            if (systemContext != null)
                _SystemContext = systemContext;
            else
                throw new Exception("ExportIntegra: Der Systemkontext ist null!");

            if (mandantContext != null)
                _MandantContext = mandantContext;
            else
                throw new Exception("ExportIntegra: Der Mandantenkontext ist null!");

            _Konten = new CKonten(_SystemContext, _MandantContext);

            // The column order matters, because MwFaktor and EuUSt read the rate and the flag by
            // position (index 2 and index 3).
            _tableStSatz = new System.Data.DataTable();
            _tableStSatz.Columns.Add("Mandant", typeof(int));
            _tableStSatz.Columns.Add("StSchl", typeof(int));
            _tableStSatz.Columns.Add("StSatz", typeof(double));
            _tableStSatz.Columns.Add("EU_USt", typeof(bool));
        }

        private void InitMwFaktor()
        {
            // Clearing the table first lets a repeated call pick up edits to the CSV instead of
            // duplicating rows. If the file is missing, the table stays empty and only the
            // built-in defaults in MwFaktor apply.
            _tableStSatz.Clear();

            int mandant;
            int stSchl;
            double stSatz;

            int euust;

            string stsatzPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_SYNC, "St-Satz.csv");
            if (File.Exists(stsatzPath))
            {
                Microsoft.VisualBasic.FileIO.TextFieldParser csvParser = new Microsoft.VisualBasic.FileIO.TextFieldParser(stsatzPath);
                csvParser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                csvParser.SetDelimiters(";");
                csvParser.TrimWhiteSpace = true;

                // The first row is read and thrown away, so the file must start with a header
                // line.
                string[] currentRow = csvParser.ReadFields();

                while (!(csvParser.EndOfData))
                {
                    currentRow = csvParser.ReadFields();

                    // Every data row must have exactly four fields, and any bad field stops the
                    // load with an exception. Rows read up to that point stay in the table.
                    if (currentRow.Length != 4)
                        throw new Exception("ExportIntegra: Ungültige Spaltenanzahl in der Datei St-Satz.csv!");

                    if (int.TryParse(currentRow[0], out mandant) == false)
                        throw new Exception("ExportIntegra: Ungültige Mandantennummer in der Datei St-Satz.csv!");

                    if (int.TryParse(currentRow[1], out stSchl) == false)
                        throw new Exception("ExportIntegra: Ungültiger Steuerschlüssel in der Datei St-Satz.csv!");

                    // Parsed with the current culture, so whether a decimal comma or a decimal
                    // point is accepted depends on the machine's settings.
                    if (double.TryParse(currentRow[2], out stSatz) == false)
                        throw new Exception("ExportIntegra: Ungültiger Steuersatz in der Datei St-Satz.csv!");

                    if (int.TryParse(currentRow[3], out euust) == false)
                        throw new Exception("ExportIntegra: Ungültiges EU-USt Kennzeichen in der Datei St-Satz.csv!" + Environment.NewLine + "Erlaubte Werte sind 0 oder 1.");
                    if ((euust != 0) && (euust != 1))
                        throw new Exception("ExportIntegra: Ungültiges EU-USt Kennzeichen in der Datei St-Satz.csv!" + Environment.NewLine + "Erlaubte Werte sind 0 oder 1.");

                    // The 0/1 flag is stored as a bool. For example, the row "0;2;0,07;0" gives
                    // Mandant 0, key 2, rate 0.07, flag false.
                    _tableStSatz.Rows.Add(new object[] {mandant, stSchl, stSatz, euust == 1 });
                }

                csvParser.Close();
            }
        }

        /// <summary>
        /// Returns the gross-to-net factor, which is 1 plus the rate. It checks the current
        /// company's row first, then the Mandant-0 default, then a fixed switch. A stored rate of
        /// 0.19 gives 1.19, and a key that is not numeric gives 1.
        /// </summary>
        private double MwFaktor(string SL_BU)
        {
            int stSchl;
            if (int.TryParse(SL_BU, out stSchl))
            {
                double satz;

                // zunächst Ausnahmeregelung für aktuellen Mandanten suche
                System.Data.DataRow[] rows = _tableStSatz.Select(string.Format("Mandant = {0} AND StSchl = {1}", _MandantContext.Data.MandantNr, stSchl));
                if (rows.Length > 0)
                {
                    // Wert verarbeiten
                    satz = (double)rows[0][2] + 1;
                    // When several rows match, only the first one is used.
                    return satz;
                }
                else
                {
                    // sonst nach Defaultsatz suchen
                    rows = _tableStSatz.Select(string.Format("Mandant = 0 AND StSchl = {0}", stSchl));
                    if (rows.Length > 0)
                    {
                        // Wert verarbeiten
                        satz = (double)rows[0][2] + 1;
                        return satz;
                    }
                    else
                    {
                        // This is reached only when neither table lookup matched. For example, key
                        // 2 gives 1.07, and any key not listed gives 1.0, which means no tax.
                        switch (stSchl)
                        {
                            case 1:
                                {
                                    satz = 1.15;
                                    break;
                                }
                            case 2:
                                {
                                    satz = 1.07;
                                    break;
                                }
                            case 3:
                                {
                                    satz = 1.0;
                                    break;
                                }
                            case 6:
                                {
                                    satz = 1.19;
                                    break;
                                }
                            case 7:
                                {
                                    satz = 1.123;
                                    break;
                                }
                            case 8:
                                {
                                    satz = 1.098;
                                    break;
                                }
                            case 9:
                                {
                                    satz = 1.082;
                                    break;
                                }
                            case 11:
                                {
                                    satz = 1.19;
                                    break;
                                }
                            case 16:
                                {
                                    satz = 1.19;
                                    break;
                                }
                            case 17:
                                {
                                    satz = 1.19;
                                    break;
                                }
                            default:
                                {
                                    satz = 1;
                                    break;
                                }
                        }
                        return satz;
                    }
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Uses the same lookup order as MwFaktor, but returns the EU flag. It returns false when
        /// the key is not numeric or is found in neither lookup.
        /// </summary>
        private bool EuUSt(string SL_BU)
        {
            int stSchl;
            if (int.TryParse(SL_BU, out stSchl))
            {
                bool euust;

                // zunächst Ausnahmeregelung für aktuellen Mandanten suche
                System.Data.DataRow[] rows = _tableStSatz.Select(string.Format("Mandant = {0} AND StSchl = {1}", _MandantContext.Data.MandantNr, stSchl));
                if (rows.Length > 0)
                {
                    // Wert verarbeiten
                    euust = (bool)rows[0][3];
                    return euust;
                }
                else
                {
                    // sonst nach Defaultkennzeichen suchen
                    rows = _tableStSatz.Select(string.Format("Mandant = 0 AND StSchl = {0}", stSchl));
                    if (rows.Length > 0)
                    {
                        // Wert verarbeiten
                        euust = (bool)rows[0][3];
                        return euust;
                    }
                    else
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An account found as a Sachkonto is returned as Sachkonto only if KontoExists also
        /// confirms it; otherwise it is an Automatikkonto. Accounts not found as a Sachkonto are
        /// checked as Kreditor, then as Debitor, and fall back to Sachkonto. Any exception also
        /// gives Sachkonto.
        /// </summary>
        private CAbgleich.KontoTyp GetKontoTyp(long kontoNr)
        {
            try
            {
                if (_Konten.SachkontoExists(kontoNr))
                {
                    if (_Konten.KontoExists(kontoNr))
                        return CAbgleich.KontoTyp.Sachkonto;
                    else
                        return CAbgleich.KontoTyp.Automatikkonto;
                }
                else
                {
                    if (_Konten.KreditorExists(kontoNr))
                        return CAbgleich.KontoTyp.Kreditor;
                    else if (_Konten.DebitorExists(kontoNr))
                        return CAbgleich.KontoTyp.Debitor;
                    else
                        return CAbgleich.KontoTyp.Sachkonto;
                }
            }
            catch
            {
                return CAbgleich.KontoTyp.Sachkonto;
            }
        }

        public void ImportBW(DSCustom_BW dsBewegungsdaten)
        {
            // The target directory is re-read from the user context on every export. If that path
            // is not rooted, the setter keeps the earlier value, and the checks below test that
            // earlier value.
            ExportPath = _MandantContext.Data.UserContext.Data.DTV_TARGETDIR;

            if (dsBewegungsdaten.SYS_BU_MAIN.Rows.Count <= 0)
                throw new Exception("Keine zu exportierenden Dokumente!");

            if (string.IsNullOrEmpty(_ExportPath))
                throw new Exception("Das Exportverzeichnis wurde noch nicht eingestellt!");

            if (Path.IsPathRooted(_ExportPath) == false)
                throw new Exception("Das Exportverzeichnis ist ungültig!");

            if (Directory.Exists(_ExportPath) == false)
                Directory.CreateDirectory(_ExportPath);

            // Reloads the tax table before any amount is computed, because MwFaktor and EuUSt
            // depend on it.
            InitMwFaktor();

            bool append = false;
            // The German culture makes the F2 amounts use a decimal comma, for example 1234.5
            // becomes "1234,50".
            CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
            CAbgleich.KontoTyp kontenTyp = CAbgleich.KontoTyp.Sachkonto;
            int kontenTypNr = 0;
            double brutto = 0;
            double mwst = 0;
            int satzNr = 1;
            int newID = 0;

            // existierende Datei analysieren, um zu ermitteln, ob Datei mit Batch-Import erweitert wird
            try
            {
                // If the file exists, the export appends to it. The loop keeps the third field of
                // the last HB line that parses as a number. For example, if the last HB line is
                // numbered 17, the new documents start at 18.
                if (File.Exists(_ExportFile))
                {
                    append = true;
                    string line = string.Empty;
                    string delimiter = ";";
                    string[] tokens = null;
                    int result;

                    using (StreamReader strl = new StreamReader(_ExportFile))
                    {
                        while (strl.Peek() >= 0)
                        {
                            line = strl.ReadLine();
                            // Splitting into at most four parts keeps the rest of the line in the
                            // last token, so only the first three fields are examined.
                            tokens = line.Split(delimiter.ToCharArray(), 4);

                            if (tokens.Length >= 4)
                            {
                                if ((tokens[0] == "HB") && (int.TryParse(tokens[2], out result) == true))
                                {
                                    newID = result;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Any read error is swallowed, leaving newID at its last value. After this increment,
            // a new file starts numbering at 1.
            newID++;

            using (StreamWriter strw = new StreamWriter(_ExportFile, append, _ExportEncoding))
            {
                // The HF header line with today's date is written only when a new file is started,
                // never when appending.
                if (append == false)
                {
                    strw.WriteLine("HF;1;{0:dd.MM.yyyy};Bririvan;1.0;;;Buchungssätze aus Bririvan;1;0;", DateTime.Today);
                }
                foreach (DSCustom_BW.SYS_BU_MAINRow headerRow in dsBewegungsdaten.SYS_BU_MAIN.Rows)
                {
                    kontenTyp = GetKontoTyp((int)headerRow.KONTO);
                    // For the booking account, Sachkonto is written as type 2. Every other type is
                    // written as its enum value.
                    kontenTypNr = kontenTyp == CAbgleich.KontoTyp.Sachkonto ? 2 : (int)kontenTyp;

                    // Placeholders {7} (WKZ) and {8} (the amount) each appear twice. The sign code
                    // is "2" when BRUTTO is zero or below and "1" otherwise, while the amount
                    // itself is always written as a positive value.
                    strw.WriteLine("HB;1;{0};{1};{2};{3};{4};;;{5:dd.MM.yyyy};2;;{6};{7};;{8};;;;;;;;;;;;0;;;{8};;;0;{9};{10};;;{7};;;;;;;;;;",
                            newID,
                            kontenTypNr,
                            kontenTypNr == 3 ? headerRow.KONTO.ToString("D4") : headerRow.KONTO.ToString(),
                            headerRow.BRUTTO <= 0 ? "2" : "1",
                            headerRow.BELEGFELD1,
                            headerRow.BELEGDATUM,
                            headerRow.BUTEXT,
                            headerRow.WKZ,
                            Math.Abs(headerRow.BRUTTO).ToString("F2", culture),
                            headerRow.KOST1,
                            headerRow.KOST2);

                    // Split rows are matched to the header by HEFT_ID. The line number satzNr
                    // restarts at 1 for each header.
                    DSCustom_BW.SYS_BU_SPLITRow[] splitRows = dsBewegungsdaten.SYS_BU_SPLIT.Select(string.Format("HEFT_ID ='{0}'", headerRow.HEFT_ID)) as DSCustom_BW.SYS_BU_SPLITRow[];

                    satzNr = 1;
                    if (splitRows.Length == 0)
                    {
                        kontenTyp = GetKontoTyp((int)headerRow.GKONTO);
                        // For the counter account, Sachkonto is written as type 3, so these
                        // accounts are zero-padded in the BP line.
                        kontenTypNr = kontenTyp == CAbgleich.KontoTyp.Sachkonto ? 3 : (int)kontenTyp;

                        if (EuUSt(headerRow.SL_BU))
                        {
                            // Wenn EU MwSt. muss der Nettobetrag als Betrag eingetragen werden und die MwSt.befreit werden (durch Bruttobetrag - Nettobetrag = MWSt.)
                            brutto = Math.Abs(headerRow.BRUTTO);
                            // In the EU case the gross value is written as the amount, and the tax
                            // is computed on top of it. For example, 100 with factor 1.19 gives a
                            // tax of 19.00.
                            mwst = Math.Round(brutto * (MwFaktor(headerRow.SL_BU) - 1), 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            // Otherwise the amount is net, rounded to cents, and the tax is the
                            // remainder. For example, 119 / 1.19 gives 100.00 and a tax of 19.00,
                            // so the two always add up to the gross amount.
                            brutto = Math.Round(Math.Abs(headerRow.BRUTTO) / MwFaktor(headerRow.SL_BU), 2, MidpointRounding.AwayFromZero);
                            mwst = Math.Abs(headerRow.BRUTTO) - brutto;
                        }

                        // The sign code here is the reverse of the HB line ("1" when BRUTTO is
                        // zero or below). Placeholder {9} writes the same amount in two fields.
                        strw.WriteLine("BP;1;{0};{1};{2};{3};{4};{5};{6};{7};;;3;{8:D2};;{9};;{10};;;;{9};",
                            newID,
                            satzNr,
                            kontenTypNr,
                            kontenTypNr == 3 ? headerRow.GKONTO.ToString("D4") : headerRow.GKONTO.ToString(),
                            headerRow.BRUTTO <= 0 ? "1" : "2",
                            headerRow.BUTEXT,
                            headerRow.KOST1,
                            headerRow.KOST2,
                            headerRow.SL_BU,
                            brutto.ToString("F2", culture),
                            mwst.ToString("F2", culture));
                    }
                    else
                    {
                        foreach (DSCustom_BW.SYS_BU_SPLITRow splitRow in splitRows)
                        {
                            kontenTyp = GetKontoTyp((int)splitRow.GKONTO);
                            kontenTypNr = kontenTyp == CAbgleich.KontoTyp.Sachkonto ? 3 : (int)kontenTyp;

                            // The EU decision comes from the header's tax key, but the factor
                            // below comes from the split row's own key.
                            if (EuUSt(headerRow.SL_BU))
                            {
                                // Wenn EU MwSt. muss der Nettobetrag als Betrag eingetragen werden und die MwSt.befreit werden (durch Bruttobetrag - Nettobetrag = MWSt.)
                                brutto = Math.Abs(splitRow.NETTO);
                                mwst = Math.Round(brutto * (MwFaktor(splitRow.SL_BU) - 1), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                // For split rows, the net and gross values are taken directly from
                                // the row, so no factor is applied in this branch.
                                brutto = Math.Abs(splitRow.NETTO);
                                mwst = Math.Abs(splitRow.BRUTTO - splitRow.NETTO);
                            }

                            strw.WriteLine("BP;1;{0};{1};{2};{3};{4};{5};{6};{7};;;3;{8:D2};;{9};;{10};;;;{9};",
                            newID,
                            satzNr,
                            kontenTypNr,
                            kontenTypNr == 3 ? splitRow.GKONTO.ToString("D4") : splitRow.GKONTO.ToString(),
                            splitRow.BRUTTO <= 0 ? "1" : "2",
                            splitRow.BUTEXT,
                            splitRow.KOST1,
                            splitRow.KOST2,
                            splitRow.SL_BU,
                            brutto.ToString("F2", culture),
                            mwst.ToString("F2", culture));

                            satzNr++;
                        }
                    }
                    // Each header row gets its own record number, which is shared by its HB line
                    // and all of its BP lines.
                    newID++;
                }
            }
        }
    }
}
