/*
 * Creates a CSV importer by passing the settings, the four numbers and the DSN string on to
 * CSVImporter, and keeps its own copies of them in private fields.
 */
using Dralalio.UACommonUD.CSVConnector;
using System.Data.SqlClient;


namespace Dralalio.UACommonUD
{
    public class PCSVKostenstellenImporter:CSVImporter
    {
        private CSVImportSettings _csvImpSett;

        private int _nMandNr ;
        private int _nKanzlei;
        private int _nFibu;
        private int _nBetriebNr;
        private string _sDSN;

        /// <summary>
        /// The base always receives false as its last argument; its effect is defined in
        /// CSVImporter.
        /// </summary>
        public PCSVKostenstellenImporter(CSVImportSettings csvImpSett, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, string sDSN): base(csvImpSett,nMandNr,nKanzlei,nFibu,nBetriebNr,sDSN,false)
        {
            _csvImpSett = csvImpSett;
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nFibu = nFibu;
            _nBetriebNr = nBetriebNr;
            _sDSN = sDSN;
        }
    }
}
