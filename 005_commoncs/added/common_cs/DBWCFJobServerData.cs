// Added for the build: the settings of a workflow/job server host that the services, the
// workflow designer and Types read from the old service configuration
// %CommonApplicationData%/TORDALIO/UAService.config (an ini file; the callers report errors in it
// as "Fehler ... aus der Ini : UAService.config ... im Abschnitt \"Persistence HostInstance\"").
// The class was not in the snapshot; it is written from its callers:
//   [Persistence] HostInstance = <leading connection part>;<SQL server\instance>
//                 UserPasswd   = <user>;<password>       (CWFDataHelper.GetPersistenceConnStr)
//   [Server]      Name, Port                             (endpoint of the host)
//   [Dirs]        Pool, Workflow                         (job pool, workflow/template directory)
//   [Threads]     ParalellOCR
// A section [<server type>] (e.g. [WCFApproveServer]) can override any of these keys for one
// server type. Missing keys give the defaults JobServerConfigManager uses when no file exists.
using System;
using System.IO;
using System.Text;
using UAManagement.Server;

namespace common_cs
{
    public class DBWCFJobServerData
    {
        public static string ConfigPath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO"), "UAService.config");
            }
        }

        public WCFServerType ServerType { get; private set; }
        public string PersistenceHost_Instance { get; set; }
        public string PersistenceUserPasswd { get; set; }
        public string Servername { get; set; }
        public int Port { get; set; }
        public string DirPool { get; set; }
        public string WorkflowDir { get; set; }
        public int ParalellOCR { get; set; }

        public DBWCFJobServerData(WCFServerType serverType)
        {
            ServerType = serverType;
            string sFile = ConfigPath;
            string sDataDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO"), "Dralalio");

            PersistenceHost_Instance = Read(sFile, "Persistence", "HostInstance", string.Empty);
            PersistenceUserPasswd = Read(sFile, "Persistence", "UserPasswd", string.Empty);
            Servername = Read(sFile, "Server", "Name", "localhost");
            Port = ReadInt(sFile, "Server", "Port", 8001);
            DirPool = Read(sFile, "Dirs", "Pool", Path.Combine(Path.Combine(sDataDir, "WF"), "DDPOOL"));
            WorkflowDir = Read(sFile, "Dirs", "Workflow", Path.Combine(sDataDir, "WF"));
            ParalellOCR = ReadInt(sFile, "Threads", "ParalellOCR", 1);
        }

        private string Read(string sFile, string sSection, string sKey, string sDefault)
        {
            if (!File.Exists(sFile))
                return sDefault;
            string sValue = ReadRaw(sFile, ServerType.ToString(), sKey, null);
            if (string.IsNullOrEmpty(sValue))
                sValue = ReadRaw(sFile, sSection, sKey, sDefault);
            return sValue;
        }

        private int ReadInt(string sFile, string sSection, string sKey, int nDefault)
        {
            int n;
            return int.TryParse(Read(sFile, sSection, sKey, string.Empty), out n) ? n : nDefault;
        }

        private static string ReadRaw(string sFile, string sSection, string sKey, string sDefault)
        {
            StringBuilder sb = new StringBuilder(1024);
            CHelpers.GetPrivateProfileString(sSection, sKey, sDefault ?? string.Empty, sb, sb.Capacity, sFile);
            return sb.ToString();
        }
    }
}
