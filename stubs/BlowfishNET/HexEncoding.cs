// Stand-in for BlowfishNET's HexEncoding helper: bytes <-> hexadecimal text.
using System;
using System.Text;

namespace BlowfishNET
{
    public class HexEncoding
    {
        /// <summary>Hex text of the bytes, two upper-case digits per byte.</summary>
        public static string ToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>Bytes of a hex string; characters that are no hex digits (and an odd last digit) are skipped and counted in discarded.</summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder(hexString.Length);
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c)) digits.Append(c); else discarded++;
            }
            if (digits.Length % 2 != 0) { discarded++; digits.Length--; }
            byte[] result = new byte[digits.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return result;
        }
    }
}
