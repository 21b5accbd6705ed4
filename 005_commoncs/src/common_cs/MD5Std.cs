using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace common_cs
{
	/// <summary>
	/// Zusammenfassung für MD5.
	/// </summary>
	public class MD5Std
	{
		/// <summary>
		/// The file checksum comes from a native DLL using the stdcall convention.
		/// </summary>
		[DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern string ChecksumMD5File(string szFilename );

		/// <summary>
		/// Berechnet den MD5-Hash-Wert für eine Datei.
		/// </summary>
		/// <param name="file">vollständiger Name der Datei</param>
		/// <returns>(und Rückgabe) des MD5-Hash-Wert für die Datei</returns>
		public string MD5FileChecksum(string file)
		{
			return ChecksumMD5File(file);
		}

        #region MD5 methods for string

        /// <summary>
		/// Berechnet den MD5-Hash-Wert für einen String.
		/// </summary>
		public static string ComputeMD5(string pInput)
        {
            // ASCII turns non-ASCII characters into '?', so such strings hash differently from
            // their UTF-8 form.
            return ComputeMD5(pInput, System.Text.Encoding.ASCII);
        }

        /// <summary>
        /// Berechnet den MD5-Hash-Wert für einen String.
        /// </summary>
        /// <param name="encoding">die Kodierung für das Umwandeln in ein Byte-Array</param>
        /// <returns>(und Rückgabe)berechneter hash fuer einen String</returns>
        public static string ComputeMD5(string pInput, System.Text.Encoding encoding)
        {
            MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] hash = encoding.GetBytes(pInput);
            hash = md5.ComputeHash(hash);
            
            string strRes = "";

            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, giving 32 characters for the 16-byte
                // MD5 hash.
                strRes += hash[i].ToString("x2");
            }

            return strRes;
        }

        #endregion

        /// <summary>
        /// Berechnet den MD5-Hash-Wert für digest acces authentication (hash aus UserName:PW:Nonce)
        /// </summary>
        public static string ComputeDigestAccessAuthenticationCode(string userName, string pwd, string nonce)
        {
            // Hashes "user:password:nonce" as one ASCII string.
            return ComputeMD5( userName + ":" + pwd + ":" + nonce );
        }
	}
}
