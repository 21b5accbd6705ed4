// CAdataFuncEx, the part the ADATA entry masks of 046 call (UDAdataMainMask, UDAdataSplitMask,
// UDErfassungBasicMain), beside the other parts in added/UACommonUD/Adata. Missing
// own members, written from their callers with the same conventions as OnChanged_Brutto: a VAT key
// is read as its rate in percent, amounts are rounded to cents, deadlines are a date plus days.
// The defaults of a personal account come from ADATA through CAdata_Func.GetAdataKontoWerteExt (as
// the XRechnung extractor for ADATA reads them), its name, BIC and IBAN from the connector's accounts.
// IsErwerbSt1: which VAT keys stand for the acquisition tax is kept in ADATA's key table, which the
// snapshot does not describe; no key is known as one, so no key counts as one (stand-in, see README).
using System;
using System.Text;
using common_cs.Adata;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.Adata
{
    public static partial class CAdataFuncEx
    {
        /// <summary>VAT amount and net amount of the gross amount at the rate nMwst.</summary>
        public static RESULT OnChanged_MWx(bool bEntkoppelt, double dBrutto, int nMwst, out double dMwstBetrag, out double dNetto)
        {
            dMwstBetrag = 0;
            dNetto = 0;
            if (bEntkoppelt)
                return RESULT.ENTKOPPELT;
            if (nMwst <= -100)
                return RESULT.ERROR;
            dNetto = Round(dBrutto * 100.0 / (100.0 + nMwst));
            dMwstBetrag = Round(dBrutto - dNetto);
            return RESULT.OK;
        }

        /// <summary>VAT amount of the gross amount at the rate nMwst.</summary>
        public static RESULT OnChanged_MWx(bool bEntkoppelt, double dBrutto, int nMwst, out double dMwstBetrag)
        {
            double dNetto;
            return OnChanged_MWx(bEntkoppelt, dBrutto, nMwst, out dMwstBetrag, out dNetto);
        }

        /// <summary>VAT amount and gross amount of the net amount at the rate nMwst.</summary>
        public static RESULT Calc_Brutto(double dNetto, int nMwst, out double dMwstBetrag, out double dBrutto)
        {
            dMwstBetrag = Round(dNetto * nMwst / 100.0);
            dBrutto = Round(dNetto + dMwstBetrag);
            return RESULT.OK;
        }

        /// <summary>Cash discount: dSkontoProzent percent of the gross amount.</summary>
        public static RESULT OnChanged_SkProz(double dBrutto, double dSkontoProzent, out double dSkontoBetrag)
        {
            dSkontoBetrag = Round(dBrutto * dSkontoProzent / 100.0);
            return RESULT.OK;
        }

        /// <summary>Discount deadline and due date from the entry date.</summary>
        public static RESULT OnChanged_Eingangsdatum(DateTime dtEingang, int nSkontoTage, int nNettoTage, out DateTime dtSkontoFrist, out DateTime dtFaellig)
        {
            return Deadlines(dtEingang, nSkontoTage, nNettoTage, out dtSkontoFrist, out dtFaellig);
        }

        /// <summary>Discount deadline and due date from the document date.</summary>
        public static RESULT OnChanged_Belegdatum(DateTime dtBeleg, int nSkontoTage, int nNettoTage, out DateTime dtSkontoFrist, out DateTime dtFaellig)
        {
            return Deadlines(dtBeleg, nSkontoTage, nNettoTage, out dtSkontoFrist, out dtFaellig);
        }

        private static RESULT Deadlines(DateTime dt, int nSkontoTage, int nNettoTage, out DateTime dtSkontoFrist, out DateTime dtFaellig)
        {
            RESULT resSk = AddDays(dt, nSkontoTage, out dtSkontoFrist);
            RESULT resNt = AddDays(dt, nNettoTage, out dtFaellig);
            return resSk == RESULT.OK && resNt == RESULT.OK ? RESULT.OK : RESULT.ERROR;
        }

        /// <summary>True when the VAT key stands for the acquisition tax (see the file comment).</summary>
        public static bool IsErwerbSt1(int nMwstKz)
        {
            return false;
        }

        /// <summary>
        /// The defaults of the personal account nKonto of kind typ: its name, VAT key, discount days
        /// and percent, currency, payment key, bank code and account, suggested counter account
        /// (-1 when none) with its name, net days, BIC and IBAN. ERROR (nothing filled) when the
        /// connector does not know the account.
        /// </summary>
        public static RESULT OnChanged_Konto(IExternFibu externFibu, long nKonto, UAManagement.CAbgleich.KontoTyp typ,
            out string sBezeichnung, out int nMwstKz, out int nSkontoTage, out double dSkontoProzent, out string sWKZ,
            out int nZKZ, out string sBLZ, out string sBankkonto, out long nGKonto, out string sGKontoBezeichnung,
            out int nNettoTage, out string sBIC, out string sIBAN)
        {
            sBezeichnung = "";
            nMwstKz = 0;
            nSkontoTage = 0;
            dSkontoProzent = 0;
            sWKZ = "";
            nZKZ = 0;
            sBLZ = "";
            sBankkonto = "";
            nGKonto = -1;
            sGKontoBezeichnung = "";
            nNettoTage = 0;
            sBIC = "";
            sIBAN = "";

            CPersonenkonto pk = externFibu != null && externFibu.Konten != null ? externFibu.Konten.GetPersonenkonto(nKonto, typ) : null;
            if (pk == null)
                return RESULT.ERROR;

            sBezeichnung = pk.Bezeichung ?? "";
            sBIC = pk.BIC1 ?? "";
            sIBAN = pk.IBAN ?? "";

            StringBuilder sbMw = new StringBuilder(256), sbWKZ = new StringBuilder(256), sbBLZ = new StringBuilder(256),
                sbBankkonto = new StringBuilder(256), sbZKZ = new StringBuilder(256), sbNT = new StringBuilder(256),
                sbSKTage = new StringBuilder(256), sbSKProzent = new StringBuilder(256), sbGKonto = new StringBuilder(256);
            CAdata_Func.GetAdataKontoWerteExt((int)typ, nKonto, sbMw, sbWKZ, sbBLZ, sbBankkonto, sbZKZ, sbNT, sbSKTage, sbSKProzent, sbGKonto);

            int.TryParse(sbMw.ToString(), out nMwstKz);
            sWKZ = sbWKZ.ToString();
            sBLZ = sbBLZ.ToString();
            sBankkonto = sbBankkonto.ToString();
            int.TryParse(sbZKZ.ToString(), out nZKZ);
            int.TryParse(sbNT.ToString(), out nNettoTage);
            int.TryParse(sbSKTage.ToString(), out nSkontoTage);
            double.TryParse(sbSKProzent.ToString().Replace(',', '.'), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out dSkontoProzent);
            long gk;
            if (long.TryParse(sbGKonto.ToString(), out gk) && gk > 0)
            {
                nGKonto = gk;
                sGKontoBezeichnung = externFibu.Konten.GetSachkontoDescription(gk.ToString()) ?? "";
            }
            return RESULT.OK;
        }
    }
}
