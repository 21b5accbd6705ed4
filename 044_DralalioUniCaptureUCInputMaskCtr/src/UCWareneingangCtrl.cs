/*
 * Holds the goods-receipt lines of the selected document in a user control that has a six-field
 * entry mask and a grid bound to an in-memory list. Init switches to another document: it clears
 * the mask and loads that document's lines over ODBC. Enter or numpad plus turns the mask contents
 * into a new line, and double-clicking a grid row moves that line back into the mask for
 * correction. Save deletes the document's stored lines and writes the whole list again. A shared
 * dirty flag is set by every add or take-back and stops LoadData from reloading over unsaved
 * lines; Init, a successful Save and ResetDirtyFlag clear it. RowCountChanged reports the list
 * count after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Dralalio.UAClasses;
using UAManagement.FENSAREX;
using UAManagement.Sys;
using UAManagement.Wawi;

namespace Dralalio.UniCapture.UCInputMaskCtrl {

	/// <summary>
	/// Entry mask and line grid for one document at a time; the grid shows only the six article and
	/// quantity columns.
	/// </summary>
	public class UCWareneingangCtrl : Dralalio.Bririvan.UDDataUICtrl.UAOcrTransmitterCtrl {
		/// <summary>
		/// Set when a line is added or taken back; while it is set, LoadData returns without
		/// touching the list.
		/// </summary>
		private bool _bDirtyFlag;
		/// <summary>
		/// Raised through FireRowCountChanged after a load, an add and a take-back, carrying the
		/// current list count.
		/// </summary>
		internal event EventHandler<WE_RowCountChangedArgs> RowCountChanged;
		private IContainer components;
		protected Infragistics.Win.UltraWinGrid.UltraGrid udg_Wareneingang;
		protected Dralalio.UACommonUD.Felder.Controls.CCalcEditor edBrutto;
		protected Infragistics.Win.Misc.UltraLabel ulBrutto;
		protected Dralalio.UACommonUD.Felder.Controls.CCalcEditor edNetto;
		protected Infragistics.Win.Misc.UltraLabel ulNetto;
		protected UltraCalendarCombo calEINLESE_DATUM;
		protected Infragistics.Win.Misc.UltraLabel ulEINLESE_DATUM;
		protected UltraTextEditor edEINLESER;
		protected Infragistics.Win.Misc.UltraLabel ulEINLESER;
		protected UltraTextEditor edDATEINAME;
		protected Infragistics.Win.Misc.UltraLabel ulDATEINAME;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edINT_ARTIKEL_NR;
		protected Infragistics.Win.Misc.UltraLabel ulINT_ARTIKEL_NR;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edINT_ARTIKEL_BEZ;
		protected Infragistics.Win.Misc.UltraLabel ulINT_ARTIKEL_BEZ;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edMENGE;
		protected Infragistics.Win.Misc.UltraLabel ulMENGE;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edMENGE_ART;
		protected Infragistics.Win.Misc.UltraLabel ulMENGE_ART;
		protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbMWST;
		protected Infragistics.Win.Misc.UltraLabel ulMWST;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edEAN;
		protected Infragistics.Win.Misc.UltraLabel ulEAN;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edEXT_ARTIKEL_BEZ;
		protected Infragistics.Win.Misc.UltraLabel ulEXT_ARTIKEL_BEZ;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edEXT_ARTIKEL_NR;
		protected Infragistics.Win.Misc.UltraLabel ulEXT_ARTIKEL_NR;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT1;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT1;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT2;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT2;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT3;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT3;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT4;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT4;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT5;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT5;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT6;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT6;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT7;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT7;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT8;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT8;
		protected Infragistics.Win.Misc.UltraLabel ulIDENT9;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edIDENT9;
		protected Infragistics.Win.Misc.UltraLabel ulBESTELL_DATUM;
		protected UltraCalendarCombo calBESTELL_DATUM;
		protected Infragistics.Win.Misc.UltraLabel ulBESTELLER;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBESTELLER;
		protected Infragistics.Win.Misc.UltraLabel ulORIGIN;
		protected Infragistics.Win.UltraWinEditors.UltraTextEditor edORIGIN;
		protected Infragistics.Win.Misc.UltraButton butUserSave;
		protected UltraCalendarCombo calWE_DATUM;
		protected Infragistics.Win.Misc.UltraLabel ulWE_DATUM;
		/// <summary>
		/// The grid's data source and the only copy of the lines until Save; Save writes every
		/// entry in it.
		/// </summary>
		private BindingList<WareneingangInfo> _lstSysOrders = new BindingList<WareneingangInfo>();
		private string _sOldDocUID = "";
		/// <summary>
		/// Starts empty, so LoadData shows no lines until Init sets a document; Add stamps new
		/// lines with it and Save deletes stored lines by it.
		/// </summary>
		private string _sCurrentDocUID = "";
		/// <summary>
		/// The order of these names is the Enter-key order used by SetFocusByNextAktiv, and the
		/// first name is where focus returns after a line is added.
		/// </summary>
		private List<string> _slstCtrNames;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="UCWareneingangCtrl" />-Klasse.
		/// </summary>
		public UCWareneingangCtrl() {
			InitializeComponent();
			// Built after InitializeComponent because it reads the Name of each designer-created
			// editor.
			_slstCtrNames = new List<string> {
				edINT_ARTIKEL_NR.Name,edINT_ARTIKEL_BEZ.Name,
				edEXT_ARTIKEL_NR.Name,edEXT_ARTIKEL_BEZ.Name,
				edMENGE.Name,edMENGE_ART.Name 
			};

			// Handlers are attached here in code; only the save button's Click is wired inside
			// InitializeComponent.
			Load += UCWareneingang_Load;
			udg_Wareneingang.InitializeRow += Udg_Wareneingang_InitializeRow;
			udg_Wareneingang.InitializeLayout += Udg_Wareneingang_InitializeLayout;
			udg_Wareneingang.DoubleClick += Udg_Wareneingang_DoubleClick;
			//Binding
			udg_Wareneingang.DataSource = _lstSysOrders;
			// Kontrol-Events
			edINT_ARTIKEL_NR.KeyDown += MaskControl_KeyDown;
			edINT_ARTIKEL_BEZ.KeyDown += MaskControl_KeyDown;
			edEXT_ARTIKEL_NR.KeyDown += MaskControl_KeyDown;
			edEXT_ARTIKEL_BEZ.KeyDown += MaskControl_KeyDown;
			edMENGE.KeyDown += MaskControl_KeyDown;
			edMENGE_ART.KeyDown += MaskControl_KeyDown;
		}


		#region Events
		/// <summary>
		/// Occurs after user save form data.
		/// </summary>
		public event EventHandler<EventArgs> AfterUserSaveFormData;
		#endregion

		#region Load Events

		/// <summary>
		/// Handles the Load event of the UCWareneingang control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void UCWareneingang_Load(object sender, EventArgs e) {
			// Rebinds on Load, after the control has its final parent, and makes the last column
			// fill the remaining width.
			udg_Wareneingang.DataSource = _lstSysOrders;
			udg_Wareneingang.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			udg_Wareneingang.DataBind();
			udg_Wareneingang.Update();
		}

		/// <summary>
		/// Udgs the wareneingang_ double click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void Udg_Wareneingang_DoubleClick(object sender, EventArgs e) {
			// Taking a line back is blocked while the save button is disabled, so a disabled mask
			// cannot be refilled this way.
			if (!butUserSave.Enabled)
				return;

			if (udg_Wareneingang != null && udg_Wareneingang.Selected.Rows.Count != 0) {
				string sWkID = udg_Wareneingang.Selected.Rows[0].Cells["WK_ID"].Value.ToString();
				edINT_ARTIKEL_NR.Text = udg_Wareneingang.Selected.Rows[0].Cells["INT_ARTIKEL_NR"].Value.ToString();
				edINT_ARTIKEL_BEZ.Text = udg_Wareneingang.Selected.Rows[0].Cells["INT_ARTIKEL_BEZ"].Value.ToString();
				edEXT_ARTIKEL_NR.Text = udg_Wareneingang.Selected.Rows[0].Cells["EXT_ARTIKEL_NR"].Value.ToString();
				edEXT_ARTIKEL_BEZ.Text = udg_Wareneingang.Selected.Rows[0].Cells["EXT_ARTIKEL_BEZ"].Value.ToString();
				edMENGE_ART.Text = udg_Wareneingang.Selected.Rows[0].Cells["MENGE_ART"].Value.ToString();
				// The cast needs the MENGE cell to hold a boxed double, which
				// WareneingangInfo.MENGE supplies for lines in the list.
				double dMenge = (double)udg_Wareneingang.Selected.Rows[0].Cells["MENGE"].Value;
				// Shows two decimals in the system culture, e.g. 3.5 becomes "3,50" under a
				// comma-decimal culture.
				edMENGE.Text = dMenge.ToString("F02", Context.SystemContext.Data.CurrentCultureInfo);
				// Deleting without a prompt removes the row from the bound list, so the count
				// fired next is already one lower.
				udg_Wareneingang.Selected.Rows[0].Delete(false);
				FireRowCountChanged(_lstSysOrders.Count);
				// Marks the change so a refresh cannot reload the stored lines over the removal.
				_bDirtyFlag = true;
			}
		}

		#endregion

		#region Events
		/// <summary>
		/// Handles the KeyDown event of the MaskControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void MaskControl_KeyDown(object sender, KeyEventArgs e) {
			// Enter moves on to the next usable field; on the last usable field
			// SetFocusByNextAktiv adds the line instead.
			if (e.KeyData == Keys.Return)
				SetFocusByNextAktiv(sender);

			// Beim drücken des [+]-Buttons vom Numblock wird das Event nur im MaskControl ausgelöst
			if (e.KeyValue == 107) {
				e.SuppressKeyPress = true; // Tastendruck wirkungslos machen
				Add_WARENEINGANG();
			}
		}

		/// <summary>
		/// Handles the InitializeLayout event of the Udg_Wareneingang control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs"/> instance containing the event data.</param>
		void Udg_Wareneingang_InitializeLayout(Object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {
			// Only the six keys below get German captions; every other column, such as WK_ID or
			// LIEF_HEFT_ID, is hidden.
			foreach (UltraGridBand band in e.Layout.Bands) {
				foreach (UltraGridColumn column in band.Columns) {
					switch (column.Key) {
						case "INT_ARTIKEL_NR":
							column.Header.Caption = "Interne Artikel-Nr.";
							break;
						case "INT_ARTIKEL_BEZ":
							column.Header.Caption = "Interne Artikelbezeichnung";
							break;
						case "EXT_ARTIKEL_NR":
							column.Header.Caption = "Externe Artikel-Nr.";
							break;
						case "EXT_ARTIKEL_BEZ":
							column.Header.Caption = "Externe Artikelbezeichnung";
							break;
						case "MENGE":
							column.Header.Caption = "Menge";
							break;
						case "MENGE_ART":
							column.Header.Caption = "Menge Art";
							break;
						default:
							column.Hidden = true;
							break;
					}
				}
				// Columns are sized to their visible rows only after the captions are set, so
				// header text is included in the width.
				for (int i = band.Columns.Count - 1; i >= 0; i--)
					band.Columns[i].PerformAutoResize(PerformAutoSizeType.VisibleRows);
			}
		}
		#endregion

		/// <summary>
		/// Enables or disables every direct child while text-selected events are suspended, then
		/// turns the grid back on so lines stay visible and selectable.
		/// </summary>
		internal void SetGuiEnabling(bool bEnable) {
			this.SuspendTextSelectedEvent = true;
			//Datagrid bleibt immer eingeschaltet
			foreach (object cObj in this.Controls)
				(cObj as Control).Enabled = bEnable;
			this.SuspendTextSelectedEvent = false;
			udg_Wareneingang.Enabled = true;
		}


		#region GridEvents
		private void Udg_Wareneingang_InitializeRow(Object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e) {
		}
		#endregion

		/// <summary>
		/// Set by adding or taking back a line. Cleared by a successful Save, by Init for another
		/// document and by ResetDirtyFlag.
		/// </summary>
		public bool DirtyFlag{get{return _bDirtyFlag;}}


		#region Oeffentliche Methoden

		/// <summary>
		/// Methode zum Laden der Daten abh. vom gewählten Dokument
		/// </summary>
		internal void Init(string selectedDocUID) {
			// A repeat call for the same document keeps the mask, the list and the dirty flag
			// unchanged.
			if (_sCurrentDocUID == selectedDocUID)
				return;
			_sOldDocUID = new string(_sCurrentDocUID.ToCharArray());
			_sCurrentDocUID = new string(selectedDocUID.ToCharArray());

			// Cleared before LoadData so it reloads; any unsaved lines of the previous document
			// are dropped here.
			_bDirtyFlag = false;
			// Loads only when hosted on a tab page whose "Wareneingang" tab is visible; otherwise
			// only the document and the flag change, and the grid keeps the old lines until a
			// later RefreshView.
			if (this.Parent != null && this.Parent is Infragistics.Win.UltraWinTabControl.UltraTabPageControl &&
				(this.Parent.Parent as Infragistics.Win.UltraWinTabControl.UltraTabControl).Tabs["Wareneingang"].Visible)
			{
				ResetMask();
				LoadData();
			}
		}
		#endregion
		#region interne Methoden
		/// <summary>
		/// Methode zum Laden der Daten abh. vom aktuellen Dokument
		/// </summary>
		private void LoadData() {

			//Bei Veränderungen an bestehenden Positionen nicht neu laden
			if (_bDirtyFlag)
				return;

			// With no document there is no database call and the grid is emptied.
			if (string.IsNullOrEmpty(_sCurrentDocUID)) {
				_lstSysOrders.Clear();
			} else {
				_lstSysOrders.Clear();

				// Each load opens its own connection; on an error a message box is shown and the
				// list stays empty.
				using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD)) {
					try {
						conn.Open();
						WareneingangInfo[] lstWes = Wareneingang.GetAllByHeftID(_sCurrentDocUID, conn);
						if (lstWes != null && lstWes.Length > 0)
							foreach (WareneingangInfo pL in lstWes)
								_lstSysOrders.Add(pL);
						udg_Wareneingang.DataBind();
					} catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show(ex.ToString(), "Fehler beim Laden von DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			// Fired on every path that reaches here, including empty and failed loads, so
			// listeners always see the current count.
			FireRowCountChanged(_lstSysOrders.Count);
		}

		/// <summary>
		/// Methode zum erneuern des Views
		/// </summary>
		internal void RefreshView() {
			// Has no effect while the dirty flag is set, because LoadData returns at once.
			LoadData();
		}

		private void FireRowCountChanged(int nRowCount) {
			if (RowCountChanged != null)
				RowCountChanged(this, new WE_RowCountChangedArgs(nRowCount));
		}

		/// <summary>
		/// Methode zum zurücksetzen der Maske
		/// </summary>
		private void ResetMask() {
			// Empties the six mask editors; each name must be a direct child of this control, or
			// IndexOfKey gives -1.
			foreach (string sCtrName in _slstCtrNames) {
				int nIndex = this.Controls.IndexOfKey(sCtrName);
				this.Controls[nIndex].Text = "";
			}
		}

		/// <summary>
		/// When the sender was the last usable field, the helper returns true and the line is
		/// added, so Enter on the final field commits.
		/// </summary>
		private void SetFocusByNextAktiv(object sender) {
			if (SetFocusByNextAktiv(sender, butUserSave, _slstCtrNames, this.Controls))
				Add_WARENEINGANG();
		}

		/// <summary>
		/// Creates one new line from the trimmed editor texts plus user, client and accounting
		/// values from the shared context.
		/// </summary>
		private void Add_WARENEINGANG() {
			WareneingangInfo lsNewLI;
			double dMenge = 0;

			// WK_ID is a fresh GUID in "N" form, i.e. 32 hex digits with no hyphens. MENGE uses
			// current-culture parsing, so an unparsable text such as "abc" becomes 0.
			lsNewLI = new WareneingangInfo() {
				WK_ID = Guid.NewGuid().ToString("N"),
				LIEF_HEFT_ID = _sCurrentDocUID,
				EINLESE_DATUM = DateTime.Now,
				QUELLE = "**Unicapture",
				INT_ARTIKEL_NR = edINT_ARTIKEL_NR.Text.Trim(),
				INT_ARTIKEL_BEZ = edINT_ARTIKEL_BEZ.Text.Trim(),
				EXT_ARTIKEL_NR = edEXT_ARTIKEL_NR.Text.Trim(),
				EXT_ARTIKEL_BEZ = edEXT_ARTIKEL_BEZ.Text.Trim(),
				EINLESER = Context.UserContext.Data.UsrInfo.CombinedUserString,
				MENGE_ART = edMENGE_ART.Text.Trim(),
				MANDNR = Context.MandantContext.Data.MandantNr,
				KANZLEI = Context.MandantContext.Data.Kanzlei,
				BETRIEBNR = Context.MandantContext.Data.GlbBetriebNr,
				FIBU = (int)Context.SystemContext.Data.Fibu,
				MENGE = double.TryParse(edMENGE.Text.Trim(), out dMenge) ?dMenge :0
			};
			_lstSysOrders.Add(lsNewLI);
			udg_Wareneingang.DataBind();
			// Setting the flag here keeps a refresh from discarding the new line before Save.
			_bDirtyFlag = true; // Änderung der Tabelle übernehmen umd Speichern aktivieren

			// Focus returns to the first field when it is enabled and not tagged NO_OCR; otherwise
			// the walk continues, and if no field qualifies the save button gets focus.
			int nIndex = this.Controls.IndexOfKey(this._slstCtrNames[0]);
			Control nextControl = this.Controls[nIndex];
			if (nextControl.Enabled && (nextControl.Tag == null || nextControl.Tag.ToString() != "NO_OCR"))
				nextControl.Focus();
			else
				if (SetFocusByNextAktiv(nextControl, butUserSave, _slstCtrNames, this.Controls))
					butUserSave.Focus();
			FireRowCountChanged(_lstSysOrders.Count);
		}


		//jump to next Tag-Control
		//returns true if no further control can take the focus
		private static bool SetFocusByNextAktiv(object sender, Infragistics.Win.Misc.UltraButton btnUebernehmen, List<string> strlCtrNames, Control.ControlCollection controls) {
			// Returns true only when the sender is in the list and no later field can take focus;
			// it also returns false after moving focus itself.
			if (sender == null || btnUebernehmen == null || strlCtrNames == null || controls == null)
				return false;

			// Next Control
			if (sender is Control) {
				// aktuellen Index im Array ermitteln
				string sSenderName = (sender as Control).Name;
				// A sender that is not in the list sends focus straight to the button passed in.
				int nCurIndex = -1;
				for (int i = 0; i < strlCtrNames.Count; i++) {
					if (strlCtrNames[i] == sSenderName) {
						nCurIndex = i;
						break;
					}
				}
				if (nCurIndex != -1) {
					// Kontrolle holen
					int nIndex = -1;
					// Example: from edMENGE (index 4), only edMENGE_ART is checked; if it is
					// disabled, the loop ends with nIndex -1 and true is returned. From
					// edMENGE_ART the loop does not run at all, so true is returned as well.
					for (int i = nCurIndex + 1; i < strlCtrNames.Count; i++) {
						nIndex = controls.IndexOfKey(strlCtrNames[i]);
						Control nextControl = controls[nIndex];
						if (nextControl.Enabled && (nextControl.Tag == null || nextControl.Tag.ToString() != "NO_OCR")) {
							nextControl.Focus();
							return false;
						}
						// Reset after each skipped candidate so that running past the end of the
						// list is reported as -1.
						nIndex = -1;
					}
					if (nIndex == -1) {
						return true;
					}
				} else {
					btnUebernehmen.Focus();
				}

			}
			// A sender that is not a Control also ends here with false.
			return false;
		}

		/// <summary>
		/// Returns -1 only if the list is null; it is created with the field, so normally this is
		/// the plain count.
		/// </summary>
		internal int GetRowCount() {
			if (_lstSysOrders == null)
				return -1;
			return _lstSysOrders.Count;
		}

		#endregion
		#region Speicherroutinen
		internal void ResetDirtyFlag() {
			_bDirtyFlag = false;
		}

		/// <summary>
		/// AfterUserSaveFormData is raised even when Save failed, because Save reports its errors
		/// in a message box and returns normally.
		/// </summary>
		private void butUserSave_Click(object sender, EventArgs e) {
			Save();
			if (AfterUserSaveFormData != null)
				AfterUserSaveFormData(this, new EventArgs());
		}
		#endregion

		#region UserInit

		/// <summary>
		/// Methode zum manuellen Speichern der Daten
		/// </summary>
		public void Save() {

			// Daten ins Objekt schreiben
			try {
				// Replaces rather than merges: all stored lines of the current document are
				// deleted, then every list entry is written under its own LIEF_HEFT_ID.
				using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD)) {
					//Offen
					conn.Open();

					//Alte löschen
					Wareneingang.DeleteByDocUID(_sCurrentDocUID, conn);

					if (_lstSysOrders != null && _lstSysOrders.Count > 0)
						foreach (WareneingangInfo pLInfo in _lstSysOrders)
							Wareneingang.Save(pLInfo, pLInfo.LIEF_HEFT_ID, conn);
				}
			} catch (Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.ToString(), "Fehler beim Speichern in DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// A failed save keeps DirtyFlag, so a refresh does not reload over the unsaved lines.
				return;
			}

			// Reached only when the delete and every write succeeded.
			_bDirtyFlag = false;
		}
		#endregion

		///<summary>
		///Datenhaltungsklasse für Rowcount Notifier
		///</summary>
		internal class WE_RowCountChangedArgs : EventArgs {
			private int _nInitRowCounter = -1;
			public int InitRowConter { get { return _nInitRowCounter; } }
			internal WE_RowCountChangedArgs(int nInitRowConter) {
				this._nInitRowCounter = nInitRowConter;
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Releases the resources
		/// </summary>
		/// <param name="disposing">True when explicit dispose operation</param>

		protected override void Dispose(bool disposing) {
			// Disposes designer components only on explicit disposal, then lets the base control
			// release the rest.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden. 
		/// </summary>
		private void InitializeComponent() {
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
			Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton2 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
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
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			this.udg_Wareneingang = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.edBrutto = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
			this.ulBrutto = new Infragistics.Win.Misc.UltraLabel();
			this.edNetto = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
			this.ulNetto = new Infragistics.Win.Misc.UltraLabel();
			this.calEINLESE_DATUM = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this.ulEINLESE_DATUM = new Infragistics.Win.Misc.UltraLabel();
			this.edEINLESER = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulEINLESER = new Infragistics.Win.Misc.UltraLabel();
			this.edDATEINAME = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulDATEINAME = new Infragistics.Win.Misc.UltraLabel();
			this.edINT_ARTIKEL_NR = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulINT_ARTIKEL_NR = new Infragistics.Win.Misc.UltraLabel();
			this.edINT_ARTIKEL_BEZ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulINT_ARTIKEL_BEZ = new Infragistics.Win.Misc.UltraLabel();
			this.edMENGE = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulMENGE = new Infragistics.Win.Misc.UltraLabel();
			this.edMENGE_ART = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulMENGE_ART = new Infragistics.Win.Misc.UltraLabel();
			this.cmbMWST = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ulMWST = new Infragistics.Win.Misc.UltraLabel();
			this.edEAN = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulEAN = new Infragistics.Win.Misc.UltraLabel();
			this.edEXT_ARTIKEL_BEZ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulEXT_ARTIKEL_BEZ = new Infragistics.Win.Misc.UltraLabel();
			this.edEXT_ARTIKEL_NR = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulEXT_ARTIKEL_NR = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT1 = new Infragistics.Win.Misc.UltraLabel();
			this.ulIDENT2 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT3 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT4 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT5 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT5 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT6 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT6 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT7 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT7 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT8 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT8 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulIDENT9 = new Infragistics.Win.Misc.UltraLabel();
			this.edIDENT9 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulBESTELL_DATUM = new Infragistics.Win.Misc.UltraLabel();
			this.calBESTELL_DATUM = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this.ulBESTELLER = new Infragistics.Win.Misc.UltraLabel();
			this.edBESTELLER = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ulORIGIN = new Infragistics.Win.Misc.UltraLabel();
			this.edORIGIN = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.butUserSave = new Infragistics.Win.Misc.UltraButton();
			this.calWE_DATUM = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this.ulWE_DATUM = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.udg_Wareneingang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edBrutto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edNetto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calEINLESE_DATUM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edEINLESER)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDATEINAME)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edINT_ARTIKEL_NR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edINT_ARTIKEL_BEZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edMENGE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edMENGE_ART)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edEAN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edEXT_ARTIKEL_BEZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edEXT_ARTIKEL_NR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calBESTELL_DATUM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edBESTELLER)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edORIGIN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calWE_DATUM)).BeginInit();
			this.SuspendLayout();
			// 
			// udg_Wareneingang
			// 
			this.udg_Wareneingang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.udg_Wareneingang.DisplayLayout.Appearance = appearance1;
			this.udg_Wareneingang.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.udg_Wareneingang.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.udg_Wareneingang.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.udg_Wareneingang.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.udg_Wareneingang.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.udg_Wareneingang.DisplayLayout.GroupByBox.Hidden = true;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.udg_Wareneingang.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.udg_Wareneingang.DisplayLayout.MaxColScrollRegions = 1;
			this.udg_Wareneingang.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.udg_Wareneingang.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.udg_Wareneingang.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this.udg_Wareneingang.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.udg_Wareneingang.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this.udg_Wareneingang.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.udg_Wareneingang.DisplayLayout.Override.CellAppearance = appearance8;
			this.udg_Wareneingang.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.udg_Wareneingang.DisplayLayout.Override.CellPadding = 0;
			this.udg_Wareneingang.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this.udg_Wareneingang.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";
			this.udg_Wareneingang.DisplayLayout.Override.HeaderAppearance = appearance10;
			this.udg_Wareneingang.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.udg_Wareneingang.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this.udg_Wareneingang.DisplayLayout.Override.RowAppearance = appearance11;
			this.udg_Wareneingang.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.udg_Wareneingang.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.udg_Wareneingang.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.udg_Wareneingang.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.udg_Wareneingang.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.udg_Wareneingang.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.udg_Wareneingang.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.udg_Wareneingang.Location = new System.Drawing.Point(5, 165);
			this.udg_Wareneingang.Name = "udg_Wareneingang";
			this.udg_Wareneingang.Size = new System.Drawing.Size(280, 264);
			this.udg_Wareneingang.TabIndex = 12;
			this.udg_Wareneingang.Text = "ultraGrid1";
			// 
			// edBrutto
			// 
			calculatorButton1.Key = ".";
			calculatorButton1.KeyCodeAlternateValue = (int)System.Windows.Forms.Keys.OemPeriod;
			calculatorButton1.KeyCodeValue = (int)System.Windows.Forms.Keys.Decimal;
			calculatorButton1.Text = ",";
			this.edBrutto.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            calculatorButton1});
			this.edBrutto.Location = new System.Drawing.Point(6, 483);
			this.edBrutto.Name = "edBrutto";
			this.edBrutto.Size = new System.Drawing.Size(108, 21);
			this.edBrutto.TabIndex = 16;
			this.edBrutto.Tag = "BRUTTO";
			this.edBrutto.Visible = false;
			// 
			// ulBrutto
			// 
			appearance13.TextHAlignAsString = "Left";
			appearance13.TextVAlignAsString = "Bottom";
			this.ulBrutto.Appearance = appearance13;
			this.ulBrutto.AutoSize = true;
			this.ulBrutto.Location = new System.Drawing.Point(6, 467);
			this.ulBrutto.Name = "ulBrutto";
			this.ulBrutto.Size = new System.Drawing.Size(34, 14);
			this.ulBrutto.TabIndex = 14;
			this.ulBrutto.Text = "Brutto";
			this.ulBrutto.Visible = false;
			// 
			// edNetto
			// 
			calculatorButton2.Key = ".";
			calculatorButton2.KeyCodeAlternateValue = (int)System.Windows.Forms.Keys.OemPeriod;
			calculatorButton2.KeyCodeValue = (int)System.Windows.Forms.Keys.Decimal;
			calculatorButton2.Text = ",";
			this.edNetto.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            calculatorButton2});
			this.edNetto.Location = new System.Drawing.Point(123, 483);
			this.edNetto.Name = "edNetto";
			this.edNetto.Size = new System.Drawing.Size(108, 21);
			this.edNetto.TabIndex = 17;
			this.edNetto.Tag = "NETTO";
			this.edNetto.Visible = false;
			// 
			// ulNetto
			// 
			appearance14.TextHAlignAsString = "Left";
			appearance14.TextVAlignAsString = "Bottom";
			this.ulNetto.Appearance = appearance14;
			this.ulNetto.AutoSize = true;
			this.ulNetto.Location = new System.Drawing.Point(123, 467);
			this.ulNetto.Name = "ulNetto";
			this.ulNetto.Size = new System.Drawing.Size(31, 14);
			this.ulNetto.TabIndex = 15;
			this.ulNetto.Text = "Netto";
			this.ulNetto.Visible = false;
			// 
			// calEINLESE_DATUM
			// 
			dateButton1.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Clear;
			this.calEINLESE_DATUM.DateButtons.Add(dateButton1);
			this.calEINLESE_DATUM.Format = "dd.MM.yy";
			this.calEINLESE_DATUM.Location = new System.Drawing.Point(3, 535);
			this.calEINLESE_DATUM.Name = "calEINLESE_DATUM";
			this.calEINLESE_DATUM.NonAutoSizeHeight = 24;
			this.calEINLESE_DATUM.Size = new System.Drawing.Size(73, 21);
			this.calEINLESE_DATUM.TabIndex = 21;
			this.calEINLESE_DATUM.Tag = "EINLESE_DATUM";
			this.calEINLESE_DATUM.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
			this.calEINLESE_DATUM.Visible = false;
			// 
			// ulEINLESE_DATUM
			// 
			appearance15.TextHAlignAsString = "Left";
			appearance15.TextVAlignAsString = "Bottom";
			this.ulEINLESE_DATUM.Appearance = appearance15;
			this.ulEINLESE_DATUM.AutoSize = true;
			this.ulEINLESE_DATUM.Location = new System.Drawing.Point(6, 518);
			this.ulEINLESE_DATUM.Name = "ulEINLESE_DATUM";
			this.ulEINLESE_DATUM.Size = new System.Drawing.Size(73, 14);
			this.ulEINLESE_DATUM.TabIndex = 18;
			this.ulEINLESE_DATUM.Text = "Einlesedatum";
			this.ulEINLESE_DATUM.Visible = false;
			// 
			// edEINLESER
			// 
			this.edEINLESER.Location = new System.Drawing.Point(80, 534);
			this.edEINLESER.Name = "edEINLESER";
			this.edEINLESER.Size = new System.Drawing.Size(74, 21);
			this.edEINLESER.TabIndex = 22;
			this.edEINLESER.Tag = "EINLESER";
			this.edEINLESER.Visible = false;
			// 
			// ulEINLESER
			// 
			appearance16.TextHAlignAsString = "Left";
			appearance16.TextVAlignAsString = "Bottom";
			this.ulEINLESER.Appearance = appearance16;
			this.ulEINLESER.AutoSize = true;
			this.ulEINLESER.Location = new System.Drawing.Point(80, 518);
			this.ulEINLESER.Name = "ulEINLESER";
			this.ulEINLESER.Size = new System.Drawing.Size(45, 14);
			this.ulEINLESER.TabIndex = 19;
			this.ulEINLESER.Text = "Einleser";
			this.ulEINLESER.Visible = false;
			// 
			// edDATEINAME
			// 
			this.edDATEINAME.Location = new System.Drawing.Point(158, 534);
			this.edDATEINAME.Name = "edDATEINAME";
			this.edDATEINAME.Size = new System.Drawing.Size(126, 21);
			this.edDATEINAME.TabIndex = 23;
			this.edDATEINAME.Tag = "DATEINAME";
			this.edDATEINAME.Visible = false;
			// 
			// ulDATEINAME
			// 
			appearance17.TextHAlignAsString = "Left";
			appearance17.TextVAlignAsString = "Bottom";
			this.ulDATEINAME.Appearance = appearance17;
			this.ulDATEINAME.AutoSize = true;
			this.ulDATEINAME.Location = new System.Drawing.Point(158, 518);
			this.ulDATEINAME.Name = "ulDATEINAME";
			this.ulDATEINAME.Size = new System.Drawing.Size(59, 14);
			this.ulDATEINAME.TabIndex = 20;
			this.ulDATEINAME.Text = "Dateiname";
			this.ulDATEINAME.Visible = false;
			// 
			// edINT_ARTIKEL_NR
			// 
			this.edINT_ARTIKEL_NR.Location = new System.Drawing.Point(5, 27);
			this.edINT_ARTIKEL_NR.Name = "edINT_ARTIKEL_NR";
			this.edINT_ARTIKEL_NR.Size = new System.Drawing.Size(128, 21);
			this.edINT_ARTIKEL_NR.TabIndex = 2;
			this.edINT_ARTIKEL_NR.Tag = "INT_ARTIKEL_NR";
			// 
			// ulINT_ARTIKEL_NR
			// 
			appearance18.TextHAlignAsString = "Left";
			appearance18.TextVAlignAsString = "Bottom";
			this.ulINT_ARTIKEL_NR.Appearance = appearance18;
			this.ulINT_ARTIKEL_NR.AutoSize = true;
			this.ulINT_ARTIKEL_NR.Location = new System.Drawing.Point(5, 11);
			this.ulINT_ARTIKEL_NR.Name = "ulINT_ARTIKEL_NR";
			this.ulINT_ARTIKEL_NR.Size = new System.Drawing.Size(93, 14);
			this.ulINT_ARTIKEL_NR.TabIndex = 0;
			this.ulINT_ARTIKEL_NR.Text = "Interne Artikel-Nr.";
			// 
			// edINT_ARTIKEL_BEZ
			// 
			this.edINT_ARTIKEL_BEZ.Location = new System.Drawing.Point(140, 27);
			this.edINT_ARTIKEL_BEZ.Name = "edINT_ARTIKEL_BEZ";
			this.edINT_ARTIKEL_BEZ.Size = new System.Drawing.Size(145, 21);
			this.edINT_ARTIKEL_BEZ.TabIndex = 3;
			this.edINT_ARTIKEL_BEZ.Tag = "INT_ARTIKEL_BEZ";
			// 
			// ulINT_ARTIKEL_BEZ
			// 
			appearance19.TextHAlignAsString = "Left";
			appearance19.TextVAlignAsString = "Bottom";
			this.ulINT_ARTIKEL_BEZ.Appearance = appearance19;
			this.ulINT_ARTIKEL_BEZ.AutoSize = true;
			this.ulINT_ARTIKEL_BEZ.Location = new System.Drawing.Point(140, 11);
			this.ulINT_ARTIKEL_BEZ.Name = "ulINT_ARTIKEL_BEZ";
			this.ulINT_ARTIKEL_BEZ.Size = new System.Drawing.Size(138, 14);
			this.ulINT_ARTIKEL_BEZ.TabIndex = 1;
			this.ulINT_ARTIKEL_BEZ.Text = "Interne Artikelbezeichnung";
			// 
			// edMENGE
			// 
			this.edMENGE.Location = new System.Drawing.Point(5, 129);
			this.edMENGE.Name = "edMENGE";
			this.edMENGE.Size = new System.Drawing.Size(128, 21);
			this.edMENGE.TabIndex = 10;
			this.edMENGE.Tag = "MENGE";
			// 
			// ulMENGE
			// 
			appearance20.TextHAlignAsString = "Left";
			appearance20.TextVAlignAsString = "Bottom";
			this.ulMENGE.Appearance = appearance20;
			this.ulMENGE.AutoSize = true;
			this.ulMENGE.Location = new System.Drawing.Point(5, 113);
			this.ulMENGE.Name = "ulMENGE";
			this.ulMENGE.Size = new System.Drawing.Size(39, 14);
			this.ulMENGE.TabIndex = 8;
			this.ulMENGE.Text = "Menge";
			// 
			// edMENGE_ART
			// 
			this.edMENGE_ART.Location = new System.Drawing.Point(139, 129);
			this.edMENGE_ART.Name = "edMENGE_ART";
			this.edMENGE_ART.Size = new System.Drawing.Size(146, 21);
			this.edMENGE_ART.TabIndex = 11;
			this.edMENGE_ART.Tag = "MENGE_ART";
			// 
			// ulMENGE_ART
			// 
			appearance21.TextHAlignAsString = "Left";
			appearance21.TextVAlignAsString = "Bottom";
			this.ulMENGE_ART.Appearance = appearance21;
			this.ulMENGE_ART.AutoSize = true;
			this.ulMENGE_ART.Location = new System.Drawing.Point(139, 113);
			this.ulMENGE_ART.Name = "ulMENGE_ART";
			this.ulMENGE_ART.Size = new System.Drawing.Size(56, 14);
			this.ulMENGE_ART.TabIndex = 9;
			this.ulMENGE_ART.Text = "Menge Art";
			// 
			// cmbMWST
			// 
			this.cmbMWST.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
			valueListItem1.DataValue = "0,0";
			valueListItem1.DisplayText = "0,0";
			valueListItem2.DataValue = "7,0";
			valueListItem2.DisplayText = "7,0";
			valueListItem3.DataValue = "10,7";
			valueListItem3.DisplayText = "10,7";
			valueListItem4.DataValue = "16,0";
			valueListItem4.DisplayText = "16,0";
			valueListItem5.DataValue = "19,0";
			valueListItem5.DisplayText = "19,0";
			valueListItem6.DataValue = "30,0";
			valueListItem6.DisplayText = "30,0";
			this.cmbMWST.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
			this.cmbMWST.Location = new System.Drawing.Point(4, 582);
			this.cmbMWST.Name = "cmbMWST";
			this.cmbMWST.NullText = "0,00";
			this.cmbMWST.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbMWST.Size = new System.Drawing.Size(80, 21);
			this.cmbMWST.TabIndex = 26;
			this.cmbMWST.Tag = "MWST";
			this.cmbMWST.Visible = false;
			// 
			// ulMWST
			// 
			appearance22.TextHAlignAsString = "Left";
			appearance22.TextVAlignAsString = "Bottom";
			this.ulMWST.Appearance = appearance22;
			this.ulMWST.AutoSize = true;
			this.ulMWST.Location = new System.Drawing.Point(4, 565);
			this.ulMWST.Name = "ulMWST";
			this.ulMWST.Size = new System.Drawing.Size(61, 14);
			this.ulMWST.TabIndex = 24;
			this.ulMWST.Text = "Mw. Steuer";
			this.ulMWST.Visible = false;
			// 
			// edEAN
			// 
			this.edEAN.Location = new System.Drawing.Point(90, 581);
			this.edEAN.Name = "edEAN";
			this.edEAN.Size = new System.Drawing.Size(194, 21);
			this.edEAN.TabIndex = 27;
			this.edEAN.Tag = "EAN";
			this.edEAN.Visible = false;
			// 
			// ulEAN
			// 
			appearance23.TextHAlignAsString = "Left";
			appearance23.TextVAlignAsString = "Bottom";
			this.ulEAN.Appearance = appearance23;
			this.ulEAN.AutoSize = true;
			this.ulEAN.Location = new System.Drawing.Point(90, 565);
			this.ulEAN.Name = "ulEAN";
			this.ulEAN.Size = new System.Drawing.Size(27, 14);
			this.ulEAN.TabIndex = 25;
			this.ulEAN.Text = "EAN";
			this.ulEAN.Visible = false;
			// 
			// edEXT_ARTIKEL_BEZ
			// 
			this.edEXT_ARTIKEL_BEZ.Location = new System.Drawing.Point(140, 81);
			this.edEXT_ARTIKEL_BEZ.Name = "edEXT_ARTIKEL_BEZ";
			this.edEXT_ARTIKEL_BEZ.Size = new System.Drawing.Size(145, 21);
			this.edEXT_ARTIKEL_BEZ.TabIndex = 7;
			this.edEXT_ARTIKEL_BEZ.Tag = "INT_ARTIKEL_BEZ";
			// 
			// ulEXT_ARTIKEL_BEZ
			// 
			appearance24.TextHAlignAsString = "Left";
			appearance24.TextVAlignAsString = "Bottom";
			this.ulEXT_ARTIKEL_BEZ.Appearance = appearance24;
			this.ulEXT_ARTIKEL_BEZ.AutoSize = true;
			this.ulEXT_ARTIKEL_BEZ.Location = new System.Drawing.Point(140, 65);
			this.ulEXT_ARTIKEL_BEZ.Name = "ulEXT_ARTIKEL_BEZ";
			this.ulEXT_ARTIKEL_BEZ.Size = new System.Drawing.Size(142, 14);
			this.ulEXT_ARTIKEL_BEZ.TabIndex = 5;
			this.ulEXT_ARTIKEL_BEZ.Text = "Externe Artikelbezeichnung";
			// 
			// edEXT_ARTIKEL_NR
			// 
			this.edEXT_ARTIKEL_NR.Location = new System.Drawing.Point(5, 81);
			this.edEXT_ARTIKEL_NR.Name = "edEXT_ARTIKEL_NR";
			this.edEXT_ARTIKEL_NR.Size = new System.Drawing.Size(128, 21);
			this.edEXT_ARTIKEL_NR.TabIndex = 6;
			this.edEXT_ARTIKEL_NR.Tag = "INT_ARTIKEL_NR";
			// 
			// ulEXT_ARTIKEL_NR
			// 
			appearance25.TextHAlignAsString = "Left";
			appearance25.TextVAlignAsString = "Bottom";
			this.ulEXT_ARTIKEL_NR.Appearance = appearance25;
			this.ulEXT_ARTIKEL_NR.AutoSize = true;
			this.ulEXT_ARTIKEL_NR.Location = new System.Drawing.Point(5, 65);
			this.ulEXT_ARTIKEL_NR.Name = "ulEXT_ARTIKEL_NR";
			this.ulEXT_ARTIKEL_NR.Size = new System.Drawing.Size(97, 14);
			this.ulEXT_ARTIKEL_NR.TabIndex = 4;
			this.ulEXT_ARTIKEL_NR.Text = "Externe Artikel-Nr.";
			// 
			// edIDENT1
			// 
			this.edIDENT1.Location = new System.Drawing.Point(6, 624);
			this.edIDENT1.Name = "edIDENT1";
			this.edIDENT1.Size = new System.Drawing.Size(44, 21);
			this.edIDENT1.TabIndex = 33;
			this.edIDENT1.Tag = "IDENT1";
			this.edIDENT1.Visible = false;
			// 
			// ulIDENT1
			// 
			appearance26.TextHAlignAsString = "Left";
			appearance26.TextVAlignAsString = "Bottom";
			this.ulIDENT1.Appearance = appearance26;
			this.ulIDENT1.AutoSize = true;
			this.ulIDENT1.Location = new System.Drawing.Point(6, 608);
			this.ulIDENT1.Name = "ulIDENT1";
			this.ulIDENT1.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT1.TabIndex = 28;
			this.ulIDENT1.Text = "IDENT1";
			this.ulIDENT1.Visible = false;
			// 
			// ulIDENT2
			// 
			appearance27.TextHAlignAsString = "Left";
			appearance27.TextVAlignAsString = "Bottom";
			this.ulIDENT2.Appearance = appearance27;
			this.ulIDENT2.AutoSize = true;
			this.ulIDENT2.Location = new System.Drawing.Point(57, 608);
			this.ulIDENT2.Name = "ulIDENT2";
			this.ulIDENT2.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT2.TabIndex = 29;
			this.ulIDENT2.Text = "IDENT2";
			this.ulIDENT2.Visible = false;
			// 
			// edIDENT2
			// 
			this.edIDENT2.Location = new System.Drawing.Point(57, 624);
			this.edIDENT2.Name = "edIDENT2";
			this.edIDENT2.Size = new System.Drawing.Size(44, 21);
			this.edIDENT2.TabIndex = 34;
			this.edIDENT2.Tag = "IDENT2";
			this.edIDENT2.Visible = false;
			// 
			// ulIDENT3
			// 
			appearance28.TextHAlignAsString = "Left";
			appearance28.TextVAlignAsString = "Bottom";
			this.ulIDENT3.Appearance = appearance28;
			this.ulIDENT3.AutoSize = true;
			this.ulIDENT3.Location = new System.Drawing.Point(107, 608);
			this.ulIDENT3.Name = "ulIDENT3";
			this.ulIDENT3.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT3.TabIndex = 30;
			this.ulIDENT3.Text = "IDENT3";
			this.ulIDENT3.Visible = false;
			// 
			// edIDENT3
			// 
			this.edIDENT3.Location = new System.Drawing.Point(107, 624);
			this.edIDENT3.Name = "edIDENT3";
			this.edIDENT3.Size = new System.Drawing.Size(44, 21);
			this.edIDENT3.TabIndex = 35;
			this.edIDENT3.Tag = "IDENT3";
			this.edIDENT3.Visible = false;
			// 
			// ulIDENT4
			// 
			appearance29.TextHAlignAsString = "Left";
			appearance29.TextVAlignAsString = "Bottom";
			this.ulIDENT4.Appearance = appearance29;
			this.ulIDENT4.AutoSize = true;
			this.ulIDENT4.Location = new System.Drawing.Point(157, 608);
			this.ulIDENT4.Name = "ulIDENT4";
			this.ulIDENT4.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT4.TabIndex = 31;
			this.ulIDENT4.Text = "IDENT4";
			this.ulIDENT4.Visible = false;
			// 
			// edIDENT4
			// 
			this.edIDENT4.Location = new System.Drawing.Point(157, 624);
			this.edIDENT4.Name = "edIDENT4";
			this.edIDENT4.Size = new System.Drawing.Size(44, 21);
			this.edIDENT4.TabIndex = 36;
			this.edIDENT4.Tag = "IDENT4";
			this.edIDENT4.Visible = false;
			// 
			// ulIDENT5
			// 
			appearance30.TextHAlignAsString = "Left";
			appearance30.TextVAlignAsString = "Bottom";
			this.ulIDENT5.Appearance = appearance30;
			this.ulIDENT5.AutoSize = true;
			this.ulIDENT5.Location = new System.Drawing.Point(207, 608);
			this.ulIDENT5.Name = "ulIDENT5";
			this.ulIDENT5.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT5.TabIndex = 32;
			this.ulIDENT5.Text = "IDENT5";
			this.ulIDENT5.Visible = false;
			// 
			// edIDENT5
			// 
			this.edIDENT5.Location = new System.Drawing.Point(207, 624);
			this.edIDENT5.Name = "edIDENT5";
			this.edIDENT5.Size = new System.Drawing.Size(44, 21);
			this.edIDENT5.TabIndex = 37;
			this.edIDENT5.Tag = "IDENT5";
			this.edIDENT5.Visible = false;
			// 
			// ulIDENT6
			// 
			appearance31.TextHAlignAsString = "Left";
			appearance31.TextVAlignAsString = "Bottom";
			this.ulIDENT6.Appearance = appearance31;
			this.ulIDENT6.AutoSize = true;
			this.ulIDENT6.Location = new System.Drawing.Point(6, 654);
			this.ulIDENT6.Name = "ulIDENT6";
			this.ulIDENT6.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT6.TabIndex = 38;
			this.ulIDENT6.Text = "IDENT6";
			this.ulIDENT6.Visible = false;
			// 
			// edIDENT6
			// 
			this.edIDENT6.Location = new System.Drawing.Point(6, 670);
			this.edIDENT6.Name = "edIDENT6";
			this.edIDENT6.Size = new System.Drawing.Size(44, 21);
			this.edIDENT6.TabIndex = 43;
			this.edIDENT6.Tag = "IDENT6";
			this.edIDENT6.Visible = false;
			// 
			// ulIDENT7
			// 
			appearance32.TextHAlignAsString = "Left";
			appearance32.TextVAlignAsString = "Bottom";
			this.ulIDENT7.Appearance = appearance32;
			this.ulIDENT7.AutoSize = true;
			this.ulIDENT7.Location = new System.Drawing.Point(57, 654);
			this.ulIDENT7.Name = "ulIDENT7";
			this.ulIDENT7.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT7.TabIndex = 39;
			this.ulIDENT7.Text = "IDENT7";
			this.ulIDENT7.Visible = false;
			// 
			// edIDENT7
			// 
			this.edIDENT7.Location = new System.Drawing.Point(57, 670);
			this.edIDENT7.Name = "edIDENT7";
			this.edIDENT7.Size = new System.Drawing.Size(44, 21);
			this.edIDENT7.TabIndex = 44;
			this.edIDENT7.Tag = "IDENT7";
			this.edIDENT7.Visible = false;
			// 
			// ulIDENT8
			// 
			appearance33.TextHAlignAsString = "Left";
			appearance33.TextVAlignAsString = "Bottom";
			this.ulIDENT8.Appearance = appearance33;
			this.ulIDENT8.AutoSize = true;
			this.ulIDENT8.Location = new System.Drawing.Point(107, 654);
			this.ulIDENT8.Name = "ulIDENT8";
			this.ulIDENT8.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT8.TabIndex = 40;
			this.ulIDENT8.Text = "IDENT8";
			this.ulIDENT8.Visible = false;
			// 
			// edIDENT8
			// 
			this.edIDENT8.Location = new System.Drawing.Point(107, 670);
			this.edIDENT8.Name = "edIDENT8";
			this.edIDENT8.Size = new System.Drawing.Size(44, 21);
			this.edIDENT8.TabIndex = 45;
			this.edIDENT8.Tag = "IDENT8";
			this.edIDENT8.Visible = false;
			// 
			// ulIDENT9
			// 
			appearance34.TextHAlignAsString = "Left";
			appearance34.TextVAlignAsString = "Bottom";
			this.ulIDENT9.Appearance = appearance34;
			this.ulIDENT9.AutoSize = true;
			this.ulIDENT9.Location = new System.Drawing.Point(158, 654);
			this.ulIDENT9.Name = "ulIDENT9";
			this.ulIDENT9.Size = new System.Drawing.Size(44, 14);
			this.ulIDENT9.TabIndex = 41;
			this.ulIDENT9.Text = "IDENT9";
			this.ulIDENT9.Visible = false;
			// 
			// edIDENT9
			// 
			this.edIDENT9.Location = new System.Drawing.Point(158, 670);
			this.edIDENT9.Name = "edIDENT9";
			this.edIDENT9.Size = new System.Drawing.Size(44, 21);
			this.edIDENT9.TabIndex = 46;
			this.edIDENT9.Tag = "IDENT9";
			this.edIDENT9.Visible = false;
			// 
			// ulBESTELL_DATUM
			// 
			appearance35.TextHAlignAsString = "Left";
			appearance35.TextVAlignAsString = "Bottom";
			this.ulBESTELL_DATUM.Appearance = appearance35;
			this.ulBESTELL_DATUM.AutoSize = true;
			this.ulBESTELL_DATUM.Location = new System.Drawing.Point(207, 656);
			this.ulBESTELL_DATUM.Name = "ulBESTELL_DATUM";
			this.ulBESTELL_DATUM.Size = new System.Drawing.Size(70, 14);
			this.ulBESTELL_DATUM.TabIndex = 42;
			this.ulBESTELL_DATUM.Text = "Bestelldatum";
			this.ulBESTELL_DATUM.Visible = false;
			// 
			// calBESTELL_DATUM
			// 
			dateButton2.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Clear;
			this.calBESTELL_DATUM.DateButtons.Add(dateButton2);
			this.calBESTELL_DATUM.Format = "dd.MM.yy";
			this.calBESTELL_DATUM.Location = new System.Drawing.Point(205, 670);
			this.calBESTELL_DATUM.Name = "calBESTELL_DATUM";
			this.calBESTELL_DATUM.NonAutoSizeHeight = 24;
			this.calBESTELL_DATUM.Size = new System.Drawing.Size(73, 21);
			this.calBESTELL_DATUM.TabIndex = 47;
			this.calBESTELL_DATUM.Tag = "BESTELL_DATUM";
			this.calBESTELL_DATUM.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
			this.calBESTELL_DATUM.Visible = false;
			// 
			// ulBESTELLER
			// 
			appearance36.TextHAlignAsString = "Left";
			appearance36.TextVAlignAsString = "Bottom";
			this.ulBESTELLER.Appearance = appearance36;
			this.ulBESTELLER.AutoSize = true;
			this.ulBESTELLER.Location = new System.Drawing.Point(6, 699);
			this.ulBESTELLER.Name = "ulBESTELLER";
			this.ulBESTELLER.Size = new System.Drawing.Size(48, 14);
			this.ulBESTELLER.TabIndex = 48;
			this.ulBESTELLER.Text = "Besteller";
			this.ulBESTELLER.Visible = false;
			// 
			// edBESTELLER
			// 
			this.edBESTELLER.Location = new System.Drawing.Point(6, 715);
			this.edBESTELLER.Name = "edBESTELLER";
			this.edBESTELLER.Size = new System.Drawing.Size(74, 21);
			this.edBESTELLER.TabIndex = 50;
			this.edBESTELLER.Tag = "BESTELLER";
			this.edBESTELLER.Visible = false;
			// 
			// ulORIGIN
			// 
			appearance37.TextHAlignAsString = "Left";
			appearance37.TextVAlignAsString = "Bottom";
			this.ulORIGIN.Appearance = appearance37;
			this.ulORIGIN.AutoSize = true;
			this.ulORIGIN.Location = new System.Drawing.Point(6, 742);
			this.ulORIGIN.Name = "ulORIGIN";
			this.ulORIGIN.Size = new System.Drawing.Size(62, 14);
			this.ulORIGIN.TabIndex = 52;
			this.ulORIGIN.Text = "Originaltext";
			this.ulORIGIN.Visible = false;
			// 
			// edORIGIN
			// 
			this.edORIGIN.Location = new System.Drawing.Point(6, 758);
			this.edORIGIN.Multiline = true;
			this.edORIGIN.Name = "edORIGIN";
			this.edORIGIN.Size = new System.Drawing.Size(278, 53);
			this.edORIGIN.TabIndex = 53;
			this.edORIGIN.Tag = "BESTELLER";
			this.edORIGIN.Visible = false;
			// 
			// butUserSave
			// 
			this.butUserSave.Location = new System.Drawing.Point(95, 442);
			this.butUserSave.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.butUserSave.Name = "butUserSave";
			this.butUserSave.Size = new System.Drawing.Size(81, 23);
			this.butUserSave.TabIndex = 13;
			this.butUserSave.Text = "Übernehmen";
			this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
			// 
			// calWE_DATUM
			// 
			dateButton3.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Clear;
			this.calWE_DATUM.DateButtons.Add(dateButton3);
			this.calWE_DATUM.Format = "dd.MM.yy";
			this.calWE_DATUM.Location = new System.Drawing.Point(87, 715);
			this.calWE_DATUM.Name = "calWE_DATUM";
			this.calWE_DATUM.NonAutoSizeHeight = 24;
			this.calWE_DATUM.Size = new System.Drawing.Size(73, 21);
			this.calWE_DATUM.TabIndex = 51;
			this.calWE_DATUM.Tag = "BESTELL_DATUM";
			this.calWE_DATUM.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
			this.calWE_DATUM.Visible = false;
			// 
			// ulWE_DATUM
			// 
			appearance38.TextHAlignAsString = "Left";
			appearance38.TextVAlignAsString = "Bottom";
			this.ulWE_DATUM.Appearance = appearance38;
			this.ulWE_DATUM.AutoSize = true;
			this.ulWE_DATUM.Location = new System.Drawing.Point(87, 699);
			this.ulWE_DATUM.Name = "ulWE_DATUM";
			this.ulWE_DATUM.Size = new System.Drawing.Size(59, 14);
			this.ulWE_DATUM.TabIndex = 49;
			this.ulWE_DATUM.Text = "WE Datum";
			this.ulWE_DATUM.Visible = false;
			// 
			// UCWareneingangCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.calWE_DATUM);
			this.Controls.Add(this.ulWE_DATUM);
			this.Controls.Add(this.butUserSave);
			this.Controls.Add(this.edIDENT9);
			this.Controls.Add(this.ulIDENT9);
			this.Controls.Add(this.edIDENT8);
			this.Controls.Add(this.ulIDENT8);
			this.Controls.Add(this.edIDENT7);
			this.Controls.Add(this.ulIDENT7);
			this.Controls.Add(this.edIDENT6);
			this.Controls.Add(this.ulIDENT6);
			this.Controls.Add(this.edIDENT5);
			this.Controls.Add(this.ulIDENT5);
			this.Controls.Add(this.edIDENT4);
			this.Controls.Add(this.ulIDENT4);
			this.Controls.Add(this.edIDENT3);
			this.Controls.Add(this.ulIDENT3);
			this.Controls.Add(this.edIDENT2);
			this.Controls.Add(this.ulIDENT2);
			this.Controls.Add(this.edIDENT1);
			this.Controls.Add(this.ulIDENT1);
			this.Controls.Add(this.edEXT_ARTIKEL_BEZ);
			this.Controls.Add(this.ulEXT_ARTIKEL_BEZ);
			this.Controls.Add(this.edEXT_ARTIKEL_NR);
			this.Controls.Add(this.ulEXT_ARTIKEL_NR);
			this.Controls.Add(this.edEAN);
			this.Controls.Add(this.ulEAN);
			this.Controls.Add(this.cmbMWST);
			this.Controls.Add(this.ulMWST);
			this.Controls.Add(this.edMENGE_ART);
			this.Controls.Add(this.ulMENGE_ART);
			this.Controls.Add(this.edMENGE);
			this.Controls.Add(this.ulMENGE);
			this.Controls.Add(this.edINT_ARTIKEL_BEZ);
			this.Controls.Add(this.ulINT_ARTIKEL_BEZ);
			this.Controls.Add(this.edINT_ARTIKEL_NR);
			this.Controls.Add(this.ulINT_ARTIKEL_NR);
			this.Controls.Add(this.edDATEINAME);
			this.Controls.Add(this.ulDATEINAME);
			this.Controls.Add(this.edORIGIN);
			this.Controls.Add(this.ulORIGIN);
			this.Controls.Add(this.edBESTELLER);
			this.Controls.Add(this.ulBESTELLER);
			this.Controls.Add(this.edEINLESER);
			this.Controls.Add(this.ulEINLESER);
			this.Controls.Add(this.calBESTELL_DATUM);
			this.Controls.Add(this.ulBESTELL_DATUM);
			this.Controls.Add(this.calEINLESE_DATUM);
			this.Controls.Add(this.ulEINLESE_DATUM);
			this.Controls.Add(this.edNetto);
			this.Controls.Add(this.ulNetto);
			this.Controls.Add(this.edBrutto);
			this.Controls.Add(this.ulBrutto);
			this.Controls.Add(this.udg_Wareneingang);
			this.Name = "UCWareneingangCtrl";
			this.Size = new System.Drawing.Size(288, 876);
			((System.ComponentModel.ISupportInitialize)(this.udg_Wareneingang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edBrutto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edNetto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calEINLESE_DATUM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edEINLESER)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDATEINAME)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edINT_ARTIKEL_NR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edINT_ARTIKEL_BEZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edMENGE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edMENGE_ART)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edEAN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edEXT_ARTIKEL_BEZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edEXT_ARTIKEL_NR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIDENT9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calBESTELL_DATUM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edBESTELLER)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edORIGIN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calWE_DATUM)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
