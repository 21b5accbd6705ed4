/*
 * Shows the accounting journal for the current stack as two Infragistics grids: a main grid of
 * booking rows and, below it, a split grid of split rows. LoadData asks the stack manager for the
 * current stack, fills a typed DsJournalAdd through two ODBC queries in GetJournalDataSet, binds
 * the result and then applies the saved column profile. UpdateRowByDocID refreshes one document's
 * main row and its split rows inside the same dataset without reloading the stack. A toolbar
 * offers a report preview, built from the rows visible in the main grid, and a CSV export of that
 * grid. Most grid events are forwarded to the base class, and column moves or resizes in either
 * grid save the column profile. Start must run before LoadData so the split grid already has a
 * bound schema.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

using Dralalio.DB;
using Dralalio.Common;

using UAManagement;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Control für das UD-Journal aus der Datenbank mit Anzeige der Journaldaten und der Unterschriften sowie den entsprechenden Berichten
    /// Die Berichte sind per Usercontrol realisiert und werden mit einem rdlc-Resource gebunden. Die Berichte befinden sich in dieser Dll. 
    /// </summary>
    public class UDJournalAdataCtrl : UDJournalBaseCtrl 
    {
        #region private fields
        /// <summary>
        /// Main journal grid with one row per document; it is rebound to _AddDs.MainAdata on every
        /// load and is what the report and export read from.
        /// </summary>
        private UltraGrid _ugMain;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Lower grid of the split container that shows SplitAdata rows; it is bound to a DataView,
        /// not to the dataset directly.
        /// </summary>
        private UltraGrid _ugSplit;
        /// <summary>
        /// Design-time binding to the MainAdata member of DsJournalAdd, which gives the designer
        /// its column layout; at runtime SetDataBinding replaces it.
        /// </summary>
        private System.Windows.Forms.BindingSource mainBindingSource;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmiEdit;
        private UltraToolbarsManager ultraToolbarsManager1;
        private UltraToolbarsDockArea _UDJournalAdataCtrl_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _UDJournalAdataCtrl_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _UDJournalAdataCtrl_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.ToolStripMenuItem auswahlInAndereSpalteVerschiebenToolStripMenuItem;
        /// <summary>
        /// Holds the components created with this container (binding source, context menu, toolbars
        /// manager) so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region ctor
        /// <summary>
        /// Der Konstruktor 
        /// </summary>
        public UDJournalAdataCtrl():base()
        {
            // The font is set after InitializeComponent so it overrides whatever font the designer
            // assigned to the control.
            InitializeComponent(); 
            //die Grafische Benutzeroberfläche muss im folgenden andere Schriftarten bekommen:
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            
            //alles andere wird in Start() gemacht


        }
        #endregion

        #region private/ protected properties


        #endregion

        #region overrides
        /// <summary>
        /// die Literal-Splitliste, Klasse überschreibt das entsprechende Feld 
        /// </summary>
        public override DataTable SplitData
        {
            get
            {
                // Returns null until a dataset has been loaded, so callers such as LoadData must
                // check for null before building a view on it.
                if (_AddDs != null)
                    return _AddDs.SplitAdata;
                else
                    return null;
            }
        }
        /// <summary>
        /// das Hauptgrid, ersetzt das abstrakte Feld
        /// </summary>
        public override UltraGrid MainGrid
        {
            get
            {
                return _ugMain;
            }
        }

        /// <summary>
        /// das Gridd über den Stapelsplits aus der Dokumentenliste
        /// </summary>
        public override UltraGrid SplitGrid
        {
            get
            {
                return _ugSplit;
            }
        }
        #endregion


        #region event handling

        /// <summary>
        /// Forwards to the shared row initialisation in the base class; the other _ugMain handlers
        /// below forward in the same way.
        /// </summary>
        protected void _ugMain_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            this.Main_InitializeRow(sender, e);
        }

        /// <summary>
        /// aktiviert eine andere Zeile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugMain_AfterRowActivate(object sender, EventArgs e)
        {
            this.Main_AfterRowActivate(sender, e);
        }

        /// <summary>
        /// tritt bei doppelklick auf eine Zeile im Journalhauptgrid auf dann soll der detailteil zum dokument gewechselt werden 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugMain_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            this.Main_DoubleClickRow(sender, e);
        }

        /// <summary>
        /// speichern der neuen Reihenfolge in der  Datenbank-Einstellung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugMain_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            // Any column move in the main grid is written straight to the stored column profile,
            // so the order survives the next LoadData.
            SaveColumnProfile();
        }

        /// <summary>
        /// breiten geändert, speichern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugMain_AfterRowLayoutItemResized(object sender, AfterRowLayoutItemResizedEventArgs e)
        {
            SaveColumnProfile();
        }


        /// <summary>
        ///  die hochgeklappte Zeile wurde vom benutzer neu geordnet, speichern und darin anzeigen 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugSplit_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            // The split grid saves into the same profile call as the main grid, so a change in
            // either grid stores both layouts through SaveColumnProfile.
            SaveColumnProfile();
        }


        /// <summary>
        /// breite im hochgeklappt Teil wurde geändert , speichern 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ugSplit_AfterRowLayoutItemResized(object sender, AfterRowLayoutItemResizedEventArgs e)
        {
            SaveColumnProfile();
        }


        protected void _ugMain_KeyDown(object sender, KeyEventArgs e)
        {
            this.Main_KeyDown(sender, e);
        }

        protected void tsmiEdit_Click(object sender, EventArgs e)
        {
            this.Edit_Click(sender, e);
        }


        protected void UDJournalCtrl_Load(object sender, EventArgs e)
        {

        }

        protected void _ugMain_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.Main_InitializeLayout(sender, e);
        }

        #endregion


        #region public methods

        /// <summary>
        /// muss nach dem 'Anmelden überschrieben werden, vgl. auch Designereigenschaft verwendung ist in der UDJournalControlle SaveControler() zu sehen
        /// für das entfernen
        /// </summary>
        protected override void Start()
        {
            // The base start-up runs first; then the split grid is bound to the DefaultView of a
            // new, empty SplitAdata table so its band and columns exist before any data is loaded.
            base.Start();
            DsJournalAdd.SplitAdataDataTable tmp1 = new DsJournalAdd.SplitAdataDataTable();
            SplitGrid.DataSource = tmp1.DefaultView;

        }


        /// <summary>
        /// Die Lademethode, da das Grid nicht wirklich gebunden wird, muss man aufpassen das die Des
        /// Datenbinding im Grid  wird nicht dirch referenzieren verändert, 
        /// </summary>
        public override void LoadData()
        {
            // The wait cursor is reset only at the end of the method, after binding, profile
            // loading and bold marking have finished.
            this.Cursor = Cursors.WaitCursor;
            // The designer creates the split container hidden, so both grids become visible only
            // on the first call of this method.
            if (!splitContainer1.Visible)
                splitContainer1.Visible = true;
            //zuerst das Literal-Split
            if (SplitData != null)
            {
                _ugSplit.BeginUpdate();
                // The view shows only split rows whose HEFT_ID is the literal 'Keine', newest ID
                // first; it is built from SplitData, which at this point still reads the dataset
                // from the previous load, or returns null on the first load.
                DataView dv = new DataView(this.SplitData, "HEFT_ID = 'Keine'", "ID DESC", DataViewRowState.CurrentRows);
                _ugSplit.DataSource = dv;
                _ugSplit.EndUpdate();
            }

            //jetzt die Hauptdaten für alle dokumente des 1. Stapels:
            bool bLoadEmpty = false;
            // Each missing link (no stack manager, no current stack, no dataset) falls through to
            // the empty binding below, so the grid never keeps rows from a stack that is no longer
            // current.
            if (_StackManager != null)
            {
                CStack currentStack = _StackManager.GetCurrentStack();
                if (currentStack != null)
                {
                    _AddDs = GetJournalDataSet(currentStack.Guid);
                    if (_AddDs != null)
                    {
                        // Numbers the rows 1, 2, 3 … in the order the query returned them
                        // (MAPPEN_POS, MAPPEN_ID, HEFT_POS), which gives the narrow "R" column a
                        // fixed sequence even after the user re-sorts.
                        int i = 1;
                        foreach (DsJournalAdd.MainAdataRow row in this._AddDs.MainAdata.Rows)
                        {
                            row.Reihenfolge = i;
                            i++;
                        }
                        // Binding to the dataset with the table name as data member keeps the band
                        // key "MainAdata" that the designer columns were defined for.
                        _ugMain.SetDataBinding(_AddDs, this._AddDs.MainAdata.TableName);
                    }
                    else
                        bLoadEmpty = true;
                }
                else
                    bLoadEmpty = true;
            }
            else
                bLoadEmpty = true;
            // An empty DsJournalAdd still carries the full schema, so the grid keeps its columns
            // and only shows no rows.
            if (bLoadEmpty)
            {
                DsJournalAdd emptyDs = new DsJournalAdd();
                _ugMain.SetDataBinding(emptyDs, emptyDs.MainAdata.TableName);
            }
            // Runs after the binding so the stored order and widths are applied to the columns of
            // the dataset that was just bound.
            LoadColumnProfile();

            // Restores the bold marking for the document named in the last stored change
            // arguments, because rebinding created new grid rows.
            if (_oldAOChengedArgs != null && !string.IsNullOrEmpty(_oldAOChengedArgs.DocUID))
                setBold(_oldAOChengedArgs.DocUID);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// liest eine Hauptzeile für das gewünschte Dokument neu ein und ersetzt die alteso als wenn die Journaldaten
        /// neu aus der Datenbank geladen worden wären, 
        /// die Methode setzt vorraus das UDJournalCtrl existiert und eine Signaturverifikation durchgeführt werden soll 
        /// </summary>
        /// <param name="DocID2Update">die Guid des Dokumentes für das verifiziert wurde</param>
        public override void UpdateRowByDocID(string DocID2Update)
        {
            // Null or empty IDs are ignored, as is any ID that is not found as a main row in the
            // loaded dataset.
            if (string.IsNullOrEmpty(DocID2Update))
                return;

            bool bError = false;

            // FindByHEFT_ID is the typed-dataset lookup by primary key, so at most one main row
            // matches a document ID.
            if (_AddDs != null && _AddDs.MainAdata.Rows.Count > 0)
            {
                DsJournalAdd.MainAdataRow newMainRow = _AddDs.MainAdata.FindByHEFT_ID(DocID2Update);
                if (newMainRow != null)
                {
                    DsJournalAdd tmpDs = new DsJournalAdd();
                    if (_StackManager != null)
                    {
                        CCapUDDocument udDoc = _StackManager.GetDocumentFromID(DocID2Update);
                        if (udDoc != null)
                        {
                            UDDocIndex docIdx = new UDDocIndex(udDoc.SystemContext);
                            docIdx.LoadFromDB(udDoc.SystemContext, udDoc.Guid);

                            System.DateTime nullDate = new DateTime(1900, 1, 1);
                            try
                            {
                                // The existing row is updated in place through the ref parameter,
                                // from the document and the index loaded from the database just
                                // above, so the grid row stays the same object and keeps its
                                // position.
                                CJournalAdataDS.SetMainRow(udDoc, docIdx, ref newMainRow);

                                //Eigentlich muss auch die neu ermittelte Splitrow-Liste ausgetauscht werden 
                                if (_AddDs.SplitAdata != null) //schaue nach zeilen  und lösche alle Zeilen mit der Doc-ID
                                {
                                    // Removes every split row of this document before the fresh
                                    // split rows from the document index are added, so a document
                                    // whose split count shrank from 3 to 2 ends up with exactly 2
                                    // rows.
                                    DsJournalAdd.SplitAdataRow[] removeSplitrows = _AddDs.SplitAdata.Select(String.Format("HEFT_ID = '{0}'", DocID2Update)) as DsJournalAdd.SplitAdataRow[];
                                    if (removeSplitrows != null && removeSplitrows.Length > 0)
                                    {
                                        foreach (var separatorRow in removeSplitrows)
                                        {
                                            _AddDs.SplitAdata.Rows.Remove(separatorRow);
                                        }
                                    }

                                    // Each SYS_BU_SPLIT row of the index becomes one new
                                    // SplitAdata row tagged with the document's Guid.
                                    foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in docIdx.Sys_bu_SplitDataTable.Rows)
                                    {
                                        DsJournalAdd.SplitAdataRow newSplitRow = _AddDs.SplitAdata.NewSplitAdataRow();
                                        CJournalAdataDS.SetSplitRow(udDoc.Guid, row, ref newSplitRow);
                                        _AddDs.SplitAdata.AddSplitAdataRow(newSplitRow);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception during the refresh is not rethrown; it only marks
                                // the row for removal below.
                                bError = true;
                            }
                        }
                        else
                            bError = true;
                    }
                    else
                        bError = true;
                    // On failure the document is dropped from the journal rather than left
                    // half-updated: its main row and all of its split rows are removed from the
                    // dataset.
                    if (bError)
                    {
                        // This branch is reached only when _StackManager is null; the whole main
                        // grid is then rebound to an empty dataset.
                        if (_StackManager == null)
                        {
                            DsJournalAdd emptyDs = new DsJournalAdd();
                            _ugMain.SetDataBinding(emptyDs, emptyDs.MainAdata.TableName);
                        }
                        else
                        {
                            _AddDs.MainAdata.Rows.Remove(newMainRow);
                            DsJournalAdd.SplitAdataRow[] removeSplitrows = _AddDs.SplitAdata.Select(String.Format("HEFT_ID = '{0}'", DocID2Update)) as DsJournalAdd.SplitAdataRow[];
                            if (removeSplitrows != null && removeSplitrows.Length > 0)
                            {
                                foreach (var separatorRow in removeSplitrows)
                                {
                                    _AddDs.SplitAdata.Rows.Remove(separatorRow);
                                }
                            }

                        }
                    }
                }
            }
        }


        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // The keys match the ButtonTool keys "Bericht" and "ExcelExport" created in
            // InitializeComponent; any other key does nothing.
            switch (e.Tool.Key)
            {
                case "Bericht":
                    this.DoReprtMainEntrys();
                    break;
                case "ExcelExport":
                    // A MandantNr of -1 is treated as "no mandant selected" and only shows a
                    // warning.
                    if (base.Context.MandantContext.Data.MandantNr != -1)
                    {
                        // The export right is checked per user before any file dialog or export
                        // runs.
                        if (!this.Context.UserContext.Data.CanExport)
                        {
                            MessageBox.Show("Der aktuelle Benutzer besitzt keine Berechtigungen zum Exportieren!",
                                        "Export",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                            return;
                        }


                        CExportUltraGridCSV export = new CExportUltraGridCSV();
                        // Exports _ugMain as it is currently displayed, starting from the path of
                        // the last successful export.
                        StringResult exportResult = export.ExportUltraGrid(this._ugMain, this.Context.MandantContext.Data.MandantNr, this.Context.UserContext.Data.LastJournalExportPath);
                        // A non-empty result is taken as the path that was written and is stored
                        // as the new default; an empty result with the error text "NO_PATH" shows
                        // no message, and any other error text is shown to the user.
                        if (!string.IsNullOrEmpty(exportResult.Result))
                        {
                            this.Context.UserContext.Data.LastJournalExportPath = exportResult.Result;
                            MessageBox.Show("Das Journal wurde erfolgreich exportiert!",
                                        "Export",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        }
                        else if (exportResult.Error.ErrorMsg != "NO_PATH")
                        {
                            MessageBox.Show("Fehler beim Export des Journals:\n\n" + exportResult.Error.ErrorMsg.ToString(),
                                        "Export",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Bitte erst einen Mandanten auswählen!",
                                        "Export",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                    break;
            }
        }
        protected override void DoReprtMainEntrys()
        {
            // Without a loaded dataset there is nothing to report, so no dialog opens.
            if (_AddDs == null)
                return; 

            // The title combines the mandant's description and number, for example
            // "Buchungsübersicht für Mandant X (12)".
            string title = String.Format("Buchungsübersicht für Mandant {0} ({1})",
                                            base.Context.MandantContext.Data.BESCHR,
                                            base.Context.MandantContext.Data.MandantNr);
            // The report definition is loaded as an embedded rdlc resource under this fully
            // qualified name, so renaming or moving the rdlc file breaks the report.
            Reports.rvt1 nreport = new Reports.rvt1("ReportMainAdata",
                                                    "Dralalio.UACommonUD.Reports.ReportMainAdata.rdlc",
                                                    title,
                                                    null,
                                                    true);
          
            DsJournalAdd.ReportMainAdataDataTable rmaTable = new DsJournalAdd.ReportMainAdataDataTable();

            UltraGridLayout curLayout = null;
            // When the grid is grouped, its top-level Rows are group rows rather than data rows;
            // the layout is cloned, grouping is cleared so Rows lists the data rows, and the clone
            // is loaded back after the report table is filled.
            if (_ugMain.Rows.IsGroupByRows)
            {
                curLayout = _ugMain.DisplayLayout.Clone(PropertyCategories.All);
                _ugMain.DisplayLayout.ClearGroupByColumns();
                _ugMain.Refresh();
            }
            //jede Zeile schauen ob sie ausgefiltert ist , da sonst der rsprüngliche filter aufgehoben wird und das zum unnötigen Update der Daten führt:
            for (int i = 0; i < _ugMain.Rows.Count; i++)
            {
                // Skipping filtered-out rows and the filter row makes the report contain exactly
                // the rows the user sees, without touching the grid's filter.
                if (!_ugMain.Rows[i].IsFilteredOut && !_ugMain.Rows[i].IsFilterRow)
                {
                    // Each grid row's ListObject is a DataRowView over a MainAdata row; rows that
                    // do not cast are skipped.
                    DsJournalAdd.MainAdataRow tmpDr = ((_ugMain.Rows[i].ListObject as System.Data.DataRowView).Row) as DsJournalAdd.MainAdataRow;
                    if (tmpDr != null)
                    {
                        DsJournalAdd.ReportMainAdataRow tmp2 = rmaTable.NewReportMainAdataRow();
                        if (!tmpDr.IsSANull()) tmp2.SA = tmpDr.SA;
                        if (!tmpDr.IsBKZNull()) tmp2.BKZ = tmpDr.BKZ;
                        if (!tmpDr.IsKontoNull()) tmp2.Konto = tmpDr.Konto;
                        tmp2.Brutto = tmpDr.Brutto; ;
                        if (!tmpDr.IsBelegdatumNull()) tmp2.Belegdatum = tmpDr.Belegdatum;
                        if (!tmpDr.Is_Eing_DatumNull()) tmp2.EingDatum = tmpDr._Eing_Datum;
                        tmp2.Beleg_2 = tmpDr._Beleg_2;
                        tmp2.Mw1 = tmpDr.Mw1;
                        tmp2.MwStBetrag1 = tmpDr._MwSt_Betrag_1;
                        tmp2.Mw2 = tmpDr.Mw2;
                        tmp2.MwStBetrag2 = tmpDr._MwSt_Betrag_2;
                        tmp2.Netto = tmpDr.Netto;
                        tmp2.WKZ = tmpDr.WKZ;
                        tmp2.ZKZ = tmpDr.ZKZ;
                        if (!tmpDr.IsGKontoNull()) tmp2.GKonto = tmpDr.GKonto;
                        tmp2.KST = tmpDr.KST;
                        tmp2.KTR = tmpDr.KTR;
                        tmp2.Buchungstext = tmpDr.Buchungstext;
                        tmp2.BKZ = tmpDr.BKZ;
                        tmp2.N_T = tmpDr._N_T;
                        if (!tmpDr.IsFälligkeitNull()) tmp2.Fälligkeit = tmpDr.Fälligkeit;
                        tmp2.SK_Percent = tmpDr._SK__;
                        tmp2.SK_Abzug = tmpDr._SK_Abzug;
                        tmp2.SK_T = tmpDr._SK_T;
                        if (!tmpDr.Is_SK_FristNull()) tmp2.SK_Frist = tmpDr._SK_Frist;
                        tmp2.RA = tmpDr.RA;
                        tmp2.Auftragsnummer = tmpDr.Auftragsnummer;
                        tmp2.BLZ = tmpDr.BLZ;
                        tmp2.Bankkonto = tmpDr.Bankkonto;
                        tmp2.Verwendungszweck = tmpDr.Verwendungszweck;
                        rmaTable.AddReportMainAdataRow(tmp2);
                    }
                }
            }
            // The report is bound to a separate ReportMainAdata table, so the report reads copies
            // and not the grid's bound rows.
            nreport.DsBindingSource.DataSource = rmaTable;

            // The grouping is restored before the modal dialog opens, so the grid is back in its
            // previous state while the report is displayed.
            if (curLayout != null)
            {
                _ugMain.DisplayLayout.Load(curLayout, PropertyCategories.All);
                _ugMain.Refresh();
            }
            nreport.ShowDialog();
        }

        /// <summary>
        /// liest die Journalmaindatensätze aus der Datenbank und fügt sie in ein Typisiertes Dataset zum binden im Grid.
        /// </summary>
        /// <param name="sStapelId"></param>
        /// <returns></returns>
        protected override DsJournalAdd GetJournalDataSet(string sStapelId)
        {
            // Always returns a dataset: empty when no stack manager or system context is
            // available, otherwise filled from the two queries below.
            DsJournalAdd ret = new DsJournalAdd();
            if (_StackManager == null || this._StackManager.SystemContext == null) return ret;
            #region SQL Statements
            // Selects the booking header fields of one stack; the single ? is filled positionally
            // with the stack ID, and the ORDER BY fixes the row order that LoadData later numbers.
            string strSql_Main = @"
select 
HEFT_STAT_ARC
,HEFT_ID
,HEFT_STAT_EXP_FIBU
,HEFT_STAT_EXP_DMS
,HEFT_STAT_GESP
,HEFT_READ_ONLY
,HEFT_SIGNAL_STATE         
,BELEGDATUM
,BRUTTO
,SH
,WKZ              
,NETTO              
,BELEGFELD1              
,KONTO
,UST_ID
,FAELLIGKEIT
,SL_BU
,GKONTO
,BUTEXT
,KOST1
,KOST2
,KOSTMENGE
,BELEGFELD2
,MWST
,BELEGART
,SA
,BKZ
,EING_DATUM
,MW1
,MWST_BETRAG_1
,MW2
,MWST_BETRAG_2
,KST
,KTR
,ZKZ
,N_T
,SK_PERCENT
,SK_SKONTOABZUG
,SK_T
,RA
,BLZ
,BANKKONTO
,VERWENDUNGSZWECK
,SK_FRIST
,AUFTR_NR_
from V_JOURNAL_BU_MAIN 
where V_JOURNAL_BU_MAIN.STAPEL_ID  = ?
order by  V_JOURNAL_BU_MAIN.MAPPEN_POS, V_JOURNAL_BU_MAIN.MAPPEN_ID, V_JOURNAL_BU_MAIN.HEFT_POS

";
            #endregion

            // The connection string comes from the system context reached through the StackManager
            // property.
            String connStr_UD = this.StackManager.SystemContext.Data.DBContext.ConnStrUD;
            try
            {
                // Both queries share one open connection; the first reader is disposed by its
                // using block before the second command runs.
                using (OdbcConnection conn = new OdbcConnection(connStr_UD))
                {
                    conn.Open();
                    //Main-Einträge
                    int iValue = 0;
                    double dblValue = 0.0;
                    long lValue;
                    using (OdbcCommand cmd = new OdbcCommand(strSql_Main, conn))
                    {
                        // ODBC binds parameters by position, so the empty name is irrelevant; only
                        // the order of the ? markers counts.
                        cmd.Parameters.AddWithValue("", sStapelId);
                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            // 1900-01-01 is treated like a missing date: a date column equal to it
                            // is left null in the row.
                            System.DateTime nullDate = new DateTime(1900, 1, 1);
                            while (dr.Read())
                            {
                                DsJournalAdd.MainAdataRow mainRow = ret.MainAdata.NewMainAdataRow();
                                {
                                    // Every numeric field is read as text and parsed; DBNull gives
                                    // an empty string, parsing fails and the field becomes 0 (or
                                    // 0.0).
                                    mainRow.Archiviert = Int32.TryParse(dr["HEFT_STAT_ARC"].ToString(), out iValue) ? iValue : 0;
                                    int gesperrt = 0;
                                    int dmsExport = 0, fibuExport = 0;
                                    int.TryParse(dr["HEFT_STAT_EXP_DMS"].ToString(), out dmsExport);
                                    int.TryParse(dr["HEFT_STAT_EXP_FIBU"].ToString(), out fibuExport);
                                    ExportingState exportState = ExportingState.NOT_EXPORTED;
                                    // Combines the two export flags into one value: FIBU=1 and
                                    // DMS=1 gives DMS_FIBU_EXPORTED, only FIBU=1 gives
                                    // FIBU_EXPORTED, only DMS=1 gives DMS_EXPORTED, anything else
                                    // gives NOT_EXPORTED.
                                    if (fibuExport == 1 && dmsExport == 1)
                                        exportState = ExportingState.DMS_FIBU_EXPORTED;
                                    else if (fibuExport == 1)
                                        exportState = ExportingState.FIBU_EXPORTED;
                                    else if (dmsExport == 1)
                                        exportState = ExportingState.DMS_EXPORTED;
                                    mainRow.Exportiert = (int)exportState;
                                    Int32.TryParse(dr["HEFT_STAT_GESP"].ToString(), out gesperrt);
                                    // A read-only document is stored as 2 and overrides the lock
                                    // flag; otherwise the parsed HEFT_STAT_GESP is used, which is
                                    // 0 when it does not parse.
                                    mainRow.Gesperrt = dr["HEFT_READ_ONLY"].ToString().Equals("1") ? 2 : gesperrt;
                                    mainRow.Status = Int32.TryParse(dr["HEFT_SIGNAL_STATE"].ToString(), out iValue) ? iValue : 0;
                                    mainRow.Belegfeld_1 = dr["BELEGFELD1"].ToString();
                                    mainRow.Brutto = double.TryParse(dr["BRUTTO"].ToString(), out dblValue) ? dblValue : 0.0;
                                    mainRow.Netto = double.TryParse(dr["NETTO"].ToString(), out dblValue) ? dblValue : 0.0;
                                    System.DateTime dtm;
                                    // A date is set only when the column is not DBNull, parses
                                    // with the current culture and is not the 1900-01-01 sentinel;
                                    // otherwise the typed column stays null.
                                    if (!dr.IsDBNull(dr.GetOrdinal("BELEGDATUM")) && System.DateTime.TryParse(dr["BELEGDATUM"].ToString(), out dtm)
                                        && dtm != nullDate)
                                        mainRow.Belegdatum = dtm;
                                    if (!dr.IsDBNull(dr.GetOrdinal("FAELLIGKEIT")) && System.DateTime.TryParse(dr["FAELLIGKEIT"].ToString(), out dtm) &&
                                                dtm != nullDate)
                                        mainRow.Fälligkeit = dtm;
                                    mainRow.HEFT_ID = dr["HEFT_ID"].ToString();
                                    // An account of -1, a null or an unparsable value leaves Konto
                                    // null, so IsKontoNull stays true and the report skips the
                                    // value.
                                    if (!dr.IsDBNull(dr.GetOrdinal("KONTO")) && long.TryParse(dr["KONTO"].ToString(), out lValue) && lValue != -1)
                                    {
                                        mainRow.Konto = lValue;
                                    }
                                    mainRow._Beleg_2 = dr["BELEGFELD2"].ToString();
                                    if (!dr.IsDBNull(dr.GetOrdinal("GKONTO")) && long.TryParse(dr["GKONTO"].ToString(), out lValue) && lValue != -1)
                                    {
                                        mainRow.GKonto = lValue;
                                    }
                                    mainRow.SA = Int32.TryParse(dr["SA"].ToString(), out iValue) ? iValue : 0;
                                    mainRow.KST = dr["KST"].ToString();
                                    mainRow.KTR = dr["KTR"].ToString();
                                    mainRow.BKZ = Int32.TryParse(dr["BKZ"].ToString(), out iValue) ? iValue : 0;
                                    if (!dr.IsDBNull(dr.GetOrdinal("EING_DATUM")) && System.DateTime.TryParse(dr["EING_DATUM"].ToString(), out dtm) && dtm != nullDate)
                                        mainRow._Eing_Datum = dtm;
                                    mainRow.Mw1 = Int32.TryParse(dr["MW1"].ToString(), out iValue) ? iValue : 0;
                                    mainRow._MwSt_Betrag_1 = double.TryParse(dr["MWST_BETRAG_1"].ToString(), out dblValue) ? dblValue : 0.0;
                                    mainRow.Mw2 = Int32.TryParse(dr["MW2"].ToString(), out iValue) ? iValue : 0;
                                    mainRow._MwSt_Betrag_2 = double.TryParse(dr["MWST_BETRAG_2"].ToString(), out dblValue) ? dblValue : 0.0;
                                    mainRow._N_T = Int32.TryParse(dr["N_T"].ToString(), out iValue) ? iValue : 0;
                                    mainRow._SK__ = double.TryParse(dr["SK_PERCENT"].ToString(), out dblValue) ? dblValue : 0.0;
                                    mainRow._SK_Abzug = double.TryParse(dr["SK_SKONTOABZUG"].ToString(), out dblValue) ? dblValue : 0.0;
                                    mainRow._SK_T = Int32.TryParse(dr["SK_T"].ToString(), out iValue) ? iValue : 0;
                                    mainRow.RA = Int32.TryParse(dr["RA"].ToString(), out iValue) ? iValue : 0;
                                    mainRow.Bankkonto = dr["BANKKONTO"].ToString();
                                    mainRow.Verwendungszweck = dr["VERWENDUNGSZWECK"].ToString();
                                    if (!dr.IsDBNull(dr.GetOrdinal("SK_FRIST")) && System.DateTime.TryParse(dr["SK_FRIST"].ToString(), out dtm) && dtm != nullDate)
                                        mainRow._SK_Frist = dtm;
                                    mainRow.Auftragsnummer = dr["AUFTR_NR_"].ToString();
                                    mainRow.Buchungstext = dr["BUTEXT"].ToString();
                                    mainRow.WKZ = dr["WKZ"].ToString();
                                    mainRow.ZKZ = Int32.TryParse(dr["ZKZ"].ToString(), out iValue) ? iValue : 0;
                                    mainRow.BLZ = dr["BLZ"].ToString();

                                }
                                // Rows are added in reader order, which is the ORDER BY of the
                                // query.
                                ret.MainAdata.AddMainAdataRow(mainRow);
                            }
                        }
                    }

                    //Split-Einträge ...
                    string strSql_Split = @"
SELECT BU_SPLIT_ID
      ,HEFT_ID
      ,SL_BU
      ,GKONTO
      ,BUTEXT
      ,KOST1
      ,KOST2
      ,KOSTMENGE
      ,BELEGFELD2
      ,BRUTTO
      ,NETTO
      ,MWST
      ,BUCHFLAG
      ,SPLITNR
      ,KST
      ,KTR
  FROM V_JOURNAL_BU_SPLIT
  where V_JOURNAL_BU_SPLIT.STAPEL_ID  = ?
  order by V_JOURNAL_BU_SPLIT.MAPPEN_POS, V_JOURNAL_BU_SPLIT.MAPPEN_ID, V_JOURNAL_BU_SPLIT.HEFT_POS, V_JOURNAL_BU_SPLIT.BU_SPLIT_ID
";
                    // Reads the split rows of the same stack; only GKONTO, HEFT_ID, MWST, NETTO,
                    // BUTEXT, KST and KTR are copied into each row, with the same parsing and -1
                    // rule as the main rows.
                    using (OdbcCommand cmd = new OdbcCommand(strSql_Split, conn))
                    {
                        cmd.Parameters.AddWithValue("", sStapelId);
                        using (OdbcDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                DsJournalAdd.SplitAdataRow splitRow = ret.SplitAdata.NewSplitAdataRow();
                                if (!dr.IsDBNull(dr.GetOrdinal("GKONTO")) && long.TryParse(dr["GKONTO"].ToString(), out lValue) && lValue != -1)
                                {
                                    splitRow.GKonto = lValue;
                                }
                                splitRow.HEFT_ID = dr["HEFT_ID"].ToString();
                                splitRow.MWSt = double.TryParse(dr["MWST"].ToString(), out dblValue) ? dblValue : 0.0;
                                splitRow.Netto = double.TryParse(dr["NETTO"].ToString(), out dblValue) ? dblValue : 0.0;
                                splitRow.Buchungstext = dr["BUTEXT"].ToString();
                                splitRow.KST = dr["KST"].ToString();
                                splitRow.KTR = dr["KTR"].ToString();
                                ret.SplitAdata.AddSplitAdataRow(splitRow);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening the connection or reading are passed on to the caller;
                // no partial dataset is returned.
                throw ex;
            }
            // Reached only when both queries completed or were skipped by the early return.
            return ret;
        }

        #endregion

        private void auswahlInAndereSpalteVerschiebenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both context-menu handlers only forward to the base class, which does the actual
            // work.
            OnAuswahlInAndereStapelVerschiebenToolStripMenuItem_Click(sender, e);
        }

        private void _ugMain_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Selection changes and key releases go to the base class handlers unchanged.
            On_Main_AfterSelectChange(sender, e);
            
        }

        private void _ugMain_KeyUp(object sender, KeyEventArgs e)
        {
            On_Main_KeyUp(sender, e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released here: the container disposes the components it
            // holds, and the base class disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDJournalAdataCtrl));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MainAdata", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SA");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BKZ");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Brutto");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegdatum");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Eing.Datum");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Beleg/2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mw1");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MwSt-Betrag 1");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mw2");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MwSt-Betrag 2");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Netto");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KTR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Buchungstext");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WKZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZKZ");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("N-T");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Fälligkeit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK-%");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK-Abzug");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK-T");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SK-Frist");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RA");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Auftragsnummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bankkonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Verwendungszweck");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Archiviert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Exportiert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Gesperrt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("A");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("E", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("S");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("G");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Belegfeld 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Reihenfolge");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SplitAdata", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Netto");
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MWSt");
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KST");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KTR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Buchungstext");
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbAddJournal = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbAddJournal");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExcelExport");
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            this._ugMain = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ugSplit = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._ugMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ugSplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ugMain
            // 
            this._ugMain.ContextMenuStrip = this.contextMenuStrip1;
            this._ugMain.DataSource = this.mainBindingSource;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugMain.DisplayLayout.AddNewBox.Appearance = appearance2;
            this._ugMain.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance3.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.AddNewBox.ButtonAppearance = appearance3;
            this._ugMain.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugMain.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance4.BackColor = System.Drawing.Color.White;
            this._ugMain.DisplayLayout.Appearance = appearance4;
            ultraGridColumn1.Header.VisiblePosition = 39;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn2.CellAppearance = appearance5;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 33;
            appearance6.TextHAlignAsString = "Right";
            ultraGridColumn3.CellAppearance = appearance6;
            ultraGridColumn3.Header.VisiblePosition = 3;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn4.CellAppearance = appearance7;
            ultraGridColumn4.Header.VisiblePosition = 4;
            appearance8.TextHAlignAsString = "Right";
            ultraGridColumn5.CellAppearance = appearance8;
            ultraGridColumn5.Format = "#,##0.00";
            ultraGridColumn5.Header.VisiblePosition = 5;
            ultraGridColumn6.Header.VisiblePosition = 6;
            ultraGridColumn7.Header.VisiblePosition = 7;
            ultraGridColumn8.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn8.Header.VisiblePosition = 8;
            appearance9.TextHAlignAsString = "Right";
            ultraGridColumn9.CellAppearance = appearance9;
            ultraGridColumn9.Format = "#,#00";
            ultraGridColumn9.Header.VisiblePosition = 9;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn10.CellAppearance = appearance10;
            ultraGridColumn10.Format = "#,##0.00";
            ultraGridColumn10.Header.VisiblePosition = 10;
            appearance11.TextHAlignAsString = "Right";
            ultraGridColumn11.CellAppearance = appearance11;
            ultraGridColumn11.Format = "#,#00";
            ultraGridColumn11.Header.VisiblePosition = 11;
            appearance12.TextHAlignAsString = "Right";
            ultraGridColumn12.CellAppearance = appearance12;
            ultraGridColumn12.Format = "#,##0.00";
            ultraGridColumn12.Header.VisiblePosition = 12;
            appearance13.TextHAlignAsString = "Right";
            ultraGridColumn13.CellAppearance = appearance13;
            ultraGridColumn13.Format = "#,##0.00";
            ultraGridColumn13.Header.VisiblePosition = 13;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn14.CellAppearance = appearance14;
            ultraGridColumn14.Header.VisiblePosition = 14;
            ultraGridColumn15.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn15.Header.VisiblePosition = 15;
            ultraGridColumn16.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn16.Header.VisiblePosition = 16;
            ultraGridColumn17.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn17.Header.VisiblePosition = 17;
            ultraGridColumn18.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn18.Header.VisiblePosition = 18;
            appearance15.TextHAlignAsString = "Right";
            ultraGridColumn19.CellAppearance = appearance15;
            ultraGridColumn19.Header.VisiblePosition = 19;
            appearance16.TextHAlignAsString = "Right";
            ultraGridColumn20.CellAppearance = appearance16;
            ultraGridColumn20.Header.VisiblePosition = 20;
            ultraGridColumn21.Header.VisiblePosition = 21;
            appearance17.TextHAlignAsString = "Right";
            ultraGridColumn22.CellAppearance = appearance17;
            ultraGridColumn22.Format = "#,##0.00";
            ultraGridColumn22.Header.VisiblePosition = 22;
            appearance18.TextHAlignAsString = "Right";
            ultraGridColumn23.CellAppearance = appearance18;
            ultraGridColumn23.Format = "#,##0.00";
            ultraGridColumn23.Header.VisiblePosition = 23;
            appearance19.TextHAlignAsString = "Right";
            ultraGridColumn24.CellAppearance = appearance19;
            ultraGridColumn24.Header.VisiblePosition = 24;
            ultraGridColumn25.Header.VisiblePosition = 25;
            appearance20.TextHAlignAsString = "Right";
            ultraGridColumn26.CellAppearance = appearance20;
            ultraGridColumn26.Header.VisiblePosition = 26;
            ultraGridColumn27.Header.VisiblePosition = 27;
            ultraGridColumn28.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn28.Header.VisiblePosition = 28;
            ultraGridColumn29.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn29.Header.VisiblePosition = 29;
            ultraGridColumn30.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn30.Header.VisiblePosition = 30;
            ultraGridColumn31.Header.VisiblePosition = 34;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn32.Header.VisiblePosition = 35;
            ultraGridColumn32.Hidden = true;
            ultraGridColumn33.Header.VisiblePosition = 36;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn34.Header.VisiblePosition = 37;
            ultraGridColumn34.Hidden = true;
            ultraGridColumn35.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn35.Header.VisiblePosition = 31;
            ultraGridColumn35.Width = 23;
            ultraGridColumn36.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn36.Header.VisiblePosition = 32;
            ultraGridColumn36.Width = 23;
            ultraGridColumn37.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn37.Header.VisiblePosition = 1;
            ultraGridColumn37.Width = 23;
            ultraGridColumn38.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn38.Header.VisiblePosition = 33;
            ultraGridColumn38.Width = 23;
            ultraGridColumn39.Header.VisiblePosition = 38;
            ultraGridColumn39.Hidden = true;
            ultraGridColumn40.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn40.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn40.Header.Caption = "R";
            ultraGridColumn40.Header.VisiblePosition = 0;
            ultraGridColumn40.Width = 20;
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
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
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
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40});
            this._ugMain.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance21.FontData.Name = "Arial";
            appearance21.ForeColor = System.Drawing.Color.White;
            appearance21.TextHAlignAsString = "Right";
            this._ugMain.DisplayLayout.CaptionAppearance = appearance21;
            this._ugMain.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedHeaderOffImage")));
            this._ugMain.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedHeaderOnImage")));
            this._ugMain.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedRowOffImage")));
            this._ugMain.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_ugMain.DisplayLayout.FixedRowOnImage")));
            appearance24.FontData.Name = "Trebuchet MS";
            appearance24.FontData.SizeInPoints = 10F;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance24.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.GroupByBox.Appearance = appearance24;
            this._ugMain.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.MaxColScrollRegions = 1;
            this._ugMain.DisplayLayout.MaxRowScrollRegions = 1;
            this._ugMain.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ugMain.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ugMain.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._ugMain.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this._ugMain.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ugMain.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._ugMain.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance27.BackColor = System.Drawing.Color.Transparent;
            this._ugMain.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance30.BorderColor = System.Drawing.Color.Transparent;
            appearance30.FontData.Name = "Verdana";
            this._ugMain.DisplayLayout.Override.CellAppearance = appearance30;
            appearance33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance24.ImageBackground")));
            appearance33.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.Override.CellButtonAppearance = appearance33;
            this._ugMain.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._ugMain.DisplayLayout.Override.FilterCellAppearance = appearance36;
            appearance37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance37.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance37.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._ugMain.DisplayLayout.Override.FilterClearButtonAppearance = appearance37;
            appearance41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance41.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._ugMain.DisplayLayout.Override.FilterRowPromptAppearance = appearance41;
            this._ugMain.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance47.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance47.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance28.ImageBackground")));
            appearance47.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance47.TextHAlignAsString = "Left";
            appearance47.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._ugMain.DisplayLayout.Override.HeaderAppearance = appearance47;
            this._ugMain.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._ugMain.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance50.BorderColor = System.Drawing.Color.Transparent;
            this._ugMain.DisplayLayout.Override.RowAppearance = appearance50;
            appearance53.BackColor = System.Drawing.Color.White;
            this._ugMain.DisplayLayout.Override.RowSelectorAppearance = appearance53;
            appearance56.BorderColor = System.Drawing.Color.Transparent;
            appearance56.ForeColor = System.Drawing.Color.Black;
            this._ugMain.DisplayLayout.Override.SelectedCellAppearance = appearance56;
            appearance59.BorderColor = System.Drawing.Color.Transparent;
            appearance59.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance59.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance32.ImageBackground")));
            appearance59.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance59.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugMain.DisplayLayout.Override.SelectedRowAppearance = appearance59;
            this._ugMain.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance76.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance76.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.Appearance = appearance76;
            appearance77.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance34.ImageBackground")));
            appearance77.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance77;
            appearance78.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance35.ImageBackground")));
            appearance78.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance78.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.AppearanceVertical = appearance78;
            appearance79.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance36.ImageBackground")));
            appearance79.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance79;
            appearance80.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance80.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance80.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook1.TrackAppearanceVertical = appearance80;
            this._ugMain.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._ugMain.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugMain.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugMain.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ugMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ugMain.Location = new System.Drawing.Point(0, 0);
            this._ugMain.Name = "_ugMain";
            this._ugMain.Size = new System.Drawing.Size(479, 239);
            this._ugMain.TabIndex = 0;
            this._ugMain.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._ugMain_InitializeLayout);
            this._ugMain.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._ugMain_InitializeRow);
            this._ugMain.AfterRowActivate += new System.EventHandler(this._ugMain_AfterRowActivate);
            this._ugMain.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this._ugMain_AfterSelectChange);
            this._ugMain.AfterRowLayoutItemResized += new Infragistics.Win.UltraWinGrid.AfterRowLayoutItemResizedEventHandler(this._ugMain_AfterRowLayoutItemResized);
            this._ugMain.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this._ugMain_DoubleClickRow);
            this._ugMain.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this._ugMain_AfterColPosChanged);
            this._ugMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ugMain_KeyDown);
            this._ugMain.KeyUp += new System.Windows.Forms.KeyEventHandler(this._ugMain_KeyUp);
            // 
            // mainBindingSource
            // 
            this.mainBindingSource.DataMember = "MainAdata";
            this.mainBindingSource.DataSource = typeof(Dralalio.DB.DsJournalAdd);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEdit,
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(285, 48);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(284, 22);
            this.tsmiEdit.Text = "Bearbeiten";
            this.tsmiEdit.Click += new System.EventHandler(this.tsmiEdit_Click);
            // 
            // auswahlInAndereSpalteVerschiebenToolStripMenuItem
            // 
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem.Name = "auswahlInAndereSpalteVerschiebenToolStripMenuItem";
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem.Text = "Auswahl in andere Spalte verschieben ...";
            this.auswahlInAndereSpalteVerschiebenToolStripMenuItem.Click += new System.EventHandler(this.auswahlInAndereSpalteVerschiebenToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 31);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._ugMain);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._ugSplit);
            this.splitContainer1.Size = new System.Drawing.Size(479, 378);
            this.splitContainer1.SplitterDistance = 239;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.Visible = false;
            // 
            // _ugSplit
            // 
            appearance81.BackColor = System.Drawing.Color.White;
            appearance81.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance81.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance81.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugSplit.DisplayLayout.AddNewBox.Appearance = appearance81;
            this._ugSplit.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance84.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance84.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance84.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance84.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance84.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.AddNewBox.ButtonAppearance = appearance84;
            this._ugSplit.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._ugSplit.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance85.BackColor = System.Drawing.Color.White;
            this._ugSplit.DisplayLayout.Appearance = appearance85;
            ultraGridColumn41.Header.VisiblePosition = 0;
            ultraGridColumn41.Hidden = true;
            ultraGridColumn42.Header.VisiblePosition = 1;
            ultraGridColumn42.Hidden = true;
            appearance88.TextHAlignAsString = "Right";
            ultraGridColumn43.CellAppearance = appearance88;
            ultraGridColumn43.Format = "#,#0.00";
            ultraGridColumn43.Header.VisiblePosition = 2;
            appearance89.TextHAlignAsString = "Right";
            ultraGridColumn44.CellAppearance = appearance89;
            ultraGridColumn44.Format = "#,#00";
            ultraGridColumn44.Header.VisiblePosition = 3;
            appearance90.TextHAlignAsString = "Right";
            ultraGridColumn45.CellAppearance = appearance90;
            ultraGridColumn45.Header.VisiblePosition = 4;
            ultraGridColumn46.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn46.Header.VisiblePosition = 5;
            ultraGridColumn47.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn47.Header.VisiblePosition = 6;
            ultraGridColumn48.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn48.Header.VisiblePosition = 7;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48});
            this._ugSplit.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance93.BackColor = System.Drawing.Color.LightGray;
            appearance93.FontData.Name = "Trebuchet MS";
            appearance93.FontData.SizeInPoints = 9F;
            appearance93.ForeColor = System.Drawing.Color.Black;
            appearance93.TextHAlignAsString = "Center";
            this._ugSplit.DisplayLayout.CaptionAppearance = appearance93;
            this._ugSplit.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedHeaderOffImage")));
            this._ugSplit.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedHeaderOnImage")));
            this._ugSplit.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedRowOffImage")));
            this._ugSplit.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_ugSplit.DisplayLayout.FixedRowOnImage")));
            appearance99.FontData.Name = "Trebuchet MS";
            appearance99.FontData.SizeInPoints = 10F;
            appearance99.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance99.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance45.ImageBackground")));
            appearance99.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance99.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.GroupByBox.Appearance = appearance99;
            this._ugSplit.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.MaxColScrollRegions = 1;
            this._ugSplit.DisplayLayout.MaxRowScrollRegions = 1;
            this._ugSplit.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ugSplit.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ugSplit.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._ugSplit.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this._ugSplit.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ugSplit.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._ugSplit.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance100.BackColor = System.Drawing.Color.Transparent;
            this._ugSplit.DisplayLayout.Override.CardAreaAppearance = appearance100;
            appearance101.BorderColor = System.Drawing.Color.Transparent;
            appearance101.FontData.Name = "Verdana";
            this._ugSplit.DisplayLayout.Override.CellAppearance = appearance101;
            appearance102.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance102.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance48.ImageBackground")));
            appearance102.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance102.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.Override.CellButtonAppearance = appearance102;
            this._ugSplit.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance103.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._ugSplit.DisplayLayout.Override.FilterCellAppearance = appearance103;
            appearance104.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance104.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance50.ImageBackground")));
            appearance104.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._ugSplit.DisplayLayout.Override.FilterClearButtonAppearance = appearance104;
            appearance106.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance106.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._ugSplit.DisplayLayout.Override.FilterRowPromptAppearance = appearance106;
            this._ugSplit.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance107.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance107.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance107.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance52.ImageBackground")));
            appearance107.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance107.TextHAlignAsString = "Left";
            appearance107.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._ugSplit.DisplayLayout.Override.HeaderAppearance = appearance107;
            this._ugSplit.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._ugSplit.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance108.BorderColor = System.Drawing.Color.Transparent;
            this._ugSplit.DisplayLayout.Override.RowAppearance = appearance108;
            appearance109.BackColor = System.Drawing.Color.White;
            this._ugSplit.DisplayLayout.Override.RowSelectorAppearance = appearance109;
            appearance110.BorderColor = System.Drawing.Color.Transparent;
            appearance110.ForeColor = System.Drawing.Color.Black;
            this._ugSplit.DisplayLayout.Override.SelectedCellAppearance = appearance110;
            appearance111.BorderColor = System.Drawing.Color.Transparent;
            appearance111.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance111.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance56.ImageBackground")));
            appearance111.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance111.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this._ugSplit.DisplayLayout.Override.SelectedRowAppearance = appearance111;
            this._ugSplit.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance113.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance113.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.Appearance = appearance113;
            appearance114.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance58.ImageBackground")));
            appearance114.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance114;
            appearance115.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance59.ImageBackground")));
            appearance115.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance115.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.AppearanceVertical = appearance115;
            appearance116.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance60.ImageBackground")));
            appearance116.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance116;
            appearance117.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance61.ImageBackground")));
            appearance117.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance117.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            scrollBarLook2.TrackAppearanceVertical = appearance117;
            this._ugSplit.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this._ugSplit.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugSplit.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugSplit.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ugSplit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ugSplit.Location = new System.Drawing.Point(0, 0);
            this._ugSplit.Name = "_ugSplit";
            this._ugSplit.Size = new System.Drawing.Size(479, 135);
            this._ugSplit.TabIndex = 0;
            this._ugSplit.Text = "Aufteilungsansicht";
            this._ugSplit.AfterRowLayoutItemResized += new Infragistics.Win.UltraWinGrid.AfterRowLayoutItemResizedEventHandler(this._ugSplit_AfterRowLayoutItemResized);
            this._ugSplit.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this._ugSplit_AfterColPosChanged);
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            utbAddJournal.DockedColumn = 0;
            utbAddJournal.DockedRow = 0;
            utbAddJournal.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            utbAddJournal.Settings.ToolSpacing = 2;
            utbAddJournal.Text = "utbAddJournal";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbAddJournal});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingBottom = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingLeft = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingRight = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingTop = 3;
            appearance119.Image = resources.GetObject("appearance62.Image");
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance119;
            buttonTool3.SharedPropsInternal.Caption = "Bericht";
            buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool3.SharedPropsInternal.ToolTipText = "Berichtvorschau mit Druck- und Exportmöglichkeiten";
            appearance120.Image = global::Dralalio.Properties.Resources.SpreadsheetNumbers32;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance120;
            buttonTool4.SharedPropsInternal.Caption = "Export";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4});
            this.ultraToolbarsManager1.UseAppStyling = false;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _UDJournalAdataCtrl_Toolbars_Dock_Area_Left
            // 
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.Name = "_UDJournalAdataCtrl_Toolbars_Dock_Area_Left";
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 378);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left.UseAppStyling = false;
            // 
            // _UDJournalAdataCtrl_Toolbars_Dock_Area_Right
            // 
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(479, 31);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.Name = "_UDJournalAdataCtrl_Toolbars_Dock_Area_Right";
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 378);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right.UseAppStyling = false;
            // 
            // _UDJournalAdataCtrl_Toolbars_Dock_Area_Top
            // 
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.Name = "_UDJournalAdataCtrl_Toolbars_Dock_Area_Top";
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(479, 31);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top.UseAppStyling = false;
            // 
            // _UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom
            // 
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 409);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.Name = "_UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom";
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(479, 0);
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // UDJournalAdataCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._UDJournalAdataCtrl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UDJournalAdataCtrl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UDJournalAdataCtrl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._UDJournalAdataCtrl_Toolbars_Dock_Area_Top);
            this.Name = "UDJournalAdataCtrl";
            this.Size = new System.Drawing.Size(479, 409);
            this.Load += new System.EventHandler(this.UDJournalCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._ugMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ugSplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
