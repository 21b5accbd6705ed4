/*
 * Reads person accounts (rows of the LIEFERANTEN table) from an accounting export file, shows them
 * for checking and writes them into the database. On load, BuildProporties finds an import file,
 * fills the settings object behind the property grid and fills the source grid. Choosing another
 * file in the property grid runs the same load through PropertyViewBuilder_BeforePropertyChanged.
 * BuildDestinationTable then copies the rows that fall into the current client's debtor and
 * creditor ranges into a preview table. _ubtnAccept_Click merges that preview into the target
 * table and saves it over ODBC. The fields _tPK_SourceOrig and _tPK_DestOrig carry the rows
 * between these steps, so the preview must exist before an import can pass its checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.DB.DsLieferantenTableAdapters;
using Infragistics.Win.Misc;
using Dralalio.UACommon;
using common_cs;



namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    public class CDlgImpDatevProPK : Form
    {
        /// <summary>
        /// Client, user and system contexts. They supply the client number, the account ranges, the
        /// source directory and the ODBC connection string used throughout the dialog.
        /// </summary>
        private CMandantContext _MandantenContext = null;
        private CUserContext _Usercontext = null;
        private CSystemContext _SystemContext = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Settings object shown in the property grid. It holds the values read from the file
        /// (MandantNr, SachKontoLen) and the current client's values (the …Current members), which
        /// CustomiseProperty and both check methods compare.
        /// </summary>
        private CImpDatevProPK _propDataClass;
        /// <summary>
        /// Supplies the target table that the preview rows are merged into on import.
        /// </summary>
        private IExternFibu _ExternFibu;
        /// <summary>
        /// Rows loaded from the import file. They feed the source grid and are the only input
        /// BuildDestinationTable filters.
        /// </summary>
        private DsLieferanten.LIEFERANTENDataTable _tPK_SourceOrig;
        /// <summary>
        /// Preview rows built by BuildDestinationTable; these are the rows the import writes. It is
        /// reset to an empty table when Load returns null.
        /// </summary>
        private DsLieferanten.LIEFERANTENDataTable _tPK_DestOrig;
        protected System.Windows.Forms.SplitContainer _splitCont_Haupt;
        internal System.Windows.Forms.Panel _CDlgImpFibuBase_Fill_Panel;
        internal Infragistics.Win.Misc.UltraButton _ubtnApply;
        internal System.Windows.Forms.Panel _panSettings;
        internal Infragistics.Win.Misc.UltraButton _ubtnCancel;
        internal Infragistics.Win.Misc.UltraButton _ubtnAccept;
        protected System.Windows.Forms.SplitContainer splitContainerLeft;
        protected Infragistics.Win.UltraWinGrid.UltraGrid _uGridSource;
        protected Infragistics.Win.UltraWinGrid.UltraGrid _uGridDestination;
        protected common_cs.AppSettings.AppSettingsCtrl _appSettingsCtrl;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom;
        /// <summary>
        /// Design-time binding sources that give the grids their column layout. The code later
        /// replaces each grid's DataSource with a freshly built table.
        /// </summary>
        private System.Windows.Forms.BindingSource datevProPKEingangDataTableBindingSource;
        private System.Windows.Forms.BindingSource datevProPKVorschauDataTableBindingSource;

        /// <summary>
        /// Both constructors build the controls. Only the four-argument one creates _propDataClass
        /// and wires the Load and button handlers, so the parameterless one yields a dialog without
        /// import logic.
        /// </summary>
        public CDlgImpDatevProPK()
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,GraphicsUnit.Point, ((byte)(0)));

        }

        public CDlgImpDatevProPK(IExternFibu ExternFibu, CMandantContext mandantenContext, CUserContext usercontext, CSystemContext systemContext)
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _MandantenContext = mandantenContext;
            _SystemContext = systemContext;
            _Usercontext = usercontext;

            // A null ExternFibu stops construction, because the import step calls
            // _ExternFibu.Konten without a further check.
            if (ExternFibu == null) throw new NullReferenceException("An CDlgImpDatevPK wird null im Parameter übergeben");

            _ExternFibu = ExternFibu;
            Load += CDlgImpDatevPK_Load;
            Text = "DATEV Rechnungswesen pro - Import Personenkonten";
            // _propDataClass must exist before it is handed to the settings control below.
            _propDataClass = new CImpDatevProPK(_MandantenContext);
            _ubtnApply.Click += _ubtnApply_Click;
            _ubtnAccept.Click += _ubtnAccept_Click;
            _ubtnCancel.Click += _ubtnCancel_Click;

            // The settings control uses _propDataClass as its builder. The two handlers are
            // attached through the property just assigned, so they fire for its properties.
            _appSettingsCtrl.PropertyViewBuilder = _propDataClass;
            _appSettingsCtrl.PropertyViewBuilder.BeforePropertyChanged += PropertyViewBuilder_BeforePropertyChanged;
            _appSettingsCtrl.PropertyViewBuilder.BeforePropertyLoaded += PropertyViewBuilder_BeforePropertyLoaded;
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog without importing.
        /// </summary>
        private void _ubtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void CDlgImpDatevPK_Load(object sender, EventArgs e)
        {
            // The DesignMode guard keeps the designer from running BuildProporties, which needs
            // the contexts.
            if (!DesignMode){
                BuildProporties();
            }
        }

        /// <summary>
        /// Fills _propDataClass with the current client's number, account length and
        /// debtor/creditor ranges, then locates and loads an import file. Only after that does it
        /// load the property grid, so the grid shows the values the file produced.
        /// </summary>
        private void BuildProporties()
        {
            _propDataClass.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            MandKontenKreise rc = MandKontenKreise.GetKontenKreise(_MandantenContext.Data.MandantNr,
                _MandantenContext.Data.Kanzlei, _SystemContext.Data.Fibu, _MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            // Without account ranges the method stops here, before LoadPropertyViewBuilder. The
            // property grid is then not loaded and no file is read.
            if (rc == null)
                return;

            _propDataClass.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            _propDataClass.KontenkreiseCurrent.Debitor.Von = rc.DebiVon;
            _propDataClass.KontenkreiseCurrent.Debitor.Bis = rc.DebiBis;
            _propDataClass.KontenkreiseCurrent.Kreditor.Von = rc.KrediVon;
            _propDataClass.KontenkreiseCurrent.Kreditor.Bis = rc.KrediBis;

            // The file remembered from the last import takes precedence; the search below runs
            // only when no path is stored.
            string sFileName = _MandantenContext.Data.DTV_IMPORTFILE_PK;

            if (string.IsNullOrEmpty(sFileName))
            {
                string sDir = _Usercontext.Data.DTV_SOURCEDIR;
                // Search order in the user's source directory: EV01, then DV01, then the same two
                // names under the PK folder of a per-client subfolder. If none exists the name
                // ends up empty.
                if (!string.IsNullOrEmpty(sDir) && Directory.Exists(sDir)) {
                        string f = string.Format("{0}\\EV01", sDir);
                        if (File.Exists(f))
                            sFileName = f; 
                        else
                        {
                            f = string.Format("{0}\\DV01", sDir);
                            if (File.Exists(f))
                                sFileName = f; 
                            else
                            {
                                // The subfolder name is the client number padded to eight digits,
                                // an underscore and LastMandantData; client 4711 gives 00004711_
                                // followed by that value.
                                string sSubDir = string.Format("{0}_{1}", _MandantenContext.Data.MandantNr.ToString("00000000"), _SystemContext.Data.LastMandantData);
                                f = string.Format("{0}\\{1}\\PK\\EV01", sDir, sSubDir);
                                if (File.Exists(f))
                                    sFileName = f;
                                else
                                {
                                    f = string.Format("{0}\\{1}\\PK\\DV01", sDir, sSubDir);
                                    if (File.Exists(f))
                                        sFileName = f;
                                    else
                                        sFileName = "";
                                }
                            }
                        }
                    
                }
            }

            // If sFileName Exists and not Directory
            if (File.Exists(sFileName) && !Directory.Exists(sFileName))
            {
                // Only an existing file is loaded. After an empty search result the source grid
                // keeps its design-time binding with no rows.
                BuildDatevProperties(sFileName);
            }


            // The property grid is loaded after BuildDatevProperties so it reflects the file's
            // MandantNr and SachKontoLen. CustomiseProperty needs the loaded property sets to set
            // visibility and warning icons.
            _appSettingsCtrl.LoadPropertyViewBuilder();
            CustomiseProperty();
            _appSettingsCtrl.Refresh();
        }

        /// <summary>
        /// Attached in the constructor but has no body.
        /// </summary>
        private void PropertyViewBuilder_BeforePropertyLoaded(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to the Importdatei property. It stores the path read from the property and
        /// reloads the source rows. It rebuilds the preview straight away when CustomiseProperty
        /// reports an existing file with a matching client number and account length.
        /// </summary>
        private void PropertyViewBuilder_BeforePropertyChanged(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e)
        {
            if (e.ProcessingProperty.CustomProperty.Name == "Importdatei")
            {
                string sFileName = (string)e.ProcessingProperty.CustomProperty.Value;
                _propDataClass.DatevFileName = sFileName;
                BuildDatevProperties(sFileName);
                if (CustomiseProperty())
                    BuildDestinationTable();
                _appSettingsCtrl.Refresh();
            }
        }

        /// <summary>
        /// Loads the file through _propDataClass.Load. A null result replaces both source and
        /// preview with empty tables, so neither grid keeps old rows. On success only the source is
        /// replaced; the old preview stays until BuildDestinationTable runs again.
        /// </summary>
        private void BuildDatevProperties(string sFileName)
        {
            DsLieferanten.LIEFERANTENDataTable tPK_SourceNew = _propDataClass.Load(sFileName);
            if (tPK_SourceNew == null)
            {
                tPK_SourceNew = new DsLieferanten.LIEFERANTENDataTable();
                _tPK_DestOrig = new DsLieferanten.LIEFERANTENDataTable();
                _uGridDestination.DataSource = BuildViewDestTable();
            }

            
            _tPK_SourceOrig = tPK_SourceNew;
            _uGridSource.DataSource = BuildViewSourceTable();

        }

        /// <summary>
        /// Returns true only when the file exists and both the client number and the account length
        /// read from it match the current values. Each mismatch sets a warning icon on its own
        /// property, and the remaining check still runs.
        /// </summary>
        private bool CustomiseProperty()
        {
            bool rc = true;
            common_cs.AppSettings.PropertySet DatevFileNameSet = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevProPK:DatevFileName");
            common_cs.AppSettings.PropertySet MandantNrSet = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevProPK:MandantNr");
            common_cs.AppSettings.PropertySet SachKontoLenSet = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevProPK:SachKontoLen");

            string sFileName = DatevFileNameSet.CustomProperty.Value as string;

            // Wenn sFile null oder leer ist
            // ODER
            // keine gültiger Dateiname
            if (string.IsNullOrEmpty(sFileName) || (!string.IsNullOrEmpty(sFileName) && !File.Exists(sFileName)))
            {
                // Without an existing file, the client number and account length rows are hidden
                // and the method returns at once, leaving their values untouched.
                DatevFileNameSet.CustomProperty.ShowWarningIcon = true;
                MandantNrSet.CustomProperty.Visible = false;
                SachKontoLenSet.CustomProperty.Visible = false;
                return false;
            }
            else
            {
                DatevFileNameSet.CustomProperty.ShowWarningIcon = false;

                MandantNrSet.CustomProperty.Visible = true;
                SachKontoLenSet.CustomProperty.Visible = true;
            }

            if (_propDataClass.MandantNr != _propDataClass.MandantNrCurrent)
            {
                MandantNrSet.CustomProperty.ShowWarningIcon = true;
                rc = false;
            }
            else
                MandantNrSet.CustomProperty.ShowWarningIcon = false;

            // The file's value is shown even when it differs, so the user sees what was read next
            // to the warning icon.
            MandantNrSet.CustomProperty.Value = _propDataClass.MandantNr;

            if (_propDataClass.SachKontoLen != _propDataClass.SachKontoLenCurrent)
            {
                SachKontoLenSet.CustomProperty.ShowWarningIcon = true;
                rc = false;
            }
            else
            {
                
                SachKontoLenSet.CustomProperty.ShowWarningIcon = false;
            }
            SachKontoLenSet.CustomProperty.Value = _propDataClass.SachKontoLen;

            return rc;
        }

        /// <summary>
        /// Copies every loaded row into the display table for the source grid. The source view has
        /// no D/K column, because SA is only set when the preview is built. NR and KONTO are cast
        /// to int for the Nummer and GKonto columns.
        /// </summary>
        private DataTable BuildViewSourceTable()
        {
            var vSourceTable = new DsDatev.DatevProPKEingangDataTable();
            foreach (DsLieferanten.LIEFERANTENRow r in _tPK_SourceOrig)
            {
                var rNew = vSourceTable.NewDatevProPKEingangRow();

                //0007     Nummer: Long             (Länge: 9)
                rNew.Nummer = (int)r.NR;

                //0008     Kurzbez.: Char(15)                (Länge: 15)
                rNew._Kurzbez_ = r.BEZEICHNUNG;

                // GKonto-Nummer: Long                (Länge: 9)
                rNew.GKonto = (int)r.KONTO;

                //0021     USt-ID: Char(15)                (Länge: 15)
                rNew._USt_ID = r.U_ST_ID;

                //   St.-Nr./Registriernr.: Char(15)               (Länge: 15)
                rNew._St__Nr = r.STEUERNR;

                //0075     Kost 1: Char(36)                (Länge: 36)
                rNew.Kost_1 = r.KOST_1;

                //0076     Kost 2: Char(36)                (Länge: 36)
                rNew.Kost_2 = r.KOST_2;

                //0204     Kostwert: Float                (Länge: 19)
                rNew.Kostwert = r.KOST_WERT;

                //0275     Konto 1: Char(30)                (Länge: 30)
                rNew.Konto_1 = r.BANKKONTO;

                //0276     BLZ 1: Char(30)                (Länge: 30)
                rNew.BLZ_1 = r.BLZ;

                //0277     Konto 2: Char(30)                (Länge: 30)
                rNew.Konto_2 = r.BANKKONTO2;

                //0278     BLZ 2: Char(30)                (Länge: 30)
                rNew.BLZ_2 = r.BLZ2;

                //0319     IBAN  1: Char(30)                (Länge: 30)
                rNew.IBAN_1 = r.IBAN;

                //0320     IBAN 2: Char(30)                (Länge: 30)
                rNew.IBAN_2 = r.IBAN2;

                //0019     Strasse: Char(30)                (Länge: 30)
                rNew.Strasse = r.STRASSE;

                //0020     PLZ: Char(8)   (Länge: 8)
                rNew.PLZ = r.PLZ;

                //0021     Ort: Char(30)                (Länge: 30)
                rNew.Ort = r.ORT;

                //0022     Postfach: Char(30)                (Länge: 30)
                rNew.Postfach = r.POSTFACH;

                //0023     Land: Char(8)    (Länge: 8)
                rNew.Land = r.LAND;

                //0024     Tel 1: Char(20)                (Länge: 20)
                rNew.Tel_1 = r.TEL1;

                //0025     Tel 2: Char(20)                (Länge: 20)
                rNew.Tel_2 = r.TEL2;

                //0026     FAX: Char(20)                (Länge: 20)
                rNew.FAX = r.FAX;

                //0027     e-Mail: Char(50)                (Länge: 50)
                rNew._e_Mail = r.EMAIL;

                //    KundenNr.: Char(20)                (Länge: 20)
                rNew.KundenNr = r.KUNDENNR;

                // Firma: Char (100)
                rNew.Firma = r.FIRMENBEZ;

                //0058     BIC 1: Char(11)                (Länge: 11) 
                rNew.BIC_1 = r.BIC1;

                //0098     BIC 2: Char(11)                (Länge: 11)  
                rNew.BIC_2 = r.BIC2;

                vSourceTable.AddDatevProPKEingangRow(rNew);
            }
            return vSourceTable;
        }

        /// <summary>
        /// Same mapping as BuildViewSourceTable for the preview rows, plus D/K taken from SA.
        /// BuildDestinationTable sets SA to 1 for debtor-range rows and 2 for creditor-range rows.
        /// </summary>
        private DataTable BuildViewDestTable()
        {
            var vDestinyTable = new DsDatev.DatevProPKVorschauDataTable();
            foreach (DsLieferanten.LIEFERANTENRow r in _tPK_DestOrig)
            {
                var rNew = vDestinyTable.NewDatevProPKVorschauRow();

                //0007     Nummer: Long             (Länge: 9)
                rNew.Nummer = (int)r.NR;

                //0008     Kurzbez.: Char(15)                (Länge: 15)
                rNew._Kurzbez_ = r.BEZEICHNUNG;

                // D/K: Char(1) 
                rNew._D_K = r.SA;

                // GKonto-Nummer: Long                (Länge: 9)
                rNew.GKonto = (int)r.KONTO;

                //0021     USt-ID: Char(15)                (Länge: 15)
                rNew._USt_ID = r.U_ST_ID;

                //   St.-Nr./Registriernr.: Char(15)               (Länge: 15)
                rNew._St__Nr = r.STEUERNR;

                //0075     Kost 1: Char(36)                (Länge: 36)
                rNew.Kost_1 = r.KOST_1;

                //0076     Kost 2: Char(36)                (Länge: 36)
                rNew.Kost_2 = r.KOST_2;

                //0204     Kostwert: Float                (Länge: 19)
                rNew.Kostwert = r.KOST_WERT;

                //0275     Konto 1: Char(30)                (Länge: 30)
                rNew.Konto_1 = r.BANKKONTO;

                //0276     BLZ 1: Char(30)                (Länge: 30)
                rNew.BLZ_1 = r.BLZ;

                //0277     Konto 2: Char(30)                (Länge: 30)
                rNew.Konto_2 = r.BANKKONTO2;

                //0278     BLZ 2: Char(30)                (Länge: 30)
                rNew.BLZ_2 = r.BLZ2;

                //0319     IBAN  1: Char(30)                (Länge: 30)
                rNew.IBAN_1 = r.IBAN;

                //0320     IBAN 2: Char(30)                (Länge: 30)
                rNew.IBAN_2 = r.IBAN2;

                //0019     Strasse: Char(30)                (Länge: 30)
                rNew.Strasse = r.STRASSE;

                //0020     PLZ: Char(8)   (Länge: 8)
                rNew.PLZ = r.PLZ;

                //0021     Ort: Char(30)                (Länge: 30)
                rNew.Ort = r.ORT;

                //0022     Postfach: Char(30)                (Länge: 30)
                rNew.Postfach = r.POSTFACH;

                //0023     Land: Char(8)    (Länge: 8)
                rNew.Land = r.LAND;

                //0024     Tel 1: Char(20)                (Länge: 20)
                rNew.Tel_1 = r.TEL1;

                //0025     Tel 2: Char(20)                (Länge: 20)
                rNew.Tel_2 = r.TEL2;

                //0026     FAX: Char(20)                (Länge: 20)
                rNew.FAX = r.FAX;

                //0027     e-Mail: Char(50)                (Länge: 50)
                rNew._e_Mail = r.EMAIL;

                //    KundenNr.: Char(20)                (Länge: 20)
                rNew.KundenNr = r.KUNDENNR;

                // Firma: Char (100)
                rNew.Firma = r.FIRMENBEZ;

                //0058     BIC 1: Char(11)                (Länge: 11) 
                rNew.BIC_1 = r.BIC1;

                //0098     BIC 2: Char(11)                (Länge: 11)  
                rNew.BIC_2 = r.BIC2;

                vDestinyTable.AddDatevProPKVorschauRow(rNew);
            }
            return vDestinyTable;
        }

        /// <summary>
        /// Branches three ways on CheckAcceptCondition. A false result only shows the warning. True
        /// with a message (client number mismatch) asks Yes/No and imports on Yes. True with no
        /// message imports at once. Both import paths run the same steps.
        /// </summary>
        private void _ubtnAccept_Click(object sender, EventArgs e)
        {
            string sErrorMessage = "";

            bool rc = CheckAcceptCondition(out sErrorMessage);
            if (!rc)
                MessageBox.Show(this, sErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (rc && !string.IsNullOrEmpty(sErrorMessage))
            {
                sErrorMessage = string.Format("{0}\nWollen Sie die Daten trotzdem importieren?", sErrorMessage);
                var dlgResult = MessageBox.Show(this, sErrorMessage, Text,MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    // When BuildPersonenkontenDataTable returns null, nothing is written and no
                    // path is remembered. The completion message and the OK result after this
                    // block follow in either case.
                    DsLieferanten.LIEFERANTENDataTable tPK_Target = _ExternFibu.Konten.BuildPersonenkontenDataTable();
                    if (tPK_Target != null)
                    {
                        // DataTable.Merge adds the preview rows to the target, matching rows by
                        // primary key where the table defines one. Update then sends each changed
                        // row to the database.
                        tPK_Target.Merge(_tPK_DestOrig);

                        var taLIEFERANTEN = new LIEFERANTENTableAdapter();
                        // The adapter gets its own connection from ConnStrUD. The connection is
                        // opened explicitly and closed when the using block ends.
                        using (var cn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            cn.Open();
                            taLIEFERANTEN.Connection = cn;
                            taLIEFERANTEN.Update(tPK_Target);
                        }
                        
                        // The path is remembered only if the file still exists, so the next
                        // BuildProporties starts from it.
                        var fi = new FileInfo(_propDataClass.DatevFileName);
                        if (fi.Exists)
                        {
                            _MandantenContext.Data.DTV_IMPORTFILE_PK = _propDataClass.DatevFileName;
                        }
                    }
                    MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.OK;
                }
            }
            else if (rc && string.IsNullOrEmpty(sErrorMessage))
            {
                DsLieferanten.LIEFERANTENDataTable tPK_Target = _ExternFibu.Konten.BuildPersonenkontenDataTable();
                if (tPK_Target != null)
                {
                    tPK_Target.Merge(_tPK_DestOrig);

                    var taLIEFERANTEN = new LIEFERANTENTableAdapter();
                    using (var cn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        cn.Open();
                        taLIEFERANTEN.Connection = cn;
                        taLIEFERANTEN.Update(tPK_Target);
                    }

                    var fi = new FileInfo(_propDataClass.DatevFileName);
                    if (fi.Exists)
                    {
                        _MandantenContext.Data.DTV_IMPORTFILE_PK = _propDataClass.DatevFileName;
                    }
                }
                MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// rc is false only when the preview grid is empty. A client number mismatch does not block
        /// the import, but it leaves a message that makes the caller ask first. The mismatch text
        /// replaces the whole message, so with an empty grid and a mismatch the warning shows only
        /// the mismatch line. With an empty grid and matching numbers, the message is "Der Import
        /// ist nicht möglich." followed by a blank line and the no-data line.
        /// </summary>
        private bool CheckAcceptCondition(out string sErrorMessage)
        {
            bool rc = true;
            bool bError = false;
            string sCombinedMessage = "\n";
            sCombinedMessage = "Der Import ist nicht möglich.\n";

            if (_uGridDestination.Rows.Count == 0)
            {
                sCombinedMessage = string.Format("{0}\nEs liegen keine Importdaten vor.", sCombinedMessage);
                rc = false;
            }

            // Compares against the context's number directly rather than MandantNrCurrent;
            // BuildProporties set both to the same value.
            if (_propDataClass.MandantNr != _MandantenContext.Data.MandantNr)
            {
                sCombinedMessage = "Die Mandantennummern stimmen nicht überein.";
                bError = true;
            }
            
            // An empty message is how _ubtnAccept_Click tells the no-question path apart.
            if (rc && !bError)
                sCombinedMessage = "";

            sErrorMessage = sCombinedMessage;
            return rc;
        }

        /// <summary>
        /// Vorschau button; it takes the same path as the automatic rebuild after a file change.
        /// </summary>
        private void _ubtnApply_Click(object sender, EventArgs e)
        {
            BuildDestinationTable();
        }

        /// <summary>
        /// Checks that source rows exist and that the account lengths match. It then copies the
        /// file's rows in the debtor range and in the creditor range into a new preview table,
        /// debtors first.
        /// </summary>
        private void BuildDestinationTable()
        {
            string sErrorMessage = ""; 


            if (!CheckApplyCondition(out sErrorMessage))
            {
                MessageBox.Show(this, sErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var tPK_NewDestination = new DsLieferanten.LIEFERANTENDataTable();

            // Filters on the client number read from the file and on the current client's ranges.
            // With MandantNr 123, Von 10000 and Bis 69999, the debtor expression is "MANDNR= 123
            // AND NR >= 10000 AND NR <= 69999". Rows in neither range are dropped.
            string sExpressionSelectKreditoren = string.Format("MANDNR= {0} AND NR >= {1} AND NR <= {2}", 
                _propDataClass.MandantNr, _propDataClass.KontenkreiseCurrent.Kreditor.Von, _propDataClass.KontenkreiseCurrent.Kreditor.Bis);
            string sExpressionSelectDebitoren = string.Format("MANDNR= {0} AND NR >= {1} AND NR <= {2}", 
                _propDataClass.MandantNr, _propDataClass.KontenkreiseCurrent.Debitor.Von, _propDataClass.KontenkreiseCurrent.Debitor.Bis);

            // Rows lacking both FIRMENBEZ and BEZEICHNUNG are dropped only when the system's Fibu
            // is FIBU.DATEV and its DTV_PK_DescriptionNeeded flag is set.
            bool bNeedDescription = ((_MandantenContext.Data.SystemContext.Data.Fibu == FIBU.DATEV) &&
                                     _MandantenContext.Data.SystemContext.Data.DTV_PK_DescriptionNeeded);

            //------------Debitoren-----------
            DsLieferanten.LIEFERANTENRow[] rowsDebitoren = _tPK_SourceOrig.Select(sExpressionSelectDebitoren) as DsLieferanten.LIEFERANTENRow[];
            foreach (DsLieferanten.LIEFERANTENRow r in rowsDebitoren)
            {
                System.Data.DataRow rNew = tPK_NewDestination.NewRow();

                // Cloning the ItemArray copies every column value from the source row. The
                // following lines then overwrite SA, FIBU, KANZLEI, BETRIEBNR and MANDNR, so
                // MANDNR becomes MandantNrCurrent instead of the file's number.
                rNew.ItemArray = ((object[])(r.ItemArray.Clone()));
                rNew["SA"] = 1;
                rNew["FIBU"] = (int)_SystemContext.Data.Fibu;
                rNew["KANZLEI"] = _MandantenContext.Data.Kanzlei;
                rNew["BETRIEBNR"] = _MandantenContext.Data.GlbBetriebNr;
                rNew["MANDNR"] = _propDataClass.MandantNrCurrent;

                // A skipped row is already filled but never added, so it stays detached and is
                // discarded.
                if (bNeedDescription && string.IsNullOrEmpty(r.FIRMENBEZ) && string.IsNullOrEmpty(r.BEZEICHNUNG))
                {
                    continue;
                }
                
                tPK_NewDestination.AddLIEFERANTENRow(rNew as DsLieferanten.LIEFERANTENRow);
            }
            //------------Kreditoren-----------
            DsLieferanten.LIEFERANTENRow[] rowsKreditoren = _tPK_SourceOrig.Select(sExpressionSelectKreditoren) as DsLieferanten.LIEFERANTENRow[];
            foreach (DsLieferanten.LIEFERANTENRow r in rowsKreditoren)
            {
                System.Data.DataRow rNew = tPK_NewDestination.NewRow();

                rNew.ItemArray = ((object[])(r.ItemArray.Clone()));
                // 2 marks rows from the creditor selection, against 1 for the debtor selection
                // above; the preview's D/K column shows this value.
                rNew["SA"] = 2;
                rNew["FIBU"] = (int)_SystemContext.Data.Fibu;
                rNew["KANZLEI"] = _MandantenContext.Data.Kanzlei;
                rNew["BETRIEBNR"] = _MandantenContext.Data.GlbBetriebNr;
                rNew["MANDNR"] = _propDataClass.MandantNrCurrent;

                if (bNeedDescription && string.IsNullOrEmpty(r.FIRMENBEZ) && string.IsNullOrEmpty(r.BEZEICHNUNG))
                {
                    continue;
                }
                
                tPK_NewDestination.AddLIEFERANTENRow(rNew as DsLieferanten.LIEFERANTENRow);
            }
            // The new table replaces the previous preview entirely, so repeated Vorschau clicks do
            // not pile up rows.
            _tPK_DestOrig = tPK_NewDestination;
            _uGridDestination.DataSource = BuildViewDestTable();
        }

        /// <summary>
        /// Unlike CheckAcceptCondition, both problems are appended to one message here. An empty
        /// source grid and an account length mismatch each add a line and set rc to false. Only a
        /// true result clears the message.
        /// </summary>
        private bool CheckApplyCondition(out string sErrorMessage)
        {
            bool rc = true;
            string sCombinedMessage = "\n";
            sCombinedMessage = "Die Vorschau ist nicht möglich!\n";
            if (_uGridSource.Rows.Count == 0)
            {
                sCombinedMessage = string.Format("{0}\n Es liegen keine Importdaten vor.", sCombinedMessage);
                rc = false;
            }

            string sMessage = "{0}\n{1} stimmt nicht überein.";

            // The account length read from the file must equal the client's. For example, 4
            // against 5 blocks the preview.
            if (_propDataClass.SachKontoLenCurrent != _propDataClass.SachKontoLen)
            {
                sCombinedMessage = string.Format(sMessage,sCombinedMessage,"Die Sachkontonummerlänge");
                rc = false;
            }

            if (rc)
                sCombinedMessage = string.Empty;

            sErrorMessage = sCombinedMessage;
            return rc;
        }
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the two binding sources created with it; the child controls are
            // released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The left split shows the source grid ("Eingangsdaten") above
        /// the preview grid ("Vorschau"). The right panel holds the property grid and the Vorschau
        /// button, with Importieren and Abbrechen at the bottom. Both grids forbid adding, deleting
        /// and editing but allow header filtering and multi-column sorting, and only the preview
        /// band has a D/K column. The design-time property builder uses NO_STORAGE and is replaced
        /// by _propDataClass in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgImpDatevProPK));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevProPKEingang", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kurzbez.");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt-ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("St.-Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostwert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BIC 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BIC 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Strasse");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Postfach");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Land");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("e-Mail");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KundenNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Firma");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevProPKVorschau", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kurzbez.");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("D/K");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt-ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("St.-Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostwert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BIC 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BIC 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Strasse");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Postfach");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Land");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("e-Mail");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KundenNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Firma");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            common_cs.AppSettings.CPropertiesViewBuilder cpropertiesViewBuilder1 = new common_cs.AppSettings.CPropertiesViewBuilder();
            this._CDlgImpFibuBase_Fill_Panel = new System.Windows.Forms.Panel();
            this._ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this._ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this._splitCont_Haupt = new System.Windows.Forms.SplitContainer();
            this.splitContainerLeft = new System.Windows.Forms.SplitContainer();
            this._uGridSource = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._uGridDestination = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._ubtnApply = new Infragistics.Win.Misc.UltraButton();
            this._panSettings = new System.Windows.Forms.Panel();
            this._appSettingsCtrl = new common_cs.AppSettings.AppSettingsCtrl();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.datevProPKEingangDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.datevProPKVorschauDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._CDlgImpFibuBase_Fill_Panel.SuspendLayout();
            this._splitCont_Haupt.Panel1.SuspendLayout();
            this._splitCont_Haupt.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitCont_Haupt)).BeginInit();
            this._splitCont_Haupt.SuspendLayout();
            this.splitContainerLeft.Panel1.SuspendLayout();
            this.splitContainerLeft.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).BeginInit();
            this.splitContainerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uGridSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._uGridDestination)).BeginInit();
            this._panSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevProPKEingangDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevProPKVorschauDataTableBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _CDlgImpFibuBase_Fill_Panel
            // 
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._ubtnCancel);
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._ubtnAccept);
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._splitCont_Haupt);
            this._CDlgImpFibuBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this._CDlgImpFibuBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CDlgImpFibuBase_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this._CDlgImpFibuBase_Fill_Panel.Name = "_CDlgImpFibuBase_Fill_Panel";
            this._CDlgImpFibuBase_Fill_Panel.Size = new System.Drawing.Size(788, 485);
            this._CDlgImpFibuBase_Fill_Panel.TabIndex = 0;
            // 
            // _ubtnCancel
            // 
            this._ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnCancel.Location = new System.Drawing.Point(280, 456);
            this._ubtnCancel.Name = "_ubtnCancel";
            this._ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this._ubtnCancel.TabIndex = 2;
            this._ubtnCancel.Text = "Abbrechen";
            // 
            // _ubtnAccept
            // 
            this._ubtnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnAccept.Location = new System.Drawing.Point(128, 456);
            this._ubtnAccept.Name = "_ubtnAccept";
            this._ubtnAccept.Size = new System.Drawing.Size(84, 23);
            this._ubtnAccept.TabIndex = 1;
            this._ubtnAccept.Text = "Importieren";
            // 
            // _splitCont_Haupt
            // 
            this._splitCont_Haupt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._splitCont_Haupt.Location = new System.Drawing.Point(0, 0);
            this._splitCont_Haupt.Name = "_splitCont_Haupt";
            // 
            // _splitCont_Haupt.Panel1
            // 
            this._splitCont_Haupt.Panel1.Controls.Add(this.splitContainerLeft);
            // 
            // _splitCont_Haupt.Panel2
            // 
            this._splitCont_Haupt.Panel2.Controls.Add(this._ubtnApply);
            this._splitCont_Haupt.Panel2.Controls.Add(this._panSettings);
            this._splitCont_Haupt.Size = new System.Drawing.Size(788, 452);
            this._splitCont_Haupt.SplitterDistance = 496;
            this._splitCont_Haupt.TabIndex = 0;
            // 
            // splitContainerLeft
            // 
            this.splitContainerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.splitContainerLeft.Name = "splitContainerLeft";
            this.splitContainerLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerLeft.Panel1
            // 
            this.splitContainerLeft.Panel1.Controls.Add(this._uGridSource);
            // 
            // splitContainerLeft.Panel2
            // 
            this.splitContainerLeft.Panel2.Controls.Add(this._uGridDestination);
            this.splitContainerLeft.Size = new System.Drawing.Size(496, 452);
            this.splitContainerLeft.SplitterDistance = 245;
            this.splitContainerLeft.TabIndex = 0;
            // 
            // _uGridSource
            // 
            this._uGridSource.DataSource = this.datevProPKEingangDataTableBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.Appearance = appearance1;
            this._uGridSource.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopUp;
            appearance3.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Appearance = appearance3;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn18.Header.VisiblePosition = 10;
            ultraGridColumn19.Header.VisiblePosition = 11;
            ultraGridColumn20.Header.VisiblePosition = 12;
            ultraGridColumn21.Header.VisiblePosition = 13;
            ultraGridColumn22.Header.VisiblePosition = 14;
            ultraGridColumn23.Header.VisiblePosition = 16;
            ultraGridColumn24.Header.VisiblePosition = 15;
            ultraGridColumn25.Header.VisiblePosition = 17;
            ultraGridColumn26.Header.VisiblePosition = 18;
            ultraGridColumn27.Header.VisiblePosition = 19;
            ultraGridColumn28.Header.VisiblePosition = 20;
            ultraGridColumn29.Header.VisiblePosition = 21;
            ultraGridColumn30.Header.VisiblePosition = 22;
            ultraGridColumn31.Header.VisiblePosition = 23;
            ultraGridColumn32.Header.VisiblePosition = 24;
            ultraGridColumn33.Header.VisiblePosition = 25;
            ultraGridColumn34.Header.VisiblePosition = 26;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            this._uGridSource.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 9F;
            appearance4.ForeColor = System.Drawing.Color.White;
            appearance4.TextHAlignAsString = "Center";
            this._uGridSource.DisplayLayout.CaptionAppearance = appearance4;
            this._uGridSource.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOffImage")));
            this._uGridSource.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOnImage")));
            this._uGridSource.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOffImage")));
            this._uGridSource.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOnImage")));
            appearance5.FontData.BoldAsString = "True";
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 10F;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.GroupByBox.Appearance = appearance5;
            this._uGridSource.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridSource.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridSource.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridSource.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridSource.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridSource.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopUp;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Verdana";
            appearance7.TextHAlignAsString = "Right";
            this._uGridSource.DisplayLayout.Override.CellAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.CellButtonAppearance = appearance8;
            this._uGridSource.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._uGridSource.DisplayLayout.Override.FilterCellAppearance = appearance9;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._uGridSource.DisplayLayout.Override.FilterClearButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance11.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this._uGridSource.DisplayLayout.Override.FilterRowPromptAppearance = appearance11;
            this._uGridSource.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance12.TextHAlignAsString = "Left";
            appearance12.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridSource.DisplayLayout.Override.HeaderAppearance = appearance12;
            this._uGridSource.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridSource.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this._uGridSource.DisplayLayout.Override.SelectedCellAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.SelectedRowAppearance = appearance16;
            this._uGridSource.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance17.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance20;
            appearance21.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance21.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance21.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance21;
            this._uGridSource.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._uGridSource.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._uGridSource.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._uGridSource.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._uGridSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uGridSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._uGridSource.Location = new System.Drawing.Point(0, 0);
            this._uGridSource.Name = "_uGridSource";
            this._uGridSource.Size = new System.Drawing.Size(496, 245);
            this._uGridSource.TabIndex = 0;
            this._uGridSource.Text = "Eingangsdaten";
            // 
            // _uGridDestination
            // 
            this._uGridDestination.DataSource = this.datevProPKVorschauDataTableBindingSource;
            appearance22.BackColor = System.Drawing.Color.White;
            appearance22.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.Appearance = appearance22;
            this._uGridDestination.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance23.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonAppearance = appearance23;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopUp;
            appearance24.BackColor = System.Drawing.Color.White;
            this._uGridDestination.DisplayLayout.Appearance = appearance24;
            ultraGridColumn35.Header.VisiblePosition = 0;
            ultraGridColumn36.Header.VisiblePosition = 1;
            ultraGridColumn37.Header.VisiblePosition = 2;
            ultraGridColumn38.Header.VisiblePosition = 3;
            ultraGridColumn39.Header.VisiblePosition = 4;
            ultraGridColumn40.Header.VisiblePosition = 5;
            ultraGridColumn41.Header.VisiblePosition = 6;
            ultraGridColumn42.Header.VisiblePosition = 7;
            ultraGridColumn43.Header.VisiblePosition = 8;
            ultraGridColumn44.Header.VisiblePosition = 9;
            ultraGridColumn45.Header.VisiblePosition = 10;
            ultraGridColumn46.Header.VisiblePosition = 11;
            ultraGridColumn47.Header.VisiblePosition = 12;
            ultraGridColumn48.Header.VisiblePosition = 13;
            ultraGridColumn49.Header.VisiblePosition = 14;
            ultraGridColumn50.Header.VisiblePosition = 15;
            ultraGridColumn51.Header.VisiblePosition = 17;
            ultraGridColumn52.Header.VisiblePosition = 16;
            ultraGridColumn53.Header.VisiblePosition = 18;
            ultraGridColumn54.Header.VisiblePosition = 19;
            ultraGridColumn55.Header.VisiblePosition = 20;
            ultraGridColumn56.Header.VisiblePosition = 21;
            ultraGridColumn57.Header.VisiblePosition = 22;
            ultraGridColumn58.Header.VisiblePosition = 23;
            ultraGridColumn59.Header.VisiblePosition = 24;
            ultraGridColumn60.Header.VisiblePosition = 25;
            ultraGridColumn61.Header.VisiblePosition = 26;
            ultraGridColumn62.Header.VisiblePosition = 27;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62});
            this._uGridDestination.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance25.FontData.Name = "Trebuchet MS";
            appearance25.FontData.SizeInPoints = 9F;
            appearance25.ForeColor = System.Drawing.Color.White;
            appearance25.TextHAlignAsString = "Center";
            this._uGridDestination.DisplayLayout.CaptionAppearance = appearance25;
            this._uGridDestination.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedHeaderOffImage")));
            this._uGridDestination.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedHeaderOnImage")));
            this._uGridDestination.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedRowOffImage")));
            this._uGridDestination.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedRowOnImage")));
            appearance26.FontData.BoldAsString = "True";
            appearance26.FontData.Name = "Trebuchet MS";
            appearance26.FontData.SizeInPoints = 10F;
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.GroupByBox.Appearance = appearance26;
            this._uGridDestination.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridDestination.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridDestination.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridDestination.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridDestination.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridDestination.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopUp;
            appearance27.BackColor = System.Drawing.Color.Transparent;
            this._uGridDestination.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance28.BorderColor = System.Drawing.Color.Transparent;
            appearance28.FontData.Name = "Verdana";
            appearance28.TextHAlignAsString = "Right";
            this._uGridDestination.DisplayLayout.Override.CellAppearance = appearance28;
            appearance29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance29.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance29.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance29.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.Override.CellButtonAppearance = appearance29;
            this._uGridDestination.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._uGridDestination.DisplayLayout.Override.FilterCellAppearance = appearance30;
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance31.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance31.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._uGridDestination.DisplayLayout.Override.FilterClearButtonAppearance = appearance31;
            appearance32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance32.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this._uGridDestination.DisplayLayout.Override.FilterRowPromptAppearance = appearance32;
            this._uGridDestination.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance33.TextHAlignAsString = "Left";
            appearance33.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridDestination.DisplayLayout.Override.HeaderAppearance = appearance33;
            this._uGridDestination.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridDestination.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BorderColor = System.Drawing.Color.Transparent;
            this._uGridDestination.DisplayLayout.Override.RowAppearance = appearance34;
            appearance35.BackColor = System.Drawing.Color.White;
            this._uGridDestination.DisplayLayout.Override.RowSelectorAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Transparent;
            appearance36.ForeColor = System.Drawing.Color.Black;
            this._uGridDestination.DisplayLayout.Override.SelectedCellAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Transparent;
            appearance37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance37.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance37.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance37.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.Override.SelectedRowAppearance = appearance37;
            this._uGridDestination.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance38.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.Appearance = appearance38;
            appearance39.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance39.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance39;
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance40.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance40.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.AppearanceVertical = appearance40;
            appearance41.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance41.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance41;
            appearance42.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance42.ImageBackground")));
            appearance42.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance42.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.TrackAppearanceVertical = appearance42;
            this._uGridDestination.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this._uGridDestination.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._uGridDestination.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._uGridDestination.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._uGridDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uGridDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._uGridDestination.Location = new System.Drawing.Point(0, 0);
            this._uGridDestination.Name = "_uGridDestination";
            this._uGridDestination.Size = new System.Drawing.Size(496, 203);
            this._uGridDestination.TabIndex = 1;
            this._uGridDestination.Text = "Vorschau";
            // 
            // _ubtnApply
            // 
            this._ubtnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnApply.Location = new System.Drawing.Point(107, 424);
            this._ubtnApply.Name = "_ubtnApply";
            this._ubtnApply.Size = new System.Drawing.Size(75, 23);
            this._ubtnApply.TabIndex = 1;
            this._ubtnApply.Text = "Vorschau";
            // 
            // _panSettings
            // 
            this._panSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panSettings.Controls.Add(this._appSettingsCtrl);
            this._panSettings.Location = new System.Drawing.Point(0, 0);
            this._panSettings.Name = "_panSettings";
            this._panSettings.Size = new System.Drawing.Size(288, 420);
            this._panSettings.TabIndex = 0;
            // 
            // _appSettingsCtrl
            // 
            this._appSettingsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._appSettingsCtrl.Location = new System.Drawing.Point(0, 0);
            this._appSettingsCtrl.Name = "_appSettingsCtrl";
            cpropertiesViewBuilder1.CompoundName = null;
            cpropertiesViewBuilder1.SaveAsSingle = false;
            cpropertiesViewBuilder1.StorageType = common_cs.AppSettings.StorageType.NO_STORAGE;
            cpropertiesViewBuilder1.SuspendChangeEvent = true;
            this._appSettingsCtrl.PropertyViewBuilder = cpropertiesViewBuilder1;
            this._appSettingsCtrl.Size = new System.Drawing.Size(288, 420);
            this._appSettingsCtrl.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Left
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Left";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 485);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Right
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(792, 27);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Right";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 485);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Top
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Top";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(796, 27);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 512);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(796, 4);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // datevProPKEingangDataTableBindingSource
            // 
            this.datevProPKEingangDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevProPKEingangDataTable);
            // 
            // datevProPKVorschauDataTableBindingSource
            // 
            this.datevProPKVorschauDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevProPKVorschauDataTable);
            // 
            // CDlgImpDatevProPK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(796, 516);
            this.Controls.Add(this._CDlgImpFibuBase_Fill_Panel);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(796, 516);
            this.Name = "CDlgImpDatevProPK";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CDlgImpDatevPK";
            this._CDlgImpFibuBase_Fill_Panel.ResumeLayout(false);
            this._splitCont_Haupt.Panel1.ResumeLayout(false);
            this._splitCont_Haupt.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitCont_Haupt)).EndInit();
            this._splitCont_Haupt.ResumeLayout(false);
            this.splitContainerLeft.Panel1.ResumeLayout(false);
            this.splitContainerLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).EndInit();
            this.splitContainerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._uGridSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._uGridDestination)).EndInit();
            this._panSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevProPKEingangDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevProPKVorschauDataTableBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
