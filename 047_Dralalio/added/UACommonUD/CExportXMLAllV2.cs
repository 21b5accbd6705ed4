// Added for the build: CExportXMLAllV2, the XML export in format version 2, which CExternArchiveV2,
// CExternArchiveFBASC and the client (UDInstance) use but which is not in the snapshot. It takes the
// steps of the following version (CExportXMLAllV3) with the version 2 dataset (DsXMLExport2, which
// has the same tables), so the XML file carries DsXMLExport2 as its root.
using Dralalio.Context;
using Dralalio.DB;

namespace Dralalio.UACommonUD
{
    public class CExportXMLAllV2 : CExportXMLAllV3
    {
        public CExportXMLAllV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, bool bOnlyXML
            , bool bSetDocState) : base(systemContext, mandantenContext, userContext, sDir, extFibu, bOnlyXML, bSetDocState)
        {
        }

        protected override DsXMLExport3 NewDataSet() { return new DsXMLExport2(); }
    }
}
