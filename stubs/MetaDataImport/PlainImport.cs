// Stand-in for the metadata importers of outside systems (their definition files lie in
// <BIN>\Custom) that the hot-folder service (019 JCService) loads through MEF from <BIN>\Custom and
// without which it does not start. This one reads no index data (it is none of the kinds
// IMetaDataImportSingle/Multi/DataFile); it has the members the service reads: a watched folder
// whose entry names it (JCDataEntry.MetaDataImporter "PlainImport", matched by type name) takes
// the files of its Extension.
using System.ComponentModel.Composition;
using common_cs;
using WELTADOR.Services;

namespace MetaDataImport
{
    [Export(typeof(IMetaDataImport))]
    public class PlainImport : IMetaDataImport
    {
        public string Description { get { return "Ohne Indexdaten"; } }

        /// <summary>The folder's file filter (UADirWatcher.AddDir): PDF and TIFF, the watcher's filter of
        /// the documents module without the XML data files that other importers read.</summary>
        public string Extension { get { return "pdf;tif;tiff;dwtif;dwtiff"; } }

        /// <summary>The documents module, whose files the service turns into jobs.</summary>
        public UniarchModul SupportedModule { get { return UniarchModul.UniDocs; } }
    }
}
