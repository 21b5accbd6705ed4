// Added for the build: the DATEV pro ledger account export that the system job
// ExportSachkontenDatevPro calls, not in the snapshot. The Sachkonten counterpart of CExpDatevProPK
// (constructor order as CExpDatevSK): it holds the export directory, advisor, mandant, year and
// account length; WriteExp writes the ledger accounts as a DATEV format file (category 20) into
// <export dir>\<mandant>_<name>\SK\.
using System;
using System.ComponentModel;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.FileConnectors.Datev;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
    public class CExpDatevProSK : CPropertiesViewBuilder
    {
        private readonly CDatevPro _Dat;
        private int _nBerater;

        public CExpDatevProSK(CSystemContext systemContext, CMandantContext mandantenContext)
        {
            _MandantenContext = mandantenContext.Data;
            _SystemContext = systemContext.Data;
            _Dat = new CDatevPro(mandantenContext.Data, Guid.NewGuid().ToString("N").ToUpper());
            DatevExportDir = string.Empty;
            BenKurz = "";
            SachKontoLenDatev = 4;
        }

        [Category("Datev"), DisplayName("Exportverzeichnis"), Description("Exportverzeichnis eingeben.")]
        [TypeCastContainer(typeof(FolderBrowseEditor))]
        public string DatevExportDir { get; set; }

        [Category("Datev"), DisplayName("Berater"), Description("Datev Beraternummer. Mögliche Werte: 1001 – 9999999.")]
        public int Berater { get { if (_nBerater == 0) _nBerater = 1001; return _nBerater; } set { _nBerater = value; } }

        [Category("Datev"), ReadOnly(true), DisplayName("Benutzerkürzel"), Description("Das Benutzerkürzel.")]
        public string BenKurz { get; set; }

        [Category("Datev"), DisplayName("Mandantennummer"), Description("Die Nummer des Mandanten in Datev.")]
        public int MandantNrDatev { get; set; }

        [Category("Datev"), DisplayName("Jahr"), Description("Aktuelles Wirtschaftsjahr, 4-stellig.")]
        public int Year2DigitMax { get; set; }

        [Category("Datev"), ReadOnly(true), DisplayName("Sachkontolänge"), Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenDatev { get; set; }

        [ReadOnly(true), Category("Aktueller Mandant"), DisplayName("Mandantennummer"), Description("Die Nummer des aktuellen Mandanten.")]
        public int MandantNrCurrent { get; set; }

        [ReadOnly(true), Category("Aktueller Mandant"), DisplayName("Sachkontolänge"), Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenCurrent { get; set; }

        /// <summary>
        /// Writes the accounts; false when the directory cannot be created or cleared or the file
        /// cannot be written.
        /// </summary>
        public bool WriteExp(DsKonten.KONTENDataTable ExpTable)
        {
            string sFullExpPath = CExpDatevProPK.ExportPath(DatevExportDir, MandantNrCurrent, MandantNrDatev, _MandantenContext, "SK");
            if (sFullExpPath == null)
                return false;
            _Dat.TblSK = ExpTable;
            try
            {
                return _Dat.Write(sFullExpPath, Berater.ToString(), MandantNrDatev, Year2DigitMax, SachKontoLenDatev, BenKurz, "Sachkonten") != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
