/*
 * A WinForms user control that lists archived booking rows for one chosen client in a grid. When
 * the control loads outside the designer, it sets up the client selector, creates the typed
 * journal table and subscribes to the selector's MandantSelected event. A selection calls
 * SetMandant, which fetches the client's ARO list and passes it to InitMainGrid. InitMainGrid runs
 * one ODBC query over the search table and a union of main and split rows, filtered by those AROs,
 * then copies each reader row into _Juornal and binds that table to the grid.
 * GetStandardColumnsDesc builds column descriptions from the FIBU setting and the system-field
 * flag.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Data.Odbc;
using Dralalio.DB;
using System.Data;
using static Dralalio.DB.DsJournalBuMainSplitSuchtab;
using common_cs;
using FIBU = Dralalio.Context.FIBU;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Journal grid control. The _Juornal table is the single store shared by the load handler,
    /// SetMandant and InitMainGrid, and it is rebuilt on each client selection.
    /// </summary>
    public class UAJournalMaskCtrl: UVComponent
    {
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel UAJournalMaskCtrl_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Top;
        /// <summary>
        /// Client picker that the toolbar hosts through a ControlContainerTool whose ControlName is
        /// "ctrlSelectionMandant1". Its MandantSelected event is what starts every journal load.
        /// </summary>
        private Dralalio.Controls.CtrlSelectionMandant ctrlSelectionMandant1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem alsGelöschtMarkiertToolStripMenuItem;
        /// <summary>
        /// Hidden in the load handler when the FIBU setting is FIBU.Agenda.
        /// </summary>
        private ToolStripMenuItem tsmiShowWE;
        private BindingSource bindingSource1;

        int _nKanzlei = 0;
        int _nMandNr = -1;
        int _nBetriebNr = 0;
        /// <summary>
        /// Starts as true and is overwritten in the load handler from the user's VIEW_SYSFLD
        /// setting. GetStandardColumnsDesc reads it at call time to set the Visible flag of the
        /// A_ZEIT, A_DATUM, A_NAME and AROEXT columns.
        /// </summary>
        private bool _bShowSystemFields = true;

        /// <summary>
        /// Typed table the grid binds to. It stays null until the load handler creates it, so
        /// SetMandant and InitMainGrid must only run after Load. InitMainGrid clears and refills
        /// it, and replaces it with a new empty table when a load fails.
        /// </summary>
        DsJournalBuMainSplitSuchtab.BU_MAIN_SPLIT_SUCHTABDataTable _Juornal = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Browsable(false) keeps this property out of the designer's property grid. A value set
        /// before Load is replaced there by the user-context setting.
        /// </summary>
        [Browsable(false)]
        public bool ShowSystemFields
        {
            get => _bShowSystemFields;
            set => _bShowSystemFields = value;
        }

        public event EventHandler<JournalDocSelectedEventArgs> DocSelected;

        /// <summary>
        /// Passes a one-element LicenseModel list to the UVComponent base. The font is assigned
        /// after InitializeComponent so it replaces the designer's font for the control.
        /// </summary>
        public UAJournalMaskCtrl()
            : base(new List<LicenseModel> { LicenseModel.Enterprise })
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        protected bool LoadColumnProfile()
        {
            bool bRet = true;
            return bRet;
        }

        private void ComputeColumnHash()
        {
        }

        /// <summary>
        /// The DesignMode guard keeps the designer from reading the runtime system and user
        /// contexts, which this handler depends on.
        /// </summary>
        private void UAJournalMaskCtrl_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Hands the selector the ODBC connection string, the UNIMM executable path, the
                // user's short name, the FIBU and OEM settings and the ini path, which it needs
                // before it can offer clients.
                ctrlSelectionMandant1.InitializeControl(
                    Context.SystemContext.Data.DBContext.ConnStrUD,
                    Context.SystemContext.Data.DirectoryContext.Exe.UNIMM,
                    Context.UserContext.Data.StrKuerzel,
                    Context.SystemContext.Data.Fibu,
                    Context.SystemContext.Data.OEM,
                    Context.SystemContext.Data.DirectoryContext.UnidesIniPath);
                
                // Must exist before the first MandantSelected event, because SetMandant and
                // InitMainGrid call Clear on it without a null check.
                _Juornal = new DsJournalBuMainSplitSuchtab.BU_MAIN_SPLIT_SUCHTABDataTable();
                // System fields are shown only when VIEW_SYSFLD is exactly "E". Any other value,
                // including an empty one, hides them.
                _bShowSystemFields = Context.UserContext.Data.VIEW_SYSFLD == "E";

                LoadColumnProfile();

                if (Context.SystemContext.Data.Fibu == FIBU.Agenda)
                {
                    this.tsmiShowWE.Visible = false;
                }

                // The handler is attached last, after the journal table exists. A selection raised
                // before this point is therefore not handled.
                ctrlSelectionMandant1.MandantSelected += new EventHandler<Controls.MandantSelectedEventArgs>(ctrlSelectionMandant1_MandantSelected);
            }
        }     

        private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
        }

        /// <summary>
        /// Passes only the client number and KANZLEI from the event's MandantInfo on to SetMandant.
        /// </summary>
        void ctrlSelectionMandant1_MandantSelected(object sender, Controls.MandantSelectedEventArgs e)
        {
            // Event seitens CtrlSelectionMandant1
            SetMandant(e.MandantInfo.MANDANTENNR, e.MandantInfo.KANZLEI);
        }

        public void ClearSelected()
        {
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil. A null input returns null, and string.Format then inserts an
        /// empty string for it.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Loads all rows for the given AROs into _Juornal and rebinds the grid. A null or empty
        /// list returns at once and leaves the grid and table unchanged.
        /// </summary>
        private void InitMainGrid(List<string> slMandantAROs)
        {
            if (slMandantAROs == null || slMandantAROs.Count == 0)
                return;

            var sConn = Context.SystemContext.Data.DBContext.ConnStrUD;

            using (var conn = new System.Data.Odbc.OdbcConnection(sConn))
            {
                // The connection is opened before the temp table helper runs, because the helper
                // works on this connection.
                conn.Open();
                // The temp table lives until the end of this using block. This covers building the
                // query text, running the reader and binding the grid.
                using (var temptable = TempTableHandler.Create_TAB_V_KUERZEL_ORDNER_EXT(Context.SystemContext.Data.DBContext.DbType, Context.UserContext.Data.StrKuerzel, conn))
                {
                    string strJoinPart = "";

                    // Starts at index 1 because element 0 goes into the opening of the condition
                    // below. For ["A","B","C"] this loop produces " or ARO = 'B' or ARO = 'C'".
                    for (int i = 1; i < slMandantAROs.Count; i++)
                    {
                        strJoinPart += string.Format(" or ARO = '{0}'", EscapeSqlLiteral(slMandantAROs[i]));
                    }

                    // Joins the first ARO with the or-parts, giving for example "(ARO = 'A' or ARO
                    // = 'B' or ARO = 'C')". A one-element list yields "(ARO = 'A')".
                    string strJoinCondition = string.Format("(ARO = '{0}'{1})", EscapeSqlLiteral(slMandantAROs[0]), strJoinPart);

                    var gs = STT_GLB_SETTINGS.FromUserContext(Context.UserContext);

                    var uVStandardFieldSettings = Context.UserContext.Data.UVStandardFieldSettings;
                    // Adds the revision-number flag to the copied field settings if it is missing.
                    // The user's stored setting is not changed; only gs receives the combined
                    // value.
                    if (!uVStandardFieldSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.UDIncludeRevisionNumber))
                        uVStandardFieldSettings |= UAManagement.Archiv.UV_SYSFIELDS.UDIncludeRevisionNumber;

                    gs.UVStandardFieldSettings = uVStandardFieldSettings;

                    // BuildQuery turns the ARO condition into query text, using the user's hit
                    // limit, the last-revision setting, the global settings and the temp table.
                    // That text is embedded below as the derived table JOINSEL, so it must return
                    // a UID_THIS column.
                    strJoinCondition = SuchTabTypedExt.BuildQuery("", strJoinCondition, Context.UserContext.Data.VIEW_MAXTREFFER, Context.UserContext.Data.VIEWER_SEARCH_LAST_REVISION, gs, temptable, true);

                    // Main rows come from SYS_BU_MAIN_ARC with ROW_POOL 'm' and POS -1. Split rows
                    // come from SYS_BU_SPLIT_ARC with ROW_POOL 's' and NULL for the columns only
                    // main rows carry. UNION removes rows that are identical in every column.
                    // UID_THIS_DEL is non-null only when SYS_ARC_DOC_DELETED has an entry for the
                    // document. HAS_WE comes from the left join on SYS_BU_WK_ARC.
                    var strView = $@"
SELECT     
 sst.UID_THIS, sst.ARO, sst.A_NAME, sst.A_DATUM, sst.A_ZEIT, sst.UID_BASE, sst.CHILD_COUNT, sbma.ROW_POOL, sadd.UID_THIS AS UID_THIS_DEL, 
                      sbuwkarc.RECH_HEFT_ID_ARC AS HAS_WE, NULL AS SYS_STATUS, sbma.WKZ, sbma.BRUTTO, sbma.NETTO, sbma.SH, sbma.BELEGFELD1, sbma.BELEGDATUM, sbma.KONTO, 
                      sbma.KONTO_BEZ_, sbma.UST_ID, sbma.FAELLIGKEIT, sbma.SL_BU, sbma.GKONTO, sbma.GKONTO_BEZ_, sbma.BUTEXT, sbma.KOST1, sbma.KOST_1_BEZ_, sbma.KOST2, 
                      sbma.KOST_2_BEZ_, sbma.KOSTMENGE, sbma.BELEGFELD2, sbma.MWST, sbma.BELEGART, sbma.SA, sbma.BKZ, sbma.EING_DATUM, sbma.MW1, sbma.MWST_BETRAG_1, sbma.MW2, 
                      sbma.MWST_BETRAG_2, sbma.KST, sbma.KTR, sbma.ZKZ, sbma.N_T, sbma.SK_PERCENT, sbma.SK_SKONTOABZUG, sbma.SK_T, sbma.RA, sbma.BLZ, sbma.BANKKONTO, 
                      sbma.VERWENDUNGSZWECK, sbma.SK_FRIST, sbma.AUFTR_NR_, sbma.UKNR, sbma.SYS_STRING_01, sbma.SYS_STRING_02, sbma.SYS_STRING_03, sbma.SYS_STRING_04, 
                      sbma.SYS_STRING_05, sbma.SYS_STRING_06, sbma.SYS_STRING_07, sbma.SYS_STRING_08, sbma.SYS_STRING_09, sbma.SYS_STRING_10, sbma.SYS_DATUM_01, sbma.SYS_DATUM_02, 
                      sbma.SYS_DATUM_03, sbma.SYS_DATUM_04, sbma.SYS_DATUM_05, sbma.BU_SPLIT_ID, sbma.BUCHFLAG, sbma.SPLITNR, sbma.BU_SLPIT_GUID, sbma.WF_ID, sbma.KUERZEL as KUERZEL_SPLIT, 
                      sbma.ERSTELLT, sbma.POS, AROEXT
FROM         dbo.SYS_SUCHTAB AS sst 
INNER JOIN (SELECT     HEFT_ID, 'm' AS ROW_POOL, WKZ, BRUTTO, NETTO, SH, BELEGFELD1, BELEGDATUM, KONTO, UST_ID, FAELLIGKEIT, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, 
                                                   BELEGFELD2, MWST, BELEGART, SA, BKZ, EING_DATUM, MW1, MWST_BETRAG_1, MW2, MWST_BETRAG_2, KST, KTR, ZKZ, N_T, SK_PERCENT, SK_SKONTOABZUG, SK_T, RA, 
                                                   BLZ, BANKKONTO, VERWENDUNGSZWECK, SK_FRIST, AUFTR_NR_, KONTO_BEZ_, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, SYS_STRING_01, SYS_STRING_02, 
                                                   SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, 
                                                   SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, NULL AS BU_SPLIT_ID, NULL AS BUCHFLAG, NULL AS SPLITNR, NULL AS BU_SLPIT_GUID, NULL AS WF_ID, NULL 
                                                   AS KUERZEL, NULL AS ERSTELLT, - 1 AS POS
                            FROM          dbo.SYS_BU_MAIN_ARC
                            UNION
                            SELECT     HEFT_ID, 's' AS ROW_POOL, NULL AS WKZ, BRUTTO, NETTO, NULL AS SH, NULL AS BELEGFELD1, NULL AS BELEGDATUM, NULL AS KONTO, NULL AS UST_ID, NULL 
                                                  AS FAELLIGKEIT, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, MWST, NULL AS BELEGART, NULL AS SA, NULL AS BKZ, NULL AS EING_DATUM, NULL 
                                                  AS MW1, NULL AS MWST_BETRAG_1, NULL AS MW2, NULL AS MWST_BETRAG_2, KST, KTR, NULL AS ZKZ, NULL AS N_T, NULL AS SK_PERCENT, NULL 
                                                  AS SK_SKONTOABZUG, NULL AS SK_T, NULL AS RA, NULL AS BLZ, NULL AS BANKKONTO, NULL AS VERWENDUNGSZWECK, NULL AS SK_FRIST, NULL AS AUFTR_NR_, NULL 
                                                  AS KONTO_BEZ_, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, 
                                                  SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SPLIT_ID, 
                                                  BUCHFLAG, SPLITNR, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS
                            FROM         dbo.SYS_BU_SPLIT_ARC) AS sbma ON sst.UID_THIS = sbma.HEFT_ID 
inner join ({strJoinCondition}) JOINSEL on (JOINSEL.UID_THIS = sst.UID_THIS)
LEFT OUTER JOIN dbo.SYS_ARC_DOC_DELETED AS sadd ON sadd.UID_THIS = sst.UID_THIS 

LEFT OUTER JOIN dbo.SYS_BU_WK_ARC AS sbuwkarc ON sbuwkarc.RECH_HEFT_ID_ARC = sst.UID_THIS

";

                    // Any exception from executing, reading or filling the table is handled by the
                    // catch below. The grid is bound afterwards on both paths.
                    try
                    {
                        var sqlCmd = new OdbcCommand(strView, conn);

                        using (var rdo = sqlCmd.ExecuteReader())
                        {
                            // Clearing first means a new client selection replaces the previous
                            // rows instead of adding to them.
                            _Juornal.Clear();

                            // Maps each result column name to its position. The map is only used
                            // to check whether AROEXT and UID_BASE are present in the result.
                            var fieldNameToOrdinalMapping = new Dictionary<string, int>();
                            for (int i = 0; i < rdo.VisibleFieldCount; i++)
                            {
                                fieldNameToOrdinalMapping.Add(rdo.GetName(i), i);

                            }

                            // A date equal to 1900-01-01 is treated like DBNull, and the matching
                            // column is left unset in the row.
                            DateTime dNullDate = new DateTime(1900, 1, 1);

                            while (rdo.Read())
                            {
                                DsJournalBuMainSplitSuchtab.BU_MAIN_SPLIT_SUCHTABRow dr = _Juornal.NewBU_MAIN_SPLIT_SUCHTABRow();
                                // ToString on a DBNull value gives an empty string, so NULL string
                                // columns arrive as "" rather than being left unset.
                                dr.SL_BU = (rdo["SL_BU"]).ToString();
                                dr.BELEGFELD1 = (rdo["BELEGFELD1"]).ToString();
                                dr.BUTEXT = (rdo["BUTEXT"]).ToString();
                                dr.GKONTO_BEZ_ = (rdo["GKONTO_BEZ_"]).ToString();
                                dr.KONTO_BEZ_ = (rdo["KONTO_BEZ_"]).ToString();
                                dr.KOST1 = (rdo["KOST1"]).ToString();
                                dr.KOST_1_BEZ_ = (rdo["KOST_1_BEZ_"]).ToString();
                                dr.KOST2 = (rdo["KOST2"]).ToString();
                                dr.KOST_2_BEZ_ = (rdo["KOST_2_BEZ_"]).ToString();
                                dr.KOSTMENGE = (rdo["KOSTMENGE"]).ToString();
                                dr.BELEGFELD2 = (rdo["BELEGFELD2"]).ToString();
                                dr.UST_ID = (rdo["UST_ID"]).ToString();
                                // The row's HEFT_ID is filled from the query's UID_THIS, which is
                                // the search-table id the main and split rows were joined on.
                                dr.HEFT_ID = (rdo["UID_THIS"]).ToString();
                                dr.A_NAME = (rdo["A_NAME"]).ToString();
                                dr.WKZ = (rdo["WKZ"]).ToString();

                                dr.ARO = (rdo["ARO"]).ToString();
                                // Columns missing from the result set fall back to an empty string
                                // instead of throwing on the indexer.
                                dr.AROEXT = (fieldNameToOrdinalMapping.ContainsKey("AROEXT") ? rdo["AROEXT"].ToString() : "");
                                dr.UID_BASE = (fieldNameToOrdinalMapping.ContainsKey("UID_BASE") ? rdo["UID_BASE"].ToString() : "");

                                dr.SYS_STRING_01 = (rdo["SYS_STRING_01"]).ToString();
                                dr.SYS_STRING_02 = (rdo["SYS_STRING_02"]).ToString();
                                dr.SYS_STRING_03 = (rdo["SYS_STRING_03"]).ToString();
                                dr.SYS_STRING_04 = (rdo["SYS_STRING_04"]).ToString();
                                dr.SYS_STRING_05 = (rdo["SYS_STRING_05"]).ToString();
                                dr.SYS_STRING_06 = (rdo["SYS_STRING_06"]).ToString();
                                dr.SYS_STRING_07 = (rdo["SYS_STRING_07"]).ToString();
                                dr.SYS_STRING_08 = (rdo["SYS_STRING_08"]).ToString();
                                dr.SYS_STRING_09 = (rdo["SYS_STRING_09"]).ToString();
                                dr.SYS_STRING_10 = (rdo["SYS_STRING_10"]).ToString();

                                double dTemp = 0;
                                if (double.TryParse((rdo["BRUTTO"]).ToString(), out dTemp))
                                    dr.BRUTTO = dTemp;

                                // On a failed parse, TryParse sets dTemp to 0. SH is therefore "S"
                                // only for a positive BRUTTO, and "H" for zero, negative or
                                // unparsable values.
                                double sign =
                                    double.TryParse((rdo["BRUTTO"]).ToString(), out dTemp) ? dTemp : 0;
                                dr.SH = dTemp <= 0 ? "H" : "S";

                                DateTime dTemp2;
                                // Each date column is set only when it is not DBNull, parses as a
                                // DateTime and differs from dNullDate. Otherwise it stays unset.
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_DATUM_01"))) && DateTime.TryParse((rdo["SYS_DATUM_01"]).ToString(), out dTemp2) && dTemp2 != dNullDate)
                                    dr.SYS_DATUM_01 = dTemp2;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_DATUM_02"))) && DateTime.TryParse((rdo["SYS_DATUM_02"]).ToString(), out dTemp2) && dTemp2 != dNullDate)
                                    dr.SYS_DATUM_02 = dTemp2;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_DATUM_03"))) && DateTime.TryParse((rdo["SYS_DATUM_03"]).ToString(), out dTemp2) && dTemp2 != dNullDate)
                                    dr.SYS_DATUM_03 = dTemp2;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_DATUM_04"))) && DateTime.TryParse((rdo["SYS_DATUM_04"]).ToString(), out dTemp2) && dTemp2 != dNullDate)
                                    dr.SYS_DATUM_04 = dTemp2;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_DATUM_05"))) && DateTime.TryParse((rdo["SYS_DATUM_05"]).ToString(), out dTemp2) && dTemp2 != dNullDate)
                                    dr.SYS_DATUM_05 = dTemp2;

                                // The multiplier follows SH: 1 for "H" and -1 for "S". It is
                                // applied to BRUTTO here and to NETTO further down.
                                short w = 1;
                                switch(dr.SH)
                                {
                                    case "H":
                                        break;
                                    case "S":
                                        w = -1;
                                        break;
                                }

                                // Stores the amount with the sign set by w. BRUTTO 120 gives SH
                                // "S", w -1 and a stored value of -120. BRUTTO -50 gives SH "H", w
                                // 1 and 50. An unparsable value gives 0.
                                dr.BRUTTO = w * Math.Abs(sign);

                                DateTime dTemp3;
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("A_DATUM"))) && DateTime.TryParse((rdo["A_DATUM"]).ToString(), out dTemp3) && dTemp3 != dNullDate)
                                    dr.A_DATUM = dTemp3;

                                dr.A_ZEIT = (rdo["A_ZEIT"]).ToString();

                                DateTime dTemp4;
                                // The reader's BELEGDATUM is written to the row's EING_DATUM
                                // column. In the FIBU.Agenda branch below, a valid EING_DATUM from
                                // the reader then overwrites it.
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("BELEGDATUM"))) && DateTime.TryParse((rdo["BELEGDATUM"]).ToString(), out dTemp4) && dTemp4 != dNullDate)
                                    dr.EING_DATUM = dTemp4;

                                DateTime dTemp5;
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("FAELLIGKEIT"))) && DateTime.TryParse((rdo["FAELLIGKEIT"]).ToString(), out dTemp5) && dTemp5 != dNullDate)
                                    dr.FAELLIGKEIT = dTemp5;

                                long lTemp3 = 0;
                                // A stored -1 counts as no account, as does DBNull or a
                                // non-numeric value. In all these cases KONTO stays unset.
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("KONTO"))) && long.TryParse((rdo["KONTO"]).ToString(), out lTemp3) && lTemp3 != -1)
                                {
                                    dr.KONTO = lTemp3;
                                }

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("GKONTO"))) && long.TryParse((rdo["GKONTO"]).ToString(), out lTemp3) && lTemp3 != -1)
                                {
                                    dr.GKONTO = lTemp3;
                                }

                                int iTemp3 = 0;
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("UKNR"))) && int.TryParse((rdo["UKNR"]).ToString(), out iTemp3) && iTemp3 != -1)
                                    dr.UKNR = iTemp3;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("SYS_STATUS"))) && int.TryParse((rdo["SYS_STATUS"]).ToString(), out iTemp3) && iTemp3 != -1)
                                    dr.SYS_STATUS = iTemp3;

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("CHILD_COUNT"))) && int.TryParse((rdo["CHILD_COUNT"]).ToString(), out iTemp3) && iTemp3 != -1)
                                    dr.CHILD_COUNT = iTemp3;

                                // A row is marked with "1" only when the deleted-documents join
                                // matched. Otherwise UID_THIS_DEL stays unset.
                                if (!(rdo.IsDBNull(rdo.GetOrdinal("UID_THIS_DEL"))))
                                    dr.UID_THIS_DEL = "1";

                                if (double.TryParse((rdo["MWST"]).ToString(), out dTemp))
                                    dr.MWST = dTemp;

                                // These columns are returned by the query for every FIBU setting,
                                // but they are copied only for FIBU.Agenda. For other settings
                                // they stay at their defaults.
                                if (Context.SystemContext.Data.Fibu == FIBU.Agenda)
                                {
                                    dr.KST = (rdo["KST"]).ToString();
                                    dr.KTR = (rdo["KTR"]).ToString();
                                    dr.BLZ = (rdo["BLZ"]).ToString();
                                    dr.BANKKONTO = (rdo["BANKKONTO"]).ToString();
                                    dr.VERWENDUNGSZWECK = (rdo["VERWENDUNGSZWECK"]).ToString();
                                    dr.AUFTR_NR_ = (rdo["AUFTR_NR_"]).ToString();

                                    DateTime dTemp8;
                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("SK_FRIST"))) && DateTime.TryParse((rdo["SK_FRIST"]).ToString(), out dTemp8) && dTemp8 != dNullDate)
                                        dr.SK_FRIST = dTemp8;

                                    DateTime dTemp7;
                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("EING_DATUM"))) && DateTime.TryParse((rdo["EING_DATUM"]).ToString(), out dTemp7) && dTemp7 != dNullDate)
                                        dr.EING_DATUM = dTemp7;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("SA"))) && int.TryParse((rdo["SA"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.SA = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("BKZ"))) && int.TryParse((rdo["BKZ"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.BKZ = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("MW1"))) && int.TryParse((rdo["MW1"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.MW1 = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("MW2"))) && int.TryParse((rdo["MW2"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.MW2 = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("ZKZ"))) && int.TryParse((rdo["ZKZ"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.ZKZ = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("N_T"))) && int.TryParse((rdo["N_T"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.N_T = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("SK_T"))) && int.TryParse((rdo["SK_T"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.SK_T = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("RA"))) && int.TryParse((rdo["RA"]).ToString(), out iTemp3) && iTemp3 != -1)
                                        dr.RA = iTemp3;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("MWST_BETRAG_1"))) && double.TryParse((rdo["MWST_BETRAG_1"]).ToString(), out dTemp))
                                        dr.MWST_BETRAG_1 = dTemp;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("MWST_BETRAG_2"))) && double.TryParse((rdo["MWST_BETRAG_2"]).ToString(), out dTemp))
                                        dr.MWST_BETRAG_2 = dTemp;

                                    // NETTO uses the same sign as BRUTTO. With w -1, a NETTO of
                                    // 100 is stored as -100.
                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("NETTO"))) && double.TryParse((rdo["NETTO"]).ToString(), out dTemp))
                                        dr.NETTO = w * Math.Abs(dTemp);

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("SK_PERCENT"))) && double.TryParse((rdo["SK_PERCENT"]).ToString(), out dTemp))
                                        dr.SK_PERCENT = dTemp;

                                    if (!(rdo.IsDBNull(rdo.GetOrdinal("SK_SKONTOABZUG"))) && double.TryParse((rdo["SK_SKONTOABZUG"]).ToString(), out dTemp))
                                        dr.SK_SKONTOABZUG = dTemp;
                                }

                                // Holds 'm' for a main row or 's' for a split row, as set in the
                                // query's union.
                                dr.ROW_POOL = (rdo["ROW_POOL"]).ToString();

                                int xx = 0;
                                // Main rows select NULL for BUCHFLAG. Its ToString is "", the
                                // parse fails and BUCHFLAG stays unset.
                                if(int.TryParse((rdo["BUCHFLAG"]).ToString(), out xx))
                                    dr.BUCHFLAG = xx;
                                dr.BU_SLPIT_GUID = (rdo["BU_SLPIT_GUID"]).ToString();
                                dr.WF_ID = (rdo["WF_ID"]).ToString();
                                // The split KUERZEL is selected under the alias KUERZEL_SPLIT, so
                                // it must be read by that name here.
                                dr.KUERZEL = (rdo["KUERZEL_SPLIT"]).ToString();

                                if (!(rdo.IsDBNull(rdo.GetOrdinal("ERSTELLT"))) && DateTime.TryParse((rdo["ERSTELLT"]).ToString(), out dTemp4) && dTemp4 != dNullDate)
                                    dr.ERSTELLT = dTemp4;

                                // Applies to every FIBU setting, with the same sign rule: NETTO 80
                                // on an "H" row is stored as 80, on an "S" row as -80.
                                if (double.TryParse((rdo["NETTO"]).ToString(), out dTemp))
                                    dr.NETTO = w * Math.Abs(dTemp);

                                // Each reader row becomes exactly one table row, so the grid shows
                                // as many rows as the query returned.
                                _Juornal.Rows.Add(dr);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Shows the full exception text. A new empty table then replaces _Juornal,
                        // so rows added before the failure are discarded and the grid binds to an
                        // empty table.
                        MessageBox.Show(ex.ToString(), "Fehler");
                        _Juornal = new DsJournalBuMainSplitSuchtab.BU_MAIN_SPLIT_SUCHTABDataTable();
                    }

                    //Anzeige Informations
                    ultraGrid1.DataSource = _Juornal;
                    // Runs after both the success and the failure path, so the grid always shows
                    // the current _Juornal.
                    ultraGrid1.DataBind();
                }
            }
        }

        /// <summary>
        /// Loads the journal for the chosen client. When no invoice ARO exists or the first one is
        /// empty, it empties the grid's table and returns.
        /// </summary>
        void SetMandant(int nMandNr, int nKanzlei)
        {
            // Returns the client's AROs for the current FIBU setting. SetMandant relies on element
            // 0 being set when the client has any.
            var aros = UAManagement.Fibu.Mandant.GetMandantenRechnungsARO(nMandNr, nKanzlei, Context.SystemContext.Data.Fibu);

            if (aros.Length == 0 || string.IsNullOrEmpty(aros[0]))
            {
                _Juornal.Clear();
                return;
            }

            if (Context.SystemContext.Data.GetStaticCustomMaskConfig() == null)
                GetStandardColumnsDesc(Context.SystemContext.Data.Fibu);

            // By this point the list has at least one element and its first ARO is not empty, so
            // InitMainGrid gets past its empty-list check.
            InitMainGrid(aros.ToList());
        }

        /// <summary>
        /// base.Start runs first, and only then is the custom mask configuration checked.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            var mask = Context.SystemContext.Data.GetStaticCustomMaskConfig();

            if (mask == null)
            {
                var std = GetStandardColumnsDesc(Context.SystemContext.Data.Fibu);
            }
        }

        /// <summary>
        /// Builds a new array on each call. It always starts with the hidden HEFT_ID, UID_BASE and
        /// CHILD_COUNT columns. HAS_WE is added only when ShowWorkflowTab_UD is set. The four
        /// system columns and IS_MAIN_BU follow, and then the FIBU-specific set. For example,
        /// FIBU.DATEV with the workflow tab off gives 3 + 4 + 1 + 15 = 23 descriptions.
        /// </summary>
        public JournalColumnDescription[] GetStandardColumnsDesc(FIBU eFibu)
        {
            List<JournalColumnDescription> cols = new List<JournalColumnDescription>();
            cols.Add(new JournalColumnDescription { Name = "HEFT_ID", ObjectType = typeof(string), Caption = "HEFT_ID", Visible = false });
            cols.Add(new JournalColumnDescription { Name = "UID_BASE", ObjectType = typeof(string), Caption = "UID_BASE", Visible = false });
            cols.Add(new JournalColumnDescription { Name = "CHILD_COUNT", ObjectType = typeof(int), Caption = "CHILD_COUNT", Visible = false });

            if (Context.SystemContext.Data.ShowWorkflowTab_UD)
            {
                cols.Add(new JournalColumnDescription { Name = "HAS_WE", ObjectType = typeof(string), Caption = "Währung"});
            }

            // Visibility is read from _bShowSystemFields when this method is called. A call before
            // the load handler therefore sees the default value true.
            cols.Add(new JournalColumnDescription { Name = "A_ZEIT", ObjectType = typeof(string), Caption = "A_Zeit", Visible = _bShowSystemFields });
            cols.Add(new JournalColumnDescription { Name = "A_DATUM", ObjectType = typeof(string), Caption= "A_Datum", Visible = _bShowSystemFields });
            cols.Add(new JournalColumnDescription { Name = "A_NAME", ObjectType = typeof(string), Caption = "A_Name", Visible = _bShowSystemFields });
            cols.Add(new JournalColumnDescription { Name = "AROEXT", ObjectType = typeof(string), Caption = "Archivordner", Visible = _bShowSystemFields });

            cols.Add(new JournalColumnDescription { Name = "IS_MAIN_BU", ObjectType = typeof(bool), Caption = "" });

            // FIBU.Agenda, BESIFTWE and VarioAS400 add no columns here, and any FIBU value not
            // listed also adds none. The Unidata, EasyReader, DATEV and Horwath group adds 15
            // columns, AevisEvidenzsystem adds 19 and BestBUF adds 16.
            switch (eFibu)

            {
                case FIBU.Unidata:
                case FIBU.EasyReader:
                case FIBU.DATEV:
                case FIBU.Horwath:
                    {
                        cols.Add(new JournalColumnDescription { Name = "WKZ", ObjectType = typeof(String), Caption = "Währung" });
                        cols.Add(new JournalColumnDescription { Name = "BRUTTO", ObjectType = typeof(double), Caption = "Umsatz" });
                        cols.Add(new JournalColumnDescription { Name = "SH", ObjectType = typeof(String), Caption = "SH", Unbounded = true });
                        cols.Add(new JournalColumnDescription { Name = "BU", ObjectType = typeof(String), Caption = "BU" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO", ObjectType = typeof(long), Caption = "Gegenkonto" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO_BEZ_", ObjectType = typeof(long), Caption = "Gegenkonto Bez." });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD1", ObjectType = typeof(String), Caption = "Belegfeld 1" });
                        cols.Add(new JournalColumnDescription { Name = "BELEGDATUM", ObjectType = typeof(DateTime), Caption = "Datum" });
                        cols.Add(new JournalColumnDescription { Name = "KONTO", ObjectType = typeof(long), Caption = "Konto" });
                        cols.Add(new JournalColumnDescription { Name = "BUTEXT", ObjectType = typeof(String), Caption = "Text" });
                        cols.Add(new JournalColumnDescription { Name = "UST_ID", ObjectType = typeof(String), Caption = "USt-ID" });
                        cols.Add(new JournalColumnDescription { Name = "KOST1", ObjectType = typeof(String), Caption = "Kost 1" });
                        cols.Add(new JournalColumnDescription { Name = "KOST2", ObjectType = typeof(String), Caption = "Kost 2" });
                        cols.Add(new JournalColumnDescription { Name = "KOSTMENGE", ObjectType = typeof(String), Caption = "Kostmenge" });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD2", ObjectType = typeof(String), Caption = "Belegfeld 2" });

                    }
                    break;

                // This set differs from the first group in three ways: the BU caption is "SL", the
                // set adds KONTO_BEZ_, KOST_1_BEZ_ and KOST_2_BEZ_, and it ends with FAELLIGKEIT.
                case FIBU.AevisEvidenzsystem:
                    {
                        cols.Add(new JournalColumnDescription { Name = "WKZ", ObjectType = typeof(String), Caption = "Währung" });
                        cols.Add(new JournalColumnDescription { Name = "BRUTTO", ObjectType = typeof(double), Caption = "Umsatz" });
                        cols.Add(new JournalColumnDescription { Name = "SH", ObjectType = typeof(String), Caption = "SH", Unbounded = true });
                        cols.Add(new JournalColumnDescription { Name = "BU", ObjectType = typeof(String), Caption = "SL" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO", ObjectType = typeof(long), Caption = "Gegenkonto" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO_BEZ_", ObjectType = typeof(long), Caption = "Gegenkonto Bez." });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD1", ObjectType = typeof(String), Caption = "Belegfeld 1" });
                        cols.Add(new JournalColumnDescription { Name = "BELEGDATUM", ObjectType = typeof(DateTime), Caption = "Datum" });
                        cols.Add(new JournalColumnDescription { Name = "KONTO", ObjectType = typeof(long), Caption = "Konto" });
                        cols.Add(new JournalColumnDescription { Name = "KONTO_BEZ_", ObjectType = typeof(long), Caption = "Konto" });
                        cols.Add(new JournalColumnDescription { Name = "BUTEXT", ObjectType = typeof(String), Caption = "Text" });
                        cols.Add(new JournalColumnDescription { Name = "UST_ID", ObjectType = typeof(String), Caption = "USt-ID" });
                        cols.Add(new JournalColumnDescription { Name = "KOST1", ObjectType = typeof(String), Caption = "Kost 1" });
                        cols.Add(new JournalColumnDescription { Name = "KOST_1_BEZ_", ObjectType = typeof(String), Caption = "Kost 1 Bez." });
                        cols.Add(new JournalColumnDescription { Name = "KOST2", ObjectType = typeof(String), Caption = "Kost 2" });
                        cols.Add(new JournalColumnDescription { Name = "KOST_2_BEZ_", ObjectType = typeof(String), Caption = "Kost 2 Bez." });
                        cols.Add(new JournalColumnDescription { Name = "KOSTMENGE", ObjectType = typeof(String), Caption = "Kostmenge" });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD2", ObjectType = typeof(String), Caption = "Belegfeld 2" });
                        cols.Add(new JournalColumnDescription { Name = "FAELLIGKEIT", ObjectType = typeof(DateTime), Caption = "Fälligkeit" });
                    }
                    break;

                case FIBU.Agenda:
                    break;

                case FIBU.BESIFTWE:
                    break;

                // This set matches the first group except for the "SL" caption on BU, the
                // "Kostenart " caption on KOSTMENGE and a trailing FAELLIGKEIT column.
                case FIBU.BestBUF:
                    {
                        cols.Add(new JournalColumnDescription { Name = "WKZ", ObjectType = typeof(String), Caption = "Währung" });
                        cols.Add(new JournalColumnDescription { Name = "BRUTTO", ObjectType = typeof(double), Caption = "Umsatz" });
                        cols.Add(new JournalColumnDescription { Name = "SH", ObjectType = typeof(String), Caption = "SH", Unbounded = true });
                        cols.Add(new JournalColumnDescription { Name = "BU", ObjectType = typeof(String), Caption = "SL" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO", ObjectType = typeof(long), Caption = "Gegenkonto" });
                        cols.Add(new JournalColumnDescription { Name = "GKONTO_BEZ_", ObjectType = typeof(long), Caption = "Gegenkonto Bez." });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD1", ObjectType = typeof(String), Caption = "Belegfeld 1" });
                        cols.Add(new JournalColumnDescription { Name = "BELEGDATUM", ObjectType = typeof(DateTime), Caption = "Datum" });
                        cols.Add(new JournalColumnDescription { Name = "KONTO", ObjectType = typeof(long), Caption = "Konto" });
                        cols.Add(new JournalColumnDescription { Name = "BUTEXT", ObjectType = typeof(String), Caption = "Text" });
                        cols.Add(new JournalColumnDescription { Name = "UST_ID", ObjectType = typeof(String), Caption = "USt-ID" });
                        cols.Add(new JournalColumnDescription { Name = "KOST1", ObjectType = typeof(String), Caption = "Kost 1" });
                        cols.Add(new JournalColumnDescription { Name = "KOST2", ObjectType = typeof(String), Caption = "Kost 2" });
                        cols.Add(new JournalColumnDescription { Name = "KOSTMENGE", ObjectType = typeof(String), Caption = "Kostenart " });
                        cols.Add(new JournalColumnDescription { Name = "BELEGFELD2", ObjectType = typeof(String), Caption = "Belegfeld 2" });
                        cols.Add(new JournalColumnDescription { Name = "FAELLIGKEIT", ObjectType = typeof(DateTime), Caption = "Fälligkeit" });
                    }
                    break;

                case FIBU.VarioAS400:
                    break;
            }

            return cols.ToArray();
        }

        /// <summary>
        /// components owns the toolbars manager, the context menu and the binding source, because
        /// all three were created with this container. It is disposed before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer setup. A locked toolbar "utbAddJournal" holds the client picker, found by
        /// ControlName, plus the "Bericht" and "Refresh" buttons. The grid fills a panel with
        /// filtering, multi-column sorting and the OutlookGroupBy view. The picker's own Location
        /// is outside the panel's visible area. The Load event is wired to the load handler at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbAddJournal");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MandantAuswKey");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bericht");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MandantAuswKey");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this._UAJouralCtrl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UAJouralCtrl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UAJouralCtrl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.UAJournalMaskCtrl_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ctrlSelectionMandant1 = new Dralalio.Controls.CtrlSelectionMandant();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.alsGelöschtMarkiertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowWE = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.UAJournalMaskCtrl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Top
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Top";
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(836, 31);
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Top.UseAppStyling = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(427, 260);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(257, 59);
            controlContainerTool1.ControlName = "ctrlSelectionMandant1";
            controlContainerTool1.InstanceProps.Width = 244;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool1,
            buttonTool1,
            buttonTool2});
            ultraToolbar1.Settings.ToolSpacing = 2;
            ultraToolbar1.Text = "utbAddJournal";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingBottom = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingLeft = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingRight = 3;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingTop = 3;
            appearance1.Image = global::Dralalio.Properties.Resources.Printer_Forward16;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool3.SharedPropsInternal.Caption = "Bericht";
            buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool3.SharedPropsInternal.ToolTipText = "Berichtvorschau mit Druck- und Exportmöglichkeiten";
            controlContainerTool2.ControlName = "ctrlSelectionMandant1";
            controlContainerTool2.SharedPropsInternal.Caption = "MandantAusw";
            controlContainerTool2.SharedPropsInternal.Width = 244;
            appearance2.Image = global::Dralalio.Properties.Resources.Refresh_Green16;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool4.SharedPropsInternal.Caption = "Aktualisieren [F5]";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool4.SharedPropsInternal.ToolTipText = "Aktualisieren";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            controlContainerTool2,
            buttonTool4});
            this.ultraToolbarsManager1.UseAppStyling = false;
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Bottom
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 597);
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Bottom";
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(836, 0);
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Left
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Left";
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 566);
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Left.UseAppStyling = false;
            // 
            // _UAJouralCtrl_Toolbars_Dock_Area_Right
            // 
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(836, 31);
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Name = "_UAJouralCtrl_Toolbars_Dock_Area_Right";
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 566);
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            this._UAJouralCtrl_Toolbars_Dock_Area_Right.UseAppStyling = false;
            // 
            // UAJournalMaskCtrl_Fill_Panel
            // 
            this.UAJournalMaskCtrl_Fill_Panel.Controls.Add(this.ultraGrid1);
            this.UAJournalMaskCtrl_Fill_Panel.Controls.Add(this.ctrlSelectionMandant1);
            this.UAJournalMaskCtrl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.UAJournalMaskCtrl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UAJournalMaskCtrl_Fill_Panel.Location = new System.Drawing.Point(0, 31);
            this.UAJournalMaskCtrl_Fill_Panel.Name = "UAJournalMaskCtrl_Fill_Panel";
            this.UAJournalMaskCtrl_Fill_Panel.Size = new System.Drawing.Size(836, 566);
            this.UAJournalMaskCtrl_Fill_Panel.TabIndex = 8;
            // 
            // ultraGrid1
            // 
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance3;
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance13;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(836, 566);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            // 
            // ctrlSelectionMandant1
            // 
            this.ctrlSelectionMandant1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSelectionMandant1.Location = new System.Drawing.Point(0, -300);
            this.ctrlSelectionMandant1.Name = "ctrlSelectionMandant1";
            this.ctrlSelectionMandant1.Size = new System.Drawing.Size(244, 21);
            this.ctrlSelectionMandant1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alsGelöschtMarkiertToolStripMenuItem,
            this.tsmiShowWE});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(195, 48);
            // 
            // alsGelöschtMarkiertToolStripMenuItem
            // 
            this.alsGelöschtMarkiertToolStripMenuItem.Checked = true;
            this.alsGelöschtMarkiertToolStripMenuItem.CheckOnClick = true;
            this.alsGelöschtMarkiertToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.alsGelöschtMarkiertToolStripMenuItem.Name = "alsGelöschtMarkiertToolStripMenuItem";
            this.alsGelöschtMarkiertToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.alsGelöschtMarkiertToolStripMenuItem.Text = "Als gelöscht markieren";
            // 
            // tsmiShowWE
            // 
            this.tsmiShowWE.Name = "tsmiShowWE";
            this.tsmiShowWE.Size = new System.Drawing.Size(194, 22);
            this.tsmiShowWE.Text = "Wareneingang zeigen";
            // 
            // bindingSource1
            // 
            this.bindingSource1.Position = 0;
            // 
            // UAJournalMaskCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.UAJournalMaskCtrl_Fill_Panel);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._UAJouralCtrl_Toolbars_Dock_Area_Top);
            this.Name = "UAJournalMaskCtrl";
            this.Size = new System.Drawing.Size(836, 597);
            this.Load += new System.EventHandler(this.UAJournalMaskCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.UAJournalMaskCtrl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
