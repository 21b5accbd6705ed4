/*
 * Wraps one Blowfish ECB cipher, keyed in the constructor from a string's ASCII bytes, to turn
 * strings into hex ciphertext and back. Encrypt and Decrypt pair up: each character is followed by
 * a random filler and the block-aligned buffer is zero-padded. EncryptStr and DecryptStr pair up:
 * two- and four-digit length fields precede the user and password.
 */
using System;
using System.Text;
using BlowfishNET;
using System.Linq;
using System.Windows.Forms;

namespace L1
{
    public class Blowfish
    {
        // ECB mode with no padding
        private BlowfishECB bfECB;
        /// <summary>
        /// Setting Key later does not re-key bfECB, which keeps using the constructor's key.
        /// </summary>
        private byte[] m_key;
        public byte[] Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// Konstruktor für den Aufruf benötigt den Key
        /// </summary>
        /// <param name="key">done</param>
        public Blowfish(string key)
        {
            bfECB = new BlowfishECB();

            Key = StringToByteArray(key);

            bfECB.Initialize(Key, 0, Key.Length);
        }

        //First 6 Bytes are used for checks. So the User-String starts at iBEGIN_USR.
        readonly Int32 iBEGIN_USR = 6;

        System.Random m_random = new System.Random();

        /// <summary>
        /// Entschlüsselt einen gegebenen Hexecodierten String und formatiert diesen richtig
        /// </summary>
        /// <param name="strToDecrypt">done</param>
        /// <returns></returns>
        public string DecryptToFormat(string strToDecrypt)
        {
            int length = 0;
            // There is one output byte per input character, so bytes past decBytes.Length stay
            // zero and come back as trailing '\0' characters.
            byte[] encBytes = new byte[strToDecrypt.Length];
            byte[] decBytes = null;

            decBytes = HexEncoding.GetBytes(strToDecrypt, out length);

            bfECB.Decrypt(decBytes, 0, encBytes, 0, decBytes.Length);

            string str1 = string.Empty;
            str1 = ByteArrayToString(encBytes);

            return str1;
        }

        public string Decrypt(string strToDecrypt)
        {
            int length = 0;
            byte[] encBytes = new byte[strToDecrypt.Length];
            byte[] decBytes = null;

            decBytes = HexEncoding.GetBytes(strToDecrypt, out length);

            bfECB.Decrypt(decBytes, 0, encBytes, 0, decBytes.Length);

            string str1 = string.Empty;
            str1 = ByteArrayToString(encBytes);

            string strOut = string.Empty;

            // Cuts at the first '\0'. If there is none, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            str1 = str1.Substring(0, str1.IndexOf('\0', 0));
            char[] arrayNoZero = str1.ToCharArray();
            // Keeps the even indices and drops the fillers that Encrypt put at the odd ones:
            // "aXbY" becomes "ab".
            for(int i = 0; i < arrayNoZero.Length/2; i++)
            {
                strOut += arrayNoZero[i * 2].ToString();
            }
            return strOut;
        }


        public string EncryptStr(string strUser, string strPwd)
        {
            //Zeichenlänge eingeben
            int userpos = strUser.Length;
            int pwdpos = strPwd.Length;

            strUser = strUser.ToUpper();
            //Beginn Usrname
            int sum = 8 * ((userpos + pwdpos + 1 + 2 + 4) / 8 + 1);
            //+6 Länge des Feldes Login PW End Parameter + 1 esetzt den Rest mit nullen auf
            string szUserStr = string.Format("{0:d2}{1:d4}{2}{3}", userpos, pwdpos, strUser, strPwd);

            // For "abc" and "xy", szUserStr is "030002ABCxy" (11 chars) and sum = 8 * ((3 + 2 + 7)
            // / 8 + 1) = 16. The buffer is always at least two bytes longer than the string.
            byte[] byteArUserData = new byte[sum];
            byteArUserData = StringToByteArray(szUserStr);

            // Copying into a sum-byte buffer zero-pads the data to a multiple of the 8-byte block.
            byte[] byteArDataB = new byte[sum];
            for (int j = 0; j < byteArUserData.Length; j++)
            {
                byteArDataB[j] = byteArUserData[j];
            }
            byte[] byteCoded = new byte[byteArDataB.Length];
            bfECB.Encrypt(byteArDataB, 0, byteCoded, 0, byteArDataB.Length);

            return HexEncoding.ToString(byteCoded);
        }

        public string Encrypt(string toEncrypt)
        {
            int userpos = toEncrypt.Length;

            // For 3 characters, sum = 8 * ((3 + 7) / 8 + 1) = 16, so the 32 slots hold 6 data and
            // filler characters and the rest are '\0'.
            int sum = 8 * ((userpos + 1 + 2 + 4) / 8 + 1);
            char[] charArUserData = new char[sum * 2];

            int ichar = 0;

            for (int i = 0; i < toEncrypt.Length; i++ )
            {
                charArUserData[ichar] = toEncrypt[i];
                ichar++;
                // Fillers run from 1 to 26 and are never 0, so the first '\0' that Decrypt finds
                // lies after the data.
                charArUserData[ichar] = Convert.ToChar(m_random.Next(1, 27));
                ichar++;
            }

            byte[] byteCoded = new byte[sum * 2];

            
            byte[] cArr = CharToByteArray(charArUserData);

            bfECB.Encrypt(cArr, 0, byteCoded, 0, charArUserData.Length);

            return HexEncoding.ToString(byteCoded);
        }

        public string DecryptStr(string strUser, string strIn, ref string strOut)
        {
            strUser = strUser.ToUpper();

            string decryptedString = DecryptToFormat(strIn);

            try
            {
                if (!string.IsNullOrEmpty(decryptedString))
                {
                    // For "030002ABCxy", userlength is 3 and pwdlength is 2. Skipping the six
                    // prefix characters leaves "ABCxy" plus padding, and Substring(3, 2) yields
                    // "xy".
                    string userLength = decryptedString.Substring(0, 2);
                    string pwdLength = decryptedString.Substring(2, 4);

                    int userlength = Convert.ToInt32(userLength, 10);
                    int pwdlength = Convert.ToInt32(pwdLength, 10);
                    strOut = decryptedString.Substring(iBEGIN_USR, decryptedString.Length - iBEGIN_USR);
                    strOut = strOut.Substring(userlength, pwdlength);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // If the lengths don't fit the text, strOut keeps the caller's value.
                MessageBox.Show(ex.ToString());
            }

            // Returns the whole decrypted text with its prefix and zero padding, not the password.
            return decryptedString;
        }

        public String HexPrint(byte[] buf)
        {
            StringBuilder sb = new StringBuilder(buf.Length * 3);
            for (int i = 0, n = buf.Length; i < n; i++)
                sb.Append(buf[i].ToString("x2"));

            return sb.ToString();

        }

        /// <summary>
        /// Uses ASCII, so characters above 127 become '?' and each character maps to one byte.
        /// </summary>
        public byte[] StringToByteArray(string str)
        {
            return new System.Text.ASCIIEncoding().GetBytes(str);
        }

        public byte[] CharToByteArray(char[] str)
        {
            return new System.Text.ASCIIEncoding().GetBytes(str);
        }

        public string ByteArrayToString(byte[] arr)
        {
            return new System.Text.ASCIIEncoding().GetString(arr);
        }
    }
}
