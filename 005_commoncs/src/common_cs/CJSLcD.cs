/*
 * Turns a dash-separated hex license key into a page volume, or -1 when the key fails its check.
 * The key is first XOR-linked with a system id, then a checksum of its first 24 hex digits must
 * match its last 8 digits. Six hex digits, picked from positions given by the key's first six
 * digits, are then read as the volume.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace common_cs
{
    public class CJSLcD
    {
        #region --- members ---

        private string _sSysID;

        #endregion

        #region --- construktion ---

        public CJSLcD()
        {
            _sSysID = "00000000000000000000000000000000";
        }

        public CJSLcD(string sysID)
        {
            _sSysID = sysID;
        }

        #endregion // construktion

        #region --- public methods ---

        public int Encrypt(string sMDec)
        {
            // Dashes are dropped first. LinkCNToM throws a FormatException on any non-hex
            // character, and Encrypt does not catch it.
            string sMHex = LinkCNToM(sMDec.Replace("-", ""), _sSysID);

            sMHex = sMHex.ToUpper();

            // The key needs at least 24 digits or Substring throws. The compared tail must be
            // exactly 8 digits, so only a 32-digit key can match.
            int nCrc = CRC32.Compute(sMHex.Substring(0, 24));

            if ((string.Format("{0:x8}", nCrc).ToUpper() != sMHex.Substring(24)))
            {
                return -1;
            }

            string sHex = string.Empty;

            for (int n = 0; n < 6; n++ )
            {
                // Each of the first six digits selects an index between 6 and 21. For example, if
                // digit 0 is 'A' (10), the character at index 16 is taken.
                sHex += sMHex[6 + Convert.ToInt32(sMHex[n].ToString(), 16)].ToString();
            }

            int nVol = -1;

            try
            {
                // Six hex digits give at most FFFFFF, which is 16777215.
                nVol = Convert.ToInt32(sHex, 16);
            }
            catch (Exception)
            {
                return -1;
            }
            return nVol;
        }

        public static string LinkCNToM(string sM, string sCN)
        {
            // The original length is kept so that the "0" added for padding is cut off again on
            // return.
            int n = sM.Length;
            // Auffüllung
            if (sM.Length % 2 != 0)
                sM += "0";
            if (sCN.Length % 2 != 0)
                sCN += "0";

            // Format prüfen
            if (Regex.IsMatch(sM + sCN, "[^0-9a-fA-F]"))
                throw new FormatException("Ungültiges Schlüsselformat!");

            StringBuilder verschlSchl = new StringBuilder(sM);

            int minLen = Math.Min(sM.Length, sCN.Length);


            // Only the first minLen digits are XORed, and the rest of sM is kept. For example,
            // "A1" with "0F" gives "ae" in lowercase, which is why Encrypt uppercases the result.
            for (int i = 0; i < minLen; i += 2)
            {
                string s = string.Format("{0:x2}", Convert.ToByte(sM.Substring(i, 2), 16) ^ Convert.ToByte(sCN.Substring(i, 2), 16));
                verschlSchl[i] = s[0];
                verschlSchl[i + 1] = s[1];
            }

            return verschlSchl.ToString().Substring(0, n);
        }

        #endregion // public
    }
}
