/*
 * Encrypts strings with a Blowfish cipher in ECB mode, keyed once from a UTF-8 string, and returns
 * the ciphertext as text that the decrypt methods read back. EncryptStr writes length-prefixed
 * user and password text that DecryptStr splits apart again, while Encrypt puts a random filler
 * after each character that Decrypt drops again. Both pad with zero bytes to whole 8-byte blocks,
 * and the decrypt side strips or cuts at those zeros.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using BlowfishNET;

namespace UAManagement.Helpers
{
    public class Blowfish
    {
        /// <summary>
        /// Keyed only in the constructor; setting Key later changes m_key but not the key this
        /// cipher uses.
        /// </summary>
        private BlowfishECB bfECB;

        private byte[] m_key;
        /// <summary>
        /// Get/Set den Schlüssel zum ver/entschlüsseln
        /// </summary>
        public byte[] Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// Length of the prefix EncryptStr writes: two digits for the user length plus four for the
        /// password length.
        /// </summary>
        readonly int iBEGIN_USR = 6;

        readonly RandomNumberGenerator m_random = RandomNumberGenerator.Create();

        /// <summary>
        /// Yields 1 to 26. Bytes of 234 (9 × 26) or more are drawn again so the remainder is evenly
        /// spread. The result is never 0, so a filler can never be mistaken for the zero padding
        /// Decrypt cuts at.
        /// </summary>
        private int NextFillValue()
        {
            byte[] b = new byte[1];
            do
            {
                m_random.GetBytes(b);
            } while (b[0] >= 234);
            return (b[0] % 26) + 1;
        }

        /// <summary>
        /// Konstruktor. Initialiert eine Instanz des Blowfish Algorithmus
        /// </summary>
        /// <param name="key">Schlüssel</param>
        public Blowfish(string key)
        {
            bfECB = new BlowfishECB();

            Key = StringToByteArray(key);
            bfECB.Initialize(Key, 0, Key.Length);
        }

        /// <summary>
        /// Removes every zero character, which undoes the block padding added by EncryptStr.
        /// </summary>
        public string DecryptToFormat(string strToDecrypt)
        {
            int toDet = 0;
            byte[] bOut = new byte[strToDecrypt.Length];
            byte[] toDecrypt = null;
            
            toDecrypt = HexEncoding.GetBytes(strToDecrypt, out toDet);
            bfECB.Decrypt(toDecrypt, 0, bOut, 0, toDecrypt.Length);
            string strOut = string.Empty;
            strOut = ByteArrayToString(bOut);
            return strOut.Replace("\0", "");
        }

        public string Decrypt(string strToDecrypt)
        {
            int toDet = 0;
            byte[] bOut = new byte[strToDecrypt.Length];
            byte[] toDecrypt = null;

            toDecrypt = HexEncoding.GetBytes(strToDecrypt, out toDet);
            bfECB.Decrypt(toDecrypt, 0, bOut, 0, toDecrypt.Length);
            string strOut = string.Empty;
            strOut = ByteArrayToString(bOut);
            string strRet = string.Empty;

            // Encrypt leaves at least 16 zero characters after its data, so the first zero marks
            // the end. Even indexes then hold the input and odd ones the filler, e.g. "a?b?" gives
            // "ab".
            strOut = strOut.Substring(0, strOut.IndexOf('\0', 0));
            char[] ca = strOut.ToCharArray();
            for (int i = 0; i < ca.Length / 2; i++)
            {
                strRet += ca[i * 2].ToString();
            }
            return strRet;
        }


        public string EncryptStr(string strUser, string strPwd)
        {
            // Example: user "abc" and password "xy" give "0302ABCxy"; the user part is
            // upper-cased.
            string strIn = string.Format("{0:d2}{1:d4}{2}{3}", strUser.Length, strPwd.Length, strUser.ToUpper(), strPwd);

            byte[] bStrIn = StringToByteArray(strIn);
            // Always adds 1 to 8 zero bytes: 9 bytes become 16, and exactly 16 become 24.
            byte[] bTmp = new byte[bStrIn.Length + (8 - bStrIn.Length % 8)];
            bStrIn.CopyTo(bTmp, 0);
            byte[] bCph = new byte[bTmp.Length];
            
            bfECB.Encrypt(bTmp, 0, bCph, 0, bTmp.Length);
            
            return HexEncoding.ToString(bCph);
        }

        public string Encrypt(string toEncrypt)
        {
            int ctLen = toEncrypt.Length;
            // For 5 characters, 8 * ((12 / 8) + 1) = 16, so tmpBuf holds 32 chars: 10 used and 22
            // left as zero.
            int iSize = 8 * (((ctLen + 1 + 2 + 4) / 8) + 1);
            char[] tmpBuf = new char[iSize * 2];
            int myc = 0;
            for (int x = 0; x < toEncrypt.Length; x++)
            {
                tmpBuf[myc] = toEncrypt[x];
                myc++;
                // The random filler makes the same input encrypt differently on each call.
                tmpBuf[myc] = System.Convert.ToChar(NextFillValue());
                myc++;
            }
            byte[] encPwd = new byte[iSize * 2];
            byte[] pwd = CharToByteArray(tmpBuf);
            bfECB.Encrypt(pwd, 0, encPwd, 0, tmpBuf.Length);
            return HexEncoding.ToString(encPwd);
        }

        /// <summary>
        /// Returns the whole decrypted text and writes the password part to strOut. Example:
        /// "0302ABCxy" gives lengths 3 and 2; dropping the first 6 characters leaves "ABCxy", and
        /// Substring(3, 2) yields "xy".
        /// </summary>
        public string DecryptStr(string strUser, string strIn, ref string strOut)
        {
            int ctLen = strIn.Length;
            strUser = strUser.ToUpper();
            byte[] pwd = new byte[ctLen];
            byte[] decPwd = new byte[ctLen];
            string temp = DecryptToFormat(strIn);
            try
            {
                if (!string.IsNullOrEmpty(temp))
                {
                    string myCapUser = temp.Substring(0, 2);
                    string myCapPwd = temp.Substring(2, 4);
                    int iByteCapUser = System.Convert.ToInt32(myCapUser, 10);
                    int iByteCapPwd = System.Convert.ToInt32(myCapPwd, 10);

                    strOut = temp.Substring(iBEGIN_USR, temp.Length - iBEGIN_USR);
                    // If the stated lengths run past the text, the exception is caught below and
                    // strOut keeps its previous value.
                    strOut = strOut.Substring(iByteCapUser, iByteCapPwd);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            return temp;
        }
        /// <summary>
        /// Writes two lowercase hex digits per byte.
        /// </summary>
        public string HexPrint(byte[] buf)
        {
            StringBuilder sbUI = new StringBuilder(buf.Length * 3);
            for (int i = 0, len = buf.Length; i < len; ++i)
                sbUI.Append(buf[i].ToString("x2"));

            return sbUI.ToString();
        }
        /// <summary>
        /// Konvertiert einen String in ein entsprechendes Byte-Array
        /// </summary>
        /// <param name="str">zu konvertierender String</param>
        /// <returns>der konvertierende String als ins Byte-Array umgewandelt</returns>
        public byte[] StringToByteArray(string str)
        {            
            return new System.Text.UTF8Encoding().GetBytes(str);
        }

        public byte[] CharToByteArray(char[] str)
        {
            return new System.Text.UTF8Encoding().GetBytes(str);
        }

        /// <summary>
        /// Konvertiert ein Byte-Array in einen entsprechenden String
        /// </summary>
        /// <param name="arr">das Byte-Array</param>
        /// <returns>der aus dem Byte-Array erzeugte String</returns>
        public string ByteArrayToString(byte[] arr)
        {
            return new System.Text.UTF8Encoding().GetString(arr);
        }
    }
}
