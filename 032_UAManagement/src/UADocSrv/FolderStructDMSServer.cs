using System.Security.Principal;

using UAManagement;
using UAManagement.Archiv;

using System.Runtime.Serialization;

namespace UADocSrv {
    public enum Storagelocation {
        RECHNUNGSWESEN, 
        ALLGEMEIN,
        // Added for callers that use these names.
        storagelocation_rechungswesen = 2,
        storagelocation_allgemein = ALLGEMEIN
    }
}
