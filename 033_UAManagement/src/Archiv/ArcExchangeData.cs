/*
 * Wraps an archive description with a format version number and a free comment so it can be
 * written to an XML file and read back. Save serializes the whole object, including the nested
 * ArchivInfo and its shelves, with XmlSerializer in the system default text encoding. Load reads
 * it back with DTD processing prohibited and no XML resolver. Neither method throws: each returns
 * a CManageError carrying the exception text, or null on success.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime;

namespace UAManagement.Archiv
{
    [Serializable()]
    public class ArcExchangeData
    {
        /// <summary>
        /// Every constructor except the one taking an explicit version copies this into
        /// ExpFileVersion. It is public, static and writable, so changing it affects every instance
        /// created afterwards.
        /// </summary>
        public static int CURRENT_VERSION = 1;

        private int _ExpFileVersion;
        private string _Comment;
        private ArchivInfo _Archiv;

        public ArcExchangeData()
        {
            Initialize(CURRENT_VERSION, "", null);
        }
        public ArcExchangeData(ArchivInfo data)
        {
            Initialize(CURRENT_VERSION, "", data);
        }

        public ArcExchangeData(string sComment, ArchivInfo data)
        {
            Initialize(CURRENT_VERSION, sComment, data);
        }
        /// <summary>
        /// Keeps the given version instead of CURRENT_VERSION.
        /// </summary>
        public ArcExchangeData(int iVersion, string sComment, ArchivInfo data)
        {
            Initialize(iVersion, sComment, data);
        }
        private void Initialize(int iVersion, string sComment, ArchivInfo data)
        {
            _ExpFileVersion = iVersion;
            _Comment = sComment;
            _Archiv = data;
        }

        public int ExpFileVersion
        {
            get { return _ExpFileVersion; }
            set { _ExpFileVersion = value; }
        }
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }
        public ArchivInfo Archiv
        {
            get { return _Archiv; }
            set { _Archiv = value; }
        }

        /// <summary>
        /// Overwrites an existing file because append is false; the returned error is null when
        /// writing succeeded.
        /// </summary>
        public CManageError Save(string sFileName)
        {
            CManageError error = null;

            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(sFileName, false, System.Text.Encoding.Default))
                {
                    XmlSerializer serializer = new XmlSerializer(this.GetType());
                    serializer.Serialize(sw, this);
                }
            }
            catch (Exception ex)
            {
                string ErrorMsg = "Fehler beim Schreiben der Exportdatei!\n\n" + ex.ToString();
                error = new CManageError(ErrorMsg);
            }
            return error;
        }
        /// <summary>
        /// On failure result stays null and the returned error holds the exception text; on success
        /// the error is null and result holds the read object.
        /// </summary>
        public static CManageError Load(string sFileName, out ArcExchangeData result)
        {
            CManageError error = null;
            result = null;
            try
            {
                using (System.IO.StreamReader sw = new System.IO.StreamReader(sFileName, System.Text.Encoding.Default))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ArcExchangeData));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // A file containing a DTD fails to read and is reported as an error; with no
                    // resolver set, no external resources are fetched.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader xr = XmlReader.Create(sw, settings))
                    {
                        result = (ArcExchangeData)serializer.Deserialize(xr);
                    }
                }
            }
            catch (Exception ex)
            {
                string ErrorMsg = "Fehler beim Lesen der Importdatei!\n\n" + ex.ToString();
                error = new CManageError(ErrorMsg);
            }
            return error;
        }
    }
}
