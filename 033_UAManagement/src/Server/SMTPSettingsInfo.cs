/*
 * Holds SMTP connection settings and keeps the password only in encrypted form. The SMTPPASSWD
 * setter encrypts the given text with a Blowfish instance and stores the result in a private
 * field. The getter decrypts that field on every read, so the field holds either ciphertext or its
 * initial empty string.
 */
using UAManagement.Helpers;
using System.Xml.Serialization;

namespace UAManagement.Server
{
    /// <summary>
    /// Informationsklasse für SMTP-Settings
    /// </summary>
    public class SMTPSettingsInfo : IManageInfo
    {
        /// <summary>
        /// 
        /// </summary>
        public string SMTPHOST { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public int SMTPPORT { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string SMTPUSERNAME { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string SMTPPASSWD
        {
            // An empty stored value is returned as an empty string without calling Decrypt.
            get
            {
                Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                if (string.IsNullOrEmpty(_sPasswd))
                    return string.Empty;
                else
                    return bf.Decrypt(_sPasswd);
            }
            // Every assignment is encrypted before it is stored, so only the getter can return the
            // readable text.
            set
            {
                Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                _sPasswd = bf.Encrypt(value);
            }
        }
     

        /// <summary>
        /// Starts empty, so reading SMTPPASSWD before anything is assigned returns string.Empty.
        /// </summary>
        private string _sPasswd = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        public bool SSLEnabled { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public AUTH_TYPE AuthType { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public CManageError Error { get; set; }
    }
}
