// Added for the build: the property page of the DATEV pro personal account export
// (CDlgExpDatevProPK), whose class is not in the snapshot. Like CExpDatevPK it holds the export
// directory, advisor, mandant, year and account length, next to the current mandant's values;
// WriteExp writes the accounts as a DATEV format file (Debitoren/Kreditoren) into
// <export dir>\<mandant>_<name>\PK\.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.FileConnectors.Datev;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
    public class CExpDatevProPK : CPropertiesViewBuilder
    {
        private readonly CDatevPro _Dat;
        private int _nBerater;

        public CExpDatevProPK(CMandantContext mandantenContext, CSystemContext systemContext)
        {
            _MandantenContext = mandantenContext.Data;
            _SystemContext = systemContext.Data;
            _Dat = new CDatevPro(mandantenContext.Data, Guid.NewGuid().ToString("N").ToUpper());
            DatevExportDir = string.Empty;
            BenKurz = "";
            SachKontoLenDatev = 4;
            KontenkreiseCurrent = new SAColumnSetting();
            KontenkreiseCurrent.Debitor.Von = 10000;
            KontenkreiseCurrent.Debitor.Bis = 69999;
            KontenkreiseCurrent.Kreditor.Von = 70000;
            KontenkreiseCurrent.Kreditor.Bis = 99999;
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

        [ReadOnly(true), Category("Aktueller Mandant"), DisplayName("Kontenkreise"), Description("Kontenkreise.")]
        [TypeCastContainer(typeof(NestedClass))]
        public SAColumnSetting KontenkreiseCurrent { get; set; }

        /// <summary>
        /// Writes the accounts; false when the directory cannot be created or cleared or the file
        /// cannot be written.
        /// </summary>
        public bool WriteExp(DsLieferanten.LIEFERANTENDataTable ExpTable)
        {
            string sFullExpPath = ExportPath(DatevExportDir, MandantNrCurrent, MandantNrDatev, _MandantenContext, "PK");
            if (sFullExpPath == null)
                return false;
            _Dat.TblPK = ExpTable;
            try
            {
                return _Dat.Write(sFullExpPath, Berater.ToString(), MandantNrDatev, Year2DigitMax, SachKontoLenDatev, BenKurz, "Personenkonten") != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The folder <export dir>\<mandant>_<name>\<kind>: created when missing, emptied when it
        /// holds files and the user agrees. Null when no export dir is set or the folder cannot be
        /// created or emptied.
        /// </summary>
        internal static string ExportPath(string sExportDir, int nMandantNrCurrent, int nMandantNrDatev, CMandantContextData mandant, string sKind)
        {
            if (string.IsNullOrEmpty(sExportDir))
                return null;
            string sSubDir = common_cs.CHelpers.IsThisDebugMode() && nMandantNrCurrent != nMandantNrDatev
                ? string.Format("{0}_Debug", nMandantNrDatev.ToString("00000000"))
                : string.Format("{0}_{1}", mandant.MandantNr.ToString("00000000"), mandant.BESCHR);
            string sFullExpPath = Path.Combine(sExportDir, sSubDir, sKind);
            if (!Directory.Exists(sFullExpPath))
            {
                try { Directory.CreateDirectory(sFullExpPath); }
                catch (Exception) { return null; }
            }
            else if (Directory.GetFiles(sFullExpPath).Length > 0 || Directory.GetDirectories(sFullExpPath).Length > 0)
            {
                if (MessageBox.Show(string.Format("Achtung! Das Exportverzeichnis \n\"{0}\" ist nicht leer.\nSollten die Dateien gelöscht werden?", sFullExpPath),
                                    "Exportverzeichnis ist nicht leer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try { Directory.Delete(sFullExpPath, true); Directory.CreateDirectory(sFullExpPath); }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format("Das Verzeichnis \n\"{0}\" \nkonnte nicht geleert werden.", sFullExpPath), "Fehler");
                        return null;
                    }
                }
            }
            return sFullExpPath;
        }
    }
}
