/*
 * A WinForms control where the user picks a new deputy, either a user or a group, for a deputy
 * entry passed in by the caller, and is warned when rights differ. The constructor stores the
 * entry, the connection and the FIBU value, then selects the first type. cbeTyp_ValueChanged fills
 * the candidate list for the chosen type. cbeStellvertreter_ValueChanged writes the pick into that
 * same entry and sets Changed. It then compares Mandant rights through CheckRights and global
 * rights through CheckGlobalRights, and shows one warning box. m_curUsrInfo is filled in the user
 * branch of the type handler and read when the warning text is built.
 */
using System.Linq;

namespace Dralalio.Stellvertreter {
	public class NewSVDataCtrl : System.Windows.Forms.UserControl {
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cbeStellvertreter;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cbeTyp;
		private System.Windows.Forms.Label lblVertrentender;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components = null;

		private System.Data.Odbc.OdbcConnection m_con = null;
		/// <summary>
		/// The caller's own entry object; its StellvertreterTyp and StellvertreterIdentifier are
		/// overwritten on each pick, and the caller reads the result back through
		/// StellvertreterInfo.
		/// </summary>
		private UAManagement.FENSAREX.CStellvertreterInfo m_info = null;
		public UAManagement.FENSAREX.CStellvertreterInfo StellvertreterInfo {
			get {
				return m_info;
			}
		}

		/// <summary>
		/// The user whose KUERZEL equals m_UsedKuerzel, looked up once in the user branch of
		/// cbeTyp_ValueChanged; its CombinedUserString names that user in the warnings.
		/// </summary>
		private UAManagement.FENSAREX.UserInfo m_curUsrInfo = null;
		/// <summary>
		/// Becomes true on every pick in cbeStellvertreter_ValueChanged; nothing in this class sets
		/// it back to false, so only the caller resets it through the setter.
		/// </summary>
		private bool m_bChanged = false;
		public bool Changed {
			get {
				return m_bChanged;
			}
			set {
				m_bChanged = value;
			}
		}

		private string m_SelectedSV = string.Empty;
		/// <summary>
		/// Baseline user: their rights are compared against the candidate's in CheckRights and
		/// CheckGlobalRights, and they are left out of the candidate list.
		/// </summary>
		private string m_UsedKuerzel = string.Empty;
		private UAManagement.FENSAREX.CStellvertreterInfos m_infos = null;
		/// <summary>
		/// Passed as int to Mandant.GetByFibuUser; it stays KEINE_FIBU when the parameterless
		/// constructor is used.
		/// </summary>
		private Dralalio.Context.FIBU _fibu = Context.FIBU.KEINE_FIBU;

		/// <summary>
		/// Sets only the layout and font; the data fields keep their null or empty defaults.
		/// </summary>
		public NewSVDataCtrl () {
			InitializeComponent ();
			this.Font = new System.Drawing.Font ( "Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)( 0 ) ) );
		}

		public NewSVDataCtrl ( string sSelectedSV , 
			string sUsedKuerzel , 
			UAManagement.FENSAREX.CStellvertreterInfo info , 
			UAManagement.FENSAREX.CStellvertreterInfos infos , 
			Dralalio.Context.FIBU fibu,
			System.Data.Odbc.OdbcConnection con ) {
				InitializeComponent ();
				this.Font = new System.Drawing.Font ( "Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)( 0 ) ) );
				m_SelectedSV = sSelectedSV;
				m_UsedKuerzel = sUsedKuerzel;
				m_info = info;
				m_infos = infos;
				_fibu= fibu;
				m_con = con;

				// Both dates are read with .Value, so the entry must have a begin and an end. The
				// label shows KuerzelFullname followed by both times in day.month.year hour:minute
				// form, joined by a dash.
				lblVertrentender.Text = string.Format ( "{0} {1} - {2}" , info.KuerzelFullname , info.BeginDateTime.Value.ToString ( "dd.MM.yyyy HH:mm" ) , info.EndDateTime.Value.ToString ( "dd.MM.yyyy HH:mm" ) );

				// Item 0 is "Benutzer" (DataValue 0), so the control starts in the user branch of
				// cbeTyp_ValueChanged.
				cbeTyp.SelectedIndex = 0;
		}

		/// <summary>
		/// Rebinds cbeStellvertreter to the candidates for the chosen type. If a lookup reports an
		/// Error, the previous data source stays bound.
		/// </summary>
		private void cbeTyp_ValueChanged ( object sender , System.EventArgs e ) {
			switch ( (UAManagement.FENSAREX.StellvertreterTypes)cbeTyp.SelectedItem.DataValue ) {
				case UAManagement.FENSAREX.StellvertreterTypes.BENUTZER:
					UAManagement.FENSAREX.UserInfos infos = UAManagement.FENSAREX.User.GetAll ( m_con );
					// Loaded only once. First() throws when no user has the kuerzel m_UsedKuerzel.
					if ( m_curUsrInfo == null && infos.Error == null ) {
						m_curUsrInfo = infos.Result.Where ( c => c.KUERZEL.Equals ( m_UsedKuerzel ) ).First ();
					}

					//Check wem ich Stellvertreter bin
					if ( infos.Error == null ) {
						// Entries for the current StellvertreterIdentifier within the entry's
						// period; their KUERZEL values are removed from the candidates below.
						UAManagement.FENSAREX.CStellvertreterInfos vertretende = UAManagement.FENSAREX.CStellvertreter.GetVertretendeById ( m_info.StellvertreterIdentifier , m_info.BeginDateTime.Value , m_info.EndDateTime.Value , m_con );


						/// Nur Benutzer die noch nicht für diesen Benutzer SV sind anzeigen
						UAManagement.FENSAREX.CStellvertreterInfos BenutzerDieSchonSVHaben = UAManagement.FENSAREX.CStellvertreter.GetVertretende ( m_info.BeginDateTime.Value , m_info.EndDateTime.Value , m_con );
						// A user is kept only if they are active (INAKTIV 0) and are not the
						// represented user, not the baseline user, not in vertretende and not in
						// BenutzerDieSchonSVHaben. Example: users A (represented), B (baseline), C
						// (inactive), D, and E (in vertretende) leave only D.
						var usrs = infos.Result.Where ( c => !c.KUERZEL.Equals ( m_info.KUERZEL ) && c.INAKTIV.Equals ( 0) && !c.KUERZEL.Equals ( m_UsedKuerzel ) && !vertretende.StellvertreterInfo.Select ( o => o.KUERZEL ).Contains(c.KUERZEL) && !BenutzerDieSchonSVHaben.StellvertreterInfo.Select(o=> o.KUERZEL).Contains (c.KUERZEL ));

						// ToArray runs the deferred query once, so the lists fetched above are
						// read at binding time and not again later.
						cbeStellvertreter.DataSource = usrs.ToArray ();
						cbeStellvertreter.DisplayMember = "CombinedUserString";
					}

					break;
				case UAManagement.FENSAREX.StellvertreterTypes.GRUPPE:
					UAManagement.FENSAREX.GruppenInfos groups = UAManagement.FENSAREX.Gruppe.GetAll ( m_con );
					if ( groups.Error == null ) {
						// Groups are filtered only by INAKTIV; none of the exclusions applied to
						// users are applied here.
						UAManagement.FENSAREX.GruppenInfo [] res = groups.Result.Cast<UAManagement.FENSAREX.GruppenInfo>().Where ( c => c.INAKTIV == 0 ).ToArray ();
						cbeStellvertreter.DataSource = res;
						cbeStellvertreter.DisplayMember = "NAME";
					}
					break;
			}
		}

		/// <summary>
		/// Stores the pick in m_info before any rights check, so the assignment stands whatever the
		/// warnings say. An empty selection returns early and changes nothing.
		/// </summary>
		private void cbeStellvertreter_ValueChanged ( object sender , System.EventArgs e ) {
			if ( cbeStellvertreter.SelectedItem == null ) {
				return;
			}
			m_info.StellvertreterTyp = (UAManagement.FENSAREX.StellvertreterTypes)((int)cbeTyp.SelectedItem.DataValue );

			m_info.StellvertreterIdentifier = cbeStellvertreter.SelectedItem.DataValue.ToString ();

			m_bChanged = true;

			System.Collections.Generic.List< string > lstWarnings = new System.Collections.Generic.List<string> ();

			string sMessage = string.Empty;
			string sMessage2 = string.Empty;
			string sMessage3 = string.Empty;

			System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> diffRights = new System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> ();

			string sNewKuerzel = cbeStellvertreter.SelectedItem.DataValue.ToString ();
			UAManagement.FENSAREX.StellvertreterTypes type = (UAManagement.FENSAREX.StellvertreterTypes)cbeTyp.SelectedItem.DataValue;
			// sMessage3 names the candidate as one user or as the members of a group, and it is
			// inserted into both warning texts.
			switch ( type ) {
				case UAManagement.FENSAREX.StellvertreterTypes.BENUTZER:
					// For a user, the list holds the baseline Mandants this one user lacks.
					diffRights.AddRange (CheckRights ( sNewKuerzel ));
					UAManagement.FENSAREX.UserInfo userInfo = cbeStellvertreter.SelectedItem.ListObject as UAManagement.FENSAREX.UserInfo;
					sMessage3 = string.Format ( "der Benutzer {0}" , userInfo.CombinedUserString );
					break;
				case UAManagement.FENSAREX.StellvertreterTypes.GRUPPE:
					// For a group, each member's gaps are appended, so a Mandant missing for
					// several members appears several times. Only Count > 0 is used below. A
					// failed or empty member lookup adds nothing.
					UAManagement.FENSAREX.UserInfos infos = UAManagement.FENSAREX.User.GetInGroup ( sNewKuerzel , m_con );
					if ( infos.Error == null ) {
						if ( infos.Result != null && infos.Result.Length > 0 ) {
							foreach ( UAManagement.FENSAREX.UserInfo info in infos.Result ) {
								diffRights.AddRange( CheckRights ( info.KUERZEL ));
							}
						}
					}
					sMessage3 = string.Format ( "die Benutzer der Gruppe {0}" , sNewKuerzel );
					break;
			}


			// CheckGlobalRights also returns true when its lookups fail, so a lookup failure shows
			// up as a warning.
			if (CheckGlobalRights()) {
				lstWarnings.Add("globalen Rechte");
				// The verb is singular "kann" for a user and plural "können" for a group.
				sMessage2 = string.Format("Unterschiedliche globale Rechte können dazu führen, dass {0} nicht alle Dokumente von Benutzer {1} bearbeiten {2}.", sMessage3, m_curUsrInfo.CombinedUserString, type.Equals(UAManagement.FENSAREX.StellvertreterTypes.BENUTZER) ? "kann" : "können");
			}

			if ( diffRights.Count > 0 ) {
				lstWarnings.Add ( "Mandantenrechte" );
				sMessage = string.Format ( "Unterschiedliche Mandantenrechte können dazu führen, dass {0} nicht alle Dokumente der Mandanten von Benutzer {1} bearbeiten {2}." , sMessage3 , m_curUsrInfo.CombinedUserString , type.Equals ( UAManagement.FENSAREX.StellvertreterTypes.BENUTZER ) ? "kann" : "können" );

			}


			// Categories are joined with a comma, followed by the global message. The Mandant
			// message is added after a blank line only when it is not empty. With both warnings
			// the text reads "...die globalen Rechte,Mandantenrechte", then the two messages, then
			// the question. The box offers only OK.
			if (lstWarnings.Count > 0) {
				System.Windows.Forms.MessageBox.Show(string.Format("Die Rechte unterscheiden sich, bitte überprüfen Sie die {0}\n\n{1}{2}\n\n Soll der Vorgang fortgesetzt werden ?",
				string.Join(",", lstWarnings),sMessage2,(!sMessage.Equals(string.Empty)?"\n\n" + sMessage:"") ),"Rechte",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Returns the baseline user's Mandant entries for which sKuerzel has no entry with the
		/// same MANDANTENNR and KANZLEI. Example: baseline (1,K1),(2,K1) and candidate (1,K1) give
		/// [(2,K1)]. A failed lookup counts as an empty list. If the baseline lookup fails the
		/// result is empty; if the candidate lookup fails, every baseline entry is returned.
		/// </summary>
		private System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> CheckRights ( string sKuerzel ) {
			/// CheckMandatenRights

			
			System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> lstOrgnRights = new System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo>();

			
			
			
			System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> ErrorRightsInfos = new System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo>();
			UAManagement.Fibu.MandatBasisInfos orgnFibuUser = UAManagement.Fibu.Mandant.GetByFibuUser(m_UsedKuerzel , (int)_fibu , m_con);
			if (orgnFibuUser.Error == null && orgnFibuUser.Result != null)	lstOrgnRights.AddRange(orgnFibuUser.Result);

			System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo> lstStellvertreterRights = new System.Collections.Generic.List<UAManagement.Fibu.MandatBasisInfo>();
			UAManagement.Fibu.MandatBasisInfos stellvertreterFibuUser = UAManagement.Fibu.Mandant.GetByFibuUser(sKuerzel , (int)_fibu , m_con);
			if (stellvertreterFibuUser.Error == null && stellvertreterFibuUser.Result != null)	lstStellvertreterRights.AddRange(stellvertreterFibuUser.Result);
			// A Mandant matches only when both MANDANTENNR and KANZLEI are equal; the deferred
			// query runs at ToArray below.
			System.Collections.Generic.IEnumerable<UAManagement.Fibu.MandatBasisInfo> res = lstOrgnRights.Where ( n => {
				var ErrorRights = lstStellvertreterRights.Where ( o => o.MANDANTENNR == n.MANDANTENNR && o.KANZLEI == n.KANZLEI );
				return ErrorRights.Count ().Equals ( 0 );
			} );
			ErrorRightsInfos.AddRange ( res.ToArray () );
			return ErrorRightsInfos;
		}

		/// <summary>
		/// Returns true when the candidate's global rights differ from the baseline user's in any
		/// of the four start flags or in CanEdit. Only equality is checked, so a candidate with
		/// more rights is also reported.
		/// </summary>
		private bool CheckGlobalRights() {
			UAManagement.FENSAREX.GlobaleRechteInfo grights = null;
			switch ((UAManagement.FENSAREX.StellvertreterTypes)cbeTyp.SelectedItem.DataValue) {
				case UAManagement.FENSAREX.StellvertreterTypes.BENUTZER:
					UAManagement.FENSAREX.UserInfo info = null;
					info = UAManagement.FENSAREX.User.GetById(cbeStellvertreter.SelectedItem.DataValue.ToString(), m_con);
					// A failed user lookup counts as a difference.
					if (info.Error != null) {
						return true;
					}
					grights = info.RECHTE;
					break;
				case UAManagement.FENSAREX.StellvertreterTypes.GRUPPE:
					grights = UAManagement.FENSAREX.CGlobaleRechte.GetByGroup(cbeStellvertreter.SelectedItem.DataValue.ToString(), m_con, true);
					// A missing or failed group rights record also counts as a difference.
					if (grights == null || grights.Error != null) {
						return true;
					}
					break;
			}

			bool rc = false;

			// The baseline user is fetched fresh here and is not taken from m_curUsrInfo.
			UAManagement.FENSAREX.UserInfo currInfo = UAManagement.FENSAREX.User.GetById(m_UsedKuerzel, m_con);
			// Example: the candidate has CanEdit true and the baseline has false while all start
			// flags match; the second clause alone makes rc true.
			if (!(grights.CanStartUnides == currInfo.RECHTE.CanStartUnides &&
				grights.CanStartWebUnides == currInfo.RECHTE.CanStartWebUnides &&
				grights.CanStartUnicapture == currInfo.RECHTE.CanStartUnicapture &&
				grights.CanStartWebUnicapture == currInfo.RECHTE.CanStartWebUnicapture) ||
				!(grights.CanEdit == currInfo.RECHTE.CanEdit)) {
				rc = true;
			}
			return rc;
		}

		protected override void Dispose ( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose ();
			}
			base.Dispose ( disposing );
		}

		/// <summary>
		/// Builds the layout; cbeTyp gets two items: Benutzer with DataValue 0 and Gruppe with
		/// DataValue 2.
		/// </summary>
		private void InitializeComponent () {
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem ();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem ();
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel ();
			this.cbeStellvertreter = new Infragistics.Win.UltraWinEditors.UltraComboEditor ();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel ();
			this.cbeTyp = new Infragistics.Win.UltraWinEditors.UltraComboEditor ();
			this.lblVertrentender = new System.Windows.Forms.Label ();
			this.label1 = new System.Windows.Forms.Label ();
			this.groupBox1.SuspendLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.cbeStellvertreter ) ).BeginInit ();
			( (System.ComponentModel.ISupportInitialize)( this.cbeTyp ) ).BeginInit ();
			this.SuspendLayout ();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add ( this.ultraLabel2 );
			this.groupBox1.Controls.Add ( this.cbeStellvertreter );
			this.groupBox1.Controls.Add ( this.ultraLabel1 );
			this.groupBox1.Controls.Add ( this.cbeTyp );
			this.groupBox1.Controls.Add ( this.lblVertrentender );
			this.groupBox1.Controls.Add ( this.label1 );
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point ( 0 , 0 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size ( 378 , 124 );
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Neuen Stellvertreter festlegen";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point ( 15 , 86 );
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size ( 89 , 21 );
			this.ultraLabel2.TabIndex = 43;
			this.ultraLabel2.Text = "Stellvertretung :";
			// 
			// cbeStellvertreter
			// 
			this.cbeStellvertreter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this.cbeStellvertreter.Location = new System.Drawing.Point ( 151 , 83 );
			this.cbeStellvertreter.Name = "cbeStellvertreter";
			this.cbeStellvertreter.Size = new System.Drawing.Size ( 177 , 21 );
			this.cbeStellvertreter.TabIndex = 41;
			// Links picks to cbeStellvertreter_ValueChanged, which updates m_info and runs the
			// rights checks.
			this.cbeStellvertreter.ValueChanged += new System.EventHandler ( this.cbeStellvertreter_ValueChanged );
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point ( 15 , 57 );
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size ( 130 , 21 );
			this.ultraLabel1.TabIndex = 42;
			this.ultraLabel1.Text = "Typ der Stellvertretung :";
			// 
			// cbeTyp
			// 
			this.cbeTyp.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			// The handlers cast these DataValues to StellvertreterTypes, so 0 and 2 must equal
			// BENUTZER and GRUPPE for either switch branch to run.
			valueListItem1.DataValue = 0;
			valueListItem1.DisplayText = "Benutzer";
			valueListItem1.Tag = 0;
			valueListItem2.DataValue = 2;
			valueListItem2.DisplayText = "Gruppe";
			valueListItem2.Tag = 2;
			this.cbeTyp.Items.AddRange ( new Infragistics.Win.ValueListItem [] {
				valueListItem1,
				valueListItem2} );
			this.cbeTyp.Location = new System.Drawing.Point ( 151 , 56 );
			this.cbeTyp.Name = "cbeTyp";
			this.cbeTyp.Size = new System.Drawing.Size ( 111 , 21 );
			this.cbeTyp.TabIndex = 40;
			// Links type changes to cbeTyp_ValueChanged, which rebinds the candidate list.
			this.cbeTyp.ValueChanged += new System.EventHandler ( this.cbeTyp_ValueChanged );
			// 
			// lblVertrentender
			// 
			this.lblVertrentender.Location = new System.Drawing.Point ( 86 , 26 );
			this.lblVertrentender.Name = "lblVertrentender";
			this.lblVertrentender.Size = new System.Drawing.Size ( 289 , 22 );
			this.lblVertrentender.TabIndex = 39;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point ( 12 , 27 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size ( 74 , 12 );
			this.label1.TabIndex = 38;
			this.label1.Text = "Vertretender ; ";
			// 
			// NewSVDataCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add ( this.groupBox1 );
			this.Name = "NewSVDataCtrl";
			this.Size = new System.Drawing.Size ( 378 , 124 );
			this.groupBox1.ResumeLayout ( false );
			this.groupBox1.PerformLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.cbeStellvertreter ) ).EndInit ();
			( (System.ComponentModel.ISupportInitialize)( this.cbeTyp ) ).EndInit ();
			this.ResumeLayout ( false );
		}
	}
}
