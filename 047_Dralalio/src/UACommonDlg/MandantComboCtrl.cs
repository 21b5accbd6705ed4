using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
	/// <summary>
	/// Stellt eine combobox zum auswählen eines Klienten zur Verfügung.
	/// </summary>
	[global::System.Drawing.ToolboxBitmap(typeof(global::Dralalio.Properties.Resources), "Dralalio.Properties.Resources.Find16.png")]
	[global::System.ComponentModel.DisplayName("MandantenComboCtrl")]
	[global::System.ComponentModel.Description("Bietet die Auswahl von Mandanten (Ohne Kanzleien)")]
	[global::System.ComponentModel.ToolboxItem(true)]
	public partial class MandantComboCtrl : UserControl
	{
		/// <summary>
		/// Die aktuell verbundene Fibussystemkennung.
		/// </summary>
		public FIBU UsedFibu
		{
			get { return _fibu; }
		}
		
		/// <summary>
		/// Gibt den aktuell ausgewählten Mandanteneintrag zurück oder null falls nichts ausgewählt wurde.
		/// </summary>
		public UAManagement.Fibu.MandatBasisInfo SelectedMandant
		{
			get
			{
				if (cbMandanten.SelectedRow == null)
					return null;
				// This is null when the row's list object is not a MandatBasisInfo.
				UAManagement.Fibu.MandatBasisInfo rc = cbMandanten.SelectedRow.ListObject as UAManagement.Fibu.MandatBasisInfo;
				return rc;
			}
		}

		/// <summary>
		/// Die aktuell ausgewählte Zeile.
		/// </summary>
		public Infragistics.Win.UltraWinGrid.UltraGridRow SelectedRow
		{
			get { return cbMandanten.SelectedRow; }
		}

		/// <summary>
		/// Liefert die kombobox zum Auswählen der Einträge
		/// </summary>
		public Infragistics.Win.UltraWinGrid.UltraCombo MandantCombo
		{
			get { return cbMandanten; }
		}

		/// <summary>
		/// Gibt an dass der ausgewählte Wert sich geändert hat.
		/// </summary>
		public event EventHandler ValueChanged
		{
			add
			{
				lock (objectLock)
				{
					// Handlers are attached to the inner combo, so the sender they receive is
					// cbMandanten, not this control.
					cbMandanten.ValueChanged += value;
				}
			}
			remove
			{
				lock (objectLock)
				{
					cbMandanten.ValueChanged -= value;
				}
			}
		}
		/// <summary>
		/// Stays BMD until an InitializeData overload runs.
		/// </summary>
		FIBU _fibu = FIBU.BMD;

		/// <summary>
		/// Synchronisationsobjekt für mehrere Threads.
		/// </summary>
		private object objectLock = new object();

		/// <summary>
		/// Initializes a new instance of <see cref="MandantComboCtrl"/>
		/// </summary>
		public MandantComboCtrl()
		{
			InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		}

		/// <summary>
		/// Setzt die Combobox auf die leerseite zurück.
		/// </summary>
		public void Reset()
		{
			cbMandanten.SelectedRow = null;
		}

		/// <summary>
		/// Setzt die selektierte Mandantennummer anhand der Nummer.
		/// </summary>
		/// <param name="nNewMandNr">Mandantennummer</param>
		public void SetSelectedByMandNr(int nNewMandNr)
		{
			if (cbMandanten.DataSource == null)
				return;
			// DataSource is always an array here, because both InitializeData overloads assign
			// one; the cast depends on that.
			UAManagement.Fibu.MandatBasisInfo[] md_ = (UAManagement.Fibu.MandatBasisInfo[])cbMandanten.DataSource;
			int idx = Array.FindIndex(md_, (m) => { return m.MANDANTENNR == nNewMandNr; });
			// The array index is used as the row index. An unknown number leaves the current
			// selection unchanged.
			if (idx >= 0) cbMandanten.SelectedRow = cbMandanten.Rows[idx];
		}

		/// <summary>
		/// Initialisiert das Controll mit Mandantendaten (aller), wahlweise werden die ausgeschlossenen angegeben.
		/// </summary>
		/// <param name="fibu">BMD oder DATEV</param>
		/// <param name="skipMands">Auszuschließende Mandantennummern (oder null)</param>
		/// <param name="con">Eine gültige Datenbankverbindung</param>
		public bool InitializeData(FIBU fibu, int[] skipMands, System.Data.Odbc.OdbcConnection con)
		{
			// _fibu changes before loading, so UsedFibu reports the new system even when this
			// returns false.
			_fibu = fibu;

			UAManagement.Fibu.MandatBasisInfos md_ = UAManagement.Fibu.Mandant.GetAllBasisInfos((int)fibu, con);
			// If loading fails, the previous list and selection stay in place and the method
			// returns false.
			if (md_.Error == null)
			{
				IEnumerable<UAManagement.Fibu.MandatBasisInfo> eem_ = null;
				if (skipMands != null)
				{
					// A null skipMands excludes nothing, and so does an empty array.
					eem_ = md_.Result.Where( (UAManagement.Fibu.MandatBasisInfo c) =>
					{ return !skipMands.Select( (o) => { return o; } ).Contains(c.MANDANTENNR); }
					);
				}
				else
				{
					eem_ = md_.Result.ToArray();
				}
				// ToArray runs the deferred filter once and gives SetSelectedByMandNr the array it
				// casts DataSource to.
				this.cbMandanten.DataSource = eem_.ToArray();
				this.cbMandanten.DisplayMember = nameof(UAManagement.Fibu.MandatBasisInfo.VolleBezeichnung);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Initialisiert das Control mit Mandantendaten die an einen Kanzleibenutzer gebunden sind.
		/// </summary>
		/// <param name="fibu">BMD oder DATEV</param>
		/// <param name="sKuerzel">Kanzleibenutzer</param>
		/// <param name="con">Eine gültige Datenbankverbindung</param>
		public bool InitializeData(FIBU fibu, string sKuerzel, System.Data.Odbc.OdbcConnection con)
		{
			_fibu = fibu;

			UAManagement.Fibu.MandatBasisInfos md_ = UAManagement.Fibu.Mandant.GetByFibuUser(sKuerzel, (int)fibu, con);
			if (md_.Error == null)
			{
				//Nur kanzleikompatible Mandanten
				IEnumerable<UAManagement.Fibu.MandatBasisInfo> eem_ = null;
				// A null Result yields an empty list and still returns true.
				if (md_.Result != null)
				{
					List<UAManagement.Fibu.MandatBasisInfo> lm_ = new List<UAManagement.Fibu.MandatBasisInfo>();
					foreach (UAManagement.Fibu.MandatBasisInfo m in md_.Result)
					{
						// Only entries with KANZLEI of zero or less are listed.
						if (m.KANZLEI > 0)
							continue; //Nur kanzleikompatible Mandanten
						lm_.Add(m);
					}
					eem_ = lm_.ToArray();
				}
				else
					eem_ = new UAManagement.Fibu.MandatBasisInfo[0];

				this.cbMandanten.DataSource = eem_.ToArray();
				this.cbMandanten.DisplayMember = nameof(UAManagement.Fibu.MandatBasisInfo.VolleBezeichnung);
				return true;
			}
			return false;
		}

		private void cbMandanten_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
		}

	}
}
