// Own code that the tree lacks: the report side of the DATEV "Unternehmen online" XML exporters
// (CDatevXML, CDatevXML50, CDatevXML60), read by the thumbnail control of 037 after the export
// (GetReport, GetFilePath_LatsDetailsLog4Usr, HasExpWarnings).
namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public interface IDatevExportLoging
    {
        /// <summary>Short result text of the last export (counts, packages written).</summary>
        string GetReport();

        /// <summary>Path of the detail log of the last export, or "" when none was written.</summary>
        string GetFilePath_LatsDetailsLog4Usr();

        /// <summary>True when the last export logged a warning or error for a document.</summary>
        bool HasExpWarnings();
    }
}
