/*
 * Shows a settings and preview dialog for exporting the person accounts (debtors and creditors) of
 * an IExternFibu, and writes the export through the CExpDatevProPK property class. The constructor
 * wires the handlers. Load then fills the property class from the mandant, user and system
 * contexts and validates the export directory. If that directory is valid, Load takes the accounts
 * into the destination grid, and it always fills the preview grid from the account source. Apply
 * pushes the edited settings into the property class and rebuilds the destination rows. Accept
 * validates and exports those rows. Any property change discards the applied rows, so Apply must
 * run again before Accept can succeed.
 */
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommon;
using Infragistics.Win.UltraWinGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using common_cs.AppSettings;
using Infragistics.Win.Misc;
using System.IO;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
    public partial class CDlgExpDatevProPK : Form
    {

       #region Members

        /// <summary>
        /// Backs the settings control, which is assigned to it as its PropertyViewBuilder, and
        /// performs the actual write in WriteExp.
        /// </summary>
        private CExpDatevProPK _propDataClass;
        /// <summary>
        /// Source of the person accounts; the full constructor rejects null here.
        /// </summary>
        private IExternFibu _ExternFibu;
        /// <summary>
        /// Rows taken over by the last successful Apply, and the input WriteExp exports; it is null
        /// until Apply or a property change runs, and reset to empty on every property change.
        /// </summary>
        private DsLieferanten.LIEFERANTENDataTable _tPK_DestOrig;
        /// <summary>
        /// Only used to derive the four-digit year via CHelpers.GetFormatedWJ.
        /// </summary>
        private string _sBuPeriode;

        // Contexts
        private CMandantContext _MandantenContext = null;
        /// <summary>
        /// Supplies the fallback export directory, the Berater number and the Kürzel, and receives
        /// the Berater number after a successful export.
        /// </summary>
        private CUserContext _UserContext = null;
        private CSystemContext _SystemContext = null;

        #endregion

       #region Constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public CDlgExpDatevProPK()
        {
            // Attaches no handlers and leaves the contexts and the account source null, so none of
            // the export setup runs with this constructor.
            InitializeComponent();

            // Set after InitializeComponent so it replaces whatever font the designer code
            // assigned.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Constructs the export dialog for personen konto for Datev Rechnungswesen pro
        /// </summary>
        /// <param name="ExternFibu">IExternFibu wrhich owns the requested Personenkontos</param>
        /// <param name="sBuPeriode">Period string for the Buhaltung</param>
        public CDlgExpDatevProPK(IExternFibu ExternFibu, string sBuPeriode, CMandantContext mandantContext, CUserContext userContext, CSystemContext systemContext)
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            
            // Contexts
            _MandantenContext = mandantContext;
            _UserContext = userContext;
            _SystemContext = systemContext;

            _sBuPeriode = sBuPeriode;

            // Checked only after the contexts are stored; null contexts are not checked here and
            // only fail later, in Load.
            if (ExternFibu == null) throw new NullReferenceException("An CDlgExpDatevPK wird null im Parameter übergeben");
            _ExternFibu = ExternFibu; 

            // Dialog Events are handeld here
            this.Load += new EventHandler(CDlgExpDatevPK_Load);

            // Property Class
            _propDataClass = new CExpDatevProPK(_MandantenContext, _SystemContext);

            // Apply, Accept and Cancel are wired here rather than in the designer code.
            _ubtnApply.Click += new EventHandler(_ubtnApply_Click);
            _ubtnAccept.Click += new EventHandler(_ubtnAccept_Click);
            _ubtnCancel.Click += new EventHandler(_ubtnCancel_Click);            

            // The builder must be assigned before the two subscriptions, because they are made
            // through the PropertyViewBuilder property, which now is _propDataClass itself.
            this._appSettingsCtrl.PropertyViewBuilder = _propDataClass;
            this._appSettingsCtrl.PropertyViewBuilder.BeforePropertyChanged += this.MainSettingView_BeforePropertyChanged;
            this._appSettingsCtrl.PropertyViewBuilder.BeforePropertyLoaded += this.MainSettingView_BeforePropertyLoaded;

        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Runs BuildProporties, then CustomiseProperty, then fills the preview grid, in this
        /// order; the directory check needs the property view that BuildProporties loads.
        /// </summary>
        private void CDlgExpDatevPK_Load(object sender, EventArgs e)
        {
            
            // Keeps the designer from touching the contexts, the database or the file system.
            if (!this.DesignMode)
            {
                BuildProporties();
                

                // The destination is filled automatically only with a usable export directory;
                // otherwise the setting shows a warning icon and the user has to correct it and
                // press Apply.
                if (CustomiseProperty())
                {
                    BuildDestinationTable();
                }

                // Also covers the case where BuildProporties returned early and
                // BuildDatevProperties never bound the preview.
                this._uGrid_BDVPK.DataSource = BuildViewTordalioTable();
                
            }
        }

        /// <summary>
        /// Overrides the original property appereance in options view
        /// </summary>
        /// <returns>True on Success</returns>
        private bool CustomiseProperty()
        {
            // Reads the value shown in the settings view under the ID
            // "CExpDatevProPK:DatevExportDir" and toggles its warning icon to match the check.
            bool result = true;

            // Load property from CPropertyClass
            PropertySet pstmp = _appSettingsCtrl.MainSettingView.GetPropertySet("CExpDatevProPK:DatevExportDir");

            string sExportDirectory = (string)pstmp.CustomProperty.Value;

            // The length test rejects values such as "C:" (2 characters); "D:\" (3 characters)
            // passes if the directory exists.
            if (string.IsNullOrEmpty(sExportDirectory) || sExportDirectory.Length < 3 || !Directory.Exists(sExportDirectory))
            {
                result = false; // condition wasn't fulfilled completely

                pstmp.CustomProperty.ShowWarningIcon = true;
            }
            else
            {
                pstmp.CustomProperty.ShowWarningIcon = false;
            }
            

            return result;
        }

        /// <summary>
        /// Fills the mandant number, the account length and the debtor and creditor ranges, then
        /// the DATEV defaults, and finally loads the property view from the filled class.
        /// </summary>
        private void BuildProporties()
        {
            // Basic, static properties
            _propDataClass.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            
            // Konto kreise            
            MandKontenKreise kontenKreise = MandKontenKreise.GetKontenKreise(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _SystemContext.Data.Fibu,
                                                                             _MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            
            // Without Kontenkreise the method stops here, so the account length, the ranges and
            // the DATEV defaults stay unset and the property view is not loaded.
            if (kontenKreise == null) return;

            _propDataClass.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;

            _propDataClass.KontenkreiseCurrent.Debitor.Von = kontenKreise.DebiVon;
            _propDataClass.KontenkreiseCurrent.Debitor.Bis = kontenKreise.DebiBis;
            _propDataClass.KontenkreiseCurrent.Kreditor.Von = kontenKreise.KrediVon;
            _propDataClass.KontenkreiseCurrent.Kreditor.Bis = kontenKreise.KrediBis;

            this.BuildDatevProperties();
            this._appSettingsCtrl.LoadPropertyViewBuilder();
            _appSettingsCtrl.Refresh();
            
        }


        /// <summary>
        /// Chooses the export directory in this order: the mandant's target directory, then the
        /// user's, then "&lt;Personal folder&gt;\DATEV\Export"; the first two count only if they
        /// already exist.
        /// </summary>
        private void BuildDatevProperties()
        {
            // Defaults
            int iYearMax = 0;
            string sExportDir = "";

            // Export path
            // 1st try: Mandant settings
            string tmpMand = _MandantenContext.Data.DTV_TARGETDIR;
            string tmpUser = _UserContext.Data.DTV_TARGETDIR;
            
            if (!string.IsNullOrEmpty(tmpMand) && Directory.Exists(tmpMand))
            {
                sExportDir = tmpMand;
            }
                // 2nd try: User settings
            else if (!string.IsNullOrEmpty(tmpUser) && Directory.Exists(tmpUser))
            {
                sExportDir = tmpUser;
            }
            else
                sExportDir = $"{Environment.GetFolderPath(Environment.SpecialFolder.Personal)}\\DATEV\\Export"; // 3rd try environment default

            // Create export path if it doesnt exist
            if (!string.IsNullOrEmpty(sExportDir) && !Directory.Exists(sExportDir))
            {
                // The fallback path may not exist yet; if creating it throws, the method returns
                // and leaves the directory, Berater, Kürzel, year and DATEV values unset.
                try
                {
                    Directory.CreateDirectory(sExportDir);
                }
                catch (Exception)
                {
                    return;
                }

            }
            _propDataClass.DatevExportDir = sExportDir;


            // A stored Berater of 0 becomes 1001, the lowest value CheckAcceptCondition accepts.
            _propDataClass.Berater = _UserContext.Data.DTV_Berater == 0 ? 1001 : _UserContext.Data.DTV_Berater;
            _propDataClass.BenKurz = _UserContext.Data.StrKuerzel;
            
            // calculate year for the buch-/wirtschaftsjahr
            DateTime formatedWJ = CHelpers.GetFormatedWJ(_sBuPeriode);
            iYearMax = 0;
            // If the period formats to a date in 2024, the year becomes 2024; a failed parse
            // leaves 0, which CheckApplyCondition later rejects as not four-digit.
            int.TryParse(formatedWJ.ToString("yyyy"), out iYearMax);
            _propDataClass.Year2DigitMax = iYearMax;
            // update current value to the datev value
            _propDataClass.SachKontoLenDatev = _propDataClass.SachKontoLenCurrent; 
            _propDataClass.MandantNrDatev = _MandantenContext.Data.MandantNr;

            // Binds the preview here as well, so it is filled before the property view loads; Load
            // binds it again afterwards.
            this._uGrid_BDVPK.DataSource = BuildViewTordalioTable();
        }

        private void MainSettingView_BeforePropertyLoaded(object sender, PropertyProcessingEventArgs e)
        {
            
            // Only the DATEV mandant number is affected, and only in debug mode, where it is made
            // editable; otherwise it keeps whatever read-only state the builder gives it.
            if(e.ProcessingProperty.CustomProperty.PropID == "CExpDatevProPK:MandantNrDatev")
            {
                if(CHelpers.IsThisDebugMode())
                {
                    e.ProcessingProperty.CustomProperty.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Any setting change drops the applied rows, so rows built under old settings cannot be
        /// exported; the destination grid shows empty until Apply runs again.
        /// </summary>
        private void MainSettingView_BeforePropertyChanged(object sender, PropertyProcessingEventArgs e)
        {

            // delete apply options result
            _tPK_DestOrig = new DsLieferanten.LIEFERANTENDataTable();
            this._uGridDestination.DataSource = BuildViewDestTable();
        }

        
        private void _ubtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// On success the export directory goes to the mandant context and the Berater number to
        /// the user context, and the dialog closes with OK. If WriteExp returns false, the dialog
        /// stays open and no message is shown here.
        /// </summary>
        private void _ubtnAccept_Click(object sender, EventArgs e)
        {
            string sErrorMessage = "";
            if (!CheckAcceptCondition(out sErrorMessage))
                MessageBox.Show(this, sErrorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            else if(_propDataClass.WriteExp(_tPK_DestOrig))
            {
                // Save paths and inputs
                _MandantenContext.Data.DTV_TARGETDIR = _propDataClass.DatevExportDir;
                _UserContext.Data.DTV_Berater = _propDataClass.Berater;

                // we are done report success
                MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Collects every failed rule under one heading, so the user sees all problems at once; on
        /// success the message is empty.
        /// </summary>
        private bool CheckAcceptCondition(out string sErrorMessage)
        {
            bool bResult = true;
            string sErrorMessageTmp = "\n";

            // Overwrites the initial "\n"; each failed check then appends one line to this
            // heading.
            sErrorMessageTmp = "Exportvoraussetzung nicht erfüllt!\n";
            

            // The destination grid is empty when Apply has not run, when it failed, or after a
            // setting change.
            if (this._uGridDestination.Rows.Count == 0)
            {
                sErrorMessageTmp = $"{sErrorMessageTmp}\nEs liegen keine Exportdaten vor."; 
                bResult = false;
            }
            // Accepts 1001 through 9999999 inclusive; for example, 1000 and 10000000 both fail.
            if(_propDataClass.Berater <1001 || _propDataClass.Berater > 9999999)
            {
                sErrorMessageTmp = $"{sErrorMessageTmp}\nDie Beraternummer darf nur zwischen 1001 und 9999999 sein!";
                bResult = false;
            }

            if(bResult)
                sErrorMessageTmp = string.Empty;
            sErrorMessage = sErrorMessageTmp;

            return bResult;
        }

        /// <summary>
        /// ApplyChanges must come first, so the validation in BuildDestinationTable reads the
        /// edited values and not the old ones.
        /// </summary>
        private void _ubtnApply_Click(object sender, EventArgs e)
        {
            _appSettingsCtrl.MainSettingView.ApplyChanges();
            BuildDestinationTable();

            this._appSettingsCtrl.Refresh();
        }

        /// <summary>
        /// Validates first; on failure the previous applied rows and the destination grid stay as
        /// they were.
        /// </summary>
        private void BuildDestinationTable()
        {
            string sErrorMessage = "";

            if (!CheckApplyCondition(out sErrorMessage))
                MessageBox.Show(this, sErrorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                // Merging into a fresh typed table gives _tPK_DestOrig its own rows, separate from
                // the table the account source returns.
                DsLieferanten.LIEFERANTENDataTable tKDsource = new DsLieferanten.LIEFERANTENDataTable();
                tKDsource.Merge(_ExternFibu.Konten.BuildPersonenkontenDataTable() as DsLieferanten.LIEFERANTENDataTable);
                _tPK_DestOrig = tKDsource;
                
                this._uGridDestination.DataSource = BuildViewDestTable();
            }
        }        

        /// <summary>
        /// Requires a non-empty preview, an existing export directory of at least three characters,
        /// and a four-digit year; each failure adds a line, as in CheckAcceptCondition.
        /// </summary>
        private bool CheckApplyCondition(out string sErrorMessage)
        {
            bool bResult = true;
            string sErrorMessageTmp = "\n";

            sErrorMessageTmp = "Das Anwenden ist nicht möglich!\n";

            if (this._uGrid_BDVPK.Rows.Count == 0)
            {
                sErrorMessageTmp = string.Format("{0}\n Es liegen keine Exportdaten vor.",sErrorMessageTmp) ;
                bResult = false;
            }

            if (string.IsNullOrEmpty(_propDataClass.DatevExportDir))
            {
                sErrorMessageTmp = string.Format("{0}\nDas Exportverzeichnis ist nicht gesetzt.", sErrorMessageTmp);
                bResult = false;
            }
            else if (_propDataClass.DatevExportDir.Length < 3 || !Directory.Exists(_propDataClass.DatevExportDir))
            {
                sErrorMessageTmp = string.Format("{0}\nDas Exportverzeichnis existiert nicht oder ist ungültig.", sErrorMessageTmp);
                bResult = false;
            }

            // Accepts 1000 through 9999; a year left at 0 by a failed parse fails here.
            if (_propDataClass.Year2DigitMax > 9999 || _propDataClass.Year2DigitMax < 1000)
            {
                sErrorMessageTmp = $"{sErrorMessageTmp}\nDas Jahr darf nur 4 stellig sein!";
                bResult = false;
            }

            if (bResult)
                sErrorMessageTmp = string.Empty;
            sErrorMessage = sErrorMessageTmp;

            return bResult;
        }

        /// <summary>
        /// Maps each applied account row to the typed destination row. NR and KONTO are cast to
        /// int, and unlike the preview there is no debtor/creditor column.
        /// </summary>
        private DataTable BuildViewDestTable()
        {
            DsDatev.DatevProPKEingangDataTable dtResult = new DsDatev.DatevProPKEingangDataTable();

            foreach (DsLieferanten.LIEFERANTENRow itrTmp in _tPK_DestOrig)
            {
                DsDatev.DatevProPKEingangRow dr = dtResult.NewDatevProPKEingangRow();

                // copy all data
                dr.Nummer = (int)itrTmp.NR;
                dr._Kurzbez_ = itrTmp.BEZEICHNUNG;
                dr.GKonto = (int)itrTmp.KONTO;
                dr._USt_ID = itrTmp.U_ST_ID;
                dr._St__Nr = itrTmp.STEUERNR;
                dr.Kost_1 = itrTmp.KOST_1;
                dr.Kost_2 = itrTmp.KOST_2;
                dr.Kostwert = itrTmp.KOST_WERT;
                dr.Konto_1 = itrTmp.BANKKONTO;
                dr.BLZ_1 = itrTmp.BLZ;
                dr.Konto_2 = itrTmp.BANKKONTO2;
                dr.BLZ_2 = itrTmp.BLZ2;

                dr.IBAN_1 = itrTmp.IBAN;
                dr.IBAN_2 = itrTmp.IBAN2;

                dr.Strasse = itrTmp.STRASSE;
                dr.PLZ = itrTmp.PLZ;
                dr.Ort = itrTmp.ORT;
                dr.Postfach = itrTmp.POSTFACH;
                dr.Land = itrTmp.LAND;
                dr.Tel_1 = itrTmp.TEL1;
                dr.Tel_2 = itrTmp.TEL2;
                dr.FAX = itrTmp.FAX;
                dr._e_Mail = itrTmp.EMAIL;
                dr.KundenNr = itrTmp.KUNDENNR;
                dr.Firma = itrTmp.FIRMENBEZ;
                dr.BIC_1 = itrTmp.BIC1;
                dr.BIC_2 = itrTmp.BIC2;
                

                dtResult.AddDatevProPKEingangRow(dr);
            }

            return dtResult;
        }

        /// <summary>
        /// Asks the account source again on every call, so the preview reflects its current state;
        /// a null source, Konten or result yields an empty table.
        /// </summary>
        private DataTable BuildViewTordalioTable()
        {
            DsDatev.DatevProPKVorschauDataTable dtResult = new DsDatev.DatevProPKVorschauDataTable();
            DsLieferanten.LIEFERANTENDataTable tPK_ExtFibu = (_ExternFibu != null && _ExternFibu.Konten != null) ? _ExternFibu.Konten.BuildPersonenkontenDataTable() : null;
            
            if (_ExternFibu != null && _ExternFibu.Konten != null && tPK_ExtFibu != null)
            {
                

                foreach (DsLieferanten.LIEFERANTENRow itrTmp in tPK_ExtFibu)
                {
                    DsDatev.DatevProPKVorschauRow dr = dtResult.NewDatevProPKVorschauRow();

                    // copy all data
                    dr.Nummer = (int)itrTmp.NR;
                    dr._Kurzbez_ = itrTmp.BEZEICHNUNG;
                    dr._D_K = itrTmp.SA;
                    dr.GKonto = (int)itrTmp.KONTO;
                    dr._USt_ID = itrTmp.U_ST_ID;
                    dr._St__Nr = itrTmp.STEUERNR;
                    dr.Kost_1 = itrTmp.KOST_1;
                    dr.Kost_2 = itrTmp.KOST_2;
                    dr.Kostwert = itrTmp.KOST_WERT;
                    dr.Konto_1 = itrTmp.BANKKONTO;
                    dr.BLZ_1 = itrTmp.BLZ;
                    dr.Konto_2 = itrTmp.BANKKONTO2;
                    dr.BLZ_2 = itrTmp.BLZ2;

                    dr.IBAN_1 = itrTmp.IBAN;
                    dr.IBAN_2 = itrTmp.IBAN2;

                    dr.Strasse = itrTmp.STRASSE;
                    dr.PLZ = itrTmp.PLZ;
                    dr.Ort = itrTmp.ORT;
                    dr.Postfach = itrTmp.POSTFACH;
                    dr.Land = itrTmp.LAND;
                    dr.Tel_1 = itrTmp.TEL1;
                    dr.Tel_2 = itrTmp.TEL2;
                    dr.FAX = itrTmp.FAX;
                    dr._e_Mail = itrTmp.EMAIL;
                    dr.KundenNr = itrTmp.KUNDENNR;
                    dr.Firma = itrTmp.FIRMENBEZ;
                    dr.BIC_1 = itrTmp.BIC1;
                    dr.BIC_2 = itrTmp.BIC2;

                    dtResult.AddDatevProPKVorschauRow(dr);

                }
            }
           
            // Sorting the DefaultView orders what the bound grid shows by ascending Nummer, while
            // the rows of the table keep their source order.
            dtResult.DefaultView.Sort = "Nummer ASC"; 
            return dtResult;
        }
        #endregion Helper Methods
    }
}
