/*
 * Shows a dialog for substitution conflicts. The user identified by sUsedKuerzel is already
 * entered as substitute for other users during the same period, and the dialog lets the operator
 * pick a new substitute for each of those users. For every entry in infos.StellvertreterInfo, the
 * constructor stacks one NewSVDataCtrl row in a scrolling panel. Each row writes its selection
 * into the info object it holds and raises its Changed flag. The OK handler only lets the dialog
 * close once every row reports Changed. Otherwise it lists the rows still open and keeps the form
 * up.
 */
namespace Dralalio.Stellvertreter {
	public class DlgManageVertretende : System.Windows.Forms.Form {

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Panel pData;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblKonfliktMessage;
		private System.ComponentModel.IContainer components = null;

		private System.Data.Odbc.OdbcConnection m_con = null;
		/// <summary>
		/// Holds one entry per row control, in creation order. btnOK_Click checks only this list,
		/// not pData.Controls.
		/// </summary>
		private System.Collections.Generic.List<NewSVDataCtrl> m_DataCtrls = new System.Collections.Generic.List<NewSVDataCtrl>();
		private string m_SelectedSV = string.Empty;
		private string m_UsedKuerzel = string.Empty;
		private UAManagement.FENSAREX.CStellvertreterInfos m_infos = null;
		private Dralalio.Context.FIBU _fibu = Context.FIBU.KEINE_FIBU;

		public DlgManageVertretende(  
			string sSelectedSV,  
			string sUsedKuerzel , 
			UAManagement.FENSAREX.CStellvertreterInfos infos , 
			Dralalio.Context.FIBU fibu , 
			System.Data.Odbc.OdbcConnection con ) {
				InitializeComponent();
				this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				m_SelectedSV = sSelectedSV;
				m_UsedKuerzel = sUsedKuerzel;
				m_infos = infos;
				_fibu = fibu;
				m_con = con;
				// Rows sit 135 px apart and are 124 px tall, leaving an 11 px gap. nIndex becomes
				// the row's TabIndex. Example: the third entry gets nY = 10 + 135 + 135 = 280 and
				// TabIndex 3.
				int nY = 10; bool bFirst = true; int nIndex = 1;
				// Layout is suspended while rows are added, so the panel lays out once at
				// ResumeLayout instead of once per row.
				pData.SuspendLayout();
				string sName = sUsedKuerzel;
				UAManagement.FENSAREX.UserInfo userInfo = UAManagement.FENSAREX.User.GetById ( sUsedKuerzel , con );
				// If the lookup returns null or carries an Error, the message falls back to the
				// raw sUsedKuerzel.
				if ( userInfo != null && userInfo.Error == null ) sName = userInfo.CombinedUserString ; 
				lblKonfliktMessage.Text = string.Format( "Der Benutzer {0} ist in diesem Zeitraum schon für die folgenden Benutzer als Stellvertreter eingetragen.\n\nBitte wählen Sie neue Stellvertreter oder brechen Sie den Vorgang ab." , sName );

				// With an empty StellvertreterInfo no rows are created. OK then finds no unchanged
				// row and closes at once.
				foreach ( UAManagement.FENSAREX.CStellvertreterInfo info in infos.StellvertreterInfo ) {
					if ( !bFirst ) {						
						// The first row stays at 10. Each later row moves down by 135, so nY
						// equals 10 + 135 * (nIndex - 1).
						nY += 135;
					}
					NewVertreterData ( nY , nIndex , info );

					bFirst = false;

					nIndex++;
				}

				pData.ResumeLayout();
		}

		/// <summary>
		/// Creates one row control, passing along the shared selection, user, infos, fibu and
		/// connection. The control is added to pData for display and to m_DataCtrls for the OK
		/// check. Its name is "N_" followed by the entry's KUERZEL.
		/// </summary>
		private void NewVertreterData( 
			int nY , 
			int nIndex , 
			UAManagement.FENSAREX.CStellvertreterInfo info ) {
				NewSVDataCtrl newData = new NewSVDataCtrl( m_SelectedSV , m_UsedKuerzel , info , m_infos , _fibu , m_con );
				newData.Location = new System.Drawing.Point ( 6 , nY );
				newData.Name = "N_" + info.KUERZEL;
				newData.Size = new System.Drawing.Size ( 431 , 124 );
				newData.TabIndex = nIndex;
				
				pData.Controls.Add ( newData );

				m_DataCtrls.Add ( newData );
		}

		/// <summary>
		/// btnOK carries DialogResult.OK, so a click would normally close the form. Resetting
		/// DialogResult to None keeps the form open while any row has not had a substitute chosen.
		/// Each such row is named by KuerzelFullname, one per tab-indented line.
		/// </summary>
		private void btnOK_Click ( object sender , System.EventArgs e ) {
			System.Collections.Generic.List< string > lstMessageUsers = new System.Collections.Generic.List<string>();
			foreach ( NewSVDataCtrl dataCtrl in m_DataCtrls ) {
				if ( !dataCtrl.Changed ) {
					lstMessageUsers.Add ( dataCtrl.StellvertreterInfo.KuerzelFullname );
				}
			}

			if ( lstMessageUsers.Count > 0 ) {
				System.Windows.Forms.MessageBox.Show ( string.Format ( "Bitte vervollständigen Sie folgende Stellvertreter Angaben :\n\n\t{0}\n\n" , string.Join ( "\n\t" , lstMessageUsers ) ) , "Stellvertreter" , System.Windows.Forms.MessageBoxButtons.OK );
				this.DialogResult = System.Windows.Forms.DialogResult.None;
			}
		}

		/// <summary>
		/// Only the components container is disposed here. Controls in the Controls collections,
		/// including the row controls, are disposed by the base Form.
		/// </summary>
		protected override void Dispose ( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose ();
			}
			base.Dispose ( disposing );
		}

		/// <summary>
		/// Panel pData is 365 px high with AutoScroll. Two rows fit (10 + 135 + 124 = 269), and the
		/// third row (ending at 404) already needs scrolling.
		/// </summary>
		private void InitializeComponent () {
			this.btnCancel = new System.Windows.Forms.Button ();
			this.btnOK = new System.Windows.Forms.Button ();
			this.pData = new System.Windows.Forms.Panel ();
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.lblKonfliktMessage = new System.Windows.Forms.Label ();
			this.groupBox1.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point ( 236 , 506 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size ( 75 , 23 );
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point ( 155 , 506 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size ( 75 , 23 );
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler ( this.btnOK_Click );
			// 
			// pData
			// 
			this.pData.AutoScroll = true;
			this.pData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pData.Location = new System.Drawing.Point ( 10 , 122 );
			this.pData.Name = "pData";
			this.pData.Size = new System.Drawing.Size ( 465 , 365 );
			this.pData.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add ( this.lblKonfliktMessage );
			this.groupBox1.Location = new System.Drawing.Point ( 10 , 13 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size ( 463 , 103 );
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Konflikt";
			// 
			// lblKonfliktMessage
			// 
			this.lblKonfliktMessage.Location = new System.Drawing.Point ( 7 , 21 );
			this.lblKonfliktMessage.Name = "lblKonfliktMessage";
			this.lblKonfliktMessage.Size = new System.Drawing.Size ( 441 , 73 );
			this.lblKonfliktMessage.TabIndex = 0;
			// 
			// DlgManageVertretende
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 96F , 96F );
			// Scaling follows screen DPI from a 96 DPI design base.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size ( 485 , 539 );
			this.Controls.Add ( this.groupBox1 );
			this.Controls.Add ( this.pData );
			this.Controls.Add ( this.btnOK );
			this.Controls.Add ( this.btnCancel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgManageVertretende";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Konflikte ";
			this.groupBox1.ResumeLayout ( false );
			this.ResumeLayout ( false );
		}
	}
}
