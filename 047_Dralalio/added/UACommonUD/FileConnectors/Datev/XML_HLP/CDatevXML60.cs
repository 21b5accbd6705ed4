// Own code that the tree lacks: the DATEV "Unternehmen online" XML export in format 6.0
// (DATEV_UO_Version 6 and every value other than 4 and 5), written from its callers
// (SystemJobExecuteActions, UAThmbCtrl of 037) and the ledger schema classes of XML60/Ledger. Walk and
// packages: CDatevXMLExportBase; ledger file: CDatevXMLLedgerBase; this class names the 6.0 entry
// classes and the larger package size of format 6 (100 MB, as CDatevXMLonline_Helper checks).
using System;
using Dralalio.Context;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Ledger = Dralalio.UACommonUD.FileConnectors.Datev.XML60.Ledger;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public class CDatevXML60 : CDatevXMLLedgerBase
    {
        public CDatevXML60(CMandantContextData mandantData, IExternFibu externFibu, string sExportDir, string sFilePattern, bool bMarkExported, CdatevXMLExportSettings settings)
            : base(mandantData, externFibu, sExportDir, sFilePattern, bMarkExported, settings)
        {
        }

        protected override string ArchiveVersion { get { return "6.0"; } }

        protected override long MaxPackageSize { get { return 100L * 1024 * 1024; } }

        protected override Type PayableLedgerType { get { return typeof(Ledger.accountsPayableLedger); } }

        protected override Type ReceivableLedgerType { get { return typeof(Ledger.accountsReceivableLedger); } }

        protected override Type CashLedgerType { get { return typeof(Ledger.cashLedger); } }
    }
}
