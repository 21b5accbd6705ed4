/*
 * Loads the job server settings from JobServer.config under the common application data folder and
 * fills in missing sections with defaults. When that file is absent, it builds settings from
 * DBWCFJobServerData if the older UAService.config exists, or from fixed defaults otherwise, and
 * tries to write them to JobServer.config. JobServerData and the entry classes define the XML
 * layout, with Info texts as attributes and workflow aliases as Entry elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UAManagement.Server;
using UAManagement.Serializer;
using System.IO;

namespace common_cs.WFJobManagment
{
    public class JobServerConfigManager
    {
        JobServerData _data;

        public JobServerData Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Current settings file; Save and Load use only this path.
        /// </summary>
        string _sNewIni = "";
        /// <summary>
        /// Older settings file; only its existence is checked, to choose how ConvertOldConfig fills
        /// the settings.
        /// </summary>
        string sIni = string.Empty;
        /// <summary>
        /// Reads or creates the settings during construction, so Data is set as soon as the object
        /// exists; a deserialization error for an existing file is not caught here.
        /// </summary>
        public JobServerConfigManager()
        {
            sIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\UAService.config";
            _sNewIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\JobServer.config";

            // Set only when OCR_PARALLEL was missing; the other defaults filled in below stay in
            // memory until Save is called.
            bool bSave = false;
            if (System.IO.File.Exists(_sNewIni))
            {
                _data = CXmlSerializer.Deserialize<JobServerData>(_sNewIni);
                // The Info text is overwritten on every load, and a null Threads makes this line
                // throw.
                _data.Threads.Info = "Standardwert 1 (Experimentel)";
                if (_data.OCR_PARALLEL == null)
                {
                    // A missing OCR_PARALLEL starts at 1 and clears the OCR section, and only this
                    // case saves the file.
                    _data.OCR_PARALLEL = new OCRConfigEntry();
                    _data.OCR_PARALLEL.Parallel = 1;
                    _data.OCR = null; //Bereinigen Job Server Config
                    bSave = true;
                }
                if(_data.PerformanceCounter == null)
                {
                    _data.PerformanceCounter = new EnablePerformanceCounterConfigEntry();
                    _data.PerformanceCounter.Enable = 1;
                    _data.PerformanceCounter.Info = "0 = Disabled, 1 = Enabled";
                }

                if(_data.OCR != null && string.IsNullOrWhiteSpace(_data.OCR.Info))
                {
                    _data.OCR.Info = "0 = P2TA, 3 = P2TB";
                }

                if(_data.EncryptXOMLOnStart == null)
                {
                    _data.EncryptXOMLOnStart = new EncryptXOMLOnStartConfigEntry();
                    _data.EncryptXOMLOnStart.Mode = 1;
                }
                // Runs after the block above, so EncryptXOMLOnStart is never null here.
                if(string.IsNullOrWhiteSpace(_data.EncryptXOMLOnStart.Info))
                {
                    _data.EncryptXOMLOnStart.Info = "0 = Keine Aktion, 1 = XOML Dateien werden beim Start verschlüsselt.";
                }

                // 0 is raised to 1; negative values are kept.
                if (_data.OCR_PARALLEL.Parallel == 0)
                {
                    _data.OCR_PARALLEL.Parallel = 1;
                }

                if (bSave)
                    Save();
            }
            else
            {
                _data = ConvertOldConfig();
                // Write errors are ignored, so the converted settings may exist only in memory and
                // the conversion runs again on the next construction.
                try
                {
                    CXmlSerializer.Serialize<JobServerData>(_data, _sNewIni);
                }
                catch (Exception)
                {}
            }
        }

        /// <summary>
        /// Fills EndPoint, PoolDir, LOID, WorkflowDirectory, Threads and OCR_PARALLEL, while OCR,
        /// PerformanceCounter, EncryptXOMLOnStart and WorkflowAlias stay null. When the old file
        /// exists the values come from DBWCFJobServerData; otherwise they come from the fixed
        /// defaults below.
        /// </summary>
        private JobServerData ConvertOldConfig()
        {
            JobServerData jobConfig = new JobServerData();
            if (System.IO.File.Exists(sIni))
            {
                DBWCFJobServerData dbwcfData = new DBWCFJobServerData(WCFServerType.WCFJobServer);
                jobConfig.EndPoint = new EndPointConfigEntry();
                jobConfig.EndPoint.Servername = dbwcfData.Servername;
                jobConfig.EndPoint.Port = dbwcfData.Port;
                jobConfig.EndPoint.Binding = "wsHttpBinding";
                jobConfig.PoolDir = dbwcfData.DirPool;
                jobConfig.LOID = "200000";
                jobConfig.WorkflowDirectory = dbwcfData.WorkflowDir;
                jobConfig.Threads = new ThreadsConfigEntry();
                jobConfig.Threads.Info = "Standardwert 1 (Experimentel)";
                jobConfig.Threads.ParalellOCR = dbwcfData.ParalellOCR;
                jobConfig.OCR_PARALLEL = new OCRConfigEntry();
                jobConfig.OCR_PARALLEL.Parallel = 1;

            }
            else
            {
                jobConfig.EndPoint = new EndPointConfigEntry();
                jobConfig.EndPoint.Servername = "localhost";
                jobConfig.EndPoint.Port = 8001;
                jobConfig.EndPoint.Binding = "wsHttpBinding";
                jobConfig.PoolDir = @"c:\Dralalio\WF\DDPOOL";
                jobConfig.LOID = "200000";
                jobConfig.WorkflowDirectory = @"C:\ProgramData\TORDALIO\Dralalio\WF";
                jobConfig.Threads = new ThreadsConfigEntry();
                jobConfig.Threads.Info = "Standardwert 1 (Experimentel)";
                jobConfig.Threads.ParalellOCR = 1;
                jobConfig.OCR_PARALLEL = new OCRConfigEntry();
                jobConfig.OCR_PARALLEL.Parallel = 1;
            }

            return jobConfig;
        }
        /// <summary>
        /// Writes Data to JobServer.config and returns the serializer's result.
        /// </summary>
        public bool Save()
        {
            return CXmlSerializer.Serialize<JobServerData>(_data, _sNewIni);
        }


        /// <summary>
        /// Rereads JobServer.config and replaces Data only on success; any exception, including one
        /// from a null Threads, returns false and keeps the current Data. Unlike the constructor,
        /// it fills in no missing sections.
        /// </summary>
        public bool Load()
        {
            JobServerData data = null;
            try
            {
                data = CXmlSerializer.Deserialize<JobServerData>(_sNewIni);
                data.Threads.Info = "Standardwert 1 (Experimentel)";


            }
            catch (Exception)
            {
                return false;
            }

            _data = data;

            return true;
        }

    }

    /// <summary>
    /// XML shape of JobServer.config; WorkflowAlias items are written as Entry elements.
    /// </summary>
    public class JobServerData
    {
        public EndPointConfigEntry EndPoint { get; set; }
        public string PoolDir { get; set; }
        public string LOID { get; set; }
        public string WorkflowDirectory { get; set; }
        public OCRModeConfigEntry OCR { get; set; }
        public OCRConfigEntry OCR_PARALLEL { get; set; }
        public EnablePerformanceCounterConfigEntry PerformanceCounter { get; set; }
        public ThreadsConfigEntry Threads { get; set; }

        [XmlArrayItem(ElementName = "Entry")]
        public List<WorkflowAliasEntry> WorkflowAlias { get; set; }

        public EncryptXOMLOnStartConfigEntry EncryptXOMLOnStart { get; set; } 
    }


    public class EndPointConfigEntry
    {
        public string ServerId { get; set; }
        public string Servername { get; set; }
        public int Port { get; set; }
        public string Binding { get; set; }
    }

    public class HostConfigEntry
    {
        public string HostInstance { get; set; }
        public string UserPwd { get; set; }
        public bool Enabled { get; set; }
    }

    public class ThreadsConfigEntry
    {
        public int ParalellOCR { get; set; }

        /// <summary>
        /// Info properties in these entries are written as XML attributes rather than elements.
        /// </summary>
        [XmlAttributeAttribute()]
        public string Info { get; set; }
    }

    public class OCRModeConfigEntry
    {
        public int Mode { get; set; }
        public int Parallel { get; set; }
        [XmlAttributeAttribute()]
        public string Info { get; set; }
    }

    public class OCRConfigEntry
    {
        public int Parallel { get; set; }

        
    }

    public class EnablePerformanceCounterConfigEntry
    {
        public int Enable { get; set; }

        [XmlAttributeAttribute()]
        public string Info { get; set; }
    }

    public class EncryptXOMLOnStartConfigEntry
    {
        public int Mode { get; set; }
        [XmlAttributeAttribute()]
        public string Info { get; set; }
    }

    /// <summary>
    /// Each alias entry stores workflow, alias and module name as attributes of an Entry element.
    /// </summary>
    public class WorkflowAliasEntry
    {
        
        [XmlAttributeAttribute()]
        public string Workflow { get; set; }

        [XmlAttributeAttribute()]
        public string Alias { get; set; }

        [XmlAttributeAttribute()]
        public string Modul { get; set; }
    }
}
