/*
 * Dialog for editing the next-document settings stored on a user context, for one of two modules.
 * The constructor keeps the context and the module. The Load handler copies that module's values
 * from the context data into check boxes and two option sets. The OK click handler reads the
 * controls back and writes them to the same data. For module UC the duplicate check is hidden and
 * never written, while the document position is read and written for every module. Cancel has no
 * handler and writes nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace UACommonDlg
{
	public class DlgNextDoc : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox ultraGroupBox2;
        /// <summary>
        /// Option set for the document position. Its item order (index 0, 1, 2) differs from its
        /// data values (0, 2, 1), so Load selects by index while OK casts the data value.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osView;
        private System.Windows.Forms.GroupBox ultraGroupBox1;
        /// <summary>
        /// Option set for the switch mode. Its item indexes and data values match (0, 1, 2), and
        /// the designer checks index 0 by default.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet _uos;
        private System.Windows.Forms.GroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDoubletten;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkJumpByDocComplete;
        private System.Windows.Forms.GroupBox ultraGroupBox5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UltraButton _btnCancel;
        private UltraButton _btnOK;
        private System.Windows.Forms.GroupBox ultraGroupBox4;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchkSetLockedIfGreen;

        /// <summary>
        /// May be null. In that case Load keeps the designer defaults and OK writes nothing,
        /// although the OK button still closes the dialog with DialogResult.OK.
        /// </summary>
        private Dralalio.Context.CUserContext _UserContext;
        /// <summary>
        /// Chooses which set of context fields is read and written: UD or UC. Any other value skips
        /// both module blocks.
        /// </summary>
        private common_cs.UniarchModul _Modul;
        private System.ComponentModel.IContainer components = null;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNextDoc_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNextDoc_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNextDoc_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgNextDoc_UltraFormManager_Dock_Area_Bottom;

        public DlgNextDoc(Dralalio.Context.CUserContext userContext, common_cs.UniarchModul modul)
		{
			// The font is set after InitializeComponent so that it replaces the designer font on
			// every control that inherits it.
			InitializeComponent();
			Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			_UserContext = userContext;
			_Modul = modul;
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// Without a user context there is nothing to write back.
			if (_UserContext == null)
				return;
			// Enum.ToObject converts the checked item's data value by number. The values 0 to 2
			// must therefore stay aligned with the enum members that Load maps to indexes 0 to 2.
			Dralalio.Context.SearchNextDocModi modi = (Dralalio.Context.SearchNextDocModi)Enum.ToObject(typeof(Dralalio.Context.SearchNextDocModi), _uos.Value);

			// Wenn Daten für UD
			if (_Modul == common_cs.UniarchModul.UD)
			{
				_UserContext.Data.AllowNextOnlyByDocComplete = chkJumpByDocComplete.Checked;
				_UserContext.Data.EnableDoublettenCheck = chkDoubletten.Checked;
				_UserContext.Data.NextDocModi_UD = modi;
				_UserContext.Data.UD_SetLockedAfterSave = uchkSetLockedIfGreen.Checked;

			} // end Wenn Daten für UD
			  // Sonst wenn Daten für UC
			else if (_Modul == common_cs.UniarchModul.UC)
			{
				// UC has no duplicate-check field here, and chkDoubletten is hidden for UC in
				// Load.
				_UserContext.Data.AllowNextOnlyByDocComplete_UC = chkJumpByDocComplete.Checked;
				_UserContext.Data.NextDocModi_UC = modi;
				_UserContext.Data.UC_SetLockedAfterSave = uchkSetLockedIfGreen.Checked;

			} // end Sonst wenn Daten für UC

			// Written for every module, after the module block. Example: choosing "Keine Aktion"
			// (index 2) gives data value 1, which becomes the position member numbered 1.
			Dralalio.Context.CUserContextData.UserDocPositionTypes position = (Dralalio.Context.CUserContextData.UserDocPositionTypes)Enum.ToObject(typeof(Dralalio.Context.CUserContextData.UserDocPositionTypes), osView.Value);
			_UserContext.Data.DocPosition = position;
		}

		private void DlgNextDoc_Load(object sender, EventArgs e)
		{
			if (_UserContext != null)
			{
				// Stays NONE when the module is neither UD nor UC, which leads to item 2 being
				// checked below.
				Dralalio.Context.SearchNextDocModi modi = Dralalio.Context.SearchNextDocModi.NONE;

				// Wenn Daten für UD
				if (_Modul == common_cs.UniarchModul.UD)
				{
					chkJumpByDocComplete.Checked = _UserContext.Data.AllowNextOnlyByDocComplete;
					chkDoubletten.Checked = _UserContext.Data.EnableDoublettenCheck;
					modi = _UserContext.Data.NextDocModi_UD;
					uchkSetLockedIfGreen.Checked = _UserContext.Data.UD_SetLockedAfterSave;

				} // end Wenn Daten für UD
				  // Sonst wenn Daten für UC
				else if (_Modul == common_cs.UniarchModul.UC)
				{
					chkJumpByDocComplete.Checked = _UserContext.Data.AllowNextOnlyByDocComplete_UC;
					modi = _UserContext.Data.NextDocModi_UC;
					// Hiding the group lets the auto-sized table and form shrink when
					// PerformLayout runs at the end of Load.
					ultraGroupBox3.Visible = false;
					chkDoubletten.Visible = false;
					uchkSetLockedIfGreen.Checked = _UserContext.Data.UC_SetLockedAfterSave;
				} // end Sonst wenn Daten für UC

				// Modi auf Controls übertragen
				switch (modi)
				{
					case Dralalio.Context.SearchNextDocModi.NEXTVISIBLE:
						// Nothing to do here, because the designer already checked index 0.
						break;
					case Dralalio.Context.SearchNextDocModi.NEXTVISIBLEUNLOCKED:
						_uos.CheckedItem = _uos.Items[1];
						break;
					case Dralalio.Context.SearchNextDocModi.NONE:
						_uos.CheckedItem = _uos.Items[2];
						break;
				}

				// The standard flag takes precedence over the stored DocPosition. Item 1 is the
				// standard choice.
				if (_UserContext.Data.IsStandardDocPosition)
				{
                    osView.CheckedItem = osView.Items[1];
				}
				else
				{
					switch (_UserContext.Data.DocPosition)
					{
						case Dralalio.Context.CUserContextData.UserDocPositionTypes.AlwaysOnTop:
                            osView.CheckedItem = osView.Items[0];
							break;
						case Dralalio.Context.CUserContextData.UserDocPositionTypes.Nothing:
                            osView.CheckedItem = osView.Items[2];
							break;
					}
				}

				// Anzeigetext für die Standardposition ermitteln und setzen
				string sStandardDocPosition = string.Empty;
				// The system-wide position supplies the label of the standard item. For any other
				// value the label ends up as "Standard ()".
				switch (_UserContext.Data.SystemContext.Data.DocPosition)
				{
					case Dralalio.Context.CSystemContextData.DocPositionTypes.AlwaysOnTop:
						sStandardDocPosition = "Immer oben";
						break;
					case Dralalio.Context.CSystemContextData.DocPositionTypes.Nothing:
						sStandardDocPosition = "Nichts";
						break;
				}
                osView.Items[1].DisplayText = string.Format("Standard ({0})", sStandardDocPosition);

				// Controls neu ausrichten
				PerformLayout();

			} // end Wenn ein UserContext existiert
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components container is released only on managed disposal.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
    
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNextDoc));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ultraGroupBox1 = new System.Windows.Forms.GroupBox();
			this.ultraGroupBox5 = new System.Windows.Forms.GroupBox();
			this._uos = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.chkJumpByDocComplete = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox2 = new System.Windows.Forms.GroupBox();
			this.osView = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ultraGroupBox3 = new System.Windows.Forms.GroupBox();
			this.chkDoubletten = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox4 = new System.Windows.Forms.GroupBox();
			this.uchkSetLockedIfGreen = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._btnOK = new Infragistics.Win.Misc.UltraButton();
			this._btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.tableLayoutPanel1.SuspendLayout();
			this.ultraGroupBox1.SuspendLayout();
			this.ultraGroupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._uos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkJumpByDocComplete)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.osView)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkDoubletten)).BeginInit();
			this.ultraGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uchkSetLockedIfGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.ultraGroupBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.ultraGroupBox2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.ultraGroupBox3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.ultraGroupBox4, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._btnOK, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this._btnCancel, 1, 4);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(11, 50);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(359, 425);
			this.tableLayoutPanel1.TabIndex = 8;
			// 
			// ultraGroupBox1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ultraGroupBox1, 2);
			this.ultraGroupBox1.Controls.Add(this.ultraGroupBox5);
			this.ultraGroupBox1.Controls.Add(this.chkJumpByDocComplete);
			this.ultraGroupBox1.Location = new System.Drawing.Point(3, 3);
			this.ultraGroupBox1.MinimumSize = new System.Drawing.Size(353, 0);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(353, 160);
			this.ultraGroupBox1.TabIndex = 1;
			this.ultraGroupBox1.TabStop = false;
			this.ultraGroupBox1.Text = "Verhalten";
			// 
			// ultraGroupBox5
			// 
			this.ultraGroupBox5.Controls.Add(this._uos);
			this.ultraGroupBox5.Location = new System.Drawing.Point(11, 44);
			this.ultraGroupBox5.MinimumSize = new System.Drawing.Size(304, 0);
			this.ultraGroupBox5.Name = "ultraGroupBox5";
			this.ultraGroupBox5.Size = new System.Drawing.Size(333, 108);
			this.ultraGroupBox5.TabIndex = 2;
			this.ultraGroupBox5.TabStop = false;
			this.ultraGroupBox5.Text = "Heftungswechsel";
			// 
			// _uos
			// 
			this._uos.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this._uos.CheckedIndex = 0;
			valueListItem1.DataValue = 0;
			valueListItem1.DisplayText = "Zur nächsten Heftung wechseln";
			valueListItem2.DataValue = 1;
			valueListItem2.DisplayText = "Zur nächsten nicht gesperrten Heftung wechseln";
			valueListItem3.DataValue = 2;
			valueListItem3.DisplayText = "Die Heftung nicht wechseln";
			this._uos.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this._uos.ItemSpacingVertical = 12;
			this._uos.Location = new System.Drawing.Point(6, 17);
			this._uos.Name = "_uos";
			this._uos.Size = new System.Drawing.Size(292, 80);
			this._uos.TabIndex = 3;
			this._uos.Text = "Zur nächsten Heftung wechseln";
			// 
			// chkJumpByDocComplete
			// 
			this.chkJumpByDocComplete.Location = new System.Drawing.Point(11, 19);
			this.chkJumpByDocComplete.Name = "chkJumpByDocComplete";
			this.chkJumpByDocComplete.Size = new System.Drawing.Size(333, 20);
			this.chkJumpByDocComplete.TabIndex = 1;
			this.chkJumpByDocComplete.Text = "Heftungswechsel nur wenn alle Pflichtfelder gefüllt sind";
			// 
			// ultraGroupBox2
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ultraGroupBox2, 2);
			this.ultraGroupBox2.Controls.Add(this.osView);
			this.ultraGroupBox2.Location = new System.Drawing.Point(3, 169);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(353, 110);
			this.ultraGroupBox2.TabIndex = 4;
			this.ultraGroupBox2.TabStop = false;
			this.ultraGroupBox2.Text = "Ansicht";
			// 
			// osView
			// 
			this.osView.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem4.DataValue = 0;
			valueListItem4.DisplayText = "Immer oben";
			valueListItem5.DataValue = 2;
			valueListItem5.DisplayText = "Standard";
			valueListItem6.DataValue = 1;
			valueListItem6.DisplayText = "Keine Aktion";
			this.osView.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6});
			this.osView.ItemSpacingVertical = 12;
			this.osView.Location = new System.Drawing.Point(14, 19);
			this.osView.Name = "osView";
			this.osView.Size = new System.Drawing.Size(255, 84);
			this.osView.TabIndex = 5;
			// 
			// ultraGroupBox3
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ultraGroupBox3, 2);
			this.ultraGroupBox3.Controls.Add(this.chkDoubletten);
			this.ultraGroupBox3.Location = new System.Drawing.Point(3, 285);
			this.ultraGroupBox3.Name = "ultraGroupBox3";
			this.ultraGroupBox3.Size = new System.Drawing.Size(353, 53);
			this.ultraGroupBox3.TabIndex = 5;
			this.ultraGroupBox3.TabStop = false;
			this.ultraGroupBox3.Text = "Buchungskontrolle";
			// 
			// chkDoubletten
			// 
			this.chkDoubletten.Location = new System.Drawing.Point(11, 19);
			this.chkDoubletten.Name = "chkDoubletten";
			this.chkDoubletten.Size = new System.Drawing.Size(298, 20);
			this.chkDoubletten.TabIndex = 7;
			this.chkDoubletten.Text = "Prüfen auf Dubletten";
			// 
			// ultraGroupBox4
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ultraGroupBox4, 2);
			this.ultraGroupBox4.Controls.Add(this.uchkSetLockedIfGreen);
			this.ultraGroupBox4.Location = new System.Drawing.Point(3, 344);
			this.ultraGroupBox4.Name = "ultraGroupBox4";
			this.ultraGroupBox4.Size = new System.Drawing.Size(353, 48);
			this.ultraGroupBox4.TabIndex = 7;
			this.ultraGroupBox4.TabStop = false;
			this.ultraGroupBox4.Text = "Gesperrtstatus";
			// 
			// uchkSetLockedIfGreen
			// 
			this.uchkSetLockedIfGreen.Location = new System.Drawing.Point(11, 20);
			this.uchkSetLockedIfGreen.Name = "uchkSetLockedIfGreen";
			this.uchkSetLockedIfGreen.Size = new System.Drawing.Size(278, 20);
			this.uchkSetLockedIfGreen.TabIndex = 8;
			this.uchkSetLockedIfGreen.Text = "Setzen, wenn Heftungsstatus grün ist";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(50, 399);
			this._btnOK.Margin = new System.Windows.Forms.Padding(50, 3, 50, 3);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 21);
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(229, 399);
			this._btnCancel.Margin = new System.Windows.Forms.Padding(50, 3, 50, 3);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 21);
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "Abbrechen";
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgNextDoc_UltraFormManager_Dock_Area_Left
			// 
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.Name = "_DlgNextDoc_UltraFormManager_Dock_Area_Left";
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 445);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgNextDoc_UltraFormManager_Dock_Area_Right
			// 
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(372, 32);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.Name = "_DlgNextDoc_UltraFormManager_Dock_Area_Right";
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 445);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgNextDoc_UltraFormManager_Dock_Area_Top
			// 
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.Name = "_DlgNextDoc_UltraFormManager_Dock_Area_Top";
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(380, 32);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgNextDoc_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 477);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.Name = "_DlgNextDoc_UltraFormManager_Dock_Area_Bottom";
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(380, 8);
			this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgNextDoc
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(380, 485);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._DlgNextDoc_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgNextDoc_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgNextDoc_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgNextDoc_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgNextDoc";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Einstellungen für die Übernahme in der Erfassung";
			this.Load += new System.EventHandler(this.DlgNextDoc_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._uos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkJumpByDocComplete)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.osView)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkDoubletten)).EndInit();
			this.ultraGroupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uchkSetLockedIfGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
