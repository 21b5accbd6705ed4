/*
 * Bundles the four exchange interfaces that ICustomFibu requires with a DATEV Connect API
 * controller. All five are handed in through the constructor and returned unchanged by read-only
 * properties. Nothing here creates, checks or calls them, so a property returns null whenever null
 * was passed.
 */
namespace Dralalio.UACommonUD.CustomFibus.DatevConnect
{
    /// <summary>
    /// Klasse arbeitet mit dem Datev Rechnungswesen API Client.
    /// </summary>
    public class CDatevConnectFibu : ICustomFibu
    {
        /// <summary>
        /// Der Datev Client Manager.
        /// </summary>
        public DatevConnectApiClient.Controller.DatevConnectApiClientController DatevApiController 
        { 
            get
            {
                return _DatevApiClient;
            }
        } 

        #region ICustomFibu Member
        public IStammDatenExport StammdatenExport
        {
            get { return _iStammdatenExport; }
        }

        public IBewegungsDatenImport BewegungsdatenImport
        {
            // Returns what the constructor received as iBewegungsdatenExport.
            get { return _iBewegungsdatenExport; }
        }

        public IStammDatenImport StammdatenImport
        {
            get { return _iStammdatenImport; }
        }

        public IMandantExport MandantExport
        {
            // Returns what the constructor received as iMandantenImport.
            get { return _iMandantImport; }
        }
        #endregion

        private DatevConnectApiClient.Controller.DatevConnectApiClientController _DatevApiClient = null;
        private IStammDatenExport _iStammdatenExport = null;
        private IBewegungsDatenImport _iBewegungsdatenExport = null;
        private IStammDatenImport _iStammdatenImport = null;
        private IMandantExport _iMandantImport = null;

        /// <summary>
        /// The parameter order differs from the property order. The Stammdaten import comes first
        /// and the API controller last, and every argument is stored without a null check.
        /// </summary>
        public CDatevConnectFibu(IStammDatenImport iStammdatenImport, IStammDatenExport iStammdatenExport, IBewegungsDatenImport iBewegungsdatenExport, IMandantExport iMandantenImport, DatevConnectApiClient.Controller.DatevConnectApiClientController datevConnectApiClient)
        {
            _iStammdatenImport = iStammdatenImport;
            _iStammdatenExport = iStammdatenExport;
            _iBewegungsdatenExport = iBewegungsdatenExport;
            _iMandantImport = iMandantenImport;
            _DatevApiClient = datevConnectApiClient;
        }
    }
}
