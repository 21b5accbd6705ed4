/*
 * Maps a parsed XRechnung invoice object onto two targets at once: the document index
 * (`SysDocIndex`, string fields set by display name) and the booking record
 * (`SysBuMainIndex.Data`, typed properties). The class overrides field hooks of
 * `XRechnungIdxExtractorBase`. Each hook copies one invoice value when it is present and
 * non-empty, and leaves both targets untouched otherwise. `KontoBezogeneFelderSetzen` then adds
 * values from the account's stored data. It derives net, VAT, discount and due dates from data
 * fields filled earlier, such as `BRUTTO` from `Set_Umsatz_Field` and `EING_DATUM` from
 * `Set_Eing_Datum_Field`. So those hooks must have run first for its results to be meaningful.
 */
using Dralalio.UACommon;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using Dralalio.UACommonUD.XRechnungSemanticModel;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Fibu;
using common_cs.Adata;
using UAManagement;
using Dralalio.UACommonUD.XRechnung;
using Dralalio.UACommonUD.Adata;

namespace Dralalio.UACommonUD.XRechnung
{
    public class XrechnungIdxExtractorAdata : XRechnungIdxExtractorBase
    {
        /// <summary>
        /// Maps numeric invoice type codes to BKZ values; read only by `Set_BKZ_Field`. The
        /// constructor keeps the caller's dictionary reference, so later changes the caller makes
        /// to it are seen here.
        /// </summary>
        private Dictionary<int, int> _dic_XR_CODELIST1001_TO_BKZ;
        bool _bAdataEntkoppelt = false;
        /// <summary>
        /// Stores the extraction flag and the type-code map. Mandant, office and business numbers
        /// go to the base class and are read back through `_nMandNr`, `_nKanzlei` and `_nBetriebNr`
        /// in `KontoBezogeneFelderSetzen`.
        /// </summary>
        public XrechnungIdxExtractorAdata(CBaseSystemContext baseSystemContext, int nMandNr, int nKanzNr, int BetriebNr, bool bAdataEntkoppelt, Dictionary<int, int> dic_XR_CODELIST1001_TO_BKZ)
            : base(baseSystemContext, nMandNr, nKanzNr, BetriebNr, false) // Out/Eingang ist hier egal
        {
            _bAdataEntkoppelt = bAdataEntkoppelt;
            _dic_XR_CODELIST1001_TO_BKZ = dic_XR_CODELIST1001_TO_BKZ;
        }

        /// <summary>
        /// Passes straight through to the base implementation with the same arguments.
        /// </summary>
        public override BoolResult ExtracktData(string docUID, string sXRechnungXml, DocContainerArt RgArt = DocContainerArt.XRECHNUNG)
        {
            return base.ExtracktData(docUID, sXRechnungXml, RgArt);
        }
        /// <summary>
        /// Writes the invoice number into index field "Beleg/2" and data property `BELEGFELD2`, and
        /// returns it. Returns an empty string when the number is missing or empty; nothing is
        /// written then.
        /// </summary>
        protected override string Set_Belegnummer_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, invoice invoiceObj)
        {
            string sBelegNummer = "";
            if (invoiceObj.Invoice_number != null)
            {
                if (!string.IsNullOrEmpty(invoiceObj.Invoice_number.Value))
                {
                    string sBelegnummerFieldName = string.Empty;
                    sBelegnummerFieldName = "Beleg/2";
                    sysBuMainIndex.Data.BELEGFELD2 = invoiceObj.Invoice_number.Value;
                    sysIndex.SetIndexField(sBelegnummerFieldName, invoiceObj.Invoice_number.Value);
                    sBelegNummer = invoiceObj.Invoice_number.Value;
                }
            }
            return sBelegNummer;
        }
        /// <summary>
        /// Converts the issue date via `ZUGPFeRDIndex.GetDate102` and stores the full `DateTime` in
        /// `BELEGDATUM`. The index field and the returned string get only the year-month-day text.
        /// Returns an empty string when the invoice has no issue date.
        /// </summary>
        protected override string Set_Belegdatum_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, invoice invoiceObj)
        {
            string sBelegdatum = "";
            if (invoiceObj.Invoice_issue_date != null)
            {
                DateTime xRechnungUtcDateTimeFromUi = ZUGPFeRDIndex.GetDate102(invoiceObj.Invoice_issue_date.Value);
                string sBelegdatumFieldname = "Belegdatum";
                sysIndex.SetIndexField(sBelegdatumFieldname, xRechnungUtcDateTimeFromUi.ToString("yyyy-MM-dd"));
                sysBuMainIndex.Data.BELEGDATUM = xRechnungUtcDateTimeFromUi;
                sBelegdatum = xRechnungUtcDateTimeFromUi.ToString("yyyy-MM-dd");
            }
            return sBelegdatum;
        }

        /// <summary>
        /// Derives BKZ from the invoice type code. A code that is not an integer, or is absent from
        /// the map, yields the default 1. For example, if the map holds 380→0, "380" gives BKZ 0,
        /// while "999" or "abc" gives 1. When the type code element is missing, BKZ is not touched
        /// at all.
        /// </summary>
        protected override void Set_BKZ_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, invoice invoiceObj)
        {
            if (invoiceObj.Invoice_type_code != null)
            {
                //BKZ ist BuchungsArtNr (0-3 )aber nutzt <cbc:InvoiceTypeCode>, hier ist aber verschlüsselt 381 381=Gutschrift==BuAr2 ==> BKZ = (1)
                int xr_InvoiceTypeCode = 0;
                int BuAr = 1;   // Default
                if (int.TryParse(invoiceObj.Invoice_type_code.Value, out xr_InvoiceTypeCode))
                {
                    if (_dic_XR_CODELIST1001_TO_BKZ.ContainsKey(xr_InvoiceTypeCode))
                    {
                        BuAr = _dic_XR_CODELIST1001_TO_BKZ[xr_InvoiceTypeCode];
                    }
                }
                sysIndex.SetIndexField("BKZ", BuAr.ToString());
                sysBuMainIndex.Data.BKZ = BuAr;
            }
        }
        /// <summary>
        /// Sets the currency code from the invoice. `KontoBezogeneFelderSetzen` may overwrite `WKZ`
        /// with the account's currency when that value is non-empty, so whichever runs last
        /// decides.
        /// </summary>
        protected override void Set_Waehrung_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, invoice invoiceObj)
        {
            if (invoiceObj.Invoice_currency_code != null)
            {
                if (!string.IsNullOrEmpty(invoiceObj.Invoice_currency_code.Value))
                {
                    sysIndex.SetIndexField("WKZ", invoiceObj.Invoice_currency_code.Value);
                    sysBuMainIndex.Data.WKZ = invoiceObj.Invoice_currency_code.Value;
                }
            }
        }
        /// <summary>
        /// Takes the received date from the stored document's creation date, falling back to the
        /// current time when none is found. The data property keeps the full `DateTime`, time
        /// included, while the index gets the date part only. The due-date logic in
        /// `KontoBezogeneFelderSetzen` only runs once `EING_DATUM` has a value.
        /// </summary>
        protected override void Set_Eing_Datum_Field(string docUID, OdbcConnection con, SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex)
        {
            {
                DateTime? dtEingang = CCapUDDocument.GetCreateDatumFromDoc(docUID, con);
                if (!dtEingang.HasValue)
                {
                    dtEingang = DateTime.Now;
                }
                sysIndex.SetIndexField("Eing.Datum", dtEingang.Value.ToString("yyyy-MM-dd"));
                sysBuMainIndex.Data.EING_DATUM = dtEingang;
            }
        }

        /// <summary>
        /// Copies the sales order reference to "Auftr.Nr." and `AUFTR_NR_` only when it is
        /// non-empty.
        /// </summary>
        protected override void Set_AuftrNr_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, invoice invoiceObj)
        {
            //Auftragsnummer sysBuMainIndex übernehmen
            if (invoiceObj.Sales_order_reference != null)
            {
                if (!string.IsNullOrEmpty(invoiceObj.Sales_order_reference.Value))
                {
                    sysIndex.SetIndexField("Auftr.Nr.", invoiceObj.Sales_order_reference.Value);
                    sysBuMainIndex.Data.AUFTR_NR_ = invoiceObj.Sales_order_reference.Value;
                }
            }
        }

        /// <summary>
        /// Reads the gross total including VAT and parses it twice: as a decimal for the return
        /// value and as a double for `BRUTTO`. Returns 0 and leaves `BRUTTO` unchanged when the
        /// total is absent or empty.
        /// </summary>
        protected override decimal Set_Umsatz_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, int SH_TOGGLE, invoice invoiceObj)
        {
            decimal decUmsatz = 0;
            int UmsatzMultiplikatorVZ = 1;
            //Mit Steuer Bruttobetrag Umsatz auslesen
            if (invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT != null)
            {
                if (!string.IsNullOrEmpty(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value))
                {
                    decUmsatz = GetAsDecimal(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value);
                    string sNettoFieldname = string.Empty;
                    sNettoFieldname = "Brutto";
                    // The multiplier is fixed at 1 here, so `BRUTTO` equals the parsed amount
                    // unchanged.
                    sysBuMainIndex.Data.BRUTTO = GetAsDouble(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value) * UmsatzMultiplikatorVZ;
                    // Format "F" uses the current culture's default decimal digits. For example,
                    // 119 becomes "119.00" with two digits and a period separator, or "119,00"
                    // under German formatting.
                    sysIndex.SetIndexField(sNettoFieldname, sysBuMainIndex.Data.BRUTTO.ToString("F"));
                }
            }
            return decUmsatz;
        }
        /// <summary>
        /// Writes the contra account number and its description, and returns the field name used
        /// for the number.
        /// </summary>
        protected override string Set_GKonto_Field(SysDocIndex sysIndex, string sGKontoValue, string sGKontoBez)
        {
            string sGKontoFieldname = "G-Konto";
            sysIndex.SetIndexField(sGKontoFieldname, sGKontoValue);
            sysIndex.SetIndexField("GKonto Bez.", sGKontoBez);
            return sGKontoFieldname;
        }

        /// <summary>
        /// Collects mandant, office, business and ledger numbers from the instance and its context.
        /// It then delegates to the static overload, which takes all of them explicitly and so
        /// needs no extractor instance.
        /// </summary>
        protected override void KontoBezogeneFelderSetzen(OdbcConnection con, SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, long nKonto, int nSA)
        {
            int nMandNr = this._nMandNr;
            int nKanzlei = this._nKanzlei;
            int nBetriebNr = this._nBetriebNr;
            int nFibu = (int)_baseSystemContext.ConContext.Fibu;

            XrechnungIdxExtractorAdata.KontoBezogeneFelderSetzen(con, sysBuMainIndex, sysIndex, nKonto, nSA, nMandNr, nKanzlei, nFibu, nBetriebNr, _baseSystemContext.CurrentCultureInfo);
        }
        /// <summary>
        /// Fills the account-related fields. The account is looked up by `nSA` and `nKonto`. Each
        /// returned value is written only when non-empty and, for numeric fields, only when it
        /// parses; an unparsable value leaves the earlier data property as it was.
        /// </summary>
        public static void KontoBezogeneFelderSetzen(OdbcConnection con, SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, long nKonto, int nSA, int nMandNr, int nKanzlei,
            int nFibu, int nBetriebNr, System.Globalization.CultureInfo ci)
        {

            //Weitere Konto bezogenen Kostenstellendaten ermitteln
            sysIndex.SetIndexField("SA", nSA.ToString());
            sysBuMainIndex.Data.SA = nSA;

            // Buffers of capacity 256 that `GetAdataKontoWerteExt` fills with the account's stored
            // values as text.
            StringBuilder sbReturn_Mw1_MwstKz = new StringBuilder(256); //MwSt Wert 1
            StringBuilder sbReturn_WKZ = new StringBuilder(256);
            StringBuilder sbReturn_BLZ = new StringBuilder(256);
            StringBuilder sbReturn_Bankkonto = new StringBuilder(256);
            StringBuilder sbReturn_ZKZ = new StringBuilder(256);
            StringBuilder sbReturn_NT = new StringBuilder(256);
            StringBuilder sbReturn_SKTage = new StringBuilder(256);
            StringBuilder sbReturn_SKProzent = new StringBuilder(256);
            StringBuilder sbReturn_Gkonto = new StringBuilder(256);  //Vorschlags-GKonto


            CAdata_Func.GetAdataKontoWerteExt((int)nSA, (long)nKonto, sbReturn_Mw1_MwstKz, sbReturn_WKZ, sbReturn_BLZ, sbReturn_Bankkonto, sbReturn_ZKZ, sbReturn_NT, sbReturn_SKTage, sbReturn_SKProzent, sbReturn_Gkonto);
            int mw1 = 0;
            if (sbReturn_Mw1_MwstKz.Length > 0)
            {
                if (int.TryParse(sbReturn_Mw1_MwstKz.ToString(), out mw1))
                {
                    // The index receives the raw text, while the data property receives the parsed
                    // integer.
                    sysIndex.SetIndexField("Mw1", sbReturn_Mw1_MwstKz.ToString());
                    sysBuMainIndex.Data.MW1 = mw1;
                }
            }
            if (sbReturn_WKZ.Length > 0)
            {
                if (!string.IsNullOrEmpty(sbReturn_WKZ.ToString()))
                {
                    sysIndex.SetIndexField("WKZ", sbReturn_WKZ.ToString());
                    sysBuMainIndex.Data.WKZ = sbReturn_WKZ.ToString();
                }
            }
            if (sbReturn_BLZ.Length > 0)
            {
                if (!string.IsNullOrEmpty(sbReturn_BLZ.ToString()))
                {
                    sysIndex.SetIndexField("BLZ", sbReturn_BLZ.ToString());
                    sysBuMainIndex.Data.BLZ = sbReturn_BLZ.ToString();
                }
            }
            if (sbReturn_Bankkonto.Length > 0)
            {
                if (!string.IsNullOrEmpty(sbReturn_Bankkonto.ToString()))
                {
                    sysIndex.SetIndexField("Bankkonto", sbReturn_Bankkonto.ToString());
                    sysBuMainIndex.Data.BANKKONTO = sbReturn_Bankkonto.ToString();
                }
            }
            int zkz = 0;
            if (sbReturn_ZKZ.Length > 0)
            {
                if (int.TryParse(sbReturn_ZKZ.ToString(), out zkz))
                {
                    // Unlike Mw1, the index gets the re-formatted integer rather than the raw
                    // text.
                    sysIndex.SetIndexField("ZKZ", zkz.ToString());
                    sysBuMainIndex.Data.ZKZ = zkz;
                }
            }
            int tageNetto = 0;
            if (sbReturn_NT.Length > 0)
            {
                if (int.TryParse(sbReturn_NT.ToString(), out tageNetto))
                {
                    sysIndex.SetIndexField("N-T", sbReturn_NT.ToString());
                    sysBuMainIndex.Data.N_T = tageNetto;
                }
            }
            int tageSkonto = 0;
            if (sbReturn_SKTage.Length > 0)
            {
                if (int.TryParse(sbReturn_SKTage.ToString(), out tageSkonto))
                {
                    sysIndex.SetIndexField("SK-T", sbReturn_SKTage.ToString());
                    sysBuMainIndex.Data.SK_T = tageSkonto;
                }
            }
            if (sbReturn_SKProzent.Length > 0)
            {
                if (!string.IsNullOrEmpty(sbReturn_SKProzent.ToString()))
                {
                    sysIndex.SetIndexField("Sk-%", sbReturn_SKProzent.ToString());
                    // Parsed with the caller-supplied culture, so the decimal separator in the
                    // stored value must match that culture.
                    sysBuMainIndex.Data.SK_PERCENT = GetAsDouble(sbReturn_SKProzent.ToString(), ci);
                }
            }
            long gKonto = 0;
            if (sbReturn_Gkonto.Length > 0)
            {
                if (long.TryParse(sbReturn_Gkonto.ToString(), out gKonto))
                {
                    // `GKONTO` is set as soon as the number parses, even if the following account
                    // lookup fails or returns no cost data.
                    sysBuMainIndex.Data.GKONTO = gKonto;
                    SachKontoInfo sachKontoInfo = SachKonto.GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, gKonto, con);
                    // Cost unit and cost centre are copied only from a successful lookup
                    // (non-null, no `Error`), and each only when it is non-empty.
                    if (sachKontoInfo != null && sachKontoInfo.Error == null)
                    {
                        if (!string.IsNullOrEmpty(sachKontoInfo.KTR))
                        {
                            sysIndex.SetIndexField("KTR", sachKontoInfo.KTR);
                            sysBuMainIndex.Data.KTR = sachKontoInfo.KTR;
                        }
                        if (!string.IsNullOrEmpty(sachKontoInfo.KST))
                        {
                            sysIndex.SetIndexField("KST", sachKontoInfo.KST);
                            sysBuMainIndex.Data.KST = sachKontoInfo.KST;
                        }
                    }
                }
            }
            double dFirstMwstBetrag = 0;
            double dNettoBetrag = 0;
            //Netto Brutto usw.
            CAdataFuncEx.RESULT Calc_Result = CAdataFuncEx.OnChanged_Brutto(false, sysBuMainIndex.Data.BRUTTO, sysBuMainIndex.Data.MW1, sysBuMainIndex.Data.SK_PERCENT,
                out dNettoBetrag, out dFirstMwstBetrag, out double dSkontoAbzug);
            // Results are written only on OK. "F02" gives two decimals in the given culture, so
            // 100.5 becomes "100.50" or "100,50" depending on the culture.
            if (Calc_Result == CAdataFuncEx.RESULT.OK)
            {
                sysIndex.SetIndexField("Netto", dNettoBetrag.ToString("F02", ci));
                sysBuMainIndex.Data.NETTO = dNettoBetrag;
                sysIndex.SetIndexField("MwSt-Betrag 1", dFirstMwstBetrag.ToString("F02", ci));
                sysBuMainIndex.Data.MWST_BETRAG_1 = dFirstMwstBetrag;
                sysIndex.SetIndexField("Skontoabzug", dSkontoAbzug.ToString("F02", ci));
                sysBuMainIndex.Data.SK_SKONTOABZUG = dSkontoAbzug;
            }

            // Due dates are derived only when a received date exists. Each one is derived only if
            // not already set, so values filled earlier are never overwritten.
            if (sysBuMainIndex.Data.EING_DATUM.HasValue)
            {
                if (!sysBuMainIndex.Data.FAELLIGKEIT.HasValue)
                {
                    //Fälligdatum bestimmen wenn leer
                    CAdataFuncEx.RESULT res = CAdataFuncEx.OnChanged_NT((DateTime)sysBuMainIndex.Data.EING_DATUM.Value, sysBuMainIndex.Data.N_T, out DateTime dtFaellg);
                    if (res == CAdataFuncEx.RESULT.OK)
                    {
                        // Netto-Fälligkeit auf Eingangsdatum + N-T
                        if (sysBuMainIndex.Data.N_T > 0)
                        {
                            sysIndex.SetIndexField("Fälligkeit", dtFaellg.ToString("yyyy-MM-dd"));
                            sysBuMainIndex.Data.FAELLIGKEIT = dtFaellg;
                        }
                    }
                }
                if (!sysBuMainIndex.Data.SK_FRIST.HasValue)
                {
                    //Skonto_Frist bestimmen wenn leer
                    CAdataFuncEx.RESULT res = CAdataFuncEx.OnChanged_SkNT(sysBuMainIndex.Data.EING_DATUM.Value, sysBuMainIndex.Data.SK_T, out DateTime tmp);
                    if (res == CAdataFuncEx.RESULT.OK)
                    {
                        // SkontoFälligkeit auf Eingangsdatum + SK-T
                        if (sysBuMainIndex.Data.SK_T > 0)
                        {
                            sysIndex.SetIndexField("Sk-Frist", tmp.ToString("yyyy-MM-dd"));
                            sysBuMainIndex.Data.SK_FRIST = tmp;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delegates unchanged to the base implementation. It receives the document number and date
        /// strings returned by the two hooks above, which are empty when those values were missing.
        /// </summary>
        protected override void Set_Verwendungszweck_Field(SysBuMainIndex sysBuMainIndex, SysDocIndex sysIndex, string sBelegNummer, string sBelegdatum, invoice invoiceObj)
        {
            base.Set_Verwendungszweck_Field(sysBuMainIndex, sysIndex, sBelegNummer, sBelegdatum, invoiceObj);
        }
    }

}
