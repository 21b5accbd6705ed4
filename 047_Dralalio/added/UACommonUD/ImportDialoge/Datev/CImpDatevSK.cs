// Added for the build: the property page of the DATEV general ledger account import
// (CDlgImpDatevSK), whose class is not in the snapshot. It mirrors the personal account page
// CImpDatevPK: the file to read, what its header says (mandant, account length, writer) next to
// the current mandant's values, and Load, which reads the file with CDatev.
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.FileConnectors.Datev;

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    public class CImpDatevSK : CPropertiesViewBuilder
    {
        private CDatev _Dat;

        public CImpDatevSK(CMandantContextData mandantenContext)
        {
            _MandantenContext = mandantenContext;
            _Dat = new CDatev(_MandantenContext);
            DatevFileName = string.Empty;
        }

        [Category("Datev"), DisplayName("Importdatei"), Description("Importdatei eingeben."), TypeCastContainer(typeof(OpenFilePathEditor))]
        public string DatevFileName { get; set; }

        [ReadOnly(true), Category("Datev"), DisplayName("Mandantennummer"), Description("Die Nummer des Mandanten."), TypeConverter(typeof(Int32Converter))]
        public int MandantNr { get; set; }

        [ReadOnly(true), Category("Datev"), DisplayName("Sachkontolänge"), Description("Die Länge der Sachkontennummern."), TypeConverter(typeof(Int32Converter))]
        public int SachKontoLen { get; set; }

        [Category("Datev"), ReadOnly(true)]
        public CDatev.SELF_TYP Typ
        {
            get { return _Dat == null ? CDatev.SELF_TYP.NONE : _Dat.Typ; }
        }

        [ReadOnly(true), Category("Aktueller Mandant"), DisplayName("Mandantennummer"), Description("Die Nummer des aktuellen Mandanten."), TypeConverter(typeof(Int32Converter))]
        public int MandantNrCurrent { get; set; }

        [ReadOnly(true), Category("Aktueller Mandant"), DisplayName("Sachkontolänge"), Description("Die Länge der Sachkontennummern."), TypeConverter(typeof(Int32Converter))]
        public int SachKontoLenCurrent { get; set; }

        /// <summary>
        /// Reads the file (an absolute path to an existing file); null when it is missing, is no DATEV
        /// exchange file or holds no general ledger accounts.
        /// </summary>
        public DsKonten.KONTENDataTable Load(string sFilename)
        {
            DatevFileName = sFilename;
            if (string.IsNullOrEmpty(sFilename) || !System.IO.Path.IsPathRooted(sFilename) || !System.IO.File.Exists(sFilename))
            {
                _Dat = new CDatev(_MandantenContext);
                MandantNr = 0;
                SachKontoLen = _Dat.SKLen;
                return null;
            }
            _Dat.LadeDatev(sFilename);

            int iMandantNr;
            if (int.TryParse(_Dat.Vorlauf.sMandant, out iMandantNr))
                MandantNr = iMandantNr;
            else
            {
                MessageBox.Show("Die Datei ist keine Datev-Postversanddatei.", "Datev-Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            SachKontoLen = _Dat.SKLen;
            return _Dat.TblSK;
        }

        public DataTable BuildTable()
        {
            return _Dat.TblSK;
        }
    }
}
