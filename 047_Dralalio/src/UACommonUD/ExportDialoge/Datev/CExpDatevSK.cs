/*
 * Holds the settings for a DATEV export of an accounts table and shows them as an editable
 * property grid, grouped into "Datev" and "Aktueller Mandant". The constructor takes data from the
 * system and client contexts and sets every field to a starting value. Callers then fill in the
 * properties and call WriteExp. WriteExp builds a per-client "SK" folder under the export
 * directory and makes sure it exists, asking the user before clearing old content. It then hands
 * the table to a CDatev instance and passes the settings to its Write method.
 */
using System;
using System.ComponentModel;
using common_cs;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.FileConnectors.Datev;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
    public class CExpDatevSK : CPropertiesViewBuilder
    {
        /// <summary>
        /// Built once in the constructor from the client context data. WriteExp assigns its TblSK
        /// and then calls Write on this same instance.
        /// </summary>
        private CDatev _Dat;

        #region Properties
        private string _sDatevExportDir;
        [Category("Datev")]
        [DisplayName("Exportverzeichnis")]
        [Description("Exportverzeichnis eingeben.")]
        [TypeCastContainer(typeof(FolderBrowseEditor))]
        public string DatevExportDir
        {
            get { return _sDatevExportDir; }
            set { _sDatevExportDir = value; }
        }

        /// <summary>
        /// Shown read-only in the grid. The constructor sets it to NONE, and it is passed to Write
        /// unchanged.
        /// </summary>
        private CDatev.SELF_TYP _enTyp;
        [Category("Datev")]
        [ReadOnly(true)]
        public CDatev.SELF_TYP Typ
        {
            get { return _enTyp; }
            set { _enTyp = value; }
        }

        private int _nBerater = 0;
        [Category("Datev")]
        [DisplayName("Berater")]
        [Description("Datev Beraternummer. Mögliche Werte: 1001 – 9999999.")]
        public int Berater
        {
            // A stored 0 is replaced by 1001, the lowest value the description allows, and kept,
            // so setting 0 reads back as 1001. Other values, negative or above 9999999, are
            // returned as set. WriteExp passes this as a string, e.g. "1001".
            get {
                if (_nBerater == 0)
                    _nBerater = 1001;
                return _nBerater; 
            }
            set { _nBerater = value; }
        }
        
        private int _nIdentNr = 0;
        [Category("Datev")]
        [DisplayName("Identitätsnummer")]
        [Description("Ist die von DATEV zugeteilte ID-Nummer.")]
        public int IdentiteatsNr
        {
            get { return _nIdentNr; }
            set { _nIdentNr = value; }
        }

        private string _sBenKurz;
        [Category("Datev")]
        [ReadOnly(true)]
        [DisplayName("Benutzerkürzel")]
        [Description("Das Benutzerkürzel.")]
        public string BenKurz
        {
            get { return _sBenKurz; }
            set { _sBenKurz = value; }
        }

        private int _nMandNrDatev;
        [Category("Datev")]
        [ReadOnly(true)]
        [DisplayName("Mandantennummer")]
        [Description("Die Nummer des Mandanten in Datev.")]
        public int MandantNrDatev
        {
            get { return _nMandNrDatev; }
            set { _nMandNrDatev = value; }
        }

        /// <summary>
        /// The constructor sets 0, and WriteExp passes the value to Write unchanged.
        /// </summary>
        private int _nYear2DigitMax;
        [Category("Datev")]
        [DisplayName("Jahr")]
        [Description("Aktuelles Abrechnungsjahr, 2-stellig.")]
        public int Year2DigitMax
        {
            get { return _nYear2DigitMax; }
            set { _nYear2DigitMax = value; }
        }

        /// <summary>
        /// Edited as a nested object in the grid. WriteExp passes only its PWD member to Write.
        /// </summary>
        private CPWD _PWD = new CPWD();
        [Category("Datev")]
        [DisplayName("Passwort")]
        [Description("Passwort für die Austauschdatei.")]
        [TypeCastContainer(typeof(NestedClass))]
        public CPWD PWDX
        {
            get { return _PWD; }
            set { _PWD = value; }
        }

        private int _nSachKontoLenDatev = 4;
        [Category("Datev")]
        [ReadOnly(true)]
        [DisplayName("Sachkontolänge")]
        [Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenDatev
        {
            get { return _nSachKontoLenDatev; }
            set { _nSachKontoLenDatev = value; }
        }
        
        /// <summary>
        /// In debug mode WriteExp compares this with MandantNrDatev to choose the folder name.
        /// </summary>
        private int _nMandantNrCurrent;
        [ReadOnly(true)]
        [Category("Aktueller Mandant")]
        [DisplayName("Mandantennummer")]
        [Description("Die Nummer des aktuellen Mandanten.")]
        public int MandantNrCurrent
        {
            get { return _nMandantNrCurrent; }
            set { _nMandantNrCurrent = value; }
        }

        private int _nSachKontoLenCurrent = 0;
        [ReadOnly(true)]
        [Category("Aktueller Mandant")]
        [DisplayName("Sachkontolänge")]
        [Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenCurrent
        {
            get { return _nSachKontoLenCurrent; }
            set { _nSachKontoLenCurrent = value; }
        }
        #endregion Properties

        /// <summary>
        /// The context data is kept in inherited fields, and WriteExp reads _MandantenContext for
        /// the folder name.
        /// </summary>
        public CExpDatevSK(CSystemContext systemContext, CMandantContext mandantenContext)
        {
            _SystemContext = systemContext.Data;
            _MandantenContext  = mandantenContext.Data;
            _Dat = new CDatev(mandantenContext.Data);
            _sDatevExportDir = String.Empty;
            _nMandNrDatev = 0;
            // IdentiteatsNr starts at 1, while the other numeric settings start at 0.
            _nIdentNr = 1;
            _enTyp = CDatev.SELF_TYP.NONE;
            _sBenKurz = "";
            _nYear2DigitMax = 0;
            _PWD.PWD = "";
            _PWD.PWD2 = "";
            _nSachKontoLenDatev = 4;
            _nMandantNrCurrent = 0;
            _nSachKontoLenDatev = 0;
        }

        /// <summary>
        /// Returns false when no DatevExportDir is set or the folder cannot be created or cleared,
        /// otherwise the result of CDatev.Write.
        /// </summary>
        public bool WriteExp(DsKonten.KONTENDataTable ExpTable)
        {
            // An empty export directory ends the export with false before any folder work. A null
            // value, possible through the setter, throws here instead.
            if (_sDatevExportDir.Length == 0)
                return false;
            // Appends a trailing backslash so the concatenation below forms a path, e.g. "C:\Exp"
            // becomes "C:\Exp\". Because it changes the field, the property keeps the backslash
            // afterwards.
            if (!(_sDatevExportDir[_sDatevExportDir.Length - 1] == '\\'))
            {
                _sDatevExportDir += "\\";
            }
            string sMandPathName = "";
            // In debug mode with differing client numbers, the folder is the DATEV number padded
            // to 8 digits, e.g. 1234 gives "00001234_Debug". Otherwise it is the current client
            // number and description, e.g. 42 and "Muster" give "00000042_Muster".
            if (CHelpers.IsThisDebugMode() && _nMandantNrCurrent != _nMandNrDatev)
                sMandPathName = $"{_nMandNrDatev.ToString("00000000")}_Debug";
            else
                sMandPathName = $"{_MandantenContext.MandantNr.ToString("00000000")}_{_MandantenContext.BESCHR}";

            // E.g. "C:\Exp\00000042_Muster\SK\".
            string sThisMandantenPath = $"{_sDatevExportDir}{sMandPathName}\\SK\\";

            // A missing folder is created, and a failure returns false without any message. An
            // existing folder that holds files or subfolders goes to the user prompt below.
            if (!System.IO.Directory.Exists(sThisMandantenPath))
            {
                try {
                    System.IO.Directory.CreateDirectory(sThisMandantenPath);
                } catch (Exception) {
                    return false;
                }
            }
            else if (System.IO.Directory.GetFiles(sThisMandantenPath).Length != 0 ||
                        System.IO.Directory.GetDirectories(sThisMandantenPath).Length != 0)
            {
                // Only Yes clears the folder. No leaves the old content in place, and the export
                // still writes into that folder.
                if (System.Windows.Forms.MessageBox.Show($"Achtung! Das Exportverzeichnis \n\"{sThisMandantenPath}\" ist nicht leer.\nSollten die Dateien gelöscht werden?", "Exportverzeichnis ist nicht leer", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    try {
                        // The recursive delete also removes subfolders, and the folder is then
                        // recreated empty. If either step fails, a message is shown and the method
                        // returns false.
                        System.IO.Directory.Delete(sThisMandantenPath, true);
                        System.IO.Directory.CreateDirectory(sThisMandantenPath);
                    } catch (Exception) {
                        System.Windows.Forms.MessageBox.Show($"Das Verzeichnis \n\"{sThisMandantenPath}\" \nkonnte nicht geleert werden.", "Fehler");
                        return false;
                    }
                }
            }

            // 2) Alle Daten in das DataTable Format bringen
            _Dat.TblSK = ExpTable;

            // 3) alles exportieren
            return _Dat.Write(sThisMandantenPath, _enTyp, _nIdentNr, 0, _sBenKurz, _sBenKurz, _nBerater.ToString(), _nMandNrDatev, _nYear2DigitMax, _PWD.PWD, _nSachKontoLenDatev, DateTime.Now, DateTime.Now);                   
        }
    }
}
