// Own code that the tree lacks: the DATEV "Unternehmen online" XML export in format 5.0
// (DATEV_UO_Version 5), written from its callers (SystemJobExecuteActions, UAThmbCtrl of 037) and the
// ledger schema classes of XML50/Ledger. Walk and packages: CDatevXMLExportBase; ledger file:
// CDatevXMLLedgerBase; this class names the 5.0 entry classes.
using System;
using Dralalio.Context;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Ledger = Dralalio.UACommonUD.FileConnectors.Datev.XML50.Ledger;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public class CDatevXML50 : CDatevXMLLedgerBase
    {
        public CDatevXML50(CMandantContextData mandantData, IExternFibu externFibu, string sExportDir, string sFilePattern, bool bMarkExported, CdatevXMLExportSettings settings)
            : base(mandantData, externFibu, sExportDir, sFilePattern, bMarkExported, settings)
        {
        }

        protected override string ArchiveVersion { get { return "5.0"; } }

        protected override Type PayableLedgerType { get { return typeof(Ledger.accountsPayableLedger); } }

        protected override Type ReceivableLedgerType { get { return typeof(Ledger.accountsReceivableLedger); } }

        protected override Type CashLedgerType { get { return typeof(Ledger.cashLedger); } }
    }
}
