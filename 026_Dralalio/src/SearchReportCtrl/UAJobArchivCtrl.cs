/*
 * Shows the current user's archived jobs in a three-level grid: jobs, their activities, and the
 * filings of each activity. The user narrows the list with a date range and a full-text term.
 * Start, the search button, Enter in the search box and F5 all load rows through ReloadData, which
 * queries JobArchiv over a fresh ODBC connection; the result becomes the grid's data source, and
 * PrepareColumns then sets column visibility for the configured Fibu. InitializeRow fills the
 * unbound display columns from each bound row, and a double-click or Enter on a filing row raises
 * DocSelected with that filing's ARCHIV_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using UAManagement.Jobs;
using Infragistics.Win.UltraWinGrid;
using System.Data.Odbc;
using Dralalio;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using common_cs;

namespace SearchReportCtrl
{
    public partial class UAJobArchivCtrl : UVComponent
    {
        /// <summary>
        /// Holds the list from the latest load; ReloadData replaces it with a new list on every
        /// call.
        /// </summary>
        private List<JSJobArcInfo> source;

        #region ctor and load
        public UAJobArchivCtrl():base(new List<LicenseModel>
                {
                    LicenseModel.UniDMS,
                    LicenseModel.UniSubstitute,
                    LicenseModel.UniOffice
                })
        {
            InitializeComponent();

            this.Font = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Both handlers are attached before any data source is assigned, so they already run
            // on the first bind in Start.
            ultraGrid1.InitializeLayout += ultraGrid1_InitializeLayout;

            ultraGrid1.InitializeRow += ultraGrid1_InitializeRow;

            // The default range runs from 00:00 one year before today up to one tick before
            // tomorrow's midnight, so jobs created at any time today still fall inside it.
            this.dtpShowFrom.Value = DateTime.Now.Date.AddYears(-1);
            this.dtpShowTo.Value = DateTime.Now.Date.AddDays(1).AddTicks(-1);

            this.Load += UAJobArchivCtrl_Load;
        }


        private void UAJobArchivCtrl_Load(object sender, EventArgs e)
        {
            // The factor is read at load time and passed to SetIcon for both buttons, together
            // with the left alignment the designer also uses.
            float dpiFactor = CDPI_AwareHelper.GetDPIFactor(this);

            CDPI_AwareHelper.SetIcon(dpiFactor, btnSearch, CDPI_AwareHelper.IconKey.Search, ContentAlignment.MiddleLeft); 
            CDPI_AwareHelper.SetIcon(dpiFactor, btnResetFilterFulltext, CDPI_AwareHelper.IconKey.FilterDel, ContentAlignment.MiddleLeft);
        }

        #endregion

        /// <summary>
        /// Runs for rows of every band, so each block is guarded by Exists. Job rows carry
        /// EmpfaengerArt, Status, Beendet, WfModul and MandNr, while activity rows carry END_TIME.
        /// </summary>
        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row != null && e.Row.Cells != null)
            {
                // Adressatname nach Adressatart
                if (e.Row.Cells.Exists("EmpfaengerArt"))
                {
                    // Only the text "1" maps to Gruppe; any other text, including an empty cell,
                    // shows Benutzer.
                    if (e.Row.Cells["EmpfaengerArt"].Text == "1")
                        e.Row.Cells["UnboundEmpfaengerArt"].Value = "Gruppe";
                    else
                        e.Row.Cells["UnboundEmpfaengerArt"].Value = "Benutzer";
                }

                // Statustext
                if (e.Row.Cells.Exists("Status"))
                {
                    // Enum.Parse accepts either a member name or its numeric text. A status not
                    // listed below leaves UnboundStatus unchanged.
                    switch ((JobStatus)Enum.Parse(typeof(JobStatus), e.Row.Cells["Status"].Text))
                    {
                        case JobStatus.InProgess:
                            e.Row.Cells["UnboundStatus"].Value = "In Bearbeitung";
                            break;
                        case JobStatus.Completed:
                            e.Row.Cells["UnboundStatus"].Value = "Fertig";
                            break;
                        case JobStatus.ReInitialize:
                            e.Row.Cells["UnboundStatus"].Value = "Reinitialisiert";
                            break;
                        case JobStatus.Idle:
                            e.Row.Cells["UnboundStatus"].Value = "Wartend";
                            break;
                        case JobStatus.Interupted:
                            e.Row.Cells["UnboundStatus"].Value = "Abgebrochen";
                            break;
                        case JobStatus.Error:
                            e.Row.Cells["UnboundStatus"].Value = "Fehler";
                            break;
                        case JobStatus.Fetched:
                            e.Row.Cells["UnboundStatus"].Value = "Abgeholt";
                            break;
                        case JobStatus.Restarted:
                            e.Row.Cells["UnboundStatus"].Value = "Erneut gesendet";
                            break;
                        case JobStatus.Deleted:
                            e.Row.Cells["UnboundStatus"].Value = "Gelöscht";
                            break;
                    }
                }

                if (e.Row.Cells.Exists("Beendet"))
                {
                    // If parsing fails, TryParse sets testDate to DateTime.MinValue rather than
                    // 1900-01-01, so the else branch copies the raw text. A parsed 01.01.1900
                    // 00:00 leaves the cell empty, and any other parsed value is copied into the
                    // DateTime-typed unbound column.
                    DateTime testDate = new DateTime(1900, 1, 1);
                    DateTime.TryParse(e.Row.Cells["Beendet"].Text, out testDate);
                    // Wenn es sich bei diesem Termin um den 01.01.1900 handelt, dann nichts anzeigen, da sehr wahrscheinlich kein Wert gesetzt wurde.
                    if (testDate.Equals(new DateTime(1900, 1, 1)))
                    {
                        e.Row.Cells["UnboundBeendet"].Value = null;
                    }
                    else
                    {
                        e.Row.Cells["UnboundBeendet"].Value = e.Row.Cells["Beendet"].Text;
                    }
                }

                // Same rule for activity rows: it fills UnboundEND_TIME, which the designer
                // captions Abschluss while END_TIME itself stays hidden.
                if (e.Row.Cells.Exists("END_TIME"))
                {
                    DateTime testDate = new DateTime(1900, 1, 1);
                    DateTime.TryParse(e.Row.Cells["END_TIME"].Text, out testDate);
                    // Wenn es sich bei diesem Termin um den 01.01.1900 handelt, dann nichts anzeigen, da sehr wahrscheinlich kein Wert gesetzt wurde.
                    if (testDate.Equals(new DateTime(1900, 1, 1)))
                    {
                        e.Row.Cells["UnboundEND_TIME"].Value = null;
                    }
                    else
                    {
                        e.Row.Cells["UnboundEND_TIME"].Value = e.Row.Cells["END_TIME"].Text;
                    }
                }

                if (e.Row.Cells.Exists("WfModul"))
                {
                    // Text "0" shows Unides; every other value, including empty, shows Unicapture.
                    if (e.Row.Cells["WfModul"].Text == "0")
                    {
                        e.Row.Cells["UnboundModul"].Value = "Unides";
                    }
                    else
                        e.Row.Cells["UnboundModul"].Value = "Unicapture";
                }

                if (e.Row.Cells.Exists("MandNr"))
                {
                    // MandNr is read from the bound object rather than from cell text. A value of
                    // -1 puts DBNull in both unbound columns, so Mandant and Kanzlei both appear
                    // blank.
                    var info = (JSJobArcInfo)e.Row.ListObject;
                    if (info.MandNr == -1)
                    {
                        e.Row.Cells["UnboundMandNr"].Value = DBNull.Value;
                        e.Row.Cells["UnboundKanzlei"].Value = DBNull.Value;
                    }
                    else
                    {
                        e.Row.Cells["UnboundMandNr"].Value = info.MandNr;
                        e.Row.Cells["UnboundKanzlei"].Value = info.Kanzlei;
                    }

                    
                }
            }
        }

        /// <summary>
        /// Fires when a data source is bound. It reapplies the date formats and hides TRYCOUNT
        /// through PK_NR, which the designer layout leaves visible. The Exists guards let this run
        /// against layouts where those columns are absent.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ultraGrid1.DisplayLayout.Bands[0].Columns["ERSTELLT"].Format = "dd/MM/yyyy HH:mm tt";
            ultraGrid1.DisplayLayout.Bands[0].Columns["Beendet"].Format = "dd/MM/yyyy HH:mm tt";

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("TRYCOUNT"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["TRYCOUNT"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("TRYCOUNT_TIMESTAMP"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["TRYCOUNT_TIMESTAMP"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("IS_RUECKFRAGE"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["IS_RUECKFRAGE"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("RUECKFRAGE_FROM_FULLNAME"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["RUECKFRAGE_FROM_FULLNAME"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("RUECKFRAGE_FROM"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["RUECKFRAGE_FROM"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("AUTO_JOB_CONTAINER_TYPE"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["AUTO_JOB_CONTAINER_TYPE"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("AUTO_JOB_TYPE"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["AUTO_JOB_TYPE"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("CONTAINS_XRECHNUNG"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["CONTAINS_XRECHNUNG"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("IS_LIEFERSCHEIN"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["IS_LIEFERSCHEIN"].Hidden = true;
            }

            if (ultraGrid1.DisplayLayout.Bands[0].Columns.Exists("PK_NR"))
            {
                ultraGrid1.DisplayLayout.Bands[0].Columns["PK_NR"].Hidden = true;
            }
            // CheckOnExpand keeps the expand indicator on job rows until the row is opened, then
            // drops it if the row has no activities.
            ultraGrid1.DisplayLayout.Bands[0].Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
        }

        #region Methoden

        /// <summary>
        /// Adds the column with ascending order and group-by set to true, so band 0 is grouped by
        /// that key in the OutlookGroupBy view.
        /// </summary>
        private void SwitchGroupByFor(string key)
        {
            ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add(key, false, true);
        }

        /// <summary>
        /// Each call opens its own connection and disposes it on exit. The query uses the user's
        /// abbreviation, the Fibu, both picker values, the DbType and the search text, where null
        /// means no text filter. The returned list is the same instance stored in source.
        /// </summary>
        private List<JSJobArcInfo> ReloadData(string sFullTextSearch)
        {
            source = new List<JSJobArcInfo>();
            using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var result = new List<JSJobArcInfo>(JobArchiv.GetByUserId(Context.UserContext.Data.StrKuerzel, Context.SystemContext.Data.Fibu, dtpShowFrom.Value, dtpShowTo.Value, Context.SystemContext.Data.DBContext.DbType, sFullTextSearch, conn));

                source.AddRange(result);
            }
            return source;
        }
        #endregion
        #region Events

        /// <summary>
        /// F5 reloads with the current search box text. Return on a filing row raises DocSelected
        /// only while some row is selected. Return on a job or activity row is consumed by
        /// returning true, and only with no active row does it reach the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                Search();
                return true;
            }
            else if (keyData == Keys.Return)
            {
                if (ultraGrid1.ActiveRow != null)
                {
                    if (ultraGrid1.ActiveRow.Band.Key == "JobArchivHeftInfos")
                    {
                        if (ultraGrid1.Selected.Rows.Count == 0)
                        {
                            return true;
                        }

                        // ARCHIV_ID is hidden in the layout but can still be read with
                        // GetCellText.
                        UltraGridColumn column = ultraGrid1.ActiveRow.Band.Columns["ARCHIV_ID"];
                        string id = ultraGrid1.ActiveRow.GetCellText(column);

                        if (DocSelected != null)
                        {
                            DocSelectedEventArgs ev = new DocSelectedEventArgs(id, false);
                            DocSelected(this, ev);
                        }

                    }
                }
                else
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// PrepareColumns runs after the data source is set, so its visibility settings apply to
        /// the bound layout.
        /// </summary>
        protected override void Start()
        {
                ultraGrid1.DataSource = ReloadData(null);

                PrepareColumns();
        }

        /// <summary>
        /// Designer defaults show BetriebNr and UnboundKanzlei and hide Kanzlei. Uni_DMS keeps
        /// UnboundKanzlei and hides BetriebNr; ADSWin and QUBatch hide all three columns; DATEV
        /// shows only BetriebNr. Every other Fibu keeps whatever state the columns already have.
        /// </summary>
        private void PrepareColumns()
        {
            switch (Context.SystemContext.Data.Fibu)
            {
                case Dralalio.Context.FIBU.Uni_DMS:
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["UnboundKanzlei"].Hidden = false;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                    break;
                case Dralalio.Context.FIBU.ADSWin:
                case Dralalio.Context.FIBU.QUBatch:
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["UnboundKanzlei"].Hidden = true;
                    break;
                case Dralalio.Context.FIBU.DATEV:
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = false;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
                    this.ultraGrid1.DisplayLayout.Bands[0].Columns["UnboundKanzlei"].Hidden = true;
                    break;
                case Dralalio.Context.FIBU.UniProcess:
                case Dralalio.Context.FIBU.UniFLOW:
                case Dralalio.Context.FIBU.DfX_FiBu:
                case Dralalio.Context.FIBU.mIP:
                    break;
                default:
                    break;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The trimmed text is converted for the current DbType before querying, and the date range
        /// comes from the pickers unchanged.
        /// </summary>
        public void Search()
        {
            string sTmpSearch = CHelpers.PrepareForFulltextSearch(txtSearch.Text.Trim(), Context.SystemContext.Data.DBContext.DbType);
            this.source = ReloadData(sTmpSearch);
            ultraGrid1.DataSource = this.source;

            PrepareColumns();
        }

        private void btnResetFilterFulltext_Click(object sender, EventArgs e)
        {
            // Only the text filter is cleared; the date pickers keep their values for the reload.
            txtSearch.Text = "";
            ultraGrid1.DataSource = ReloadData(null);
            PrepareColumns();
        }

        private void txtSearch_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only on filing rows. It requires that some row is selected, not necessarily the one
        /// that was clicked.
        /// </summary>
        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Band.Key == "JobArchivHeftInfos")
            {
                if (ultraGrid1.Selected.Rows.Count == 0)
                {
                    return;
                }
                UltraGridColumn column = e.Row.Band.Columns["ARCHIV_ID"];
                string id = e.Row.GetCellText(column);
                if (DocSelected != null)
                {
                    DocSelectedEventArgs ev = new DocSelectedEventArgs(id, false);
                    DocSelected(this, ev);
                }
            }
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the search box starts the same Search as the button.
            if (e.KeyCode == Keys.Enter)
            {
                Search();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raised with a filing's ARCHIV_ID and false from both the double-click and the Return-key
        /// paths. Both paths check for null first, since the event has no subscribers until a host
        /// attaches one.
        /// </summary>
        public event DocSelectedEventHandler DocSelected;

        #endregion
    }
}
