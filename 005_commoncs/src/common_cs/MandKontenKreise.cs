using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Fibu;

namespace common_cs
{
    /// <summary>
    /// Account ranges of a Mandant for debtors and creditors (MANDANTEN.DEBIVON ... KREDIBIS).
    /// Missing ranges follow the usual chart: with general ledger accounts of n digits the
    /// personal accounts have n+1 digits, debtors from 1·10^n to 7·10^n-1, creditors from 7·10^n
    /// to 10^(n+1)-1 (n = 4: 10000-69999 and 70000-99999).
    /// </summary>
    public class MandKontenKreise
    {
        public long DebiVon { get; set; }
        public long DebiBis { get; set; }
        public long KrediVon { get; set; }
        public long KrediBis { get; set; }

        /// <summary>Fills the ranges that are 0 with the defaults for the account length nSktoLen.</summary>
        public static void CompleteWithDefaultValues(FIBU fibu, int nSktoLen, MandKontenKreise kreise)
        {
            if (kreise == null)
                return;
            int n = nSktoLen > 0 ? nSktoLen : 4;
            long p = 1;
            for (int i = 0; i < n; i++)
                p *= 10;
            if (kreise.DebiVon == 0) kreise.DebiVon = p;
            if (kreise.DebiBis == 0) kreise.DebiBis = 7 * p - 1;
            if (kreise.KrediVon == 0) kreise.KrediVon = 7 * p;
            if (kreise.KrediBis == 0) kreise.KrediBis = 10 * p - 1;
        }

        /// <summary>Ranges of the Mandant from MANDANTEN, completed with the defaults.</summary>
        public static MandKontenKreise GetKontenKreise(int nMandNr, int nKanzlei, FIBU fibu, string sConnStrUD)
        {
            MandKontenKreise kreise = new MandKontenKreise();
            int nSktoLen = 0;
            using (OdbcConnection con = new OdbcConnection(sConnStrUD))
            {
                con.Open();
                MandantInfo mi = Mandant.GetById(nMandNr, nKanzlei, (int)fibu, con);
                if (mi != null && mi.Error == null)
                {
                    kreise.DebiVon = mi.DEBIVON;
                    kreise.DebiBis = mi.DEBIBIS;
                    kreise.KrediVon = mi.KREDIVON;
                    kreise.KrediBis = mi.KREDIBIS;
                    nSktoLen = mi.SKTOLEN;
                }
            }
            CompleteWithDefaultValues(fibu, nSktoLen, kreise);
            return kreise;
        }
    }
}
