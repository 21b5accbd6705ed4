// Missing own code: the connector of the ADATA Fibu, named by SystemJobExecuteActions
// (CreateExternFibu) and IExternalFibuHelper; the ADATA split mask (046) hands it to CAdataFuncEx.
// Accounts come from the product's own tables (see CLocalKontenConnect); bookings go out through the
// ADATA booking export CExportAdataBW, which asks for the target file itself (so the period and
// directory arguments are not used).
using Dralalio.Context;
using Dralalio.UACommonUD.FileConnectors.Adata;

namespace Dralalio.UACommonUD.ExternalFibu
{
    public class CAdataConnect : CLocalKontenConnect
    {
        public CAdataConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext)
            : base(systemContext, userContext, mandantenContext)
        {
        }

        private CExportAdataBW NewExport()
        {
            return new CExportAdataBW(_SystemContext, _MandantenContext, _UserContext);
        }

        public override void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {
            NewExport().ExpDocuments(new[] { doc });
        }

        public override void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {
            NewExport().ExpFolder(folder);
        }

        public override void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
        {
            NewExport().ExpStapel(stack);
        }
    }
}
