using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using GdPicture;
using UAManagement.Fibu;

namespace common_cs
{
    /// <summary>
    /// Passwords for protected PDF files: the stored ones (SYS_FILEPWDS) and the ones entered in
    /// this session (AddTemporaryPasswd), tried one after the other when a protected PDF is read.
    /// </summary>
    public class PdfPasswd
    {
        private static readonly List<string> _temporary = new List<string>();
        private readonly string _sConn;

        public PdfPasswd(string sConn)
        {
            _sConn = sConn;
        }

        public FilePasswdInfo[] GetPasswordsInfos()
        {
            using (OdbcConnection con = new OdbcConnection(_sConn))
            {
                con.Open();
                return FilePasswd.GetAll(con) ?? new FilePasswdInfo[0];
            }
        }

        /// <summary>Stored passwords followed by the ones entered in this session.</summary>
        public List<string> GetPasswords()
        {
            List<string> ret = new List<string>();
            foreach (FilePasswdInfo fi in GetPasswordsInfos())
                if (fi != null && !string.IsNullOrEmpty(fi.Encrypted) && !ret.Contains(fi.Encrypted))
                    ret.Add(fi.Encrypted);
            lock (_temporary)
                foreach (string s in _temporary)
                    if (!ret.Contains(s))
                        ret.Add(s);
            return ret;
        }

        public static void AddTemporaryPasswd(string sPwd)
        {
            if (string.IsNullOrEmpty(sPwd))
                return;
            lock (_temporary)
                if (!_temporary.Contains(sPwd))
                    _temporary.Add(sPwd);
        }

        /// <summary>True when the PDF opens with the password (through the PDF engine).</summary>
        public static bool TrySetPassword(string sFile, string sPwd)
        {
            using (GdPicturePDF pdf = new GdPicturePDF())
            {
                if (pdf.LoadFromFile(sFile, false) != GdPictureStatus.OK)
                    return false;
                return pdf.SetPassword(sPwd ?? "") == GdPictureStatus.OK;
            }
        }

        /// <summary>True when the PDF's trailer names an encryption dictionary (/Encrypt).</summary>
        public static bool IsEncrypted(string sFile)
        {
            if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                return false;
            string text = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(sFile));
            return text.Contains("/Encrypt");
        }
    }
}
