// CAdataFuncEx, booking text part: the ADATA booking text (BUTEXT) holds the Buchungstext and three
// Zusatztexte one after the other, each in a field of 27 characters (the length of the Buchungstext
// box of the ADATA entry mask). Written from the callers: the ADATA export (CExportAdataBW) writes
// the first part as Buchungstext and the others as Zusatztext; the entry masks of 046 split a text
// "falls sie nicht ganz in das Editfeld passen" and join the four parts again.
using System;

namespace Dralalio.UACommonUD.Adata
{
    public static partial class CAdataFuncEx
    {
        private const int BUTEXT_PART_LEN = 27;

        /// <summary>
        /// Splits the booking text into the Buchungstext and three Zusatztexte (27 characters each,
        /// trailing blanks removed); the last part takes whatever follows.
        /// </summary>
        public static void GetBUTextValues(string sBUText, out string sBU, out string sZText1, out string sZText2, out string sZText3)
        {
            string s = sBUText ?? "";
            Func<int, bool, string> part = (i, bRest) =>
            {
                int start = i * BUTEXT_PART_LEN;
                if (start >= s.Length) return "";
                int len = bRest ? s.Length - start : Math.Min(BUTEXT_PART_LEN, s.Length - start);
                return s.Substring(start, len).TrimEnd();
            };
            sBU = part(0, false);
            sZText1 = part(1, false);
            sZText2 = part(2, false);
            sZText3 = part(3, true);
        }

        /// <summary>The reverse of GetBUTextValues: the parts padded to 27 characters and joined.</summary>
        public static string GetCombinedBUText(string sBU, string sZText1, string sZText2, string sZText3)
        {
            Func<string, string> fit = p => (p ?? "").Length > BUTEXT_PART_LEN ? p.Substring(0, BUTEXT_PART_LEN) : (p ?? "").PadRight(BUTEXT_PART_LEN);
            return (fit(sBU) + fit(sZText1) + fit(sZText2) + (sZText3 ?? "")).TrimEnd();
        }
    }
}
