// Missing own type: the stored settings of the job-charger service (019_UAJCService),
// kept in JCService.config next to the service. Members are the ones JCService uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace WELTADOR.Services
{
    [DataContract]
    public class JCData
    {
        private const string ConfigFileName = "JCService.config";

        [DataMember] public ManagerInfo ManagerInfo { get; set; }
        [DataMember] public List<JCDataEntry> DataEntrys { get; set; }
        [DataMember] public bool ConvertOnServer { get; set; }
        /// <summary>Seconds a file must rest unchanged before it is taken.</summary>
        [DataMember] public int MinimumAgeForFiles { get; set; }
        /// <summary>Milliseconds between two tries to open a file exclusively.</summary>
        [DataMember] public int DelayBetweenExclusivAccess { get; set; }
        /// <summary>Buffer size of the directory watchers.</summary>
        [DataMember] public int InternalBufferSize { get; set; }

        public JCData()
        {
            ManagerInfo = new ManagerInfo();
            DataEntrys = new List<JCDataEntry>();
            DelayBetweenExclusivAccess = 1000;
            InternalBufferSize = 8192;
        }

        private static string ConfigPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName); }
        }

        /// <summary>Reads JCService.config; before the first Save there is none and the defaults apply.</summary>
        public static JCData Load()
        {
            if (!File.Exists(ConfigPath))
                return new JCData();
            using (FileStream fs = File.OpenRead(ConfigPath))
            {
                JCData data = (JCData)new DataContractSerializer(typeof(JCData)).ReadObject(fs);
                if (data.ManagerInfo == null) data.ManagerInfo = new ManagerInfo();
                if (data.DataEntrys == null) data.DataEntrys = new List<JCDataEntry>();
                return data;
            }
        }

        public void Save()
        {
            lock (DataEntrys)
            {
                string sTemp = ConfigPath + ".tmp";
                using (FileStream fs = File.Create(sTemp))
                {
                    new DataContractSerializer(typeof(JCData)).WriteObject(fs, this);
                }
                if (File.Exists(ConfigPath)) File.Delete(ConfigPath);
                File.Move(sTemp, ConfigPath);
            }
        }

        /// <summary>Adds a monitored directory and stores the settings (IniDataChanged saves nothing itself).</summary>
        public void Add(JCDataEntry entry)
        {
            lock (DataEntrys)
            {
                DataEntrys.Add(entry);
                Save();
            }
        }

        /// <summary>Removes the entry with this ID and stores the settings; false if there is none.</summary>
        public bool Delete(string sID)
        {
            lock (DataEntrys)
            {
                JCDataEntry entry = DataEntrys.FirstOrDefault(e => e.ID == sID);
                if (entry == null || !DataEntrys.Remove(entry))
                    return false;
                Save();
                return true;
            }
        }
    }
}
