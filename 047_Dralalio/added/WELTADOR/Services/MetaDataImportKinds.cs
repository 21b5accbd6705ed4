// Missing own types: the kinds of metadata importer the job-charger service
// (019_UAJCService) tells apart. Importers are plug-ins found through MEF as IMetaDataImport; these
// interfaces hold the one call the service makes on each kind.
using System.Collections.Generic;
using Dralalio.Common;

namespace WELTADOR.Services
{
    /// <summary>An importer that gives the index data of one document file.</summary>
    public interface IMetaDataImportSingle : IMetaDataImport
    {
        /// <summary>Index field name to value (e.g. SYS_ARO, SYS_JOB_BESCHREIBUNG).</summary>
        Dictionary<string, string> GetIndexforSingleDocument(string sFile, JCDataEntry entry);
    }

    /// <summary>An importer that makes whole documents out of one delivered file.</summary>
    public interface IMetaDataImportMulti : IMetaDataImport
    {
        IEnumerable<UDDocument> GetDocuments(string sFile, JCDataEntry entry);
    }

    /// <summary>An importer whose index data comes in a separate data file next to the document.</summary>
    public interface IMetaDataImportDataFile : IMetaDataImport
    {
        /// <summary>Waits for the data file that belongs to sFile, copies it beside sFile and returns its path; empty on timeout.</summary>
        string TryGetAndCopyDataFile(string sFile, JCDataEntry entry);
    }
}
