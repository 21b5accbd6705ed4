/*
 * Shows a journal of booking documents for one selected client. Picking a client in the selection
 * control loads that client's ARO keys and name, then fills the main grid from a SQL query joined
 * against a document search subquery. Changes from the main/split filter object reload the same
 * ARO list with an extra SQL clause, while a reload without a filter clears the grid's column
 * filters. Each result row is parsed field by field, with -1 and 1900-01-01 read as no value, and
 * each row then gets flags for archived goods receipts and splits. Load must run first because it
 * creates the collections bound to both grids.
 */
using common_cs;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Context;
using Dralalio.Controls;
using Dralalio.Properties;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Wawi;
using UAManagement.Archiv;
using Infragistics.Win.UltraWinToolbars;

namespace Dralalio.UACommonUD
{
	public partial class UAJournalCtrl : UVComponent
	{

		#region Fields 

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UAJouralCtrl_Toolbars_Dock_Area_Top;
		protected internal System.Windows.Forms.SplitContainer scJournalAnzeige;
		private Infragistics.Win.UltraWinGrid.UltraGrid _ugMain;
		private Infragistics.Win.UltraWinGrid.UltraGrid _ugSplit;
		private System.Windows.Forms.BindingSource uAJournalMainAddInfosBindingSource;
		private System.Windows.Forms.BindingSource uAJournalSplitAddInfosBindingSource;
		private Controls.CtrlSelectionMandant ctrlSelectionMandant1;
		private ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem alsGelöschtMarkiertToolStripMenuItem;
		private ToolStripMenuItem tsmiShowWE;
		private ToolStripMenuItem tsiExportAs;
		private ToolStripMenuItem tsiExportAsPDF;
		private ToolStripMenuItem tsiExportAsMultiTiff;
		private int _nKanzlei = 0;
		/// <summary>
		/// Client number, firm and site of the current selection; the client number stays -1 until
		/// SetMandant runs.
		/// </summary>
		private int _nMandNr = -1;
		private int _nBetriebNr = 0;
		/// <summary>
		/// Holds the main and split collections bound to the two grids; it is null until the Load
		/// handler creates it, so every reload relies on Load having run.
		/// </summary>
		private UABuchungInfos _Juornal = null;
		/// <summary>
		/// Its FilterChanged event is wired in Load to UpdateData, which carries the filter's SQL
		/// clause into the query.
		/// </summary>
		private JournalMainSplitFilterCondition _mainSplitFilter = new JournalMainSplitFilterCondition();
		/// <summary>
		/// ARO keys of the current client; while empty, InitMainGrid returns before querying.
		/// </summary>
		private List<string> _slMandantAROs = new List<string>();
		/// <summary>
		/// Keeps the last name read successfully; a failed lookup in SetMandant leaves the previous
		/// name in place.
		/// </summary>
		private string _sMandName = "";
		/// <summary>
		/// Set in Load to true only when the user's VIEW_SYSFLD setting is "E".
		/// </summary>
		bool _bShowSystemFields = true;
		private string _strColumnHash = "";
		private System.ComponentModel.IContainer components = null;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Passes the license model list to the base component, then builds the designer layout.
		/// </summary>
		public UAJournalCtrl()
			: base(new List<LicenseModel>() {LicenseModel.Olymp})
		{	
			InitializeComponent();

            // Runs after InitializeComponent, so this 8.25 pt font replaces whatever font the
            // designer set.
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
        }

		#endregion Constructors 

		#region Methods 

		// Private Methods 

		private void UAJouralCtrl_Load(object sender, EventArgs e)
		{
			// Everything below needs the runtime context and database, so the designer view skips
			// it.
			if (DesignMode == false)
			{
				// Set up with the UD connection string, the user abbreviation and the Fibu/OEM
				// settings; its MandantSelected event is wired only further down, after the grids
				// are bound.
				ctrlSelectionMandant1.InitializeControl(
					_Context.SystemContext.Data.DBContext.ConnStrUD,
					_Context.SystemContext.Data.DirectoryContext.Exe.UNIMM,
					_Context.UserContext.Data.StrKuerzel, 
					_Context.SystemContext.Data.Fibu,
					_Context.SystemContext.Data.OEM,
					_Context.SystemContext.Data.DirectoryContext.BririvanIniPath,
					false,
					false);

				_mainSplitFilter.FilterChanged += _kostMainSplitFilter_KostFilterChanged;
				
				// These collections must exist before the grids are bound below and before any
				// client selection or filter change reaches InitMainGrid.
				_Juornal = new UABuchungInfos();
				_Juornal.Mains = new UAJournalMainAddInfos();
				_Juornal.Splits = new UAJournalSplitAddInfos();

				_bShowSystemFields = _Context.UserContext.Data.VIEW_SYSFLD == "E";

                LoadColumnProfile();

                _ugMain.DataSource = _Juornal.Mains;
				_ugMain.DataBind();

                _ugSplit.DataSource = _Juornal.Splits;
				_ugMain.DataBind();

				// Lets the user add summary rows, such as totals, on both grids.
				_ugMain.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.True;
				_ugSplit.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.True;

                // With the Registrier Fibu the goods-receipt menu entry is hidden, matching
                // InitMainGrid, which computes HAS_WE only for other Fibu types.
                if (_Context.SystemContext.Data.Fibu == FIBU.Registrier)
				{
					tsmiShowWE.Visible = false;
				}
				ctrlSelectionMandant1.MandantSelected += ctrlSelectionMandant1_MandantSelected;

				Infragistics.Win.Appearance appRefresh = new Infragistics.Win.Appearance();
				Infragistics.Win.Appearance appXLSExport = new Infragistics.Win.Appearance();
				Infragistics.Win.Appearance appBericht = new Infragistics.Win.Appearance();
				appRefresh.Image = Resources.Refresh_Green24;
				appXLSExport.Image = Resources.SpreadsheetNumbers24;
				appBericht.Image = Resources.Printer_Forward24;

				// The lookups expect tools with these keys in the toolbar manager; a missing key
				// leaves null and the appearance assignments below throw.
				ButtonTool btnRefresh = ultraToolbarsManager1.Tools["Refresh"] as ButtonTool; 
				ButtonTool btnXLSExport = ultraToolbarsManager1.Tools["ExcelExport"] as ButtonTool; 
				ButtonTool btnBericht = ultraToolbarsManager1.Tools["Bericht"] as ButtonTool; 
				btnRefresh.SharedProps.AppearancesSmall.Appearance = appRefresh;
				btnXLSExport.SharedProps.AppearancesSmall.Appearance = appXLSExport;
				btnBericht.SharedProps.AppearancesSmall.Appearance = appBericht;

				// Small images scale with the display: a DPI factor of 1.5 gives 16 × 1.5 = 24
				// pixels, rounded to the nearest integer.
				var dpiFactor = CDPI_AwareHelper.GetDPIFactor(this);
				ultraToolbarsManager1.ImageSizeSmall = new Size((int)Math.Round(16.0f * dpiFactor),
													(int)Math.Round(16.0f * dpiFactor));

			}
		}

		void _kostMainSplitFilter_KostFilterChanged(object sender, JournalMainSplitFilterChangedArgs e)
		{
			UpdateData(e);
		}

		/// <summary>
		/// Splits of the previous client are cleared and the split grid refreshed before the main
		/// grid is reloaded; the site number stays at its default of 0.
		/// </summary>
		private void ctrlSelectionMandant1_MandantSelected(object sender, Dralalio.Controls.MandantSelectedEventArgs e)
		{
			// Splits leeren
			_Juornal.Splits.Clear();
			_ugSplit.UpdateData();

			SetMandant(e.MandantInfo.MANDANTENNR, e.MandantInfo.KANZLEI);
		}

		private string[] GetMandantAros(int nMandNr, int nKanzlei)
		{
			return UAManagement.Fibu.Mandant.GetMandantenRechnungsARO(nMandNr, nKanzlei, _Context.SystemContext.Data.Fibu);
		}
		
		/// <summary>
		/// Stores the selection, loads the client's ARO keys and, on its own connection, the
		/// client's description, then rebuilds the main grid from the new ARO list.
		/// </summary>
		private void SetMandant(int nMandNr, int nKanzlei, int nBetriebNr = 0)
		{
			_nMandNr = nMandNr;
			_nKanzlei = nKanzlei;
			_nBetriebNr = nBetriebNr;

			_slMandantAROs = GetMandantAros(nMandNr, nKanzlei).ToList();

			using (OdbcConnection connUD = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
			{
				connUD.Open();

				MandantInfo mi = UAManagement.Fibu.Mandant.GetById(_nMandNr, _nKanzlei, (int)_Context.SystemContext.Data.Fibu, connUD);
				// The name is taken only when a record came back without an error.
				if((mi != null) && (mi.Error == null))
				{
					_sMandName = mi.BESCHR;
				}
			}

			InitMainGrid(_slMandantAROs);
		}

		/// <summary>
		/// Reloads with the stored ARO list; a null filter means a plain reload, which also clears
		/// the main grid's column filters.
		/// </summary>
		public void UpdateData(JournalMainSplitFilterChangedArgs kostFilterData = null)
		{
				InitMainGrid(_slMandantAROs, kostFilterData);
		}

		/// <summary>
		/// BuildApperance runs even when there is nothing to load; with a null or empty ARO list
		/// the method returns before touching the main collection, so the grid keeps its current
		/// rows.
		/// </summary>
		private void InitMainGrid(List<string> slMandantAROs, JournalMainSplitFilterChangedArgs kostFilterData = null)
		{
			BuildApperance();

			if((slMandantAROs == null) || (slMandantAROs.Count == 0))
				return;

			using (OdbcConnection conn = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
			{
			conn.Open();

			// The temporary table made for the user's abbreviation exists only inside this scope
			// and is handed to BuildQuery below.
			using (TempTableHandler tmpTable = TempTableHandler.Create_TAB_V_KUERZEL_ORDNER_EXT(
					_Context.SystemContext.Data.DBContext.DbType, _Context.UserContext.Data.StrKuerzel, conn))
			{
					#region Hole mir die Daten passend zum Selectionstatement
					string sArosOR = "";

					// Starts at index 1 because the first key opens the clause below; keys A, B, C
					// give (ARO = 'A' or ARO = 'B' or ARO = 'C'). Single quotes are doubled, so a
					// key O'X appears as 'O''X' in the SQL text.
					for (int i = 1; i < slMandantAROs.Count; i++)
					{
						sArosOR += String.Format(" or ARO = '{0}'", slMandantAROs[i]?.Replace("'", "''"));
					}

					string strWhere = String.Format("(ARO = '{0}'{1})", slMandantAROs[0]?.Replace("'", "''"), sArosOR);
					
					// The global settings get the adjusted standard field flags below before they
					// go into the search query.
					STT_GLB_SETTINGS glbSettings = STT_GLB_SETTINGS.FromUserContext(_Context.UserContext);
					UV_SYSFIELDS uvStdSettings = _Context.UserContext.Data.UVStandardFieldSettings;

					// The folder (AROEXT) and status (SYS_STATUS) columns the query below reads
					// from the search are forced on, whatever the user's own field setting says.
					if (!uvStdSettings.HasFlag(UV_SYSFIELDS.INDEXPATHINFO))
						uvStdSettings |= UV_SYSFIELDS.INDEXPATHINFO;

					if (!uvStdSettings.HasFlag(UV_SYSFIELDS.SYS_STATUS))
						uvStdSettings |= UV_SYSFIELDS.SYS_STATUS;

					glbSettings.UVStandardFieldSettings = uvStdSettings;


					// A plain reload drops every column filter on the main grid so that no old
					// grid filter hides rows of the new result.
					if (kostFilterData == null)
					{
						foreach (var band in _ugMain.DisplayLayout.Bands)
						{
							foreach (UltraGridColumn column in band.Columns)
							{
								column.Band.ColumnFilters[column.Key].ClearFilterConditions();
							}
						}
					}

					// The filter clause is placed after the joins and before ORDER BY with no
					// keyword added, so it must be a complete clause for that spot; empty means no
					// extra filter.
					string sExtFilter = "";

					if (kostFilterData != null)
						sExtFilter = kostFilterData.SQLFilter;

					// The result replaces strWhere and becomes the JOINSEL subquery joined on
					// UID_THIS, so only documents it returns appear; the user's maximum hit count
					// and last-revision setting go with it.
					strWhere = SuchTabTypedExt.BuildQuery(
						"", 
						strWhere, 
						_Context.UserContext.Data.VIEW_MAXTREFFER, 
						_Context.UserContext.Data.VIEWER_SEARCH_LAST_REVISION, 
						glbSettings, 
						tmpTable, 
						true, 
						"");

					#endregion

					
					// Only the Registrier Fibu reads the real site column; other types get a
					// constant 0 so the BETRIEB column exists in both cases.
					string strBetr;
                    if (_Context.SystemContext.Data.Fibu == FIBU.Registrier)
						strBetr = "VSBMST.BETRIEB,";
					else
						strBetr = "0 as BETRIEB,";

					// JOINSEL limits the rows, the deleted-documents table yields UID_THIS_DEL
					// only for deleted entries, and the split table join can repeat a main row
					// once per split, which DISTINCT collapses because no split columns are
					// selected. Newest entries come first.
					string upStr = String.Format(@"
SELECT   
distinct 
VSBMST.UID_THIS, 
VSBMST.ARO, 
{3}
VSBMST.A_NAME, 
VSBMST.A_DATUM, 
VSBMST.A_ZEIT, 
VSBMST.WKZ, 
VSBMST.BRUTTO, 
VSBMST.NETTO,
VSBMST.SH,
VSBMST.BELEGFELD1, 
VSBMST.BELEGDATUM, 
VSBMST.KONTO, 
VSBMST.UST_ID, 
VSBMST.FAELLIGKEIT, 
VSBMST.SL_BU, 
VSBMST.GKONTO, 
VSBMST.BUTEXT, 
VSBMST.KOST1, 
VSBMST.KOST2, 
VSBMST.KOSTMENGE, 
VSBMST.BELEGFELD2, 
VSBMST.MWST, 
VSBMST.BELEGART, 
VSBMST.SA, 
VSBMST.BKZ, 
VSBMST.EING_DATUM, 
VSBMST.MW1, 
VSBMST.MWST_BETRAG_1, 
VSBMST.MW2, 
VSBMST.MWST_BETRAG_2, 
VSBMST.KST, 
VSBMST.KTR, 
VSBMST.ZKZ, 
VSBMST.N_T, 
VSBMST.SK_PERCENT, 
VSBMST.SK_SKONTOABZUG, 
VSBMST.SK_T, 
VSBMST.RA, 
VSBMST.BLZ, 
VSBMST.BANKKONTO, 
VSBMST.VERWENDUNGSZWECK, 
VSBMST.SK_FRIST, 
VSBMST.AUFTR_NR_,
VSBMST.SYS_STRING_01,
VSBMST.SYS_STRING_02,
VSBMST.SYS_STRING_03,
VSBMST.SYS_STRING_04,
VSBMST.SYS_STRING_05,
VSBMST.SYS_STRING_06,
VSBMST.SYS_STRING_07,
VSBMST.SYS_STRING_08,
VSBMST.SYS_STRING_09,
VSBMST.SYS_STRING_10,
VSBMST.SYS_DATUM_01,
VSBMST.SYS_DATUM_02,
VSBMST.SYS_DATUM_03,
VSBMST.SYS_DATUM_04,
VSBMST.SYS_DATUM_05,
VSBMST.LEISTUNGSDATUM,
AROEXT,
CHILD_COUNT,
UID_BASE,
JOINSEL.SYS_STATUS ,
sadd.UID_THIS as UID_THIS_DEL,
VSBMST.KONTO_BEZ_, 
VSBMST.GKONTO_BEZ_, 
VSBMST.KOST_1_BEZ_, 
VSBMST.KOST_2_BEZ_, 
VSBMST.UKNR

FROM V_SYS_BU_MAIN_SUCHTAB VSBMST inner join ({1}) JOINSEL on (JOINSEL.UID_THIS = VSBMST.UID_THIS)
left join SYS_ARC_DOC_DELETED sadd on (sadd.UID_THIS = VSBMST.UID_THIS)  
left join SYS_BU_SPLIT_ARC SBS on (SBS.HEFT_ID = VSBMST.UID_THIS)
{2}
order by VSBMST.A_DATUM desc, VSBMST.A_ZEIT desc



", _Context.UserContext.Data.StrKuerzel, strWhere, sExtFilter, strBetr);

					try
					{
							OdbcCommand com = new OdbcCommand(upStr, conn);

						using (OdbcDataReader reader = com.ExecuteReader())
						{
						// The list is cleared only once the query has executed, and the result's
						// column names are collected so optional columns can be checked before
						// they are read.
						_Juornal.Mains.Clear();

						Dictionary<string, int> colIndices = new Dictionary<string, int>();

						for (int i = 0; i < reader.VisibleFieldCount; ++i)
						{ 
							colIndices.Add(reader.GetName(i), i); 
						}

						while (reader.Read())
						{
							// Text columns are copied as strings, and a database NULL becomes an
							// empty string through DBNull's ToString; AROEXT and UID_BASE fall
							// back to an empty string when the result lacks them.
							UAJournalMainAddInfo mMainInfo = new UAJournalMainAddInfo()
							{
								SL = reader["SL_BU"].ToString(),
								Belegfeld_1 = reader["BELEGFELD1"].ToString(),
								Text = reader["BUTEXT"].ToString(),
								GKONTO_BEZ_ = reader["GKONTO_BEZ_"].ToString(),
								KONTO_BEZ_ = reader["KONTO_BEZ_"].ToString(),
								Kost1 = reader["KOST1"].ToString(),
								KOST_1_BEZ_ = reader["KOST_1_BEZ_"].ToString(),
								Kost2 = reader["KOST2"].ToString(),
								KOST_2_BEZ_ = reader["KOST_2_BEZ_"].ToString(),
								Kostmenge = reader["KOSTMENGE"].ToString(),
								Belegfeld_2 = reader["BELEGFELD2"].ToString(),
								USt_ID = reader["UST_ID"].ToString(),
								HEFT_ID = reader["UID_THIS"].ToString(),
								A_NAME = reader["A_NAME"].ToString(),
								WKZ = reader["WKZ"].ToString(),
                                AROEXT = colIndices.ContainsKey("AROEXT") ? reader["AROEXT"].ToString() : "",
								UID_BASE = colIndices.ContainsKey("UID_BASE") ? reader["UID_BASE"].ToString() : "",
                                SYS_STRING_01 = reader["SYS_STRING_01"].ToString(),
								SYS_STRING_02 = reader["SYS_STRING_02"].ToString(),
								SYS_STRING_03 = reader["SYS_STRING_03"].ToString(),
								SYS_STRING_04 = reader["SYS_STRING_04"].ToString(),
								SYS_STRING_05 = reader["SYS_STRING_05"].ToString(),
								SYS_STRING_06 = reader["SYS_STRING_06"].ToString(),
								SYS_STRING_07 = reader["SYS_STRING_07"].ToString(),
								SYS_STRING_08 = reader["SYS_STRING_08"].ToString(),
								SYS_STRING_09 = reader["SYS_STRING_09"].ToString(),
								SYS_STRING_10 = reader["SYS_STRING_10"].ToString()
							};

							double dBrutto;
							if (Double.TryParse(reader["BRUTTO"].ToString(), out dBrutto) == true)
								mMainInfo.Brutto = dBrutto;

							double dNetto;
							if (Double.TryParse(reader["BRUTTO"].ToString(), out dBrutto) == true)
                                dNetto = dBrutto;
                            else
                                dNetto = 0;

                            // SH comes from the sign of BRUTTO, not from the SH column: a value of
                            // 0 or below, or one that fails to parse, gives "H", anything above
                            // gives "S".
                            mMainInfo.SH = dBrutto <= 0 ? "H" : "S";

							DateTime dtToShow;
							// 1900-01-01 marks an unset date and is skipped like NULL; the
							// SYS_DATUM fields are stored as text in the current culture's format.
							DateTime dtUnusedDate = new DateTime(1900, 1, 1);

							if (reader.IsDBNull(reader.GetOrdinal("SYS_DATUM_01")) == false && DateTime.TryParse(reader["SYS_DATUM_01"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.SYS_DATUM_01 = dtToShow.ToString();

							if (reader.IsDBNull(reader.GetOrdinal("SYS_DATUM_02")) == false && DateTime.TryParse(reader["SYS_DATUM_02"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.SYS_DATUM_02 = dtToShow.ToString();

							if (reader.IsDBNull(reader.GetOrdinal("SYS_DATUM_03")) == false && DateTime.TryParse(reader["SYS_DATUM_03"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.SYS_DATUM_03 = dtToShow.ToString();

							if (reader.IsDBNull(reader.GetOrdinal("SYS_DATUM_04")) == false && DateTime.TryParse(reader["SYS_DATUM_04"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.SYS_DATUM_04 = dtToShow.ToString();

							if (reader.IsDBNull(reader.GetOrdinal("SYS_DATUM_05")) == false && DateTime.TryParse(reader["SYS_DATUM_05"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.SYS_DATUM_05 = dtToShow.ToString();

							if (reader.IsDBNull(reader.GetOrdinal("LEISTUNGSDATUM")) == false && DateTime.TryParse(reader["LEISTUNGSDATUM"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.Leistungsdatum = dtToShow;

							// H keeps the sign positive and S makes it negative, so Brutto ends up
							// with the opposite sign of a non-zero BRUTTO: 119.00 becomes -119.00
							// and -50.00 becomes 50.00.
							int nSign = 1;
							switch (mMainInfo.SH)
							{ 
								case "H":
									break;
								case "S":
									nSign = -1;
									break;
								default:
									break;
							}
							
							mMainInfo.Brutto = nSign * Math.Abs(dNetto);

							if (reader.IsDBNull(reader.GetOrdinal("A_DATUM")) == false && DateTime.TryParse(reader["A_DATUM"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.A_DATUM = dtToShow;

							if (reader.IsDBNull(reader.GetOrdinal("A_ZEIT")) == false && DateTime.TryParse(reader["A_ZEIT"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.A_ZEIT = dtToShow;

							if (reader.IsDBNull(reader.GetOrdinal("BELEGDATUM")) == false && DateTime.TryParse(reader["BELEGDATUM"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.Datum = dtToShow;

							if (reader.IsDBNull(reader.GetOrdinal("FAELLIGKEIT")) == false && DateTime.TryParse(reader["FAELLIGKEIT"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
								mMainInfo.Faelligkeit = dtToShow;

							// -1 stands for no account, so that value, NULL and unparsable text
							// all leave the property at its default; the integer fields below
							// follow the same rule.
							long lKonto;
							if (reader.IsDBNull(reader.GetOrdinal("KONTO")) == false && Int64.TryParse(reader["KONTO"].ToString(), out lKonto) && lKonto != -1)
							{
								mMainInfo.Konto = lKonto;
							}

							if (reader.IsDBNull(reader.GetOrdinal("GKONTO")) == false && Int64.TryParse(reader["GKONTO"].ToString(), out lKonto) && lKonto != -1)
							{
								mMainInfo.GKonto = lKonto;
							}

							int iValue;
							if (reader.IsDBNull(reader.GetOrdinal("UKNR")) == false && Int32.TryParse(reader["UKNR"].ToString(), out iValue) && iValue != -1)
							{
								mMainInfo.UKNR = iValue;
							}

							if (reader.IsDBNull(reader.GetOrdinal("SYS_STATUS")) == false && Int32.TryParse(reader["SYS_STATUS"].ToString(), out iValue) && iValue != -1)
							{
								mMainInfo.Status = iValue;
							}

							if (reader.IsDBNull(reader.GetOrdinal("CHILD_COUNT")) == false && Int32.TryParse(reader["CHILD_COUNT"].ToString(), out iValue) && iValue != -1)
							{
								mMainInfo.CHILD_COUNT = iValue;
							}

							// Any match in the deleted-documents table sets G to "1".
							if (reader.IsDBNull(reader.GetOrdinal("UID_THIS_DEL")) == false)
							{
								mMainInfo.G = "1";
							}

							double dValue;
							// No NULL check is needed: NULL turns into an empty string, which
							// fails to parse and leaves MWST unset.
							if (Double.TryParse(reader["MWST"].ToString(), out dValue))
								mMainInfo.MWST = dValue;

                        
							// These properties are filled only for the Registrier Fibu; for other
							// Fibu types they keep their defaults even though the query returns
							// the columns.
							if (_Context.SystemContext.Data.Fibu == FIBU.Registrier)
							{
								mMainInfo.KST = reader["KST"].ToString();
								mMainInfo.KTR = reader["KTR"].ToString();
								mMainInfo.BLZ = reader["BLZ"].ToString();
								mMainInfo.Bankkonto = reader["BANKKONTO"].ToString();
								mMainInfo.Verwendungszweck = reader["VERWENDUNGSZWECK"].ToString();
								mMainInfo.AUFTR_NR_ = reader["AUFTR_NR_"].ToString();

								if (reader.IsDBNull(reader.GetOrdinal("SK_FRIST")) == false && DateTime.TryParse(reader["SK_FRIST"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
									mMainInfo.SK_FRIST = dtToShow;

								if (reader.IsDBNull(reader.GetOrdinal("EING_DATUM")) == false && DateTime.TryParse(reader["EING_DATUM"].ToString(), out dtToShow) && dtToShow != dtUnusedDate)
									mMainInfo.EING_DATUM = dtToShow;

								if (reader.IsDBNull(reader.GetOrdinal("BETRIEB")) == false && Int32.TryParse(reader["BETRIEB"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.Betrieb = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("SA")) == false && Int32.TryParse(reader["SA"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.SA = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("BKZ")) == false && Int32.TryParse(reader["BKZ"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.BKZ = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("MW1")) == false && Int32.TryParse(reader["MW1"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.Mw1 = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("MW2")) == false && Int32.TryParse(reader["MW2"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.Mw2 = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("ZKZ")) == false && Int32.TryParse(reader["ZKZ"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.ZKZ = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("N_T")) == false && Int32.TryParse(reader["N_T"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.N_T = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("SK_T")) == false && Int32.TryParse(reader["SK_T"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.SK_T = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("RA")) == false && Int32.TryParse(reader["RA"].ToString(), out iValue) && iValue != -1)
								{
									mMainInfo.RA = iValue;
								}


								if (reader.IsDBNull(reader.GetOrdinal("MWST_BETRAG_1")) == false && Double.TryParse(reader["MWST_BETRAG_1"].ToString(), out dValue))
									mMainInfo.MWST_BETRAG_1 = dValue;


								if (reader.IsDBNull(reader.GetOrdinal("MWST_BETRAG_2")) == false && Double.TryParse(reader["MWST_BETRAG_2"].ToString(), out dValue))
									mMainInfo.MWST_BETRAG_2 = dValue;


								// Netto gets the same sign from SH as Brutto, applied to the
								// absolute NETTO value.
								if (reader.IsDBNull(reader.GetOrdinal("Netto")) == false && Double.TryParse(reader["Netto"].ToString(), out dValue))
									mMainInfo.Netto = nSign * Math.Abs(dValue);


								if (reader.IsDBNull(reader.GetOrdinal("SK_PERCENT")) == false && Double.TryParse(reader["SK_PERCENT"].ToString(), out dValue))
									mMainInfo.SK_PERCENT = dValue;


								if (reader.IsDBNull(reader.GetOrdinal("SK_SKONTOABZUG")) == false && Double.TryParse(reader["SK_SKONTOABZUG"].ToString(), out dValue))
									mMainInfo.SK_SKONTOABZUG = dValue;


							}

							_Juornal.Mains.Add(mMainInfo);
						}
						}

						// Runs after the reader is disposed and makes one lookup per row on the
						// same connection; any exception is rethrown to the handler below.
						try
						{
							foreach (UAJournalMainAddInfo mInfo in _Juornal.Mains)
							{
								if (!(_Context.SystemContext.Data.Fibu == FIBU.Registrier))
								{
									// Goods-receipt flags are looked up only outside the
									// Registrier Fibu, where the menu entry for them is visible.
									mInfo.HAS_WE = (BuWk.HasArcValues(mInfo.HEFT_ID, conn).ToBool() == true) ? 1 : 0;
								}

								mInfo.HAS_SPLIT = (SysBuSplit.HasArcValues(mInfo.HEFT_ID, conn).ToBool() == true) ? 1 : 0;
							}
						}
						catch (Exception)
						{
							throw;
						}
					}
					catch (Exception ex)
					{
						// A failure in the query, the parsing or the flag lookups shows the
						// message and empties the list, so the grid shows no rows rather than a
						// partial result.
						MessageBox.Show(ex.Message, "Fehler");
						_Juornal.Mains.Clear();
					}

					// The main grid is rebound whether or not loading failed.
					_ugMain.DataSource = _Juornal.Mains;
					_ugMain.DataBind();
				}
			}
		}

		#endregion Methods 


		#region Events (1) 

		// Public Events (1) 

		public event EventHandler<JournalDocSelectedEventArgs> DocSelected;

		#endregion Events 
	}
}
