using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Linq;

namespace L1
{
    public class TripleDESFileCrypt
    {
        //to make this work, the xoml byte data needs to have an over-write-able position in the stream. Does the stream have that available?
        //Even if it did, this would add extra complexity in marking the data that has been encrypted, or not. Not giving us a backwards compatible surface.
        //To avoid that, we pop a marker on the front of the byte array (xoml file), that is unique, and then
        //check if the unique characters are present. If so, we run decryption on the rest of the array, and then marker is unencrypted.
        readonly Byte[] _byteMarker;
        TripleDESCryptoServiceProvider _algorithm;

        /// <summary>
        /// Utility to allow easy encryption and decryption of XOML files using Triple DES standards
        /// </summary>
        /// <param name="sKey">This is the nonce used to encrypt. Will be transformed into MD5 hash before operations. It must be supplied to decipher.</param>
        /// <param name="marker">This is some string to put in front of the file to suggest it is encrypted/not encrypted - default uses '#JSXOML#'</param>
        /// <returns></returns>
        public TripleDESFileCrypt(string sKey, string marker = "#JSXOML#")
        {
            _byteMarker = UTF8Encoding.UTF8.GetBytes(marker);

            _algorithm = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();

            Byte[] hash = hasher.ComputeHash(UTF8Encoding.UTF8.GetBytes(sKey));
            
            _algorithm.Key = hash;
            _algorithm.Mode = CipherMode.ECB;
            _algorithm.Padding = PaddingMode.PKCS7;

        }

        /// <summary>
        /// Takes a byte array, and returns another byte array of encrypted information
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Byte[] EncodeBytes(Byte[] data)
        {
            using (ICryptoTransform encryptor = _algorithm.CreateEncryptor())
            {
                return PerformCryptography(encryptor, data);
            }
        }

        /// <summary>
        /// Takes a byte array, and returns another byte array of decrypted information
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Byte[] DecodeBytes(Byte[] data)
        {
            using (ICryptoTransform decryptor = _algorithm.CreateDecryptor())
            {
                return PerformCryptography(decryptor, data);
            }
        }

        private Byte[] PerformCryptography(ICryptoTransform cryptoTransform, Byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(data, 0, data.Length);
                    cryptoStream.FlushFinalBlock();
                    return ms.ToArray();
                }    
            }
        }

        private string DecodedBytesToString(Byte[] decodedBytes) {  return UTF8Encoding.UTF8.GetString(decodedBytes); }
        private Byte[] DecodedBytesFromString(string decodedString) {  return UTF8Encoding.UTF8.GetBytes(decodedString); }

        private bool WriteBytesToFile(string sXOMLFile, byte[] bytes)
        {
            File.WriteAllBytes(sXOMLFile, bytes);
            return true;
        }

        private byte[] ReadBytesFromFile(string xomlPath)
        {
            return File.ReadAllBytes(xomlPath);   
        }

        /// <summary>
        /// Tells if the bytes are encrypted, with the marker
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private bool IsEncrypted(byte[] bytes)
        {
            return bytes.Length >= _byteMarker.Length &&
                bytes.Take(_byteMarker.Length).ToArray().SequenceEqual(_byteMarker);
        }

        /// <summary>
        /// Indicates if the provided file is encrypted, by checking the first series of characters to match predefined marker.
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns>True if first characters match marker exactly. False if Not Encrypted, or is stored in another arragenment without marker.</returns>
        public bool IsEncrypted(string sPath)
        {
            //Intentionally using yet another way for straight reading bytes.
            using (FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                Byte[] bytes = br.ReadBytes(_byteMarker.Length);
                return IsEncrypted(bytes);
            }
        }

        /// <summary>
        /// Reads the text of a file, assumes UTF8.
        /// </summary>
        /// <param name="xomlPath"></param>
        /// <returns></returns>
        public string ReadFromFile(string xomlPath)
        {
            Byte[] bytes = ReadBytesFromFile(xomlPath);
            Byte[] decrypted = bytes;
            if (IsEncrypted(bytes))
            {
                decrypted = DecodeBytes(bytes.Skip(_byteMarker.Length).ToArray());
            }

            return DecodedBytesToString(decrypted);
        }

        /// <summary>
        /// Takes a string and writes it encrypted into the xoml file provided, preceded by the marker.
        /// Assumes UTF8 encoding.
        /// </summary>
        /// <param name="xomlContent"></param>
        /// <param name="sXOMLFile"></param>
        /// <returns></returns>
        public bool WriteToFile(string xomlContent, string sXOMLFile)
        {
            Byte[] dataBytes = DecodedBytesFromString(xomlContent);
            Byte[] bytes = EncodeBytes(dataBytes);

            Byte[] output = _byteMarker.Concat(bytes).ToArray();

            return WriteBytesToFile(sXOMLFile, output);
        }
    }
}
