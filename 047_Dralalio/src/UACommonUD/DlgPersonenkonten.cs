/*
 * Shows the Personenkonten of one Mandant in an Infragistics grid and returns the picked account
 * to the caller: after DialogResult.OK the caller reads Nr, Description and SelectedSA. Rows come
 * from PersonenKonto.GetByMandantWithSAandKIInfo over ODBC. Each load is filtered by the text in
 * txtFilter and is repeated after every change that touches the data. Each constructor stores the
 * identifiers, hooks InitializeRow, binds an empty BindingSource and calls RefreshView. The grid's
 * InitializeLayout then runs PrePareColumns, and Load sets which buttons are visible. Only the
 * constructor that takes an IExternFibu keeps the add, edit, delete, import and DATEV difference
 * actions, which all work through that object. The KI columns and buttons toggle learning per
 * account and delete learning data. They appear only when _bShowKISettings is set at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

using UAManagement.CAbgleich;
using UAManagement.Fibu;
using UAManagement.Helpers;
using Dralalio.Context;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.Konten;
using common_cs;
using common_cs.GUIControls;
using Dralalio.UACommonDlg;
using Infragistics.Win;

namespace Dralalio.UACommonUD
{
    public class DlgPersonenkonten : Form
    {
        #region Variables
        private System.Windows.Forms.Panel UAKontoEditor_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.Misc.UltraButton btnHelp;
        private Infragistics.Win.Misc.UltraButton btnApply;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnImport;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.Misc.UltraButton btnEdit;
        private Infragistics.Win.Misc.UltraButton btnAdd;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter;
        public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPersonenkonten_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPersonenkonten_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPersonenkonten_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnKontenUnterschied;
        private Infragistics.Win.Misc.UltraButton btnKILearn_On_Off;
        private Infragistics.Win.Misc.UltraButton ubtnDeleteLearnData;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Value handed back through Nr. Only GetSelectedManadantInfo fills it, so it stays empty
        /// until a row has been taken over.
        /// </summary>
        private string _nr = string.Empty;
        private string _titel = string.Empty;
        /// <summary>
        /// When true, GetSelectedManadantInfo uses the account number NR outside the Indexierung
        /// module if the selected row has no KUNDENNR.
        /// </summary>
        private bool _KontoNrIsLiefNr = false;
        /// <summary>
        /// Decides the order of the two number columns in PrePareColumns and which cell becomes Nr.
        /// For Porteo the constructors also force role KREDITOR.
        /// </summary>
        private UniarchModul _modul = UniarchModul.Indexierung;
        private string _description = string.Empty;

        /// <summary>
        /// Stays -1 unless a constructor sets it. In the context constructor, -1 together with an
        /// external Fibu stops the setup early.
        /// </summary>
        private int _nMandantNr = -1;
        /// <summary>
        /// Null in the first two constructors. Add, edit, delete, import and the difference check
        /// reach the Fibu only through this reference.
        /// </summary>
        private IExternFibu _ExternFibu =  null;
        /// <summary>
        /// SA filter for the loader. The value -1 loads SA 0, 1 and 2 and merges them; any other
        /// value loads that single SA. The handlers treat 1 as Debitor and 2 as Kreditor.
        /// </summary>
        private int _nSA = 0;
        /// <summary>
        /// Cleared only by the context constructor when an external Fibu is given without a Mandant
        /// number. The grid is then never bound.
        /// </summary>
        private bool _isMandantSet = true;
        /// <summary>
        /// Chooses which account kinds btnImport_Click imports and butKontenUnterschied_Click
        /// compares, and which help topic btnHelp_Click opens.
        /// </summary>
        private OPTION_ROLE _role = OPTION_ROLE.KREDITOR_DEBITOR;
        /// <summary>
        /// Both contexts stay null in the first two constructors. Those constructors hide the add,
        /// edit, delete, import and difference buttons whose handlers read them.
        /// </summary>
        private CSystemContext _SystemContext = null;
        private CMandantContext _MandantenContext = null;
        private int _nKanzleiNr = 0;
        private int _nBetriebNr = 0;
        private int _nFibu = 0;
        private FIBU _enmFibu = FIBU.DATEV;
        /// <summary>
        /// ODBC connection string used for every reload, every KI status update and every
        /// learning-data deletion.
        /// </summary>
        private string _sConnectionString = "";
        private string _sBririvanIniPath = "";
        /// <summary>
        /// True in the first two constructors and for Porteo. It lets RefreshView load without an
        /// external Fibu and makes btnHelp_Click use the Porteo help section.
        /// </summary>
        private bool _bUCModus = false;
        /// <summary>
        /// Created only after InitializeRow is hooked. It stays null when the context constructor
        /// returns early.
        /// </summary>
        private BindingSource _bindingSource1 = null;
        /// <summary>
        /// One tooltip object shared by the whole grid. Load registers it once, MouseEnterElement
        /// rewrites its text for each hovered row, and MouseLeaveElement empties it.
        /// </summary>
        private Infragistics.Win.UltraWinToolTip.UltraToolTipInfo _tipInfo = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True);
        /// <summary>
        /// Fixed per constructor. It controls the two KI buttons, the two extra KI columns, their
        /// icons and the width divisor.
        /// </summary>
        private bool _bShowKISettings = false;

        /// <summary>
        /// Number of width units the usable grid width is split into. IntitAnzahlVirtuellenSpalten
        /// raises it to 12 when the two KI columns are added.
        /// </summary>
        private int _nAnzahlVirtuellenSpalten = 10;
        #endregion//Variables

        #region Properties
        /// <summary>
        /// Der Dialog-Titel
        /// </summary>
        public string Titel
        {
            // Reads and writes the form caption directly. AfterSelectChange overwrites it whenever
            // the selection changes, so a caption set by the caller lasts only until then.
            get { return this.Text; }
            set
            {
                this.Text = value;
            }
        }
        /// <summary>
        /// Account number the caller reads after DialogResult.OK. It is NR in the Indexierung
        /// module and KUNDENNR otherwise.
        /// </summary>
        public string Nr
        {
            get { return _nr; }
        }

        /// <summary>
        /// Text of the Bezeichnung cell of the row taken over, captured together with Nr.
        /// </summary>
        public string Description
        {
            get { return _description;  }
        }
        /// <summary>
        /// Die Art des Kontos: KREDITOR, DEBITOR, LIEFERANT, LIEFERANT_EQ_KREDITOR
        /// </summary>
        public int SelectedSA
        {
            get;
            // Set only by GetSelectedManadantInfo from the row's SA cell. A value that does not
            // parse gives 0.
            internal set;
        }

        /// <summary>
        /// Die Nummer des Mandanten
        /// </summary>
        public int MandantenNr
        {
            get { return _nMandantNr; }
            set
            {
                // Changing this after construction does not reload anything. The constructor has
                // already filled the grid, so only later reloads use the new number.
                _nMandantNr = value;
            }
        }

        /// <summary>
        /// Gibt an, ob ein Mandant gesetzt wurde, bevor der Dialog initialisiert wird
        /// </summary>
        public bool IsMandantSet
        {
            // False only after the context constructor returned early. In that case no data source
            // is bound and nothing was loaded.
            get { return _isMandantSet; }
        }
        #endregion//Properties

        #region Constructors

        /// <summary>
        /// Constructor for callers without contexts. It sets _bUCModus so RefreshView loads without
        /// an external Fibu, and takes the KI flag as given. The editing buttons are hidden, so the
        /// dialog only searches and picks.
        /// </summary>
        public DlgPersonenkonten(int nMandantNr,int nKanzleiNr, int nBetriebNr,FIBU enmFibu, int nSA,string sConnectionString, string sBririvanIniPath,bool KontoNrIsLiefNr,UniarchModul modul,bool bShowKISettings)
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces the one chosen there for the
            // whole form.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _modul = modul;
            _KontoNrIsLiefNr= KontoNrIsLiefNr;
            _bUCModus = true;
            _ExternFibu = null;
            _nMandantNr = nMandantNr;
            _nKanzleiNr = nKanzleiNr;
            _nBetriebNr = nBetriebNr;
            _sConnectionString = sConnectionString;
            _enmFibu = enmFibu;
            _nFibu = (int)enmFibu;
            _nSA = nSA;
            // Porteo always lists creditors. Role KREDITOR and SA 2 replace whatever was passed
            // in.
            if (_modul == UniarchModul.Porteo)
            {
                _bUCModus = true;
                _role = OPTION_ROLE.KREDITOR;
                _nSA = 2;
            }
            _bShowKISettings = bShowKISettings;

            // With no external Fibu, add, edit, delete, import and difference cannot work, so
            // their buttons are hidden.
            this.btnAdd.Visible =false;
            this.btnEdit.Visible = false;
            this.btnDelete.Visible = false;
            this.btnImport.Visible = false;
            this.btnKontenUnterschied.Visible = false;

            // The handler is attached before the data source is set, so the rows created by the
            // first RefreshView already get the shortened workflow text and the KI icons.
            this.ultraGrid1.InitializeRow += new InitializeRowEventHandler(ultraGrid1_InitializeRow);
            _bindingSource1 = new BindingSource();
            this.ultraGrid1.DataSource = _bindingSource1;

            // -1 tells RefreshView to select the first row after loading.
            this.RefreshView(-1);
            txtFilter.Focus();

        }
        /// <summary>
        /// Same setup as the constructor above, except that the KI flag is derived instead of
        /// passed in.
        /// </summary>
        public DlgPersonenkonten(int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, int nSA, string sConnectionString, string sBririvanIniPath, bool KontoNrIsLiefNr, UniarchModul modul)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _modul = modul;
            _KontoNrIsLiefNr = KontoNrIsLiefNr;
            _bUCModus = true;
            _ExternFibu = null;
            _nMandantNr = nMandantNr;
            _nKanzleiNr = nKanzleiNr;
            _nBetriebNr = nBetriebNr;
            _sConnectionString = sConnectionString;
            _enmFibu = enmFibu;
            _nFibu = (int)enmFibu;
            _nSA = nSA;
            if (_modul == UniarchModul.Porteo)
            {
                _bUCModus = true;
                _role = OPTION_ROLE.KREDITOR;
                _nSA = 2;
            }
            // Example: Indexierung with nSA 2 shows the KI controls. Porteo has SA 2 forced above
            // but still shows none, because the module check fails.
            _bShowKISettings = _nSA == 2 && _modul == UniarchModul.Indexierung;

            this.btnAdd.Visible = false;
            this.btnEdit.Visible = false;
            this.btnDelete.Visible = false;
            this.btnImport.Visible = false;
            this.btnKontenUnterschied.Visible = false;

            this.ultraGrid1.InitializeRow += new InitializeRowEventHandler(ultraGrid1_InitializeRow);
            _bindingSource1 = new BindingSource();
            this.ultraGrid1.DataSource = _bindingSource1;

            this.RefreshView(-1);
            txtFilter.Focus();

        }

        /// <summary>
        /// Constructor that reads every identifier, the Fibu type, the ini path and the connection
        /// string from the two contexts. It keeps the editing buttons and stores the external Fibu
        /// for them.
        /// </summary>
        public DlgPersonenkonten(CSystemContext systemContext, CMandantContext mandantenContext, int sa, IExternFibu IFibu, OPTION_ROLE role, UniarchModul modul)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            _nMandantNr = mandantenContext.Data.MandantNr;
            _nKanzleiNr = mandantenContext.Data.Kanzlei;
            _nBetriebNr = mandantenContext.Data.GlbBetriebNr;
            _sBririvanIniPath = systemContext.Data.DirectoryContext.BririvanIniPath;
            _enmFibu = systemContext.Data.Fibu;
            _nFibu = (int)systemContext.Data.Fibu;
            _sConnectionString = systemContext.Data.DBContext.ConnStrUD;
            // The Mandant flag 1 makes GetSelectedManadantInfo fall back from KUNDENNR to NR.
            _KontoNrIsLiefNr = mandantenContext.Data.LFR_NR_EQ_KTO_NR == 1;
            _modul = modul;
            
            // For Porteo the role parameter is overwritten before it is copied into _role below,
            // and import is hidden. _nSA is not forced here, unlike in the other constructors.
            if (_modul == UniarchModul.Porteo)
            {
                _bUCModus = true;
                role = OPTION_ROLE.KREDITOR;
                this.btnImport.Visible = false;
            }

            // For DATEV without the TIMELINE extension, import is disabled when the user context
            // has no KR export path.
            if (string.IsNullOrEmpty(mandantenContext.Data.UserContext.Data.KRExportPath) && systemContext.Data.Fibu == FIBU.DATEV && systemContext.Data.FibuExtension.ToUpper() != "TIMELINE")
            {
                this.btnImport.Enabled = false;
            }

            //DATEVConnect
            if (!(string.IsNullOrEmpty(systemContext.Data.DATEV_CONNECT_IP_ADDRESS) || systemContext.Data.DATEV_CONNECT_IP_ADDRESS == "")
                && systemContext.Data.DATEV_CONNECT_ISACTIVE)
            {
                // A configured and active DATEVconnect address re-enables import whatever the
                // export-path check above decided.
                this.btnImport.Enabled = true;
            }

            _ExternFibu = IFibu;
            _nSA = sa;
            // sa and role are stored here because the KI flag computed next reads _nSA.
            _role = role;

            //Kogi-Flag setzen
            {
                //Systemweit eingestellt? 
                var b= _SystemContext.Data.KI_EnabledGlobal && _nSA != 1;
                //Systemweit nicht eingestellt, aber Mand or nich?
                if (!b) b = _MandantenContext.Data.KI_Enabled;
                //nicht deaktiviert?
                else    b = !_MandantenContext.Data.KI_Disabled_Global;
                // The block above gives true when KI is on globally and the SA is not 1, unless
                // the Mandant has KI_Disabled_Global set. Otherwise the Mandant's own KI_Enabled
                // decides. Example: global on with SA -1 and a disabled Mandant gives false;
                // global on with SA 1 falls back to KI_Enabled.
                _bShowKISettings = b;
            }

            

            if (_ExternFibu != null)
            {
                // With an external Fibu, a Mandant number of -1 ends construction here.
                // IsMandantSet becomes false, and no InitializeRow handler, binding source or
                // initial load is set up.
                if (_nMandantNr == -1)
                {
                    _isMandantSet = false;
                    return;
                }
            }

            // As in the other constructors, the handler comes before the binding so the first load
            // is already decorated.
            this.ultraGrid1.InitializeRow += new InitializeRowEventHandler(ultraGrid1_InitializeRow);
            _bindingSource1 = new BindingSource();
            this.ultraGrid1.DataSource = _bindingSource1;

            this.RefreshView(-1);
            txtFilter.Focus();
        }
        #endregion//Constructors

        #region Methods
        /// <summary>
        /// Runs once before the form is first shown. It decides visibility of the difference and KI
        /// buttons and registers the grid tooltip.
        /// </summary>
        private void DlgPersonenkonten_Load(object sender, EventArgs e)
        {            
            // The && chain short-circuits. When the import button is hidden or disabled, the
            // system context and the Fibu type are not read at all.
            if (this.btnImport.Visible && this.btnImport.Enabled && _SystemContext.Data.Fibu == FIBU.DATEV && _SystemContext.Data.FibuExtension.ToUpper() != "TIMELINE" && _ExternFibu != null && _ExternFibu is CDatevConnect)
                this.btnKontenUnterschied.Visible = true;
            else this.btnKontenUnterschied.Visible = false;
             
            // Both KI buttons follow the flag fixed at construction. AfterSelectChange later only
            // enables or disables them.
            this.btnKILearn_On_Off.Visible = _bShowKISettings;
            this.ubtnDeleteLearnData.Visible = _bShowKISettings;

            // The filter starts empty. Since it usually already is, this normally raises no
            // TextChanged and no extra reload.
            txtFilter.Text = "";

            // Activates the first loaded row, if there is one.
            if (this.ultraGrid1.Rows.Count > 0) this.ultraGrid1.Rows[0].Activated = true;

            txtFilter.Focus();
            // Binds the shared tooltip object to the grid once. The hover handlers only change its
            // text afterwards.
            ultraToolTipManager1.SetUltraToolTip(this.ultraGrid1, _tipInfo);
        }

        /// <summary>
        /// Runs for each grid row as it is created or refreshed from the binding source. It
        /// rewrites the workflow text and sets the KI check icons.
        /// </summary>
        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            //werden Konten vom DATEV-Rechenzentrum importiert, so versieht DATEV die Eintragungen in der IWorkflow-Add-Column mit einem voranstehenden "Bezeichner=".
            //Also zB: soll "Eingangsrechnung" stehen, steht dort "Eingangsrechnung" )
            //im Grid wird aber in jedem Fall nur der Block hinter dem = angezeigt
            if (e.Row.Cells != null)
            {
                // Only the part after the first "=" is kept: "a=b=c" becomes "b=c". Text without
                // "=" is written back unchanged, and empty or whitespace text is left alone.
                string wfName = e.Row.Cells["WORKFLOWNAME"].Text;
                if (!string.IsNullOrWhiteSpace(wfName))
                {
                    int idx = wfName.IndexOf("=", 0);
                    if (idx != -1)
                    {
                        wfName = wfName.Substring(idx+1);
                    }
                    // Writes the shortened text as the cell's value, not only as its display text.
                    e.Row.Cells["WORKFLOWNAME"].Value = wfName;
                }

                #region KI-Settings

                // The KI columns exist only when PrePareColumns added them under the same flag,
                // hence the Exists checks below.
                if (_bShowKISettings)
                {
                    // KI_LEARN_ON is an unbound column shown only as an image: checked or
                    // unchecked from KI_ENABLED. Rows whose SA is not 2 get no image, so only
                    // creditors show a state.
                    if (e.Row.Cells.Exists("KI_LEARN_ON"))
                    {
                        //Icon setzen
                        if ((e.Row.ListObject as PersonenKontoInfo).SA != 2)
                        {
                            e.Row.Cells["KI_LEARN_ON"].Appearance.Image = null;
                        }
                        else
                        {
                            if ((e.Row.ListObject as PersonenKontoInfo).KI_ENABLED)
                            {
                                e.Row.Cells["KI_LEARN_ON"].Appearance.Image = Properties.Resources.CheckBoxChecked;
                            }
                            else
                            {
                                
                                e.Row.Cells["KI_LEARN_ON"].Appearance.Image = Properties.Resources.CheckBoxUnchecked;
                            }
                            e.Row.Cells["KI_LEARN_ON"].Appearance.ImageHAlign = HAlign.Center;
                        }
                    }
                    // The visible learning-data column is likewise unbound. Its icon comes from
                    // PersonenKontoKI.HAS_LEARNINGDATA, and again only SA 2 rows show one.
                    if (e.Row.Cells.Exists("HAS_LEARNINGDATA_VIEW"))
                    {
                        //Icon setzen
                        if ((e.Row.ListObject as PersonenKontoInfo).SA != 2)
                        {
                            e.Row.Cells["HAS_LEARNINGDATA_VIEW"].Appearance.Image = null;
                        }
                        else
                        {
                            if ((e.Row.ListObject as PersonenKontoKI).HAS_LEARNINGDATA)
                            {
                                e.Row.Cells["HAS_LEARNINGDATA_VIEW"].Appearance.Image = Properties.Resources.CheckBoxChecked;
                            }
                            else
                            {
                                e.Row.Cells["HAS_LEARNINGDATA_VIEW"].Appearance.Image = Properties.Resources.CheckBoxUnchecked;
                            }
                            e.Row.Cells["HAS_LEARNINGDATA_VIEW"].Appearance.ImageHAlign = HAlign.Center;
                        }
                    }
                }

                #endregion//KI-Settings
            }
        }

        /// <summary>
        /// Reloads all rows from the database with the current filter text and restores a
        /// selection. An index of -1 selects the first row; any other index selects that row,
        /// clamped to the last one.
        /// </summary>
        private void RefreshView(int nSelectedIndex)
        {
            // Loads only when an external Fibu exists or in UC mode. Otherwise the method does
            // nothing and the grid keeps its rows.
            if (_ExternFibu != null || _bUCModus)
            {
                // Cleared before the query, so an error below leaves the grid empty rather than
                // showing stale rows.
                _bindingSource1.Clear();

                using (OdbcConnection conn = new OdbcConnection(_sConnectionString))
                {
                    // One connection serves every query of this reload. The using block closes it
                    // when the rows have been copied.
                    conn.Open();

                    List<PersonenKontoKI> pkList = null;
                    PersonenKontoKI_Bulk result = null;
                
                    // -1 means all kinds. Three queries run with SA 0, 1 and 2 on the same
                    // connection, and the first one that reports an error shows it and skips the
                    // rest.
                    if (_nSA == -1)
                    {
                        PersonenKontoKI_Bulk resultD = PersonenKonto.GetByMandantWithSAandKIInfo(_nMandantNr, _nFibu, _nKanzleiNr, _nBetriebNr, 0, false, txtFilter.Text, conn);
                        if (resultD != null && resultD.Error != null)
                        {
                            // An error object with an empty message makes the method return
                            // without any message box.
                            if (!string.IsNullOrEmpty(resultD.Error.ErrorMsg)) MessageBox.Show(this, resultD.Error.ErrorMsg, "Fehler beim Initialisieren");
                            return;
                        }

                        PersonenKontoKI_Bulk resultL = PersonenKonto.GetByMandantWithSAandKIInfo(_nMandantNr, _nFibu, _nKanzleiNr, _nBetriebNr, 1, false, txtFilter.Text, conn);
                        if (resultL != null && resultL.Error != null)
                        {
                            if (!string.IsNullOrEmpty(resultL.Error.ErrorMsg)) MessageBox.Show(this, resultL.Error.ErrorMsg, "Fehler beim Initialisieren");
                            return;
                        }

                        PersonenKontoKI_Bulk resultK = PersonenKonto.GetByMandantWithSAandKIInfo(_nMandantNr, _nFibu, _nKanzleiNr, _nBetriebNr, 2, false, txtFilter.Text, conn);
                        if (resultK != null && resultK.Error != null)
                        {
                            if (!string.IsNullOrEmpty(resultK.Error.ErrorMsg)) MessageBox.Show(this, resultK.Error.ErrorMsg, "Fehler beim Initialisieren");
                            return;
                        }

                        // The merge order fixes the grid order: SA 0 rows first, then SA 1, then
                        // SA 2, each in the order the loader returned them.
                        pkList = new List<PersonenKontoKI>();

                        #region Mergeversuch
                        if (resultD != null && resultD.Result != null && resultD.Result.Length > 0)
                            pkList.AddRange(resultD.Result);
                        if (resultL != null && resultL.Result != null && resultL.Result.Length > 0)
                        {
                            // SA 1 entries get KI_ENABLED set to false in memory only, before
                            // merging. The database is not touched.
                            foreach (var pk in resultL.Result) ((PersonenKontoInfo)pk).KI_ENABLED=false;
                            pkList.AddRange(resultL.Result);
                        }
                        if (resultK != null && resultK.Result != null && resultK.Result.Length > 0)
                            pkList.AddRange(resultK.Result);
                        #endregion//Mergeversuch
                    }
                    else
                    {
                        result = PersonenKonto.GetByMandantWithSAandKIInfo(_nMandantNr, _nFibu, _nKanzleiNr, _nBetriebNr, _nSA, false, txtFilter.Text, conn);
                        if (result != null && result.Error != null)
                        {
                            if (!string.IsNullOrEmpty(result.Error.ErrorMsg)) MessageBox.Show(this, result.Error.ErrorMsg, "Fehler beim Initialisieren");
                            return;
                        }
                        // A null result or a null array gives an empty list instead of an error.
                        if (result == null || result.Result == null)
                        {
                            pkList = new List<PersonenKontoKI>();
                        }
                        else
                        {
                            pkList = result.Result.ToList();
                        }
                    }
                
                    //die Bindings neu reindaten
                    foreach (PersonenKontoInfo pk in pkList)
                    {
                        // Each account is added to the binding source one by one. Every grid row
                        // created this way fires InitializeRow.
                        _bindingSource1.Add(pk);
                    }
                }

                // A selection is restored only when at least one row was loaded.
                if (this.ultraGrid1.Rows.Count > 0)
                {
                    ultraGrid1.Selected.Rows.Clear();
                    if (nSelectedIndex != -1)
                    {
                        ultraGrid1.Selected.Rows.Clear();
                        // Example: with 5 rows, index 7 selects and activates row 4, and index 2
                        // selects row 2.
                        if (nSelectedIndex > this.ultraGrid1.Rows.Count - 1)
                        {
                            ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[this.ultraGrid1.Rows.Count - 1]);
                            nSelectedIndex = this.ultraGrid1.Rows.Count - 1;
                        }
                        else
                        {
                            ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[nSelectedIndex]);
                        }

                        this.ultraGrid1.ActiveRow = this.ultraGrid1.Rows[nSelectedIndex];
                    }
                    else if (nSelectedIndex == -1)
                    {
                        if (this.ultraGrid1.Rows.Count > 0)
                        {
                            ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[0]);
                            // In the -1 case the first row is selected, but ActiveRow moves only
                            // if some row is already active.
                            if (this.ultraGrid1.ActiveRow != null) this.ultraGrid1.ActiveRow = ultraGrid1.Selected.Rows[0];
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Collects the selected accounts, checks whether any of them has mask rules, asks for
        /// confirmation, and deletes through the external Fibu. It optionally removes rules and KI
        /// tags, then reloads.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.ultraGrid1.Rows.Count > 0)
            {
                Dictionary<long, long> toDeleteData = new Dictionary<long, long>();
                int nSelectedIndex = -1;
                // Remembers the row above the last selected row for the reload. A last selected
                // index of 3 gives 2; index 0 gives -1, which RefreshView treats as the first row.
                if (ultraGrid1.Selected.Rows.Count > 0) if(ultraGrid1.Selected.Rows[ultraGrid1.Selected.Rows.Count-1].Index != 0) if(!(ultraGrid1.Selected.Rows[ultraGrid1.Selected.Rows.Count-1].Index < 1))nSelectedIndex = ultraGrid1.Selected.Rows[ultraGrid1.Selected.Rows.Count-1].Index-1;
                //Für jedes der zu löschenden Konten prüfen ob vlcht auch schon Regeln vorliegen
                bool bWithRules = false;
                // Every selected row is collected, but the mask lookups stop for the remaining
                // rows once one rule has been found.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow gridRow in ultraGrid1.Selected.Rows)
                {
                    long nr= Convert.ToInt64(gridRow.Cells["NR"].Value);

                    // Key is the account number and value its SA; the value is cast to KontoTyp
                    // again when deleting.
                    toDeleteData.Add(nr, Convert.ToInt32((gridRow.Cells["SA"].Value)));

                    //Regeln vorhanden?
                    if (!bWithRules)
                    {
                        // Up to three masks are checked per account, in order: the invoice mask
                        // (Default), the delivery-note mask (Lieferschein), and the invoice mask
                        // name plus "_KI" (KI_RECH). Rules count only for masks that load with
                        // OperationResult.Ok.
                        string sMaskName = Mask.GetKreditorMaskNameRechnungen(this._nMandantNr, nr);
                        Mask msk;
                        if (Mask.LoadMaskFromDB(this._sConnectionString, sMaskName, this._nKanzleiNr, this._nBetriebNr, Mask_Art.Default, this._SystemContext.Data.Fibu, this._MandantenContext.Data.UserContext.Data.StrKuerzel, false, out msk) == Mask.OperationResult.Ok)
                        {
                            msk.LoadRulesFromDB(this._sConnectionString);
                            if (msk.Rules.Count > 0) bWithRules = true;
                        }

                        //einfach abbrechen, wenn 1 Regel vorhanden ist
                        if (!bWithRules)
                        {
                            sMaskName = Mask.GetKreditorMaskNameLieferscheine(this._nMandantNr, nr);
                            if (Mask.LoadMaskFromDB(this._sConnectionString, sMaskName, this._nKanzleiNr, this._nBetriebNr, Mask_Art.Lieferschein, this._SystemContext.Data.Fibu, this._MandantenContext.Data.UserContext.Data.StrKuerzel, false, out msk) == Mask.OperationResult.Ok)
                            {
                                msk.LoadRulesFromDB(this._sConnectionString);
                                if (msk.Rules.Count > 0) bWithRules = true;
                            }

                        
                        }
                        //KI-Maske berücksichtigen
                        if (!bWithRules)
                        {
                            sMaskName = Mask.GetKreditorMaskNameRechnungen(this._nMandantNr, nr) + "_KI"; 
                            if (Mask.LoadMaskFromDB(this._sConnectionString, sMaskName, this._nKanzleiNr, this._nBetriebNr, Mask_Art.KI_RECH, this._SystemContext.Data.Fibu, this._MandantenContext.Data.UserContext.Data.StrKuerzel, false, out msk) == Mask.OperationResult.Ok)
                            {
                                msk.LoadRulesFromDB(this._sConnectionString);
                                if (msk.Rules.Count > 0) bWithRules = true;
                            }
                        }
                    }
                }

                // One confirmation covers the whole selection.
                if (MessageBox.Show("Sollen die Daten wirklich gelöscht werden ?", "Konto löschen", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    
                    bool bDeleteRules = false;
                    if (bWithRules)
                    {
                        // Yes deletes the rules too. No deletes the accounts but keeps their
                        // rules. Cancel returns at once, with nothing deleted and no reload.
                        DialogResult dlgResultBtnWithRules = MessageBox.Show(string.Format("In der Auswahl ist mindestens ein Konto mit den hinterlegten Regeln enthalten. Sollen die zugehörigen Regeln ebenfalls gelöscht werden?"),
                            "Konto löschen", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

                        if (dlgResultBtnWithRules == System.Windows.Forms.DialogResult.Yes)
                        {
                            bDeleteRules = true;
                        }
                        else
                        {
                            if (dlgResultBtnWithRules == System.Windows.Forms.DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }


                    foreach (KeyValuePair<long, long> kv in toDeleteData)
                    {
                        // The account is looked up by number and type. If none is found, the entry
                        // is skipped without a message.
                        CPersonenkonto personenkonto = _ExternFibu.Konten.GetPersonenkonto(kv.Key, (KontoTyp)kv.Value);
                        if (personenkonto != null)
                        {
                            // A non-zero result from Delete means failure. The message names the
                            // account, and its rules and tags stay in place.
                            if (_ExternFibu.Konten.Delete(personenkonto) != 0)
                            {
                                MessageBox.Show(string.Format("Konto :\nNummer : {0}\nBezeichnung : {1}\n\nkonnte nicht gelöscht werden.", personenkonto.Nr, personenkonto.Bezeichung), "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Rule cleanup runs only for accounts that were actually deleted.
                                if (bDeleteRules)
                                {
                                    //KI-Tags löschen
                                    using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        // ODBC uses positional "?" placeholders. The five
                                        // AddWithValue calls below must stay in this order, and
                                        // their empty names are ignored.
                                        string strSQL = "delete from SYS_KI_TAGS where  MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and NR=?";
                                        using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                                        {
                                            cmd.Parameters.AddWithValue("", _nMandantNr);
                                            cmd.Parameters.AddWithValue("", _nKanzleiNr);
                                            cmd.Parameters.AddWithValue("", _nBetriebNr);
                                            cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                                            cmd.Parameters.AddWithValue("", kv.Key); //konto
                                            cmd.ExecuteNonQuery();
                                        }
                                    }

                                    //bei jedem zu löschenden Konto versuchen die Regeln zu löschen
                                    Mask.DeleteMaskFromDB(this._sConnectionString, Mask.GetKreditorMaskNameRechnungen(this._nMandantNr, kv.Key)+ "_KI", this._nKanzleiNr, this._nBetriebNr, this._SystemContext.Data.Fibu);//loeschen der KI-Rechnungsmaske für dieses Konto
                                    // Together with the KI mask removed above, this deletes the
                                    // invoice and delivery-note masks of the account. The calls
                                    // are made whether or not those masks exist.
                                    Mask.DeleteMaskFromDB(this._sConnectionString, Mask.GetKreditorMaskNameRechnungen(this._nMandantNr, kv.Key), this._nKanzleiNr, this._nBetriebNr, this._SystemContext.Data.Fibu);
                                    Mask.DeleteMaskFromDB(this._sConnectionString, Mask.GetKreditorMaskNameLieferscheine(this._nMandantNr, kv.Key), this._nKanzleiNr, this._nBetriebNr, this._SystemContext.Data.Fibu);
                                }
                            }
                        }
                    }
                }

                // Reloads even when the user answered No at the first question, moving the
                // selection to the remembered index.
                this.RefreshView(nSelectedIndex);

               

                // An empty list disables Edit and Delete. Add and import re-enable them once rows
                // exist again.
                if (this.ultraGrid1.Rows.Count == 0)
                {
                    this.btnDelete.Enabled = false;
                    this.btnEdit.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Every text change reloads from the database with the new filter. That is one query per
        /// keystroke, or three when SA is -1.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            this.RefreshView(-1);
            if (this.ultraGrid1.Rows.Count > 0)
            {
                ultraGrid1.Selected.Rows.Clear();
                // After the reload the first row is selected again.
                ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[0]);
                if (this.ultraGrid1.ActiveRow != null) this.ultraGrid1.ActiveRow = this.ultraGrid1.Selected.Rows[0];//Activierung wird im Parent gebraucht!

            }
        }

        /// <summary>
        /// Each regular column takes 1 or 2 of these units. The two KI columns add 2 units when
        /// shown.
        /// </summary>
        private void IntitAnzahlVirtuellenSpalten()
        {
            if (_bShowKISettings)
                this._nAnzahlVirtuellenSpalten = 10 + 2;
            else
                this._nAnzahlVirtuellenSpalten = 10;
            return;
        }



        /// <summary>
        /// Hides every grid column and shows a fixed set with German captions, fixed positions and
        /// widths. It adds the two KI columns when needed. InitializeLayout calls it, and add and
        /// import call it again.
        /// </summary>
        private void PrePareColumns()
        {
            // Without columns, for example before any data source is bound, nothing is done.
            if (this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                // Must stay paired with the EndUpdate at the end, so every change below is painted
                // once.
                this.ultraGrid1.BeginUpdate();

                // Overrides the settings from InitializeComponent: clicks select whole rows
                // instead of entering edit mode, and row filtering is switched on.
                this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                IntitAnzahlVirtuellenSpalten();
                int width = 0;
                int width2 = 0;

                // Example: the 684-pixel grid gives 664. With 10 units a narrow column is 66 and a
                // wide one 132; with 12 units they are 55 and 110.
                width = this.ultraGrid1.Width - 20;

                width2 = (int)(width * 2.0F / this._nAnzahlVirtuellenSpalten);
                width = (int)(width * 1.0F / this._nAnzahlVirtuellenSpalten);

                // Everything is hidden first, so any property of the bound objects not named below
                // stays invisible.
                for (int index = 0; index < this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count; index++)
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns[index].Hidden = true;


                //Porteo-Modul
                if (_modul == UniarchModul.Indexierung)
                {
                    UltraGridColumn column = this.ultraGrid1.DisplayLayout.Bands[0].Columns["NR"];
                    if (column != null)
                    {
                        column.Header.Caption = "Kto-Nr.";
                        column.Header.Column.Width = width;
                        column.Header.VisiblePosition = 0;
                        column.Hidden = false;
                    }

                    column = this.ultraGrid1.DisplayLayout.Bands[0].Columns["KUNDENNR"];
                    if (column != null)
                    {
                        column.Header.Caption = "Lf.-Nr.";
                        column.Header.Column.Width = width;
                        column.Header.VisiblePosition = 1;
                        column.Hidden = false;
                    }
                }
                else
                {
                    UltraGridColumn column = this.ultraGrid1.DisplayLayout.Bands[0].Columns["KUNDENNR"];
                    if (column != null)
                    {
                        column.Header.Caption = "Lf.-Nr.";
                        column.Header.Column.Width = width;
                        column.Header.VisiblePosition = 0;
                        column.Hidden = false;
                    }

                    column = this.ultraGrid1.DisplayLayout.Bands[0].Columns["NR"];
                    if (column != null)
                    {
                        column.Header.Caption = "Kto-Nr.";
                        column.Header.Column.Width = width;
                        column.Header.VisiblePosition = 1;
                        column.Hidden = false;
                    }
                }

                UltraGridColumn cBez;
                // A missing BEZEICHNUNG column is caught and simply not shown.
                try { cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["BEZEICHNUNG"]; }
                catch { cBez = null; }
                if (cBez != null)
                {
                    cBez.Header.Caption = "Bezeichnung";
                    cBez.Header.Column.Width = width2;
                    cBez.Header.VisiblePosition = 2;
                    cBez.Hidden = false;
                }

                // BESCHREIBUNG is shown only when present. It takes position 2, the same position
                // as BEZEICHNUNG.
                try { if (this.ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("BESCHREIBUNG")) cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["BESCHREIBUNG"]; else cBez = null; }
                catch { cBez = null; }
                if (cBez != null)
                {
                    cBez.Header.Caption = "Beschreibung";
                    cBez.Header.Column.Width = width2;
                    cBez.Header.VisiblePosition = 2;
                    cBez.Hidden = false;
                }

                // Place, street and workflow follow as wide columns at positions 3 to 5.
                cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["ORT"];
                if (cBez != null)
                {
                    cBez.Header.Caption = "Ort";
                    cBez.Header.Column.Width = width2;
                    cBez.Header.VisiblePosition = 3;
                    cBez.Hidden = false;
                }

                cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["STRASSE"];
                if (cBez != null)
                {
                    cBez.Header.Caption = "Straße";
                    cBez.Header.Column.Width = width2;
                    cBez.Header.VisiblePosition = 4;
                    cBez.Hidden = false;
                }

                cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["WORKFLOWNAME"];
                if (cBez != null)
                {
                    cBez.Header.Caption = "Workflow";
                    cBez.Header.Column.Width = width2;
                    cBez.Header.VisiblePosition = 5;
                    cBez.Hidden = false;

                }

                #region KI-Settings

                if (_bShowKISettings)
                {
                    // KI_LEARN_ON is added as an unbound bool column only on the first call; later
                    // calls reuse it. InitializeRow supplies its icon.
                    if(!this.ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("KI_LEARN_ON"))
                        cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns.Add("KI_LEARN_ON", "Lernen");
                    else
                        cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["KI_LEARN_ON"];
                    cBez.DataType = typeof(bool);
                    cBez.Header.Column.Width = width;
                    cBez.Header.VisiblePosition = 6;
                    cBez.Hidden = false;
                    cBez.Style = ColumnStyle.Edit;

                    // The bound HAS_LEARNINGDATA column is hidden, and the unbound view column
                    // below shows its value as an icon.
                    cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["HAS_LEARNINGDATA"];
                    if (cBez != null)
                        cBez.Hidden = true;

                    if (!this.ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("HAS_LEARNINGDATA_VIEW"))
                        cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns.Add("HAS_LEARNINGDATA_VIEW", "LD");
                    else
                        cBez = this.ultraGrid1.DisplayLayout.Bands[0].Columns["HAS_LEARNINGDATA_VIEW"];
                    if (cBez != null)
                    {
                        cBez.Header.Caption = "LD";
                        cBez.Header.ToolTipText = "Lerndaten";
                        cBez.Header.Column.Width = width;
                        cBez.Header.VisiblePosition = 7;
                        cBez.Style = ColumnStyle.Edit;
                        // The learning-data column is never shown for OBDAVO.
                        cBez.Hidden = _enmFibu == FIBU.OBDAVO;
                    }
                }

                #endregion//KI-Settings

                // Ends the update begun above and repaints the grid once.
                this.ultraGrid1.EndUpdate();
            }
        }

        /// <summary>
        /// Takes over the first selected row and closes with OK. If nothing is selected, Nr and
        /// Description keep their previous values.
        /// </summary>
        private void ultraGrid1_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            this.GetSelectedManadantInfo();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Copies the values of the first selected row only, even when several rows are selected.
        /// Without a selection nothing changes.
        /// </summary>
        private void GetSelectedManadantInfo()
        {
            if (ultraGrid1.Selected.Rows.Count > 0)
            {
                // The description is read from the cell with the key "Bezeichnung".
                _description = ultraGrid1.Selected.Rows[0].Cells["Bezeichnung"].Text;

                //Indexierung
                if (_modul == UniarchModul.Indexierung)
                {
                    _nr = ultraGrid1.Selected.Rows[0].Cells["NR"].Text;
                    int nSA = 0;
                    int.TryParse(ultraGrid1.Selected.Rows[0].Cells["SA"].Text, out nSA);
                    this.SelectedSA = nSA;
                }
                //Porteo
                else
                {
                    // Outside Indexierung the Lieferant number is returned. When it is empty and
                    // the Mandant ties account and Lieferant numbers, NR is used instead.
                    _nr = ultraGrid1.Selected.Rows[0].Cells["KUNDENNR"].Text;
                    int nSA = 0;
                    int.TryParse(ultraGrid1.Selected.Rows[0].Cells["SA"].Text, out nSA);
                    this.SelectedSA = nSA;
                    if (string.IsNullOrEmpty(_nr) && this._KontoNrIsLiefNr)
                    {
                        _nr = ultraGrid1.Selected.Rows[0].Cells["NR"].Text;
                        int.TryParse(ultraGrid1.Selected.Rows[0].Cells["SA"].Text, out nSA);
                        this.SelectedSA = nSA;
                    }
                }
            }
        }
        /// <summary>
        /// The button also has DialogResult.OK set in InitializeComponent, so the form closes after
        /// this handler.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            BtnApplyClick();
        }

        /// <summary>
        /// Shared by the Apply button and the Return key in the grid.
        /// </summary>
        private void BtnApplyClick()
        {
            this.GetSelectedManadantInfo();
            this.DialogResult = DialogResult.OK;
        }
        private void UAKontoEditor_Fill_Panel_Paint(object sender, PaintEventArgs e)
        {}

        /// <summary>
        /// Creates a new account through the external Fibu, exports it when supported, reloads and
        /// selects it. Without an external Fibu the click does nothing.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (_ExternFibu != null)
            {
                // The dialog receives the role, the Mandant identifiers, the account length and
                // the debitor and creditor number ranges. It returns number, type, description and
                // Lieferant number.
                DlgAddDebitorKreditor frm = new DlgAddDebitorKreditor(_role, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, _MandantenContext.Data.LFR_NR_EQ_KTO_NR == 1, _MandantenContext.Data.PKTOLEN, _SystemContext.Data.DBContext.ConnStrUD, _MandantenContext.Data.DEBIVON,
                    _MandantenContext.Data.DEBIBIS, _MandantenContext.Data.KREDIVON, _MandantenContext.Data.KREDIBIS, _SystemContext.Data.AccountGroupTestEnabled);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // The type is first taken from _nSA. The SA assignment below replaces it with
                    // the type chosen in the dialog.
                    CPersonenkonto personenkonto = new CPersonenkonto(frm.KontoNummer, (KontoTyp)Enum.Parse(typeof(KontoTyp), _nSA.ToString()), _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu);
                    personenkonto.MandNr = _nMandantNr;
                    personenkonto.Kanzlei = _nKanzleiNr;
                    // Converts the FIBU value to FIBUState by member name. Both enums need a
                    // member with that name, or Enum.Parse throws.
                    personenkonto.FIBU = (int)Enum.Parse(typeof(FIBUState), _enmFibu.ToString());
                    personenkonto.SA = (KontoTyp)Enum.Parse(typeof(KontoTyp), frm.SA.ToString());
                    personenkonto.Nr = frm.KontoNummer;
                    personenkonto.BetriebsNr = _nBetriebNr;
                    personenkonto.FirmenBez = frm.Beschreibung.Trim();
                    personenkonto.Bezeichung = frm.Beschreibung.Trim();
                    // For DATEV with a required description, an empty name shows a message and
                    // returns before anything is saved.
                    if (_enmFibu == FIBU.DATEV && _SystemContext.Data.DTV_PK_DescriptionNeeded && string.IsNullOrEmpty(personenkonto.FirmenBez) && string.IsNullOrEmpty(personenkonto.FirmenBez))
                    {
                        MessageBox.Show("Dieses Konto enthält keine Bezeichnung.",
                            "Konto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    personenkonto.KundenNr = frm.LiefNummer.ToString();
                    // Add returns -1 when the account already exists. Otherwise it is exported on
                    // its own when the Fibu supports that; a failed export only shows a message
                    // and the account stays.
                    if (_ExternFibu.Konten.Add(personenkonto) == -1)
                        MessageBox.Show("Dieses Konto ist bereits vorhanden.",
                            "Konto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    else if (_ExternFibu.CanExportSinglePK)
                    {
                        if (!_ExternFibu.ExportSingle(personenkonto))
                        {
                            MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // Reloads with the current filter, so a new account that does not match it
                    // will not appear.
                    this.RefreshView(-1);

                    if (this.ultraGrid1.Rows.Count > 0)
                    {
                        // The new row is found by SA and Bezeichnung, not by number. The first
                        // matching row wins.
                        foreach (UltraGridRow row in this.ultraGrid1.Rows)
                        {
                            if (row.ListObject is PersonenKontoInfo && ((PersonenKontoInfo)row.ListObject).SA == (int)personenkonto.SA && ((PersonenKontoInfo)row.ListObject).BEZEICHNUNG == personenkonto.Bezeichung)
                            {
                                ultraGrid1.Selected.Rows.Clear();
                                ultraGrid1.Selected.Rows.Add(row);
                                this.ultraGrid1.ActiveRow = row;
                                break;
                            }
                        }
                    }

                    // The first non-empty load can create the columns, so buttons are enabled and
                    // the columns prepared again.
                    if (this.ultraGrid1.Rows.Count > 0)
                    {
                        this.btnEdit.Enabled = true;
                        this.btnDelete.Enabled = true;
                        PrePareColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Edits the active row, not the selection, and keeps its index for the reload.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.ultraGrid1.ActiveRow != null)
            {
                int nSelectedIndex = this.ultraGrid1.ActiveRow.Index;
                if (_ExternFibu != null)
                {
                    PersonenKontoInfo pki = (this.ultraGrid1.ActiveRow.ListObject as PersonenKontoInfo);
                    int nMandantNr = 0;
                    if (_nKanzleiNr != 0) nMandantNr = _nMandantNr;

                    // Fetches the full account from the external Fibu by number and type.
                    // EditKonto makes the change itself.
                    CPersonenkonto personenkonto = _ExternFibu.Konten.GetPersonenkonto(pki.NR, (KontoTyp)pki.SA);
                    EditKonto dlg = new EditKonto(personenkonto, _ExternFibu, this._nSA, this._MandantenContext, this._SystemContext);

                    // SA 1 gives the Debitor title, SA 2 the Kreditor title, and any other SA the
                    // Lieferant title.
                    if (pki.SA == 1)
                        dlg.Titel = "Debitor ändern";
                    else if (pki.SA == 2)
                        dlg.Titel = "Kreditor ändern";
                    else
                        dlg.Titel = "Lieferanten ändern";

                    // Only OK from the edit dialog triggers a reload. The same row index is
                    // selected afterwards.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        RefreshView(nSelectedIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Imports Personenkonten from the external Fibu according to _role, reports errors, then
        /// reloads and re-enables the buttons.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            bool bImportResult_Kredi = true;
            bool bImportResult_Debi = true;
            if (_ExternFibu != null)
            {
                bool abortWithCheckWJMessage = false;
                // For DATEVconnect the fiscal year is checked first, except with the TIMELINE
                // extension. An abort flag set by CheckWJMessageByImport ends the import before
                // anything is fetched.
                if ((_ExternFibu as ExternalFibu.CDatevConnect) != null)
                {
                    //Prüfung des Wirtschaftsjahres wegen evtl. sonstiger verlängerter Wartezeit bzw. momentanem "Blocking" von DATEV für alle Anfragen außer Beleg-Buchungs-Anfragen in diesem Wirtschaftjahr!
                    if (_SystemContext.Data.FibuExtension.ToUpper() != "TIMELINE")
                        ((_ExternFibu as ExternalFibu.CDatevConnect)).CheckWJMessageByImport(out abortWithCheckWJMessage);
                }

                if (abortWithCheckWJMessage) return;

                try
                {
                    // The Lieferant roles match no case, so nothing is imported, but the reload
                    // below still runs.
                    switch (_role)
                    {
                        case OPTION_ROLE.KREDITOR:
                            // The DATEVconnect path imports only when the external Fibu is a
                            // CCustomConnect; any other type does nothing here.
                            if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE)
                            {
                                CustomFibus.DatevConnect.CDatevConnectFibu diconPC = null;
                                if (_ExternFibu is CCustomConnect)
                                {
                                    diconPC = (_ExternFibu as CCustomConnect).ICustomFib as CustomFibus.DatevConnect.CDatevConnectFibu;

                                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        // Old logged errors for this Fibu, Mandant and Kanzlei are
                                        // cleared first, so the message built after the import
                                        // lists only errors of this run.
                                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        // The import runs inside a wait dialog. Exceptions are
                                        // caught inside the lambda and shown, and the lambda also
                                        // sets the result flag.
                                        common_cs.BusyIndicator.ShowDlgFuzzyWait(() => { try { bImportResult_Kredi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Kreditor); }
                                            catch (Exception exInner) { MessageBox.Show("Beim Importieren der Personenkonten trat ein unerwarteter Fehler auf:\n\n" + exInner.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); } }, "Kreditoren importieren...");

                                        // Builds the error text from the entries logged during the
                                        // import. Empty text means nothing failed.
                                        string errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KREDI, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        if (!string.IsNullOrWhiteSpace(errMsg))
                                            DetailMessageBox.ShowSizable("Beim Importieren der Personenkonten traten Fehler auf.\nEinige Personenkonten konnten nicht importiert werden.",
                                                "DATEVconnect Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, errMsg, false, null, true, true);
                                    }
                                }
                            }
                            else
                            {
                                // Without DATEVconnect a failed import shows a generic message, or
                                // the LastErrorMessage of a CCustomConnect.
                                bImportResult_Kredi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Kreditor);
                                if (!bImportResult_Kredi)
                                {
                                    if ((_ExternFibu as CCustomConnect) == null)
                                    {
                                        MessageBox.Show("Fehler beim Kontenimport.", "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show((_ExternFibu as CCustomConnect).LastErrorMessage, "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            break;
                        case OPTION_ROLE.DEBITOR:
                            if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE)
                            {
                                CustomFibus.DatevConnect.CDatevConnectFibu diconPC = null;
                                if (_ExternFibu is CCustomConnect)
                                {
                                    diconPC = (_ExternFibu as CCustomConnect).ICustomFib as CustomFibus.DatevConnect.CDatevConnectFibu;

                                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        BusyIndicator.ShowDlgFuzzyWait(() => { try { bImportResult_Debi= _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Debitor); }
                                            catch (Exception exInner) { MessageBox.Show("Beim Importieren der Personenkonten trat ein unerwarteter Fehler auf:\n\n" + exInner.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); } }, "Debitoren importieren...");

                                        string errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_DEBI, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        if(!string.IsNullOrWhiteSpace(errMsg))
                                            DetailMessageBox.ShowSizable("Beim Importieren der Personenkonten traten Fehler auf.\nEinige Personenkonten konnten nicht importiert werden.",
                                                "DATEVconnect Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, errMsg, false, null, true, true);
                                    }
                                }
                            }
                            else
                            {
                                bImportResult_Debi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Debitor);
                                if (!bImportResult_Debi)
                                {
                                    if ((_ExternFibu as CCustomConnect) == null)
                                    {
                                        MessageBox.Show("Fehler beim Kontenimport.", "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show((_ExternFibu as CCustomConnect).LastErrorMessage, "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            break;
                        case OPTION_ROLE.KREDITOR_DEBITOR:
                            if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE)
                            {
                                CustomFibus.DatevConnect.CDatevConnectFibu diconPC = null;
                                if (_ExternFibu is CCustomConnect)
                                {
                                    diconPC = (_ExternFibu as CCustomConnect).ICustomFib as CustomFibus.DatevConnect.CDatevConnectFibu;

                                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        // Creditors and then debitors are imported, each in its
                                        // own wait dialog. One combined error text covers both
                                        // request types.
                                        BusyIndicator.ShowDlgFuzzyWait(() => { try { bImportResult_Kredi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Kreditor); }
                                            catch (Exception exInner) { MessageBox.Show("Beim Importieren der Personenkonten trat ein unerwarteter Fehler auf:\n\n" + exInner.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); } }, "Kreditoren importieren...");
                                        BusyIndicator.ShowDlgFuzzyWait(() => { try { bImportResult_Debi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Debitor); }
                                            catch (Exception exInner) { MessageBox.Show("Beim Importieren der Personenkonten trat ein unerwarteter Fehler auf:\n\n" + exInner.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); } }, "Debitoren importieren...");

                                        string errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntriesForMulti(new[] { DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KREDI, DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_DEBI },
                                            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, conn);
                                        if (!string.IsNullOrWhiteSpace(errMsg))
                                            DetailMessageBox.ShowSizable("Beim Importieren der Personenkonten traten Fehler auf.\nEinige Personenkonten konnten nicht importiert werden.",
                                                "DATEVconnect Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, errMsg, false, null, true, true);
                                    }
                                }
                            }
                            else
                            {
                                // Debitors are imported only if creditors succeeded. A creditor
                                // failure shows its message and skips the debitor import.
                                bImportResult_Kredi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Kreditor);
                                if (bImportResult_Kredi)
                                {
                                    bImportResult_Debi = _ExternFibu.ImportPK(_ExternFibu.BUPeriode, KontoTyp.Debitor);
                                    if (!bImportResult_Debi)
                                    {
                                        if ((_ExternFibu as CCustomConnect) == null)
                                        {
                                            MessageBox.Show("Fehler beim Kontenimport.", "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                        {
                                            MessageBox.Show((_ExternFibu as CCustomConnect).LastErrorMessage, "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                }
                                else
{
                                    if ((_ExternFibu as CCustomConnect) == null)
                                    {
                                        MessageBox.Show("Fehler beim Kontenimport.", "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show((_ExternFibu as CCustomConnect).LastErrorMessage, "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            break; 
                    }
                }
                catch (Exception ex)
                {
                    // Catches exceptions raised outside the wait dialogs, which handle their own.
                    MessageBox.Show("Beim Importieren der Personenkonten trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(), "Fehler" , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reloads whatever the outcome. Edit and Delete are enabled and the columns
                // prepared when rows exist.
                this.RefreshView(-1);
                if (this.ultraGrid1.Rows.Count > 0)
                {
                    this.btnDelete.Enabled = true;
                    this.btnEdit.Enabled = true;
                    PrePareColumns();
                }
                    
            }
        }

        /// <summary>
        /// Unlike a cell double click, this closes with OK only when a row is selected.
        /// </summary>
        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (ultraGrid1.Selected.Rows.Count > 0)
            {
                this.GetSelectedManadantInfo();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Return takes over the selection, Tab and Shift+Tab move the focus, and Escape cancels.
        /// </summary>
        private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                BtnApplyClick();
            }

            if (e.KeyData == Keys.Tab)
            {
                this.btnAdd.Focus();
            }
            // Shift+Tab is compared against the full KeyData. Escape is checked through KeyCode,
            // so it cancels even with modifier keys held.
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                txtFilter.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Cancels every expand and collapse, so the rows stay flat.
        /// </summary>
        private void ultraGrid1_BeforePerformAction(object sender, BeforeUltraGridPerformActionEventArgs e)
        {
            if(e.UltraGridAction==UltraGridAction.ExpandRow || e.UltraGridAction == UltraGridAction.CollapseRow)
                e.Cancel = true;
        }

        /// <summary>
        /// Opens the help topic matching the mode and role.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // UC mode uses the Porteo help section; otherwise the Indexierung section is used.
            UniarchModul modul = _bUCModus ? UniarchModul.Porteo : UniarchModul.Indexierung;
            // Without a system context, as in the first two constructors, no help is shown.
            if (_SystemContext != null)
            {
                string helpSection = CHelpers.GetHelpSection(modul, _SystemContext.Data.OEM, _enmFibu);
                // The section is split at ";". The first part names the help file and the second
                // is passed along, so the section needs at least two parts.
                string[] HelpFileInfo = helpSection.Split(new char[] { ';' });
                // UC mode always uses DEB_KRED. Otherwise the role picks the Debitor or Kreditor
                // topic, and any other role falls back to DEB_KRED.
                if (_bUCModus) CHelpers.getHelpFromHelpFile(HelpFileInfo[0], "DEB_KRED", this, HelpFileInfo[1], _sBririvanIniPath);
                else if (_role == OPTION_ROLE.DEBITOR) CHelpers.getHelpFromHelpFile(HelpFileInfo[0], "DEBITOR_AENDERN", this, HelpFileInfo[1], _sBririvanIniPath);
                else if (_role == OPTION_ROLE.KREDITOR) CHelpers.getHelpFromHelpFile(HelpFileInfo[0], "KREDITOR_AENDERN", this, HelpFileInfo[1], _sBririvanIniPath);
                else CHelpers.getHelpFromHelpFile(HelpFileInfo[0], "DEB_KRED", this, HelpFileInfo[1], _sBririvanIniPath);
            }
        }

        /// <summary>
        /// In the filter box, Return takes over the first selected row and closes with OK, and
        /// Escape cancels.
        /// </summary>
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            if (e.KeyCode == Keys.Return)
            {
                this.GetSelectedManadantInfo();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Updates the caption and enables the KI buttons from the current selection.
        /// </summary>
        private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {


            // With exactly one row the caption is "NR - BEZEICHNUNG", for example "70001 - Büro".
            // Any other count restores the default caption.
            if (ultraGrid1.Selected.Rows.Count == 1)
            {
                this.Text = string.Format("{0} - {1}", ultraGrid1.Selected.Rows[0].Cells["NR"].Value.ToString(), ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value.ToString());
            }
            else
            {
                this.Text = "Konto auswählen";
            }

            if (ultraGrid1.Selected.Rows.Count > 0)
            {
                // The KI buttons are enabled only if every selected row has SA 2; one other SA
                // disables both. With nothing selected they keep their last state.
                bool bRoleCheckSAOnly = false;

                foreach (UltraGridRow ugr in ultraGrid1.Selected.Rows)
                {
                    if (!((ugr.ListObject as PersonenKontoInfo).SA == 2))
                    {
                        bRoleCheckSAOnly = true;
                    }
                }

                this.ubtnDeleteLearnData.Enabled = !bRoleCheckSAOnly;
                this.btnKILearn_On_Off.Enabled = !bRoleCheckSAOnly;
            }

        }

        /// <summary>
        /// Marks the accounts that the DATEVconnect difference check reports, after making sure the
        /// fiscal year of the last import is not newer than the current one.
        /// </summary>
        private void butKontenUnterschied_Click(object sender, EventArgs e)
        {
            // Runs only with rows loaded and a CDatevConnect Fibu.
            if (this.ultraGrid1.Rows.Count > 0 && _ExternFibu as CDatevConnect != null)
            {
                string caption = "Zusatzkonten auswählen";

                int wjCurrent = 0;
                string _sSelectedWJ = _ExternFibu.BUPeriode;
                // The fiscal year of the booking period is formatted as "yyyy" and parsed. A
                // failed parse leaves 0.
                int.TryParse(CHelpers.GetFormatedWJ(_sSelectedWJ, _SystemContext.Data.CurrentCultureInfo).ToString("yyyy"), out wjCurrent);
                int lastImportedWJYear = _MandantenContext.Data.DTV_LAST_WJ;


                bool isKanzlei = _MandantenContext.Data.Kanzlei > 0;
                string curMand = string.Format("{0:00000} - {1}", isKanzlei ? _MandantenContext.Data.Kanzlei : _MandantenContext.Data.MandantNr, _MandantenContext.Data.BESCHR);
                string sErrInfo = isKanzlei ? string.Format("bei der Kanzlei '{0}'", curMand) : string.Format("bei dem Mandant '{0}'", curMand);

                // If the last imported year is greater than the current one, the check is refused
                // with a warning. A stored -1 means no import yet and never refuses.
                if (lastImportedWJYear > wjCurrent && lastImportedWJYear != -1)
                {
                    //Das zuletzt importierte Jahr ist größer als das in DATEV aktive => Abgebrochen
                     DialogResult dlgResult =_SystemContext.Resources.MessageBox.Show(string.Format("Das  Wirtschaftsjahr der zuletzt erfolgreich importierten Daten ist '{0}'.\r\nDas  Wirtschaftsjahr der angefordeten Daten ist '{1}'.\r\n\r\nDer Vorgang wurde abgebrochen.\r\n",
                          lastImportedWJYear.ToString(), wjCurrent.ToString(), sErrInfo), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    #region selection

                    // Clearing a non-empty filter fires TextChanged and reloads the full list, so
                    // every reported account can be found.
                    this.txtFilter.Text = "";

                    // Selection and active row are cleared, so in the end only the reported
                    // accounts are selected.
                    ultraGrid1.Selected.Rows.Clear();
                    UltraGridRow curRow = this.ultraGrid1.ActiveRow;
                    if (curRow != null)
                        curRow.Activated = false;
                    try
                    {
                        //Eigentliche Prüfung
                        var dcPcTmp = _ExternFibu as CDatevConnect;
                        
                        
                        bool iK = false;
                        bool iD = false;
                        // Role KREDITOR_DEBITOR compares both kinds. The Lieferant roles compare
                        // nothing and show no message.
                        switch (_role)
                        {
                            case OPTION_ROLE.KREDITOR:
                                iK = true; break;
                            case OPTION_ROLE.DEBITOR:
                                iD = true; break;
                            case OPTION_ROLE.KREDITOR_DEBITOR:
                                iK = true; iD = true; break;
                            case OPTION_ROLE.LIEFERANT: break;
                            case OPTION_ROLE.LIEFERANT_EQ_KREDITOR: break;
                            default: break;
                        }

                        if (iD || iK)
                        {
                            //mit PKs der ersten Maske abgleichen

                            CSVConnector.PK_MinInfo[] tmpPks = dcPcTmp.getDifferencePKs(_ExternFibu.BUPeriode, iK, iD);
                            // Each reported number and SA pair is matched against the grid rows.
                            // If two rows match, SingleOrDefault throws and the catch below shows
                            // the error.
                            if (tmpPks.Length > 0)
                            {
                                {
                                    Infragistics.Win.UltraWinGrid.UltraGridRow lastSelectedRow = null;

                                    for (int i = 0; i < tmpPks.Length; i++)
                                    {
                                        var r = this.ultraGrid1.Rows.SingleOrDefault(f => ((tmpPks[i].NR == Convert.ToInt64(f.Cells["NR"].Value)) && (tmpPks[i].SA == Convert.ToInt32(f.Cells["SA"].Value))));
                                        if (r != null)
                                        {
                                            r.Selected = true;
                                            lastSelectedRow = r;
                                        }
                                    }

                                    // The last matched row becomes the active row.
                                    if (lastSelectedRow != null)
                                    {
                                        lastSelectedRow.Activated = true;
                                    }
                                }
                            }
                            else
                            {
                                // Without any reported accounts, the previously active row is
                                // activated again.
                                System.Windows.Forms.MessageBox.Show("Es existieren keine Zusatzkonten.");
                                if (curRow != null)
                                    curRow.Activated = true;
                            }
                        }
                    }
                    catch (Exception diffEx)
                    {
                        MessageBox.Show(this, string.Format("Bei der Prüfung auf existierende Zusatzkonten ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, diffEx.ToString()), "Zusatzkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    #endregion//selection
                }

            }
        }


       

        /// <summary>
        /// Fires when the grid builds its layout for a data source. Columns are prepared there, and
        /// the last column is stretched to fill the width.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.PrePareColumns();

            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
        }

        /// <summary>
        /// Shows one learning status for the selection and applies the chosen status to every
        /// selected creditor row.
        /// </summary>
        private void btnKIlearn_On_Off_Click(object sender, EventArgs e)
        {
            int status = 0;
            if (this.ultraGrid1.Selected.Rows.Count > 0)
            {
                // The status is tri-state: 1 if all selected rows are enabled, 0 if all are
                // disabled, 2 if mixed. For example true, true, false gives 2.
                var kiEnabled = (bool)this.ultraGrid1.Selected.Rows[0].Cells["KI_ENABLED"].Value;
                status = kiEnabled ? 1 : 0;
                for (int i = 1; i < this.ultraGrid1.Selected.Rows.Count; i++)
                {
                    var selectedKI = (bool)this.ultraGrid1.Selected.Rows[i].Cells["KI_ENABLED"].Value;
                    if (kiEnabled != selectedKI)
                    {
                        status = 2; break;
                    }
                }
                DlgKI_Settings dlg = new DlgKI_Settings(status);
                var res = dlg.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    var newStatus = dlg.GetCheckedState();
                    using (OdbcConnection conn = new OdbcConnection(this._sConnectionString))
                    {
                        try
                        {
                            conn.Open();
                            foreach (UltraGridRow r in this.ultraGrid1.Selected.Rows)
                            {
                                // Only SA 2 rows are updated; others are skipped without a
                                // message.
                                if ((int)r.Cells["SA"].Value == 2)
                                {
                                    var konto = Convert.ToInt64(r.Cells["NR"].Value);
                                    var sa = Convert.ToInt32(r.Cells["SA"].Value);
                                    var lkz = (r.Cells["KUNDENNR"].Value).ToString();
                                    var oldStatus = (bool)r.Cells["KI_ENABLED"].Value;
                                    // Rows already in the chosen state cause no database call.
                                    if (oldStatus == newStatus) continue; //kein update für den aktuellen Eintrag, falls status sich nicht geändert hat
                                    if (PersonenKonto.Update_KI_Enabled(this._nMandantNr, this._nKanzleiNr, this._nFibu, this._nBetriebNr, konto, sa, lkz, newStatus, conn))
                                    {
                                        // The cell changes only after the database update
                                        // succeeded. An exception stops the loop, and rows updated
                                        // before it keep their new state.
                                        r.Cells["KI_ENABLED"].Value = newStatus ? 1 : 0;
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, "Die Lerneinstellungen konnten nicht geändert werden.\n\n" + ex.Message, "Lerneinstellungen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// After confirmation, deletes the learning data of every selected row, collects failures,
        /// and always reloads.
        /// </summary>
        private void ubtnDeleteLearnData_Click(object sender, EventArgs e)
        {

            DialogResult dlgResult = MessageBox.Show("Sollen die Daten wirklich gelöscht werden ?", "Lerndaten löschen", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (dlgResult == DialogResult.Yes)
            {
                using (OdbcConnection conn = new OdbcConnection(this._sConnectionString))
                {
                    StringBuilder errors = new StringBuilder();
                    try
                    {
                        conn.Open();
                        // With nothing selected, only the warning appears; the loop does nothing
                        // and the reload still runs.
                        if (this.ultraGrid1.Selected.Rows.Count == 0)
                        {
                            MessageBox.Show("Bitte wählen Sie die Personenkonten für den Vorgang.", "Lerndaten löschen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        foreach (UltraGridRow r in this.ultraGrid1.Selected.Rows)
                        {
                            var konto = Convert.ToInt64(r.Cells["NR"].Value);
                            var sa = Convert.ToInt32(r.Cells["SA"].Value);
                            var lkz = (r.Cells["KUNDENNR"].Value).ToString();
                            int nBetriebNr = this._nBetriebNr;
                            if (_enmFibu == FIBU.OBDAVO)//UA-18842:In DB wurde für OBDAVO BETRIEBSNR auf 0 initialisiert!
                                nBetriebNr = 0;
                            // Unlike the learning toggle, this does not filter by SA: every
                            // selected row is attempted.
                            if (PersonenKonto.Delete_KI_LearnData(this._nMandantNr, this._nKanzleiNr, this._nFibu, nBetriebNr, konto, sa, lkz, conn))
                            {
                                r.Cells["HAS_LEARNINGDATA"].Value = false;
                            }
                            else
                            {
                                // Failures are collected and shown in one message after the loop.
                                // SA 2 is labelled Kreditor and every other SA Debitor.
                                errors.AppendLine(string.Format("Die Lerndaten von {0} {1} '{2}' konnten nicht gelöscht werden.", sa == 2 ? "Kreditor" : "Debitor", konto, r.Cells["BEZEICHNUNG"]));
                            }
                        }

                        if (errors.Length > 0)
                        {
                            MessageBox.Show(errors.ToString(), "Lerndaten löschen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                    catch (Exception ex)
                    {
                        errors.AppendLine(ex.Message);
                        MessageBox.Show(errors.ToString(), "Lerndaten löschen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // The reload replaces the cell changes made above with the database state.
                    RefreshView(-1);
                }
            }

        }

        /// <summary>
        /// Fills the shared tooltip with contact and bank details of the hovered row's
        /// PersonenKontoKI.
        /// </summary>
        private void UltraGrid1_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            if (e.Element is Infragistics.Win.UltraWinGrid.RowUIElement)
            {
                if (e.Element.SelectableItem is Infragistics.Win.UltraWinGrid.UltraGridRow)
                {
                    Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)e.Element.SelectableItem;
                    PersonenKontoKI row_konto = row.ListObject as PersonenKontoKI;
                    string text = $"LKZ: {row_konto.LKZ}\r\n" +
                                  $"PLZ: {row_konto.PLZ}\r\n" +
                                $"Postfach: {row_konto.POSTFACH}\r\n" +
                                  $"Tel1: {row_konto.TEL1}\r\n" +
                                  $"Tel2: {row_konto.TEL2}\r\n" +
                                  $"Fax: {row_konto.FAX}\r\n" +
                                  $"E-Mail: {row_konto.EMAIL}\r\n" +
                                  $"IBAN 1: {row_konto.IBAN}\r\n" +
                                  $"BIC 1: {row_konto.BIC1}\r\n" +
                                  $"IBAN 2: {row_konto.IBAN2}\r\n" +
                                  $"BIC 2: {row_konto.BIC2}";
                    _tipInfo.ToolTipTitle = $"Weitere Infos";
                    _tipInfo.ToolTipText = text;
                }
            }
        }

        private void UltraGrid1_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            // Empties the text and hides the tooltip, so no details remain after the pointer
            // leaves a row.
            _tipInfo.ToolTipText = "";
            ultraToolTipManager1.HideToolTip();
        }
        #endregion//Methods

        #region Designer
        /// <summary>
        /// Disposes the components container, which holds the tooltip manager, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places all controls and wires their events. Apply and Cancel carry OK and
        /// Cancel results and are the form's accept and cancel buttons. The grid is set read-only
        /// with row filtering off, and PrePareColumns later switches row selection and filtering
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.UAKontoEditor_Fill_Panel = new System.Windows.Forms.Panel();
            this.ubtnDeleteLearnData = new Infragistics.Win.Misc.UltraButton();
            this.btnKILearn_On_Off = new Infragistics.Win.Misc.UltraButton();
            this.btnKontenUnterschied = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.btnHelp = new Infragistics.Win.Misc.UltraButton();
            this.btnImport = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnEdit = new Infragistics.Win.Misc.UltraButton();
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.UAKontoEditor_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // UAKontoEditor_Fill_Panel
            // 
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.ubtnDeleteLearnData);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnKILearn_On_Off);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnKontenUnterschied);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnCancel);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.ultraGrid1);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnApply);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnHelp);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnImport);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnDelete);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnEdit);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.btnAdd);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.UAKontoEditor_Fill_Panel.Controls.Add(this.txtFilter);
            this.UAKontoEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.UAKontoEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UAKontoEditor_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.UAKontoEditor_Fill_Panel.Name = "UAKontoEditor_Fill_Panel";
            this.UAKontoEditor_Fill_Panel.Size = new System.Drawing.Size(808, 501);
            this.UAKontoEditor_Fill_Panel.TabIndex = 0;
            this.UAKontoEditor_Fill_Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.UAKontoEditor_Fill_Panel_Paint);
            // 
            // ubtnDeleteLearnData
            // 
            this.ubtnDeleteLearnData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnDeleteLearnData.Location = new System.Drawing.Point(700, 330);
            this.ubtnDeleteLearnData.Name = "ubtnDeleteLearnData";
            this.ubtnDeleteLearnData.Size = new System.Drawing.Size(91, 35);
            this.ubtnDeleteLearnData.TabIndex = 13;
            this.ubtnDeleteLearnData.Text = "Lerndaten löschen";
            this.ubtnDeleteLearnData.Click += new System.EventHandler(this.ubtnDeleteLearnData_Click);
            // 
            // btnKILearn_On_Off
            // 
            this.btnKILearn_On_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKILearn_On_Off.Location = new System.Drawing.Point(700, 288);
            this.btnKILearn_On_Off.Name = "btnKILearn_On_Off";
            this.btnKILearn_On_Off.Size = new System.Drawing.Size(91, 36);
            this.btnKILearn_On_Off.TabIndex = 12;
            this.btnKILearn_On_Off.Text = "Lerneinst. ändern";
            this.btnKILearn_On_Off.Click += new System.EventHandler(this.btnKIlearn_On_Off_Click);
            // 
            // btnKontenUnterschied
            // 
            this.btnKontenUnterschied.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKontenUnterschied.Location = new System.Drawing.Point(700, 240);
            this.btnKontenUnterschied.Name = "btnKontenUnterschied";
            this.btnKontenUnterschied.Size = new System.Drawing.Size(91, 23);
            this.btnKontenUnterschied.TabIndex = 11;
            this.btnKontenUnterschied.Text = "Differenz";
            this.btnKontenUnterschied.Click += new System.EventHandler(this.butKontenUnterschied_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(700, 466);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Abbrechen";
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance1;
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Location = new System.Drawing.Point(6, 29);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(684, 464);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
            this.ultraGrid1.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.ultraGrid1_BeforePerformAction);
            this.ultraGrid1.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.ultraGrid1_DoubleClickCell);
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            this.ultraGrid1.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.UltraGrid1_MouseEnterElement);
            this.ultraGrid1.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.UltraGrid1_MouseLeaveElement);
            this.ultraGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid1_KeyDown);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(700, 412);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(91, 23);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(700, 439);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(91, 23);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(700, 211);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(91, 23);
            this.btnImport.TabIndex = 6;
            this.btnImport.Text = "Importieren";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(700, 129);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(91, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Löschen";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(700, 100);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(91, 23);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Ändern";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(700, 71);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(91, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Hinzufügen";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel1.Location = new System.Drawing.Point(700, 11);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(68, 12);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Filtern";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(700, 29);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(91, 21);
            this.txtFilter.TabIndex = 0;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
            // 
            // _DlgPersonenkonten_UltraFormManager_Dock_Area_Left
            // 
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.Name = "_DlgPersonenkonten_UltraFormManager_Dock_Area_Left";
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 501);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgPersonenkonten_UltraFormManager_Dock_Area_Right
            // 
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(816, 32);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.Name = "_DlgPersonenkonten_UltraFormManager_Dock_Area_Right";
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 501);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgPersonenkonten_UltraFormManager_Dock_Area_Top
            // 
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.Name = "_DlgPersonenkonten_UltraFormManager_Dock_Area_Top";
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(824, 32);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 533);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom";
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(824, 8);
            this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 4000;
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.InitialDelay = 2500;
            // 
            // DlgPersonenkonten
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(824, 541);
            this.Controls.Add(this.UAKontoEditor_Fill_Panel);
            this.Controls.Add(this._DlgPersonenkonten_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgPersonenkonten_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgPersonenkonten_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgPersonenkonten_UltraFormManager_Dock_Area_Bottom);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPersonenkonten";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Konto auswählen";
            this.Load += new System.EventHandler(this.DlgPersonenkonten_Load);
            this.UAKontoEditor_Fill_Panel.ResumeLayout(false);
            this.UAKontoEditor_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion//Designer
    }
}
