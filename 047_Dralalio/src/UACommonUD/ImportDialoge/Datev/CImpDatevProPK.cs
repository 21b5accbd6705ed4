/*
 * Loads a 'DATEV pro' import file and exposes its header values, next to the current client's
 * values, as attributed properties for a property view. Load passes the file path to the CDatevPro
 * parser and reads the client number and account-number length from its header. It returns the
 * parsed table, or null when the file is missing, fails to load or is rejected. Whenever Load
 * gives up, it replaces the parser with a fresh one and resets the file values. BuildTable then
 * hands out whatever table the parser currently holds.
 */
using Dralalio.UACommonUD.FileConnectors.Datev;

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    using Dralalio.Context;
using common_cs;
    using common_cs.AppSettings;
    using Dralalio.UACommonUD.CSVConnector;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Data;
    using System.Windows.Forms;
    using System.IO;
    using Dralalio.UACommonUD.FileConnectors;
    using Dralalio.DB;

    public class CImpDatevProPK : CPropertiesViewBuilder
    {
        /// <summary>
        /// Holds the parsed file; it is rebuilt on rejection so values from an earlier file are not
        /// kept.
        /// </summary>
        private CDatevPro _Dat;

        private string _sFileName;
        /// <summary>
        /// The plain fields hold values read from the file; the "Current" fields hold the active
        /// client's values, shown under a separate category for comparison.
        /// </summary>
        private int    _iMandantNr;
        private int    _iSachKontoLen;
        /// <summary>
        /// The "Current" values are only ever set through their setters; the constructor starts
        /// them at 0.
        /// </summary>
        private int    _iMandantNrCurrent;
        private int    _iSachKontoLenCurrent;

        private SAColumnSetting _KontenkreiseCurrent;

        #region Get and Set

        [Category("Datev")]
        [DisplayName("Importdatei")]
        [Description("Importdatei eingeben.")]
        [TypeCastContainer(typeof(common_cs.AppSettings.OpenFilePathEditor))]
        public string DatevFileName
        {
            get
            {
                return _sFileName;
            }
            set
            {
                // Only stores the path; nothing is read until Load is called.
                _sFileName = value;
            }
        }

        /// <summary>
        /// ReadOnly(true) lets the grid display the value without editing it; Load is what fills it
        /// in.
        /// </summary>
        [ReadOnly(true)]
        [Category("Datev")]
        [DisplayName("Mandantennummer")]
        [Description("Die Nummer des Mandanten.")]
        [TypeConverter(typeof(Int32Converter))]
        public int MandantNr
        {
            get
            {
                return _iMandantNr;
            }
            set
            {
                _iMandantNr = value;
            }
        }

        [ReadOnly(true)]
        [Category("Datev")]
        [DisplayName("Sachkontolänge")]
        [Description("Die Länge der Sachkontennummern.")]
        [TypeConverter(typeof(Int32Converter))]
        public int SachKontoLen
        {
            get
            {
                return _iSachKontoLen;
            }
            set
            {
                _iSachKontoLen = value;
            }
        }

        [ReadOnly(true)]
        [Category("Aktueller Mandant")]
        [DisplayName("Mandantennummer")]
        [Description("Die Nummer des aktuellen Mandanten.")]
        [TypeConverter(typeof(Int32Converter))]
        public int MandantNrCurrent
        {
            get
            {
                return _iMandantNrCurrent;
            }
            set
            {
                _iMandantNrCurrent = value;
            }
        }

        [ReadOnly(true)]
        [Category("Aktueller Mandant")]
        [DisplayName("Sachkontolänge")]
        [Description("Die Länge der Sachkontennummern.")]
        [TypeConverter(typeof(Int32Converter))]
        public int SachKontoLenCurrent
        {
            get
            {
                return _iSachKontoLenCurrent;
            }
            set
            {
                _iSachKontoLenCurrent = value;
            }
        }

        [ReadOnly(true)]
        [Category("Aktueller Mandant")]
        [DisplayName("Kontenkreise")]
        [Description("Kontenkreise.")]
        [TypeCastContainer(typeof(common_cs.AppSettings.NestedClass))]
        public SAColumnSetting KontenkreiseCurrent
        {
            get
            {
                return _KontenkreiseCurrent;
            }

            set
            {
                _KontenkreiseCurrent = value;
            }
        }
        #endregion

        public CImpDatevProPK(CMandantContext mandantenContext)
        {
            // Each parser instance gets its own 32-character uppercase hexadecimal GUID string,
            // without hyphens.
            _Dat                              = new CDatevPro(mandantenContext.Data, Guid.NewGuid().ToString("N").ToUpper());
            _sFileName                        = String.Empty;
            _iMandantNr                       = 0;
            _iMandantNrCurrent                = 0;
            _iSachKontoLenCurrent             = 0;

            // Both ranges start as 0 to 0 until a caller assigns real account ranges.
            _KontenkreiseCurrent              = new SAColumnSetting();
            _KontenkreiseCurrent.Debitor.Von  = 0;
            _KontenkreiseCurrent.Debitor.Bis  = 0;
            _KontenkreiseCurrent.Kreditor.Von = 0;
            _KontenkreiseCurrent.Kreditor.Bis = 0;
        }

        /// <summary>
        /// Returns null in four cases: an empty, relative or missing path; a loader error, which is
        /// also shown in a message box; or a header client number that is not an integer. Otherwise
        /// it returns TblPK, which can itself be null.
        /// </summary>
        public DsLieferanten.LIEFERANTENDataTable Load(string sFilename)
        {
            int iTmpMandantNr = 0;

            // The path is kept even if it is rejected below, so DatevFileName keeps showing what
            // was entered.
            _sFileName = sFilename;
            // A relative name such as "export.csv" counts as missing even if it exists in the
            // working directory, because IsPathRooted is false for it.
            if (!string.IsNullOrEmpty(_sFileName) && Path.IsPathRooted(_sFileName) && File.Exists(_sFileName))
            {
                var bresult = _Dat.LadeDatev(_sFileName);
                if (bresult.Error != null)
                {
                    MessageBox.Show(bresult.Error.ErrorMsg, "'DATEV pro' Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
            }
            else
            {
                // Resetting the parser means the account length comes from the new instance's
                // defaults rather than from the old file.
                _Dat               = new CDatevPro(_MandantenContext, Guid.NewGuid().ToString("N").ToUpper());
                _iMandantNr        = 0;
                _iSachKontoLen     = _Dat.Vorlauf.nSKLen;
                return null;
            }

            // A header client number that does not parse as an integer marks the file as not a
            // 'DATEV pro' file. The file state is then reset as for a missing file.
            if(int.TryParse(_Dat.Vorlauf.sMandant, out iTmpMandantNr))
                _iMandantNr = iTmpMandantNr;
            else
            {
                _Dat               = new CDatevPro(_MandantenContext, Guid.NewGuid().ToString("N").ToUpper());
                _iMandantNr        = 0;
                _iSachKontoLen     = _Dat.Vorlauf.nSKLen;
                MessageBox.Show("Die Datei ist keine 'DATEV pro' Datei.", "'DATEV pro' Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            _iSachKontoLen = _Dat.Vorlauf.nSKLen;
            
            if (_Dat.TblPK != null)
            {
                return _Dat.TblPK;
            }
            return null;
        }

        /// <summary>
        /// Returns the table left by the last Load, or null; call Load first to get the table of a
        /// specific file.
        /// </summary>
        public DataTable BuildTable()
        {
            if (_Dat.TblPK != null)
                return _Dat.TblPK;
            else
                return null;
        }
    }
}
