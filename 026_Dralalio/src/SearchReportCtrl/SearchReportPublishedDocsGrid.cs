/*
 * Control that lists published documents through SuchSysTabPublishedDocs. SetFilter builds a SQL
 * condition from a time window, an optional owner and an optional active-only check, and stores it
 * in _CustomDataFilter. CreateSuchTabTyped later passes that stored string instead of the
 * dataFilter and customSQLFilter it receives, so SetFilter or CustomDataFilter has to be set
 * before a search runs. OnInitializeRow rewrites two ISSUED_TO codes into readable labels.
 * Revision search and context-menu binding are disabled.
 */
using System;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Dralalio.Context;
using Dralalio.Viewer.Controls.SearchReportCtrl;

/// <summary>
/// Kontrol zum Disply der Publizierten Dokumente
/// </summary>
namespace SearchReportCtrl
{
    public class SearchReportPublishedDocsGrid : SearchReport
    {

        /// <summary>
        /// Null until SetFilter or the CustomDataFilter setter assigns it; the value is passed
        /// unchanged to the search table.
        /// </summary>
        string _CustomDataFilter = null;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        public SearchReportPublishedDocsGrid()
            : base()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        public string CustomDataFilter
        {
            get
            {
                return _CustomDataFilter;
            }
            set
            {
                _CustomDataFilter = value;
            }
        }

        /// <summary>
        /// Zeitraum und Besitzer für die filterug nach bestimmten Publizierten Dokumenten setzen und CustomDataFilter vorbereiten
        /// </summary>
        /// <param name="validFrom"> Datum von </param>
        /// <param name="validTo"> Datum bis </param>
        /// <param name="sOwner"> Besitzer </param>
        /// <param name="bOnlyActive"></param>
        /// <param name="dbtype"></param>
        public void SetFilter(DateTime validFrom, DateTime validTo, string sOwner, bool bOnlyActive, DBType dbtype)
        {

            //Wer SQL Server nimmt muss convert(datetime schreiben sonst wird das nicht makiert
            string sText1 = dbtype== DBType.SQLServer ? "convert(datetime,'{0}',20)":"'{0}'";

            // Each timestamp is written as yyyy-MM-dd HH:mm:ss inside sText1, so SQL Server gets
            // convert(datetime,'...',20) and other databases get a plain quoted string.
            string sNow = string.Format(sText1, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string sDate1 = string.Format(sText1, validFrom.ToString("yyyy-MM-dd HH:mm:ss"));
            string sDate2 = string.Format(sText1, validTo.ToString("yyyy-MM-dd HH:mm:ss"));
            // With the active-only filter, a row whose VALID_TO is at or before this default
            // counts as having no end date.
            DateTime defTime = new DateTime(1900, 1, 1);
            string sDefTime = string.Format(sText1, defTime.ToString("yyyy-MM-dd HH:mm:ss"));
            string sPropOwner="";
            // A null or empty owner adds no clause; otherwise quotes are doubled before the owner
            // is embedded.
            if (!string.IsNullOrEmpty(sOwner))
            {
                sPropOwner=string.Format(" and ISSUED_FROM='{0}'", sOwner.Replace("'", "''"));
            }


            string sActiveFilter = "";
            if (bOnlyActive)
            {
                // sNow is the local time when SetFilter is called, so the active check stays
                // frozen at that moment until SetFilter is called again.
                sActiveFilter=string.Format(" and VALID_FROM<={0} and (VALID_TO>={1} or VALID_TO<={2})", sNow, sNow, sDefTime);
            }

            // Both ISSUED_TIME bounds are inclusive, and the optional clauses follow in order:
            // owner, then active check, then the fixed ISSUE_TYPE=0.
            _CustomDataFilter = string.Format("ISSUED_TIME>={0} and ISSUED_TIME<={1}{2}{3}", sDate1, sDate2, sPropOwner, sActiveFilter);
            _CustomDataFilter += " AND ISSUE_TYPE=0";
        }

        protected override SuchTabTypedExt CreateSuchTabTyped(UAManagement.Archiv.FelderbeschrBase[] resultColumns, Tuple<UAManagement.Archiv.FelderbeschrBase, string>[] dataFilter, string customSQLFilter)
        {
            // The result limit is fixed at 10000 rather than the user's VIEW_MAXTREFFER.
            return new SuchSysTabPublishedDocs(resultColumns, _CustomDataFilter, 10000, this.Context.UserContext);
        }

        protected override void OnInitializeRow(InitializeRowEventArgs e)
        {
            int nCols = e.Row.Cells.Count;
            for (int i1 = 0; i1 < nCols; i1++)
            {
                // Only cells in the ISSUED_TO column are changed; any code other than the two
                // below stays as it is.
                if (e.Row.Cells[i1].Column.Header.Column.Key == "ISSUED_TO")
                {
                    String sISS_TO = e.Row.Cells[i1].Value.ToString();
                    switch (sISS_TO)
                    {
                        case "GAST":
                            e.Row.Cells[i1].Value = "Alle (Öffentlich)";
                            break;
                        case "HAS_ARC_FOLDER_RIGHT":
                            e.Row.Cells[i1].Value = "Benutzer (Leserecht)";
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /***
         * Nichts zu tun kann nicht abgeleitet werden
      **/
        protected override SuchTabTypedExt CreateSysSuchTabForRevison(UAManagement.Archiv.FelderbeschrBase[] resultColumns, string docUIDBase)
        {
            // Returning null means this control offers no revision search table.
            return null;
        }

        protected override void OnSearchCompleted()
        {
            base.OnSearchCompleted();
        }

        /// <summary>
        /// Bindet die Kontexte die wir abgeleitet haben
        /// </summary>
        protected override void BindContextMenue()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
