/*
 * A WinForms dialog that shows the properties of one item as read-only labels. The caller sets the
 * Prop* properties before showing it, and the Load handler copies them into the value labels. The
 * UID label's text can go to the clipboard through the copy button or Ctrl+C. The OK button closes
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using Dralalio;

namespace Dralalio.Thmb
{

	public  class DlgPropertiesStapel : System.Windows.Forms.Form
	{
 
 
		/// <summary>
		/// The value is stored in m_iDokCounter and appears beside the caption "Anzahl der
		/// Dokumente".
		/// </summary>
		public int PropPageCounter
		{
			get { return m_iDokCounter; }
			set { m_iDokCounter = value; }
		}

		public int PropHeftCounter
		{
			get { return m_iHeftCounter; }
			set { m_iHeftCounter = value; }
		}

		public int PropMappenCounter
		{
			get { return m_iMappenCounter; }
			set { m_iMappenCounter = value; }
		}

		public string PropUId
		{
			get { return m_strUId; }
			set { m_strUId = value; }
		}

		public string PropName     
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string PropTyp
		{
			get { return m_strTyp; }
			set { m_strTyp = value; }
		}

		public string PropAuthor
		{
			get { return m_strAuthor; }
			set { m_strAuthor = value; }
		}

		public string PropDateTime
		{
			get { return m_strDate; }
			set { m_strDate = value; }
		}

		/// <summary>
		/// The font is set after InitializeComponent, so it replaces any font the designer code or
		/// the parent would supply.
		/// </summary>
		public DlgPropertiesStapel()
		{
			InitializeComponent();

			//Standarddarstellung der Fenster einstellen
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		}
      
		/// <summary>
		/// Load runs once, before the first display, so Prop* values set after that never reach the
		/// labels. The counters are shown with int.ToString, for example 12 becomes "12".
		/// </summary>
		private void DlgProperties_Load(object sender, System.EventArgs e)
		{
			ulUIdValue.Text = m_strUId;
			ulNameValue.Text = m_strName;
			ulDatumValue.Text = m_strDate;
			ulAuthorValue.Text = m_strAuthor;
			ulTypeValue.Text = m_strTyp;
			ulMappenCounterValue.Text = m_iMappenCounter.ToString();
			ulHeftCounterValue.Text = m_iHeftCounter.ToString();
			ulPageCounterValue.Text = m_iDokCounter.ToString();

			//1.11.4
			//Zoomen wenn DPI nicht 96
			float dFactor = CDPI_AwareHelper.GetDPIFactor(this);
			// A factor of 1 means 96 DPI. Only at other DPI values is the copy button's icon
			// replaced through the helper.
			if (dFactor != 1)
			{
				CDPI_AwareHelper.SetIcon(dFactor, this.ultraButton1, CDPI_AwareHelper.IconKey.Copy);
			}


		}

		private void CopyToClipboard()
		{
			// Clipboard.SetText throws on an empty string, so an empty UID leaves the clipboard
			// unchanged.
			if (!string.IsNullOrEmpty(ulUIdValue.Text))
				Clipboard.SetText(ulUIdValue.Text);
		}

		private void DlgPropertiesStapel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form receives Ctrl+C before the
			// focused control does. Extra modifiers such as Shift do not block the copy.
			if ((e.KeyCode == System.Windows.Forms.Keys.C) && e.Control)
			{
				CopyToClipboard();
			}
		}

		private void utbOk_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is OK, so a caller using ShowDialog gets OK back.
			this.Close();
		}

		private void ultraButton1_Click(object sender, System.EventArgs e)
		{
			//Text in die Zwischenablage kopieren
			CopyToClipboard();
		}




		#region Member

		private string m_strName;

		private string m_strTyp;

		private string m_strAuthor;

		private string m_strDate;

		private string m_strUId;

		private int m_iDokCounter;
		private int m_iHeftCounter;
		private int m_iMappenCounter;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Dispose

		/// <summary>
		/// The components container holds the tooltip manager, so it is disposed here along with
		/// the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("UId in Zwischenablage kopieren", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPropertiesStapel));
			this.DlgProperties_Fill_Panel = new System.Windows.Forms.Panel();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.ulPageCounterValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulHeftCounterValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulPageCounter = new Infragistics.Win.Misc.UltraLabel();
			this.ulHeftCounter = new Infragistics.Win.Misc.UltraLabel();
			this.ulMappenCounterValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulMappenCounter = new Infragistics.Win.Misc.UltraLabel();
			this.ulUIdValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulUId = new Infragistics.Win.Misc.UltraLabel();
			this.ulDatumValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulAuthorValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulTypeValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulNameValue = new Infragistics.Win.Misc.UltraLabel();
			this.utbOk = new Infragistics.Win.Misc.UltraButton();
			this.ulDatum = new Infragistics.Win.Misc.UltraLabel();
			this.ulAuthor = new Infragistics.Win.Misc.UltraLabel();
			this.ulType = new Infragistics.Win.Misc.UltraLabel();
			this.ulName = new Infragistics.Win.Misc.UltraLabel();

			this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);


			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgProperties_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgProperties_Fill_Panel
			// 
			this.DlgProperties_Fill_Panel.Controls.Add(this.ultraButton1);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageCounterValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulHeftCounterValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageCounter);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulHeftCounter);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulMappenCounterValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulMappenCounter);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulUIdValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulUId);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatumValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthorValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulTypeValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulNameValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.utbOk);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatum);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthor);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulType);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulName);
			this.DlgProperties_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgProperties_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgProperties_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.DlgProperties_Fill_Panel.Name = "DlgProperties_Fill_Panel";
			this.DlgProperties_Fill_Panel.Size = new System.Drawing.Size(496, 283);
			this.DlgProperties_Fill_Panel.TabIndex = 0;
			// 
			// ultraButton1
			// 
			this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			this.ultraButton1.Appearance = appearance1;
			this.ultraButton1.Location = new System.Drawing.Point(291, 246);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.Size = new System.Drawing.Size(26, 23);
			this.ultraButton1.TabIndex = 6;
			this.ultraButton1.Text = "";
			ultraToolTipInfo1.ToolTipText = "UId in Zwischenablage kopieren";
			this.ultraToolTipManager1.SetUltraToolTip(this.ultraButton1, ultraToolTipInfo1);
			this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
			// 
			// ulPageCounterValue
			// 
			this.ulPageCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulPageCounterValue.Location = new System.Drawing.Point(143, 213);
			this.ulPageCounterValue.Name = "ulPageCounterValue";
			this.ulPageCounterValue.Size = new System.Drawing.Size(344, 23);
			this.ulPageCounterValue.TabIndex = 8;
			this.ulPageCounterValue.Text = "value";

			this.ulHeftCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulHeftCounterValue.Location = new System.Drawing.Point(143, 184);
			this.ulHeftCounterValue.Name = "ulHeftCounterValue";
			this.ulHeftCounterValue.Size = new System.Drawing.Size(344, 23);
			this.ulHeftCounterValue.TabIndex = 8;
			this.ulHeftCounterValue.Text = "value";


			// 
			// ulPageCounter
			// 
			this.ulPageCounter.Location = new System.Drawing.Point(8, 213);
			this.ulPageCounter.Name = "ulPageCounter";
			this.ulPageCounter.Size = new System.Drawing.Size(129, 23);
			this.ulPageCounter.TabIndex = 7;
			this.ulPageCounter.Text = "Anzahl der Dokumente:";

			this.ulHeftCounter.Location = new System.Drawing.Point(8, 184);
			this.ulHeftCounter.Name = "ulHeftCounter";
			this.ulHeftCounter.Size = new System.Drawing.Size(129, 23);
			this.ulHeftCounter.TabIndex = 7;
			this.ulHeftCounter.Text = "Anzahl der Heftungen:";

			// 
			// ulMappenCounterValue
			// 
			this.ulMappenCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulMappenCounterValue.Location = new System.Drawing.Point(143, 155);
			this.ulMappenCounterValue.Name = "ulMappenCounterValue";
			this.ulMappenCounterValue.Size = new System.Drawing.Size(344, 23);
			this.ulMappenCounterValue.TabIndex = 6;
			this.ulMappenCounterValue.Text = "value";
			// 
			// ulMappenCounter
			// 
			this.ulMappenCounter.Location = new System.Drawing.Point(8, 155);
			this.ulMappenCounter.Name = "ulMappenCounter";
			this.ulMappenCounter.Size = new System.Drawing.Size(129, 23);
			this.ulMappenCounter.TabIndex = 5;
			this.ulMappenCounter.Text = "Anzahl der Mappen:";
			// 
			// ulUIdValue
			// 
			this.ulUIdValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulUIdValue.Location = new System.Drawing.Point(68, 12);
			this.ulUIdValue.Name = "ulUIdValue";
			this.ulUIdValue.Size = new System.Drawing.Size(419, 23);
			this.ulUIdValue.TabIndex = 4;
			this.ulUIdValue.Text = "value";
			// 
			// ulUId
			// 
			this.ulUId.Location = new System.Drawing.Point(8, 12);
			this.ulUId.Name = "ulUId";
			this.ulUId.Size = new System.Drawing.Size(49, 23);
			this.ulUId.TabIndex = 3;
			this.ulUId.Text = "UID:";
			// 
			// ulDatumValue
			// 
			this.ulDatumValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulDatumValue.Location = new System.Drawing.Point(68, 68);
			this.ulDatumValue.Name = "ulDatumValue";
			this.ulDatumValue.Size = new System.Drawing.Size(419, 23);
			this.ulDatumValue.TabIndex = 2;
			this.ulDatumValue.Text = "value";
			// 
			// ulAuthorValue
			// 
			this.ulAuthorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulAuthorValue.Location = new System.Drawing.Point(68, 97);
			this.ulAuthorValue.Name = "ulAuthorValue";
			this.ulAuthorValue.Size = new System.Drawing.Size(419, 23);
			this.ulAuthorValue.TabIndex = 2;
			this.ulAuthorValue.Text = "value";
			// 
			// ulTypeValue
			// 
			this.ulTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulTypeValue.Location = new System.Drawing.Point(68, 126);
			this.ulTypeValue.Name = "ulTypeValue";
			this.ulTypeValue.Size = new System.Drawing.Size(419, 23);
			this.ulTypeValue.TabIndex = 2;
			this.ulTypeValue.Text = "value";
			// 
			// ulNameValue
			// 
			this.ulNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulNameValue.Location = new System.Drawing.Point(68, 39);
			this.ulNameValue.Name = "ulNameValue";
			this.ulNameValue.Size = new System.Drawing.Size(419, 23);
			this.ulNameValue.TabIndex = 2;
			this.ulNameValue.Text = "value";
			this.ulNameValue.UseMnemonic = false;
			// 
			// utbOk
			// 
			this.utbOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.utbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.utbOk.Location = new System.Drawing.Point(206, 246);
			this.utbOk.Name = "utbOk";
			this.utbOk.Size = new System.Drawing.Size(75, 23);
			this.utbOk.TabIndex = 1;
			this.utbOk.Text = "OK";
			this.utbOk.Click += new System.EventHandler(this.utbOk_Click);
			// 
			// ulDatum
			// 
			this.ulDatum.Location = new System.Drawing.Point(8, 68);
			this.ulDatum.Name = "ulDatum";
			this.ulDatum.Size = new System.Drawing.Size(49, 23);
			this.ulDatum.TabIndex = 0;
			this.ulDatum.Text = "Datum:";
			// 
			// ulAuthor
			// 
			this.ulAuthor.Location = new System.Drawing.Point(8, 97);
			this.ulAuthor.Name = "ulAuthor";
			this.ulAuthor.Size = new System.Drawing.Size(49, 23);
			this.ulAuthor.TabIndex = 0;
			this.ulAuthor.Text = "Ersteller:";
			// 
			// ulType
			// 
			this.ulType.Location = new System.Drawing.Point(8, 126);
			this.ulType.Name = "ulType";
			this.ulType.Size = new System.Drawing.Size(49, 23);
			this.ulType.TabIndex = 0;
			this.ulType.Text = "Typ:";
			// 
			// ulName
			// 
			this.ulName.Location = new System.Drawing.Point(8, 39);
			this.ulName.Name = "ulName";
			this.ulName.Size = new System.Drawing.Size(49, 23);
			this.ulName.TabIndex = 0;
			this.ulName.Text = "Name:";

			// 
			// ultraToolTipManager1
			// 
			this.ultraToolTipManager1.ContainingControl = this;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgPropertiesStapel_UltraFormManager_Dock_Area_Left
			// 
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.Name = "_DlgPropertiesStapel_UltraFormManager_Dock_Area_Left";
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 283);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgPropertiesStapel_UltraFormManager_Dock_Area_Right
			// 
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(504, 32);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.Name = "_DlgPropertiesStapel_UltraFormManager_Dock_Area_Right";
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 283);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgPropertiesStapel_UltraFormManager_Dock_Area_Top
			// 
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.Name = "_DlgPropertiesStapel_UltraFormManager_Dock_Area_Top";
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(512, 32);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 315);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom";
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(512, 8);
			this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgPropertiesStapel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(512, 323);
			this.Controls.Add(this.DlgProperties_Fill_Panel);
			this.Controls.Add(this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgPropertiesStapel";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Stapeleigenschaften";
			this.Load += new System.EventHandler(this.DlgProperties_Load);
			this.KeyPreview = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgPropertiesStapel_KeyDown);
			this.DlgProperties_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region MemberDeclaration

		/// <summary>
		/// The panel fills the area inside the four form-manager dock areas and holds every label
		/// and both buttons.
		/// </summary>
		private System.Windows.Forms.Panel DlgProperties_Fill_Panel;
		private UltraLabel ulAuthor;
		private UltraLabel ulName;
		private UltraLabel ulNameValue;
		private UltraButton utbOk;
		private UltraLabel ulAuthorValue;
		private UltraLabel ulDatumValue;
		private UltraLabel ulDatum;
		private UltraLabel ulUIdValue;
		private UltraLabel ulUId;
		private UltraLabel ulMappenCounterValue;
		private UltraLabel ulMappenCounter;
		private UltraLabel ulTypeValue;
		private UltraLabel ulType;
		private UltraLabel ulHeftCounterValue;
		private UltraLabel ulHeftCounter;

		private UltraLabel ulPageCounterValue;
		private UltraLabel ulPageCounter;
		private UltraButton ultraButton1;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesStapel_UltraFormManager_Dock_Area_Left;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesStapel_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesStapel_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesStapel_UltraFormManager_Dock_Area_Bottom;
		#endregion
      
	}
}
