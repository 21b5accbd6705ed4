// Own helper that the first commit lacks (BankingInf's "IBAN berechnen" buttons): builds a German
// IBAN from bank code and account number (ISO 13616: DE, two check digits by mod 97, the 8-digit
// bank code and the account number padded to 10 digits).
using System;
using System.Text;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    public static class Iban_Func
    {
        /// <summary>German IBAN for BLZ and account number; spaces are ignored. Non-numeric or too long input gives an empty string.</summary>
        public static string BuildIbanDE(string sBLZ, string sKonto)
        {
            string blz = (sBLZ ?? "").Replace(" ", "");
            string konto = (sKonto ?? "").Replace(" ", "");
            if (blz.Length != 8 || konto.Length == 0 || konto.Length > 10 || !IsDigits(blz) || !IsDigits(konto))
                return string.Empty;

            string bban = blz + konto.PadLeft(10, '0');
            // "DE" is 13 14, followed by check digits 00 for the calculation.
            int mod = Mod97(bban + "131400");
            int check = 98 - mod;
            return "DE" + check.ToString("00") + bban;
        }

        private static bool IsDigits(string s)
        {
            foreach (char c in s)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }

        private static int Mod97(string digits)
        {
            int mod = 0;
            foreach (char c in digits)
                mod = (mod * 10 + (c - '0')) % 97;
            return mod;
        }
    }
}
