/*
 * Interprets OCR output for a document. Lade reads the recognized lines of a result file up to an
 * S2D marker line and passes the same file to a CS2DSearch instance. UmsDatum3 rewrites month
 * names into two-digit month codes using a table read from a text file, so CTextInfo or UmsDatum2
 * has to load that table first. The amount helpers map common OCR misreadings to digits and
 * rebuild German-style amounts. CheckUst finds a VAT percentage in the lines held in sZeilen and
 * then looks in those lines for the net amount that follows from the gross amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
namespace UACommon
{
    /// <summary>
    /// Die Klasse UATextInfo dient dazu, die per Texterkennung aus 
    /// einem Dokument ausgelesenen Informationen zu interpretieren
    /// und gegebenenfalls zu korrigieren.
    /// Da das Abschneiden von Zeichen im Umsetzungs-Datums-ROI eine
    /// bekannte Fehlerquelle darstellt, versucht die Funktion UmsDatum2
    /// das Datum monatssweise zu lesen.
    /// </summary>
    public class UATextInfo
    {
        /// <summary>
        /// Null until Lade succeeds, and set back to null when Lade fails.
        /// </summary>
        private string[] _LinesArr = null;
        /// <summary>
        /// Liste der Zeilen, die OCR im Dokument gefunden hat
        /// </summary>
        public string[] LinesArr { get { return _LinesArr; } }

        private CS2DSearch _s2d = null;
        public CS2DSearch S2d { get { return _s2d; } set { _s2d = value; } }

        public class UmsetzDatum
        {
            public string sMM;
            public string sMonatsName;
        }

        /// <summary>
        /// Month table used by UmsDatum3; while it is null, no month names are replaced.
        /// </summary>
        private UmsetzDatum[] strArrUmsDatum = null;

        /// <summary>
        /// Lädt die Datums-Umsetzungstexte aus Synchron/Datum.txt
        /// </summary>
        /// <param name="sDateiName">Dateiname der Datums-Textdatei, z.B. c:\dralalio\syncron\datums.txt</param>
        public static UmsetzDatum[] ReadDatumsTxt(string sDateiName)
        {
            List<UmsetzDatum> lstUmsDatum = new List<UmsetzDatum>();
            string[] strArr;
            try
            {
                strArr = System.IO.File.ReadAllLines(sDateiName);
            }
            catch
            {
                // Any read failure returns an empty array, so UmsDatum3 then has no names to
                // replace.
                return lstUmsDatum.ToArray();
            }
            foreach (var line in strArr)
            {
                UmsetzDatum ums = new UmsetzDatum();
                // Each line holds a two-character month code followed by the name, e.g. a line
                // "02Feb" gives sMM "02" and sMonatsName "Feb".
                ums.sMM = line.Substring(0, 2);
                ums.sMonatsName = line.Substring(2, line.Length - 2);
                lstUmsDatum.Add(ums);
            }
            return lstUmsDatum.ToArray();
        }

        /// <summary>
        /// Fills the month table that UmsDatum3 needs; without this call or UmsDatum2, month names
        /// stay in the text unchanged.
        /// </summary>
        public void CTextInfo (string sSyncDir)
        {
            strArrUmsDatum = null;
            strArrUmsDatum = ReadDatumsTxt(sSyncDir + "\\\\datums.txt");
        }

        /// <summary>
        /// Lädt die Inhalte einer gespeicherten OCR-Datei in die UATextInfo-Instanz
        /// </summary>
        /// <param name="sDateiName">Name der OCR-Ergebnisdatei</param>
        public bool Lade(string sDateiName)
        {
            try
            {
                int i = 0;
                string Zeile;

                //bereinigtes OCR-Ergebnis laden
                List<string> strZeilen = new List<string>();
                System.IO.StreamReader file = new System.IO.StreamReader(sDateiName);
                while ((Zeile = file.ReadLine()) != null)
                {
                    // Reading stops at the first line containing the marker, so neither it nor any
                    // later line ends up in LinesArr, while CS2DSearch.Lade still receives the
                    // whole file.
                    if (Zeile.Contains(":::::~~~~~S2D~~~~~:::::"))
                        break;

                    strZeilen.Add(Zeile);

                    i++;
                }
                _LinesArr = strZeilen.ToArray();
                file.Close();

                _s2d = new CS2DSearch();
                _s2d.Lade(sDateiName);
            }
            catch
            {
                // On any exception, LinesArr and S2d are both cleared before false is returned.
                _LinesArr = null;
                this.S2d = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wandelt einen als Text gespeicherten Betrag in einen Double-Wert um.
        /// </summary>
        /// <param name="sBetrag">Betrag als Text, erwartete Struktur ddd.ddd.ddd,cc</param>
        /// <returns>Entspechender Betrag als Double-Wert</returns>
        public static double Txt2DM(string sBetrag)
        {
            return Convert.ToDouble(sBetrag);
        }

        /// <summary>
        /// Wandelt ein Datum des Typs "17.Feb 2017" in "17.2.2017" um.
        /// </summary>
        /// <param name="str">Quelltext</param>
        /// <returns>Datum im Format "d.M.yyyy"</returns>
        public string UmsDatum3(string str)
        {
            // Misreads are replaced before spaces are removed, so "17.Feb 2017" becomes
            // "17.Feb2017" before the month lookup.
            str = str.Replace("Ø", "0");
            str = str.Replace("Q", "0");
            str = str.Replace("ß", "8");   // Fehler in Tesseract.
            str = str.Replace(" ", "");

            if (strArrUmsDatum != null)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // Entries are applied in file order and each replaces every occurrence; with a
                    // line "02Feb", "17.Feb2017" becomes "17.02.2017".
                    foreach (UmsetzDatum d in strArrUmsDatum)
                    {
                        str = str.Replace(d.sMonatsName, d.sMM + ".");
                    }
                }
            }
            // Removes the doubled dot left when the source had a dot after the month name, e.g.
            // "17.Feb.2017" gives "17.02..2017" and then "17.02.2017".
            return str.Replace("..", ".");
        }

        public string UmsDatum2(string zeile, string DEF_SYNC)
        {
            // Reloads the table from disk on every call and overwrites the instance table used by
            // later UmsDatum3 calls.
            strArrUmsDatum = ReadDatumsTxt(DEF_SYNC + "\\datums.txt");
            return UmsDatum3(zeile);
        }
        

        private bool bIsDateLegal(string d)
        {
            // The parts are read as day, month and year; a count other than three, a non-numeric
            // part or an out-of-range value such as "31.02.2017" gives false.
            string[] arrDate = d.Split(new char[] { '.' });
            if (arrDate.Length != 3)
                return false;

            try
            {
                DateTime dateVal = new DateTime(Convert.ToUInt16(arrDate[2]),
                    Convert.ToUInt16(arrDate[1]),
                    Convert.ToUInt16(arrDate[0]));
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lines searched by FindBetrag and CheckUst; they must be set before either method is
        /// called.
        /// </summary>
        private string[] sZeilen = null;

        /// <summary>
        /// Erwartet Eingabeuy in der Form:   20 00 0020 0001 0001 003721 00.200021  1 9 00    wenn i.O.
        /// oder:   20 00 0030 0001 0001 002304
        /// </summary>
        private static double sPrzToDouble(string sPrz)
        {
            char[] sNdx = new char[sPrz.Length];
            int igndx = 0;

            // Dots become commas and 'O' becomes '0', and all else but digits and commas is
            // dropped, so "1 9 %" gives "19" and "7,00 %" gives "7,00".
            foreach (char cz0 in sPrz.ToCharArray())
            {
                char cz = cz0;

                switch (cz0)
                {
                    case '.': cz = ','; break;
                    case 'O': cz = '0'; break;  // OCR-Lesefehler
                }

                if (char.IsDigit(cz) || cz == ',')
                {
                    sNdx[igndx] = cz;
                    igndx++;
                }
            }

            // Parsed with the current culture, so the comma is read as the decimal separator only
            // under a culture such as de-DE.
            double dZahl = Convert.ToDouble(new string(sNdx));
            return dZahl;
        }

        private bool FindBetrag(double dfBetrag)
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("de-DE");
            // Formats in German style with two decimals, e.g. 20 gives "20,00" and 1234.5 gives
            // "1.234,50".
            string sBetrag = dfBetrag.ToString("N02", cultureInfo);
            return FindBetrag(sBetrag);
        }

        private bool FindBetrag(string sBetrag)
        {
            string sBetrag2 = sBetrag.Replace(".", "\\.").Trim();
            // "1.234,50" becomes the pattern \s1\.234[ ]?,[ ]?50\s, which allows one space on
            // either side of the comma but needs whitespace before and after the amount.
            sBetrag2 = "[\\s]" + sBetrag2.Replace(",", "[ ]?,[ ]?") + "[\\s]";

            Regex r = new Regex(sBetrag2);
            Match m = null;
            foreach (string zeile in sZeilen)
            {
                m = r.Match(zeile);
                if (m.Success && m.Value.Length > 2)
                {
                    return true;  // "Betrag-Wert gefunden";
                }
            }
            return false;
        }

        private bool CheckUst(string sBrutto)
        {
            string regexMatchUST = @"(1|' ')( )?(6|7|9)( ){0,}(| |\,|.)?( ){0,}(00|\,00|\,0)?( ){0,}[%]";
            Regex r = new Regex(regexMatchUST);
            Match m = null;
            foreach (string zeile in sZeilen)
            {
                m = r.Match(zeile);
                if (m.Success && m.Value.Length > 2)
                {
                    // Example: a line with "19 %" and gross "23,80" gives 23.8 / 1.19 = 20.0, so
                    // "20,00" is searched for.
                    double dUst = sPrzToDouble(m.Value);
                    double dfBrutto = Convert.ToDouble(sBrutto);
                    double dfNetto = dfBrutto / (1 + (dUst / 100));
                    // Returns on the first percentage whose net amount is found; otherwise the
                    // scan continues with the next lines.
                    if (FindBetrag(dfNetto))
                        return true;
                }
            }

            return false;
        }

        private static string KonvertOCRZahl(string szStr)
        {
            char[] szSrc = szStr.ToCharArray();
            // One extra slot for the terminator; each input character yields at most one output
            // character, except a '-' after ',', which yields two while the ',' yields none, so n
            // stays in bounds.
            char[] szDst = new char[(szStr.Length + 1)];
            int i;
            int n = 0;
            int g = 0;

            for (i = 0; i < szSrc.Length; i++)
            {
                switch (szStr[i])
                {
                    case '0':
                    case '1':
                    case '2':

                    case '3':
                    case '4':
                    case '5':

                    case '6':
                    case '7':
                    case '8':

                    case '9':
                        szDst[n] = szStr[i];
                        n++;
                        break;

                    case '$':
                        szDst[n] = '9';
                        n++;
                        break;

                    case 'B':
                    case 'ß':
                        szDst[n] = '8';
                        n++;
                        break;

                    case 'i':
                    case 'l':
                    case '|':
                        szDst[n] = '1';
                        n++;
                        break;

                    // A dash after a comma stands for zero cents, e.g. "12,-" gives "1200"; any
                    // other dash is dropped.
                    case '-':
                        if (i > 0)
                        {
                            if (szStr[i - 1] == ',')
                            {
                                szDst[n] = '0';
                                n++;
                                szDst[n] = '0';
                                n++;
                            }
                        }
                        break;

                    case 'O':
                    case 'Q':
                    case 'o':
                    case 'Ö':
                    case 'Ø':
                        szDst[n] = '0';
                        n++;
                        break;

                    case ' ':
                    case ',':
                    case '.':
                    case '€':
                        break;

                    default:
                        g++;
                        break;
                }
            }

            // Any character outside the listed ones makes the whole result empty.
            if (g > 0)
                return "";

            // The returned string keeps the '\0' and the zero characters after it; FmtBetrag finds
            // the digit count with IndexOf('\0').
            szDst[n] = '\0';
            return new string(szDst);
        }

        private static string FmtBetrag(string sBetrag)
        {
            char[] cg = sBetrag.ToCharArray();
            int l = sBetrag.Length;
            // Cuts trailing non-digits such as " €"; index 0 is not examined.
            for (int i = l; i > 1; i--)
            {
                if ((cg[i - 1] >= '0') && (cg[i - 1] <= '9'))
                {
                    Array.Resize(ref cg, i);
                    l = cg.Length;
                    break;
                }
            }

            // Leading non-digits become spaces, which KonvertOCRZahl then drops.
            for (int i = 0; i < cg.Length; i++)
            {
                if ((cg[i] >= '0') && (cg[i] <= '9'))
                    break;

                cg[i] = ' ';
            }

            int n1cent = 0;
            // Counts the characters after the last ',' or '.', i.e. the decimal digits.
            for (int i = l - 1; i > 0; i--)
            {
                if ((cg[i] == ',') || (cg[i] == '.'))
                    break;
                n1cent++;
            }

            string sTmp;
            switch (n1cent)
            {
                // A single decimal is padded, e.g. "12,5" becomes "12,50".
                case 1:
                    sTmp = new string(cg) + "0";
                    break;
                default:
                    sTmp = new string(cg);
                    break;
            }
            cg = KonvertOCRZahl(sTmp).ToCharArray();

            // An empty result from KonvertOCRZahl has no '\0', so the amount is rejected.
            l = Array.IndexOf(cg, '\0');
            if (l < 0)
                return "";
            Array.Resize(ref cg, l + 2);
            // Shifts the last digits right to open a slot for the comma, e.g. "1.234,56 €" becomes
            // digits "123456", l = 6, comma at index 4, result "1234,56".
            for (int i = l; i >= Math.Max(0, l - 3); i--)
            {
                cg[i + 1] = cg[i];
            }
            cg[Math.Max(0, l - 2)] = ',';

            // Amounts below one cent, including zero, count as not recognized.
            if (Txt2DM(new string(cg)) < 0.01)
                return "";

            return new string(cg);
        }
    }
}
