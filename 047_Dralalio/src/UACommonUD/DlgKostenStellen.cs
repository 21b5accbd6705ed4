/*
 * Shows a filterable grid of cost centers of one kind (KOST1 or KOST2) for one client. The user
 * can pick one, or add, edit, delete, tag, import and export them. Each constructor loads rows
 * through RefreshView. It reads all cost centers with CKostenStelle.GetByMandant over an ODBC
 * connection, keeps those whose ART matches _ksArt in _lKostenstellen, and binds the text-filtered
 * subset to the grid. The editing handlers write to the database first and then push the record to
 * the IExternFibu through ExportSingle. A separate branch runs when the system context's
 * DATEV_CONNECT settings are active. After the dialog closes with OK, the caller reads the
 * accepted choice from StrBeschreibung and KostenStelle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using common_cs;
using common_cs.GUIControls;

using UAManagement;
using UAManagement.Fibu;
using DatevConnectApiClient.Management.Logging;
using UAManagement.Helpers;

using Dralalio.UACommonUD.CSVConnector;
using Dralalio.Context;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonDlg;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Dialog zu Ermittlung einer Kostenstelle.
	/// </summary>
	public partial class DlgKostenStellen : Form
	{
		/// <summary>
		/// Art der anzuzeigenden Kostenstellen.
		/// </summary>
		public enum KostenstellenArt : int
		{
			/// <summary>
			/// The numeric values are compared directly with the integer ART field of each loaded
			/// cost center, so KOST1 matches ART 1 and KOST2 matches ART 2.
			/// </summary>
			KOST1 = 1,
			KOST2 = 2
		}

		//Members
		private IExternFibu _ExternFibu = null;
		/// <summary>
		/// Receives the BEZEICHNUNG cell of the accepted row, not a separate description column, so
		/// callers get the display name of the cost center.
		/// </summary>
		private string _strBeschreibung = string.Empty;
		/// <summary>
		/// Stays null until a row is accepted through Apply, double click or Enter, so a caller
		/// that reads it after Cancel gets null or whatever it set itself.
		/// </summary>
		private string _sKostenStelle = null;
		/// <summary>
		/// Starts at -1 and is replaced by every constructor except the fallback branch of the
		/// two-argument context constructor, which loads nothing.
		/// </summary>
		private int _nMandantNr = -1;
		private int _nKanzleiNr = 0;
		private int _nBetriebNr = 0;
		/// <summary>
		/// Holds the same FIBU value as _enmFibu as an int, because the CKostenStelle calls take
		/// the accounting system as a number.
		/// </summary>
		private int _nFibu = 0;
		private FIBU _enmFibu = FIBU.Dralalio;
		private string _sConnectionString = "";
		/// <summary>
		/// Only InitWithMandContext fills this path, so in UC mode the help call receives the empty
		/// default.
		/// </summary>
		private string _sBririvanIniPath = "";
		private UAManagement.OEM_TYPE _OEM = OEM_TYPE.OEM_NONE;
		/// <summary>
		/// Set only by the constructor without a client context. It lets RefreshView load data even
		/// though _ExternFibu stays null there, and selects the UC help module.
		/// </summary>
		private bool _bUCModus = false;

		/// <summary>
		/// Set before RefreshView runs in every constructor path, because the load filter and every
		/// Create, Delete and GetByPKey call use it as the kind argument.
		/// </summary>
		private KostenstellenArt _ksArt;									// Art der anzuzeigenden Kostenstellen (Kost1, Kost2)
		/// <summary>
		/// Holds every loaded entry of the current kind regardless of the filter text. Only
		/// bindingSource1 receives the text-filtered subset, and the CSV export and the duplicate
		/// check when adding read this full list.
		/// </summary>
		private List<KostenStelleInfo4View> _lKostenstellen = null;			// Aktuelle Liste der anzuzeigenden Kostenstellen (gefiltert entsprechend _ksArt)

		/// <summary>
		/// Only set by InitWithMandContext. The DATEV branches read the KOST system settings from
		/// it, and those branches are reachable only when the editing buttons are visible.
		/// </summary>
		private CMandantContext _MandantenContext = null;                   //MandantenContext des aktuellen Benutzers
        private CSystemContext _SystemContext = null;                       //SystemContext

		/// <summary>
		/// The grid is bound to this source. RefreshView clears and refills it on every reload
		/// instead of creating a new one.
		/// </summary>
		private BindingSource bindingSource1 = new BindingSource();

        //Members
        //Zum Extern zur Verfügung gestellt
		public string StrBeschreibung
		{
			// Filled by btnApply_Click and GetSelectedValues from the first selected row.
			get { return _strBeschreibung; }
			set { _strBeschreibung = value; }
		}
		public string KostenStelle
		{
			// Holds the KOSTENSTELLE cell text of the accepted row.
			get { return _sKostenStelle; }
			set { _sKostenStelle = value; }
		}


		/// <summary>
		/// Konstruktor KostenstellenDlg ohne Mandantenkontext (UC-Modus, ohne Bearbeitungsbuttons).
		/// </summary>
		public DlgKostenStellen( int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, KostenstellenArt Art, string sConnectionString, string sBririvanIniPath )
		{
			// Sets UC mode before the first RefreshView, because RefreshView loads nothing when
			// _ExternFibu is null and _bUCModus is false. Swapping these lines would leave the
			// grid empty.
			InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _bUCModus = true;

			// No external accounting system exists in this mode, so the editing handlers, which
			// call _ExternFibu, must stay unreachable. SetEditableBtnVisible(false) at the end
			// ensures that.
			_ExternFibu = null;
			_nMandantNr = nMandantNr;
			_nKanzleiNr = nKanzleiNr;
			_nBetriebNr = nBetriebNr;
			_sConnectionString = sConnectionString;
			_enmFibu = enmFibu;
			_nFibu = (int)enmFibu;
			_ksArt = Art;

			// RefreshView binds the data source, and PrePareColumns then lays out the columns that
			// binding created. The layout needs the columns to exist.
			RefreshView();
			PrePareColumns();

			Text = "Kostenstelle auswählen";
			// Puts the cursor in the filter box so the user can type a search term at once. Each
			// change of its text reloads and refilters the grid.
			txtFilter1.Focus();
			
			SetEditableBtnVisible( false );
		}


		/// <summary>
		/// Konstruktor KostenstellenDlg mit Mandantenkontext (Systemkontext aus dem Mandantenkontext).
		/// </summary>
		public DlgKostenStellen(IExternFibu ExternFibu, CMandantContext mandantenContext, KostenstellenArt Art)
		{
            // Both the client context and its embedded system context must be present. Otherwise
            // the dialog is built with no data loaded, no external accounting system and the
            // editing buttons hidden.
            if (mandantenContext != null && mandantenContext.Data.SystemContext != null)
            {
                // Set again inside InitWithMandContext, so this line only matters when the call
                // below fails before that assignment.
                _ksArt = Art;

                InitializeComponent();
                this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                // The system context comes from the client context, which is the difference from
                // the four-argument constructor.
                InitWithMandContext(ExternFibu, mandantenContext, mandantenContext.Data.SystemContext, Art);
            }
            else
            {
                // The fallback branch does not set the form font or call RefreshView, so the grid
                // stays unbound and the dialog can only be cancelled.
                InitializeComponent();
                _ExternFibu = null;
                SetEditableBtnVisible(false);
            }
		}

        /// <summary>
        /// Konstruktor KostenstellenDlg mit Mandanten- und Systemkontext.
        /// </summary>
        public DlgKostenStellen(IExternFibu ExternFibu, CMandantContext mandantenContext, CSystemContext systemContext, KostenstellenArt Art)
        {
            // Unlike the three-argument constructor, this one does not check for null. A null
            // mandantenContext or systemContext fails inside InitWithMandContext when its Data is
            // read.
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            InitWithMandContext(ExternFibu, mandantenContext, systemContext, Art);
        }

        /// <summary>
        /// Copies the client numbers, connection string, accounting system, help path and OEM type
        /// out of the two contexts into the fields. It then loads and lays out the grid and decides
        /// which editing buttons are shown.
        /// </summary>
        private void InitWithMandContext(IExternFibu ExternFibu, CMandantContext mandantenContext, CSystemContext systemContext, KostenstellenArt Art)
        {
            _ksArt = Art;

            _MandantenContext = mandantenContext;
            _SystemContext = systemContext;

            // These numbers form the key for every CKostenStelle call later, so they must be set
            // before RefreshView below.
            _nMandantNr = mandantenContext.Data.MandantNr;
            _nKanzleiNr = mandantenContext.Data.Kanzlei;
            _nBetriebNr = mandantenContext.Data.GlbBetriebNr;
            _sBririvanIniPath = systemContext.Data.DirectoryContext.BririvanIniPath;
            _enmFibu = (FIBU)systemContext.Data.Fibu;
            _nFibu = (int)systemContext.Data.Fibu;
            // Every later ODBC connection of this dialog, except in the DATEV export branch, is
            // opened with this string.
            _sConnectionString = systemContext.Data.DBContext.ConnStrUD;
            _ExternFibu = ExternFibu;
            _OEM = systemContext.Data.OEM;

            // _ExternFibu was assigned just above. If the caller passed null, RefreshView loads
            // nothing in this non-UC path.
            RefreshView();
            PrePareColumns();

            Text = "Kostenstelle auswählen";
            txtFilter1.Focus();

            // If DATEV connect is inactive or has no IP address, the readonly flag of the system
            // context decides whether the editing buttons show. When DATEV connect is active with
            // an address, they are always shown and the readonly flag is ignored.
            if (!systemContext.Data.DATEV_CONNECT_ISACTIVE || string.IsNullOrEmpty(systemContext.Data.DATEV_CONNECT_IP_ADDRESS) || systemContext.Data.DATEV_CONNECT_IP_ADDRESS == "")
            {
                SetEditableBtnVisible(!systemContext.Data.KostenstellenDlgReadonly);
            }
            else
            {
                SetEditableBtnVisible(true);
            }
        }

        /// <summary>
        /// Setzt "Visible" der Editierbutton für Add, Edit und Delete
        /// </summary>
        private void SetEditableBtnVisible(bool bSetValue)
		{
			btnAdd.Visible = bSetValue;
			btnEdit.Visible = bSetValue;
			btnDelete.Visible = bSetValue;
			ubtnSchlagwoerter.Visible = bSetValue;
			btnImport.Visible = bSetValue;
			btnExport.Visible = bSetValue;
		}

		/// <summary>
		/// Vorbereitung der Anzeige des Grids
		/// </summary>
		private void PrePareColumns()
		{
			ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

			// The 20 pixels are kept aside from the grid width before the shares are computed.
			// Example: a grid 620 wide gives nWidth 600, so KOSTENSTELLE and BEZEICHNUNG get 150
			// each and the keyword column 300.
			int nWidth = ultraGrid1.Width - 20;

			//Columns aus der DataSource
			for(int i = 0; i < ultraGrid1.DisplayLayout.Bands[0].Columns.Count; i++)
			{
				string sColumnKey = ultraGrid1.DisplayLayout.Bands[0].Columns[i].Key;
				
				// Keys are compared in upper case, so a column named Kostenstelle or KOSTENSTELLE
				// is treated the same.
				switch (sColumnKey.ToUpper())
				{
					case "KOSTENSTELLE":
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Kostenstelle";
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int) ((float)nWidth * 1f/4f);
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 0;
						break;
					case "BEZEICHNUNG":
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Bezeichnung";
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int) ((float)nWidth * 1f/4f);
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 1;
						break;
					case "SCHLAGWOERTER_STR":
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Schlagwörter";
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int) ((float)nWidth * 2f/4f);
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 2;
						break;
					// BESCHREIBUNG is only resized, to three quarters of nWidth (450 for nWidth
					// 600). It keeps its own caption and position and is not hidden.
					case "BESCHREIBUNG":
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)((float)nWidth * 3f/4f);
						break;
					// Any column not listed above is hidden, so a new property on the view type
					// stays invisible until a case is added here.
					default:
						ultraGrid1.DisplayLayout.Bands[0].Columns[i].Hidden = true;
						break;
				}
			}
		}

		/// <summary>
		/// Bereite die anzuzeigenden Daten vor und füllt das Grid.
		/// </summary>
		private void RefreshView()
		{
            // Without an external accounting system and outside UC mode, the method returns
            // without touching the grid, which leaves it empty or showing the old data.
            if (_ExternFibu != null || _bUCModus)
            {
                // Captured before the clear below. It is true only when the source was still
                // empty, which is normally the first load, so the column layout is rebuilt only
                // then.
                bool bIsBindingsourceCountNull = bindingSource1.Count == 0;

				//Alte Liste und neue BindingSource leeren.
				_lKostenstellen = new List<KostenStelleInfo4View>();
				bindingSource1.Clear();

				// The connection lives only for this load and is closed by the using block even if
				// GetByMandant or the view building throws.
				using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
				{
					odbcCon.Open();

					KostenStelleInfos lMetadatentypenExInfos = CKostenStelle.GetByMandant(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, odbcCon);
					// On a load error the message is shown and the dialog is marked as cancelled.
					// The grid is still bound to the now empty source below.
					if (lMetadatentypenExInfos.Error != null)
					{
						MessageBox.Show(string.Format("Fehler beim Öffnen der Kostenstellenverwaltung.{0}{1}", Environment.NewLine, lMetadatentypenExInfos.Error.ErrorMsg));
						DialogResult = DialogResult.Cancel;
					}
					else
					{
						if (lMetadatentypenExInfos.Result != null)
						{
							foreach (UAManagement.Fibu.KostenStelleInfo infoKostenStelle in lMetadatentypenExInfos.Result)
							{
								StringBuilder sbSWs = new StringBuilder();

								// Entries of the other kind are dropped here, so _lKostenstellen
								// only ever holds KOST1 or KOST2 entries, never both.
								if (infoKostenStelle.ART == (int)_ksArt)
								{
									if (infoKostenStelle.SCHLAGWOERTER != null)
									{
										bool bIsFirstSW = true;
										foreach (CSys_SchlagwortInfo item in infoKostenStelle.SCHLAGWOERTER)
										{
											string sSchlagwort = item.SCHLAGWORT;
											// Blank keywords are skipped and do not produce empty
											// separators. Example: keywords "Bau", "", "Büro"
											// become "Bau, Büro".
											if (string.IsNullOrWhiteSpace(sSchlagwort))
												continue;
											if (bIsFirstSW)
											{
												sbSWs.Append(sSchlagwort);
												bIsFirstSW = false;
											}
											else
												sbSWs.Append(string.Format(", {0}", sSchlagwort));
										}
									}
									// An entry without keywords gets an empty string, not null.
									// That keeps the ToUpper call in the filter below from failing
									// on this column.
									var sSchlagworterStr = sbSWs.ToString();

									_lKostenstellen.Add(new KostenStelleInfo4View()
									{ 
										  ART = infoKostenStelle.ART,
										  BETRIEBNR = infoKostenStelle.BETRIEBNR,
										  BEZEICHNUNG = infoKostenStelle.BEZEICHNUNG,
										  FIBU = infoKostenStelle.FIBU,
										  ID = infoKostenStelle.ID,
										  KANZLEI = infoKostenStelle.KANZLEI,
										  KOSTENSTELLE = infoKostenStelle.KOSTENSTELLE,
										  MANDNR = infoKostenStelle.MANDNR,
										  SCHLAGWOERTER_STR = sSchlagworterStr
									});
								}
							}
						}

						//Wenn nötig filtern. 
						IEnumerable<KostenStelleInfo4View> iSearchResult;
						// Matching is a case-insensitive substring test on name, number or keyword
						// text. Example: filter "ver" matches a cost center named "Verwaltung" or
						// one tagged "Vertrieb".
						if (!string.IsNullOrEmpty(txtFilter1.Text))
							iSearchResult = _lKostenstellen.Where(c => c.BEZEICHNUNG.ToUpper().Contains(txtFilter1.Text.ToUpper()) ||
																	   c.KOSTENSTELLE.ToUpper().Contains(txtFilter1.Text.ToUpper()) ||
																	   c.SCHLAGWOERTER_STR.ToUpper().Contains(txtFilter1.Text.ToUpper()));
						else
							iSearchResult = _lKostenstellen;

						//Gefilterte Liste in die neue Binding Source 
						foreach (KostenStelleInfo4View item in iSearchResult)
						{
							bindingSource1.Add(item);
						}
					}
				}

				// Reassigned on every call. With the same source object this rebinds the grid to
				// the refilled list.
				ultraGrid1.DataSource = bindingSource1;

				// After every reload the first row becomes selected and active, so Apply or Enter
				// without clicking takes the top entry.
				if (ultraGrid1.Rows.Count > 0)
				{
					ultraGrid1.Selected.Rows.Clear();
					ultraGrid1.Selected.Rows.Add(ultraGrid1.Rows[0]);
					if (ultraGrid1.ActiveRow != null) ultraGrid1.ActiveRow = ultraGrid1.Selected.Rows[0];
				}

				//Erst nach dem neubinden (wg. Änderung für Schlagwörter_Anzeige) die Spalten vorbereiten.
				if (bIsBindingsourceCountNull)
					PrePareColumns();
			}
		}

		/// <summary>
		/// Wird aufgerufen wenn sich der Filtertext in im EingabeControl ändert.
		/// Filtert die anzuzeigenden Daten.
		/// </summary>
		private void ultraTextEditor1_TextChanged(object sender, EventArgs e)
		{
			RefreshView();

			// Repeats the first-row selection RefreshView already made, so the selection also
			// holds if RefreshView returned early.
			if (ultraGrid1.Rows.Count > 0)
			{
				this.ultraGrid1.Selected.Rows.Clear();
				this.ultraGrid1.Selected.Rows.Add(this.ultraGrid1.Rows[0]);
				if (this.ultraGrid1.ActiveRow != null) this.ultraGrid1.ActiveRow = this.ultraGrid1.Selected.Rows[0];
			}
		}

		/// <summary>
		/// Wird aufgerufen wenn der Button Übernehmen gedrückt wird.
		/// Setzt die zum Verarbeiten nötigen Properties entsprechend des momentan selektierten Eintrags.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			// Copies name and number of the first selected row into the result fields. Without a
			// selection the previous values stay unchanged.
			if (ultraGrid1.Selected.Rows.Count > 0)
			{
				_strBeschreibung = ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value.ToString();
				_sKostenStelle = ultraGrid1.Selected.Rows[0].Cells["KOSTENSTELLE"].Value.ToString();
			}
		}

		/// <summary>
		/// Wird aufgerufen wenn der Button Hinzufügen gedrückt wird.
		/// Fügt die eingegebene Kostenstelle der Kostenstellen-Tabelle hinzu (wenn nicht schon vorhanden) und aktualisiert das Grid.
		/// </summary>
		private void btnAddKostenstelle_Click(object sender, EventArgs e)
		{
			DlgAddKostenStelle diaKst;

            // The DATEV variants are recognized either as CDatevProConnect or as a CCustomConnect
            // that wraps a CDatevConnectFibu.
            if (_ExternFibu is CDatevProConnect || (_ExternFibu is CCustomConnect && (_ExternFibu as CCustomConnect).ICustomFib is CDatevConnectFibu))
            {
                // DATEV_UO_Version above 4 selects the arguments 36, 60, false. Any lower version
                // uses 8, 60, false.
                if (_SystemContext.Data.DATEV_UO_Version > 4)
                {
                    diaKst = new DlgAddKostenStelle(36, 60, false);
                }
                else
                {
                    diaKst = new DlgAddKostenStelle(8, 60, false);
                }
            }
            else
            {
                // Dralalio, BMD_NTCS and SAP each get fixed constructor arguments. Any other
                // accounting system uses the constructor that takes an ID and the connection
                // string, with null as ID because the entry is new.
                if (_enmFibu == FIBU.Dralalio)
                {
                    diaKst = new DlgAddKostenStelle(8, 255, false);
                }
                else if (_enmFibu == FIBU.BMD_NTCS)
                    diaKst = new DlgAddKostenStelle(15, 255, true);
                else if (_enmFibu == FIBU.SAP)
                    diaKst = new DlgAddKostenStelle(16, 255, true);
                else
                    diaKst = new DlgAddKostenStelle(null, _sConnectionString);
            }

			// Nothing is written unless the entry dialog returns OK.
			if (diaKst.ShowDialog() == DialogResult.OK)
			{
                using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
                {
                    // The DATEV branch runs only when DATEV connect is active, has an IP address
                    // and the external system can export cost centers. In any other case the plain
                    // create-and-export branch below runs.
                    if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE && !string.IsNullOrWhiteSpace(_SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) && _ExternFibu.CanExportKostenstellen)
                    {
                        var ecustomcon = _ExternFibu as CCustomConnect;
                        // If the external system is not a CCustomConnect wrapping a
                        // CDatevConnectFibu, the handler returns without creating anything,
                        // although the user confirmed the entry dialog.
                        if (ecustomcon == null)
                            return;

                        var ecustomfibu = ecustomcon.ICustomFib as CDatevConnectFibu;
                        if (ecustomfibu == null)
                            return;

						string sBkzBookKeepingSystem;
						// For KOST1 the client must have a KOST system configured, and
						// GetKostSystem must succeed. Either failure stops the add before any
						// database write.
						if (_ksArt == DlgKostenStellen.KostenstellenArt.KOST1)
						{
							if (string.IsNullOrWhiteSpace(_MandantenContext.Data.DTV_KOST1_KOSTsystem))
							{
								MessageBox.Show("Es wurde kein KOST-System für KOST 1 hinterlegt!\nBitte unter 'Optionen' nachholen!", "DATEVconnect Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							var bkzResult = ecustomfibu.DatevApiController.StammDatenOperator.GetKostSystem((int)_ksArt, out sBkzBookKeepingSystem);
							if (!bkzResult.Result)
							{
								MessageBox.Show(bkzResult.Error.ErrorMsg, "DATEVconnect Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
						// Same checks as above for KOST2, using the client's KOST2 setting. Only
						// one of the two blocks runs, since _ksArt holds one kind.
						if (_ksArt == DlgKostenStellen.KostenstellenArt.KOST2)
						{
							if (string.IsNullOrWhiteSpace(_MandantenContext.Data.DTV_KOST2_KOSTsystem))
							{
								MessageBox.Show("Es wurde kein KOST-System für KOST 2 hinterlegt!\nBitte unter 'Optionen' nachholen!", "DATEVconnect Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							var bkzResult = ecustomfibu.DatevApiController.StammDatenOperator.GetKostSystem((int)_ksArt, out sBkzBookKeepingSystem);
							if (!bkzResult.Result)
							{
								MessageBox.Show(bkzResult.Error.ErrorMsg, "DATEVconnect Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}

						// DATEV is queried only when the number is not yet in the local list. A
						// number that already exists locally skips the overwrite question and goes
						// straight to Create.
						if (_lKostenstellen != null && !_lKostenstellen.Exists(x => x.KOSTENSTELLE == diaKst.Kostenstelle))
						{
							DatevConnectApiClient.Models.CostCenter dced;
							var processResult = ecustomfibu.DatevApiController.StammDatenOperator.GetDatevKostenstelle(diaKst.Kostenstelle, (int)_ksArt, out dced);
							if (!processResult.Result)
							{
								MessageBox.Show(processResult.Error.ErrorMsg, "DATEVconnect Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							//Kostenstelle ist bereits vorhanden
							if (dced != null)
							{
								DialogResult result = MessageBox.Show("Die Kostenstelle existiert bereits in DATEV.\nSoll diese überschrieben werden?", "DATEVconnect Kostenstellen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if (result == DialogResult.No)
									return;
							}
						}

						odbcCon.Open();
						// The description is trimmed before saving. On success the returned info
						// is converted and sent to the external system without a second
						// CanExportKostenstellen check, because the branch condition already
						// required it.
						var result1 = UAManagement.Fibu.CKostenStelle.Create(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, diaKst.Kostenstelle, diaKst.Beschreibung.Trim(), (int)_ksArt, odbcCon);
						if (result1.Error != null)
						{
							MessageBox.Show(string.Format("Beim Hinzufügen ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, result1.Error.ErrorMsg), "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(result1)))
								MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						// The grid is reloaded whether Create succeeded or not, so a failed add
						// leaves the view as it was in the database.
						RefreshView();
					}
					else
                    {
                        // The connection is opened only after the DATEV checks in the other
                        // branch. Here it is opened at once because no remote checks precede the
                        // insert.
                        odbcCon.Open();
                        UAManagement.Fibu.KostenStelleInfo lResult = UAManagement.Fibu.CKostenStelle.Create(
                                _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr,
                                diaKst.Kostenstelle, diaKst.Beschreibung.Trim(), (int)_ksArt, odbcCon);
						if (lResult.Error != null)
						{
							MessageBox.Show(string.Format("Beim Hinzufügen ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, lResult.Error.ErrorMsg), "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							// Unlike the DATEV branch, export here depends on
							// CanExportKostenstellen, so systems that cannot export only get the
							// local record.
							if (_ExternFibu.CanExportKostenstellen)
							{
								if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(lResult)))
									MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}

						RefreshView();
					}
				}

				// Add may turn an empty grid into a non-empty one, so Edit and Delete are enabled
				// again, undoing what the delete handler does when the grid becomes empty.
				if (ultraGrid1.Rows.Count > 0)
				{
					btnDelete.Enabled = true;
					btnEdit.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Wird aufgerufen wenn der Button Ändern gedrückt wird.
		/// Ändert die beschreibung der Kostenstelle der Kostenstellen-Tabelle (wenn vorhanden) und aktualisiert das Grid.
		/// </summary>
		private void btnEditKostenstelle_Click(object sender, EventArgs e)
		{
			DlgAddKostenStelle diaKst;

			if (ultraGrid1.Selected.Rows.Count > 0)
			{
				// The ID is only passed to the generic entry dialog used for accounting systems
				// other than DATEV, Dralalio, BMD_NTCS and SAP.
				string sID = ultraGrid1.Selected.Rows[0].Cells["ID"].Value.ToString();

                if (_ExternFibu is CDatevProConnect || (_ExternFibu is CCustomConnect && (_ExternFibu as CCustomConnect).ICustomFib is CDatevConnectFibu))
                {
                    if (_SystemContext.Data.DATEV_UO_Version > 4)
                    {
                        diaKst = new DlgAddKostenStelle(36, 60, false);
                    }
                    else
                    {
                        diaKst = new DlgAddKostenStelle(8, 60, false);
                    }
                }
                else
                {
                    if (_enmFibu == FIBU.Dralalio)
                    {
                        diaKst = new DlgAddKostenStelle(8, 255, false);
                    }
                    else if (_enmFibu == FIBU.BMD_NTCS)
                        diaKst = new DlgAddKostenStelle(15, 255, true);
                    else if (_enmFibu == FIBU.SAP)
                        diaKst = new DlgAddKostenStelle(16, 255, true);
                    else
                        diaKst = new DlgAddKostenStelle(sID, _sConnectionString);
                }

				// Prefills name and number from the grid cells. EditMode is set last, after the
				// values.
				diaKst.Beschreibung = ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value.ToString();
				diaKst.Kostenstelle = ultraGrid1.Selected.Rows[0].Cells["KOSTENSTELLE"].Value.ToString();
				diaKst.EditMode = true;
			}
			else
				return;

			if (diaKst.ShowDialog() == DialogResult.OK)
			{
                using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
                {
                    odbcCon.Open();

                    // The record is reread by the selected row's number and the current kind, and
                    // only BEZEICHNUNG is replaced. A changed number in the entry dialog has no
                    // effect on the key.
                    UAManagement.Fibu.KostenStelleInfo infoKstNach = GetSelectedKostenstelle(odbcCon);
                    infoKstNach.BEZEICHNUNG = diaKst.Beschreibung.Trim();

                    // The external export runs only when the database update reports no error.
                    BoolResult bRet = UAManagement.Fibu.CKostenStelle.Update(infoKstNach, odbcCon);
                    if (bRet.Error != null)
                    {
                        MessageBox.Show(string.Format("Beim Ändern der Kostenstelle ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, bRet.Error.ErrorMsg), "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (_ExternFibu.CanExportKostenstellen)
                        {
                            // When DATEV connect is active, the export is refused if neither KOST1
                            // nor KOST2 has a KOST system. Having at least one configured is
                            // enough, even if it is the other kind.
                            if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE && !string.IsNullOrEmpty(_SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) && _SystemContext.Data.DATEV_CONNECT_IP_ADDRESS != "")
                            {
                                if (_MandantenContext.Data.DTV_KOST1_KOSTsystem == "" && _MandantenContext.Data.DTV_KOST2_KOSTsystem == "")
                                {
                                    MessageBox.Show("Es wurden keine KOST-Systeme für KOST 1 und KOST 2 angegeben!\nBitte unter 'Optionen' nachholen!\n\nEs wurden keine Daten mit DATEVconnect übertragen!",
                                    "DATEVconnect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(infoKstNach)))
                                    MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(infoKstNach)))
                                    MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
				// Reloads after both success and failure, and resets the selection to the first
				// row.
				RefreshView();
			}
		}

		/// <summary>
		/// Liest die im Grid selektierte Kostenstelle aus der Datenbank.
		/// </summary>
		private UAManagement.Fibu.KostenStelleInfo GetSelectedKostenstelle(OdbcConnection con)
		{
			// The final false is passed through unchanged to GetByPKey.
			UAManagement.Fibu.KostenStelleInfo infoKst = UAManagement.Fibu.CKostenStelle.GetByPKey(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr,
				ultraGrid1.Selected.Rows[0].Cells["KOSTENSTELLE"].Value.ToString(), (int)_ksArt, con, false);
			return infoKst;
		}

		/// <summary>
		/// Wird aufgerufen wenn der Button Löschen gedrückt wird.
		/// Löscht die gewählte Kostenstelle aus der Kostenstellen-Tabelle und aktualisiert das Grid.
		/// </summary>
		private void btnDeleteKostenstelle_Click(object sender, EventArgs e)
		{
			if (ultraGrid1.Selected.Rows.Count > 0)
			{
				int nErrCount = 0;

				// Builds the German verb form. One row gives "Soll die Kostenstelle gelöscht
				// werden ?", several give "Sollen die Kostenstellen gelöscht werden ?".
				string sMessage = ultraGrid1.Selected.Rows.Count == 1 ? " die Kostenstelle" : "en die Kostenstellen";
				DialogResult result = MessageBox.Show(string.Format("Soll{0} gelöscht werden ?", sMessage), "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					if (ultraGrid1.Selected.Rows.Count > 0)
					{
						//Selektion zuerst in eine eigene Liste kopieren, da das Grid beim Löschen neu gebunden wird
						List<UAManagement.Fibu.KostenStelleInfo> lKostenStelle = new List<UAManagement.Fibu.KostenStelleInfo>();
						foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in ultraGrid1.Selected.Rows)
						{
							// The grid's list objects are copied into a separate list first,
							// because RefreshView would rebind the grid and replace the selected
							// rows while the loop is still running.
							lKostenStelle.Add(row.ListObject as UAManagement.Fibu.KostenStelleInfo);
						}
						
						using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
						{
							odbcCon.Open();

							foreach (UAManagement.Fibu.KostenStelleInfo infoKst in lKostenStelle)
							{
								//Bei Kostenstellen prüft Dralalio, ob die Kostenstelle in den Standardkontierungen verwendet wird.
								BoolResult bRetCheckStd = UAManagement.Fibu.CKostenStelle.CheckStandardKontierung(infoKst, odbcCon);
								bool bCanDeleteStdKontierung = false;
								// A failed usage check shows the error and returns at once. Rows
								// not yet processed are left alone, and the grid is not reloaded
								// for rows already deleted.
								if (bRetCheckStd.Error == null)
								{
									if (bRetCheckStd.Result)
									{
										string sMessageText = string.Format("Standardkontierung vorhanden.\n\nMöchten Sie das Kostenstelle '{0} - {1}' trotzdem löschen ?", infoKst.KOSTENSTELLE, infoKst.BEZEICHNUNG);
										DialogResult resultAsk = MessageBox.Show(sMessageText, "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
										// The user may decline per entry. A declined entry is
										// skipped without counting as an error.
										bCanDeleteStdKontierung = resultAsk == DialogResult.Yes;
									}
									else
										bCanDeleteStdKontierung = true;
								}
								else
								{
									MessageBox.Show(bRetCheckStd.Error.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}

								if (bCanDeleteStdKontierung)
								{
									// Deletes by number and current kind. The final false is
									// passed through unchanged. A non-null error result only
									// increments the counter, and the loop continues.
									CManageError Last_Error = UAManagement.Fibu.CKostenStelle.Delete(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, infoKst.KOSTENSTELLE, (int)_ksArt, odbcCon, false);
									if (Last_Error != null)
									{
										nErrCount++;
									}
								}
							}
						}

						// Reports how many deletes failed, for example "Es konnten 2 Kostenstellen
						// nicht gelöscht werden" when two of five failed.
						if (nErrCount != 0)
							MessageBox.Show(string.Format("Es konnten {0} Kostenstellen nicht gelöscht werden", nErrCount.ToString()), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Information);

						RefreshView();
					}
				}
			}

			// Runs even when the user declined. It disables Edit and Delete whenever the grid is
			// empty so those handlers do not read a missing row.
			if (ultraGrid1.Rows.Count == 0)
			{
				btnDelete.Enabled = false;
				btnEdit.Enabled = false;
			}
		}

		/// <summary>
		/// Doppelklick auf einen Eintrag im Grid.
		/// Setzt die notwendigen Properties entsprechend des geklickten Eintrags und schließt das Dialog.
		/// </summary>
		private void ultraGrid1_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			GetSelectedValues();
			// Sets OK even when GetSelectedValues found no selection, in which case the result
			// fields keep their previous values.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Wird aufgerufen wenn im Grid eine Taste gedrückt wird.
		/// Setzt, falls ENTER gedrückt wurde, die notwendigen Properties entsprechend des selektierten Eintrages und schließt abschließend das Dialog.
		/// Setzt, falls TAB gedrückt wurde den Focus auf den HINZUFÜGEN Button.
		/// Setzt, falls SHIFT + TAB gedrückt wurde den Focus auf das Textfilter.
		/// </summary>
		private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter accepts the selected row like a double click and closes the dialog with OK.
			if (e.KeyData == Keys.Return)
			{
				GetSelectedValues();
				DialogResult = DialogResult.OK;
			}
			if (e.KeyData == Keys.Tab)
			{
				btnAdd.Focus();
			}
			if (e.KeyData == (Keys.Tab | Keys.Shift))
			{
				txtFilter1.Focus();
			}
			if (e.KeyCode == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
			}
			// Writes the name of every key pressed in the grid to standard output.
			Console.WriteLine(e.KeyData.ToString());
		}

		/// <summary>
		/// Hilfsfunktion - Setzt die notwendigen Properties entsprechend des selektierten Eintrags.
		/// </summary>
		private void GetSelectedValues()
		{
			// Copies name and number of the first selected row into the result fields and sets OK.
			// Without a selection nothing changes here, but every caller shown sets OK afterwards
			// anyway.
			if (ultraGrid1.Selected.Rows.Count > 0)
			{
                _strBeschreibung = ultraGrid1.Selected.Rows[0].Cells["BEZEICHNUNG"].Value.ToString();
                _sKostenStelle = ultraGrid1.Selected.Rows[0].Cells["KOSTENSTELLE"].Value.ToString();
				
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Unterbindet das zellenweise Wechseln nach oben und unten im Grid.
		/// </summary>
		private void ultraGrid1_BeforePerformAction(object sender, Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventArgs e)
		{
			// Cancelling these actions stops the arrow keys from moving between cells, so up and
			// down only change the selected row.
			if (e.UltraGridAction == Infragistics.Win.UltraWinGrid.UltraGridAction.AboveCell ||
				e.UltraGridAction == Infragistics.Win.UltraWinGrid.UltraGridAction.BelowCell)
				e.Cancel = true;
		}

		/// <summary>
		/// Klick auf Hilfe-Button.
		/// Ermittle die Hilfe-Seite und zeige die entsprechende Hilfe an.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			// UC mode selects the UC help module, any other case the normal one.
			UniarchModul eum = _bUCModus ?
				UniarchModul.UAUD_INT_UC : UniarchModul.UAUD;
		
			string strHelpSection = CHelpers.GetHelpSection(eum, _OEM, _enmFibu);
			// The help section string is expected to contain at least two parts separated by ';'.
			// The first is the section, and the second is passed as the fourth argument. A string
			// without ';' makes index 1 out of range.
			string[] strHelpSection_SafeTrim = strHelpSection.Split(new char[] { ';' });
			CHelpers.getHelpFromHelpFile(strHelpSection_SafeTrim[0], "KOSTENSTELLEN_NG", this, strHelpSection_SafeTrim[1], _sBririvanIniPath);
		}

		/// <summary>
		/// Wird aufgerufen wenn im Suchfeld eine Taste gedrückt wird.
		/// Setzt, falls ESC gedrückt wurde, das DialogResult Cancel.
		/// Setzt, falls ENTER gedrückt wurde, die notwendigen Properties entsprechend des selektierten Eintrages und schließt dann das Dialog.
		/// </summary>
		private void txtFilter1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
			}
			if (e.KeyCode == Keys.Enter)
			{
				GetSelectedValues();
				DialogResult = DialogResult.OK;
			}

		}

		/// <summary>
		/// Kostenstellendaten importieren
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
            if (!_SystemContext.Data.DATEV_CONNECT_ISACTIVE || string.IsNullOrEmpty(_SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) || _SystemContext.Data.DATEV_CONNECT_IP_ADDRESS == "")
            {
                OpenFileDialog OpenDlg = new OpenFileDialog();
                OpenDlg.Multiselect = false;
                OpenDlg.Filter = "XML-Daten (*.xml)|*.xml|CSV (Trennzeichen-getrennt) (*.csv)|*.csv";
                // Any OEM type other than OEM_NONE makes the file dialog restore the previous
                // working directory after closing.
                if (_OEM != UAManagement.OEM_TYPE.OEM_NONE)
                    OpenDlg.RestoreDirectory = true;
            
                if (OpenDlg.ShowDialog() == DialogResult.OK)
                {
                    // The filter only suggests xml and csv, but a typed file name can have any
                    // extension, so it is checked again here.
                    if (!CHelpFunctions.HasFileValidExtension(OpenDlg.FileName, new string[] { "xml", "csv" } ))
                    {
                        MessageBox.Show("Die Dateiendung wird in diesem Kontext nicht unterstützt.", "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;

                    CManageError Last_Error = null;
                    using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
                    {
                        odbcCon.Open();

                        // XML is written to the database by ImportXml2, and ImportXMLExternFibu
                        // then sends the same file's entries to the external system. Only the
                        // database import's result decides the message below.
                        if (Path.GetExtension(OpenDlg.FileName).ToUpper() == ".XML")
                        {
                            Last_Error = UAManagement.Fibu.CKostenStelle.ImportXml2(OpenDlg.FileName, _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, (int)_ksArt, odbcCon);
                            this.ImportXMLExternFibu(OpenDlg.FileName, _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, (int)_ksArt, odbcCon);
                        }
                        else if (Path.GetExtension(OpenDlg.FileName).ToUpper() == ".CSV")
                        {
                            // CSV import does the database write and the external export per row
                            // in one method.
                            Last_Error = this.ImportCSV(OpenDlg.FileName, _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, (int)_ksArt, odbcCon);
                        }
                    }

                    // On error the grid is not reloaded, so rows imported before the failure stay
                    // invisible until the next refresh.
                    if (Last_Error != null)
                    {
                        MessageBox.Show(string.Format("Der Kostenstellenimport war nicht erfolgreich.{0}{1}", Environment.NewLine, Last_Error.ErrorMsg), "Kostenstellen Import");
                    }
                    else
                    {
                        this.RefreshView();

                        if (ultraGrid1.Rows.Count > 0)
                        {
                            btnEdit.Enabled = true;
                            btnDelete.Enabled = true;
                        }
                        MessageBox.Show(string.Format("Die Kostenstellen wurden erfolgreich importiert."), "Kostenstellen Import");
                    }
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                // The DATEV import needs at least one of the two KOST systems configured.
                // Otherwise nothing is transferred.
                if (_MandantenContext.Data.DTV_KOST1_KOSTsystem == "" && _MandantenContext.Data.DTV_KOST2_KOSTsystem == "")
                {
                    MessageBox.Show("Es wurden keine KOST-Systeme für KOST 1 und KOST 2 angegeben!\nBitte unter 'Optionen' nachholen!\n\nEs wurden keine Daten mit DATEVconnect übertragen!",
                        "DATEVconnect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    var ecustomcon = _ExternFibu as CCustomConnect;
                    if (ecustomcon != null)
                    {
                        var ecustomfibu = ecustomcon.ICustomFib as CDatevConnectFibu;
                        if (ecustomfibu != null)
                        {
							using (OdbcConnection odbcCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
							{
								odbcCon.Open();

								// Old error entries of this client are removed first, so the
								// message built after the import lists only errors from this run.
								DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, odbcCon);
								if (!_ExternFibu.ImportKostenstellen())
								{
									MessageBox.Show("Fehler beim Importieren der Kostenstellen!\nBitte prüfen Sie, ob das Wirtschaftsjahr stimmt!",
										"DATEVconnect", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}

								// Errors of single entries do not make ImportKostenstellen fail.
								// They are collected from the log table under IMPORT_KST and shown
								// in a resizable detail box.
								var sErrors = DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KST, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, odbcCon);
								if (!String.IsNullOrWhiteSpace(sErrors))
									common_cs.GUIControls.DetailMessageBox.ShowSizable("Beim Importieren der Kostenstellen traten Fehler auf.\nEinige Kostenstellen konnten nicht importiert werden.", "DATEVconnect Import Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Information, true, sErrors, false, null, true, true);
							}
						}
                    }
                    // Reloads after the DATEV path even when the external system was not a
                    // CDatevConnectFibu and nothing was imported.
                    RefreshView();
                }
            }
		}

		/// <summary>
		/// Kostenstellendaten exportieren
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
            if (!_SystemContext.Data.DATEV_CONNECT_ISACTIVE || string.IsNullOrEmpty(_SystemContext.Data.DATEV_CONNECT_IP_ADDRESS) || _SystemContext.Data.DATEV_CONNECT_IP_ADDRESS == "")
            {
                SaveFileDialog SaveDlg = new SaveFileDialog();
                SaveDlg.Filter = "XML-Daten (*.xml)|*.xml|CSV (Trennzeichen-getrennt) (*.csv)|*.csv";
                if (_OEM != UAManagement.OEM_TYPE.OEM_NONE)
                    SaveDlg.RestoreDirectory = true;

                // The wait cursor is set before the save dialog opens and is reset after it
                // closes, whether or not a file was chosen.
                this.Cursor = Cursors.WaitCursor;

                if (SaveDlg.ShowDialog() == DialogResult.OK)
                {
                    CManageError Last_Error = null;

                    // A blank file name becomes an error result instead of an exception from the
                    // export calls.
                    if (string.IsNullOrWhiteSpace(SaveDlg.FileName))
                    {
                        Last_Error = new CManageError("Kein gültiger Name für eine Datei.");
                    }
                    else
                    {
                        using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
                        {
                            if (Path.GetExtension(SaveDlg.FileName).ToUpper() == ".XML")
                            {
                                // Only the XML export opens the connection, because ExportCSV
                                // reads the rows already in memory and only checks the connection
                                // for null.
                                odbcCon.Open();
                                Last_Error = UAManagement.Fibu.CKostenStelle.ExportXML2(SaveDlg.FileName,
                                    _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, (int)_ksArt, odbcCon);
                            }
                            else if (Path.GetExtension(SaveDlg.FileName).ToUpper() == ".CSV")
                            {
                                // CSV export writes _lKostenstellen as loaded by the last
                                // RefreshView. It contains all entries of the current kind
                                // regardless of the filter text, so it can lag behind the database
                                // if another process changed it.
                                Last_Error = this.ExportCSV(SaveDlg.FileName, _nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, (int)_ksArt, odbcCon);
                            }
                        }
                    }

                    if (Last_Error != null)
                    {
                        MessageBox.Show(string.Format("Der Kostenstellenexport war nicht erfolgreich.{0}{1}", Environment.NewLine, Last_Error.ErrorMsg), "Kostenstellen Export");
                    }
                    else
                        MessageBox.Show(string.Format("Die Kostenstellen wurden erfolgreich exportiert."), "Kostenstellen Export");
                }
                this.Cursor = Cursors.Default;
            }
            else
            {
                if (_MandantenContext.Data.DTV_KOST1_KOSTsystem == "" && _MandantenContext.Data.DTV_KOST2_KOSTsystem == "")
                {
                    MessageBox.Show("Es wurden keine KOST-Systeme für KOST 1 und KOST 2 angegeben!\nBitte unter 'Optionen' nachholen!\n\nEs wurden keine Daten mit DATEVconnect übertragen!",
                        "DATEVconnect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    var ecustomcon = _ExternFibu as CCustomConnect;
                    if (ecustomcon != null)
                    {
                        var ecustomfibu = ecustomcon.ICustomFib as CDatevConnectFibu;
                        if (ecustomfibu != null)
                        {
                            // This branch uses the connection string from the DATEV controller's
                            // own system context, not _sConnectionString.
                            using (OdbcConnection odbcCon = new OdbcConnection(ecustomfibu.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
                            {
                                odbcCon.Open();
                                // The whole export runs inside the busy indicator, so the error
                                // message boxes in the loop appear while it is shown.
                                BusyIndicator.ShowDlgFuzzyWait(() =>
                                {
                                    BoolResult Last_Error = new BoolResult();
                                    var lResult = UAManagement.Fibu.CKostenStelle.GetByMandant(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, odbcCon);

                                    // Rows are read fresh from the database. Only those of the
                                    // current kind are converted to DATEV cost centers and sent.
                                    foreach (UAManagement.Fibu.KostenStelleInfo info in lResult.Result)
                                    {
                                        if (info.ART == (int)_ksArt)
                                        {
                                            DatevConnectApiClient.Models.CostCenter dc = null;
                                            Last_Error = ecustomfibu.DatevApiController.StammDatenOperator.BuildDatevKostenStelleFromKostenStelleInfo(info, out dc);
                                            if (Last_Error.Result)
                                            {
                                                var exportResult = ecustomfibu.DatevApiController.StammDatenOperator.SetDatevKostenstelle(dc, info.ART);
                                                if (!exportResult.Result)
                                                {
                                                    MessageBox.Show(exportResult.Error.ErrorMsg, "DATEVconnect Export Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    // The first failed send stops the loop. Cost centers
                                                    // already sent stay in DATEV, and later ones are not
                                                    // sent.
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // A conversion failure also stops the loop, with the
                                                // conversion error shown instead of the send error.
                                                MessageBox.Show(Last_Error.Error.ErrorMsg, "DATEVconnect Export Kostenstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                break;
                                            }
                                        }
                                    }
                                }, "Kostenstellen exportieren...");
                            }
                        }
                    }
                    RefreshView();
                }
            }
        }

		/// <summary>
		/// KOSTENSTELLEN-Daten in CSV-Format importieren
		/// </summary>
		private CManageError ImportCSV(string sImpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
		{
			// Guards against a missing connection or path and returns an error object instead of
			// throwing.
			if (con == null || string.IsNullOrEmpty(sImpFilePath))
				return new CManageError("Ungültige Paremeter in Dralalio.UACommonUD.DlgKostenStellen.ImpotrtCSV");

			CManageError Last_Error = null;

			try
			{
                CSVImportSettings cis = GetKostenstellenCSVImpSettings();

                DataTable dtSource = CSVImporter.BuildSourceTable(sImpFilePath, cis, false);
				// An empty file returns null, which counts as success. No rows are written and no
				// export message appears.
				if (dtSource.Rows.Count > 0)
				{
					// Stays true as long as every export succeeds. Any failed ExportSingle sets it
					// to false, which triggers one message after the loop.
					bool bError = true;
					foreach (DataRow row in dtSource.Rows)
					{
						UAManagement.Fibu.KostenStelleInfo infoKost = new UAManagement.Fibu.KostenStelleInfo()
						{
							MANDNR = nMandNr,
							KANZLEI = nKanzlei,
							FIBU = nFibu,
							BETRIEBNR = nBetriebNr,
							KOSTENSTELLE = row["KOSTENSTELLE"].ToString(),
							BEZEICHNUNG = row["BEZEICHNUNG"].ToString(),
							ART = nArt
						};

						// Update is tried first, so an existing number only gets its name
						// replaced. A false result is taken as "not present" and leads to Create
						// with the same values.
						BoolResult lRet = UAManagement.Fibu.CKostenStelle.Update(infoKost, con);
						if (!lRet.Result)
						{
							UAManagement.Fibu.KostenStelleInfo infoKostenstelle = UAManagement.Fibu.CKostenStelle.Create(
									infoKost.MANDNR, infoKost.KANZLEI, infoKost.FIBU, infoKost.BETRIEBNR,
									infoKost.KOSTENSTELLE, infoKost.BEZEICHNUNG, infoKost.ART, con);

							if (infoKostenstelle.Error != null)
							{
								// A Create error is turned into an exception, which ends the loop.
								// The catch below converts it into the returned CManageError.
								throw new Exception(infoKostenstelle.Error.ErrorMsg);
							}
						}

						if (_ExternFibu.CanExportKostenstellen)
						{
							// Exports the info built from the CSV row, which carries no ID and no
							// keywords, even when Create returned a fuller record.
							if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(infoKost)))
								bError = false;
						}
					}
					if (!bError)
						MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				Last_Error = new CManageError(string.Format("Der CSVImport ist nicht erfolgreich.{0}{1}", Environment.NewLine, ex.Message));
			}

			return Last_Error;
		}

		/// <summary>
		/// KOSTENSTELLEN-Daten aus XML-Datei an die externe Fibu übergeben
		/// </summary>
		private void ImportXMLExternFibu(string sImpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
		{
			UAManagement.Fibu.DsXMLKostenstellen2 ds = new UAManagement.Fibu.DsXMLKostenstellen2();
			UAManagement.Fibu.DsXMLKostenstellen2.KOSTENSTELLENDataTable tblKostenstellen = ds.KOSTENSTELLEN;
			UAManagement.Fibu.DsXMLKostenstellen2.SCHLAGWOERTERDataTable tblSchlagwoerter = ds.SCHLAGWOERTER;

			// ReadXml fills both tables, so keywords in the file are available to the conversion
			// below.
			ds.ReadXml(sImpFilePath);

			// Stays true until any ExportSingle fails. A single message is then shown after the
			// loop.
			bool errorExportKostenstelle = true;

			if (tblKostenstellen.Rows.Count > 0)
			{
				foreach (UAManagement.Fibu.DsXMLKostenstellen2.KOSTENSTELLENRow rowKst in tblKostenstellen.Rows)
				{
					KostenStelleInfo info = CKostenStelle.ConvertKostenstellenRowToInfo(rowKst, tblSchlagwoerter, nMandNr, nKanzlei, nFibu, nBetriebNr, nArt);

					if (_ExternFibu.CanExportKostenstellen)
					{
						if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(info)))
							errorExportKostenstelle = false;
					}
				}
			}

			if (!errorExportKostenstelle)
				MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
			
		}


		/// <summary>
		/// Builds CSV import settings with one text column per column of the Kostenstellen table.
		/// System name, caption and CSV header name are all the same, and the columns are separated
		/// by ';' with a header row.
		/// </summary>
		private static CSVImportSettings GetKostenstellenCSVImpSettings()
		{
            DsXMLKostenstellen.KostenstellenDataTable dt = new DsXMLKostenstellen.KostenstellenDataTable();
            CSVImportSettings s = new CSVImportSettings();
            for (int iA = 0; iA < dt.Columns.Count; iA++)
            {
                s.ColumnSettings.Add(new ColumnSetting()
                {
                    SystemColumnName = dt.Columns[iA].ColumnName,
                    SystemColumnCaption = dt.Columns[iA].ColumnName,
                    IsNumeric = false,
                    CSVColumnName = dt.Columns[iA].ColumnName,
                    ColumnLength = dt.Columns[iA].MaxLength
                });

                // These global settings are assigned inside the loop, so they are in place once at
                // least one column exists. Each pass writes the same values.
                s.SeparateChar = ";";
                s.ExportTabHeader = true;
                s.GroupChar = "[Kein]";
                s.CompleteByDefaultValues();
            }
            return s;
		}

		/// <summary>
		/// Mirrors the import settings for export, so a file written by ExportCSV has the same
		/// columns and separator ImportCSV expects.
		/// </summary>
		private static CSVExportSettings GetKostenstellenCSVExpSettings()
		{
            DsXMLKostenstellen.KostenstellenDataTable dt = new DsXMLKostenstellen.KostenstellenDataTable();
            CSVExportSettings s = new CSVExportSettings();

            for (int iA = 0; iA < dt.Columns.Count; iA++)
            {
                s.ColumnSettings.Add(new ColumnSetting()
                {
                    SystemColumnName = dt.Columns[iA].ColumnName,
                    SystemColumnCaption = dt.Columns[iA].ColumnName,
                    IsNumeric = false,
                    CSVColumnName = dt.Columns[iA].ColumnName,
                    ColumnLength = dt.Columns[iA].MaxLength
                });

                s.SeparateChar = ";";
                s.ExportTabHeader = true;
                s.GroupChar = "[Kein]";
                s.CompleteByDefaultValues();
            }
            return s;
		}

		/// <summary>
		/// kostenstellen in CSV exportieren
		/// </summary>
		private CManageError ExportCSV(string sImpFilePath, int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nArt, OdbcConnection con)
		{
			if (con == null || string.IsNullOrEmpty(sImpFilePath))
				return new CManageError("Ungültige Paremeter in Dralalio.UACommonUD.DlgKostenStellen.ExpotrtCSV");

			CManageError Last_Error = null;

			try
			{
				UAManagement.Fibu.DsXMLKostenstellen.KostenstellenDataTable dt = new UAManagement.Fibu.DsXMLKostenstellen.KostenstellenDataTable();
				foreach (UAManagement.Fibu.KostenStelleInfo info in _lKostenstellen)
				{
					// The list already holds only the current kind, so this test only drops
					// entries when nArt differs from _ksArt.
					if (info.ART == nArt)
					{
						UAManagement.Fibu.DsXMLKostenstellen.KostenstellenRow newRow = dt.NewKostenstellenRow();
						newRow.KOSTENSTELLE = info.KOSTENSTELLE;
						newRow.BEZEICHNUNG = info.BEZEICHNUNG;
						dt.Rows.Add(newRow);
					}
				}

				CSVExportSettings ces = GetKostenstellenCSVExpSettings();
				// A false result from the exporter is turned into an exception, so the catch below
				// produces the error result with an empty exception text.
				if (!CSVExporter.Export(sImpFilePath, dt, ces))
				{
					throw new Exception();
				}
			}
			catch (Exception ex)
			{
				Last_Error = new CManageError(string.Format("Der CSVExport ist nicht erfolgreich.{0}{1}", Environment.NewLine, ex.Message));
			}

			return Last_Error;
		}

		/// <summary>
		/// Opens the keyword dialog for the selected cost center's ID. Afterwards it rereads the
		/// record and exports it, so keyword changes also reach the external system. The grid is
		/// then reloaded to show the new keyword string.
		/// </summary>
		private void ubtnSchlagwoerter_Click(object sender, EventArgs e)
		{
			if (ultraGrid1.Selected.Rows.Count > 0)
			{
				string sID = ultraGrid1.Selected.Rows[0].Cells["ID"].Value.ToString();

				DlgSysSchlagwoerter diaSW = new DlgSysSchlagwoerter(sID, _sConnectionString, null);
				// The dialog's result is not checked, so the reread and export run even when the
				// keyword dialog was cancelled.
				diaSW.ShowDialog();

				using (OdbcConnection odbcCon = new OdbcConnection(_sConnectionString))
				{
					odbcCon.Open();

					UAManagement.Fibu.KostenStelleInfo infoKstNach = GetSelectedKostenstelle(odbcCon);

					if (_ExternFibu.CanExportKostenstellen)
					{
						if (!_ExternFibu.ExportSingle(CUDKostenStelle.KonvertToWrpInfo(infoKstNach)))
							MessageBox.Show("Fehler beim Exportieren der Kostenstelle (ICustomFibu)!", "Kostenstelle", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				RefreshView();
			}
		}
    }
}
