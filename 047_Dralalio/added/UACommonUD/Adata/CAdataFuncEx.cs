// CAdataFuncEx: the booking arithmetic of the ADATA entry (amounts from the gross amount, due dates
// from the entry date). The source uses it but does not declare it; this part holds what the XRechnung
// extractor for ADATA (XrechnungIdxExtractorAdata) calls; the ADATA entry masks of 046 call further
// members of the same class (partial, to be added beside this one).
using System;

namespace Dralalio.UACommonUD.Adata
{
    public static partial class CAdataFuncEx
    {
        public enum RESULT
        {
            OK = 0,
            IS_OK = OK,
            /// <summary>The amounts are decoupled (entered separately): nothing was calculated.</summary>
            ENTKOPPELT = 1,
            ERROR = 2
        }

        /// <summary>
        /// Net amount, VAT amount (rate nMwstSatz in percent) and cash discount (dSkontoProzent percent
        /// of the gross amount) from the gross amount, rounded to cents. With bEntkoppelt the amounts are
        /// entered separately and nothing is calculated.
        /// </summary>
        public static RESULT OnChanged_Brutto(bool bEntkoppelt, double dBrutto, int nMwstSatz, double dSkontoProzent,
            out double dNetto, out double dMwstBetrag, out double dSkontoAbzug)
        {
            dNetto = 0;
            dMwstBetrag = 0;
            dSkontoAbzug = 0;
            if (bEntkoppelt)
                return RESULT.ENTKOPPELT;
            if (nMwstSatz <= -100)
                return RESULT.ERROR;

            dNetto = Round(dBrutto * 100.0 / (100.0 + nMwstSatz));
            dMwstBetrag = Round(dBrutto - dNetto);
            dSkontoAbzug = Round(dBrutto * dSkontoProzent / 100.0);
            return RESULT.OK;
        }

        /// <summary>Net due date: entry date plus the net payment days.</summary>
        public static RESULT OnChanged_NT(DateTime dtEingang, int nNettoTage, out DateTime dtFaellig)
        {
            return AddDays(dtEingang, nNettoTage, out dtFaellig);
        }

        /// <summary>Cash discount due date: entry date plus the discount days.</summary>
        public static RESULT OnChanged_SkNT(DateTime dtEingang, int nSkontoTage, out DateTime dtSkontoFrist)
        {
            return AddDays(dtEingang, nSkontoTage, out dtSkontoFrist);
        }

        private static RESULT AddDays(DateTime dt, int nDays, out DateTime dtResult)
        {
            dtResult = dt;
            if (nDays < 0)
                return RESULT.ERROR;
            dtResult = dt.Date.AddDays(nDays);
            return RESULT.OK;
        }

        private static double Round(double d)
        {
            return Math.Round(d, 2, MidpointRounding.AwayFromZero);
        }
    }
}
