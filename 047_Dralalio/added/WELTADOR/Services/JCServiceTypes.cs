// Missing own types: data types of the job-charger service contract IJCService
// (src/WELTADOR/Services/IJCService.cs), implemented by 019_UAJCService. Members are the ones the
// service implementation uses.
using System.Runtime.Serialization;
using UAManagement;

namespace WELTADOR.Services
{
    /// <summary>What IniDataChanged does with a monitored-directory entry.</summary>
    public enum DataAction
    {
        add,
        delete,
    }

    /// <summary>E-mail notification of the server manager.</summary>
    [DataContract]
    public class ManagerInfo
    {
        [DataMember] public bool Enabled { get; set; }
        [DataMember] public string EMail { get; set; }
    }

    /// <summary>Describes one available metadata importer (GetAvailableImporter).</summary>
    [DataContract]
    public class MetaDataInfo
    {
        [DataMember] public string Description { get; set; }
        [DataMember] public string TypeString { get; set; }
        [DataMember] public string Extension { get; set; }
        [DataMember] public int SupportedModule { get; set; }
    }

    /// <summary>Result of GetJobCountFromPath: the number of jobs found in the path.</summary>
    [DataContract]
    public class MonitoringDirInfo
    {
        [DataMember] public int JobCount { get; set; }
    }

    /// <summary>A metadata importer: reads index data that comes with a monitored file.</summary>
    public interface IMetaDataImport
    {
        string Description { get; }
        string Extension { get; }
        common_cs.UniarchModul SupportedModule { get; }
    }

    /// <summary>One monitored directory of the job charger and what to do with its files.</summary>
    [DataContract]
    public class JCDataEntry
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string UsedDirectory { get; set; }
        [DataMember] public common_cs.UniarchModul Modul { get; set; }
        [DataMember] public global::Dralalio.Context.FIBU Fibu { get; set; }
        [DataMember] public int MandNr { get; set; }
        [DataMember] public int Kanzlei { get; set; }
        [DataMember] public int BetriebNr { get; set; }
        [DataMember] public bool SubDirsAsMandant { get; set; }
        [DataMember] public UAKInfo UAK { get; set; }
        /// <summary>Kuerzel of the receiving user or name of the receiving group.</summary>
        [DataMember] public string Receiver { get; set; }
        /// <summary>1 = user, 2 = standard user, 3 = group.</summary>
        [DataMember] public int ReceiverType { get; set; }
        [DataMember] public string Job { get; set; }
        /// <summary>Type name of the IMetaDataImport to use, or empty.</summary>
        [DataMember] public string MetaDataImporter { get; set; }
    }
}
