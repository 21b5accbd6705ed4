// Missing own code: the connector of the ADDON Fibu, named by SystemJobExecuteActions
// (CreateExternFibu) and IExternalFibuHelper. The entry masks (046) and the booking proposal dialog
// test for it to apply the reverse-charge (§ 13b) rules of this Fibu. The tree holds no exchange
// format of ADDON, so it exchanges nothing: see CLocalKontenConnect.
using Dralalio.Context;

namespace Dralalio.UACommonUD.ExternalFibu
{
    public class CAddConnect : CLocalKontenConnect
    {
        public CAddConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext)
            : base(systemContext, userContext, mandantenContext)
        {
        }
    }
}
