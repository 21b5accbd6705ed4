/*
 * A modal dialog for picking a ledger account: it collects a BU number, an account number and a
 * description, and the caller reads them back through the properties. The account number and
 * description boxes are disabled and read-only, so they are filled only by the property setters or
 * by the browse button, which opens DlgSachkonten and copies its choice into them. The OK handler
 * copies the boxes back into the backing fields and keeps the dialog open while no account number
 * is present.
 */
using common_cs;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD.IdxFieldValidation;

namespace Dralalio.UACommonUD
{
	public class DlgAddSachkonto : System.Windows.Forms.Form
	{
		/// <summary>
		/// The setter writes both the field and the box. The getter returns only the field, so
		/// values typed or browsed later are seen only after OK has been clicked.
		/// </summary>
		public int BU
		{
			set
			{
				_nBU = value;
				this.txtBU.Text = value.ToString();
			}
			get { return _nBU; }
		}
		private int _nBU = 0;
		private IExternFibu _ExternFibu = null;
		/// <summary>
		/// Passed unchanged to DlgSachkonten when browsing.
		/// </summary>
		private long _nDebKredNr = -1;
		public long KontoNr
		{
			set
			{
				_nKontoNr = value;
				this.txtKontoNummer.Text=value.ToString();
			}
			get{return _nKontoNr;}
		}
		private long _nKontoNr = 0;
		public string Beschreibung
		{

			set
			{
				_strBeschreibung  = value;
				this.txtBeschreibung.Text=value;

			}
			get{return _strBeschreibung;}
		}
		private string _strBeschreibung = string.Empty;

		CSystemContext _SystemContext = null;
		CMandantContext _MandantenContext = null;


		/// <summary>
		/// Runs before the form closes with the button's DialogResult.OK. A blank BU becomes 0;
		/// otherwise the box value, limited by the "nnn" mask to three digits, is converted.
		/// </summary>
		private void ultraButton3_Click(object sender, System.EventArgs e)
		{
			if (String.IsNullOrEmpty(txtBU.Value.ToString()))
			{
				_nBU = 0;
			}
			else
				_nBU = Convert.ToInt32(txtBU.Value);
			// With no account number, resetting DialogResult to None keeps the dialog open. _nBU
			// has already been updated by then, but KontoNr and Beschreibung keep their previous
			// values.
			if (txtKontoNummer.Value == null || String.IsNullOrEmpty(txtKontoNummer.Value.ToString()))
			{
				DialogResult = DialogResult.None;
				return;
			}
			_nKontoNr = Convert.ToInt64(txtKontoNummer.Value);
			_strBeschreibung = this.txtBeschreibung.Text;
		}
		public DlgAddSachkonto(Dralalio.Context.CSystemContext systemContext, CMandantContext mandantenContext, long nDebKredNr,IExternFibu ExternFibu)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung.
			//
			InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			_SystemContext = systemContext;
			_MandantenContext = mandantenContext;
			_ExternFibu = ExternFibu;
			_nDebKredNr = nDebKredNr;
			this.Text = "Sachkonto";

			_FieldValidator = new CValidatorManager();
			// Registers the account box with the validator, using the SKTOLEN value from the
			// mandant context.
			_FieldValidator.RegisterStdControl(this.txtKontoNummer, mandantenContext.Data.SKTOLEN, true, true, false, true, true, true, false);
		}
		private void btnBrowseSachkonten_Click(object sender, EventArgs e)
		{
			var frm = new DlgSachkonten(_nDebKredNr, _ExternFibu, _MandantenContext, _SystemContext);
			// The chosen account only fills the boxes; the fields change when OK is clicked.
			if(frm.ShowDialog()==DialogResult.OK)
            {
				txtBeschreibung.Text = frm.StrBeschreibung;
				txtKontoNummer.Text = frm.Nr.ToString();
            }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Unterstützung des Designers
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAddSachkonto));
			this.DlgAddSachkonto_Fill_Panel = new System.Windows.Forms.Panel();
			this.btnBrowseSachkonten = new System.Windows.Forms.Button();
			this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.txtBeschreibung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtKontoNummer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.txtBU = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.uaFormManager1 = new UAFormManager();
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgAddSachkonto_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgAddSachkonto_Fill_Panel
			// 
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.btnBrowseSachkonten);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.ultraButton3);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.ultraButton2);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.txtBeschreibung);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.ultraLabel3);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.txtKontoNummer);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.ultraLabel2);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.txtBU);
			this.DlgAddSachkonto_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.DlgAddSachkonto_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgAddSachkonto_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgAddSachkonto_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgAddSachkonto_Fill_Panel.Name = "DlgAddSachkonto_Fill_Panel";
			this.DlgAddSachkonto_Fill_Panel.Size = new System.Drawing.Size(333, 204);
			this.DlgAddSachkonto_Fill_Panel.TabIndex = 0;
			// 
			// btnBrowseSachkonten
			// 
			this.btnBrowseSachkonten.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseSachkonten.BackgroundImage")));
			this.btnBrowseSachkonten.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnBrowseSachkonten.Location = new System.Drawing.Point(295, 42);
			this.btnBrowseSachkonten.Name = "btnBrowseSachkonten";
			this.btnBrowseSachkonten.Size = new System.Drawing.Size(30, 20);
			this.btnBrowseSachkonten.TabIndex = 10;
			this.btnBrowseSachkonten.UseVisualStyleBackColor = true;
			this.btnBrowseSachkonten.Click += new System.EventHandler(this.btnBrowseSachkonten_Click);
			// 
			// ultraButton3
			// 
			this.ultraButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ultraButton3.Location = new System.Drawing.Point(85, 162);
			this.ultraButton3.Name = "ultraButton3";
			this.ultraButton3.Size = new System.Drawing.Size(75, 23);
			this.ultraButton3.TabIndex = 9;
			this.ultraButton3.Text = "OK";
			this.ultraButton3.Click += new System.EventHandler(this.ultraButton3_Click);
			// 
			// ultraButton2
			// 
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton2.Location = new System.Drawing.Point(230, 162);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(75, 23);
			this.ultraButton2.TabIndex = 8;
			this.ultraButton2.Text = "Abbrechen";
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.Enabled = false;
			this.txtBeschreibung.Location = new System.Drawing.Point(85, 76);
			this.txtBeschreibung.Multiline = true;
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.ReadOnly = true;
			this.txtBeschreibung.Size = new System.Drawing.Size(240, 79);
			this.txtBeschreibung.TabIndex = 6;
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(6, 79);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(83, 19);
			this.ultraLabel3.TabIndex = 5;
			this.ultraLabel3.Text = "Beschreibung :";
			// 
			// txtKontoNummer
			// 
			this.txtKontoNummer.AutoSize = false;
			this.txtKontoNummer.Enabled = false;
			this.txtKontoNummer.Location = new System.Drawing.Point(85, 42);
			this.txtKontoNummer.MaximumSize = new System.Drawing.Size(277, 20);
			this.txtKontoNummer.MinimumSize = new System.Drawing.Size(0, 20);
			this.txtKontoNummer.Name = "txtKontoNummer";
			this.txtKontoNummer.ReadOnly = true;
			this.txtKontoNummer.Size = new System.Drawing.Size(203, 20);
			this.txtKontoNummer.TabIndex = 4;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(6, 42);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(83, 19);
			this.ultraLabel2.TabIndex = 3;
			this.ultraLabel2.Text = "Kontonummer :";
			// 
			// txtBU
			// 
			this.txtBU.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Int32;
			this.txtBU.InputMask = "nnn";
			this.txtBU.Location = new System.Drawing.Point(85, 16);
			this.txtBU.Name = "txtBU";
			this.txtBU.NonAutoSizeHeight = 20;
			this.txtBU.PromptChar = ' ';
			this.txtBU.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.EntireText;
			this.txtBU.Size = new System.Drawing.Size(44, 20);
			this.txtBU.TabIndex = 2;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(8, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(35, 20);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "BU :";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "icon31.ico");
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgAddSachkonto_UltraFormManager_Dock_Area_Left
			// 
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.Name = "_DlgAddSachkonto_UltraFormManager_Dock_Area_Left";
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 204);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgAddSachkonto_UltraFormManager_Dock_Area_Right
			// 
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(337, 28);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.Name = "_DlgAddSachkonto_UltraFormManager_Dock_Area_Right";
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 204);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgAddSachkonto_UltraFormManager_Dock_Area_Top
			// 
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.Name = "_DlgAddSachkonto_UltraFormManager_Dock_Area_Top";
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(341, 28);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 232);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom";
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(341, 4);
			this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgAddSachkonto
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(341, 236);
			this.Controls.Add(this.DlgAddSachkonto_Fill_Panel);
			this.Controls.Add(this._DlgAddSachkonto_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgAddSachkonto_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgAddSachkonto_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAddSachkonto";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DlgAddSachkonto";
			this.DlgAddSachkonto_Fill_Panel.ResumeLayout(false);
			this.DlgAddSachkonto_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel DlgAddSachkonto_Fill_Panel;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtBU;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKontoNummer;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraButton ultraButton3;
		private Infragistics.Win.Misc.UltraButton ultraButton2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBeschreibung;
		private System.Windows.Forms.Button btnBrowseSachkonten;
		private System.Windows.Forms.ImageList imageList1;
		private UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddSachkonto_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddSachkonto_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddSachkonto_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddSachkonto_UltraFormManager_Dock_Area_Bottom;
		/// <summary>
		/// Created in the constructor and holds the registration of txtKontoNummer.
		/// </summary>
		private CValidatorManager _FieldValidator;
	}
}
