using System.Security.Principal;

using UAManagement;
using UAManagement.Archiv;

using System.Runtime.Serialization;
using UAManagement.DiskSpaceChecker;
using UXMLFunctions;

namespace UADocSrv {
    /// <summary>
    /// Sent across the service boundary, so only the three DataMember fields travel and renaming
    /// them changes the wire contract.
    /// </summary>
    [DataContract]
    public class SyncFileInfo {
        [DataMember]
        public long ts;
        [DataMember]
        public string path;
        [DataMember]
        public long length;
    }

    public enum Storagelocation {
        RECHNUNGSWESEN, 
        ALLGEMEIN
    }
}
