// Missing own type: Dralalio.UACommonUD.ExternalFibu.IExternalFibuHelper.GetExternFibu,
// with which the archive (Archive.ExportAndTypes.cs) and the system job actions get the connector of the Fibu the
// installation is set up for. The choice is the one of SystemJobExecuteActions.CreateExternFibu:
// DATEV (the installation's [MODUS] FIBU=DATEV) and SELF use DATEV, DATEV Pro (FibuExtension "DATEVPRO") or Integra (FibuExtension "INTEGRA"), ADDON
// and ADATA their own connectors (CAddConnect, CAdataConnect), WACHS the WAC connector; FAV7, FAVW,
// KANZLEI_RECHTSWESEN and all other Fibus have none. backendMode is handed to the DATEV connectors
// (no dialogs in service jobs). bCreated tells whether a connector was made.
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.UACommonUD.FileConnectors.Integra;

namespace Dralalio.UACommonUD.ExternalFibu
{
    public static class IExternalFibuHelper
    {
        public static IExternFibu GetExternFibu(CSystemContext sysContext, CUserContext usrContext, CMandantContext mandContext,
            UniarchModul modul, ref bool bCreated, bool backendMode)
        {
            IExternFibu ef = null;
            switch (sysContext.Data.Fibu)
            {
                case FIBU.DATEV:
                case FIBU.SELF:
                    string sExt = (sysContext.Data.FibuExtension ?? "").ToUpper();
                    if (sExt == "DATEVPRO")
                        ef = new CDatevProConnect(sysContext, usrContext, mandContext, backendMode);
                    else if (sExt == "INTEGRA")
                    {
                        CExportIntegra expIntegra = new CExportIntegra(usrContext.Data.DTV_TARGETDIR, sysContext, mandContext);
                        ef = new CCustomConnect(sysContext, usrContext, mandContext, new CustomFibus.Integra.CIntegraFibu(null, null, expIntegra, null));
                        ef.SettingsProvider = new CDatevSettingsViewBuilder(sysContext.Data, usrContext.Data, mandContext);
                    }
                    else
                        ef = new CDatevConnect(sysContext, usrContext, mandContext, backendMode);
                    break;
                case FIBU.ADDON:
                    ef = new CAddConnect(sysContext, usrContext, mandContext);
                    break;
                case FIBU.ADATA:
                    ef = new CAdataConnect(sysContext, usrContext, mandContext);
                    break;
                case FIBU.WACHS:
                    ef = new CWACConnect(sysContext, usrContext, mandContext);
                    break;
            }
            bCreated = ef != null;
            return ef;
        }
    }
}
