/*
 * Presents a DATEV import as properties with display categories: the chosen import file, the
 * client number and account length read from it, and the current client's number, account length
 * and account ranges alongside them. Load checks the path, has the CDatev reader parse the file,
 * takes the client number from the parsed header and the account length from the reader, and
 * returns the reader's table. When Load fails, the reader is replaced by a fresh unloaded
 * instance, so the file values and BuildTable show that empty state until a later Load succeeds.
 */
using System.Drawing.Design;
using System.Data;
using System.Windows.Forms;

using Dralalio.Context;
using common_cs.AppSettings;

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    public class CImpDatevPK : CPropertiesViewBuilder
    {
        /// <summary>
        /// Holds the parsed file; Load replaces it after a failure, so callers should not keep a
        /// reference to it across Load calls.
        /// </summary>
        private Dralalio.UACommonUD.FileConnectors.Datev.CDatev _Dat = null;
        /// <summary>
        /// Changing this through DatevFileName does not read the file; only Load parses it.
        /// </summary>
        private string _sFileName;
        private int _iMandantNr;
        private int _iSachKontoLen;
        private int _iMandantNrCurrent;
        private int _iSachKontoLenCurrent;
        /// <summary>
        /// Both constructors create this and set both of its Von and Bis ranges to zero, so the
        /// getter does not return null unless a caller assigns null.
        /// </summary>
        private Dralalio.UACommonUD.CSVConnector.SAColumnSetting _KontenkreiseCurrent;

        /// <summary>
        /// DatevFileName is the only property of this class not marked ReadOnly, so the import path
        /// is the only value meant to be edited here.
        /// </summary>
        [System.ComponentModel.Category("Datev"),
         System.ComponentModel.DisplayName("Importdatei"),
         System.ComponentModel.Description("Importdatei eingeben."),
         TypeCastContainer(typeof(OpenFilePathEditor))]
        public string DatevFileName
        {
            get { return _sFileName; }
            set { _sFileName = value; }
        }

        [System.ComponentModel.ReadOnly(true),
         System.ComponentModel.Category("Datev"),
         System.ComponentModel.DisplayName("Mandantennummer"),
         System.ComponentModel.Description("Die Nummer des Mandanten."),
         System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
        public int MandantNr
        {
            get { return _iMandantNr; }
            set { _iMandantNr = value; }
        }

        [System.ComponentModel.ReadOnly(true),
         System.ComponentModel.Category("Datev"),
         System.ComponentModel.DisplayName("Sachkontolänge"),
         System.ComponentModel.Description("Die Länge der Sachkontennummern."),
         System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
        public int SachKontoLen
        {
            get { return _iSachKontoLen; }
            set { _iSachKontoLen = value; }
        }

        [System.ComponentModel.Category("Datev"),
         System.ComponentModel.ReadOnly(true)]
        public Dralalio.UACommonUD.FileConnectors.Datev.CDatev.SELF_TYP Typ
        {
            // Returns NONE when no reader exists; otherwise it reports whatever type the current
            // reader holds, including that of a fresh unloaded reader after a failed Load.
            get
            {
                if (_Dat == null)
                    return Dralalio.UACommonUD.FileConnectors.Datev.CDatev.SELF_TYP.NONE;
                else
                    return _Dat.Typ;
            }
        }

        /// <summary>
        /// The three Current properties are zeroed by the constructors and change only through
        /// their setters, never through Load.
        /// </summary>
        [System.ComponentModel.ReadOnly(true),
         System.ComponentModel.Category("Aktueller Mandant"),
         System.ComponentModel.DisplayName("Mandantennummer"),
         System.ComponentModel.Description("Die Nummer des aktuellen Mandanten."),
         System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
        public int MandantNrCurrent
        {
            get { return _iMandantNrCurrent; }
            set { _iMandantNrCurrent = value; }
        }

        [System.ComponentModel.ReadOnly(true),
         System.ComponentModel.Category("Aktueller Mandant"),
         System.ComponentModel.DisplayName("Sachkontolänge"),
         System.ComponentModel.Description("Die Länge der Sachkontennummern."),
         System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
        public int SachKontoLenCurrent
        {
            get { return _iSachKontoLenCurrent; }
            set { _iSachKontoLenCurrent = value; }
        }

        [System.ComponentModel.ReadOnly(true),
         System.ComponentModel.Category("Aktueller Mandant"),
         System.ComponentModel.DisplayName("Kontenkreise"),
         System.ComponentModel.Description("Kontenkreise."),
         TypeCastContainer(typeof(NestedClass))]        
        public Dralalio.UACommonUD.CSVConnector.SAColumnSetting KontenkreiseCurrent
        {
            get { return _KontenkreiseCurrent; }
            set { _KontenkreiseCurrent = value; }
        }

        /// <summary>
        /// Leaves _iSachKontoLen at its default of zero until Load runs.
        /// </summary>
        public CImpDatevPK()
        {
            _Dat = new Dralalio.UACommonUD.FileConnectors.Datev.CDatev(_MandantenContext);
            _sFileName = string.Empty;
            _iMandantNr = 0;
            _iMandantNrCurrent = 0;
            _iSachKontoLenCurrent = 0;
            _KontenkreiseCurrent = new Dralalio.UACommonUD.CSVConnector.SAColumnSetting();
            _KontenkreiseCurrent.Debitor.Von = 0;
            _KontenkreiseCurrent.Debitor.Bis = 0;
            _KontenkreiseCurrent.Kreditor.Von = 0;
            _KontenkreiseCurrent.Kreditor.Bis = 0;
        }

        /// <summary>
        /// Stores the context before the reader is built, so the reader receives the given context.
        /// </summary>
        public CImpDatevPK(CMandantContextData mandantenContext)
        {
            _MandantenContext = mandantenContext;
            _Dat = new Dralalio.UACommonUD.FileConnectors.Datev.CDatev(_MandantenContext);
            _sFileName = string.Empty;
            _iMandantNr = 0;
            _iMandantNrCurrent = 0;
            _iSachKontoLenCurrent = 0;
            _KontenkreiseCurrent = new Dralalio.UACommonUD.CSVConnector.SAColumnSetting();
            _KontenkreiseCurrent.Debitor.Von = 0;
            _KontenkreiseCurrent.Debitor.Bis = 0;
            _KontenkreiseCurrent.Kreditor.Von = 0;
            _KontenkreiseCurrent.Kreditor.Bis = 0;
        }

        /// <summary>
        /// Returns null when the path is missing, relative or not an existing file, when the
        /// header's client number is not an integer, or when the reader produced no table.
        /// </summary>
        public Dralalio.DB.DsLieferanten.LIEFERANTENDataTable Load(string sFilename)
        {
            _sFileName = sFilename;

            // A relative path fails the IsPathRooted check even if the file exists relative to the
            // working directory; for example, "export.csv" is rejected.
            if (!string.IsNullOrEmpty(_sFileName) && System.IO.Path.IsPathRooted(_sFileName) && System.IO.File.Exists(_sFileName))
            {
                _Dat.LadeDatev(_sFileName);
            }
            else // Datei nicht vorhanden.
            {
                // Discards any earlier successful load, so BuildTable also returns nothing
                // afterwards.
                _Dat = new Dralalio.UACommonUD.FileConnectors.Datev.CDatev(_MandantenContext);
                _iMandantNr = 0;
                // Takes the account length a fresh reader reports instead of a fixed value.
                _iSachKontoLen = _Dat.SKLen;
                return null;
            }

            int iMandantNr = 0;
            // If the client number in the header does not parse as an integer, the file is
            // rejected. The reader is replaced by an unloaded instance, so BuildTable returns no
            // table from the rejected file.
            if (int.TryParse(_Dat.Vorlauf.sMandant, out iMandantNr))
                _iMandantNr = iMandantNr;
            else
            {
                _Dat = new Dralalio.UACommonUD.FileConnectors.Datev.CDatev(_MandantenContext);
                _iMandantNr = 0;
                _iSachKontoLen = _Dat.SKLen;
                MessageBox.Show("Die Datei ist keine Datev-Postversanddatei.", "Datev-Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // Read only after the header check passes, so a rejected file never sets this from its
            // own contents.
            _iSachKontoLen = _Dat.SKLen;

            // A successful parse can still return null here when the reader built no table.
            if (_Dat.TblPK != null)
            {
                return _Dat.TblPK;
            }

            return null;
        }

        /// <summary>
        /// Does not reload the file; it hands back the table from the last successful Load, or null
        /// after a failure or before any Load.
        /// </summary>
        public DataTable BuildTable()
        {
            if (_Dat.TblPK != null)
                return _Dat.TblPK;
            
            return null;
        }
    }
}
