/*
 * Holds the DATEV export settings for one client and writes a supplier table to a per-client
 * export folder. The attributes on the public properties group and label them for display in a
 * property grid. The constructor fills in defaults and builds the DATEV writer from the client
 * context. WriteExp then builds the target folder from those settings, creates or optionally
 * empties it, and passes the table and settings to the writer. Any changes made in the grid must
 * be in place before WriteExp is called, because the write reads the fields directly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors;
using Dralalio.UACommonUD.CSVConnector;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
	/// <summary>
	/// The fields _SystemContext and _MandantenContext are not declared here, so they are inherited
	/// from the base class. WriteExp reads the client number and description from
	/// _MandantenContext.
	/// </summary>
	public class CExpDatevPK : common_cs.AppSettings.CPropertiesViewBuilder
	{
		/// <summary>
		/// A value of zero means the number is unset. The Berater getter replaces zero with 1001 on
		/// first read.
		/// </summary>
		private int _nBerater = 0;
		/// <summary>
		/// This is created at field initialisation, so PWDX is never null even before the
		/// constructor runs. The constructor then sets both password entries to empty strings.
		/// </summary>
		private CPWD _PWD = new CPWD();

        #region --------------------------------------------------------------- Member Vars ----------------------------------------------------------------
        /// <summary>
        /// The writer is built once from the client data in the constructor. WriteExp gives it the
        /// table to export and then calls Write.
        /// </summary>
        private CDatev _Dat;
		private string _sDatevExportDir;
		private CDatev.SELF_TYP _enTyp;
		private int _nIdentNr;
		private string _sBenKurz;
		private int _nMandNrDatev;
		private int _nYear2DigitMax;
		private int _nSachKontoLenDatev;
		private int _nMandantNrCurrent;
		private int _nSachKontoLenCurrent;
		private SAColumnSetting _Kontenkreise;
		#endregion --------------------------------------------------------------- /Member Vars ---------------------------------------------------------------

		#region ----------------------------------------------------------- Properties ----------------------------------------------------------
		[System.ComponentModel.Category("Datev")]
		[System.ComponentModel.DisplayName("Exportverzeichnis")]
		[System.ComponentModel.Description("Exportverzeichnis eingeben.")]
        [common_cs.AppSettings.TypeCastContainer(typeof(common_cs.AppSettings.FolderBrowseEditor))]
        public string DatevExportDir { get { return _sDatevExportDir; } set { _sDatevExportDir = value; } }

        [System.ComponentModel.Category("Datev")]
        [System.ComponentModel.DisplayName("Berater")]
		[System.ComponentModel.Description("Datev Beraternummer. Mögliche Werte: 1001 – 9999999.")]
        public int Berater { get { if (_nBerater == 0) _nBerater = 1001; return _nBerater; } set { _nBerater = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.ReadOnly(true)]
		public CDatev.SELF_TYP Typ { get { return _enTyp; } set { _enTyp = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.DisplayName("Identitätsnummer")]
		[System.ComponentModel.Description("Ist die von DATEV zugeteilte ID-Nummer.")]
		public int IdentiteatsNr { get { return _nIdentNr; } set { _nIdentNr = value; } }

        [System.ComponentModel.Category("Datev")]
        [System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.DisplayName("Benutzerkürzel")]
		[System.ComponentModel.Description("Das Benutzerkürzel.")]
		public string BenKurz { get { return _sBenKurz; } set { _sBenKurz = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.DisplayName("Mandantennummer")]
		[System.ComponentModel.Description("Die Nummer des Mandanten in Datev.")]
		public int MandantNrDatev { get { return _nMandNrDatev; } set { _nMandNrDatev = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.DisplayName("Jahr")]
		[System.ComponentModel.Description("Aktuelles Abrechnungsjahr, 2-stellig.")]
		public int Year2DigitMax { get { return _nYear2DigitMax; } set { _nYear2DigitMax = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.DisplayName("Passwort")]
		[System.ComponentModel.Description("Passwort für die Austauschdatei.")]
        [common_cs.AppSettings.TypeCastContainer(typeof(common_cs.AppSettings.NestedClass))]
        public CPWD PWDX { get { return _PWD; } set { _PWD = value; } }

        [System.ComponentModel.Category("Datev")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.DisplayName("Sachkontolänge")]
        [System.ComponentModel.Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenDatev { get { return _nSachKontoLenDatev; } set { _nSachKontoLenDatev = value; } }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Aktueller Mandant")]
        [System.ComponentModel.DisplayName("Mandantennummer")]
        [System.ComponentModel.Description("Die Nummer des aktuellen Mandanten.")]
        public int MandantNrCurrent { get { return _nMandantNrCurrent; } set { _nMandantNrCurrent = value; } }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Aktueller Mandant")]
        [System.ComponentModel.DisplayName("Sachkontolänge")]
        [System.ComponentModel.Description("Die Länge der Sachkontennummern.")]
        public int SachKontoLenCurrent { get { return _nSachKontoLenCurrent; } set { _nSachKontoLenCurrent = value; } }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Aktueller Mandant")]
        [System.ComponentModel.DisplayName("Kontenkreise")]
        [System.ComponentModel.Description("Kontenkreise.")]
        [common_cs.AppSettings.TypeCastContainer(typeof(common_cs.AppSettings.NestedClass))]
        public SAColumnSetting KontenkreiseCurrent { get { return _Kontenkreise; } set { _Kontenkreise = value; } }
        #endregion ----------------------------------------------------------- /Properties ---------------------------------------------------------


        /// <summary>
        /// Only mandantenContext.Data and systemContext.Data are used. The DATEV writer and the
        /// stored client data both come from the same client context.
        /// </summary>
        public CExpDatevPK(CMandantContext mandantenContext, CSystemContext systemContext)
        {
            _Dat = new CDatev(mandantenContext.Data);
            _SystemContext = systemContext.Data;
            _MandantenContext = mandantenContext.Data;
            _sDatevExportDir = string.Empty;
            _nMandNrDatev = 0;
            _nIdentNr = 1;
            // The type stays NONE until the grid sets it. WriteExp passes it to the writer
            // unchanged.
            _enTyp = CDatev.SELF_TYP.NONE;
            _sBenKurz = "";
            _nYear2DigitMax = 0;

            string a = "";
            // Both password entries start empty, and only PWD is passed on to the writer.
            _PWD.PWD = a; _PWD.PWD2 = a;

            // The DATEV account number length defaults to 4 digits.
            _nSachKontoLenDatev     = 4;
            _nMandantNrCurrent      = 0;
            _nSachKontoLenDatev     = 4;
            // The default ranges sit next to each other: debtors run from 10000 to 69999 and
            // creditors from 70000 to 99999.
            _Kontenkreise = new SAColumnSetting();
            _Kontenkreise.Debitor.Von  = 10000;
            _Kontenkreise.Debitor.Bis  = 69999;
            _Kontenkreise.Kreditor.Von = 70000;
            _Kontenkreise.Kreditor.Bis = 99999;
        } // CExpDatevPK ===============================================================

        /// <summary>
        /// Returns false if no export directory is set or the folder cannot be created or cleared.
        /// Otherwise returns the result of the Datev write.
        /// </summary>
        public bool WriteExp(Dralalio.DB.DsLieferanten.LIEFERANTENDataTable ExpTable)
        {
            // "C:\": Not Ok! "C:\\": Ok!
            if (_sDatevExportDir.Length == 0)
                return false;
            // The check compares only the last character. For example, "D:\Exp" becomes "D:\Exp\",
            // while "D:\Exp\" is left as it is.
            if (_sDatevExportDir[_sDatevExportDir.Length - 1] != '\\') // Nix doppeltes Slash machen!
            {
                // The backslash is appended to the field itself, so later calls find it and never
                // add a second one.
                _sDatevExportDir += "\\";
            } // if

            String sSubDir = "";
            // In debug mode, when the current and DATEV client numbers differ, the folder is named
            // after the DATEV number. For example, 42 gives "00000042_Debug". Otherwise the
            // current client number 7 with description "Demo" gives "00000007_Demo".
            if (common_cs.CHelpers.IsThisDebugMode() && _nMandantNrCurrent != _nMandNrDatev)
                sSubDir = string.Format("{0}_Debug", _nMandNrDatev.ToString("00000000"));
            else
                sSubDir = string.Format("{0}_{1}", _MandantenContext.MandantNr.ToString("00000000"), _MandantenContext.BESCHR);

            // For example, "D:\Exp\" and "00000007_Demo" give "D:\Exp\00000007_Demo\PK\".
            // CreateDirectory builds any missing parent folders along the way.
            String sFullExpPath = string.Format("{0}{1}\\PK\\", _sDatevExportDir, sSubDir);
            if (!Directory.Exists(sFullExpPath))
            {
                // If creation fails, the method returns false without showing the user a message,
                // unlike the clearing branch below.
                try { Directory.CreateDirectory(sFullExpPath); }
                catch (Exception) { return false; }
            }
            else if (Directory.GetFiles(sFullExpPath).Length > 0 || Directory.GetDirectories(sFullExpPath).Length > 0)
            {
                // The user is only asked when the folder already holds files or subfolders.
                // Answering No keeps the existing contents, and the write still goes ahead into
                // that folder.
                if (MessageBox.Show(string.Format("Achtung! Das Exportverzeichnis \n\"{0}\" ist nicht leer.\nSollten die Dateien gelöscht werden?", sFullExpPath),
                                    "Exportverzeichnis ist nicht leer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The recursive delete removes the folder itself, so it is recreated straight
                    // away to give the writer an empty target.
                    try { Directory.Delete(sFullExpPath, true); Directory.CreateDirectory(sFullExpPath); }
                    catch (Exception)
                    {
                        // This message appears if either the delete or the recreate throws. In
                        // both cases nothing is written.
                        MessageBox.Show(string.Format("Das Verzeichnis \n\"{0}\" \nkonnte nicht geleert werden.", sFullExpPath), "Fehler");
                        return false;
                    }
                }
            } // if
            // The table must be assigned before Write, since Write receives only the path and the
            // settings, not the table.
            _Dat.TblPK = ExpTable;
            // The result of Write is returned as it is. The user abbreviation is passed twice, the
            // current time is used for both date arguments, and the adviser number is taken from
            // the field and turned into a string.
            return _Dat.Write(sFullExpPath, _enTyp, _nIdentNr, 0, _sBenKurz, _sBenKurz, _nBerater.ToString(), _nMandNrDatev, _nYear2DigitMax, _PWD.PWD, _nSachKontoLenDatev, DateTime.Now, DateTime.Now);
        } // bool WriteExp ======================================================
    }
}
