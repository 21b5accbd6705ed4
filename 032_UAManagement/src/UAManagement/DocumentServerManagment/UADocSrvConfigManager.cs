using UAManagement.Serializer;
using System.IO;
using System.Xml.Serialization;
using System;

namespace UAManagement.DocumentServerManagment
{
    /// <summary>
    /// Loads and saves UADocSrvData as XML in the common application data folder. Errors are
    /// reported through LastError rather than exceptions.
    /// </summary>
    public class UADocSrvConfigManager
    {
        /// <summary>
        /// The last error that occured.
        /// </summary>
        public string LastError
        {
            get { return _sLastError; }
        }

        private UADocSrvData _data;
        /// <summary>
        /// Reads / writes the inifile.
        /// </summary>
        public UADocSrvData Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        /// <summary>
        /// Returns true if the directoy entries are empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Throws if Data or DIRS is null, so Load must have succeeded first. A single
                // blank directory is enough to count as empty.
                if (string.IsNullOrWhiteSpace(Data.DIRS.DATA) || string.IsNullOrWhiteSpace(Data.DIRS.LOGLOBAL) || string.IsNullOrWhiteSpace(Data.DIRS.ROOT))
                {
                    return true;
                }
                return false;
            }

        }

        private string _sLastError = string.Empty;
        private string _sIni = string.Empty;

        //standard ctor
        public UADocSrvConfigManager()
        {
            _sIni = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\UADocSrv.config";
        }
        /// <summary>
        /// Saves the content (as xml).
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // LastError is overwritten on every save, even when the save succeeds.
            bool rval = CXmlSerializer.Serialize(_data, _sIni);
            _sLastError = CXmlSerializer.LastError;

            return rval;
        }
        /// <summary>
        /// Loads the content (as xml).
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            UADocSrvData newData = null;
            try
            {
                if (File.Exists(_sIni))
                {
                    newData = CXmlSerializer.Deserialize<UADocSrvData>(_sIni);

                    // Throws if deserializing returned null. The catch reports that as a load
                    // failure.
                    if (string.IsNullOrWhiteSpace(newData.ServerId))
                    {
                        //write a new one
                        newData.ServerId = Guid.NewGuid().ToString("N").ToUpper();
                        // A generated id is written back at once so it stays the same across
                        // loads. The result of that write is only reflected in LastError.
                        CXmlSerializer.Serialize(newData, _sIni);
                        _sLastError = CXmlSerializer.LastError;
                    }

                }
                else
                {
                    string sDir = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO";
                    if (!Directory.Exists(sDir))
                    {
                        Directory.CreateDirectory(sDir);
                    }
                    // Service stays null in a new file. Only DIRS is created.
                    newData = new UADocSrvData();
                    newData.ServerId = Guid.NewGuid().ToString("N").ToUpper();

                    //Neuer DirScanner-Eintrag mit Default-Konstruktor erstellen (muss instanziiert sein)
                    newData.DIRS = new DirConfigEntry();
                    
                    //Neuerstellen der XML, da DIRS nicht vorhanden gewesen ist
                    CXmlSerializer.Serialize(newData, _sIni);

                    _sLastError = CXmlSerializer.LastError;
                }

            }
            catch (Exception ex)
            {
                _sLastError = ex.ToString();
                return false;
            }
            // _data only changes when the load succeeds. On failure the previous data is kept.
            _data = newData;

            return true;
        }
    }
    //serializeable, xml
    public class UADocSrvData
    {
        public string ServerId { get; set; }

        public ServiceModeEntry Service { get; set; }
        public DirConfigEntry DIRS { get; set; }
    }
    /// <summary>
    /// Diese Klasse ist besonders wichtig um die Logfiles zu beeinflussen.
    /// </summary>
    public class ServiceModeEntry
    {
        /// <summary>
        /// Gibt an ob Fehlermeldungen reingeschrieben werden.
        /// </summary>
        public bool ServiceMode { get; set; }
        private string _Info = "Zur Ausgabe von erweiterten Log-Ausgaben in die Datei UADocSrv_Logfile.txt";

        [XmlAttribute()]
        public string Info
        {
            // The setter ignores the value, so whatever text is in the file, the fixed text is
            // written back on the next save.
            set { _Info = "Zur Ausgabe von erweiterten Log-Ausgaben in die Datei UADocSrv_Logfile.txt"; }
            get { return _Info; }
        }
    }
    /// <summary>
    /// Verwaltung der Directory für den DirScanner.
    /// </summary>
    public class DirConfigEntry
    {
        /// <summary>
        /// Gibt die Directory für die Data.ini an.
        /// </summary>
        public string DATA { get; set; }
        /// <summary>
        /// Gibt die Directory für die Logfiles an.
        /// </summary>
        public string LOGLOBAL { get; set; }
        public string ROOT { get; set; }
    }
}
