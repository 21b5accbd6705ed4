/*
 * Encrypts text into files with a symmetric cipher and reads it back, using a byte marker at the
 * start of the file to tell encrypted files from plain ones. FileCryptBuilder hashes a passphrase
 * into a key, sets up an AES or Triple DES algorithm with it, and hands that algorithm to
 * FileCrypt. When writing, FileCrypt encodes the string as UTF-8, encrypts it, puts the marker in
 * front and writes the file. When reading, it strips the marker and decrypts, or returns the bytes
 * as plain UTF-8 text if the marker is absent. Writing and reading must use the same key, marker,
 * mode and padding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UAManagement.Crypto
{
    public class FileCryptBuilder
    {
        /// <summary>
        /// MD5 always gives 16 bytes, whatever the passphrase length. AES takes these as a 128-bit
        /// key and Triple DES as a two-key 128-bit key.
        /// </summary>
        private static byte[] GetHashFromString(string sKey)
        {
            MD5CryptoServiceProvider hashMd5 = new MD5CryptoServiceProvider();
            return hashMd5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(sKey));
        }

        /// <summary>
        /// The IV length follows the block size: 128 bits give 16 zero bytes for AES, and 64 bits
        /// give 8 for Triple DES. Mode and padding are set once here, so every encryptor and
        /// decryptor made later shares them.
        /// </summary>
        private static SymmetricAlgorithm InitializeAlgorithm(SymmetricAlgorithm algorithm, byte[] keyBytes, CipherMode mode, PaddingMode paddingMode)
        {
            algorithm.Key = keyBytes;
            // The file carries no IV: a fixed one lets another instance with the same key read it whole.
            algorithm.IV = new byte[algorithm.BlockSize / 8];
            algorithm.Mode = mode;
            algorithm.Padding = paddingMode;
            return algorithm;
        }

        /// <summary>
        /// Defaults to CBC with PKCS7 padding. A file written under one mode or padding cannot be
        /// read by an instance set up with another.
        /// </summary>
        public static FileCrypt CreateAesCryptoFileCrypt(string sKey, string marker, CipherMode mode = CipherMode.CBC, PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            byte[] hashedKey = GetHashFromString(sKey);
            return new FileCrypt(InitializeAlgorithm(new AesCryptoServiceProvider(), hashedKey, mode, paddingMode), sKey, marker);
        }

        /// <summary>
        /// Defaults to ECB, unlike the CBC default of the AES factory.
        /// </summary>
        public static FileCrypt CreateTripleDESCryptoFileCrypt(string sKey, string marker, CipherMode mode = CipherMode.ECB, PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            byte[] hashedKey = GetHashFromString(sKey);
            return new FileCrypt(InitializeAlgorithm(new TripleDESCryptoServiceProvider(), hashedKey, mode, paddingMode), sKey, marker);
        }
    }
    public class FileCrypt
    {
        /// <summary>
        /// Holds the UTF-8 bytes of the marker, which are written ahead of every encrypted file and
        /// compared against when reading.
        /// </summary>
        private readonly byte[] _byteMarker;
        private SymmetricAlgorithm _algorithm;
        protected string _sKey = "";

        public FileCrypt(SymmetricAlgorithm algorithm, string sKey, string marker = "#JSXOML#")
        {
            _algorithm = algorithm;
            if (this._algorithm == null)
                throw new ArgumentNullException("algorithm");
            if (string.IsNullOrWhiteSpace(sKey))
            {
                throw new ArgumentNullException("sKey");
            }
            if (string.IsNullOrWhiteSpace(marker))
            {
                throw new ArgumentNullException("marker");
            }
            _sKey = sKey;
            this._byteMarker = ASCIIEncoding.UTF8.GetBytes(marker);
        }

        private byte[] EncodeBytes(byte[] data)
        {
            using (var encoder = _algorithm.CreateEncryptor())
            {
                return this.PerformCryptography(encoder, data);
            }
        }

        private byte[] DecodeBytes(byte[] data)
        {
            using (var decoder = _algorithm.CreateDecryptor())
            {
                return this.PerformCryptography(decoder, data);
            }
        }

        private byte[] PerformCryptography(ICryptoTransform cryptoTransform, byte[] data)
        {
            using (var ms = new MemoryStream())
            using (var cryptoStream = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(data, 0, data.Length);
                // FlushFinalBlock pads and emits the last block; without it, ToArray would miss
                // that block. For example, 20 bytes under AES with PKCS7 padding become 32.
                cryptoStream.FlushFinalBlock();

                return ms.ToArray();
            }
        }

        private string DecodedBytesToString(byte[] decodedBytes)
        {
            return Encoding.UTF8.GetString(decodedBytes);
        }

        private byte[] DecodedBytesFromString(string decodedString)
        {
            return Encoding.UTF8.GetBytes(decodedString);
        }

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
        /// Only the leading bytes are checked, so plain content that happens to start with the
        /// marker is also sent to decryption.
        /// </summary>
        private bool IsEncrypted(byte[] bytes)
        {
            return bytes.Length >= this._byteMarker.Length && bytes.Take(this._byteMarker.Length).ToArray<byte>().SequenceEqual<byte>((IEnumerable<byte>)this._byteMarker);
        }

        public bool IsEncrypted(string sPath)
        {
            using (FileStream fileStream = new FileStream(sPath, FileMode.Open, FileAccess.Read))
            using (var binReader = new BinaryReader(fileStream))
            {
                // ReadBytes returns fewer bytes on a short file, so an empty file or one shorter
                // than the marker reports false. A missing file throws from the FileStream.
                var bytesMarker = binReader.ReadBytes(this._byteMarker.Length);
                return IsEncrypted(bytesMarker);
            }
        }

        public string ReadFromFile(string xomlPath)
        {
            byte[] rawXomlBytes = this.ReadBytesFromFile(xomlPath);
            byte[] decodedBytes = rawXomlBytes;
            // Without the marker, the bytes are taken as plain UTF-8, so unencrypted files still
            // read. With the marker, decrypting under another key or mode may throw instead of
            // returning text.
            if (IsEncrypted(rawXomlBytes))
            {
                byte[] skipedRawXomlBytes = rawXomlBytes.Skip<byte>(this._byteMarker.Length).ToArray<byte>();
                decodedBytes = DecodeBytes(skipedRawXomlBytes);
            }
            return DecodedBytesToString(decodedBytes);
        }

        public string ReadFromStream(MemoryStream stream)
        {
            // ToArray returns the whole buffer whatever the stream's current position, and the
            // steps then match ReadFromFile.
            byte[] rawXomlBytes = stream.ToArray();
            byte[] decodedBytes = rawXomlBytes;
            if (IsEncrypted(rawXomlBytes))
            {
                byte[] skipedRawXomlBytes = rawXomlBytes.Skip(this._byteMarker.Length).ToArray<byte>();
                decodedBytes = DecodeBytes(skipedRawXomlBytes);
            }
            return DecodedBytesToString(decodedBytes);
        }

        /// <summary>
        /// Always encrypts and overwrites the target, returning true or throwing. With the default
        /// 8-byte marker, 20 bytes of text under AES become 8 + 32 = 40 bytes on disk.
        /// </summary>
        public bool WriteToFile(string xomlContent, string sXOMLFile)
        {
            byte[] decodedBytes = this.DecodedBytesFromString(xomlContent);
            byte[] bytes = this.EncodeBytes(decodedBytes);
            byte[] array = this._byteMarker.Concat(bytes).ToArray<byte>();
            return this.WriteBytesToFile(sXOMLFile, array);
        }
    }
}
