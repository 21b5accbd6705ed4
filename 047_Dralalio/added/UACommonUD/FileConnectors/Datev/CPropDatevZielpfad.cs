// Added for the build: the target directory page of the DATEV pro booking export
// (CDlgDatevProExport), whose class is not in the snapshot; shown in a property view beside the
// header settings (CPropDatevProVorlauf).
using System.ComponentModel;
using common_cs.AppSettings;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public class CPropDatevZielpfad
    {
        [DisplayName("Zielverzeichnis"), Description("Verzeichnis, in das die Exportdatei geschrieben wird.")]
        [TypeCastContainer(typeof(FolderBrowseEditor))]
        public string TargetDir { get; set; } = "";
    }
}
