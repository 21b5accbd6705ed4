/*
 * Wraps one archive description with a format version and a free comment so it can be written to
 * an XML export file and read back. Save serializes the current instance with XmlSerializer, and
 * the static Load builds a new instance from a file. Both return null on success and an error
 * object carrying the exception text on failure. Callers check that return value instead of
 * catching exceptions.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace UAManagement.Archiv
{
    [System.Serializable]
    public class ArcExchangeData
    {
        /// <summary>
        /// This field is static and not readonly. XmlSerializer skips static members, so the value
        /// never appears in the file and only seeds new instances.
        /// </summary>
        public static int CURRENT_VERSION = 1;

        private int _ExpFileVersion = 0;
        private string _Comment = string.Empty;
        private ArchivInfo _Archiv = null;

        /// <summary>
        /// XmlSerializer uses this parameterless constructor during Load and then overwrites the
        /// version with the value stored in the file.
        /// </summary>
        public ArcExchangeData()
        {
            Initialize(ArcExchangeData.CURRENT_VERSION, string.Empty, null);
        }

        public ArcExchangeData(ArchivInfo data)
        {
            Initialize(ArcExchangeData.CURRENT_VERSION, string.Empty, data);
        }

        public ArcExchangeData(string sComment, ArchivInfo data)
        {
            Initialize(ArcExchangeData.CURRENT_VERSION, sComment, data);
        }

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
            get => _ExpFileVersion;
            set => _ExpFileVersion = value;
        }

        public string Comment
        {
            get => _Comment;
            set => _Comment = value;
        }

        public ArchivInfo Archiv
        {
            get => _Archiv;
            set => _Archiv = value;
        }



        public CManageError Save(string sFileName)
        {
            CManageError result = null;

            try
            {
                // Passing false overwrites an existing file. Load reads with the same
                // Encoding.Default, so writing and reading use one code page.
                using (StreamWriter xw = new StreamWriter(sFileName, false, Encoding.Default))
                {
                    XmlSerializer xs = new XmlSerializer(GetType());
                    xs.Serialize(xw, this);
                }
            }
            catch (Exception ex)
            {
                result = new CManageError(string.Format("Fehler beim Schreiben der Exportdatei!\n\n{0}", ex.ToString()));
            }

            return result;
        }

        public static CManageError Load(string sFileName, out ArcExchangeData result)
        {
            CManageError Result = null;
            // The out value stays null whenever an error is returned.
            result = null;

            try
            {
                using (StreamReader sr = new StreamReader(sFileName, Encoding.Default))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(ArcExchangeData));

                    result = (ArcExchangeData)xs.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
                Result = new CManageError(string.Format("Fehler beim Lesen der Importdatei!\n\n{0}", ex.ToString()));
            }

            return Result;
        }

    }
}
