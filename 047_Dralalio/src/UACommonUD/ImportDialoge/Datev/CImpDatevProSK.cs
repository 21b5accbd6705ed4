/*
 * Wraps a CDatevPro reader so a property grid can show a DATEV pro import file beside the current
 * client. The grid edits DatevFileName, and the caller passes a path to Load. Load reads the file,
 * takes the client number and account-number length from its Vorlauf header, and returns the TblSK
 * table. BuildTable later hands back the same table. When the path is unusable or the header's
 * client number is not numeric, the reader is replaced by a fresh one so no stale table survives.
 */
using System;
using System.IO;
using System.Windows.Forms;
using common_cs.AppSettings;
using UAManagement;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.DB;
using Dralalio.Context;
using System.ComponentModel;
using System.Data;

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    public class CImpDatevProSK : CPropertiesViewBuilder
    {
        /// <summary>
        /// Holds the loaded file; each reset replaces it with a new, empty instance built with a
        /// new random uppercase 32-character key.
        /// </summary>
        private CDatevPro           _Dat;
        private string              _sFileName;
        /// <summary>
        /// Describe the loaded file; _iSachKontoLen keeps its default 0 until Load runs, since the
        /// constructor does not set it.
        /// </summary>
        private int                 _iMandantNr;
        private int                 _iSachKontoLen;

        /// <summary>
        /// Values for the active client; apart from zeroing in the constructor, nothing in this
        /// class sets them, so the caller must fill them.
        /// </summary>
        private int                 _iMandantNrCurrent;
        private int                 _iSachKontoLenCurrent;

        public CImpDatevProSK(CMandantContextData mcd)
        {
            _Dat = new CDatevPro(mcd, Guid.NewGuid().ToString("N").ToUpper());

            _sFileName = string.Empty;
            _iMandantNr = 0;

            _iMandantNrCurrent = 0;
            _iSachKontoLenCurrent = 0;
        }

        #region public DsKonten.KONTENDataTable Load(string sFilename)
        /// <summary>
        /// Returns null on every failure: a bad path, a LadeDatev error (shown in a message box,
        /// with the fields left as they were) or a non-numeric client number.
        /// </summary>
        public DsKonten.KONTENDataTable Load(string sFilename)
        {
            // The name is stored before it is checked, so DatevFileName echoes even a rejected
            // path.
            _sFileName = sFilename;
            int i;

            // Only an existing rooted path is read; a relative name such as "konten.csv" is
            // treated like an empty one.
            if (!string.IsNullOrEmpty(_sFileName) && Path.IsPathRooted(_sFileName) && File.Exists(_sFileName))
            {
                BoolResult br = _Dat.LadeDatev(_sFileName);
                if (br.Error != null)
                {
                    MessageBox.Show(br.Error.ErrorMsg, @"'DATEV pro' Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
            }
            else
            {
                // The reset clears the table and takes the account length from the fresh reader's
                // header.
                _Dat = new CDatevPro(_MandantenContext, Guid.NewGuid().ToString("N").ToUpper());
                _iMandantNr = 0;
                _iSachKontoLen = _Dat.Vorlauf.nSKLen;
                return null;
            }

            i = 0;
            // A client number that does not parse as an integer is treated as "not a DATEV pro
            // file". The file state is then reset as for a missing file.
            if (int.TryParse(_Dat.Vorlauf.sMandant, out i))
                _iMandantNr = i;
            else
            {
                _Dat = new CDatevPro(_MandantenContext, Guid.NewGuid().ToString("N").ToUpper());
                _iMandantNr = 0;
                _iSachKontoLen = _Dat.Vorlauf.nSKLen;
                MessageBox.Show(@"Die Datei ist keine 'DATEV pro' Datei.", @"'DATEV pro' Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            // For example, a header client "1234" gives MandantNr 1234, and SachKontoLen copies
            // nSKLen.
            _iSachKontoLen = _Dat.Vorlauf.nSKLen;

            if (_Dat.TblSK != null)
                return _Dat.TblSK;
            return null;
        }
        #endregion

        #region public DataTable BuildTable()
        /// <summary>
        /// Returns _Dat's current TblSK, so the result reflects whatever the last Load left in
        /// place.
        /// </summary>
        public DataTable BuildTable()
        { 
            if (_Dat.TblSK != null)
                return _Dat.TblSK;
            return null;
        }
        #endregion

        #region public string DatevFileName { get; set; }
        [DisplayName(@"Importdatei")]
        [Description(@"Importdatei eingeben ")]
        [TypeCastContainer(typeof(OpenFilePathEditor))]
        [Category(@"Datev")]
        public string DatevFileName
        {
            get { return _sFileName; }
            set { _sFileName = value; }
        }
        #endregion

        #region public int MandantNr { get; set; }
        /// <summary>
        /// ReadOnly only blocks editing in the property grid; the setter still works from code.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName(@"Mandantennummer")]
        [Description(@"Die Nummer des Mandanten")]
        [Category(@"Datev")]
        [TypeConverter(typeof(Int32Converter))]
        public int MandantNr
        {
            get { return _iMandantNr; }
            set { _iMandantNr = value; }
        }
        #endregion

        #region public int SachKontoLen { get; set; }
        [ReadOnly(true)]
        [DisplayName(@"Sachkontolänge")]
        [Description(@"Die Länge der Sachkontennummern.")]
        [Category(@"Datev")]
        [TypeConverter(typeof(Int32Converter))]
        public int SachKontoLen
        {
            get { return _iSachKontoLen; }
            set { _iSachKontoLen = value; }
        }
        #endregion

        #region public int MandantNrCurrent { get; set; }
        [ReadOnly(true)]
        [DisplayName(@"Mandantennummer")]
        [Description(@"Die Nummer des aktuellen Mandanten.")]
        [Category(@"Aktueller Mandant")]
        [TypeConverter(typeof(Int32Converter))]
        public int MandantNrCurrent
        {
            get { return _iMandantNrCurrent; }
            set { _iMandantNrCurrent = value; }
        }
        #endregion

        #region public int SachKontoLenCurrent { get; set; }
        [ReadOnly(true)]
        [DisplayName(@"Sachkontolänge")]
        [Description(@"Die Länge der Sachkontennummern.")]
        [Category(@"Aktueller Mandant")]
        [TypeConverter(typeof(Int32Converter))]
        public int SachKontoLenCurrent
        {
            get { return _iSachKontoLenCurrent; }
            set { _iSachKontoLenCurrent = value; }
        }
        #endregion
    }
}
