/*
 * Edits or creates one Mandant record in a modal dialog. The constructor takes the system context,
 * an add/edit flag and a MandantInfo, and in edit mode fills the form from that record.
 * btnOK_Click validates the input, then setValues copies the form back into the same MandantInfo
 * object and sets DialogResult.OK. The caller also sets FibuState, which Load, the OK checks and
 * setValues read to decide which fields apply and how the account length and debtor/creditor
 * ranges are checked. Client numbers are looked up over ODBC on the user-data connection, and
 * setValues may run one UPDATE on the supplier table.
 */
using System;
using System.Windows.Forms;

using Dralalio.Context;

using UAManagement.Helpers;
using UAManagement.Fibu;

using MandMan;
using System.Drawing;

using System.ServiceProcess;
using System.IO;
using Infragistics.Win.UltraWinEditors;
using System.Collections.Generic;

namespace Dralalio.UACommonDlg
{
	/// <summary>
	/// Maske zum Editieren/Erfassen einer Mandantennr
	/// </summary>
	public class DlgMandEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cipher shared by setValues and dlgMandEdit_Load. The DATANORM password string, the FTP
		/// user and the FTP password are encrypted with it on save, and the DATANORM string is
		/// decrypted with it on load, so both directions depend on the key set in the constructor.
		/// </summary>
		private UAManagement.Helpers.Blowfish bf = null;
		private System.Windows.Forms.Label lbl_mandNr;
		private MandMan.CTextBoxCharSensetiv tbchsMandantenNr;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lBeschr;
        /// <summary>
        /// Set and cleared only by setFTPuserToolTip, which the client-number TextChanged handler
        /// calls in add mode.
        /// </summary>
        private System.Windows.Forms.ToolTip ttForFtpuser = new ToolTip();
		private MandMan.CTextBoxCharSensetiv tbchsSachkontoNrLength;
		private System.Windows.Forms.Label lSktLen;
		private MandMan.CTextBoxCharSensetiv tbchsDebVon;
		private MandMan.CTextBoxCharSensetiv tbchsDebBis;
		private MandMan.CTextBoxCharSensetiv tbchsKredVon;
		private MandMan.CTextBoxCharSensetiv tbchsKredBis;
		private System.Windows.Forms.Label lDebKreis;
		private System.Windows.Forms.Label lKredKreis;
		private System.Windows.Forms.Label lDebKrVon;
		private System.Windows.Forms.Label lDebKrBis;
		private System.Windows.Forms.Label lKredKrBis;
		private System.Windows.Forms.Label lKredKrVon;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.TabControl tcMandantenData;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabAdresse;
		private System.Windows.Forms.TabPage tabBankDetails;
		private System.Windows.Forms.Label lSteuNr;
		private MandMan.CTextBoxCharSensetiv tbchsStrNr;
		private System.Windows.Forms.Label lUstID;
        private System.Windows.Forms.TextBox tbUstID;
		private System.Windows.Forms.TextBox tbFirma;
		private System.Windows.Forms.TextBox tbOrt;
		private System.Windows.Forms.Label lPLZ;
		private System.Windows.Forms.TextBox tbchsPLZ;
		private System.Windows.Forms.Label lStreet;
		private System.Windows.Forms.TextBox tbStrasse;
		private System.Windows.Forms.Label lFirma;
		private System.Windows.Forms.Label lOrt;
		private System.Windows.Forms.Label lPostfach;
		private System.Windows.Forms.TextBox tbPostfach;
		private System.Windows.Forms.Label lEmail;
		private System.Windows.Forms.Label lFax;
		private System.Windows.Forms.Label lTel2;
		private System.Windows.Forms.Label lTel1;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.TextBox tbFax;
		private System.Windows.Forms.TextBox tbTel2;
		private System.Windows.Forms.TextBox tbTel1;
		private System.Windows.Forms.Label lKonto1;
		private MandMan.CTextBoxCharSensetiv tbchsKonto1;
		private System.Windows.Forms.Label lBLZ1;
		private MandMan.CTextBoxCharSensetiv tbchsBLZ1;
		private System.Windows.Forms.Label lIBAN2;
		private System.Windows.Forms.TextBox tbIBAN2;
		private System.Windows.Forms.Label lKonto2;
		private MandMan.CTextBoxCharSensetiv tbchsKonto2;
		private System.Windows.Forms.Label lBLZ2;
		private MandMan.CTextBoxCharSensetiv tbchsBLZ2;
		private System.Windows.Forms.Label lIBAN1;
		private System.Windows.Forms.TextBox tbIBAN1;
		private System.Windows.Forms.CheckBox chbAdvanced;
		private System.Windows.Forms.Button btnDSN;
		private System.Windows.Forms.TabPage tabFTP;
		private System.Windows.Forms.TextBox tbFTPServ;
		private System.Windows.Forms.Label lFTPServ;
		private System.Windows.Forms.TextBox tbFTPpwd;
		private System.Windows.Forms.TextBox tbFTPUser;
		private System.Windows.Forms.Label lFTPpwd;
		private System.Windows.Forms.Label lFTPUser;
		private System.Windows.Forms.Button btnFTPTest;
		/// <summary>
		/// Accounting system chosen by the caller through FibuState; the constructor does not set
		/// it. Load uses it to decide which controls to show, btnOK_Click and CheckKrediDebiKreis
		/// to decide which checks run, and setValues to decide what to write.
		/// </summary>
		private int m_iFibuState;
		/// <summary>
		/// True when creating a new Mandant: the number is editable and checked against the
		/// database, and OK goes through doAdd instead of doEdit.
		/// </summary>
		private bool m_flagAddMode;
        /// <summary>
        /// DATANORM connection data. dlgMandEdit_Load fills these three fields from _info.DSN and
        /// the decrypted _info.PWD, setValues writes them back, and the StrDNS properties expose
        /// them to other code.
        /// </summary>
        private string m_strDSNAdata; 
		private string m_strDSNAdataUId;
		private string m_strDSNAdataPwd; 
		private System.Windows.Forms.CheckBox chbKanslei;
		private System.Windows.Forms.TabPage tpDMSExport;
		private System.Windows.Forms.Button btnDMSSerchApplication;
		private System.Windows.Forms.Button btnDMSFolderBrowser;
		private System.Windows.Forms.CheckBox chkUseExtDMS;
		private System.Windows.Forms.TextBox tbDMS_PostExecutingAppPath;
		private System.Windows.Forms.TextBox tbDMSExportFolder;
		private System.Windows.Forms.CheckBox chkDMSAllowPostExecuting;
		private System.Windows.Forms.Label ulAppFileVorPostExecuting;
		private System.Windows.Forms.Label lDmsPfad;
		private System.Windows.Forms.CheckBox chkDMSAllow2Overwrite;
		private System.Windows.Forms.GroupBox gbDMS;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FolderBrowserDialog DlgFolderBrowser;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbPDF;
		private System.Windows.Forms.RadioButton rbMulti_TIFF;
		private System.Windows.Forms.RadioButton rbDefault;
		private System.Windows.Forms.CheckBox cbKrediIsLief;
		private CSystemContext _SystemContext = null;
		/// <summary>
		/// The record passed in by the caller. setFields reads it and setValues overwrites its
		/// members in place, so the caller's own reference sees the edits once OK has run.
		/// </summary>
		private UAManagement.Fibu.MandantInfo _info = null;
		private Dralalio.Controls.CtrlMandKasse ctrlMandKasse1;
		private MandMan.CTextBoxCharSensetiv tbchsAnfBelegNr;
		private System.Windows.Forms.Label lAnfBelegNr;
		private System.Windows.Forms.TabPage tabKASSE;
		private UltraCheckEditor chkAnnoBranding;
		private System.Windows.Forms.GroupBox gbOrigins;
		private System.Windows.Forms.CheckBox cbxWithOrigins;
		private System.Windows.Forms.CheckBox chkXML_Only;
		private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLKZ;
        private ToolTip toolTip1;
		private System.Windows.Forms.Label lDTV_UO_Alternative_MandNumber;
		private System.Windows.Forms.TextBox tbDTV_UO_Alternative_MandNumber;

		/// <summary>
		/// Plain accessors over the DATANORM password, user id and DSN fields; no encryption
		/// happens here.
		/// </summary>
		public string StrDNSAdataPwd {
			get{return m_strDSNAdataPwd;}
			set{m_strDSNAdataPwd=value;}
		}
		public string StrDNSAdataUId {
			get{return m_strDSNAdataUId;}
			set{m_strDSNAdataUId=value;}
		}
		public string StrDNSAdata {
			get{return m_strDSNAdata;}
			set{m_strDSNAdata= value;}
		}
		
		/// <summary>
		/// Must be set before the dialog is shown, because the Load handler reads it to show the
		/// DATEV or DATANORM specific controls.
		/// </summary>
		public int FibuState {
			get { return m_iFibuState; }
			set { m_iFibuState = value; }
		}

		/// <summary>
		/// Builds the dialog for one record; info must not be null because its SKTOLEN is read
		/// right away. InitializeComponent has to run before any control is touched. The add or
		/// edit initialisation comes last so that the account-length text and the field limits are
		/// already in place when setFields or initAdd run.
		/// </summary>
		public DlgMandEdit(CSystemContext SystemContext,bool bAddMode,MandantInfo info)
		{
            _SystemContext = SystemContext;
			bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
			_info = info;
			m_flagAddMode = bAddMode;
			InitializeComponent();
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,	System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);

			//Der FTP-Tab ist funktional veraltet
			tcMandantenData.TabPages.Remove( tabFTP );

			int iLength = 0;
			// An SKTOLEN of 0 means "not set", and the default comes from the accounting system
			// and the VALLERA flag.
			if (info.SKTOLEN == 0)
				iLength = CHelpFunctions.GetSKTOLENbyFibu((int)_SystemContext.Data.Fibu, SystemContext.Data.VALLERA);
			else
				iLength = info.SKTOLEN;
			// The length box shows the plain length; only the debtor/creditor limits below get the
			// DATEV adjustment.
			tbchsSachkontoNrLength.Text = iLength.ToString();
	
			// For DATEV the debtor and creditor numbers are one digit longer than the account
			// length, so a length of 4 lets the four range boxes take 5 digits.
			if (_SystemContext.Data.Fibu == FIBU.FIBU_DATEV)
                iLength++;
			else
				lSktLen.Text = "Kontonummernlänge:";

            // The combo holds one blank entry first and then one entry per country code from the
            // system context.
            UAManagement.CLKZ.LKZInfo[] lkzInfos = _SystemContext.Data.LKZInfos;
            List<Infragistics.Win.ValueListItem> lkzItems = new List<Infragistics.Win.ValueListItem>();//neuer Drop-Down Eintrag für die LKZ
            // This entry has no Tag, so picking it makes setValues store an empty LKZ.
            Infragistics.Win.ValueListItem vli = new Infragistics.Win.ValueListItem(null, "");//Eintrag für die LKZ-Auswahl
            lkzItems.Add(vli);
            foreach (UAManagement.CLKZ.LKZInfo info2 in lkzInfos)
            {
                // Shown as country plus code, for example a country name followed by its code in
                // brackets; the Tag keeps the LKZInfo so setValues and setFields can match on its
                // LKZ.
                vli = new Infragistics.Win.ValueListItem(info2, String.Format("{0} ({1})", info2.Country, info2.LKZ));//Text: Land(Kurzform)
                vli.Tag = info2;
                lkzItems.Add(vli);
            }
            cmbLKZ.Items.AddRange(lkzItems.ToArray());

            toolTip1.SetToolTip(cmbLKZ, "ISO 3166 ALPHA-2");

			// Caps typing in the four range boxes at the length worked out above;
			// CheckKrediDebiKreis resets these limits whenever the length is checked again.
			tbchsKredBis.MaxLength = iLength;
			tbchsKredVon.MaxLength = iLength;
			tbchsDebBis.MaxLength = iLength;
			tbchsDebVon.MaxLength = iLength;

			// Add mode leaves the form mostly empty, while edit mode loads every value from _info.
			if( m_flagAddMode )
				initAdd();
			else
				initEdit();

		}

		/// <summary>
		/// The number is the record's key, so it is locked in edit mode before setFields copies the
		/// stored values in.
		/// </summary>
		private void initEdit()
		{
			this.Text="Mandanten ändern";
			tbchsMandantenNr.Enabled=false;
			setFields();
		}
		/// <summary>
		/// The DSN button stays disabled until tbchsMandantenNr_TextChanged finds a number that is
		/// not yet in use.
		/// </summary>
		private void initAdd()
		{
			btnDSN.Enabled=false;
			this.Text="Mandanten aufnehmen";
			this.Update();
		}

		/// <summary>
		/// btnOK carries no DialogResult of its own, so the form closes only when doAdd or doEdit
		/// sets OK. Each failed check sets None, which keeps the dialog open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            // With the external DMS switched on, a target folder is required; the folder box is
            // enabled so the user can fill it in.
            if (chkUseExtDMS.Checked && String.IsNullOrEmpty(tbDMSExportFolder.Text))
            {
                tbDMSExportFolder.Enabled = true;
                MessageBox.Show("Bitte geben Sie das Ablageverzeichnis an.");
                DialogResult = DialogResult.None;
            }
            else if (chkUseExtDMS.Checked && chkDMSAllowPostExecuting.Checked && String.IsNullOrEmpty(tbDMS_PostExecutingAppPath.Text))
            {
                tbDMS_PostExecutingAppPath.Enabled = true;
                MessageBox.Show("Bitte geben Sie den Pfad zum Programm für Programmaufruf nach dem DMS Export an.");
                DialogResult = DialogResult.None;
            }
            else if (!CheckKrediDebiKreis())
            {
                DialogResult = DialogResult.None;
            }
            else
            {
                // Only DATEV has the optional alternative number. An empty box passes; otherwise
                // it must parse as an int greater than zero, so "0" or "abc" are rejected and
                // "12345" is accepted.
                if (m_iFibuState == (int)FIBU.FIBU_DATEV)
                {
                    if (!String.IsNullOrEmpty(tbDTV_UO_Alternative_MandNumber.Text))
                    {
                        if (!int.TryParse(tbDTV_UO_Alternative_MandNumber.Text, out int mNrTest) || !(mNrTest > 0))
                        {
                            MessageBox.Show("Der Wert für DATEV Unternehmen online abweichende Mandantennummer ist ungültig.");
                            DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }

                // Saving only starts after every check above has passed.
                if (m_flagAddMode)
                    doAdd();
                else
                    doEdit();
            }
		}

        /// <summary>
        /// Editing needs no duplicate check, because the number box is disabled in edit mode.
        /// </summary>
        private void doEdit()
		{
			setValues();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A new record needs a non-empty number that mandNrExist does not find; otherwise a
		/// warning is shown and DialogResult is left unchanged, so the dialog stays open.
		/// </summary>
		private void doAdd()
		{
			if(!string.Equals(tbchsMandantenNr.Text, string.Empty)&&!mandNrExist())
			{
				setValues();
				DialogResult = DialogResult.OK;
			}
			else
			{
				string message="Bitte geben Sie eine gültige Mandanten-Nr. ein";
				// An empty box gets only the first sentence; a number that was typed but is
				// already taken also gets the second line.
				message = (  string.Equals(tbchsMandantenNr.Text, string.Empty))? message : message + "\n\nDiese Mandanten-Nr. wurde schon vergeben";
				MessageBox.Show(this,message ,"Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Copies the form into _info. It runs only after btnOK_Click's checks, and it may ask the
		/// user one question and update the supplier table before it returns.
		/// </summary>
		private void setValues()
		{
			int iMandantenNr = -1;
			int iKanzlei = 0;
			// int.TryParse sets its result to 0 when the text does not parse, so the -1 above is
			// never stored; an unparsable number becomes 0.
			int.TryParse(tbchsMandantenNr.Text, out iMandantenNr);
			_info.MANDANTENNR=iMandantenNr;
			// With the Kanzlei box checked, KANZLEI takes the client number itself (500 gives
			// KANZLEI 500), and iKanzlei carries the same value into the supplier UPDATE below;
			// unchecked gives 0.
			if( chbKanslei.Checked  )
			{
				_info.KANZLEI=iKanzlei=iMandantenNr;
			}
			else
				_info.KANZLEI = 0;
			_info.FIBU=m_iFibuState;
			_info.BESCHR = (!string.Equals(tbDescription.Text.ToString(), string.Empty))? tbDescription.Text : string.Empty;
			// This is safe to convert because CheckKrediDebiKreis has already converted the same
			// text during btnOK_Click. BELEGNUMMER keeps its previous value on text that is not a
			// valid int; its designer default is "1".
			_info.SKTOLEN =Convert.ToInt32(tbchsSachkontoNrLength.Text);
			// BELEGNUMMER is written only when the text parses as an int.
			int iBelegNr;
			if (int.TryParse(tbchsAnfBelegNr.Text, out iBelegNr))
				_info.BELEGNUMMER = iBelegNr;
			long result = 0;
			// DSN and the encrypted credentials are only written for DATANORM; other systems keep
			// whatever _info already holds.
			if (m_iFibuState == (int)FIBU.FIBU_DATANORM)
			{
				_info.DSN = (!string.Equals(m_strDSNAdata, string.Empty)) ? m_strDSNAdata : string.Empty;
				if (!string.Equals(m_strDSNAdataUId, string.Empty) && !string.Equals(m_strDSNAdataPwd, string.Empty))
				{
					// The password comes first and the user id second, the order that
					// dlgMandEdit_Load expects when it splits the decrypted text on ';'. If either
					// part is empty, PWD keeps its previous value.
					string encode = string.Format("{0};{1}", m_strDSNAdataPwd, m_strDSNAdataUId);				
					string strTemp = bf.Encrypt(encode);
					_info.PWD = strTemp;
				}
			}
			// Each long.TryParse sets its result to 0 when the text does not parse, so an empty
			// range box is stored as 0.
			result = 0;
			long.TryParse( tbchsDebVon.Text, out result );
			_info.DEBIVON = result;
			result = 0;
			long.TryParse( tbchsDebBis.Text, out result );
			_info.DEBIBIS	 = result;
			result = 0;
			long.TryParse( tbchsKredVon.Text, out result );
			_info.KREDIVON = result;
			result = 0;
			long.TryParse( tbchsKredBis.Text, out result );
			_info.KREDIBIS = result;
			_info.STEUERNR = (!string.Equals(tbchsStrNr.Text.ToString(), string.Empty))? tbchsStrNr.Text : string.Empty;
			_info.USTID = (!string.Equals(tbUstID.Text.ToString(), string.Empty))? tbUstID.Text : string.Empty;
			_info.BANKKONTO = (!string.Equals(tbchsKonto1.Text.ToString(), string.Empty))? tbchsKonto1.Text  : string.Empty;
			_info.BANKKONTO2 = (!string.Equals(tbchsKonto2.Text.ToString(), string.Empty))? tbchsKonto2.Text  : string.Empty;
			_info.BLZ  = (!string.Equals(tbchsBLZ1.Text.ToString(), string.Empty))? tbchsBLZ1.Text : string.Empty;
			_info.BLZ2 = (!string.Equals(tbchsBLZ2.Text.ToString(), string.Empty))? tbchsBLZ2.Text : string.Empty;
			_info.IBAN  = (!string.Equals(tbIBAN1.Text.ToString(), string.Empty))? tbIBAN1.Text : string.Empty;
			_info.IBAN2 = (!string.Equals(tbIBAN2.Text.ToString(), string.Empty))? tbIBAN2.Text : string.Empty;
			_info.FIRMENBEZ = (!string.Equals(tbFirma.Text.ToString(), string.Empty))? tbFirma.Text : string.Empty;
			_info.STRASSE = (!string.Equals(tbStrasse.Text.ToString(), string.Empty))? tbStrasse.Text : string.Empty;
			_info.PLZ = (!string.IsNullOrEmpty(tbchsPLZ.Text))? tbchsPLZ.Text : string.Empty;
			_info.ORT = (!string.Equals(tbOrt.Text.ToString(), string.Empty))? tbOrt.Text : string.Empty;
			_info.TEL1 = (!string.Equals(tbTel1.Text.ToString(), string.Empty))? tbTel1.Text : string.Empty;
			_info.TEL2 = (!string.Equals(tbTel2.Text.ToString(), string.Empty))? tbTel2.Text : string.Empty;
			_info.FAX = (!string.Equals(tbFax.Text.ToString(), string.Empty))? tbFax.Text : string.Empty;
			_info.EMAIL = (!string.Equals(tbEmail.Text.ToString(), string.Empty))? tbEmail.Text : string.Empty;
			_info.POSTFACH = (!string.Equals(tbPostfach.Text.ToString(), string.Empty))? tbPostfach.Text : string.Empty;

			// The server name is stored as typed, while the user name is stored encrypted.
			_info.FTPSERV = ( !string.Equals( tbFTPServ.Text.ToString(), string.Empty ) )? tbFTPServ.Text : string.Empty;
			_info.FTPUSER = ( !string.Equals( tbFTPUser.Text.ToString(), string.Empty ) )? bf.Encrypt(tbFTPUser.Text) : string.Empty;

			// The password is kept only when password, client number and user are all non-empty,
			// and it is encrypted with the user text as first argument; in any other case
			// FTPPASSWD is cleared.
			if( !string.Equals(tbFTPpwd.Text, string.Empty) && !string.Equals(tbchsMandantenNr.Text, string.Empty) && !String.IsNullOrEmpty(tbFTPUser.Text))
			{
				string TEXTD = bf.EncryptStr(tbFTPUser.Text, tbFTPpwd.Text);
				_info.FTPPASSWD = TEXTD;
			}
			else
			{
				_info.FTPPASSWD = string.Empty;
			}

			// DMS Einstellungen
			_info.DMS_OVERWRITEGLOBAL_ALLOWED = chkDMSAllow2Overwrite.Checked ? 1 : 0;
			// Export counts as allowed only with the check box set and a folder given. The folder
			// text itself is stored whether or not export is switched on.
			_info.DMS_EXPORT_ALLOWED = (chkUseExtDMS.Checked && !String.IsNullOrEmpty(tbDMSExportFolder.Text)) ? 1 : 0;
			_info.DMS_EXPORT_FOLDER = !String.IsNullOrEmpty(tbDMSExportFolder.Text) ? tbDMSExportFolder.Text : String.Empty;
			// Branding and original files are saved as 0 whenever the external DMS is off, even if
			// their own boxes are still checked.
			_info.DMS_WITHANNOBRANDING = (chkUseExtDMS.Checked && chkAnnoBranding.Checked) ? 1 : 0;
			_info.DMS_WITHORIGINS = (chkUseExtDMS.Checked && cbxWithOrigins.Checked) ? 1 : 0;
			_info.DMS_XML_ONLY = chkXML_Only.Checked ? 1 : 0;

			// The format follows the radio buttons, with multi-TIFF checked first, then PDF, then
			// the default; setFields maps the stored int back to the buttons.
			ExtDmsOutFileType eCheckedFormat = ExtDmsOutFileType.DEFAULT;
			if (rbMulti_TIFF.Checked)
				eCheckedFormat = ExtDmsOutFileType.MULTI_TIFF;
			else if (rbPDF.Checked)
				eCheckedFormat = ExtDmsOutFileType.PDF;
			else
				eCheckedFormat = ExtDmsOutFileType.DEFAULT;

			_info.DMS_EXPORT_OUTFILEFORMAT = (int)eCheckedFormat;
			_info.DMS_POSTEXECUTING_ALLOW = (chkDMSAllowPostExecuting.Checked && !String.IsNullOrEmpty(tbDMS_PostExecutingAppPath.Text)) ? 1 : 0;
			_info.DMS_POSTEXECUTINGAPP_PATH = !String.IsNullOrEmpty(tbDMS_PostExecutingAppPath.Text) ? tbDMS_PostExecutingAppPath.Text : String.Empty;
			//Sollen die Kontonummern als Lieferantennummern übernommen werden?
			if (this.cbKrediIsLief.Checked)
			{
				// The flag is set to 1 whether or not the user confirms below. The question comes
				// up on every OK while the box is checked, including edits of records that already
				// had it set.
				_info.LFR_NR_EQ_KTO_NR = 1;
				// Only a Yes runs the one-way UPDATE that copies each supplier's NR into KUNDENNR.
				if (MessageBox.Show("Sollen die Kontonummern als Lieferantennummern übernommen werden?\n\n" +
					"Der Vorgang ist nicht reversibel!", "Lieferanten", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
				{
					// A separate connection is opened and closed just for this statement.
					using (var conUD = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conUD.Open();
                        var cmd = new System.Data.Odbc.OdbcCommand("", conUD);
                        cmd.Parameters.Clear();
                        //Kontonummer als Lieferantennummer
                        cmd.CommandText = @"UPDATE LIEFERANTEN SET KUNDENNR = NR WHERE MANDNR = ? AND FIBU = ?  AND KANZLEI = ? AND SA = 2";
                        // ODBC parameters are positional, so these three must be added in the
                        // order of the ? marks: client, accounting system, Kanzlei.
                        cmd.Parameters.AddWithValue("", iMandantenNr);
                        cmd.Parameters.AddWithValue("", m_iFibuState);
                        cmd.Parameters.AddWithValue("", iKanzlei);
                        cmd.ExecuteNonQuery();
                    }
				}
			}
			else
				_info.LFR_NR_EQ_KTO_NR = 0;

            // The blank first entry has a null Tag, so it stores an empty LKZ, the same as having
            // nothing selected.
            if (cmbLKZ.SelectedItem != null && cmbLKZ.SelectedItem.Tag != null)
                _info.LKZ = (cmbLKZ.SelectedItem.Tag as UAManagement.CLKZ.LKZInfo).LKZ;
            else
                _info.LKZ = "";

            // Only for DATEV is the alternative number written; other systems leave
            // DATEV_UO_INTERN_MANDNR untouched.
            if (m_iFibuState == (int)FIBU.FIBU_DATEV)
            {
                using (var conUD = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conUD.Open();

                    // An empty box stores -1. Because btnOK_Click has already rejected anything
                    // else, the stored value is either -1 or a positive number.
                    int abweichMNr = -1;
					if (!String.IsNullOrEmpty(tbDTV_UO_Alternative_MandNumber.Text) && int.TryParse(tbDTV_UO_Alternative_MandNumber.Text, out int abweichMNrTest))
					{
						abweichMNr = abweichMNrTest;
					}

                    _info.DATEV_UO_INTERN_MANDNR = abweichMNr;
                }
            }
        }

		/// <summary>
		/// Loads _info into the controls in edit mode. Setting the check boxes here fires their
		/// CheckedChanged handlers, so the DMS layout and enabling follow the stored values.
		/// </summary>
		private void setFields()
		{
			tbchsMandantenNr.Text =  _info.MANDANTENNR.ToString();
			// Any KANZLEI above 0 counts as a Kanzlei record, matching setValues, which stores the
			// client number there.
			chbKanslei.Checked = (_info.KANZLEI > 0) ? true : false;
			tbDescription.Text = _info.BESCHR.ToString();
			tbchsSachkontoNrLength.Text = _info.SKTOLEN.ToString();
			tbchsAnfBelegNr.Text = _info.BELEGNUMMER.ToString();
			tbchsDebVon.Text = _info.DEBIVON.ToString();
			tbchsDebBis.Text = _info.DEBIBIS.ToString();
			tbchsKredVon.Text = _info.KREDIVON.ToString();
			tbchsKredBis.Text = _info.KREDIBIS.ToString();
			tbchsStrNr.Text = _info.STEUERNR??"";
			tbUstID.Text = _info.USTID??"";
			tbchsKonto1.Text = _info.BANKKONTO??"";
			tbchsKonto2.Text = _info.BANKKONTO2??"";
			tbchsBLZ1.Text = _info.BLZ??"";
			tbchsBLZ2.Text = _info.BLZ2??"";
			tbIBAN1.Text = _info.IBAN??"";
			tbIBAN2.Text = _info.IBAN2??"";
			tbFirma.Text = _info.FIRMENBEZ??"";
			tbStrasse.Text = _info.STRASSE??"";
			tbchsPLZ.Text = _info.PLZ.ToString();
			tbOrt.Text = _info.ORT??"";
			tbTel1.Text = _info.TEL1??"";
			tbTel2.Text = _info.TEL2??"";
			tbFax.Text = _info.FAX??"";
			tbEmail.Text = _info.EMAIL??"";
			tbPostfach.Text = _info.POSTFACH??"";
			
			this.tbFTPServ.Text = _info.FTPSERV??"";
			// Only a stored value of exactly 1 checks the box.
			cbKrediIsLief.Checked=Convert.ToInt32(_info.LFR_NR_EQ_KTO_NR.ToString()) == 1 ? true : false;

			chkDMSAllow2Overwrite.Checked = _info.DMS_OVERWRITEGLOBAL_ALLOWED.ToString() == "1" ? true : false;
			// The whole DMS group is editable only when the record overrides the global settings.
			gbDMS.Enabled = chkDMSAllow2Overwrite.Checked;
			chkUseExtDMS.Checked = _info.DMS_EXPORT_ALLOWED.ToString()=="1" ? true : false;
			tbDMSExportFolder.Text = _info.DMS_EXPORT_FOLDER??"";

			this.chkXML_Only.Checked = _info.DMS_XML_ONLY == 1;
			this.chkAnnoBranding.Checked = _info.DMS_WITHANNOBRANDING == 1;
			this.cbxWithOrigins.Checked = _info.DMS_WITHORIGINS == 1;

			ExtDmsOutFileType eFormat = ExtDmsOutFileType.DEFAULT;
			// Enum.TryParse accepts a numeric string and yields the member with that value. A
			// number that matches no member also parses, and it lands in the default case below.
			string sDbFormat = _info.DMS_EXPORT_OUTFILEFORMAT.ToString();
			if (String.IsNullOrEmpty(sDbFormat) || !Enum.TryParse(sDbFormat, out eFormat))
				eFormat = ExtDmsOutFileType.DEFAULT;

			switch (eFormat)
			{
				case ExtDmsOutFileType.DEFAULT:
					{ rbDefault.Checked = true; break; }
				case ExtDmsOutFileType.MULTI_TIFF:
					{ rbMulti_TIFF.Checked = true; break; }
				case ExtDmsOutFileType.PDF:
					{ rbPDF.Checked = true; break; }
				// An unmatched format leaves the radio buttons as the designer set them, with TIFF
				// checked.
				default:
					{ break; }
			}
			
			chkDMSAllowPostExecuting.Checked = _info.DMS_POSTEXECUTING_ALLOW.ToString()=="1" ? true : false;
			tbDMS_PostExecutingAppPath.Text = _info.DMS_POSTEXECUTINGAPP_PATH??"";

			// Zero or negative stored values, such as the -1 that setValues writes for an empty
			// box, leave the box empty.
			if( m_iFibuState == (int)FIBU.FIBU_DATEV && _info.DATEV_UO_INTERN_MANDNR > 0)
				this.tbDTV_UO_Alternative_MandNumber.Text = _info.DATEV_UO_INTERN_MANDNR.ToString();

            if (String.IsNullOrWhiteSpace(_info.LKZ))
            {
                cmbLKZ.SelectedIndex = -1;
            }
            else
            {
                // Picks the entry whose LKZ equals the stored code, skipping the blank one. A code
                // that is not in the list leaves the selection as it was.
                foreach (Infragistics.Win.ValueListItem vli in cmbLKZ.Items)
                {
                    if (vli.Tag == null) continue;
                    if ((vli.Tag as UAManagement.CLKZ.LKZInfo).LKZ == _info.LKZ)
                    {
                        cmbLKZ.SelectedItem = vli;
                        break;
                    }
                }
            }

			// Called explicitly because setting chkUseExtDMS to the value it already has does not
			// fire CheckedChanged, and the enabling would otherwise stay at its designer state.
			DoEnablingUseExtDms();
		}

        /// <summary>
        /// Runs when the General tab loses focus. An invalid, non-empty VAT id is kept only if the
        /// user answers Yes; answering No clears the box.
        /// </summary>
        private void checkUStId()
		{
            common_cs.CHelpers helper = new common_cs.CHelpers();
			bool bValid = helper.bIsValidUStIdDE(tbUstID.Text.Clone().ToString());
			if (!bValid && !string.Equals(tbUstID.Text, string.Empty))
			{
				string message = string.Format("Die Umsatzsteuer-Id {0} ist ungültig.\nSoll diese trotzdem gespeichert werden?", tbUstID.Text);
				DialogResult res = MessageBox.Show(this,message ,"Speichern?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(res == DialogResult.No)
					tbUstID.Text=string.Empty;
				tbUstID.Update();
			}

		}
		/// <summary>
		/// Same check and prompt as checkUStId, here for the first IBAN through CHelpers.bISIBAN.
		/// </summary>
		private void checkIBAN1()
		{
			bool bValid = common_cs.CHelpers.bISIBAN(tbIBAN1.Text.Clone().ToString());
			if (!bValid && !string.Equals(tbIBAN1.Text, string.Empty))
			{
				string message = string.Format("Die IBAN1 {0} ist ungültig.\nSoll diese trotzdem gespeichert werden?", tbIBAN1.Text);
				DialogResult res = MessageBox.Show(this,message ,"Speichern?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(res == DialogResult.No)
					tbIBAN1.Text=string.Empty;
				tbIBAN1.Update();
			}
		}
		
		/// <summary>
		/// Same as checkIBAN1, for the second IBAN.
		/// </summary>
		private void checkIBAN2()
		{
			bool bValid = common_cs.CHelpers.bISIBAN(tbIBAN2.Text.Clone().ToString());
			if (!bValid && !string.Equals(tbIBAN2.Text, string.Empty))
			{
				string message = string.Format("Die IBAN2 {0} ist ungültig.\nSoll diese trotzdem gespeichert werden?", tbIBAN2.Text);
				DialogResult res = MessageBox.Show(this,message ,"Speichern?", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if(res == DialogResult.No)
					tbIBAN2.Text=string.Empty;
				tbIBAN2.Update();
			}
		}

		/// <summary>
		/// Only warns; the number stays in the box, and doAdd checks it again on OK.
		/// </summary>
		private void tbchsMandantenNr_Leave(object sender, System.EventArgs e)
		{
			if( mandNrExist() )
			{
				MessageBox.Show(this,"Diese Mandanten-Nr. wurde schon vergeben" ,"Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Prüft ob die gewünschte MandantenNr schon verwendet wird
		/// </summary>
		/// <returns></returns>
		private bool mandNrExist()
		{
			bool bExist=false;
			// Looks the number up with Kanzlei 1 when the box is checked and 0 otherwise, under
			// the system's current accounting system. Text that does not parse is looked up as 0.
			int iKanzlei = chbKanslei.Checked ? 1 :0 ;
			int iKlaient=0;
			int.TryParse(tbchsMandantenNr.Text.ToString(), out iKlaient);

            // A new ODBC connection is opened on every call, and that includes each keystroke in
            // add mode through the TextChanged handler.
            using (var conUD = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conUD.Open();

                // Any record returned for this key counts as existing.
                MandantInfo info2 = UAManagement.Fibu.Mandant.GetById(iKlaient, iKanzlei, (int)_SystemContext.Data.Fibu, conUD);
                if (info2 != null)
                    bExist = true;
            }
			return bExist;
		}
		/// <summary>
		/// The return value is dropped; what matters here are the side effects: resetting the text,
		/// changing the range limits and the message boxes.
		/// </summary>
		private void tbchsSachkontoNrLength_Leave(object sender, System.EventArgs e)
		{
			CheckKrediDebiKreis();
		}

		/// <summary>
		/// Checks the account length and the four debtor/creditor range boxes. It returns false and
		/// sets DialogResult.None when OK must not go ahead, and on its way it resets the MaxLength
		/// of the range boxes.
		/// </summary>
		private bool CheckKrediDebiKreis()
		{
			// Empty or non-numeric text restores the stored length, so this runs before any range
			// check.
			int nSKTOLEN;
			if (!int.TryParse(tbchsSachkontoNrLength.Text, out nSKTOLEN))
			{
				tbchsSachkontoNrLength.Text = _info.SKTOLEN.ToString();
				DialogResult = DialogResult.None;
				return false;
			}

			// Prüfung Kreditor/Debitorkreis
			switch (m_iFibuState)
			{
				// DATANORM and DATEV UO set no bounds here; only DATEV limits the length to
				// between 4 and 8.
				case (int)FIBU.FIBU_DATANORM:
					{
						break;
					}
				case (int)FIBU.FIBU_DATEV_UO:
					{
						break;
					}
				case (int)FIBU.FIBU_DATEV:
					{
						string message = "Die Sachkontonummernlänge muss mit der in Datev \n" +
										 "eingestellten übereinstimmen.\n\n" +
										 "Sie darf nicht kleiner als 4 und nicht größer als 8 sein!";
						// A length of 3 or 9 shows the warning and puts 4 back into the box.
						if (nSKTOLEN < 4 || nSKTOLEN > 8)
						{
							MessageBox.Show(this, message, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tbchsSachkontoNrLength.Text = "4";
							tbchsSachkontoNrLength.Update();
							return false;
						}
						break;
					}
			}

            int nDefaultSKTOLEN = 9;
			long nKreditFrom = 0;
			long nKreditTo = 0;
			long nDebitorFrom = 0;
			long nDebitorTo = 0;

			// Range text that does not parse counts as 0.
			long.TryParse(tbchsKredVon.Text, out nKreditFrom);
			long.TryParse(tbchsKredBis.Text, out nKreditTo);
			long.TryParse(tbchsDebVon.Text, out nDebitorFrom);
			long.TryParse(tbchsDebBis.Text, out nDebitorTo);

			// This parse cannot fail here, because the method has already returned when the same
			// text did not parse.
			if (int.TryParse(tbchsSachkontoNrLength.Text, out nDefaultSKTOLEN))
			{
				// This branch is chosen by the system's Fibu, not by m_iFibuState.
				if (_SystemContext.Data.Fibu == FIBU.FIBU_DATEV)
				{
					// A DATEV length of 6, for example, requires 7-digit range values.
					nDefaultSKTOLEN++;
					SetMaxLengthDebiKrediKreise(nDefaultSKTOLEN);

					// When all four ranges are 0 no range is defined, and the lengths are not
					// checked.
					if (nKreditFrom == 0 && nKreditTo == 0 && nDebitorFrom == 0 && nDebitorTo == 0)
					{
						// Default KREDSTART ist 0
						return true;
					}
					else if (tbchsKredBis.Text.Length != nDefaultSKTOLEN ||
						tbchsKredVon.Text.Length != nDefaultSKTOLEN ||
						tbchsDebBis.Text.Length != nDefaultSKTOLEN ||
						tbchsDebVon.Text.Length != nDefaultSKTOLEN)
					{
						// Under DATEV every one of the four boxes must have exactly the required
						// number of characters, so with length 4 a value like "10000" passes and
						// "1000" fails.
						MessageBox.Show(String.Format("Die Werte im Debitorenkreis/Kreditorenkreis dürfen nur im {0}-{1} Bereich liegen", nDefaultSKTOLEN, "stelligen"), "Debitorkreis/Kreditorkreis",
														MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						DialogResult = DialogResult.None;
						return false;
					}
				}
				else
				{
					// Only DATEV UO without the account number extension (VALLERA) limits the length
					// to 9.
					if (!_SystemContext.Data.VALLERA && _SystemContext.Data.Fibu == FIBU.FIBU_DATEV_UO && nDefaultSKTOLEN > 9)
					{
						// Only DATEV UO without the extension is limited here, and it returns
						// before the range limits are changed.
						MessageBox.Show("Bei nicht aktivierter Kontonummernerweiterung darf die Sachkontonummernlänge 9 Stellen nicht überschreiten.\n\nDie Kontonummernerweiterung können Sie gegebenenfalls im MandantenManager unter dem Menüpunkt Einstellungen aktivieren.", "Debitorkreis/Kreditorkreis",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
						DialogResult = DialogResult.None;
						return false;
					}

					// For systems other than DATEV the ranges may be as long as the length itself,
					// so a length of 9 allows up to 9 digits.
					SetMaxLengthDebiKrediKreise(nDefaultSKTOLEN);

					if (nKreditFrom == 0 && nKreditTo == 0 && nDebitorFrom == 0 && nDebitorTo == 0)
					{
						// Default KREDSTART ist 0
						return true;
					}
					// Shorter values pass; only values longer than the allowed length trigger the
					// prompt.
					if (tbchsKredBis.Text.Length > nDefaultSKTOLEN ||
						tbchsKredVon.Text.Length > nDefaultSKTOLEN ||
						tbchsDebBis.Text.Length > nDefaultSKTOLEN ||
						tbchsDebVon.Text.Length > nDefaultSKTOLEN)
					{
						DialogResult dlgResult = MessageBox.Show("Die Werte im Debitorenkreis/Kreditorenkreis liegen nicht in dem Wertebereich der eingestellten Sachkontonummernlänge.\n\nDie Werte müssen neu definiert werden?", "Debitorkreis/Kreditorkreis",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						// Choosing OK sets all four boxes to 0 and then carries on to the final
						// return true. Cancel puts back the stored length and returns false.
						if (dlgResult == DialogResult.OK)
						{
							tbchsKredBis.Text = "0";
							tbchsKredVon.Text = "0";
							tbchsDebBis.Text = "0";
							tbchsDebVon.Text = "0";
							DialogResult = DialogResult.None;
						}
						else
						{
							tbchsSachkontoNrLength.Text = _info.SKTOLEN.ToString();
							DialogResult = DialogResult.None;
							return false;
						}
					}
					else
					{
						tbchsKredBis.MaxLength = nDefaultSKTOLEN;
						tbchsKredVon.MaxLength = nDefaultSKTOLEN;
						tbchsDebBis.MaxLength = nDefaultSKTOLEN;
						tbchsDebVon.MaxLength = nDefaultSKTOLEN;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Gives all four range boxes the same typing limit.
		/// </summary>
		private void SetMaxLengthDebiKrediKreise(int nSKTOLEN)
		{
			tbchsKredBis.MaxLength = nSKTOLEN;
			tbchsKredVon.MaxLength = nSKTOLEN;
			tbchsDebBis.MaxLength = nSKTOLEN;
			tbchsDebVon.MaxLength = nSKTOLEN;
		}
		/// <summary>
		/// Shows or hides the tab control and grows or shrinks the form by the tab control's height
		/// (342). The tab control sits below the form's initial client area, which is why it needs
		/// this resize.
		/// </summary>
		private void chbAdvanced_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!chbAdvanced.Checked)
			{
				tcMandantenData.Visible=false;
				this.Size=new Size(this.Size.Width, this.Size.Height-tcMandantenData.Size.Height);
				this.Update();
			}
			else
			{
				tcMandantenData.Visible=true;
                if (m_flagAddMode)
                {
                    // A new record has no till data yet, so the Kasse tab is removed.
                    if (tcMandantenData.Controls.Contains(tabKASSE))
                        tcMandantenData.Controls.Remove(tabKASSE);
                }
                else
                {
                    if (!tcMandantenData.Controls.Contains(tabKASSE))
                        tcMandantenData.Controls.Add(tabKASSE);
                    else
                    {
                        // If the tab is already present, it is removed for every system except
                        // DATEV.
                        if( _SystemContext.Data.Fibu != FIBU.FIBU_DATEV ) //DATEV UO kommt auch ins Datev Verzeichnis
							tcMandantenData.Controls.Remove(tabKASSE);
                    }

                    // The till control is created and added to the tab only once; later expansions
                    // reuse it.
                    if (!tabKASSE.Controls.ContainsKey("ctrlMandKasse1"))
                    {
                        ctrlMandKasse1 = new Dralalio.Controls.CtrlMandKasse();
                        ctrlMandKasse1.Dock = DockStyle.Fill;
                        tabKASSE.Controls.Add(ctrlMandKasse1);

                        // 
                        // tabKASSE
                        // 
                        this.tabKASSE.Location = new System.Drawing.Point(4, 22);
                        this.tabKASSE.Name = "tabKASSE";
                        this.tabKASSE.Padding = new System.Windows.Forms.Padding(3);
                        this.tabKASSE.Size = new System.Drawing.Size(286, 261);
                        this.tabKASSE.TabIndex = 5;
                        this.tabKASSE.Text = "Kasse";
                        this.tabKASSE.UseVisualStyleBackColor = true;
                    }

                    // Convert.ToInt32 turns the Kanzlei flag into 1 or 0. In edit mode the number
                    // box holds the stored number, filled by setFields and locked, so the text
                    // converts.
                    ctrlMandKasse1.LoadCtrl(_SystemContext, System.Convert.ToInt32(chbKanslei.Checked), System.Convert.ToInt32(tbchsMandantenNr.Text), 0);
                }

				// Expanding adds the same height that collapsing removed, so the form's size goes
				// back and forth between the two states.
				this.Size=new Size(this.Size.Width, this.Size.Height+tcMandantenData.Size.Height);
				this.Update();
			}
		}

		/// <summary>
		/// Runs when the form is first shown, after the constructor, so FibuState must be set by
		/// then.
		/// </summary>
		private void dlgMandEdit_Load(object sender, System.EventArgs e)
		{
			switch ( m_iFibuState )
			{
				// DATEV shows the alternative UO number, which btnOK_Click checks and setValues
				// stores.
				case (int)FIBU.FIBU_DATEV:
					lDTV_UO_Alternative_MandNumber.Visible = true;
					tbDTV_UO_Alternative_MandNumber.Visible = true;
					break;
				// DATANORM shows the start document number and the DSN button, and loads its
				// encrypted connection string.
				case (int)FIBU.FIBU_DATANORM:
					this.lSktLen.Text = "Sachkontolänge (Imp./Exp.):";
					lAnfBelegNr.Visible = true;
					tbchsAnfBelegNr.Visible = true;
					btnDSN.Visible=true;
					if( m_iFibuState == (int)FIBU.FIBU_DATANORM )
					{
						m_strDSNAdata = _info.DSN.ToString();
						string TEXTC = _info.PWD.ToString();
						if( !string.IsNullOrEmpty(TEXTC))
						{
							string TEXTD = bf.Decrypt(TEXTC);
							// The text holds the password, then ';', then the user id. "pw;uid"
							// gives both parts, while a text with no ';' gives only the password;
							// with more than two parts only the password is taken.
							string[] strTemp = TEXTD.Split(';');
							if( !strTemp.Equals(";") )
							{
								if( strTemp.Length >= 1 )
									if( strTemp[0].Length > 0 )
										m_strDSNAdataPwd = strTemp[0];
								if( strTemp.Length == 2 )
									if( strTemp[1].Length > 0 )
										m_strDSNAdataUId = strTemp[1];
							}
						}
					}
					break;
				case (int)FIBU.FIBU_DATEV_UO:
					break;
				// The Kanzlei box appears only for this system, and it can only be changed while
				// adding.
				case (int)FIBU.FIBU_CASH:
					this.chbKanslei.Visible=true;
					this.chbKanslei.Enabled= m_flagAddMode ? true : false;
					break;
			}
		}

      /// <summary>
      /// In add mode the FTP user box gets a hint while no client number is entered; once a number
      /// is typed, every tooltip of ttForFtpuser is removed.
      /// </summary>
      private void setFTPuserToolTip(bool bOnOff)
      {
         if (bOnOff)
         {
            string strToolTip = "Geben Sie Mandantennummer an um einen Eintrag rauszugenerieren";

            ttForFtpuser.SetToolTip(this.tbFTPUser, strToolTip);
         }
         else
         {
			 ttForFtpuser.RemoveAll ();
         }
      }

		/// <summary>
		/// Removes all spaces and upper-cases the text, so "de 123 456 789" becomes "DE123456789"
		/// before checkUStId validates it.
		/// </summary>
		private void tbUstID_Leave(object sender, System.EventArgs e)
		{
			if (!String.IsNullOrEmpty(tbUstID.Text))
			{
				string allowBlank = tbUstID.Text;
				if (!String.IsNullOrEmpty(allowBlank))
					tbUstID.Text = allowBlank.Replace(" ","").Trim().ToUpper();
			}
 
       }

		/// <summary>
		/// The tab page's Leave event fires when focus moves out of the page, which is when the VAT
		/// id gets checked.
		/// </summary>
		private void tabGeneral_Leave(object sender, System.EventArgs e)
		{
			checkUStId();
		}

		/// <summary>
		/// Both IBANs are checked in turn, and each may ask its own question.
		/// </summary>
		private void tabBankDetails_Leave(object sender, System.EventArgs e)
		{
			checkIBAN1();
			checkIBAN2();
		}

		/// <summary>
		/// When a global DSN is active, only a notice is shown. Otherwise DlgAdataDSN opens with
		/// this form as Owner.
		/// </summary>
		private void btnDSN_Click(object sender, System.EventArgs e)
		{
			if(_SystemContext.Data.AdataContext.GlobalDSN_IsActiv)
			{
				MessageBox.Show("Für diese Installation ist eine globale DSN unter Datei > Einstellungen > ADATA-Warehouse-DB Anbindung... eingerichtet.");
			}
			else
			{
				DlgAdataDSN dlg = new DlgAdataDSN();
				dlg.Owner = this;
				DialogResult dr = dlg.ShowDialog();
				if( dr == DialogResult.OK )
				{
				}
			}
		}

		/// <summary>
		/// In add mode, every change in the number box asks the database whether the number is
		/// free, and enables the DSN button only for a non-empty, unused number.
		/// </summary>
		private void tbchsMandantenNr_TextChanged(object sender, System.EventArgs e)
		{
			if( m_flagAddMode )
			{
				string strTemp = tbchsMandantenNr.Text;
				if( strTemp.Length != 0 && !mandNrExist() )
				{
					this.btnDSN.Enabled=true;
				}
				else
				{
					this.btnDSN.Enabled=false;
				}

				if( strTemp.Length != 0 )
				   setFTPuserToolTip(false);
				else
				   setFTPuserToolTip(true);
			}

		}

		/// <summary>
		/// While the mouse is over Abbrechen, tbchsMandantenNr_Leave is taken off the number box's
		/// Enter event; MouseLeave adds it back.
		/// </summary>
		private void btnCancel_MouseEnter( object sender, System.EventArgs e )
		{
			this.tbchsMandantenNr.Enter -= new System.EventHandler( this.tbchsMandantenNr_Leave );
		}

		private void btnCancel_MouseLeave( object sender, System.EventArgs e )
		{
			this.tbchsMandantenNr.Enter += new System.EventHandler( this.tbchsMandantenNr_Leave );
		}

		/// <summary>
		/// Preselects EXT_DMS under the public documents folder and creates it if it is missing. If
		/// that fails, the public documents folder itself is used.
		/// </summary>
		private void InitFolderBrowser()
		{
			// Lokaler Pfad
			DlgFolderBrowser.SelectedPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.CommonDocuments ), @"EXT_DMS" );
			try
			{
				if( !System.IO.Directory.Exists(DlgFolderBrowser.SelectedPath) )
					System.IO.Directory.CreateDirectory(DlgFolderBrowser.SelectedPath);
			}
			catch( Exception )
			{
				// Offizieller Programmdatenpfad
                DlgFolderBrowser.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			}
		}

		/// <summary>
		/// The chosen folder is copied into the export-folder box only when the user confirms with
		/// OK.
		/// </summary>
		private void btnDMSFolderBrowser_Click(object sender, System.EventArgs e)
		{
			InitFolderBrowser();

			DlgFolderBrowser.Description = "Wählen Sie einen Ordner für die Index-Dateien aus.";

			if( DlgFolderBrowser.ShowDialog() == DialogResult.OK )
			{
				tbDMSExportFolder.Text = DlgFolderBrowser.SelectedPath;
			}
		}

		private void ubtnDMSSerchApplication_Click(object sender, System.EventArgs e)
		{
			// The filter lists executables first, then batch files, then all files.
			openFileDialog1.Filter = "Anwendungen (*.exe)|*.exe|Windows-Batchdateien (*.bat)|*.bat|Alle Dateien (*.*)|*.*";

			if( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
				tbDMS_PostExecutingAppPath.Text = openFileDialog1.FileName;
			}
		}

		private void chkDMSAllowPostExecuting_CheckedChanged(object sender, EventArgs e)
		{
			DoEnablingPostExecuting();
		}

		private void chkUseExtDMS_CheckedChanged(object sender, EventArgs e)
		{
			DoEnablingUseExtDms();
		}

		/// <summary>
		/// Every DMS detail control follows the "use external DMS" box. The post-execution controls
		/// are then worked out again, because they also depend on the enabled state of their own
		/// check box.
		/// </summary>
		private void DoEnablingUseExtDms()
		{
			tbDMSExportFolder.Enabled = chkUseExtDMS.Checked;
			btnDMSFolderBrowser.Enabled = chkUseExtDMS.Checked;
			groupBox2.Enabled = chkUseExtDMS.Checked;
			gbOrigins.Enabled = chkUseExtDMS.Checked;
			chkXML_Only.Enabled = chkUseExtDMS.Checked;
			chkDMSAllowPostExecuting.Enabled = chkUseExtDMS.Checked;
			DoEnablingPostExecuting();
		}

		/// <summary>
		/// The program path is usable only when its check box is both checked and enabled, so
		/// switching off the external DMS also disables the path.
		/// </summary>
		private void DoEnablingPostExecuting()
		{
			if (chkDMSAllowPostExecuting.Checked && chkDMSAllowPostExecuting.Enabled)
			{
				ulAppFileVorPostExecuting.Enabled = true;
				tbDMS_PostExecutingAppPath.Enabled = true;
				btnDMSSerchApplication.Enabled = true;
			}
			else
			{
				ulAppFileVorPostExecuting.Enabled = false;
				tbDMS_PostExecutingAppPath.Enabled = false;
				btnDMSSerchApplication.Enabled = false;
			}
		}

		/// <summary>
		/// "Without documents" hides the output format and original-file groups.
		/// </summary>
		private void chkXML_Only_CheckedChanged(object sender, EventArgs e)
		{
			SetDocSettingVisibility(!chkXML_Only.Checked);
		}

		/// <summary>
		/// Hides or shows the two groups and moves the controls below them up or down by the
		/// groups' combined height, shrinking or growing gbDMS by the same amount. The moves
		/// balance only because CheckedChanged fires once per real change.
		/// </summary>
		private void SetDocSettingVisibility(bool bValue)
		{
			this.groupBox2.Visible = bValue;
			this.gbOrigins.Visible = bValue;

			// With the designer sizes and the default margin of 3, this comes to 64+3+39+3+3 = 112
			// pixels.
			int iHeight = this.groupBox2.Size.Height + this.groupBox2.Margin.Top
						+ this.gbOrigins.Size.Height + this.gbOrigins.Margin.Top
						+ 3; //Padding
			// Showing turns the offset negative, so subtracting it moves the controls down 112 and
			// grows the group; hiding moves them up by the same amount.
			int iPMSign = bValue ? -1 : 1;

			iHeight = iHeight * iPMSign;

			this.chkDMSAllowPostExecuting.Location = new System.Drawing.Point(chkDMSAllowPostExecuting.Location.X, chkDMSAllowPostExecuting.Location.Y - iHeight);
			this.ulAppFileVorPostExecuting.Location = new System.Drawing.Point(ulAppFileVorPostExecuting.Location.X, ulAppFileVorPostExecuting.Location.Y - iHeight);
			this.tbDMS_PostExecutingAppPath.Location = new System.Drawing.Point(tbDMS_PostExecutingAppPath.Location.X, tbDMS_PostExecutingAppPath.Location.Y - iHeight);
			this.btnDMSSerchApplication.Location = new System.Drawing.Point(btnDMSSerchApplication.Location.X, btnDMSSerchApplication.Location.Y - iHeight);
			this.gbDMS.Size = new System.Drawing.Size(gbDMS.Size.Width, gbDMS.Size.Height - iHeight);
		}

		/// <summary>
		/// Without the override, the whole DMS group is read-only.
		/// </summary>
		private void chkDMSAllow2Overwrite_CheckedChanged(object sender, EventArgs e)
		{
			gbDMS.Enabled = chkDMSAllow2Overwrite.Checked;
		}

		private void tbchsSachkontoNrLength_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Writes each key and the current text to the console.
		/// </summary>
		private void tbchsSachkontoNrLength_KeyPress(object sender, KeyPressEventArgs e)
		{
			Console.WriteLine("== > KeyPressEventArgs: " + e.KeyChar);
			Console.WriteLine("== > Value: " + tbchsSachkontoNrLength.Text);
		}

		private void tbchsSachkontoNrLength_KeyUp(object sender, KeyEventArgs e)
		{
			Console.WriteLine("KeyUp  ==> Value: " + tbchsSachkontoNrLength.Text);
		}

        private void txtWiaDok_TextChanged(object sender, EventArgs e)
        {

        }

        private void lTel1_Click(object sender, EventArgs e)
        {

        }

        private void cmbLKZ_ValueChanged(object sender, EventArgs e)
        {

        }

        private void tbTel1_TextChanged(object sender, EventArgs e)
        {

        }
		private void cbKrediIsLief_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void btnFibuKonten_Click(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Kasse: Mandanten- und Anwendereinstellungen Laden.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="sPropertyName"></param>
        /// <returns></returns>
        private string LoadSysMandPref(int nMandNr, int nKanzlei, string sPropertyName, System.Data.Odbc.OdbcConnection con)
        {
            // Returns WERT from the first matching row, or null when no row matches. Any exception
            // is caught, and null is returned then too.
            String value = null;
            try
            {
                if (!(con.State == System.Data.ConnectionState.Open))
                    con.Open();

                String query = @"SELECT  WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;";
                System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand(query, con);
                // The client number is bound as a string, in the order of the ? marks: client,
                // Kanzlei, key.
                command.Parameters.AddWithValue("", nMandNr.ToString());
                command.Parameters.AddWithValue("", nKanzlei);
                command.Parameters.AddWithValue("", sPropertyName ?? string.Empty);
                using (System.Data.Odbc.OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        value = reader["WERT"].ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Kein Eintrag vorhanden, ignorieren.
            }
            return value;
        }

        /// <summary>
        /// Replaces a setting by deleting any existing row for client, Kanzlei and key, then
        /// inserting the new value. The two statements run one after the other on the same command,
        /// and the connection is opened first if needed.
        /// </summary>
        private void SaveSysMandPref(int nMandNr, int nKanzlei, string sPropertyName, string sValue, System.Data.Odbc.OdbcConnection con)
        {
            if (!(con.State == System.Data.ConnectionState.Open))
                con.Open();
            //alten Eintrag löschen, falls einer existiert
            string sql = @"DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI = ? AND SCHLUESSEL = ?;";
            using (System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand(sql, con))
            {
                command.Parameters.AddWithValue("", nMandNr.ToString());
                command.Parameters.AddWithValue("", nKanzlei);
                command.Parameters.AddWithValue("", sPropertyName ?? string.Empty);
                command.ExecuteNonQuery(); //alten Eintrag löschen

                // The parameters are cleared so the INSERT can bind its own four values, in the
                // order of its column list.
                command.Parameters.Clear();
                command.CommandText = @"INSERT INTO SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT, KANZLEI) VALUES (?,?,?,?);";
                command.Parameters.AddWithValue("", nMandNr);
                command.Parameters.AddWithValue("", sPropertyName);
                command.Parameters.AddWithValue("", sValue);
                command.Parameters.AddWithValue("", nKanzlei);

                command.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Releases the designer components; the base form then disposes its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds all controls. The tab control starts hidden and sits below the initial client
		/// area, and only chbAdvanced_CheckedChanged makes it visible by enlarging the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbl_mandNr = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.lBeschr = new System.Windows.Forms.Label();
			this.lSktLen = new System.Windows.Forms.Label();
			this.lDebKreis = new System.Windows.Forms.Label();
			this.lKredKreis = new System.Windows.Forms.Label();
			this.lDebKrVon = new System.Windows.Forms.Label();
			this.lDebKrBis = new System.Windows.Forms.Label();
			this.lKredKrBis = new System.Windows.Forms.Label();
			this.lKredKrVon = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.tcMandantenData = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.lDTV_UO_Alternative_MandNumber = new System.Windows.Forms.Label();
			this.tbDTV_UO_Alternative_MandNumber = new System.Windows.Forms.TextBox();
			this.cbKrediIsLief = new System.Windows.Forms.CheckBox();
			this.lUstID = new System.Windows.Forms.Label();
			this.tbUstID = new System.Windows.Forms.TextBox();
			this.tbchsStrNr = new MandMan.CTextBoxCharSensetiv();
			this.lSteuNr = new System.Windows.Forms.Label();
			this.tabAdresse = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
            this.cmbLKZ = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lEmail = new System.Windows.Forms.Label();
			this.lFax = new System.Windows.Forms.Label();
			this.lTel2 = new System.Windows.Forms.Label();
			this.lTel1 = new System.Windows.Forms.Label();
			this.tbEmail = new System.Windows.Forms.TextBox();
			this.tbFax = new System.Windows.Forms.TextBox();
			this.tbTel2 = new System.Windows.Forms.TextBox();
			this.tbTel1 = new System.Windows.Forms.TextBox();
			this.lPostfach = new System.Windows.Forms.Label();
			this.tbPostfach = new System.Windows.Forms.TextBox();
			this.lOrt = new System.Windows.Forms.Label();
			this.tbOrt = new System.Windows.Forms.TextBox();
			this.lPLZ = new System.Windows.Forms.Label();
			this.lStreet = new System.Windows.Forms.Label();
			this.tbStrasse = new System.Windows.Forms.TextBox();
			this.lFirma = new System.Windows.Forms.Label();
			this.tbFirma = new System.Windows.Forms.TextBox();
			this.tbchsPLZ = new System.Windows.Forms.TextBox();
			this.tabBankDetails = new System.Windows.Forms.TabPage();
			this.lIBAN2 = new System.Windows.Forms.Label();
			this.tbIBAN2 = new System.Windows.Forms.TextBox();
			this.lKonto2 = new System.Windows.Forms.Label();
			this.lBLZ2 = new System.Windows.Forms.Label();
			this.lIBAN1 = new System.Windows.Forms.Label();
			this.tbIBAN1 = new System.Windows.Forms.TextBox();
			this.lKonto1 = new System.Windows.Forms.Label();
			this.lBLZ1 = new System.Windows.Forms.Label();
			this.tbchsKonto2 = new MandMan.CTextBoxCharSensetiv();
			this.tbchsBLZ2 = new MandMan.CTextBoxCharSensetiv();
			this.tbchsKonto1 = new MandMan.CTextBoxCharSensetiv();
			this.tbchsBLZ1 = new MandMan.CTextBoxCharSensetiv();
			this.tabFTP = new System.Windows.Forms.TabPage();
			this.btnFTPTest = new System.Windows.Forms.Button();
			this.lFTPpwd = new System.Windows.Forms.Label();
			this.lFTPUser = new System.Windows.Forms.Label();
			this.lFTPServ = new System.Windows.Forms.Label();
			this.tbFTPpwd = new System.Windows.Forms.TextBox();
			this.tbFTPUser = new System.Windows.Forms.TextBox();
			this.tbFTPServ = new System.Windows.Forms.TextBox();
			this.tpDMSExport = new System.Windows.Forms.TabPage();
			this.chkDMSAllow2Overwrite = new System.Windows.Forms.CheckBox();
			this.gbDMS = new System.Windows.Forms.GroupBox();
			this.chkXML_Only = new System.Windows.Forms.CheckBox();
			this.gbOrigins = new System.Windows.Forms.GroupBox();
			this.cbxWithOrigins = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkAnnoBranding = new UltraCheckEditor();
			this.rbPDF = new System.Windows.Forms.RadioButton();
			this.rbMulti_TIFF = new System.Windows.Forms.RadioButton();
			this.rbDefault = new System.Windows.Forms.RadioButton();
			this.btnDMSSerchApplication = new System.Windows.Forms.Button();
			this.chkUseExtDMS = new System.Windows.Forms.CheckBox();
			this.btnDMSFolderBrowser = new System.Windows.Forms.Button();
			this.tbDMS_PostExecutingAppPath = new System.Windows.Forms.TextBox();
			this.tbDMSExportFolder = new System.Windows.Forms.TextBox();
			this.chkDMSAllowPostExecuting = new System.Windows.Forms.CheckBox();
			this.ulAppFileVorPostExecuting = new System.Windows.Forms.Label();
			this.lDmsPfad = new System.Windows.Forms.Label();
			this.tabKASSE = new System.Windows.Forms.TabPage();
			this.chbAdvanced = new System.Windows.Forms.CheckBox();
			this.btnDSN = new System.Windows.Forms.Button();
			this.chbKanslei = new System.Windows.Forms.CheckBox();
			this.DlgFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.lAnfBelegNr = new System.Windows.Forms.Label();
			this.tbchsAnfBelegNr = new MandMan.CTextBoxCharSensetiv();
			this.tbchsKredBis = new MandMan.CTextBoxCharSensetiv();
			this.tbchsKredVon = new MandMan.CTextBoxCharSensetiv();
			this.tbchsDebBis = new MandMan.CTextBoxCharSensetiv();
			this.tbchsDebVon = new MandMan.CTextBoxCharSensetiv();
			this.tbchsSachkontoNrLength = new MandMan.CTextBoxCharSensetiv();
			this.tbchsMandantenNr = new MandMan.CTextBoxCharSensetiv();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tcMandantenData.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabAdresse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLKZ)).BeginInit();
			this.tabBankDetails.SuspendLayout();
			this.tabFTP.SuspendLayout();
			this.tpDMSExport.SuspendLayout();
			this.gbDMS.SuspendLayout();
			this.gbOrigins.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkAnnoBranding)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_mandNr
			// 
			this.lbl_mandNr.AutoSize = true;
			this.lbl_mandNr.Location = new System.Drawing.Point(12, 5);
			this.lbl_mandNr.Name = "lbl_mandNr";
			this.lbl_mandNr.Size = new System.Drawing.Size(81, 13);
			this.lbl_mandNr.TabIndex = 0;
			this.lbl_mandNr.Text = "Mandanten-Nr.:";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(15, 61);
			this.tbDescription.MaxLength = 255;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(291, 20);
			this.tbDescription.TabIndex = 3;
			// 
			// lBeschr
			// 
			this.lBeschr.AutoSize = true;
			this.lBeschr.Location = new System.Drawing.Point(12, 45);
			this.lBeschr.Name = "lBeschr";
			this.lBeschr.Size = new System.Drawing.Size(75, 13);
			this.lBeschr.TabIndex = 2;
			this.lBeschr.Text = "Beschreibung:";
			// 
			// lSktLen
			// 
			this.lSktLen.AutoSize = true;
			this.lSktLen.Location = new System.Drawing.Point(12, 84);
			this.lSktLen.Name = "lSktLen";
			this.lSktLen.Size = new System.Drawing.Size(125, 13);
			this.lSktLen.TabIndex = 6;
			this.lSktLen.Text = "Sachkontonummerlänge:";
			// 
			// lDebKreis
			// 
			this.lDebKreis.AutoSize = true;
			this.lDebKreis.Location = new System.Drawing.Point(12, 132);
			this.lDebKreis.Name = "lDebKreis";
			this.lDebKreis.Size = new System.Drawing.Size(78, 13);
			this.lDebKreis.TabIndex = 12;
			this.lDebKreis.Text = "Debitorenkreis:";
			// 
			// lKredKreis
			// 
			this.lKredKreis.AutoSize = true;
			this.lKredKreis.Location = new System.Drawing.Point(12, 179);
			this.lKredKreis.Name = "lKredKreis";
			this.lKredKreis.Size = new System.Drawing.Size(80, 13);
			this.lKredKreis.TabIndex = 15;
			this.lKredKreis.Text = "Kreditorenkreis:";
			// 
			// lDebKrVon
			// 
			this.lDebKrVon.AutoSize = true;
			this.lDebKrVon.Location = new System.Drawing.Point(23, 152);
			this.lDebKrVon.Name = "lDebKrVon";
			this.lDebKrVon.Size = new System.Drawing.Size(26, 13);
			this.lDebKrVon.TabIndex = 13;
			this.lDebKrVon.Text = "Von";
			// 
			// lDebKrBis
			// 
			this.lDebKrBis.AutoSize = true;
			this.lDebKrBis.Location = new System.Drawing.Point(164, 154);
			this.lDebKrBis.Name = "lDebKrBis";
			this.lDebKrBis.Size = new System.Drawing.Size(21, 13);
			this.lDebKrBis.TabIndex = 14;
			this.lDebKrBis.Text = "Bis";
			// 
			// lKredKrBis
			// 
			this.lKredKrBis.AutoSize = true;
			this.lKredKrBis.Location = new System.Drawing.Point(164, 201);
			this.lKredKrBis.Name = "lKredKrBis";
			this.lKredKrBis.Size = new System.Drawing.Size(21, 13);
			this.lKredKrBis.TabIndex = 16;
			this.lKredKrBis.Text = "Bis";
			// 
			// lKredKrVon
			// 
			this.lKredKrVon.AutoSize = true;
			this.lKredKrVon.Location = new System.Drawing.Point(23, 199);
			this.lKredKrVon.Name = "lKredKrVon";
			this.lKredKrVon.Size = new System.Drawing.Size(26, 13);
			this.lKredKrVon.TabIndex = 16;
			this.lKredKrVon.Text = "Von";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(25, 253);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(122, 253);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.MouseEnter += new System.EventHandler( this.btnCancel_MouseEnter );
			this.btnCancel.MouseLeave += new System.EventHandler( this.btnCancel_MouseLeave );
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnHelp.Enabled = false;
			this.btnHelp.Location = new System.Drawing.Point(228, 253);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 20;
			this.btnHelp.Text = "Hilfe";
			this.btnHelp.UseVisualStyleBackColor = true;
			// 
			// tcMandantenData
			// 
			this.tcMandantenData.Controls.Add(this.tabGeneral);
			this.tcMandantenData.Controls.Add(this.tabAdresse);
			this.tcMandantenData.Controls.Add(this.tabBankDetails);
			this.tcMandantenData.Controls.Add(this.tabFTP);
			this.tcMandantenData.Controls.Add(this.tpDMSExport);
            this.tcMandantenData.Controls.Add(this.tabKASSE);
			this.tcMandantenData.Location = new System.Drawing.Point(12, 249);
			this.tcMandantenData.Name = "tcMandantenData";
			this.tcMandantenData.SelectedIndex = 0;
			this.tcMandantenData.Size = new System.Drawing.Size(294, 342);
			this.tcMandantenData.TabIndex = 17;
			this.tcMandantenData.Visible = false;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.lDTV_UO_Alternative_MandNumber);
			this.tabGeneral.Controls.Add(this.tbDTV_UO_Alternative_MandNumber);
			this.tabGeneral.Controls.Add(this.cbKrediIsLief);
			this.tabGeneral.Controls.Add(this.lUstID);
			this.tabGeneral.Controls.Add(this.tbUstID);
			this.tabGeneral.Controls.Add(this.tbchsStrNr);
			this.tabGeneral.Controls.Add(this.lSteuNr);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabGeneral.Size = new System.Drawing.Size(286, 316);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "Allgemein";
			this.tabGeneral.UseVisualStyleBackColor = true;
			this.tabGeneral.Leave += new System.EventHandler(this.tabGeneral_Leave);
			// 
			// lDTV_UO_Alternative_MandNumber
			// 
			this.lDTV_UO_Alternative_MandNumber.AutoSize = true;
			this.lDTV_UO_Alternative_MandNumber.Location = new System.Drawing.Point(6, 99);
			this.lDTV_UO_Alternative_MandNumber.Name = "lDTV_UO_Alternative_MandNumber";
			this.lDTV_UO_Alternative_MandNumber.Size = new System.Drawing.Size(76, 13);
			this.lDTV_UO_Alternative_MandNumber.TabIndex = 24;
			this.lDTV_UO_Alternative_MandNumber.Text = "UO Mand.-Nr.:";
			this.toolTip1.SetToolTip(this.lDTV_UO_Alternative_MandNumber, "DATEV Unternehmen online abweichende Mandantennummer");
			this.lDTV_UO_Alternative_MandNumber.Visible = false;
			// 
			// tbDTV_UO_Alternative_MandNumber
			// 
			this.tbDTV_UO_Alternative_MandNumber.Location = new System.Drawing.Point(88, 96);
			this.tbDTV_UO_Alternative_MandNumber.MaxLength = 63;
			this.tbDTV_UO_Alternative_MandNumber.Name = "tbDTV_UO_Alternative_MandNumber";
			this.tbDTV_UO_Alternative_MandNumber.Size = new System.Drawing.Size(183, 20);
			this.tbDTV_UO_Alternative_MandNumber.TabIndex = 23;
			this.toolTip1.SetToolTip(this.tbDTV_UO_Alternative_MandNumber, "DATEV Unternehmen online abweichende Mandantennummer");
			this.tbDTV_UO_Alternative_MandNumber.Visible = false;
			// 
			// cbKrediIsLief
			// 
			this.cbKrediIsLief.AutoSize = true;
			this.cbKrediIsLief.Location = new System.Drawing.Point(10, 73);
			this.cbKrediIsLief.Name = "cbKrediIsLief";
			this.cbKrediIsLief.Size = new System.Drawing.Size(127, 17);
			this.cbKrediIsLief.TabIndex = 22;
			this.cbKrediIsLief.Text = "Kreditornr. ist Lief.-Nr.";
			this.cbKrediIsLief.UseVisualStyleBackColor = true;
			this.cbKrediIsLief.CheckedChanged += new System.EventHandler(this.cbKrediIsLief_CheckedChanged);
			// 
			// lUstID
			// 
			this.lUstID.AutoSize = true;
			this.lUstID.Location = new System.Drawing.Point(6, 50);
			this.lUstID.Name = "lUstID";
			this.lUstID.Size = new System.Drawing.Size(40, 13);
			this.lUstID.TabIndex = 4;
			this.lUstID.Text = "USt-Id:";
			// 
			// tbUstID
			// 
			this.tbUstID.Location = new System.Drawing.Point(62, 47);
			this.tbUstID.MaxLength = 63;
			this.tbUstID.Name = "tbUstID";
			this.tbUstID.Size = new System.Drawing.Size(209, 20);
			this.tbUstID.TabIndex = 3;
			this.tbUstID.Leave += new System.EventHandler(this.tbUstID_Leave);
			// 
			// tbchsStrNr
			// 
			this.tbchsStrNr.Location = new System.Drawing.Point(62, 21);
			this.tbchsStrNr.MaxLength = 63;
			this.tbchsStrNr.Name = "tbchsStrNr";
			this.tbchsStrNr.Size = new System.Drawing.Size(209, 20);
			this.tbchsStrNr.TabIndex = 2;
			// 
			// lSteuNr
			// 
			this.lSteuNr.AutoSize = true;
			this.lSteuNr.Location = new System.Drawing.Point(4, 24);
			this.lSteuNr.Name = "lSteuNr";
			this.lSteuNr.Size = new System.Drawing.Size(40, 13);
			this.lSteuNr.TabIndex = 1;
			this.lSteuNr.Text = "St.-Nr.:";
			// 
			// tabAdresse
			// 
			this.tabAdresse.Controls.Add(this.label1);
            this.tabAdresse.Controls.Add(this.cmbLKZ);
			this.tabAdresse.Controls.Add(this.lEmail);
			this.tabAdresse.Controls.Add(this.lFax);
			this.tabAdresse.Controls.Add(this.lTel2);
			this.tabAdresse.Controls.Add(this.lTel1);
			this.tabAdresse.Controls.Add(this.tbEmail);
			this.tabAdresse.Controls.Add(this.tbFax);
			this.tabAdresse.Controls.Add(this.tbTel2);
			this.tabAdresse.Controls.Add(this.tbTel1);
			this.tabAdresse.Controls.Add(this.lPostfach);
			this.tabAdresse.Controls.Add(this.tbPostfach);
			this.tabAdresse.Controls.Add(this.lOrt);
			this.tabAdresse.Controls.Add(this.tbOrt);
			this.tabAdresse.Controls.Add(this.lPLZ);
			this.tabAdresse.Controls.Add(this.lStreet);
			this.tabAdresse.Controls.Add(this.tbStrasse);
			this.tabAdresse.Controls.Add(this.lFirma);
			this.tabAdresse.Controls.Add(this.tbFirma);
			this.tabAdresse.Controls.Add(this.tbchsPLZ);
			this.tabAdresse.Location = new System.Drawing.Point(4, 22);
			this.tabAdresse.Name = "tabAdresse";
			this.tabAdresse.Padding = new System.Windows.Forms.Padding(3);
			this.tabAdresse.Size = new System.Drawing.Size(286, 316);
			this.tabAdresse.TabIndex = 1;
			this.tabAdresse.Text = "Adresse";
			this.tabAdresse.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 25;
			this.label1.Text = "LKZ:";
			// 
			// cmbLKZ
			// 
			this.cmbLKZ.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbLKZ.Location = new System.Drawing.Point(62, 47);
            this.cmbLKZ.Name = "cmbLKZ";
			this.cmbLKZ.Size = new System.Drawing.Size(218, 21);
			this.cmbLKZ.TabIndex = 24;
			// 
			// lEmail
			// 
			this.lEmail.AutoSize = true;
			this.lEmail.Location = new System.Drawing.Point(7, 259);
			this.lEmail.Name = "lEmail";
			this.lEmail.Size = new System.Drawing.Size(39, 13);
			this.lEmail.TabIndex = 17;
			this.lEmail.Text = "E-Mail:";
			// 
			// lFax
			// 
			this.lFax.AutoSize = true;
			this.lFax.Location = new System.Drawing.Point(7, 233);
			this.lFax.Name = "lFax";
			this.lFax.Size = new System.Drawing.Size(27, 13);
			this.lFax.TabIndex = 16;
			this.lFax.Text = "Fax:";
			// 
			// lTel2
			// 
			this.lTel2.AutoSize = true;
			this.lTel2.Location = new System.Drawing.Point(7, 207);
			this.lTel2.Name = "lTel2";
			this.lTel2.Size = new System.Drawing.Size(31, 13);
			this.lTel2.TabIndex = 15;
			this.lTel2.Text = "Tel2:";
			// 
			// lTel1
			// 
			this.lTel1.AutoSize = true;
			this.lTel1.Location = new System.Drawing.Point(7, 181);
			this.lTel1.Name = "lTel1";
			this.lTel1.Size = new System.Drawing.Size(31, 13);
			this.lTel1.TabIndex = 14;
			this.lTel1.Text = "Tel1:";
			this.lTel1.Click += new System.EventHandler(this.lTel1_Click);
			// 
			// tbEmail
			// 
			this.tbEmail.Location = new System.Drawing.Point(62, 256);
			this.tbEmail.MaxLength = 254;
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(218, 20);
			this.tbEmail.TabIndex = 13;
			// 
			// tbFax
			// 
			this.tbFax.Location = new System.Drawing.Point(62, 230);
			this.tbFax.MaxLength = 254;
			this.tbFax.Name = "tbFax";
			this.tbFax.Size = new System.Drawing.Size(218, 20);
			this.tbFax.TabIndex = 12;
			// 
			// tbTel2
			// 
			this.tbTel2.Location = new System.Drawing.Point(62, 204);
			this.tbTel2.MaxLength = 254;
			this.tbTel2.Name = "tbTel2";
			this.tbTel2.Size = new System.Drawing.Size(218, 20);
			this.tbTel2.TabIndex = 11;
			// 
			// tbTel1
			// 
			this.tbTel1.Location = new System.Drawing.Point(62, 178);
			this.tbTel1.MaxLength = 254;
			this.tbTel1.Name = "tbTel1";
			this.tbTel1.Size = new System.Drawing.Size(218, 20);
			this.tbTel1.TabIndex = 10;
			this.tbTel1.TextChanged += new System.EventHandler(this.tbTel1_TextChanged);
			// 
			// lPostfach
			// 
			this.lPostfach.AutoSize = true;
			this.lPostfach.Location = new System.Drawing.Point(7, 155);
			this.lPostfach.Name = "lPostfach";
			this.lPostfach.Size = new System.Drawing.Size(52, 13);
			this.lPostfach.TabIndex = 9;
			this.lPostfach.Text = "Postfach:";
			// 
			// tbPostfach
			// 
			this.tbPostfach.Location = new System.Drawing.Point(62, 152);
			this.tbPostfach.MaxLength = 63;
			this.tbPostfach.Name = "tbPostfach";
			this.tbPostfach.Size = new System.Drawing.Size(218, 20);
			this.tbPostfach.TabIndex = 8;
			// 
			// lOrt
			// 
			this.lOrt.AutoSize = true;
			this.lOrt.Location = new System.Drawing.Point(6, 129);
			this.lOrt.Name = "lOrt";
			this.lOrt.Size = new System.Drawing.Size(24, 13);
			this.lOrt.TabIndex = 7;
			this.lOrt.Text = "Ort:";
			// 
			// tbOrt
			// 
			this.tbOrt.Location = new System.Drawing.Point(62, 126);
			this.tbOrt.MaxLength = 63;
			this.tbOrt.Name = "tbOrt";
			this.tbOrt.Size = new System.Drawing.Size(218, 20);
			this.tbOrt.TabIndex = 6;
			// 
			// lPLZ
			// 
			this.lPLZ.AutoSize = true;
			this.lPLZ.Location = new System.Drawing.Point(7, 103);
			this.lPLZ.Name = "lPLZ";
			this.lPLZ.Size = new System.Drawing.Size(30, 13);
			this.lPLZ.TabIndex = 5;
			this.lPLZ.Text = "PLZ:";
			// 
			// lStreet
			// 
			this.lStreet.AutoSize = true;
			this.lStreet.Location = new System.Drawing.Point(7, 77);
			this.lStreet.Name = "lStreet";
			this.lStreet.Size = new System.Drawing.Size(41, 13);
			this.lStreet.TabIndex = 3;
			this.lStreet.Text = "Straße:";
			// 
			// tbStrasse
			// 
			this.tbStrasse.Location = new System.Drawing.Point(62, 74);
			this.tbStrasse.MaxLength = 63;
			this.tbStrasse.Name = "tbStrasse";
			this.tbStrasse.Size = new System.Drawing.Size(218, 20);
			this.tbStrasse.TabIndex = 2;
			// 
			// lFirma
			// 
			this.lFirma.AutoSize = true;
			this.lFirma.Location = new System.Drawing.Point(6, 24);
			this.lFirma.Name = "lFirma";
			this.lFirma.Size = new System.Drawing.Size(35, 13);
			this.lFirma.TabIndex = 1;
			this.lFirma.Text = "Firma:";
			// 
			// tbFirma
			// 
			this.tbFirma.Location = new System.Drawing.Point(62, 21);
			this.tbFirma.MaxLength = 254;
			this.tbFirma.Name = "tbFirma";
			this.tbFirma.Size = new System.Drawing.Size(218, 20);
			this.tbFirma.TabIndex = 0;
			// 
			// tbchsPLZ
			// 
			this.tbchsPLZ.Location = new System.Drawing.Point(62, 100);
			this.tbchsPLZ.MaxLength = 13;
			this.tbchsPLZ.Name = "tbchsPLZ";
			this.tbchsPLZ.Size = new System.Drawing.Size(218, 20);
			this.tbchsPLZ.TabIndex = 4;
			// 
			// tabBankDetails
			// 
			this.tabBankDetails.Controls.Add(this.lIBAN2);
			this.tabBankDetails.Controls.Add(this.tbIBAN2);
			this.tabBankDetails.Controls.Add(this.lKonto2);
			this.tabBankDetails.Controls.Add(this.lBLZ2);
			this.tabBankDetails.Controls.Add(this.lIBAN1);
			this.tabBankDetails.Controls.Add(this.tbIBAN1);
			this.tabBankDetails.Controls.Add(this.lKonto1);
			this.tabBankDetails.Controls.Add(this.lBLZ1);
			this.tabBankDetails.Controls.Add(this.tbchsKonto2);
			this.tabBankDetails.Controls.Add(this.tbchsBLZ2);
			this.tabBankDetails.Controls.Add(this.tbchsKonto1);
			this.tabBankDetails.Controls.Add(this.tbchsBLZ1);
			this.tabBankDetails.Location = new System.Drawing.Point(4, 22);
			this.tabBankDetails.Name = "tabBankDetails";
			this.tabBankDetails.Padding = new System.Windows.Forms.Padding(3);
			this.tabBankDetails.Size = new System.Drawing.Size(286, 316);
			this.tabBankDetails.TabIndex = 2;
			this.tabBankDetails.Text = "Bankdaten";
			this.tabBankDetails.UseVisualStyleBackColor = true;
			this.tabBankDetails.Leave += new System.EventHandler(this.tabBankDetails_Leave);
			// 
			// lIBAN2
			// 
			this.lIBAN2.AutoSize = true;
			this.lIBAN2.Location = new System.Drawing.Point(6, 156);
			this.lIBAN2.Name = "lIBAN2";
			this.lIBAN2.Size = new System.Drawing.Size(41, 13);
			this.lIBAN2.TabIndex = 16;
			this.lIBAN2.Text = "IBAN2:";
			// 
			// tbIBAN2
			// 
			this.tbIBAN2.Location = new System.Drawing.Point(62, 153);
			this.tbIBAN2.Name = "tbIBAN2";
			this.tbIBAN2.Size = new System.Drawing.Size(218, 20);
			this.tbIBAN2.TabIndex = 15;
			// 
			// lKonto2
			// 
			this.lKonto2.AutoSize = true;
			this.lKonto2.Location = new System.Drawing.Point(6, 130);
			this.lKonto2.Name = "lKonto2";
			this.lKonto2.Size = new System.Drawing.Size(44, 13);
			this.lKonto2.TabIndex = 14;
			this.lKonto2.Text = "Konto2:";
			// 
			// lBLZ2
			// 
			this.lBLZ2.AutoSize = true;
			this.lBLZ2.Location = new System.Drawing.Point(6, 104);
			this.lBLZ2.Name = "lBLZ2";
			this.lBLZ2.Size = new System.Drawing.Size(36, 13);
			this.lBLZ2.TabIndex = 12;
			this.lBLZ2.Text = "BLZ2:";
			// 
			// lIBAN1
			// 
			this.lIBAN1.AutoSize = true;
			this.lIBAN1.Location = new System.Drawing.Point(6, 76);
			this.lIBAN1.Name = "lIBAN1";
			this.lIBAN1.Size = new System.Drawing.Size(41, 13);
			this.lIBAN1.TabIndex = 10;
			this.lIBAN1.Text = "IBAN1:";
			// 
			// tbIBAN1
			// 
			this.tbIBAN1.Location = new System.Drawing.Point(62, 73);
			this.tbIBAN1.Name = "tbIBAN1";
			this.tbIBAN1.Size = new System.Drawing.Size(218, 20);
			this.tbIBAN1.TabIndex = 9;
			// 
			// lKonto1
			// 
			this.lKonto1.AutoSize = true;
			this.lKonto1.Location = new System.Drawing.Point(6, 50);
			this.lKonto1.Name = "lKonto1";
			this.lKonto1.Size = new System.Drawing.Size(44, 13);
			this.lKonto1.TabIndex = 8;
			this.lKonto1.Text = "Konto1:";
			// 
			// lBLZ1
			// 
			this.lBLZ1.AutoSize = true;
			this.lBLZ1.Location = new System.Drawing.Point(6, 24);
			this.lBLZ1.Name = "lBLZ1";
			this.lBLZ1.Size = new System.Drawing.Size(36, 13);
			this.lBLZ1.TabIndex = 6;
			this.lBLZ1.Text = "BLZ1:";
			// 
			// tbchsKonto2
			// 
			this.tbchsKonto2.Location = new System.Drawing.Point(62, 127);
			this.tbchsKonto2.Name = "tbchsKonto2";
			this.tbchsKonto2.Size = new System.Drawing.Size(218, 20);
			this.tbchsKonto2.TabIndex = 13;
			// 
			// tbchsBLZ2
			// 
			this.tbchsBLZ2.Location = new System.Drawing.Point(62, 101);
			this.tbchsBLZ2.Name = "tbchsBLZ2";
			this.tbchsBLZ2.Size = new System.Drawing.Size(218, 20);
			this.tbchsBLZ2.TabIndex = 11;
			// 
			// tbchsKonto1
			// 
			this.tbchsKonto1.Location = new System.Drawing.Point(62, 47);
			this.tbchsKonto1.Name = "tbchsKonto1";
			this.tbchsKonto1.Size = new System.Drawing.Size(218, 20);
			this.tbchsKonto1.TabIndex = 7;
			// 
			// tbchsBLZ1
			// 
			this.tbchsBLZ1.Location = new System.Drawing.Point(62, 21);
			this.tbchsBLZ1.Name = "tbchsBLZ1";
			this.tbchsBLZ1.Size = new System.Drawing.Size(218, 20);
			this.tbchsBLZ1.TabIndex = 5;
			// 
			// tabFTP
			// 
			this.tabFTP.Controls.Add(this.btnFTPTest);
			this.tabFTP.Controls.Add(this.lFTPpwd);
			this.tabFTP.Controls.Add(this.lFTPUser);
			this.tabFTP.Controls.Add(this.lFTPServ);
			this.tabFTP.Controls.Add(this.tbFTPpwd);
			this.tabFTP.Controls.Add(this.tbFTPUser);
			this.tabFTP.Controls.Add(this.tbFTPServ);
			this.tabFTP.Location = new System.Drawing.Point(4, 22);
			this.tabFTP.Name = "tabFTP";
			this.tabFTP.Padding = new System.Windows.Forms.Padding(3);
			this.tabFTP.Size = new System.Drawing.Size(286, 316);
			this.tabFTP.TabIndex = 3;
			this.tabFTP.Text = "DocuCharger";
			this.tabFTP.UseVisualStyleBackColor = true;
			// 
			// btnFTPTest
			// 
			this.btnFTPTest.Location = new System.Drawing.Point(81, 187);
			this.btnFTPTest.Name = "btnFTPTest";
			this.btnFTPTest.Size = new System.Drawing.Size(122, 23);
			this.btnFTPTest.TabIndex = 6;
			this.btnFTPTest.Text = "Verbindungstest";
			this.btnFTPTest.UseVisualStyleBackColor = true;
			// 
			// lFTPpwd
			// 
			this.lFTPpwd.AutoSize = true;
			this.lFTPpwd.Location = new System.Drawing.Point(7, 76);
			this.lFTPpwd.Name = "lFTPpwd";
			this.lFTPpwd.Size = new System.Drawing.Size(53, 13);
			this.lFTPpwd.TabIndex = 5;
			this.lFTPpwd.Text = "Passwort:";
			// 
			// lFTPUser
			// 
			this.lFTPUser.AutoSize = true;
			this.lFTPUser.Location = new System.Drawing.Point(6, 50);
			this.lFTPUser.Name = "lFTPUser";
			this.lFTPUser.Size = new System.Drawing.Size(78, 13);
			this.lFTPUser.TabIndex = 4;
			this.lFTPUser.Text = "Benutzername:";
			// 
			// lFTPServ
			// 
			this.lFTPServ.AutoSize = true;
			this.lFTPServ.Location = new System.Drawing.Point(6, 25);
			this.lFTPServ.Name = "lFTPServ";
			this.lFTPServ.Size = new System.Drawing.Size(67, 13);
			this.lFTPServ.TabIndex = 3;
			this.lFTPServ.Text = "Servername:";
			// 
			// tbFTPpwd
			// 
			this.tbFTPpwd.Location = new System.Drawing.Point(90, 73);
			this.tbFTPpwd.MaxLength = 42;
			this.tbFTPpwd.Name = "tbFTPpwd";
			this.tbFTPpwd.PasswordChar = '*';
			this.tbFTPpwd.Size = new System.Drawing.Size(190, 20);
			this.tbFTPpwd.TabIndex = 2;
			// 
			// tbFTPUser
			// 
			this.tbFTPUser.Location = new System.Drawing.Point(90, 47);
			this.tbFTPUser.MaxLength = 14;
			this.tbFTPUser.Name = "tbFTPUser";
			this.tbFTPUser.Size = new System.Drawing.Size(190, 20);
			this.tbFTPUser.TabIndex = 1;
			// 
			// tbFTPServ
			// 
			this.tbFTPServ.Location = new System.Drawing.Point(90, 21);
			this.tbFTPServ.Name = "tbFTPServ";
			this.tbFTPServ.Size = new System.Drawing.Size(190, 20);
			this.tbFTPServ.TabIndex = 0;
			// 
			// tpDMSExport
			// 
			this.tpDMSExport.Controls.Add(this.chkDMSAllow2Overwrite);
			this.tpDMSExport.Controls.Add(this.gbDMS);
			this.tpDMSExport.Location = new System.Drawing.Point(4, 22);
			this.tpDMSExport.Name = "tpDMSExport";
			this.tpDMSExport.Padding = new System.Windows.Forms.Padding(3);
			this.tpDMSExport.Size = new System.Drawing.Size(286, 316);
			this.tpDMSExport.TabIndex = 4;
			this.tpDMSExport.Text = "DMS";
			this.tpDMSExport.UseVisualStyleBackColor = true;
			// 
			// chkDMSAllow2Overwrite
			// 
			this.chkDMSAllow2Overwrite.AutoSize = true;
			this.chkDMSAllow2Overwrite.Location = new System.Drawing.Point(7, 16);
			this.chkDMSAllow2Overwrite.Name = "chkDMSAllow2Overwrite";
			this.chkDMSAllow2Overwrite.Size = new System.Drawing.Size(198, 17);
			this.chkDMSAllow2Overwrite.TabIndex = 9;
			this.chkDMSAllow2Overwrite.Text = "Globale Einstellungen überschreiben";
			this.chkDMSAllow2Overwrite.UseVisualStyleBackColor = true;
			this.chkDMSAllow2Overwrite.CheckedChanged += new System.EventHandler(this.chkDMSAllow2Overwrite_CheckedChanged);
			// 
			// gbDMS
			// 
			this.gbDMS.Controls.Add(this.chkXML_Only);
			this.gbDMS.Controls.Add(this.gbOrigins);
			this.gbDMS.Controls.Add(this.groupBox2);
			this.gbDMS.Controls.Add(this.btnDMSSerchApplication);
			this.gbDMS.Controls.Add(this.chkUseExtDMS);
			this.gbDMS.Controls.Add(this.btnDMSFolderBrowser);
			this.gbDMS.Controls.Add(this.tbDMS_PostExecutingAppPath);
			this.gbDMS.Controls.Add(this.tbDMSExportFolder);
			this.gbDMS.Controls.Add(this.chkDMSAllowPostExecuting);
			this.gbDMS.Controls.Add(this.ulAppFileVorPostExecuting);
			this.gbDMS.Controls.Add(this.lDmsPfad);
			this.gbDMS.Location = new System.Drawing.Point(7, 29);
			this.gbDMS.Name = "gbDMS";
			this.gbDMS.Size = new System.Drawing.Size(273, 279);
			this.gbDMS.TabIndex = 8;
			this.gbDMS.TabStop = false;
			// 
			// chkXML_Only
			// 
			this.chkXML_Only.AutoSize = true;
			this.chkXML_Only.Location = new System.Drawing.Point(10, 77);
			this.chkXML_Only.Name = "chkXML_Only";
			this.chkXML_Only.Size = new System.Drawing.Size(108, 17);
			this.chkXML_Only.TabIndex = 11;
			this.chkXML_Only.Text = "ohne Dokumente";
			this.chkXML_Only.UseVisualStyleBackColor = true;
			this.chkXML_Only.CheckedChanged += new System.EventHandler(this.chkXML_Only_CheckedChanged);
			// 
			// gbOrigins
			// 
			this.gbOrigins.Controls.Add(this.cbxWithOrigins);
			this.gbOrigins.Location = new System.Drawing.Point(10, 166);
			this.gbOrigins.Name = "gbOrigins";
			this.gbOrigins.Size = new System.Drawing.Size(256, 39);
			this.gbOrigins.TabIndex = 10;
			this.gbOrigins.TabStop = false;
			this.gbOrigins.Text = "Original Dateien";
			// 
			// cbxWithOrigins
			// 
			this.cbxWithOrigins.AutoSize = true;
			this.cbxWithOrigins.Location = new System.Drawing.Point(19, 16);
			this.cbxWithOrigins.Name = "cbxWithOrigins";
			this.cbxWithOrigins.Size = new System.Drawing.Size(117, 17);
			this.cbxWithOrigins.TabIndex = 0;
			this.cbxWithOrigins.Text = "mit Original Dateien";
			this.cbxWithOrigins.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkAnnoBranding);
			this.groupBox2.Controls.Add(this.rbPDF);
			this.groupBox2.Controls.Add(this.rbMulti_TIFF);
			this.groupBox2.Controls.Add(this.rbDefault);
			this.groupBox2.Location = new System.Drawing.Point(10, 97);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(256, 64);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Ausgabeformat";
			// 
			// chkAnnoBranding
			// 
			this.chkAnnoBranding.Location = new System.Drawing.Point(19, 37);
			this.chkAnnoBranding.Name = "chkAnnoBranding";
			this.chkAnnoBranding.Size = new System.Drawing.Size(219, 20);
			this.chkAnnoBranding.TabIndex = 5;
			this.chkAnnoBranding.Text = "Eingebrannte Anmerkung";
			// 
			// rbPDF
			// 
			this.rbPDF.AutoSize = true;
			this.rbPDF.Location = new System.Drawing.Point(182, 17);
			this.rbPDF.Name = "rbPDF";
			this.rbPDF.Size = new System.Drawing.Size(46, 17);
			this.rbPDF.TabIndex = 0;
			this.rbPDF.Text = "PDF";
			this.rbPDF.UseVisualStyleBackColor = true;
			// 
			// rbMulti_TIFF
			// 
			this.rbMulti_TIFF.AutoSize = true;
			this.rbMulti_TIFF.Location = new System.Drawing.Point(87, 17);
			this.rbMulti_TIFF.Name = "rbMulti_TIFF";
			this.rbMulti_TIFF.Size = new System.Drawing.Size(72, 17);
			this.rbMulti_TIFF.TabIndex = 0;
			this.rbMulti_TIFF.Text = "Multi-TIFF";
			this.rbMulti_TIFF.UseVisualStyleBackColor = true;
			// 
			// rbDefault
			// 
			this.rbDefault.AutoSize = true;
			this.rbDefault.Checked = true;
			this.rbDefault.Location = new System.Drawing.Point(18, 17);
			this.rbDefault.Name = "rbDefault";
			this.rbDefault.Size = new System.Drawing.Size(47, 17);
			this.rbDefault.TabIndex = 0;
			this.rbDefault.TabStop = true;
			this.rbDefault.Text = "TIFF";
			this.rbDefault.UseVisualStyleBackColor = true;
			// 
			// btnDMSSerchApplication
			// 
			this.btnDMSSerchApplication.Location = new System.Drawing.Point(242, 247);
			this.btnDMSSerchApplication.Name = "btnDMSSerchApplication";
			this.btnDMSSerchApplication.Size = new System.Drawing.Size(24, 23);
			this.btnDMSSerchApplication.TabIndex = 7;
			this.btnDMSSerchApplication.Text = "...";
			this.btnDMSSerchApplication.UseVisualStyleBackColor = true;
			this.btnDMSSerchApplication.Click += new System.EventHandler(this.ubtnDMSSerchApplication_Click);
			// 
			// chkUseExtDMS
			// 
			this.chkUseExtDMS.AutoSize = true;
			this.chkUseExtDMS.Location = new System.Drawing.Point(10, 15);
			this.chkUseExtDMS.Name = "chkUseExtDMS";
			this.chkUseExtDMS.Size = new System.Drawing.Size(150, 17);
			this.chkUseExtDMS.TabIndex = 0;
			this.chkUseExtDMS.Text = "Externes DMS verwenden";
			this.chkUseExtDMS.UseVisualStyleBackColor = true;
			this.chkUseExtDMS.CheckedChanged += new System.EventHandler(this.chkUseExtDMS_CheckedChanged);
			// 
			// btnDMSFolderBrowser
			// 
			this.btnDMSFolderBrowser.Location = new System.Drawing.Point(242, 49);
			this.btnDMSFolderBrowser.Name = "btnDMSFolderBrowser";
			this.btnDMSFolderBrowser.Size = new System.Drawing.Size(24, 23);
			this.btnDMSFolderBrowser.TabIndex = 6;
			this.btnDMSFolderBrowser.Text = "...";
			this.btnDMSFolderBrowser.UseVisualStyleBackColor = true;
			this.btnDMSFolderBrowser.Click += new System.EventHandler(this.btnDMSFolderBrowser_Click);
			// 
			// tbDMS_PostExecutingAppPath
			// 
			this.tbDMS_PostExecutingAppPath.Location = new System.Drawing.Point(10, 249);
			this.tbDMS_PostExecutingAppPath.Name = "tbDMS_PostExecutingAppPath";
			this.tbDMS_PostExecutingAppPath.Size = new System.Drawing.Size(230, 20);
			this.tbDMS_PostExecutingAppPath.TabIndex = 5;
			// 
			// tbDMSExportFolder
			// 
			this.tbDMSExportFolder.Location = new System.Drawing.Point(10, 51);
			this.tbDMSExportFolder.Name = "tbDMSExportFolder";
			this.tbDMSExportFolder.Size = new System.Drawing.Size(230, 20);
			this.tbDMSExportFolder.TabIndex = 2;
			// 
			// chkDMSAllowPostExecuting
			// 
			this.chkDMSAllowPostExecuting.AutoSize = true;
			this.chkDMSAllowPostExecuting.Location = new System.Drawing.Point(10, 211);
			this.chkDMSAllowPostExecuting.Name = "chkDMSAllowPostExecuting";
			this.chkDMSAllowPostExecuting.Size = new System.Drawing.Size(210, 17);
			this.chkDMSAllowPostExecuting.TabIndex = 3;
			this.chkDMSAllowPostExecuting.Text = "Programmaufruf nach dem DMS Export";
			this.chkDMSAllowPostExecuting.UseVisualStyleBackColor = true;
			this.chkDMSAllowPostExecuting.CheckedChanged += new System.EventHandler(this.chkDMSAllowPostExecuting_CheckedChanged);
			// 
			// ulAppFileVorPostExecuting
			// 
			this.ulAppFileVorPostExecuting.AutoSize = true;
			this.ulAppFileVorPostExecuting.Location = new System.Drawing.Point(7, 233);
			this.ulAppFileVorPostExecuting.Name = "ulAppFileVorPostExecuting";
			this.ulAppFileVorPostExecuting.Size = new System.Drawing.Size(101, 13);
			this.ulAppFileVorPostExecuting.TabIndex = 4;
			this.ulAppFileVorPostExecuting.Text = "Pfad zum Programm";
			// 
			// lDmsPfad
			// 
			this.lDmsPfad.AutoSize = true;
			this.lDmsPfad.Location = new System.Drawing.Point(7, 35);
			this.lDmsPfad.Name = "lDmsPfad";
			this.lDmsPfad.Size = new System.Drawing.Size(93, 13);
			this.lDmsPfad.TabIndex = 1;
			this.lDmsPfad.Text = "Ablageverzeichnis";
			// 
			// tabKASSE
			// 
			this.tabKASSE.Location = new System.Drawing.Point(4, 22);
			this.tabKASSE.Name = "tabKASSE";
			this.tabKASSE.Padding = new System.Windows.Forms.Padding(3);
			this.tabKASSE.Size = new System.Drawing.Size(286, 316);
			this.tabKASSE.TabIndex = 5;
			this.tabKASSE.Text = "Kasse";
			this.tabKASSE.UseVisualStyleBackColor = true;
			// 
			// chbAdvanced
			// 
			this.chbAdvanced.AutoSize = true;
			this.chbAdvanced.Location = new System.Drawing.Point(15, 226);
			this.chbAdvanced.Name = "chbAdvanced";
			this.chbAdvanced.Size = new System.Drawing.Size(67, 17);
			this.chbAdvanced.TabIndex = 4;
			this.chbAdvanced.Text = "Erweitert";
			this.chbAdvanced.UseVisualStyleBackColor = true;
			this.chbAdvanced.CheckedChanged += new System.EventHandler(this.chbAdvanced_CheckedChanged);
			// 
			// btnDSN
			// 
			this.btnDSN.Location = new System.Drawing.Point(231, 18);
			this.btnDSN.Name = "btnDSN";
			this.btnDSN.Size = new System.Drawing.Size(75, 23);
			this.btnDSN.TabIndex = 5;
			this.btnDSN.Text = "DSN";
			this.btnDSN.UseVisualStyleBackColor = true;
			this.btnDSN.Visible = false;
			this.btnDSN.Click += new System.EventHandler(this.btnDSN_Click);
			// 
			// chbKanslei
			// 
			this.chbKanslei.AutoSize = true;
			this.chbKanslei.Location = new System.Drawing.Point(164, 22);
			this.chbKanslei.Name = "chbKanslei";
			this.chbKanslei.Size = new System.Drawing.Size(55, 17);
			this.chbKanslei.TabIndex = 21;
			this.chbKanslei.Text = "Kanzl.";
			this.chbKanslei.UseVisualStyleBackColor = true;
			this.chbKanslei.Visible = false;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// lAnfBelegNr
			// 
			this.lAnfBelegNr.AutoSize = true;
			this.lAnfBelegNr.Location = new System.Drawing.Point(188, 84);
			this.lAnfBelegNr.Name = "lAnfBelegNr";
			this.lAnfBelegNr.Size = new System.Drawing.Size(96, 13);
			this.lAnfBelegNr.TabIndex = 23;
			this.lAnfBelegNr.Text = "Anf. Belegnummer:";
			this.lAnfBelegNr.Visible = false;
			// 
			// tbchsAnfBelegNr
			// 
			this.tbchsAnfBelegNr.Location = new System.Drawing.Point(191, 101);
			this.tbchsAnfBelegNr.MaxLength = 11;
			this.tbchsAnfBelegNr.Name = "tbchsAnfBelegNr";
			this.tbchsAnfBelegNr.Size = new System.Drawing.Size(115, 20);
			this.tbchsAnfBelegNr.TabIndex = 22;
			this.tbchsAnfBelegNr.Text = "1";
			this.tbchsAnfBelegNr.Visible = false;
			// 
			// tbchsKredBis
			// 
			this.tbchsKredBis.Location = new System.Drawing.Point(191, 195);
			this.tbchsKredBis.MaxLength = 19;
			this.tbchsKredBis.Name = "tbchsKredBis";
			this.tbchsKredBis.Size = new System.Drawing.Size(81, 20);
			this.tbchsKredBis.TabIndex = 11;
			this.tbchsKredBis.Text = "0";
			// 
			// tbchsKredVon
			// 
			this.tbchsKredVon.Location = new System.Drawing.Point(56, 195);
			this.tbchsKredVon.MaxLength = 19;
			this.tbchsKredVon.Name = "tbchsKredVon";
			this.tbchsKredVon.Size = new System.Drawing.Size(91, 20);
			this.tbchsKredVon.TabIndex = 10;
			this.tbchsKredVon.Text = "0";
			// 
			// tbchsDebBis
			// 
			this.tbchsDebBis.Location = new System.Drawing.Point(191, 148);
			this.tbchsDebBis.MaxLength = 19;
			this.tbchsDebBis.Name = "tbchsDebBis";
			this.tbchsDebBis.Size = new System.Drawing.Size(81, 20);
			this.tbchsDebBis.TabIndex = 9;
			this.tbchsDebBis.Text = "0";
			// 
			// tbchsDebVon
			// 
			this.tbchsDebVon.Location = new System.Drawing.Point(56, 148);
			this.tbchsDebVon.MaxLength = 19;
			this.tbchsDebVon.Name = "tbchsDebVon";
			this.tbchsDebVon.Size = new System.Drawing.Size(91, 20);
			this.tbchsDebVon.TabIndex = 8;
			this.tbchsDebVon.Text = "0";
			// 
			// tbchsSachkontoNrLength
			// 
			this.tbchsSachkontoNrLength.Location = new System.Drawing.Point(15, 101);
			this.tbchsSachkontoNrLength.MaxLength = 2;
			this.tbchsSachkontoNrLength.Name = "tbchsSachkontoNrLength";
			this.tbchsSachkontoNrLength.Size = new System.Drawing.Size(132, 20);
			this.tbchsSachkontoNrLength.TabIndex = 7;
			this.tbchsSachkontoNrLength.Text = "4";
			this.tbchsSachkontoNrLength.TextChanged += new System.EventHandler(this.tbchsSachkontoNrLength_TextChanged);
			this.tbchsSachkontoNrLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbchsSachkontoNrLength_KeyPress);
			this.tbchsSachkontoNrLength.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbchsSachkontoNrLength_KeyUp);
			this.tbchsSachkontoNrLength.Leave += new System.EventHandler(this.tbchsSachkontoNrLength_Leave);
			// 
			// tbchsMandantenNr
			// 
			this.tbchsMandantenNr.Location = new System.Drawing.Point(15, 21);
			this.tbchsMandantenNr.MaxLength = 8;
			this.tbchsMandantenNr.Name = "tbchsMandantenNr";
			this.tbchsMandantenNr.Size = new System.Drawing.Size(143, 20);
			this.tbchsMandantenNr.TabIndex = 1;
			this.tbchsMandantenNr.TextChanged += new System.EventHandler(this.tbchsMandantenNr_TextChanged);
			this.tbchsMandantenNr.Leave += new System.EventHandler(this.tbchsMandantenNr_Leave);
			// 
			// DlgMandEdit
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(321, 283);
			this.Controls.Add(this.tbchsAnfBelegNr);
			this.Controls.Add(this.lAnfBelegNr);
			this.Controls.Add(this.chbKanslei);
			this.Controls.Add(this.btnDSN);
			this.Controls.Add(this.chbAdvanced);
			this.Controls.Add(this.tcMandantenData);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbchsKredBis);
			this.Controls.Add(this.tbchsKredVon);
			this.Controls.Add(this.tbchsDebBis);
			this.Controls.Add(this.tbchsDebVon);
			this.Controls.Add(this.lKredKrBis);
			this.Controls.Add(this.lKredKrVon);
			this.Controls.Add(this.lDebKrBis);
			this.Controls.Add(this.lDebKrVon);
			this.Controls.Add(this.lKredKreis);
			this.Controls.Add(this.lDebKreis);
			this.Controls.Add(this.tbchsSachkontoNrLength);
			this.Controls.Add(this.lSktLen);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lBeschr);
			this.Controls.Add(this.tbchsMandantenNr);
			this.Controls.Add(this.lbl_mandNr);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "DlgMandEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mandanten aufnehmen/ändern";
			this.Load += new System.EventHandler(this.dlgMandEdit_Load);
			this.tcMandantenData.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			this.tabAdresse.ResumeLayout(false);
			this.tabAdresse.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLKZ)).EndInit();
			this.tabBankDetails.ResumeLayout(false);
			this.tabBankDetails.PerformLayout();
			this.tabFTP.ResumeLayout(false);
			this.tabFTP.PerformLayout();
			this.tpDMSExport.ResumeLayout(false);
			this.tpDMSExport.PerformLayout();
			this.gbDMS.ResumeLayout(false);
			this.gbDMS.PerformLayout();
			this.gbOrigins.ResumeLayout(false);
			this.gbOrigins.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkAnnoBranding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
