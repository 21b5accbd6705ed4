/*
 * Carries the settings of one export job as plain properties with no logic, so every value comes
 * from whoever builds the request. The [Serializable] attribute is what lets
 * SystemJobInfo.SetJobArgsData accept it as job arguments.
 */
namespace Dralalio.UACommon.SystemActivity
{
    using System;
    using common_cs;
    using UAManagement.Capture;
    using UAManagement.Fibu;

    [Serializable()]
    public class ExportRequest
    {
        public string Kuerzel { get; set; }
        public string StackID { get; set; }
        public int MandNr { get; set; }
        public int Kanzlei { get; set; }
        public UniarchModul Modul { get; set; }
        public NodeType NodeType { get; set; }
        public string[] IDs { get; set; }
        public DataExportType DataExportType { get; set; }
        public Dralalio.Common.EXPORT_TYPE ExportType { get; set; }
        public bool WithAnnoBranding { get; set; }
        public bool WithHoldStructure { get; set; }
    }
}
