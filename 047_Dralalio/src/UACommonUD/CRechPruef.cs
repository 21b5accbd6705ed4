/*
 * Checks a scanned invoice against bookkeeping data and writes the outcome as flags into the
 * document's index. The constructor loads the index of one document, the text-recognition files
 * named by path, and, when the index names an account, the matching supplier row; these form the
 * shared state every check reads. Each check method appends PRUEFSTATUS values to Ergebnis, and
 * callers read Ergebnis rather than the return values. A Setze method then resets the SYS_RP_
 * fields and turns Ergebnis into "0"/"1" flags. AutoPruef runs the whole sequence, picks the Setze
 * variant from the supplier settings or the amount, and saves the index.
 */
using System; 
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Data.Odbc;
using System.Timers; 

using Dralalio.UACommon; 
using Dralalio.UACommon.ExtendedDocIndex;
using UACommon;
using UAManagement.Helpers;
using UAManagement.Context;
using Microsoft.VisualBasic;

namespace Dralalio.UACommonUD
{
    public class CRechPruef
    {
        /// <summary>
        /// System context passed in at construction; its connection string and directory settings
        /// are used by the database queries and the VAT rate lookup.
        /// </summary>
        private UAManagement.Context.CBaseSystemContext _bsc = null;

        /// <summary>
        /// Selects which index field names are read (for example "Belegdatum" instead of "Datum"
        /// for FIBU2) and filters the supplier and client queries.
        /// </summary>
        private Dralalio.Context.FIBU _SysFibu;
        private int _nMandNr = -1;
        private int _nKanzlei = 0;
        private int _nBetriebNr = 1;
        /// <summary>
        /// Text information of every recognition file that existed at construction time; files that
        /// were missing are not represented here.
        /// </summary>
        private UATextInfo[] TiArr = null;

        /// <summary>
        /// Set only by the constructor (to 0) and by Setze_BUZeitraum; the checks take the period
        /// as parameters instead.
        /// </summary>
        private int nBuchMonat;
        private int nBuchJahr;

        /// <summary>
        /// Document index loaded in the constructor; the checks read fields from it and the Setze
        /// methods and AutoPruef write the SYS_RP_ result fields back into it.
        /// </summary>
        private SysDocIndex idx;

        /// <summary>
        /// Result of loading the index collection; when false, most checks return early without
        /// comparing anything.
        /// </summary>
        private bool bHasRd;
        /// <summary>
        /// True once at least one supplier row was read for the index's account number; the sender
        /// check and the invoice-type choice in AutoPruef depend on it.
        /// </summary>
        private bool bHasLief;

        // Lieferanten
        private string strLiefOrt;
        private string strLiefPlz;
        private string strLiefStrasse;
        private string strLiefPostfach;
        private string strLiefUstId;
        private string strLiefStNr;

        /// <summary>
        /// Alternative client address stored with the supplier, accepted by Pruefe_Anschschrift in
        /// addition to the MANDANTEN address.
        /// </summary>
        private string strLiefMandOrt;
        private string strLiefMandPlz;
        private string strLiefMandStrasse;
        private string strLiefMandPostfach;

        /// <summary>
        /// Tax number taken from the index, compared with strLiefStNr in Pruefe_UStIdRnR.
        /// </summary>
        private string strIdxStNr;
        /// <summary>
        /// Invoice-number pattern for Prufe_BelegNr, where '#' stands for a digit and '?' for a
        /// letter or digit.
        /// </summary>
        private string strRNRMuster;
        private string strLiefDatum;

        /// <summary>
        /// Supplier flags from MND_EU and MND_13b; a value of 1 makes AutoPruef choose the EU or
        /// 13b flag mapping, and anything non-numeric parses to 0.
        /// </summary>
        private int nMndEU = 0;
        private int nMnd13b = 0;

        /// <summary>
        /// Collects every status produced by the checks in call order; it is created once in the
        /// constructor and never cleared, so repeated runs on the same instance append to it.
        /// </summary>
        public List<PRUEFSTATUS> Ergebnis = null;

        public SysDocIndex UAIndex
        {
            get
            {
                return idx;
            }
        }

        public bool BHasLieferant
        {
            get
            {
                return bHasLief;
            }
        }

        public int IstEUMandant
        {
            get
            {
                return nMndEU;
            }
        }
        public int Ist13bMandant
        {
            get
            {
                return nMnd13b;
            }
        }

        /// <summary>
        /// Sucht in szZeile alle Zahlen von (nZahl - nMinus) bis (nZahl + nPlus)
        /// true wenn eine Uebereinstimmung gefunden wurde
        /// </summary>
        /// <param name="szZeile"></param>
        /// <param name="nZahl"></param>
        /// <param name="nPlus"></param>
        /// <param name="nMinus"></param>
        /// <returns></returns>
        private bool bSuchePlusMinus(string szZeile, long nZahl, long nPlus, long nMinus)
        {
            // Tries every whole number from nZahl - nMinus to nZahl + nPlus as a substring of
            // szZeile. Example: nZahl 1900 with plus and minus 1 tests "1899", "1900" and "1901",
            // and because Contains is used, "11900" also matches "1900".
            for (long nS = nZahl - nMinus; nS <= nZahl + nPlus; nS++)
            {
                if (szZeile.Contains(nS.ToString()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// szHeftId identifies the document whose index is loaded; StrArrS2d holds paths of
        /// recognition files. The remaining parameters narrow the supplier query to one client,
        /// bookkeeping system, business and office.
        /// </summary>
        public CRechPruef(string szHeftId, string[] StrArrS2d, CBaseSystemContext bsc, Dralalio.Context.FIBU SysFibu, int nMandNr, int nKanzlei, int nBetriebNr)
        {
            this._bsc = bsc;
            this._nMandNr = nMandNr;
            this._nKanzlei = nKanzlei;
            this._nBetriebNr = nBetriebNr;
            this._SysFibu = SysFibu;

            this.nBuchMonat = 0;
            this.nBuchJahr = 0;

            // Only one of the many boolean options is switched on; Load reports whether index data
            // exists and its result gates every check.
            CapIndexCollection aIC = new CapIndexCollection(bsc, szHeftId, false, false, false, false, false, true, false, false, false, false, false, false, false, false);
            bHasRd = aIC.Load();
            this.idx = aIC.DocIndex;

            Ergebnis = new List<PRUEFSTATUS>();

            // 1. Vorbelegung der Arrays
            List<UATextInfo> tiLi = new List<UATextInfo>();
            UATextInfo nextTi = null;
            // Paths that do not exist are skipped, so TiArr can be shorter than StrArrS2d or
            // empty, in which case the text searches find nothing.
            foreach (string s in StrArrS2d)
            {
                nextTi = new UATextInfo();
                if (File.Exists(s))
                {
                    nextTi.Lade(s);
                    tiLi.Add(nextTi);
                }
            }
            TiArr = tiLi.ToArray();

            strIdxStNr = idx.GetIndexField("STEUERNR");
            strLiefDatum = idx.GetIndexField("LIEFDATUM");

            // 1. Vorbelegung der Lieferanten
            string kontoNr = idx.GetIndexField("Konto");
         
            nMndEU = 0;
            nMnd13b = 0;

            // The supplier number goes in as an ODBC positional "?" parameter, while client,
            // system, business and office are formatted in as integers.
            string szSQL = string.Format("SELECT ORT, PLZ, STRASSE, POSTFACH, U_ST_ID, STEUERNR, MND_ORT, MND_PLZ, MND_STRASSE, MND_POSTFACH, MND_RNR_MUSTER, MND_EU, MND_13b FROM LIEFERANTEN WHERE NR = ? AND (SA = 2 OR SA = 0) AND MANDNR={0} AND FIBU={1} AND BETRIEBNR={2} AND KANZLEI={3}",
                    _nMandNr, (int)this._SysFibu, this._nBetriebNr, this._nKanzlei);

            bHasLief = false;
            // Without an account number in the index no query runs and bHasLief stays false.
            if (!String.IsNullOrEmpty(kontoNr))
            {
                try
                {
                    using (OdbcConnection aConn = new OdbcConnection( bsc.ConContext.ConnStrUD ))
                    {
                    aConn.Open();
                    OdbcCommand aCmd = new OdbcCommand(szSQL, aConn);
                    long nKontoNr;
                    // A numeric account is bound as a long so it compares as a number; otherwise
                    // the raw text is bound.
                    if (long.TryParse(kontoNr, out nKontoNr)) aCmd.Parameters.AddWithValue("@NR", nKontoNr);
                    else aCmd.Parameters.AddWithValue("@NR", kontoNr);
                    OdbcDataReader aDataReader = aCmd.ExecuteReader();
                    int nM = 0;
                    // If several rows match, each overwrites the previous one, so the last row
                    // read supplies all supplier fields.
                    while (aDataReader.Read())
                    {
                        bHasLief = true;
                        strLiefOrt = aDataReader["ORT"].ToString();
                        strLiefPlz = aDataReader["PLZ"].ToString();
                        strLiefStrasse = aDataReader["STRASSE"].ToString();
                        strLiefPostfach = aDataReader["POSTFACH"].ToString();
                        strLiefUstId = aDataReader["U_ST_ID"].ToString();
                        strLiefStNr = aDataReader["STEUERNR"].ToString();
                        strLiefMandOrt = aDataReader["MND_ORT"].ToString();
                        strLiefMandPlz = aDataReader["MND_PLZ"].ToString();
                        strLiefMandStrasse = aDataReader["MND_STRASSE"].ToString();
                        strLiefMandPostfach = aDataReader["MND_POSTFACH"].ToString();
                        strRNRMuster = aDataReader["MND_RNR_MUSTER"].ToString();
                        // int.TryParse leaves 0 when the column is empty or not a number, so such
                        // suppliers count as neither EU nor 13b.
                        nM = 0; int.TryParse(aDataReader["MND_EU"].ToString(), out nM);
                        nMndEU = nM;
                        int.TryParse(aDataReader["MND_13b"].ToString(), out nM);
                        nMnd13b = nM;
                    }
                    aDataReader.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stores a booking month and year on the instance; AutoPruef instead passes its own parsed
        /// period directly to Pruefe_Datum.
        /// </summary>
        public void Setze_BUZeitraum(int nMonat, int nJahr)
        {
            nBuchMonat = nMonat;
            nBuchJahr = nJahr;
        }

        /// <summary>
        /// Normalises a date string to the zero-padded "YYYY-MM-DD" form, or returns null for any
        /// other layout, including an empty string. Accepted inputs are already-normalised dates,
        /// "DD.MM.YY" or "DD.MM.YYYY", and eight digits as "YYYYMMDD". Non-digit parts in the
        /// dotted form make Convert.ToInt16 throw.
        /// </summary>
        public static string KonvDate2Int( string sExternDate)
        {
            string strDate = null;
            char[] chDate = sExternDate.ToCharArray();
            if (chDate.Length == 10 && chDate[4] == '-' && chDate[7] == '-')
            {
                // gleiches Format wie ex Datenbank -> Rueckgabe nur sExternDate
                strDate = sExternDate;
            }
            else if ((chDate.Length == 10 || chDate.Length == 8) && chDate[2] == '.' && chDate[5] == '.')
            {
                chDate[2] = chDate[5] = '\0';
                Int16 nDay = Convert.ToInt16(sExternDate.Substring(0, 2));
                Int16 nMonth = Convert.ToInt16(sExternDate.Substring(3, 2));
                Int16 nYear = Convert.ToInt16(sExternDate.Substring(6));

                // Two-digit years from 31 to 99 get 1900 added and 0 to 30 get 2000 added, so 45
                // becomes 1945 and 12 becomes 2012; four-digit years pass unchanged.
                if( nYear < 100 && nYear > 30)
                {
                    nYear += 1900;
                }
                if( nYear <= 30)
                {
                    nYear += 2000;
                }

                strDate = nYear.ToString("0000") + "-" +
                          nMonth.ToString("00") + "-" +
                          nDay.ToString("00");
            }
            else if (chDate.Length == 8 && Int32.TryParse(sExternDate, out int nByte2Int))
            {
                // YYYYMMDD
                Int16 nDay = Convert.ToInt16(sExternDate.Substring(6));
                Int16 nMonth = Convert.ToInt16(sExternDate.Substring(4, 2));
                Int16 nYear = Convert.ToInt16(sExternDate.Substring(0, 4));

                strDate = nYear.ToString("0000") + "-" +
                          nMonth.ToString("00") + "-" +
                          nDay.ToString("00");
            }
            else
            {
                return null;
            }

            return strDate;
        }

        /// <summary>
        /// Checks the document date of the index: too short, not convertible, later than today, or
        /// outside the booking period given by nMonat and nJahr. Statuses go to Ergebnis; the
        /// return value is KEINE_DATEN in every path.
        /// </summary>
        public PRUEFSTATUS Pruefe_Datum(int nMonat, int nJahr)
        {
            if (!bHasRd) return PRUEFSTATUS.KEINE_DATEN;

            DateTime curTime = DateTime.Now;
            // Today's date in the same zero-padded form as KonvDate2Int output, so an ordinal
            // string comparison orders the two dates correctly.
            string szCurTime = curTime.Year.ToString("0000") + "-" + 
                               curTime.Month.ToString("00") + "-" + 
                               curTime.Day.ToString("00");

            string szDatum = "Datum";
            if (_SysFibu==Dralalio.Context.FIBU.FIBU2) szDatum = "Belegdatum";

            // A value under six characters is flagged but still goes through conversion, so
            // DATE_FALSE can be followed by further date statuses in Ergebnis.
            if (idx.GetIndexField(szDatum).Length < 6)
            {
                Ergebnis.Add(PRUEFSTATUS.DATE_FALSE);
            }

            string strDatum = KonvDate2Int( idx.GetIndexField(szDatum));
            // An unconvertible date is counted as outside the booking period and ends the check
            // without the period comparison.
            if (strDatum == null)
            {
                Ergebnis.Add(PRUEFSTATUS.DATE_NOT_IN_BU );
                return PRUEFSTATUS.KEINE_DATEN;
            }

            if (string.CompareOrdinal(strDatum, szCurTime) > 0)
            {
                Ergebnis.Add(PRUEFSTATUS.DATE_GREATER_CURDAY);
            }

            // The period is checked only for a positive month and a year after 2000; otherwise the
            // date is accepted as inside the period.
            if (nMonat > 0 && nJahr > 2000)
            {
                string strBPrape = nMonat.ToString("00") + "." + nJahr.ToString("0000");
                // Auch mit zweistelligem Jahr
                string strBPr2J = "." + nMonat.ToString("00") + "." + (nJahr - 2000).ToString("00");
                // After this statement strBPrape and strBPrape2 both hold the "YYYY-MM-" prefix,
                // for example "2023-04-" for month 4 of 2023, so a normalised date of that month
                // matches through Contains or StartsWith.
                string strBPrape2 = strBPrape = nJahr.ToString("0000") + "-" + nMonat.ToString("00") + "-";
                string strIndexData = strDatum;
                if (strIndexData.Contains(strBPrape)
                    || strIndexData.Contains(strBPr2J)
                    || strIndexData.StartsWith(strBPrape2))
                {
                    Ergebnis.Add(PRUEFSTATUS.DATE_OK);
                }
                else
                {
                    Ergebnis.Add(PRUEFSTATUS.DATE_NOT_IN_BU);
                }
            }
            else
            {
                Ergebnis.Add(PRUEFSTATUS.DATE_OK);
            }

            return PRUEFSTATUS.KEINE_DATEN;
        }
        /// <summary>
        /// Checks that the invoice text mentions tax or net, and that both the tax and net parts of
        /// the indexed gross amount appear somewhere in the recognised lines. The gross amount
        /// comes from "Brutto" under FIBU2 and from "Umsatz" otherwise.
        /// </summary>
        public PRUEFSTATUS Pruefe_Umsatz()
        {
            string bStr;
            if (_SysFibu == Dralalio.Context.FIBU.FIBU2) bStr = idx.GetIndexField("Brutto");
            else bStr = idx.GetIndexField("Umsatz");

            if (!bHasRd) return PRUEFSTATUS.KEINE_DATEN;
            else if (bStr.Length < 1)
            {
                Ergebnis.Add(PRUEFSTATUS.SUMME_FEHLT);
                return PRUEFSTATUS.KEINE_DATEN;
            }

            float a = 0f; float b = 0f; float c = 0f; float d = 0f;
            bool bStDa = false;     // Steuer
            bool bSumDa = false;    // Summe
            // The || short-circuits, so once a keyword was found on any page no further GetRect
            // calls are made for that group.
            foreach (UATextInfo uti in TiArr)
            {
                if (uti.S2d != null)
                {
                    // MW[-St]
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "MWST", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Mwst", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Mehrwertsteuer", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "MEHRWERTSTEUER", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Umsatzsteuer", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Ausgangssteuer", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "AUSGANGSSTEUER", out a, out b, out c, out d);
                    bStDa = bStDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Mwst", out a, out b, out c, out d);

                    // Brutto-Netto
                    bSumDa = bSumDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "Netto", out a, out b, out c, out d);
                    bSumDa = bSumDa || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "NETTO", out a, out b, out c, out d);
                }
            }

            // fehlendes Mehrwertsteuer ist OK
            if (bStDa | bSumDa) Ergebnis.Add(PRUEFSTATUS.UST_AUFST_OK);
            else Ergebnis.Add(PRUEFSTATUS.UST_AUFST_NOK);

            bool bRecOK = false;
            bool bUstOK = false;

            StringBuilder sbI = new StringBuilder(bStr.Length);
            // All non-digit characters are dropped, so "1.190,00" becomes 119000, which is the
            // amount in cents.
            foreach (char ch in bStr)
            {
                if (Char.IsDigit(ch))
                {
                    sbI.Append(ch);
                }
            }
            sbI.Append('\0');
            Int64 nTemp = Convert.ToInt64(sbI.ToString());

            List<Int64> nCentRecht = new List<long>();
            List<Int64> nCentUst = new List<long>();

            // Each rate from CHelpFunctions.GetMwstList is treated as a percentage. The divisor 1
            // + 100/rate splits gross into tax: with 19 and 11900 cents the divisor is about
            // 6.263, giving 1900 cents tax in nCentRecht and 10000 cents net in nCentUst.
            foreach (double fMwst in CHelpFunctions.GetMwstList( _bsc.Dirs.DEF_SYNC  ))
            {
                // The cast truncates, so a result just below a whole cent loses one cent; the ±1
                // window passed to bSuchePlusMinus below still matches such values.
                Int64 tipRecht = (Int64)((float)nTemp / ((1.0f) + (1.0f / (fMwst/100))));
                nCentRecht.Add(tipRecht);
                nCentUst.Add(nTemp - tipRecht);
            }

            bUstOK = false;
            bRecOK = false;

            foreach (UATextInfo uti in TiArr)
            {
                if (uti.LinesArr != null)
                {
                    foreach (string szZ in uti.LinesArr)
                    {
                        char[] chL = new char[szZ.Length];
                        int i = 0;
                        // Keeping only letters, digits and spaces turns a printed "19,00" into
                        // "1900", so the line can be compared with the cent values computed above.
                        foreach (char ch in szZ)
                        {
                            if (ch == ' ' || char.IsLetterOrDigit(ch))
                            {
                                chL[i++] = ch; 
                            }
                        }

                        string sNZ = new string(chL, 0, i);

                        foreach (Int64 tl in nCentRecht)
                        {
                            // A match against the tax amounts sets bUstOK and a match against the
                            // net amounts sets bRecOK; both may come from different lines or
                            // pages.
                            if( bSuchePlusMinus(sNZ, tl, 1, 1) )
                            {
                                bUstOK = true;
                            }
                        }

                        foreach (Int64 tl in nCentUst)
                        {
                            if (bSuchePlusMinus(sNZ, tl, 1, 1))
                            {
                                bRecOK = true;
                            }
                        }
                        // The search stops as soon as both amounts have been seen.
                        if (bUstOK & bRecOK)
                        {
                            break;
                        }
                    }
                }
                if (bUstOK & bRecOK)
                {
                    break;
                }
            }
            if (bUstOK & bRecOK) Ergebnis.Add(PRUEFSTATUS.UST_RECH_OK);
            else Ergebnis.Add(PRUEFSTATUS.UST_RECH_NOK);

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Checks that the client's own address appears on the first recognised page that has
        /// search data. The client row from MANDANTEN, and the alternative client address stored
        /// with the supplier, are both accepted.
        /// </summary>
        public PRUEFSTATUS Pruefe_Anschschrift()
        {
            if (!bHasRd) return PRUEFSTATUS.KEINE_DATEN;

            float nx1 = 0.0f, nx2 = 0.0f, nx3 = 0.0f, nx4 = 0.0f;

            bool a_str = false, a_ort = false, a_plz = false, a_pf = false;

            CS2DSearch s2d = null;
            // Only the first page with search data is searched; without one, no status is added
            // and the address flag keeps its reset value.
            foreach (UATextInfo uti in TiArr)
            {
                if (uti.S2d != null)
                {
                    s2d = uti.S2d;
                    break;
                }
            }
            if (s2d == null)
            {
                return PRUEFSTATUS.KEINE_DATEN;
            }

            string szSQL = string.Format("SELECT STRASSE,ORT, PLZ, POSTFACH FROM MANDANTEN WHERE MANDANTENNR={0} AND FIBU={1} AND KANZLEI={2}",
                    _nMandNr, (int)_SysFibu, _nKanzlei);

            try
            {
                using (OdbcConnection aConn = new OdbcConnection(_bsc.ConContext.ConnStrUD))
                {
                aConn.Open();
                OdbcCommand aCmd = new OdbcCommand(szSQL, aConn);
                OdbcDataReader aDataReader = aCmd.ExecuteReader();
                // Only the first client row is used; strLiefOrt and strLiefPlz are replaced by the
                // client's values here and stay replaced afterwards.
                if (aDataReader.Read())
                {
                    strLiefOrt = aDataReader["ORT"].ToString();
                    strLiefPlz = aDataReader["PLZ"].ToString();
                    // Every address part is searched with the region arguments 0, 0, 1, 0.4, while
                    // the sender check uses 0, 0, 1, 1; empty database values count as not found.
                    a_str = !String.IsNullOrEmpty(aDataReader["STRASSE"].ToString()) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, aDataReader["STRASSE"].ToString(), out nx1, out nx2, out nx3, out nx4);
                    a_ort = !String.IsNullOrEmpty(strLiefOrt) && s2d.GetRect( 0f, 0.0f, 1f, 0.4f, strLiefOrt, out nx1, out nx2, out nx3, out nx4);
                    a_plz = !String.IsNullOrEmpty(aDataReader["PLZ"].ToString()) && s2d.GetRect( 0f, 0.0f, 1f, 0.4f, aDataReader["PLZ"].ToString(), out nx1, out nx2, out nx3, out nx4);
                    a_pf = !String.IsNullOrEmpty(aDataReader["POSTFACH"].ToString()) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, aDataReader["POSTFACH"].ToString(), out nx1, out nx2, out nx3, out nx4);

                    if (bHasLief)
                    {
                        a_str = a_str || (!String.IsNullOrEmpty(strLiefMandStrasse) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, strLiefMandStrasse, out nx1, out nx2, out nx3, out nx4));
                        a_ort = a_ort || (!String.IsNullOrEmpty(strLiefMandOrt) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, strLiefMandOrt, out nx1, out nx2, out nx3, out nx4));
                        a_plz = a_plz || (!String.IsNullOrEmpty(strLiefMandPlz) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, strLiefMandPlz, out nx1, out nx2, out nx3, out nx4));
                        a_pf = a_pf || (!String.IsNullOrEmpty(strLiefMandPostfach) && s2d.GetRect(0f, 0.0f, 1f, 0.4f, strLiefMandPostfach, out nx1, out nx2, out nx3, out nx4));
                    }
                }
                aDataReader.Close();
                }
            }
            catch
            {
                // A database failure ends the check with no status, so SYS_RP_2A stays at its
                // reset value of "0".
                return PRUEFSTATUS.KEINE_DATEN;
            }

            // The address counts as complete when a street or PO box and a postcode or town were
            // found. Otherwise each missing half adds its own status.
            if ((a_str||a_pf) && (a_plz||a_ort))
            {
                Ergebnis.Add(PRUEFSTATUS.ADR_OK); 
            }
            else
            {
                if (!(a_plz || a_ort))
                {
                    Ergebnis.Add(PRUEFSTATUS.ADR_KEIN_ORT);
                }
                if (!(a_str || a_pf))
                {
                    Ergebnis.Add(PRUEFSTATUS.ADR_KEINE_STARSSE);
                }
            }

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Checks that the supplier's address appears anywhere on the first page with search data.
        /// Missing index data or a missing supplier is treated as both halves of the address
        /// missing.
        /// </summary>
        public PRUEFSTATUS Pruefe_Absender()
        {
            if (!bHasRd)
            {
                Ergebnis.Add(PRUEFSTATUS.ABS_KEIN_ORT);
                Ergebnis.Add(PRUEFSTATUS.ABS_KEINE_STARSSE);
                return PRUEFSTATUS.KEINE_DATEN;
            }
            if (!bHasLief)
            {
                Ergebnis.Add(PRUEFSTATUS.ABS_KEIN_ORT);
                Ergebnis.Add(PRUEFSTATUS.ABS_KEINE_STARSSE);
                return PRUEFSTATUS.KEINE_DATEN;
            }

            CS2DSearch s2d = null;
            foreach (UATextInfo uti in TiArr)
            {
                if (uti.S2d != null)
                {
                    s2d = uti.S2d;
                    break;
                }
            }
            if (s2d == null)
            {
                return PRUEFSTATUS.KEINE_DATEN;
            }

            float nx1 = 0.0f, nx2 = 0.0f, nx3 = 0.0f, nx4 = 0.0f;
            bool a_str = false, a_ort = false, a_plz = false, a_pf = false;

            // These values come from the supplier row unless Pruefe_Anschschrift already ran and
            // replaced strLiefOrt and strLiefPlz with the client's values.
            a_str = s2d.GetRect(0f, 0.0f, 1f, 1f, strLiefStrasse, out nx1, out nx2, out nx3, out nx4);
            a_ort = s2d.GetRect(0f, 0.0f, 1f, 1f, strLiefOrt, out nx1, out nx2, out nx3, out nx4);
            a_plz = s2d.GetRect(0f, 0.0f, 1f, 1f, strLiefPlz, out nx1, out nx2, out nx3, out nx4);
            a_pf = s2d.GetRect(0f, 0.0f, 1f, 1f, strLiefPostfach, out nx1, out nx2, out nx3, out nx4);

            if ((a_str||a_pf) && (a_plz || a_ort))
            {
                Ergebnis.Add(PRUEFSTATUS.ABS_OK);
            }
            else
            {
                if (!(a_plz || a_ort))
                {
                    Ergebnis.Add(PRUEFSTATUS.ABS_KEIN_ORT);
                }
                if (!(a_str || a_pf))
                {
                    Ergebnis.Add(PRUEFSTATUS.ABS_KEINE_STARSSE);
                }
            }

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Passes when the index has a "U.St.Id" value or when the index tax number is non-empty
        /// and equals the supplier's tax number. Without a supplier row, strLiefStNr is null and
        /// only the first condition can succeed.
        /// </summary>
        public PRUEFSTATUS Pruefe_UStIdRnR()
        {
            if (!bHasRd) return PRUEFSTATUS.KEINE_DATEN;

            // bei einer Einzelrechnung natuerlich kein RND angegeben, somit auch zutreffend
            bool a = !String.IsNullOrEmpty( this.idx.GetIndexField("U.St.Id")) || (!String.IsNullOrEmpty(strIdxStNr) && strIdxStNr == this.strLiefStNr);
            if (a) Ergebnis.Add(PRUEFSTATUS.USTIDRNR_OK);
            else Ergebnis.Add(PRUEFSTATUS.USTIDRNR_NOK);

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Passes only when the index had a non-empty LIEFDATUM at construction time; the value
        /// itself is not validated.
        /// </summary>
        public PRUEFSTATUS Pruefe_LeistZeitraum()
        {
            if (!bHasRd) return PRUEFSTATUS.KEINE_DATEN;

            // auf jeden Fall vorhanden, ob und was eingestellt ist erkennt man mit den Farben
            bool a = !String.IsNullOrEmpty(strLiefDatum);
            if (a) Ergebnis.Add(PRUEFSTATUS.LIEF_DATUM_OK);
            else Ergebnis.Add(PRUEFSTATUS.LIEF_DATUM_NOK);

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Checks that an invoice number exists in the index ("Beleg/2" under FIBU2, "Belegfeld 1"
        /// otherwise) and, if the supplier has one, that it fits the pattern. Missing index data
        /// records RNR_FEHLT and returns it.
        /// </summary>
        public PRUEFSTATUS Prufe_BelegNr()
        {
            if (!bHasRd)
            {
                Ergebnis.Add( PRUEFSTATUS.RNR_FEHLT );
                return PRUEFSTATUS.RNR_FEHLT;
            }

            string bStr;
            if (_SysFibu == Dralalio.Context.FIBU.FIBU2) bStr = idx.GetIndexField("Beleg/2");
            else bStr = idx.GetIndexField("Belegfeld 1");
            if (!string.IsNullOrEmpty(bStr))
            {
                // nun die Musterueberpruefung
                if (!string.IsNullOrEmpty(strRNRMuster))
                {
                    bool bOk = true;
                    // Only the overlapping length is compared, so length differences are not
                    // detected. Pattern "RE-####" accepts "RE-0042" and also "RE-00421", but
                    // rejects "RE-00A2" because 'A' is not a digit.
                    int nMin = Math.Min(strRNRMuster.Length, bStr.Length);
                    for (int i = 0; i < nMin; i++)
                    {
                        // A position fails only if the characters differ and the pattern character
                        // is neither '#' facing a digit 0 to 9 nor '?' facing a letter or digit.
                        if (strRNRMuster[i] != bStr[i]
                            && ((strRNRMuster[i] != '#'
                                || bStr[i] < '0' || bStr[i] > '9')
                            && (strRNRMuster[i] != '?'
                                || !Char.IsLetterOrDigit(bStr[i]))))
                        {
                            bOk = false;
                            break;
                        }
                    }
                    if (bOk)
                    {
                        Ergebnis.Add(PRUEFSTATUS.RNR_OK);
                    }
                    else
                    {
                        Ergebnis.Add(PRUEFSTATUS.RNR_MUSTER_FALSCH);
                    }
                }
                else
                {
                    Ergebnis.Add(PRUEFSTATUS.RNR_OK);
                }
            }
            else
            {
                Ergebnis.Add(PRUEFSTATUS.RNR_FEHLT);
            }

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Searches every page with search data for the spellings of a 13 UStG reference and
        /// records whether one was found. Missing index data records the reference as missing.
        /// </summary>
        public PRUEFSTATUS Pruefe_13b()
        {
            if (!bHasRd)
            {
                Ergebnis.Add(PRUEFSTATUS.HINW_13B_FEHLT);
                return PRUEFSTATUS.HINW_13B_FEHLT;
            }

            float a = 0f; float b = 0f; float c = 0f; float d = 0f;
            bool bFound = false;

            foreach (UATextInfo uti in TiArr)
            {
                if (uti.S2d != null)
                {
                    bFound = bFound || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "13 UStG", out a, out b, out c, out d);
                    bFound = bFound || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "13 U St G", out a, out b, out c, out d);
                    bFound = bFound || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "13 USTG", out a, out b, out c, out d);
                    bFound = bFound || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "13 U ST G", out a, out b, out c, out d);
                    bFound = bFound || uti.S2d.GetRect(0.1f, 0.1f, 0.9f, 0.9f, "13b UstG", out a, out b, out c, out d);
                }
            }

            if (bFound) Ergebnis.Add(PRUEFSTATUS.HINW_13B_DA);
            else Ergebnis.Add(PRUEFSTATUS.HINW_13B_FEHLT);

            return PRUEFSTATUS.KEINE_DATEN;
        }

        /// <summary>
        /// Flag mapping for EU suppliers. It differs from SetzeStd in writing "0" to SYS_RP_8A for
        /// UST_AUFST_NOK and in writing "1" to SYS_RP_8B for UST_RECH_OK and "0" for UST_RECH_NOK.
        /// </summary>
        public void SetzeEU()
        {
            ResetRP();

            // Statuses are applied in list order, so a later status overwrites an earlier one for
            // the same field, for example a later DATE_OK clears a SYS_RP_4A set by DATE_FALSE.
            foreach (PRUEFSTATUS p in Ergebnis)
            {
                switch (p)
                {
                    case PRUEFSTATUS.DATE_OK:
                        idx.SetIndexField("SYS_RP_4A", "0");
                        idx.SetIndexField("SYS_RP_4B", "0");
                        break;
                    case PRUEFSTATUS.DATE_FALSE:
                        idx.SetIndexField("SYS_RP_4A", "1");
                        break;
                    case PRUEFSTATUS.DATE_NOT_IN_BU:
                        idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.DATE_GREATER_CURDAY:
                        idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.ADR_OK: idx.SetIndexField("SYS_RP_2A", "0");
                        break;
                    case PRUEFSTATUS.ADR_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ADR_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ABS_OK: idx.SetIndexField("SYS_RP_1A", "0");
                        break;
                    case PRUEFSTATUS.ABS_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.ABS_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.USTIDRNR_OK: idx.SetIndexField("SYS_RP_3A", "0");
                        break;
                    case PRUEFSTATUS.USTIDRNR_NOK:
                        idx.SetIndexField("SYS_RP_3A", "1");
                        break;
                    case PRUEFSTATUS.RNR_OK:
                        idx.SetIndexField("SYS_RP_5A", "0");
                        idx.SetIndexField("SYS_RP_5B", "0");
                        break;
                    case PRUEFSTATUS.RNR_MUSTER_FALSCH:
                        idx.SetIndexField("SYS_RP_5B", "1");
                        break;
                    case PRUEFSTATUS.RNR_FEHLT:
                        idx.SetIndexField("SYS_RP_5A", "1");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_OK: idx.SetIndexField("SYS_RP_7A", "0");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_NOK:
                        idx.SetIndexField("SYS_RP_7A", "1");
                        break;
                    case PRUEFSTATUS.UST_AUFST_OK: idx.SetIndexField("SYS_RP_8A", "0");
                        break;
                    case PRUEFSTATUS.UST_AUFST_NOK:
                        idx.SetIndexField("SYS_RP_8A", "0");
                        break;
                    case PRUEFSTATUS.UST_RECH_OK: idx.SetIndexField("SYS_RP_8B", "1");
                        break;
                    case PRUEFSTATUS.UST_RECH_NOK:
                        idx.SetIndexField("SYS_RP_8B", "0");
                        break;
                    case PRUEFSTATUS.SUMME_FEHLT:
                        idx.SetIndexField("SYS_RP_8A", "1");
                        idx.SetIndexField("SYS_RP_8B", "1");
                        break;
                }
            }
        }

        /// <summary>
        /// Standard flag mapping: each OK status writes "0" and each failure writes "1" to the
        /// field of its check, with SUMME_FEHLT marking both VAT fields.
        /// </summary>
        public void SetzeStd()
        {
            ResetRP();

            foreach (PRUEFSTATUS p in Ergebnis)
            {
                switch (p)
                {
                    case PRUEFSTATUS.DATE_OK:
                        idx.SetIndexField("SYS_RP_4A", "0");
                        idx.SetIndexField("SYS_RP_4B", "0");
                        break;
                    case PRUEFSTATUS.DATE_FALSE:
                        idx.SetIndexField("SYS_RP_4A", "1");
                        break;
                    case PRUEFSTATUS.DATE_NOT_IN_BU:
                        idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.DATE_GREATER_CURDAY:
                        idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.ADR_OK: idx.SetIndexField("SYS_RP_2A", "0");
                        break;
                    case PRUEFSTATUS.ADR_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ADR_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ABS_OK: idx.SetIndexField("SYS_RP_1A", "0");
                        break;
                    case PRUEFSTATUS.ABS_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.ABS_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.USTIDRNR_OK: idx.SetIndexField("SYS_RP_3A", "0");
                        break;
                    case PRUEFSTATUS.USTIDRNR_NOK:
                        idx.SetIndexField("SYS_RP_3A", "1");
                        break;
                    case PRUEFSTATUS.RNR_OK:
                        idx.SetIndexField("SYS_RP_5A", "0");
                        idx.SetIndexField("SYS_RP_5B", "0");
                        break;
                    case PRUEFSTATUS.RNR_MUSTER_FALSCH:
                        idx.SetIndexField("SYS_RP_5B", "1");
                        break;
                    case PRUEFSTATUS.RNR_FEHLT:
                        idx.SetIndexField("SYS_RP_5A", "1");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_OK: idx.SetIndexField("SYS_RP_7A", "0");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_NOK:
                        idx.SetIndexField("SYS_RP_7A", "1");
                        break;
                    case PRUEFSTATUS.UST_AUFST_OK: idx.SetIndexField("SYS_RP_8A", "0");
                        break;
                    case PRUEFSTATUS.UST_AUFST_NOK:
                        idx.SetIndexField("SYS_RP_8A", "1");
                        break;
                    case PRUEFSTATUS.UST_RECH_OK: idx.SetIndexField("SYS_RP_8B", "0");
                        break;
                    case PRUEFSTATUS.UST_RECH_NOK:
                        idx.SetIndexField("SYS_RP_8B", "1");
                        break;
                    case PRUEFSTATUS.SUMME_FEHLT:
                        idx.SetIndexField("SYS_RP_8A", "1");
                        idx.SetIndexField("SYS_RP_8B", "1");
                        break;
                }
            }
        }
        /// <summary>
        /// Flag mapping for 13b suppliers: SYS_RP_8A reflects the HINW_13B_ statuses, SYS_RP_8B
        /// uses the same mapping as SetzeEU, and UST_AUFST_ and SUMME_FEHLT statuses have no case
        /// and leave their fields at "0".
        /// </summary>
        public void Setze13b()
        {
            ResetRP();

            foreach (PRUEFSTATUS p in Ergebnis)
            {
                switch (p)
                {
                    case PRUEFSTATUS.DATE_OK: 
                        this.idx.SetIndexField("SYS_RP_4A", "0");
                        this.idx.SetIndexField("SYS_RP_4B", "0");
                        break;
                    case PRUEFSTATUS.DATE_FALSE:
                        this.idx.SetIndexField("SYS_RP_4A", "1");
                        break;
                    case PRUEFSTATUS.DATE_NOT_IN_BU:
                        this.idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.DATE_GREATER_CURDAY:
                        this.idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.ADR_OK: idx.SetIndexField("SYS_RP_2A", "0");
                        break;
                    case PRUEFSTATUS.ADR_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ADR_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_2A", "1");
                        break;
                    case PRUEFSTATUS.ABS_OK: idx.SetIndexField("SYS_RP_1A", "0");
                        break;
                    case PRUEFSTATUS.ABS_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.ABS_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.USTIDRNR_OK: idx.SetIndexField("SYS_RP_3A", "0");
                        break;
                    case PRUEFSTATUS.USTIDRNR_NOK:
                        idx.SetIndexField("SYS_RP_3A", "1");
                        break;
                    case PRUEFSTATUS.RNR_OK:
                        idx.SetIndexField("SYS_RP_5A", "0");
                        idx.SetIndexField("SYS_RP_5B", "0");
                        break;
                    case PRUEFSTATUS.RNR_MUSTER_FALSCH:
                        idx.SetIndexField("SYS_RP_5B", "1");
                        break;
                    case PRUEFSTATUS.RNR_FEHLT:
                        idx.SetIndexField("SYS_RP_5A", "1");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_OK: idx.SetIndexField("SYS_RP_7A", "0");
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_NOK:
                        idx.SetIndexField("SYS_RP_7A", "1");
                        break;
                    case PRUEFSTATUS.HINW_13B_FEHLT: idx.SetIndexField("SYS_RP_8A", "1");
                        break;
                    case PRUEFSTATUS.HINW_13B_DA:
                        idx.SetIndexField("SYS_RP_8A", "0");
                        break;
                    case PRUEFSTATUS.UST_RECH_OK: idx.SetIndexField("SYS_RP_8B", "1");
                        break;
                    case PRUEFSTATUS.UST_RECH_NOK:
                        idx.SetIndexField("SYS_RP_8B", "0");
                        break;
                }
            }
        }

        /// <summary>
        /// Sets every result field to "0" before a mapping runs. SYS_RP_2B, 6A, 7B and 8C are
        /// written only here, so they always end as "0".
        /// </summary>
        public void ResetRP()
        {
            idx.SetIndexField("SYS_RP_1A", "0");
            idx.SetIndexField("SYS_RP_2A", "0");
            idx.SetIndexField("SYS_RP_2B", "0");
            idx.SetIndexField("SYS_RP_3A", "0");
            idx.SetIndexField("SYS_RP_4A", "0");
            idx.SetIndexField("SYS_RP_4B", "0");
            idx.SetIndexField("SYS_RP_5A", "0");
            idx.SetIndexField("SYS_RP_5B", "0");
            idx.SetIndexField("SYS_RP_6A", "0");
            idx.SetIndexField("SYS_RP_7A", "0");
            idx.SetIndexField("SYS_RP_7B", "0");
            idx.SetIndexField("SYS_RP_8A", "0");
            idx.SetIndexField("SYS_RP_8B", "0");
            idx.SetIndexField("SYS_RP_8C", "0");
        }

        /// <summary>
        /// Mapping for small-amount invoices: only the date and sender statuses set flags. All
        /// other statuses fall into empty cases, so their fields keep the "0" from ResetRP.
        /// </summary>
        public void SetzeKlein()
        {
            ResetRP();

            foreach (PRUEFSTATUS p in Ergebnis)
            {
                switch (p)
                {
                    case PRUEFSTATUS.DATE_OK: 
                        this.idx.SetIndexField("SYS_RP_4A", "0");
                        this.idx.SetIndexField("SYS_RP_4B", "0");
                        break;
                    case PRUEFSTATUS.DATE_FALSE:
                        this.idx.SetIndexField("SYS_RP_4A", "1");
                        break;
                    case PRUEFSTATUS.DATE_NOT_IN_BU:
                        this.idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.DATE_GREATER_CURDAY:
                        this.idx.SetIndexField("SYS_RP_4B", "1");
                        break;
                    case PRUEFSTATUS.ADR_OK: 
                        break;
                    case PRUEFSTATUS.ADR_KEIN_ORT:
                        break;
                    case PRUEFSTATUS.ADR_KEINE_STARSSE:
                        break;
                    case PRUEFSTATUS.ABS_OK: 
                        idx.SetIndexField("SYS_RP_1A", "0");
                        break;
                    case PRUEFSTATUS.ABS_KEIN_ORT:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.ABS_KEINE_STARSSE:
                        idx.SetIndexField("SYS_RP_1A", "1");
                        break;
                    case PRUEFSTATUS.USTIDRNR_OK:
                        break;
                    case PRUEFSTATUS.USTIDRNR_NOK:
                        break;
                    case PRUEFSTATUS.RNR_OK:
                        break;
                    case PRUEFSTATUS.RNR_MUSTER_FALSCH:
                        break;
                    case PRUEFSTATUS.RNR_FEHLT:
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_OK:
                        break;
                    case PRUEFSTATUS.LIEF_DATUM_NOK:
                        break;
                    case PRUEFSTATUS.UST_AUFST_OK:
                        break;
                    case PRUEFSTATUS.UST_AUFST_NOK:
                        break;
                    case PRUEFSTATUS.UST_RECH_OK:
                        break;
                    case PRUEFSTATUS.UST_RECH_NOK:
                        break;
                    case PRUEFSTATUS.SUMME_FEHLT:
                        break;
                }
            }

        }
        /// <summary>
        /// Runs all checks on the document and writes the result flags and invoice type into the
        /// index, then saves it. szBPIn holds a German three-letter month followed after one
        /// separator character by a two-digit year, for example "Mär 23" for month 3 of 2023.
        /// </summary>
        public void AutoPruef(string szBPIn)
        {
            this.ResetRP();

            // The sender check must come before the address check because Pruefe_Anschschrift
            // replaces the stored supplier town and postcode.
            Pruefe_Absender();
            Pruefe_Anschschrift();

            string szMon = szBPIn.Substring(0, 3);
            int nMon = 0;
            List<string> messageList = new List<string>();
            messageList.Add("Jan");
            messageList.Add("Feb");
            messageList.Add("Mär");
            messageList.Add("Apr");
            messageList.Add("Mai");
            messageList.Add("Jun");
            messageList.Add("Jul");
            messageList.Add("Aug");
            messageList.Add("Sep");
            messageList.Add("Okt");
            messageList.Add("Nov");
            messageList.Add("Dez");
            // The counter stops at the matching abbreviation, so "Jan" gives 1 and "Dez" gives 12.
            foreach (string mon in messageList)
            {
                nMon += 1;
                if (mon == szMon)
                {
                    break;
                }
            }
            if (nMon == 13) nMon = 0;

            // Everything from the fifth character on is read as a two-digit year and shifted into
            // the 2000s; non-numeric text makes Convert.ToInt32 throw.
            int nJahr = 2000 + Convert.ToInt32(szBPIn.Substring(4));

            Pruefe_Datum(nMon, nJahr);
            Pruefe_LeistZeitraum();
            Pruefe_Umsatz();
            Pruefe_UStIdRnR();
            Prufe_BelegNr();
            Pruefe_13b();

            string szRechArt;
            // The mapping is chosen in priority order: EU supplier, 13b supplier, small amount,
            // then standard; documents without a supplier always get the standard mapping.
            if (bHasLief)
            {
                if (nMndEU == 1)
                {
                    szRechArt = "EU-Lieferant";
                    SetzeEU();
                }
                else if (nMnd13b == 1)
                {
                    szRechArt = "§13b UStG";
                    Setze13b();
                }
                else
                {
                    // Checken ob Kleinbetragsrechnung
                    string szBp = idx.GetIndexField("UMSATZ");
                    if (!string.IsNullOrEmpty(szBp))
                    {
                        if (szBp[0] == '-')
                        {
                            szBp = szBp.Substring(1);
                        }
                        double dwert = UATextInfo.Txt2DM(szBp);
                        // Amounts up to and including 250, such as "-180,00" read as 180, get the
                        // reduced small-amount mapping.
                        if (dwert <= 250.0)
                        {
                            szRechArt = "Kleinbetragsrechnung";
                            SetzeKlein();
                        }
                        else
                        {
                            szRechArt = "Standardprüfung";
                            SetzeStd();
                        }
                    }
                    else
                    {
                        szRechArt = "Standardprüfung";
                        SetzeStd();
                    }
                }
            }
            else
            {
                szRechArt = "Standardprüfung";
                SetzeStd();
            }

            // The chosen invoice type is stored next to the flags, and Save writes the whole index
            // back.
            idx.SetIndexField("SYS_RP_ART", szRechArt);
            idx.Save();
        }
    }

}
