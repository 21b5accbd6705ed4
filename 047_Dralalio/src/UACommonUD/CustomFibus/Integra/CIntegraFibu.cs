/*
 * Same shape as the DATEV Connect variant but without an API controller: the constructor takes the
 * four ICustomFibu exchange interfaces, and the properties hand them back unchanged with no null
 * checks or further logic.
 */
namespace Dralalio.UACommonUD.CustomFibus.Integra
{
    public class CIntegraFibu : ICustomFibu
    {
        public IStammDatenExport StammdatenExport
        {
            get { return _iStammdatenExport; }
        }

        public IBewegungsDatenImport BewegungsdatenImport
        {
            get { return _iBewegungsdatenExport; }
        }

        public IStammDatenImport StammdatenImport
        {
            get { return _iStammdatenImport; }
        }

        public IMandantExport MandantExport
        {
            get { return _iMandantImport; }
        }

        private IStammDatenExport _iStammdatenExport = null;
        private IBewegungsDatenImport _iBewegungsdatenExport = null;
        private IStammDatenImport _iStammdatenImport = null;
        private IMandantExport _iMandantImport = null;
        /// <summary>
        /// BewegungsdatenImport and MandantExport return what was passed as iBewegungsdatenExport
        /// and iMandantenImport.
        /// </summary>
        public CIntegraFibu(IStammDatenImport iStammdatenImport, IStammDatenExport iStammdatenExport, IBewegungsDatenImport iBewegungsdatenExport, IMandantExport iMandantenImport)
        {
            _iStammdatenImport = iStammdatenImport;
            _iStammdatenExport = iStammdatenExport;
            _iBewegungsdatenExport = iBewegungsdatenExport;
            _iMandantImport = iMandantenImport;
        }



    }
}
