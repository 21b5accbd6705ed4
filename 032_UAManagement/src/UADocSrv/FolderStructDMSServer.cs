using System.Security.Principal;

using UAManagement;
using UAManagement.Archiv;

using System.Runtime.Serialization;

namespace UADocSrv {
    public enum Storagelocation {
        RECHNUNGSWESEN, 
        ALLGEMEIN
    }
}
