/*
 * A modal dialog that reads general-ledger accounts from an import file and writes them into the
 * accounts table of the currently open client. CImpDatevSK parses the file into a KONTEN table,
 * which is stored in _tSK_SourceOrig and shown in the upper grid. A preview step copies those rows
 * into _tSK_DestOrig, replacing the key columns with the current client's values, and shows the
 * result in the lower grid. Accept merges _tSK_DestOrig into the table returned by
 * _ExternFibu.Konten.BuildSachkontenDataTable and saves it through an ODBC table adapter. A file
 * must be loaded and previewed first, because Accept reads only the preview grid and
 * _tSK_DestOrig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.IO;

using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.DB;
using Dralalio.DB.DsKontenTableAdapters;

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    /// <summary>
    /// The upper grid shows the rows as read from the file. The lower grid shows the preview that
    /// is saved. The settings panel shows the file's client number, type and account-number length
    /// next to warning icons.
    /// </summary>
    public class CDlgImpDatevSK: Form
    {
        #region Membervariables
        /// <summary>
        /// Parses the import file and holds the file's values along with the current client's
        /// reference values. It also acts as the property view builder of the settings control.
        /// </summary>
        private CImpDatevSK _propDataClass;
        private IExternFibu _ExternFibu;

        /// <summary>
        /// Rows exactly as parsed from the file. This stays null until BuildDatevProperties has
        /// run.
        /// </summary>
        private DsKonten.KONTENDataTable _tSK_SourceOrig;
        /// <summary>
        /// Preview rows with the current client's keys filled in. This is the only data Accept
        /// writes to the database.
        /// </summary>
        private DsKonten.KONTENDataTable _tSK_DestOrig;
        #endregion

        #region Contextvariables
        private CUserContext _UserContext = null;
        private CMandantContext _MandantenContext = null;
        private CSystemContext _SystemContext = null;
        #endregion

        #region Forms und Controls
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
        private System.Windows.Forms.BindingSource datevSKDataTableBindingSource;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevSK_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevSK_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevSK_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Designer constructor: no contexts are set and no Load, button or property handlers are
        /// attached.
        /// </summary>
        public CDlgImpDatevSK()
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));

        }

        public CDlgImpDatevSK(IExternFibu ExternFibu, CUserContext userContext,
            CMandantContext mandantenContext, CSystemContext systemContext)
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            _UserContext = userContext;
            _MandantenContext = mandantenContext;
            _SystemContext = systemContext;
 
            // The check comes after the contexts are stored, but before any handler is wired. Both
            // Accept paths dereference _ExternFibu.Konten.
            if (ExternFibu == null) throw new NullReferenceException("An CDlgImpDatevSK wird null im Parameter übergeben");
            _ExternFibu = ExternFibu;

            this.Load += new System.EventHandler(this.CDlgImpDatevSK_Load);
            this.Text = "DATEV-Import Sachkonten";

            // Must exist before the cast at 91, which only works because CImpDatevSK is a
            // CPropertiesViewBuilder. That cast replaces the NO_STORAGE builder set in
            // InitializeComponent.
            _propDataClass = new CImpDatevSK(_MandantenContext.Data);

            this._ubtnApply.Click += new System.EventHandler(this._ubtnApply_Click);
            this._ubtnAccept.Click += new System.EventHandler(this._ubtnAccept_Click);
            this._ubtnCancel.Click += new System.EventHandler(this._ubtnCancel_Click);

            this._appSettingsCtrl.PropertyViewBuilder = (common_cs.AppSettings.CPropertiesViewBuilder)_propDataClass;
            // The change handler is attached to the replacing builder, so edits in the settings
            // grid reach MainSettingView_BeforePropertyChanged.
            this._appSettingsCtrl.PropertyViewBuilder.BeforePropertyChanged += new EventHandler<common_cs.AppSettings.PropertyProcessingEventArgs>(MainSettingView_BeforePropertyChanged);
        }

        private void _ubtnCancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it without writing anything.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Page-Load

        private void CDlgImpDatevSK_Load(object sender, System.EventArgs e)
        {
            // Skips file and context access inside the designer, where the contexts are null.
            if (!this.DesignMode)
            {
                BuildProporties();
            }
        }

        /// <summary>
        /// Chooses the import file, loads it and fills the settings grid. It also sets the
        /// current-client reference values that later checks compare against.
        /// </summary>
        private void BuildProporties()
        {
            _propDataClass.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            common_cs.MandKontenKreise oMandantKontenKreise = common_cs.MandKontenKreise.GetKontenKreise(_MandantenContext.Data.MandantNr, 
                _MandantenContext.Data.Kanzlei,
                _SystemContext.Data.Fibu, _MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            // With no account ranges for the client, the method stops here. The settings grid is
            // then never loaded and SachKontoLenCurrent stays unset. The returned object is used
            // only for this null test.
            if (oMandantKontenKreise == null) return;

            _propDataClass.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;

            // The path saved by the last successful Accept takes priority over searching.
            string sFileName = _MandantenContext.Data.DTV_IMPORTFILE_SK;
            if (string.IsNullOrEmpty(sFileName))
            {
                // Search order for an empty stored path with source dir D and client 123: D\EV01,
                // D\DV01, D\00000123_L\SK\EV01, D\00000123_L\SK\DV01. Here L is LastMandantData,
                // and the "00000000" format pads the client number to eight digits. If none of
                // these exists, the name becomes "".
                string sSourceDir = _UserContext.Data.DTV_SOURCEDIR;
                if (!string.IsNullOrEmpty(sSourceDir) && Directory.Exists(sSourceDir))
                {
                    // Das Submirectiory lautet immer in Anlehnung an die Mandantennummer
                    string sFileTempName = $"{sSourceDir}\\EV01";
                    if (File.Exists(sFileTempName)) sFileName = sFileTempName;
                    else
                    {
                        sFileTempName = $"{sSourceDir}\\DV01";
                        if (File.Exists(sFileTempName)) sFileName = sFileTempName;
                        else
                        {
                            string sSubDir = $"{_MandantenContext.Data.MandantNr.ToString("00000000")}_{_SystemContext.Data.LastMandantData}";
                            sFileTempName = $"{sSourceDir}\\{sSubDir}\\SK\\EV01";
                            if (File.Exists(sFileTempName)) sFileName = sFileTempName;
                            else
                            {
                                sFileTempName = $"{sSourceDir}\\{sSubDir}\\SK\\DV01";
                                if (File.Exists(sFileTempName)) sFileName = sFileTempName;
                                else sFileName = "";
                            }
                        }
                    }
                }
            }


            // Only an existing file is parsed. With "" the grids keep their designer binding and
            // the preview stays empty.
            if (File.Exists(sFileName) && !Directory.Exists(sFileName))
            {
                BuildDatevProperties(sFileName);
            }

            // This must run before CustomiseProperty, which looks up the property sets by name in
            // MainSettingView.
            _appSettingsCtrl.LoadPropertyViewBuilder();
            CustomiseProperty();
            this._appSettingsCtrl.Refresh();


        }

        private void MainSettingView_BeforePropertySaved(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e)
        {
        }

        private void MainSettingView_BeforePropertyLoaded(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e)
        {
        }

        /// <summary>
        /// Only a change of the file property triggers a reload. The preview is built at once when
        /// the file's client number and account length both match the current client.
        /// </summary>
        private void MainSettingView_BeforePropertyChanged(object sender, common_cs.AppSettings.PropertyProcessingEventArgs e)
        {
            if (e.ProcessingProperty.CustomProperty.Name == "Importdatei")
            {
                string sFileName = (string)e.ProcessingProperty.CustomProperty.Value;
                _propDataClass.DatevFileName = sFileName;
                BuildDatevProperties(sFileName);

                if (this.CustomiseProperty()) BuildDestinationTable();
                this._appSettingsCtrl.Refresh();
            }
        }

        private void BuildDatevProperties(string sFileName)
        {
            // A null result becomes an empty table, so the grids and loops never see null. The old
            // preview in _tSK_DestOrig is cleared and stays empty until BuildDestinationTable runs
            // again.
            DsKonten.KONTENDataTable oLastDataTable = _propDataClass.Load(sFileName);
            if (oLastDataTable == null) oLastDataTable = new DsKonten.KONTENDataTable();
            _tSK_SourceOrig = oLastDataTable;
            _uGridSource.DataSource = BuildViewSourceTable();
            _tSK_DestOrig = new DsKonten.KONTENDataTable();
            _uGridDestination.DataSource = BuildViewDestTable();
        }

        /// <summary>
        /// Returns true only when the file exists and both the client number and the account-number
        /// length match the current values. For example, a file length of 4 against a current
        /// length of 5 sets the warning icon and returns false, so no automatic preview is built.
        /// </summary>
        private bool CustomiseProperty()
        {
            bool bCustomise = true;

            common_cs.AppSettings.PropertySet oSetFilename = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevSK:DatevFileName");
            common_cs.AppSettings.PropertySet oSetMandantNr = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevSK:MandantNr");
            common_cs.AppSettings.PropertySet oSetTyp = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevSK:Typ");
            common_cs.AppSettings.PropertySet oSetSachKontoLen = _appSettingsCtrl.MainSettingView.GetPropertySet("CImpDatevSK:SachKontoLen");

            string sFileName = oSetFilename.CustomProperty.Value as string;
            // This condition reduces to "no name or no such file". The dependent properties are
            // hidden, since they have no file to describe.
            if (string.IsNullOrEmpty(sFileName) || !string.IsNullOrEmpty(sFileName) && !File.Exists(sFileName))
            {
                oSetFilename.CustomProperty.ShowWarningIcon = true;
                oSetMandantNr.CustomProperty.Visible = false;
                oSetTyp.CustomProperty.Visible = false;
                oSetSachKontoLen.CustomProperty.Visible = false;
                return false;
            }
            oSetFilename.CustomProperty.ShowWarningIcon = false;
            oSetMandantNr.CustomProperty.Visible = true;
            oSetTyp.CustomProperty.Visible = true;
            oSetSachKontoLen.CustomProperty.Visible = true;


            if (!(_propDataClass.MandantNr == _propDataClass.MandantNrCurrent))
            {
                oSetMandantNr.CustomProperty.ShowWarningIcon = true;
                bCustomise = false;
            }
            else oSetMandantNr.CustomProperty.ShowWarningIcon = false;
            // The file's value is shown even on a mismatch, so the user sees it next to the
            // warning icon.
            oSetMandantNr.CustomProperty.Value = _propDataClass.MandantNr;


            oSetTyp.CustomProperty.Value = _propDataClass.Typ;


            if (!(_propDataClass.SachKontoLen == _propDataClass.SachKontoLenCurrent))
            {
                oSetSachKontoLen.CustomProperty.ShowWarningIcon = true;
                bCustomise = false;
            }
            else oSetSachKontoLen.CustomProperty.ShowWarningIcon = false;
            oSetSachKontoLen.CustomProperty.Value = _propDataClass.SachKontoLen;

            return bCustomise;
        }

        /// <summary>
        /// Projects the parsed rows onto the two display columns. NR is cast to int for the Nummer
        /// column.
        /// </summary>
        private System.Data.DataTable BuildViewSourceTable()
        {
            DsDatev.DatevSKDataTable oView_Auswahl_Table = new DsDatev.DatevSKDataTable();
            if (_tSK_SourceOrig != null)
            {
                foreach (DsKonten.KONTENRow rOrigRow in _tSK_SourceOrig)
                {
                    DsDatev.DatevSKRow rView_AuswahlRow = oView_Auswahl_Table.NewDatevSKRow();
                    rView_AuswahlRow.Nummer = (int)rOrigRow.NR;
                    rView_AuswahlRow.Beschreibung = rOrigRow.BESCHREIBUNG;
                    oView_Auswahl_Table.AddDatevSKRow(rView_AuswahlRow);
                }
            }
            return oView_Auswahl_Table;
        }

        #endregion
        #region Accept

        /// <summary>
        /// There are three outcomes. With no preview rows, a warning is shown and nothing is
        /// written. With rows but a client-number mismatch, a Yes/No question decides. With rows
        /// and no message, the import runs directly.
        /// </summary>
        private void _ubtnAccept_Click(object sender, System.EventArgs e)
        {
            string sWarnignMessage = "";
            bool bValueDiffers = CheckAcceptCondition(out sWarnignMessage);
           
                if (!bValueDiffers) MessageBox.Show(this, sWarnignMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (bValueDiffers && !string.IsNullOrEmpty(sWarnignMessage))
            {
                sWarnignMessage = string.Format("{0}\nWollen Sie die Daten trotzdem importieren?", sWarnignMessage);
                DialogResult result = MessageBox.Show(this, sWarnignMessage, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Existing accounts of the external accounting system are the base. How Merge
                    // matches the preview rows to them depends on the primary key of the KONTEN
                    // table.
                    DsKonten.KONTENDataTable oSachkontenTable = _ExternFibu.Konten.BuildSachkontenDataTable();
                    if (oSachkontenTable != null)
                    {
                        oSachkontenTable.Merge(_tSK_DestOrig);
                        KONTENTableAdapter ouChartOfAccountsAdapter = new KONTENTableAdapter();
                        // The connection is opened only for the Update call and is disposed when
                        // the using block ends.
                        using (OdbcConnection ouOdbcConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            ouOdbcConnection.Open();
                            ouChartOfAccountsAdapter.Connection = ouOdbcConnection;
                            ouChartOfAccountsAdapter.Update(oSachkontenTable);
                        }

                        // The path is remembered only while the file still exists, so the next
                        // BuildProporties starts from it.
                        FileInfo ouFileInfo = new FileInfo(_propDataClass.DatevFileName);
                        if (ouFileInfo.Exists)
                        {
                            _MandantenContext.Data.DTV_IMPORTFILE_SK = _propDataClass.DatevFileName;
                        }
                    }

                    MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.OK;

                }
            }
            else               
            {
                // The same write sequence as the confirmed branch above, reached when
                // CheckAcceptCondition returns true with an empty message.
                DsKonten.KONTENDataTable oSachkontenTable = _ExternFibu.Konten.BuildSachkontenDataTable();
                if (oSachkontenTable != null)
                {
                    oSachkontenTable.Merge(_tSK_DestOrig);
                    KONTENTableAdapter ouChartOfAccountsAdapter = new KONTENTableAdapter();
                    using (OdbcConnection ouOdbcConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        ouOdbcConnection.Open();
                        ouChartOfAccountsAdapter.Connection = ouOdbcConnection;
                        ouChartOfAccountsAdapter.Update(oSachkontenTable);
                    }

                    FileInfo ouFileInfo = new FileInfo(_propDataClass.DatevFileName);
                    if (ouFileInfo.Exists)
                    {
                        _MandantenContext.Data.DTV_IMPORTFILE_SK = _propDataClass.DatevFileName;
                    }
                }

                MessageBox.Show("Der Importvorgang ist abgeschlossen.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;

            }
        }

        /// <summary>
        /// Only an empty preview grid makes this return false. A client-number mismatch only
        /// produces a message. On a mismatch, the text is replaced rather than appended, so with
        /// both problems the warning shows only the mismatch sentence. The message is emptied only
        /// when both checks pass.
        /// </summary>
        private bool CheckAcceptCondition(out string sErrorMessage)
        {
            #region Validity-Check
            // Die Importdaten
            bool bExecutiveCondition = true;
            bool bError = false;
            string sErrorIntro = "\n";
            sErrorIntro = "Der Import ist nicht möglich.\n";
            if (_uGridDestination.Rows.Count == 0)
            {
                sErrorIntro = string.Format("{0}\nEs liegen keine Importdaten vor.", sErrorIntro);
                bExecutiveCondition = false;
            }

            if (!(_propDataClass.MandantNr == _MandantenContext.Data.MandantNr))
            {
                sErrorIntro = "Die Mandantennummern stimmen nicht überein.";
                bError = true;
            }
            if (bExecutiveCondition && !bError ) sErrorIntro = "";
            sErrorMessage = sErrorIntro;
            return bExecutiveCondition;
            #endregion



        }
        #endregion
        #region Apply

        /// <summary>
        /// The preview button, which does the same as the automatic preview after a file change.
        /// </summary>
        private void _ubtnApply_Click(object sender, System.EventArgs e)
        {
            BuildDestinationTable();
        }

        /// <summary>
        /// Copies every source row and overwrites FIBU, KANZLEI, BETRIEBNR and MANDNR with the open
        /// client's values. The imported accounts therefore belong to that client whatever the file
        /// contains. Each run replaces _tSK_DestOrig with a new table.
        /// </summary>
        private void BuildDestinationTable()
        {
            // Daten kommen aus dem Controls und den Orognialdaten
            string ErrorMessage = "";
            // A refused preview leaves the previous _tSK_DestOrig and the lower grid unchanged.
            if (!CheckApplyCondition(out ErrorMessage)) MessageBox.Show(this, ErrorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                Dralalio.DB.DsKonten.KONTENDataTable oView_Dest_Table = new Dralalio.DB.DsKonten.KONTENDataTable();
                foreach (Dralalio.DB.DsKonten.KONTENRow rOrigRow in _tSK_SourceOrig)
                {
                    Dralalio.DB.DsKonten.KONTENRow rView_DestRow = oView_Dest_Table.NewKONTENRow();
                    // The cloned ItemArray gives the new row the source row's values without
                    // linking it to the source table.
                    rView_DestRow.ItemArray = rOrigRow.ItemArray.Clone() as object[];
                    rView_DestRow.FIBU = (int)_SystemContext.Data.Fibu;
                    rView_DestRow.KANZLEI = _MandantenContext.Data.Kanzlei;
                    rView_DestRow.BETRIEBNR = _MandantenContext.Data.GlbBetriebNr;
                    rView_DestRow.MANDNR = _MandantenContext.Data.MandantNr;
                    oView_Dest_Table.AddKONTENRow(rView_DestRow);
                }
                    _tSK_DestOrig = oView_Dest_Table;
                    _uGridDestination.DataSource = BuildViewDestTable();
               
            }

         }

        /// <summary>
        /// Reads _tSK_DestOrig, which both callers assign before calling: an empty table after a
        /// reload, or the new preview.
        /// </summary>
        private DataTable BuildViewDestTable()
        {
            DsDatev.DatevSKDataTable oView_Auswahl_Table = new DsDatev.DatevSKDataTable();
            if (_tSK_SourceOrig != null)
            {
                foreach (Dralalio.DB.DsKonten.KONTENRow rOrigRow in _tSK_DestOrig)
                {
                    DsDatev.DatevSKRow rView_AuswahlRow = oView_Auswahl_Table.NewDatevSKRow();
                    rView_AuswahlRow.Nummer = (int)rOrigRow.NR;
                    rView_AuswahlRow.Beschreibung = rOrigRow.BESCHREIBUNG;
                    oView_Auswahl_Table.AddDatevSKRow(rView_AuswahlRow);
                }
            }
            return oView_Auswahl_Table;
        }

        /// <summary>
        /// Unlike the accept check, reasons accumulate here. An empty source grid plus a length
        /// mismatch produces the heading, a blank line, " Es liegen keine Importdaten vor." and
        /// then "Die Sachkontonummerlänge stimmt nicht überein." on separate lines.
        /// </summary>
        private bool CheckApplyCondition(out string sErrorMessage)
        {
            //return if checkvalidity is not true

            bool bExecutiveCondition = true;
            string sErrorIntro = "\n";
            sErrorIntro = "Die Vorschau ist nicht möglich!\n";
            if (_uGridSource.Rows.Count == 0)
            {
                sErrorIntro = string.Format("{0}\n Es liegen keine Importdaten vor.", sErrorIntro);
                bExecutiveCondition = false;
            }

            string sErrorMessageShape = "{0}\n{1} stimmt nicht überein.";
            // SachKontoLenCurrent is compared with the file's value. A difference blocks the
            // preview, because account numbers of another length would be copied unchanged.
            if (!(_propDataClass.SachKontoLenCurrent == _propDataClass.SachKontoLen))
            {
                sErrorIntro = string.Format(sErrorMessageShape, sErrorIntro, "Die Sachkontonummerlänge");
                bExecutiveCondition = false;
            }


            if (bExecutiveCondition) sErrorIntro = string.Empty;
            sErrorMessage = sErrorIntro;
            return bExecutiveCondition;
        }
            #endregion


        #region Dispose
        /// <summary>
        /// Ressourcen auf unverwalteten Bereich bereinigen
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding source created with it. The controls themselves are
            // disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows-Designer, generierter Code
        /// <summary>
        /// Both grids are bound to a binding source typed as DatevSKDataTable, so the Nummer and
        /// Beschreibung columns exist before any data is loaded. Later DataSource assignments
        /// replace this binding.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgImpDatevSK));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevSK", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Beschreibung");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevSK", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Beschreibung");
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
            common_cs.AppSettings.CPropertiesViewBuilder cPropertiesViewBuilder1 = new common_cs.AppSettings.CPropertiesViewBuilder();
            this._CDlgImpFibuBase_Fill_Panel = new System.Windows.Forms.Panel();
            this._ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this._ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this._splitCont_Haupt = new System.Windows.Forms.SplitContainer();
            this.splitContainerLeft = new System.Windows.Forms.SplitContainer();
            this._uGridSource = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.datevSKDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._uGridDestination = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._ubtnApply = new Infragistics.Win.Misc.UltraButton();
            this._panSettings = new System.Windows.Forms.Panel();
            this._appSettingsCtrl = new common_cs.AppSettings.AppSettingsCtrl();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _CDlgImpFibuBase_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_splitCont_Haupt)).BeginInit();
            _splitCont_Haupt.Panel1.SuspendLayout();
            _splitCont_Haupt.Panel2.SuspendLayout();
            _splitCont_Haupt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerLeft)).BeginInit();
            splitContainerLeft.Panel1.SuspendLayout();
            splitContainerLeft.Panel2.SuspendLayout();
            splitContainerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_uGridSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevSKDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_uGridDestination)).BeginInit();
            this._panSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _CDlgImpFibuBase_Fill_Panel
            // 
            _CDlgImpFibuBase_Fill_Panel.Controls.Add(_ubtnCancel);
            _CDlgImpFibuBase_Fill_Panel.Controls.Add(_ubtnAccept);
            _CDlgImpFibuBase_Fill_Panel.Controls.Add(_splitCont_Haupt);
            _CDlgImpFibuBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            _CDlgImpFibuBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            _CDlgImpFibuBase_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            _CDlgImpFibuBase_Fill_Panel.Name = "_CDlgImpFibuBase_Fill_Panel";
            _CDlgImpFibuBase_Fill_Panel.Size = new System.Drawing.Size(660, 509);
            _CDlgImpFibuBase_Fill_Panel.TabIndex = 0;
            // 
            // _ubtnCancel
            // 
            this._ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnCancel.Location = new System.Drawing.Point(223, 480);
            this._ubtnCancel.Name = "_ubtnCancel";
            this._ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this._ubtnCancel.TabIndex = 2;
            this._ubtnCancel.Text = "Abbrechen";
            // 
            // ubtnAccept
            // 
            this._ubtnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnAccept.Location = new System.Drawing.Point(71, 480);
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
            this._splitCont_Haupt.Size = new System.Drawing.Size(660, 476);
            this._splitCont_Haupt.SplitterDistance = 382;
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
            this.splitContainerLeft.Size = new System.Drawing.Size(382, 476);
            this.splitContainerLeft.SplitterDistance = 258;
            this.splitContainerLeft.TabIndex = 0;
            // 
            // _uGridSource
            // 
            this._uGridSource.DataSource = this.datevSKDataTableBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.Appearance = appearance1;
            this._uGridSource.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            appearance3.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Appearance = appearance3;
            this._uGridSource.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this._uGridSource.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance21.FontData.Name = "Trebuchet MS";
            appearance21.FontData.SizeInPoints = 9F;
            appearance21.ForeColor = System.Drawing.Color.White;
            appearance21.TextHAlignAsString = "Center";
            this._uGridSource.DisplayLayout.CaptionAppearance = appearance21;
            this._uGridSource.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOffImage")));
            this._uGridSource.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOnImage")));
            this._uGridSource.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOffImage")));
            this._uGridSource.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOnImage")));
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 10F;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.GroupByBox.Appearance = appearance4;
            this._uGridSource.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridSource.DisplayLayout.GroupByBox.Hidden = true;
            this._uGridSource.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridSource.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridSource.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridSource.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridSource.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridSource.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridSource.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridSource.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridSource.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            appearance6.FontData.Name = "Verdana";
            appearance6.TextHAlignAsString = "Right";
            this._uGridSource.DisplayLayout.Override.CellAppearance = appearance6;
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance7.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.CellButtonAppearance = appearance7;
            this._uGridSource.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._uGridSource.DisplayLayout.Override.FilterCellAppearance = appearance8;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._uGridSource.DisplayLayout.Override.FilterClearButtonAppearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance10.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._uGridSource.DisplayLayout.Override.FilterRowPromptAppearance = appearance10;
            this._uGridSource.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Dithered;
            appearance11.TextHAlignAsString = "Left";
            appearance11.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridSource.DisplayLayout.Override.HeaderAppearance = appearance11;
            this._uGridSource.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridSource.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommandButton;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.RowAppearance = appearance12;
            appearance13.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Override.RowSelectorAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.ForeColor = System.Drawing.Color.Black;
            this._uGridSource.DisplayLayout.Override.SelectedCellAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance15.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance15.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance15.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this._uGridSource.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance16;
            appearance17.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance18.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance20.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance20;
            this._uGridSource.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._uGridSource.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._uGridSource.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._uGridSource.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._uGridSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uGridSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this._uGridSource.Location = new System.Drawing.Point(0, 0);
            this._uGridSource.Name = "_uGridSource";
            this._uGridSource.Size = new System.Drawing.Size(382, 258);
            this._uGridSource.TabIndex = 0;
            this._uGridSource.Text = "Eingangsdaten";
            // 
            // datevSKDataTableBindingSource
            // 
            this.datevSKDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevSKDataTable);
            // 
            // _uGridDestination
            // 
            this._uGridDestination.DataSource = this.datevSKDataTableBindingSource;
            appearance22.BackColor = System.Drawing.Color.White;
            appearance22.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.Appearance = appearance22;
            this._uGridDestination.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance23.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonAppearance = appearance23;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            appearance24.BackColor = System.Drawing.Color.White;
            this._uGridDestination.DisplayLayout.Appearance = appearance24;
            this._uGridDestination.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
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
            appearance26.FontData.Name = "Trebuchet MS";
            appearance26.FontData.SizeInPoints = 10F;
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.GroupByBox.Appearance = appearance26;
            this._uGridDestination.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridDestination.DisplayLayout.GroupByBox.Hidden = true;
            this._uGridDestination.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridDestination.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridDestination.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridDestination.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridDestination.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridDestination.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridDestination.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridDestination.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this._uGridDestination.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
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
            appearance32.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._uGridDestination.DisplayLayout.Override.FilterRowPromptAppearance = appearance32;
            this._uGridDestination.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Dithered;
            appearance33.TextHAlignAsString = "Left";
            appearance33.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridDestination.DisplayLayout.Override.HeaderAppearance = appearance33;
            this._uGridDestination.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridDestination.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommandButton;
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
            this._uGridDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this._uGridDestination.Location = new System.Drawing.Point(0, 0);
            this._uGridDestination.Name = "_uGridDestination";
            this._uGridDestination.Size = new System.Drawing.Size(382, 214);
            this._uGridDestination.TabIndex = 1;
            this._uGridDestination.Text = "Vorschau";
            // 
            // _ubtnApply
            // 
            this._ubtnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnApply.Location = new System.Drawing.Point(100, 448);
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
            this._panSettings.Size = new System.Drawing.Size(274, 444);
            this._panSettings.TabIndex = 0;
            // 
            // _appSettingsCtrl
            // 
            this._appSettingsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._appSettingsCtrl.Location = new System.Drawing.Point(0, 0);
            this._appSettingsCtrl.Name = "_appSettingsCtrl";
            cPropertiesViewBuilder1.CompoundName = null;
            cPropertiesViewBuilder1.SaveAsSingle = false;
            cPropertiesViewBuilder1.StorageType = common_cs.AppSettings.StorageType.NO_STORAGE;
            cPropertiesViewBuilder1.SuspendChangeEvent = true;
            this._appSettingsCtrl.PropertyViewBuilder = cPropertiesViewBuilder1;
            this._appSettingsCtrl.Size = new System.Drawing.Size(274, 444);
            this._appSettingsCtrl.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.Name = "_CDlgImpDatevSK_UltraFormManager_Dock_Area_Left";
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 509);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(668, 31);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.Name = "_CDlgImpDatevSK_UltraFormManager_Dock_Area_Right";
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 509);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.Name = "_CDlgImpDatevSK_UltraFormManager_Dock_Area_Top";
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(676, 31);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 540);
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom";
            this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(676, 8);
            // 
            // CDlgImpDatevSK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(676, 548);
            this.Controls.Add(_CDlgImpFibuBase_Fill_Panel);
            this.Controls.Add(this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgImpDatevSK_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(676, 548);
            this.Name = "CDlgImpDatevSK";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CDlgImpDatevSK";
            _CDlgImpFibuBase_Fill_Panel.ResumeLayout(false);
            _splitCont_Haupt.Panel1.ResumeLayout(false);
            _splitCont_Haupt.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_splitCont_Haupt)).EndInit();
            _splitCont_Haupt.ResumeLayout(false);
            splitContainerLeft.Panel1.ResumeLayout(false);
            splitContainerLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerLeft)).EndInit();
            splitContainerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_uGridSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevSKDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_uGridDestination)).EndInit();
            this._panSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
