/*
 * Lets the user pick a ledger account (Sachkonto) and, where enabled, one of its sub-accounts, and
 * returns the choice through Nr, UKNr and StrBeschreibung with DialogResult.OK. A constructor
 * records the company keys and fibu type. Init then wires the grid and sub-account control events,
 * creates the BindingSource and calls RefreshView. RefreshView reads all accounts over ODBC, keeps
 * those matching the dialog's keys, applies the filter text and rebinds the grid. Selection
 * changes in the grid drive ctrlUKNr1 and the window title, and Return, double-click or the apply
 * button copy the selection into the result fields. In UniDoc mode an IExternFibu also backs
 * adding, editing, deleting and importing accounts, and each of these ends in RefreshView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Dralalio.UACommonDlg;
using UAManagement.Fibu;
using System.Data.Odbc;
using common_cs;

namespace Dralalio.UACommonUD
{
  #region DlgSachkonten
  public partial class DlgSachkonten : Form
  {
    #region Member
    /// <summary>
    /// Account backend for add, edit, delete and import; only the UniDoc constructors set it, and
    /// it stays null in UniCube mode.
    /// </summary>
    IExternFibu _ExternFibu = null;
    string _strBeschreibung = string.Empty;
    /// <summary>
    /// Selected account number returned to the caller; stays -1 until a selection is taken.
    /// </summary>
    long _nNr = -1;
    /// <summary>
    /// Selected sub-account number; stays -1 unless GetSelectedValues or a sub-account double-click
    /// sets it.
    /// </summary>
    long _nUKNr = -1; //Unterkonto
    /// <summary>
    /// -1 means there is no debtor/creditor context, and deleting then skips the Standardkontierung
    /// check.
    /// </summary>
    long _nDebKredNr = -1;
    /// <summary>
    /// Unfiltered list of accounts for the current keys, rebuilt on every RefreshView; both the
    /// text filter and the sub-account search run over it.
    /// </summary>
    List<ISachKontoInfoViewBase> _KontenInit = null;
    /// <summary>
    /// When true, rows are built as SachKontoInfoViewBase without a description, and PrePareColumns
    /// shows only the number and keyword columns.
    /// </summary>
    bool _bNO_BeZeichnung = false;
    /// <summary>
    /// Set only by the UniCube constructor; it lets RefreshView run without an IExternFibu and
    /// selects the help module.
    /// </summary>
    bool _bUCModus = false;
    int _nMandantNr = -1;
    int _nKanzleiNr = 0;
    int _nBetriebNr = 0;
    int _nFibu = 0;
    Dralalio.Context.FIBU _enmFibu = Dralalio.Context.FIBU.DATEV01;
    /// <summary>
    /// ODBC connection string used for loading the list, updating keywords and querying
    /// sub-accounts.
    /// </summary>
    string _sConnectionString = "";
    string _sUnidesIniPath = "";
    /// <summary>
    /// Controls whether the sub-account panel is shown and whether Tab routing and
    /// GetSelectedValues use it; each constructor sets it before calling Init.
    /// </summary>
    bool _bEnableUnterkonten = false;
    UAManagement.OEM_TYPE _OEM = UAManagement.OEM_TYPE.NONE;
    /// <summary>
    /// Account number length handed to AddKonto; the UniDoc Init replaces this default with the
    /// mandant's value.
    /// </summary>
    int _SKTOLEN = 9;

    /// <summary>
    /// Stored only by the UniDoc Init; the import handler reads the DatevConnect settings and the
    /// connection string from it.
    /// </summary>
    Dralalio.Context.CSystemContext _SysContext = null;
    #endregion

    #region Properties
    /// <summary>
    /// Description returned to the caller: the account's own, or the sub-account's when a
    /// sub-account was chosen.
    /// </summary>
    public string StrBeschreibung
    {
      get { return _strBeschreibung; }
      set { _strBeschreibung = value; }
    }

    // das selektierte Sachkonto
    public long Nr
    {
      get { return _nNr; }
      set { _nNr = value; }
    }
    // das selektierte Unterkonto
    public long UKNr
    {
      get { return _nUKNr; }
      set { _nUKNr = value; }
    }
    #endregion

    System.Globalization.CultureInfo cultureENUS = System.Globalization.CultureInfo.CreateSpecificCulture("en-us");

    /// <summary>
    /// Grid data source, created by Init before the first RefreshView, which clears and refills it.
    /// </summary>
    BindingSource bindingSource1 = null;

    #region CTOR
    /// <summary>
    /// für UniCube
    /// </summary>
    public DlgSachkonten(int nMandantNr, int nKanzleiNr, int nBetriebNr, Dralalio.Context.FIBU enmFibu, string sConnectionString, string sUnidesIniPath, bool bEnableUnterkonten = false)
    {
      InitializeComponent();

      // Replaces the font set by InitializeComponent with a fixed 8.25 pt Microsoft Sans Serif.
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

      // Must be set before Init, because Init's first step shows or hides the sub-account panel
      // based on this value.
      _bEnableUnterkonten = bEnableUnterkonten;
      _nDebKredNr = -1;
      // UniCube mode: without this flag RefreshView would load nothing, since _ExternFibu stays
      // null here.
      _bUCModus = true;
      Init(nMandantNr, nKanzleiNr, nBetriebNr, enmFibu, sConnectionString, sUnidesIniPath);
    }

    /// <summary>
    /// Für UniDoc
    /// </summary>
    public DlgSachkonten(Int64 nDebKredNr, IExternFibu ExternFibu, Dralalio.Context.CMandantContext mandantenContext, Dralalio.Context.CSystemContext systemContext)
    {
      InitializeComponent();

      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

      _nDebKredNr = nDebKredNr; // debitor-/kreditor-Nr
      // wenn im Mandanten kein Export und keine DATEV- oder Tim-Fibu ist, Button AusFibu ausblenden
      if (string.IsNullOrEmpty(mandantenContext.Data.UserContext.Data.KRExportPath) && systemContext.Data.Fibu == Dralalio.Context.FIBU.DATEV01 && systemContext.Data.FibuExtension.ToUpper() != "TIMELINE")
      {
        btnImportSachkonten.Enabled = false;
      }
      // Runs after the check above, so an active DatevConnect with an address enables the button
      // again even when the export path is missing.
      if (!string.IsNullOrEmpty(systemContext.Data.DATEV_CONNECT_IP_ADDRESS) && systemContext.Data.DATEV_CONNECT_IP_ADDRESS != "" && systemContext.Data.DATEV_CONNECT_ISACTIVE)
      {
        // DatevConnect aktiviert, dann Button (immer) einblenden
        btnImportSachkonten.Enabled = true;
      }
      // Read before Init for the same ordering reason as in the UniCube constructor.
      _bEnableUnterkonten = systemContext.Data.UKNR_InUse;
      Init(ExternFibu, mandantenContext, systemContext);
    }

    /// <summary>
    /// Für UniDoc
    /// </summary>
    public DlgSachkonten(IExternFibu ExternFibu, Dralalio.Context.CMandantContext mandantenContext, Dralalio.Context.CSystemContext systemContext)
    {
      InitializeComponent();

      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

      _nDebKredNr = -1;
      // wenn im Mandanten kein Export und keine DATEV- oder Tim-Fibu ist, Button AusFibu ausblenden
      if (string.IsNullOrEmpty(mandantenContext.Data.UserContext.Data.KRExportPath) && systemContext.Data.Fibu == Dralalio.Context.FIBU.DATEV01 
        && systemContext.Data.FibuExtension.ToUpper() != "TIMELINE"
        && !(!string.IsNullOrEmpty(systemContext.Data.DATEV_CONNECT_IP_ADDRESS) && systemContext.Data.DATEV_CONNECT_IP_ADDRESS != "" && systemContext.Data.DATEV_CONNECT_ISACTIVE)
        )
      {
        // Gives the same outcome as the two separate checks in the other UniDoc constructor,
        // folded into one condition: the button is disabled only while DatevConnect is not active
        // with an address.
        btnImportSachkonten.Enabled = false;
      }
      _bEnableUnterkonten = systemContext.Data.UKNR_InUse;
      Init(ExternFibu, mandantenContext, systemContext);
    }
    #endregion

    /// <summary>
    /// When the grid regains focus, brings the sub-account list, the apply button and the title
    /// back in line with the first selected row.
    /// </summary>
    private void ultraGrid1_GotFocus(object sender, EventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        ISachKontoInfoViewBase sktoInfo = (ISachKontoInfoViewBase)this.ultraGrid1.Selected.Rows[0].ListObject;
        ctrlUKNr1.RefreshView(sktoInfo.NR);
        EnableApplyButton(true);
        this.Text = string.Format("{0} - {1}", sktoInfo.NR, ((SachKontoInfoViewAll)sktoInfo).BEZEICHNUNG);
      }
    }

    #region Helpers
    /// <summary>
    /// UniCube setup: wires the ctrlUKNr1 and grid events, stores the company keys and loads the
    /// list. The key fields must be assigned before RefreshView, which reads them for both the
    /// query and the row match.
    /// </summary>
    private void Init(int nMandantNr, int nKanzleiNr, int nBetriebNr, Dralalio.Context.FIBU enmFibu, string sConnectionString, string sUnidesIniPath)
    {
      // Unterkonten anzeigen oder ausblenden
      this.EnableUnterkontenView(_bEnableUnterkonten);

      this.ctrlUKNr1.InitializeControl(nMandantNr, nKanzleiNr, nBetriebNr, (int)enmFibu, sConnectionString, null);
      this.ctrlUKNr1.DoubleClickedRow += new EventHandler<Dralalio.Controls.SelectedUnterkontoEventArgs>(ctrlUKNr1_DoubleClickedRow);
      this.ctrlUKNr1.UnterkontoSelected += new EventHandler<Dralalio.Controls.SelectedUnterkontoEventArgs>(ctrlUKNr1_UnterkontoSelected);
      this.ctrlUKNr1.ShiftTabPressed += new EventHandler<EventArgs>(ctrlUKNr1_ShitTabPressed);
      this.ctrlUKNr1.UnterkontoAdded += new EventHandler<EventArgs>(ctrlUKNr1_UnterkontoAdded);
      this.ctrlUKNr1.UnterkontenNotExists += new EventHandler<EventArgs>(ctrlUKNr1_UnterkontenNotExists);

      // UniCube mode has no backend, so the buttons that need one are hidden further down.
      this._ExternFibu = null;
      this._nMandantNr = nMandantNr;
      this._nKanzleiNr = nKanzleiNr;
      this._nBetriebNr = nBetriebNr;
      this._sConnectionString = sConnectionString;
      this._enmFibu = enmFibu;
      this._nFibu = (int)enmFibu;
      this._nDebKredNr = -1;

      this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
      this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
      this.ultraGrid1.GotFocus += new EventHandler(ultraGrid1_GotFocus);
      // Must exist before RefreshView, which clears and refills it.
      bindingSource1 = new BindingSource();
      this.ultraGrid1.DataSource = bindingSource1;
      this.btnImportSachkonten.Visible = false;
      this.btnAddSachkonto.Visible = false;
      this.btnEditSachkonto.Visible = false;
      this.btnDeleteSachkonto.Visible = false;
      this.RefreshView();

      // Overrides the title RefreshView has just set, so the dialog opens with the generic title
      // even when a row is preselected.
      this.Text = "Konto auswählen";
      txtFilter1.Focus();

      this.Shown += DlgSachkonten_Shown;
    }

    /// <summary>
    /// Colours rows of accounts that have sub-accounts silver and resets all other rows to the
    /// window colour. The reset matters because rows are re-initialised through
    /// Refresh(FireInitializeRow) after their sub-accounts change, and a row would otherwise keep
    /// its colour from an earlier pass.
    /// </summary>
    private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
    {
      var di = e.Row.ListObject as SachKontoInfoViewBase;
      if(di.Unterkonten.Length > 0)
      {
        e.Row.Appearance.BackColor = System.Drawing.Color.Silver;
      }
      else
      {
        if(e.Row.Appearance.BackColor != System.Drawing.SystemColors.Window)
          e.Row.Appearance.BackColor = System.Drawing.SystemColors.Window;
      }
    }

    void DlgSachkonten_Shown(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// UniDoc setup: the same wiring as the UniCube Init, but the keys, fibu type, connection
    /// string, account length and OEM come from the mandant and system contexts. The backend and
    /// the system context are also kept for the add, edit, delete and import handlers.
    /// </summary>
    private void Init(IExternFibu ExternFibu, Dralalio.Context.CMandantContext mandantenContext, Dralalio.Context.CSystemContext systemContext)
    {
      // Unterkonten anzeigen oder ausblenden
      this.EnableUnterkontenView(_bEnableUnterkonten);

      this.ctrlUKNr1.InitializeControl(mandantenContext.Data.MandantNr, mandantenContext.Data.Kanzlei, mandantenContext.Data.GlbBetriebNr, (int)mandantenContext.Data.SystemContext.Data.Fibu, mandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD, ExternFibu);
      this.ctrlUKNr1.DoubleClickedRow += new EventHandler<Dralalio.Controls.SelectedUnterkontoEventArgs>(ctrlUKNr1_DoubleClickedRow);
      this.ctrlUKNr1.UnterkontoSelected += new EventHandler<Dralalio.Controls.SelectedUnterkontoEventArgs>(ctrlUKNr1_UnterkontoSelected);
      this.ctrlUKNr1.ShiftTabPressed += new EventHandler<EventArgs>(ctrlUKNr1_ShitTabPressed);
      this.ctrlUKNr1.UnterkontoAdded += new EventHandler<EventArgs>(ctrlUKNr1_UnterkontoAdded);
      this.ctrlUKNr1.UnterkontenNotExists += new EventHandler<EventArgs>(ctrlUKNr1_UnterkontenNotExists);

      this._ExternFibu = ExternFibu;
      this._nMandantNr = mandantenContext.Data.MandantNr;
      this._nKanzleiNr = mandantenContext.Data.Kanzlei;
      this._nBetriebNr = mandantenContext.Data.GlbBetriebNr;
      this._SysContext = systemContext;

      this._sUnidesIniPath = systemContext.Data.DirectoryContext.UnidesIniPath;

      this._enmFibu = systemContext.Data.Fibu;
      this._nFibu = (int)systemContext.Data.Fibu;
      this._sConnectionString = systemContext.Data.DBContext.ConnStrUD;
      this._SKTOLEN = mandantenContext.Data.SKTOLEN;
      this._OEM = systemContext.Data.OEM;

      this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
      this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
      this.ultraGrid1.GotFocus += new EventHandler(ultraGrid1_GotFocus);
      bindingSource1 = new BindingSource();
      this.ultraGrid1.DataSource = bindingSource1;
      this.RefreshView();
      // Select followed by Focus puts the input focus in the filter box once loading is done.
      txtFilter1.Select();
      txtFilter1.Focus();
    }

    /// <summary>
    /// Es sind noch keine Unterkonten gepflegt
    /// </summary>
    private void ctrlUKNr1_UnterkontenNotExists(object sender, EventArgs e)
    {
      // Stores the sub-accounts the control now holds on the selected grid item, then re-fires
      // InitializeRow so the row colour follows.
      SachKontoInfoViewBase item = (SachKontoInfoViewBase)this.ultraGrid1.Selected.Rows[0].ListObject;
      item.Unterkonten = this.ctrlUKNr1.Unterkonten;
      ultraGrid1.Selected.Rows[0].Refresh(RefreshRow.FireInitializeRow);
    }

    /// <summary>
    /// Does the same as the handler above after a sub-account is added, but only when a grid row is
    /// selected.
    /// </summary>
    private void ctrlUKNr1_UnterkontoAdded(object sender, EventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        SachKontoInfoViewBase item = (SachKontoInfoViewBase)this.ultraGrid1.Selected.Rows[0].ListObject;
        item.Unterkonten = this.ctrlUKNr1.Unterkonten;
        ultraGrid1.Selected.Rows[0].Refresh(RefreshRow.FireInitializeRow);
      }
    }

    /// <summary>
    /// Shift+Tab inside the sub-account control returns focus to the grid; it is the counterpart of
    /// the Tab handling in ProcessCmdKey.
    /// </summary>
    void ctrlUKNr1_ShitTabPressed(object sender, EventArgs e)
    {
      this.ultraGrid1.Select();
      this.ultraGrid1.Focus();
    }

    /// <summary>
    /// The title shows account and sub-account numbers joined by a dot; for example, SK_NR 1200
    /// with UKNR 3 gives "1200.3 - " followed by the sub-account description.
    /// </summary>
    void ctrlUKNr1_UnterkontoSelected(object sender, Dralalio.Controls.SelectedUnterkontoEventArgs e)
    {
      if (e.InfoObject != null)
        this.Text = string.Format("{0}.{1} - {2}", e.InfoObject.SK_NR, e.InfoObject.UKNR, e.InfoObject.BEZEICHNUNG);
      else
      {
        // With no sub-account chosen, the title falls back to the account title, but only when
        // exactly one grid row is selected.
        if (this.ultraGrid1.Selected.Rows.Count == 1)
        {
          SachKontoInfoViewAll sktoInfo = (SachKontoInfoViewAll)this.ultraGrid1.Selected.Rows[0].ListObject;
          this.Text = string.Format("{0} - {1}", sktoInfo.NR, sktoInfo.BEZEICHNUNG);
        }
      }
    }

    /// <summary>
    /// Double-clicking a sub-account returns both the account and sub-account numbers from the
    /// event object; setting DialogResult closes the modal dialog.
    /// </summary>
    void ctrlUKNr1_DoubleClickedRow(object sender, Dralalio.Controls.SelectedUnterkontoEventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        _strBeschreibung = e.InfoObject.BEZEICHNUNG;
        _nNr = e.InfoObject.SK_NR;
        _nUKNr = e.InfoObject.UKNR;
        this.DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// Shows or hides the sub-account group and control, then makes the table layout recompute so
    /// the remaining cells fill the space.
    /// </summary>
    private void EnableUnterkontenView(bool bEnableUnterkonten)
    {
      grUnterkonto.Visible = bEnableUnterkonten;
      ctrlUKNr1.Visible = bEnableUnterkonten;
      tableLayoutPanel1.ResumeLayout();
      tableLayoutPanel1.PerformLayout();
    }

    /// <summary>
    /// Runs when the grid builds its layout for new data; PrePareColumns reads the band's columns,
    /// so it is called from here.
    /// </summary>
    private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
    {
      this.PrePareColumns();
      // The last visible column takes whatever width remains after the fractions set in
      // PrePareColumns.
      e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
    }

    /// <summary>
    /// Sets column property and captions
    /// </summary>
    private void PrePareColumns()
    {
      this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

      // Column widths are fractions of the grid width minus 20. For example, without
      // _bNO_BeZeichnung a grid 820 wide gives 800, so Nr gets 100, Bezeichnung 300 and
      // Schlagwörter 400; with it, Nr gets 200 and Schlagwörter 600.
      double width = this.ultraGrid1.Width - 20;
      for (int i=0; i < this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count; i++)
      {
        // Keys are compared in upper case. Every column not named in the switch is hidden, so
        // fields such as MANDNR, V_ID or KST stay in the data but out of view.
        var eColName = this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Key;
        if (_bNO_BeZeichnung)
        {
          switch (eColName.ToUpper())
          {
            case "NR":
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Nr";
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((width * 1.0) / 4.0);
              // Nr is moved to the first visible position in both layouts.
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 0;
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = false;
              break;
            case "SCHLAGWOERTER":
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Schlagwörter";
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((width * 3.0) / 4.0);
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = false;
              break;
            default:
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
              break;
          }
        }
        else
        {
          switch (eColName.ToUpper())
          {
            case "NR":
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Nr";
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((width * 1.0) / 8.0);
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 0;
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = false;
              break;
            case "BEZEICHNUNG":
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Bezeichnung";
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((width * 3.0) / 8.0);
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = false;
              break;
            case "SCHLAGWOERTER":
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Schlagwörter";
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((width * 4.0) / 8.0);
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = false;
              break;
            default:
              this.ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Reloads all accounts, applies the filter text and rebinds the grid, then selects the first
    /// row and brings ctrlUKNr1, the apply button and the title in line with it. It does nothing
    /// unless a backend is set or the dialog runs in UniCube mode.
    /// </summary>
    private void RefreshView()
    {
      
      if (this._ExternFibu != null || _bUCModus)
      {

        // Clears the sub-account view first, using the same -1 that AfterSelectChange passes when
        // no single row is selected.
        ctrlUKNr1.RefreshView(-1);

        this._KontenInit = new List<ISachKontoInfoViewBase>();
        bindingSource1.Clear();

        SachKontoInfos infos = null;
        // The connection is held only for the query and is closed by the using block before the
        // results are processed.
        using(OdbcConnection Conn = new OdbcConnection(this._sConnectionString))
        {
          Conn.Open();

          infos = UAManagement.Fibu.SachKonto.GetByMandant(this._nMandantNr, this._nKanzleiNr, this._nFibu, this._nBetriebNr, Conn);
        }


        List<SachKontoInfo> dbKonten = null;
        List<ISachKontoInfoViewBase> allKonten = null;
        // On a reported error, the message is shown if it has text, and the grid stays empty
        // because bindingSource1 was cleared above.
        if(infos != null && infos.Error != null)
        {
          if(!string.IsNullOrEmpty(infos.Error.ErrorMsg))
            MessageBox.Show(this, infos.Error.ErrorMsg, "Fehler beim Initialisieren");
        }
        else
        {
          // A null result set is treated as a list with no accounts.
          if (infos == null || infos.Result == null)
            dbKonten = new List<SachKontoInfo>();
          else
            dbKonten = infos.Result.ToList();

          foreach (SachKontoInfo info in dbKonten)
          {
            ISachKontoInfoViewBase kontoInfo = null;
            // Without a description, rows are base view objects; otherwise SachKontoInfoViewAll
            // also carries BEZEICHNUNG.
            if (this._bNO_BeZeichnung)
            {
              kontoInfo = new SachKontoInfoViewBase();
            }
            else
            {
              kontoInfo = new SachKontoInfoViewAll() { BEZEICHNUNG = info.BEZEICHNUNG };
            }


            // Keeps only records whose mandant, fibu, kanzlei and betrieb all equal the dialog's
            // keys; any other rows from the query are skipped.
            if (info.MANDNR == this._nMandantNr && info.FIBU == this._nFibu && info.KANZLEI == this._nKanzleiNr && info.BETRIEBNR == this._nBetriebNr)
            {
              kontoInfo.MANDNR = info.MANDNR;
              kontoInfo.FIBU = info.FIBU;
              kontoInfo.KANZLEI = info.KANZLEI;
              kontoInfo.BETRIEBNR = info.BETRIEBNR;
              kontoInfo.NR = info.NR;
              // UKNR, V_ID and the keyword text start empty, and are filled below only if the
              // account has keywords.
              kontoInfo.UKNR = null;
              kontoInfo.V_ID = "";
              kontoInfo.KST = info.KST;
              kontoInfo.KTR = info.KTR;
              kontoInfo.SCHLAGWOERTER = "";
              // Unterkonten übernehmen
              kontoInfo.Unterkonten = info.Unterkonten;

              // Joins the non-blank keywords with ", ", so entries "Miete", " " and "Pacht" give
              // "Miete, Pacht". The group id for V_ID comes from the first entry, whether or not
              // that entry's text was blank.
              if (info.SCHLAGWOERTER != null && info.SCHLAGWOERTER.Length > 0)
              {
                bool bFirstLoop = true;
                StringBuilder sb = new StringBuilder();
                foreach (var infoDB in info.SCHLAGWOERTER)
                {
                  string sSchlagwort = infoDB.SCHLAGWORT;
                  if (string.IsNullOrWhiteSpace(sSchlagwort))
                    continue;

                  if (bFirstLoop)
                  {
                    sb.Append(sSchlagwort);
                    bFirstLoop = false;
                  }
                  else
                    sb.AppendFormat(", {0}", sSchlagwort);
                }
                kontoInfo.SCHLAGWOERTER = sb.ToString();
                kontoInfo.V_ID = info.SCHLAGWOERTER[0].ID_GRUPPE;
              }

              this._KontenInit.Add(kontoInfo);
            }
          }

          // The filter ignores case for description and keywords. The account number test is a
          // substring match on its digits, so "12" matches both 1200 and 4120.
          if (!string.IsNullOrEmpty(this.txtFilter1.Text))
          {
            if (_bNO_BeZeichnung)
              allKonten = this._KontenInit.Where(c => c.NR.ToString().Contains(this.txtFilter1.Text.ToUpper()) || c.SCHLAGWOERTER.ToUpper().Contains(this.txtFilter1.Text.ToUpper())).ToList();
            else
              allKonten = this._KontenInit.Where(c => (c as SachKontoInfoViewAll).BEZEICHNUNG.ToUpper().Contains(this.txtFilter1.Text.ToUpper()) || c.NR.ToString().Contains(this.txtFilter1.Text.ToUpper()) || c.SCHLAGWOERTER.ToUpper().Contains(this.txtFilter1.Text.ToUpper())).ToList();
          }
          else
            allKonten = this._KontenInit;

          // Konten die eine Kontonummer mit dem Filtertext besitzen
          var filterResult = new List<SachKontoInfoViewBase>();
          // Sub-account search: an account the filter above did not match is still listed if one
          // of its sub-accounts matches by description or number, and the inner loop stops at the
          // first match that adds it. With an empty filter, allKonten is the _KontenInit list
          // itself, so every account is already found and none is added twice.
          foreach (SachKontoInfoViewBase item in _KontenInit)
          {
            // Unterkontensuche
            foreach (UKNRInfo uknr in item.Unterkonten)
            {
              if (uknr.BEZEICHNUNG.ToUpper().Contains(this.txtFilter1.Text.ToUpper()) || uknr.UKNR.ToString().Contains( this.txtFilter1.Text.ToUpper()))
              {
                // Unterkonto in allKonten gefunden
                // Wenn nicht in allKonten dann merken
                var found = allKonten.Find(c =>  c.NR == item.NR);
                if (found == null)
                {
                  filterResult.Add(item);
                  break;
                }
              }
            }
          }

          // Accounts added only through sub-account matches would otherwise sit at the end of the
          // list, so the merged list is re-sorted by number; without such matches the load order
          // is kept.
          if (filterResult.Count > 0)
          {
            allKonten.AddRange(filterResult.ToArray());
            allKonten = allKonten.OrderBy(o => o.NR).ToList();
          }

          // Adds each item cast to the same view type it was built as in the loop above.
          foreach (var konto in allKonten)
          {
            if (this._bNO_BeZeichnung)
              bindingSource1.Add(konto as SachKontoInfoViewBase);
            else
              bindingSource1.Add(konto as SachKontoInfoViewAll);
          }

          // Preselects the first row; ActiveRow is moved only if the grid already had an active
          // row.
          if (this.ultraGrid1.Rows.Count > 0)
          {
            this.ultraGrid1.Selected.Rows.Clear();
            if(this.ultraGrid1.ActiveRow != null)
              this.ultraGrid1.ActiveRow = this.ultraGrid1.Rows[0];
            this.ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[0]);
          }

          // With no rows, the apply button is disabled and the generic title shown; otherwise the
          // sub-account list and the title follow the preselected first row.
          if (allKonten.Count() == 0)
          {
            EnableApplyButton(false);
            this.Text = "Konto auswählen";
          }
          else
          {
            EnableApplyButton(true);
            ISachKontoInfoViewBase sktoInfo = (ISachKontoInfoViewBase)this.ultraGrid1.Selected.Rows[0].ListObject;
            ctrlUKNr1.RefreshView(sktoInfo.NR);
            EnableApplyButton(true);
            this.Text = string.Format("{0} - {1}", sktoInfo.NR, ((SachKontoInfoViewAll)sktoInfo).BEZEICHNUNG);
          }
        }

      }
    }
#endregion

    #region Buttons
    /// <summary>
    /// Each change to the filter text reruns the full load and filter, then selects the first row
    /// again.
    /// </summary>
    private void ultraTextEditor1_TextChanged(object sender, EventArgs e)
    {
      RefreshView();
      if (this.ultraGrid1.Rows.Count > 0)
      {
        this.ultraGrid1.Selected.Rows.Clear();
        this.ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[0]);
        if(this.ultraGrid1.ActiveRow != null)
          this.ultraGrid1.ActiveRow = this.ultraGrid1.Selected.Rows[0];
      }
    }

    /// <summary>
    /// GetSelectedValues sets the result fields and closes the dialog with OK.
    /// </summary>
    private void btnApply_Click(object sender, EventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        GetSelectedValues();
      }
    }

    /// <summary>
    /// Relies on _ExternFibu, which only the UniDoc constructors set; the UniCube Init hides this
    /// button.
    /// </summary>
    private void btnAddSachkonto_Click(object sender, EventArgs e)
    {
      AddKonto kontoDlg = new AddKonto(this._SKTOLEN);
      if (kontoDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        Dralalio.UACommonUD.Konten.CSachkonto sk = new Dralalio.UACommonUD.Konten.CSachkonto();
        sk.BetriebsNr = this._nBetriebNr;
        sk.Fibu = this._nFibu;
        sk.Kanzlei = this._nKanzleiNr;
        sk.MandNr = this._nMandantNr;
        sk.Nr = kontoDlg.KontoNummer;
        sk.StrBeschreibung = kontoDlg.Beschreibung.Trim();
        sk.KST = "";
        sk.KTR = "";
        // Konten.Add returns -1 when the account already exists. Otherwise the new account is
        // exported on its own where the backend supports that, and the list is reloaded.
        if (_ExternFibu.Konten.Add(sk) == -1)
          MessageBox.Show(this, "Dieses Konto ist bereits vorhanden.","Konto",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
        {
          if (_ExternFibu.CanExportSingleSK)
          {
            _ExternFibu.ExportSingle(sk);
          }
          RefreshView();
        }

        if (this.ultraGrid1.Rows.Count > 0)
        {
          btnDeleteSachkonto.Enabled = true;
          btnEditSachkonto.Enabled = true;
        }
      }
      // Reapplies captions, widths and hidden columns whether or not an account was added.
      this.PrePareColumns();
    }

    private void btnEditSachkonto_Click(object sender, EventArgs e)
    {
      AddKonto kontoDlg = new AddKonto(this._SKTOLEN);
      kontoDlg.EditMode = false;
      // The dialog is prefilled from the first selected row; with nothing selected, the handler
      // returns before showing it.
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        kontoDlg.Beschreibung = ((object)this.ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value).ToString();
        kontoDlg.KontoNummer = Convert.ToInt64(((object)this.ultraGrid1.Selected.Rows[0].Cells["NR"].Value).ToString());
      }
      else
        return;

      if (kontoDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // The account to change is fetched by the number the dialog returns, and only its
        // description is updated. Edit returning 0 counts as success, and only then is the account
        // exported and the list reloaded.
        Dralalio.UACommonUD.Konten.CSachkonto sk = this._ExternFibu.Konten.GetSachkonto(kontoDlg.KontoNummer);
        sk.StrBeschreibung = kontoDlg.Beschreibung.Trim();
        if (_ExternFibu.Konten.Edit(sk, false) == 0)
        {
          // Konten gegebenfalls exportieren
          if (_ExternFibu.CanExportSingleSK && _ExternFibu.SupportStammImportV3)
          {
            // Durch den bearbeiteten Eintrag alle Konten exportieren un den Eintrag abändern
            _ExternFibu.ExportSingle(sk);
          }
          RefreshView();
        }
      }
    }

    private void btnDeleteSachkonto_Click(object sender, EventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        // Counts the accounts whose Delete call returned false; the list is reloaded only when
        // this count stays 0. For example, three selected rows with one failure report 1 and leave
        // the grid unchanged.
        int nKontoFailedCounter = 0;
        DialogResult dr = MessageBox.Show("Soll das Sachkonto gelöscht werden ?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (dr == DialogResult.Yes)
        {
          if (this.ultraGrid1.Selected.Rows.Count > 0)
          {
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(this._sConnectionString))
            {
              // Deletes every selected row in turn, each as a CSachkonto built from its number,
              // its description and the dialog's keys.
              foreach (Infragistics.Win.UltraWinGrid.UltraGridRow selRow in this.ultraGrid1.Selected.Rows)
              {
                string selKontoBezeichung = ((object)selRow.Cells["BEZEICHNUNG"].Value).ToString();
                long selKontoNr = Convert.ToInt64(((object)selRow.Cells["NR"].Value).ToString());
                Dralalio.UACommonUD.Konten.CSachkonto sk = new Dralalio.UACommonUD.Konten.CSachkonto();

                sk.Nr = selKontoNr;
                sk.StrBeschreibung = selKontoBezeichung;
                sk.MandNr = this._nMandantNr;
                sk.BetriebsNr = this._nBetriebNr;
                sk.Kanzlei = this._nKanzleiNr;
                sk.Fibu = this._nFibu;

                // With a debtor/creditor context, an account used in its Standardkontierung needs
                // a second confirmation; answering No skips that account without counting a
                // failure.
                if (_nDebKredNr != -1)
                {
                  // Standardkontierung vorhanden
                  if (_ExternFibu.Konten.CheckStandardKontierung(this._nDebKredNr, sk))
                  {
                    DialogResult dlgResult = MessageBox.Show(
                      string.Format("Standardkontierung vorhanden.\n\nMöchten Sie das Konto '{0} - {1}' trotzdem löschen ?",
                      selKontoNr.ToString(),
                      selKontoBezeichung), 
                      "Standardkontierung", 
                      MessageBoxButtons.YesNo, 
                      MessageBoxIcon.Asterisk
                      );
                    if(dlgResult == DialogResult.Yes)
                      if (!_ExternFibu.Konten.Delete(sk))
                        nKontoFailedCounter++;
                  }
                  else
                  {
                    if (!_ExternFibu.Konten.Delete(sk))
                      nKontoFailedCounter++;
                  }
                }
                else
                {
                  if (!_ExternFibu.Konten.Delete(sk))
                    nKontoFailedCounter++;
                }
              }
            }

            if (nKontoFailedCounter != 0)
              MessageBox.Show(string.Format("Es konnten {0} Sachkonten nicht gelöscht werden", nKontoFailedCounter.ToString()), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
              RefreshView();
            }
          }
        }
      }
      // Edit and delete are disabled once the list is empty, whatever the outcome above.
      if (this.ultraGrid1.Rows.Count == 0)
      {
        btnDeleteSachkonto.Enabled = false;
        btnEditSachkonto.Enabled = false;
      }
    }

    /// <summary>
    /// Imports accounts from the external fibu through _ExternFibu.ImportSK for its BUPeriode, then
    /// reloads the list; without a backend it does nothing.
    /// </summary>
    private void btnImportSachkonten_Click(object sender, EventArgs e)
    {
      bool bImportResult = true;

      if (_ExternFibu != null)
      {
        try
        {
          // The DatevConnect path is taken only when the system context marks DatevConnect as
          // active. Within it, the import runs only if the backend is a CCustomConnect; otherwise
          // no import call is made and bImportResult keeps its initial true.
          if (_SysContext != null && _SysContext.Data.DATEV_CONNECT_ISACTIVE)
          {
            UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu df = null;

            if (_ExternFibu is CCustomConnect)
            {
              df = (_ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;
              using(OdbcConnection srcConn = new OdbcConnection(this._SysContext.Data.DBContext.ConnStrUD))
              {
                srcConn.Open();

                // Clears the logged DatevConnect errors for this fibu, mandant and kanzlei first,
                // so the summary built after the import lists only errors from this run.
                DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SysContext.Data.Fibu, _nMandantNr, _nKanzleiNr, srcConn);


                // The import runs inside the busy dialog. An exception there is shown in its own
                // message, and bImportResult then keeps its previous value.
                BusyIndicator.ShowDlgFuzzyWait(new System.Action(() =>
                {
                  try
                  {
                    bImportResult = _ExternFibu.ImportSK(this._ExternFibu.BUPeriode);
                  }
                  catch(Exception ex)
                  {
                    MessageBox.Show("Beim Importieren der Sachkonten trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  }
                }), "Sachkonten importieren...");

                // Fehlerausgabe
                string strErrorSummary = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_SK, (int)_SysContext.Data.Fibu, _nMandantNr, _nKanzleiNr, srcConn);
                // A non-empty summary means some accounts failed to import; it is shown as the
                // detail text of a resizable message box.
                if(!string.IsNullOrWhiteSpace(strErrorSummary))
                  common_cs.GUIControls.DetailMessageBox.ShowSizable("Beim Importieren der Sachkonten traten Fehler auf.\nEinige Sachkonten konnten nicht importiert werden.", "DATEVconnect Import Sachkonten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, strErrorSummary);
              }
            }
          }
          else
          {
            // normale Fibu
            bImportResult = _ExternFibu.ImportSK(this._ExternFibu.BUPeriode);
          }
          

          // On failure, a CCustomConnect backend supplies its own last error text, while other
          // backends get a generic message.
          if (!bImportResult)
          {
            if (_ExternFibu as CCustomConnect == null)
            {
              MessageBox.Show("Fehler beim Kontenimport.", "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
              MessageBox.Show((_ExternFibu as CCustomConnect).LastErrorMessage, "Kontenimport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
          }
          else
          {

            RefreshView();
            if (this.ultraGrid1.Rows.Count > 0)
            {
              btnEditSachkonto.Enabled = true;
              btnDeleteSachkonto.Enabled = true;
            }
          }
        }
        catch(Exception expt)
        {
          MessageBox.Show("Beim Importieren der Sachkonten trat ein unerwarteter Fehler auf:\n\n" + expt.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        // Column setup is reapplied after every import attempt, successful or not.
        this.PrePareColumns();
      }
    }
    #endregion

    /// <summary>
    /// Unlike GetSelectedValues, this returns only the account; UKNr keeps whatever value it
    /// already had.
    /// </summary>
    private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        _strBeschreibung = ((object)this.ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value).ToString();
        _nNr = Convert.ToInt64(((object)this.ultraGrid1.Selected.Rows[0].Cells["Nr"].Value).ToString());
        this.DialogResult = DialogResult.OK;
      }
    }

    private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
    {
      
    }

    /// <summary>
    /// Keyboard routing while the grid has focus: Tab goes to the sub-account control when
    /// sub-accounts are enabled, otherwise to the add button, and Shift+Tab returns to the filter
    /// box. Both keys are consumed by returning true.
    /// </summary>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
    {
      if (this.ultraGrid1.Focused)
      {
        if (keyData == Keys.Tab)
        {
          if (this._bEnableUnterkonten)
          {
            ctrlUKNr1.FocusNextActive();
          }
          else
          {
            btnAddSachkonto.Focus();
          }

          return true;
        }
        if (keyData == (Keys.Shift | Keys.Tab))
        {
          this.txtFilter1.Focus();
          return true;
        }
        else if (keyData == Keys.Return)
        {
          // Return closes with OK even when no row is selected, and Nr then keeps its previous
          // value; the key afterwards falls through to the base handler below.
          GetSelectedValues();
          this.DialogResult = DialogResult.OK;
        }
        else if (keyData == Keys.Escape)
        {
          this.DialogResult = DialogResult.Cancel;
        }
        else
          return base.ProcessCmdKey(ref msg, keyData);
      }
      // Escape cancels the dialog from any control, not only from the grid.
      if (keyData == Keys.Escape)
      {
        this.DialogResult = DialogResult.Cancel;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Copies the number and description of the first selected row into the result fields. When the
    /// sub-account panel is enabled, visible and has a selection, UKNr and the description come
    /// from the chosen sub-account instead; otherwise UKNr is left unchanged. With no row selected
    /// it does nothing, and the dialog does not close.
    /// </summary>
    void GetSelectedValues()
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        this._strBeschreibung = ((object)this.ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value).ToString();
        this._nNr = Convert.ToInt64(((object)this.ultraGrid1.Selected.Rows[0].Cells["NR"].Value).ToString());

        if (_bEnableUnterkonten && ctrlUKNr1.Visible && ctrlUKNr1.SelectedUKNrInfo != null)
        {
          this.UKNr = ctrlUKNr1.SelectedUKNrInfo.UKNR;
          this._strBeschreibung = ctrlUKNr1.SelectedUKNrInfo.BEZEICHNUNG;
        }

        this.DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// Cancelling both edit-mode actions keeps every cell read-only, so clicks only select rows.
    /// </summary>
    private void ultraGrid1_BeforePerformAction(object sender, BeforeUltraGridPerformActionEventArgs e)
    {
      if (e.UltraGridAction == UltraGridAction.ExitEditMode || e.UltraGridAction == UltraGridAction.EnterEditMode)
        e.Cancel = true;
    }

    /// <summary>
    /// The help section string is split at ';', and its first and second parts are passed to
    /// getHelpFromHelpFile around the fixed key KONTEN_NG, so the string must contain at least one
    /// ';'.
    /// </summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {
      UniarchModul uaModul = _bUCModus ? UniarchModul.UniCube: UniarchModul.UniDoc;
      string strHelpLink = common_cs.CHelpers.GetHelpSection(uaModul, this._OEM, this._enmFibu);
      string[] linkParts = strHelpLink.Split(';');
      common_cs.CHelpers.getHelpFromHelpFile(linkParts[0], "KONTEN_NG", this, linkParts[1], _sUnidesIniPath);
    }

    /// <summary>
    /// In the filter box, Escape cancels and Return takes the first selected row; with no row
    /// selected the dialog stays open.
    /// </summary>
    private void txtFilter1_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Escape)
      {
        this.DialogResult = DialogResult.Cancel;
      }
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        GetSelectedValues();
        if (this.ultraGrid1.Selected.Rows.Count > 0)
          this.DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// Opens keyword maintenance for the selected account. Keywords are linked through the
    /// account's V_ID, which is created on first use and cleared when the last keyword is removed,
    /// and the list is reloaded afterwards so the keyword column shows the changes.
    /// </summary>
    private void ubtnSchlagwoerter_Click(object sender, EventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count > 0)
      {
        string strSelectedConto = ((object)this.ultraGrid1.Selected.Rows[0].Cells["V_ID"].Value).ToString();
        string strSelectedContoName = ((object)this.ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value).ToString();
        Int64 nkontoNr = Convert.ToInt64(((object)this.ultraGrid1.Selected.Rows[0].Cells["NR"].Value).ToString());
        
        SachKontoInfo info = new SachKontoInfo();
        info.BETRIEBNR = this._nBetriebNr;
        info.BEZEICHNUNG = strSelectedContoName;
        info.FIBU = this._nFibu;
        info.KANZLEI = this._nKanzleiNr;
        info.MANDNR = this._nMandantNr;
        info.NR = nkontoNr;

        using (OdbcConnection conn = new OdbcConnection(this._sConnectionString))
        {
          const string strV_IDError = "Der Wert der Spalte V_ID in der KONTEN-Tabelle konnte nicht aktualisiert werden. {0}{1}";
          const string strMessageTitlse = "Fehler in Schlagwörterverwaltung";
          conn.Open();

          string strV_ID = "";
          // With no V_ID yet, a new GUID in "N" form (32 upper-case hex digits without hyphens) is
          // stored for the account. If storing fails, the handler returns before opening the
          // keyword dialog and without reloading.
          if (string.IsNullOrWhiteSpace(strSelectedConto))
          {
            // neu
            strV_ID = Guid.NewGuid().ToString("N").ToUpper();
            UAManagement.BoolResult setResult = UAManagement.Fibu.SachKonto.SetV_ID(info, strV_ID, conn);
            if(setResult.Error != null)
            {
              MessageBox.Show(
                string.Format(strV_IDError, Environment.NewLine, setResult.Error.ErrorMsg),
                strMessageTitlse);
              return;
            }
          }
          else
            strV_ID = strSelectedConto;

          DlgSysSchlagwoerter sdlg = new DlgSysSchlagwoerter(strV_ID, this._sConnectionString, null);
          sdlg.ShowDialog();
          // A V_ID is cleared when no keywords remain only if it existed before the dialog opened;
          // one created just now stays set even if the dialog added no keywords.
          if (!string.IsNullOrWhiteSpace(strSelectedConto) && sdlg.SW_Count == 0)
          {
            // gibt keine SW mehr -> V_ID auf leer
            UAManagement.BoolResult setResult = UAManagement.Fibu.SachKonto.SetV_ID(info, null, conn);
            if (setResult.Error != null)
            {
              MessageBox.Show(
                string.Format(strV_IDError, Environment.NewLine, setResult.Error.ErrorMsg),
                strMessageTitlse);
            }
          }
        }
        RefreshView();
      }
    }

    private void btnUnterkonten_Click(object sender, EventArgs e)
    {
    }

    private void ultraGrid1_AfterRowFilterChanged(object sender, Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventArgs e)
    {
      
    }

    private void ultraGrid1_Click(object sender, EventArgs e)
    {
    }

    private void ultraGrid1_AfterRowActivate(object sender, EventArgs e)
    {
    }

    private void ultraGrid1_MouseUp(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Refreshes the sub-account control for the single selected account. Only result.Error of the
    /// query is checked, and with an error or with more than one selected row nothing changes.
    /// </summary>
    private void ShowUnterkontenFromSelectedRow()
    {
      if (this.ultraGrid1.Selected.Rows.Count == 1)
      {
        Int64 nKontoNr = Convert.ToInt64(((object)this.ultraGrid1.Selected.Rows[0].Cells["NR"].Value).ToString());

        using (OdbcConnection conn = new OdbcConnection(this._sConnectionString))
        {
          UKNRInfos result = UKNR.GetBySachkonto(this._nMandantNr, this._nKanzleiNr, this._nBetriebNr, this._nFibu, nKontoNr, conn);
          if (result.Error == null)
          {
            ctrlUKNr1.RefreshView(nKontoNr);
          }
        }
      }
      else
      {
        //no single selection
      }
    }

    private void EnableApplyButton(bool bEnable)
    {
      this.btnApplySachkonto.Enabled = bEnable;
    }

    /// <summary>
    /// Exactly one selected row drives the sub-account list, the apply button and the title; zero
    /// or several rows reset the title, empty the sub-account view and disable apply.
    /// </summary>
    private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      if (this.ultraGrid1.Selected.Rows.Count == 1)
      {
        ISachKontoInfoViewBase sktoInfo = (ISachKontoInfoViewBase)this.ultraGrid1.Selected.Rows[0].ListObject;
        ctrlUKNr1.RefreshView(sktoInfo.NR);
        EnableApplyButton(true);
        this.Text = string.Format("{0} - {1}", sktoInfo.NR, ((SachKontoInfoViewAll)sktoInfo).BEZEICHNUNG);
      }
      else
      {
        this.Text = "Konto auswählen";
        ctrlUKNr1.RefreshView(-1);
        EnableApplyButton(false); // mehr wie eine Zeile selektiert
      }
    }

    /// <summary>
    /// Hit-tests the click position; only a click on a data cell clears the sub-account selection
    /// and sets the account title, so clicks on headers or empty space change nothing.
    /// </summary>
    private void ultraGrid1_MouseClick(object sender, MouseEventArgs e)
    {
      System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);
      UIElement element = ((UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(p);
      UltraGridCell c = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
      if (c != null)
      {
        SachKontoInfoViewAll info = (SachKontoInfoViewAll)c.Row.ListObject;
        ctrlUKNr1.ClearSelected();
        this.Text = string.Format("{0} - {1}", info.NR, info.BEZEICHNUNG);
      }
    }
  }
  #endregion
}
