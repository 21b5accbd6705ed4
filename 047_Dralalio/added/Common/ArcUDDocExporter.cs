// Missing own type: Archive.GetUDDocExporter hands out an ArcUDDocExporter for the
// logged-in user with the user's temp folder as working folder. No caller uses more than the
// constructor yet, so the exporter only keeps these two.
using Dralalio.Context;

namespace Dralalio.Common
{
    public class ArcUDDocExporter
    {
        public CUserContext UserContext { get; private set; }
        public string TempDir { get; private set; }

        public ArcUDDocExporter(CUserContext userContext, string tempDir)
        {
            UserContext = userContext;
            TempDir = tempDir;
        }
    }
}
