using System;
using System.Linq;
using System.Text;

namespace UAManagement.Helpers
{
    public class Blowfish
    {
        BlowfishECB bfECB;
        private byte[] m_key;
        //Beginn der User-Info im String
        private readonly int iBEGIN_USR = 6;

        public byte[] Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        System.Random m_random = new System.Random();
        public Blowfish(string key)
        {
            bfECB = new BlowfishECB();
            
            this.Key = StringToByteArray(key);
            bfECB.Initialize(this.Key, 0, Key.Length);
        }


        /// <summary>
        /// Entschlüsseln eines Strings in das verschlüsselte Format: Länge User|Länge PW|User|Pw
        /// und deren Überprüfung
        /// </summary>
        /// <param name="strToDecrypt">Verschlüsselter String (HEX String für C# Dll)</param>
        /// <returns>string entschlüsseltes Format Länge User|Länge PW|User|Pw</returns>
        public string DecryptToFormat(string strToDecrypt)
        {
            int iPad;
            byte[] bOut = new byte[strToDecrypt.Length];
            byte[] bToDecrypt = null;
            bToDecrypt = HexEncoding.GetBytes(strToDecrypt, out iPad);


            bfECB.Decrypt(bToDecrypt, 0, bOut, 0, bToDecrypt.Length);


            string strSave = string.Empty;
            strSave = ByteArrayToString(bOut);
            return  strSave;
        }
        /// <summary>
        /// Entschlüsseln eines Strings
        /// </summary>
        /// <param name="strToDecrypt">Verschlüsselter String (HEX String für C# Dll)</param>
        /// <returns>string entschlüsselter String</returns>
        public string Decrypt(string strToDecrypt)
        {
            int iPad;
            byte[] bOut = new byte[strToDecrypt.Length];
            byte[] bToDecrypt = null;
            bToDecrypt = HexEncoding.GetBytes(strToDecrypt, out iPad);


            bfECB.Decrypt(bToDecrypt, 0, bOut, 0, bToDecrypt.Length);


            string strSave = string.Empty;
            strSave = ByteArrayToString(bOut);

            string strOut = string.Empty;
            //Wegschneiden DoppelNULL
            strSave = strSave.Substring(0, strSave.IndexOf('\0', 0));
            char[] vcIn = strSave.ToCharArray();
            for (int ix = 0; ix < vcIn.Length / 2; ix++)
            {
                strOut += vcIn[ix * 2];
            }
            return strOut;
        }
        /// <summary>
        /// Verschlüsseln des Usernamen und Passwort
        /// </summary>
        /// <param name="strUser">Username</param>
        /// <param name="strPwd">Passwort</param>
        /// <returns>string verschlüsselter String, der an die DLL gegeben werden muß.</returns>
        public string EncryptStr(string strUser,string strPwd)
        {
            int iUser = strUser.Length;
            int iPW = strPwd.Length;
            strUser = strUser.ToUpper();
            int iBlock = (int)((iUser + iPW + 1  + 2 + 4) / 8 + 1) * 8;
            string strIn = string.Format("{0:d2}{1:d4}{2}{3}",iUser,iPW,strUser,strPwd);

            byte[] bIn = new byte[iBlock];
            bIn = StringToByteArray(strIn);

            byte[] bOut = new byte[iBlock];
            for (int ix = 0;ix<bIn.Length;ix++)
            {
                bOut[ix] = bIn[ix];
            }

            byte[] bEncr = new byte[bOut.Length];

            bfECB.Encrypt(bOut, 0, bEncr, 0, bOut.Length);

            return HexEncoding.ToString(bEncr);

        }

        /// <summary>
        /// Verschlüsselung eines Normalen Strings, der aus der Karte gelesen wurde.
        /// </summary>
        /// <param name="toEncrypt">Enthält den zu verschlüsselnden String</param>
        /// <returns>Verschlüsselter String (Hex-String für .Net Wrapper)</returns>
        public string Encrypt(string toEncrypt)
        {
            int ilen = toEncrypt.Length;
            //Vielfaches von 8 + 2 + 4 
            int iBlock = (int)((ilen + 1 + 2 + 4) / 8 + 1)*8;

            char[] szUnique = new char[iBlock*2];

            int i = 0;
            for (int ix = 0; ix < toEncrypt.Length; ix++)
            {
                szUnique[i] = toEncrypt[ix]; i++;
                szUnique[i] = (char)m_random.Next(1, 27); i++;
            }

            byte[] bEnServer = new byte[iBlock*2];
            byte[] bUnique = CharToByteArray(szUnique);
            
            bfECB.Encrypt(bUnique, 0, bEnServer, 0, szUnique.Length);

            return HexEncoding.ToString(bEnServer);
        }
        public string DecryptStr(string strUser,string strIn, ref string strOut)
        {
            int iLenght = strIn.Length;
            strUser = strUser.ToUpper();

            string strDummy = DecryptToFormat(strIn);
            try
            {
                if (!string.IsNullOrEmpty(strDummy))
                {
                    string strUsr = strDummy.Substring(0, 2);
                    string strPWD = strDummy.Substring(2, 4);
                    int iUsr = Convert.ToInt32(strUsr,10);
                    int iPWD = Convert.ToInt32(strPWD,10);

                    strOut = strDummy.Substring(iBEGIN_USR, strDummy.Length - iBEGIN_USR);
                    strOut = strOut.Substring(iUsr, iPWD);
                }
            }
            catch (ArgumentOutOfRangeException )
            { }
            
            return strDummy;
        }

 

       /// <summary>
       /// Print bytes as hex.
       /// </summary>
        public string HexPrint(byte[] buf)
        {
            StringBuilder sb = new StringBuilder(buf.Length * 3);
            for (int i = 0, n = buf.Length; i < n; ++i)
            {
                sb.Append(buf[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// String to byte-Array
        /// </summary>
        /// <param name="str">Normaler String</param>
        /// <returns>byte[] Byte-Array</returns>
        public  byte[] StringToByteArray(string str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }
        /// <summary>
        /// char-Array to byte-Array
        /// </summary>
        /// <param name="str">char-Array asc </param>
        /// <returns>byte[] Byte-Array</returns>
        public byte[] CharToByteArray(char[] str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Byteausgabe auf ASCII-Zeichen
        /// </summary>
        /// <param name="arr">Byte-Array</param>
        /// <returns>String mit Text</returns>
        public  string ByteArrayToString(byte[] arr)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(arr);
        }
    }
}
