/*
 * Shows a fixed-size dialog for adding or editing a project with a number, a Bezeichnung and a
 * Beschreibung. The caller reads ProjektNr, Bezeichnung, Beschreibung and IsEditMode after the
 * dialog closes. When no number is passed in, Initialize reads the PROJEKTNUMMER row from SYSPARA_
 * over ODBC and proposes its value plus one. If that row is missing, it inserts the row with 1000.
 * OK copies the text boxes into the fields and keeps the dialog open while Bezeichnung is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;

namespace common_cs
{
	/// <summary>
	/// Zusammenfassung für DlgProjektEdit.
	/// </summary>
	public class DlgProjektEdit : Form
	{
		private bool _bIsEditMode = false;		

		private string _sProjektNr = string.Empty;
		private string _sBezeichnung = string.Empty;
		private string _sBeschreibung = string.Empty;

		public string ProjektNr { get { return _sProjektNr; } }
		public string Bezeichnung { get { return _sBezeichnung; } }
		public string Beschreibung { get { return _sBeschreibung; } }
		public bool IsEditMode { get { return _bIsEditMode; } }

		public DlgProjektEdit(string sProjektNr, string sBezeichnung, string sBeschreibung, OdbcConnection con)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// Schriftart !
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			// The null check runs after InitializeComponent. This connection is opened by
			// Initialize if it is closed and a number is needed, and it is not closed here.
			if (con == null)
				throw new ArgumentException("Parameter OdbcConnection darf nicht \"null\" sein.");

			Initialize(sProjektNr, sBezeichnung, sBeschreibung, con);
		}

		public DlgProjektEdit(string sProjektNr, string sBezeichnung, string sBeschreibung, string sUnidesDSN)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// Schriftart !
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			// The DSN string becomes the connection string of a connection owned by this
			// constructor, which closes it after Initialize if it was opened.
			OdbcConnection con = new OdbcConnection(sUnidesDSN);

			Initialize(sProjektNr, sBezeichnung, sBeschreibung, con);

			if (con.State == ConnectionState.Open)
				con.Close();
		}

		private void Initialize(string sProjektNr, string sBezeichnung, string sBeschreibung, OdbcConnection con)
		{
			_sProjektNr = sProjektNr;
			_sBeschreibung = sBeschreibung;
			_sBezeichnung = sBezeichnung;

			// A null or empty number means add mode; any other value switches to edit mode and
			// never touches the database.
			if (string.IsNullOrEmpty(_sProjektNr))
			{
				if (con.State == ConnectionState.Closed)
					con.Open();

				// Prüfen ob der Systemparameter PROJEKTNUMMER vorhanden ist ! Wenn nicht mit 1000 anlegen
				OdbcCommand cmdRead = new OdbcCommand("SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME='PROJEKTNUMMER'", con);
				OdbcDataReader rd = cmdRead.ExecuteReader();

				if (rd.Read())
				{
					int nPrNr = 1000;
					// TryParse writes 0 on failure, replacing the 1000 initializer, so a
					// non-numeric CHAR_WERT yields "1". For example, "1042" yields "1043".
					int.TryParse(rd["CHAR_WERT"].ToString(), out nPrNr);
					_sProjektNr = (nPrNr + 1).ToString();
				}
				else
				{
					if (!rd.IsClosed)
						rd.Close();

					// The same command object is reused for the insert after the reader above has
					// been closed.
					cmdRead.CommandText = "INSERT INTO SYSPARA_(NAME,INT_WERT,CHAR_WERT,XML_SETTINGS) VALUES ('PROJEKTNUMMER', NULL, '1000', NULL)";
					cmdRead.ExecuteNonQuery();
					// With a freshly created row, the first number offered is 1000 itself, not
					// 1001.
					_sProjektNr = "1000";
				}

				if (!rd.IsClosed)
					rd.Close();
			}
			else
				_bIsEditMode = true;

			// Daten befüllen
			txtProjektnummer.Text = _sProjektNr;
			txtBeschreibung.Text = _sBeschreibung;
			txtBezeichnung.Text = _sBezeichnung;
			
			// Event
			this.Load += new EventHandler(DlgProjektEdit_Load);
		}

		/// <summary>
		/// Attached in Initialize, so it runs on the first show. It gives Bezeichnung the focus and
		/// switches the title and button to edit wording.
		/// </summary>
		private void DlgProjektEdit_Load(object sender, EventArgs e)
		{
			txtBezeichnung.Focus();

			if (_bIsEditMode)
			{
				this.Text = "Projekt bearbeiten";
				btnOK.Text = "Speichern";
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			_sBeschreibung = txtBeschreibung.Text;
			_sBezeichnung = txtBezeichnung.Text;

			string sFehlt = string.Empty;
			string sMeldung = "Bitte ergänzen Sie folgende Eingaben : \n\n";

			// Only Bezeichnung is required; Beschreibung may stay empty.
			if (string.IsNullOrEmpty(_sBezeichnung))
				sFehlt = "\t-> Bezeichnung";

			if (!string.IsNullOrEmpty(sFehlt))
			{
				MessageBox.Show(sMeldung + sFehlt, "Projekt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// btnOK carries DialogResult.OK, so resetting the result to None cancels the close
				// and keeps the dialog open for correction.
				this.DialogResult = DialogResult.None;
				return;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
		private System.Windows.Forms.Panel DlgProjektEdit_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjektEdit_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjektEdit_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjektEdit_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjektEdit_UltraFormManager_Dock_Area_Bottom;
		/// <summary>
		/// Read-only, so the user cannot change ProjektNr, and btnOK_Click never reads it back.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProjektnummer;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBezeichnung;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBeschreibung;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
			this.DlgProjektEdit_Fill_Panel = new System.Windows.Forms.Panel();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtBeschreibung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.txtBezeichnung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtProjektnummer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
			this.DlgProjektEdit_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBezeichnung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjektnummer)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraFormManager1
			// 
			this.ultraFormManager1.Form = this;
			this.ultraFormManager1.UseAppStyling = false;
			// 
			// DlgProjektEdit_Fill_Panel
			// 
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.btnCancel);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.btnOK);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.ultraLabel3);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.txtBeschreibung);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.ultraLabel2);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.txtBezeichnung);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.DlgProjektEdit_Fill_Panel.Controls.Add(this.txtProjektnummer);
			this.DlgProjektEdit_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgProjektEdit_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgProjektEdit_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgProjektEdit_Fill_Panel.Name = "DlgProjektEdit_Fill_Panel";
			this.DlgProjektEdit_Fill_Panel.Size = new System.Drawing.Size(290, 209);
			this.DlgProjektEdit_Fill_Panel.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 173);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(20, 173);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Hinzufügen";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(16, 105);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(215, 14);
			this.ultraLabel3.TabIndex = 5;
			this.ultraLabel3.Text = "Beschreibung :";
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.Location = new System.Drawing.Point(16, 123);
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.Size = new System.Drawing.Size(248, 21);
			this.txtBeschreibung.TabIndex = 1;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(16, 59);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(215, 14);
			this.ultraLabel2.TabIndex = 3;
			this.ultraLabel2.Text = "Bezeichnung :";
			// 
			// txtBezeichnung
			// 
			this.txtBezeichnung.Location = new System.Drawing.Point(16, 77);
			this.txtBezeichnung.Name = "txtBezeichnung";
			this.txtBezeichnung.ShowOverflowIndicator = true;
			this.txtBezeichnung.Size = new System.Drawing.Size(248, 21);
			this.txtBezeichnung.TabIndex = 0;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 11);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(100, 14);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Projektnummer : ";
			// 
			// txtProjektnummer
			// 
			this.txtProjektnummer.Location = new System.Drawing.Point(16, 29);
			this.txtProjektnummer.Name = "txtProjektnummer";
			this.txtProjektnummer.ReadOnly = true;
			this.txtProjektnummer.Size = new System.Drawing.Size(100, 21);
			this.txtProjektnummer.TabIndex = 5;
			// 
			// _DlgProjektEdit_UltraFormManager_Dock_Area_Left
			// 
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.Name = "_DlgProjektEdit_UltraFormManager_Dock_Area_Left";
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 209);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgProjektEdit_UltraFormManager_Dock_Area_Right
			// 
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(294, 28);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.Name = "_DlgProjektEdit_UltraFormManager_Dock_Area_Right";
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 209);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgProjektEdit_UltraFormManager_Dock_Area_Top
			// 
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.Name = "_DlgProjektEdit_UltraFormManager_Dock_Area_Top";
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(298, 28);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgProjektEdit_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 237);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.Name = "_DlgProjektEdit_UltraFormManager_Dock_Area_Bottom";
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(298, 4);
			this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgProjektEdit
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 241);
			this.Controls.Add(this.DlgProjektEdit_Fill_Panel);
			this.Controls.Add(this._DlgProjektEdit_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgProjektEdit_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgProjektEdit_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgProjektEdit_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgProjektEdit";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Projekt hinzufügen";
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
			this.DlgProjektEdit_Fill_Panel.ResumeLayout(false);
			this.DlgProjektEdit_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBezeichnung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProjektnummer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
