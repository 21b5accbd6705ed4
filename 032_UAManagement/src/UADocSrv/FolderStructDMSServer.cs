using System.Security.Principal;

using UAManagement;
using UAManagement.Archiv;

using System.Runtime.Serialization;
using UAManagement.DiskSpaceChecker;
using UXMLFunctions;

namespace UADocSrv {
    public enum Storagelocation {
        RECHNUNGSWESEN, 
        ALLGEMEIN
    }
}
