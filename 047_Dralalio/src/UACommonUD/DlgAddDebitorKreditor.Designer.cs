using Dralalio.Context;

namespace Dralalio.UACommonUD
{
	partial class DlgAddDebitorKreditor
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this.txtKontoNummer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.label2 = new System.Windows.Forms.Label();
			this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.butErsterFreier = new System.Windows.Forms.Button();
			this.butLetzte = new System.Windows.Forms.Button();
			this.chkKrediIsLief = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.edLiefNr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtBeschreibung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblNummer = new System.Windows.Forms.Label();
			this.lblLiefNummer = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edLiefNr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).BeginInit();
			this.SuspendLayout();
			// 
			// txtKontoNummer
			// 
			this.txtKontoNummer.AutoSize = false;
			this.txtKontoNummer.Location = new System.Drawing.Point(3, 63);
			this.txtKontoNummer.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.txtKontoNummer.Name = "txtKontoNummer";
			this.txtKontoNummer.Size = new System.Drawing.Size(128, 20);
			this.txtKontoNummer.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(172, 241);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(68, 241);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 92);
			this.label2.Margin = new System.Windows.Forms.Padding(3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 13);
			this.label2.TabIndex = 22;
			this.label2.Text = "Bezeichnung : ";
			// 
			// ultraOptionSet1
			// 
			this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			valueListItem1.DataValue = "Default Item";
			valueListItem1.DisplayText = "Debitor";
			valueListItem1.Tag = 1;
			valueListItem2.DataValue = "ValueListItem1";
			valueListItem2.DisplayText = "Kreditor";
			valueListItem2.Tag = 2;
			this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
			this.ultraOptionSet1.Location = new System.Drawing.Point(12, 39);
			this.ultraOptionSet1.Name = "ultraOptionSet1";
			this.ultraOptionSet1.Size = new System.Drawing.Size(151, 17);
			this.ultraOptionSet1.TabIndex = 24;
			this.ultraOptionSet1.ValueChanged += new System.EventHandler(this.ultraOptionSet1_ValueChanged);
			// 
			// butErsterFreier
			// 
			this.butErsterFreier.Location = new System.Drawing.Point(140, 63);
			this.butErsterFreier.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.butErsterFreier.Name = "butErsterFreier";
			this.butErsterFreier.Size = new System.Drawing.Size(75, 23);
			this.butErsterFreier.TabIndex = 4;
			this.butErsterFreier.Text = "Erste Freie";
			this.butErsterFreier.UseVisualStyleBackColor = true;
			this.butErsterFreier.Click += new System.EventHandler(this.butErsterFreier_Click);
			// 
			// butLetzte
			// 
			this.butLetzte.Location = new System.Drawing.Point(226, 63);
			this.butLetzte.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.butLetzte.Name = "butLetzte";
			this.butLetzte.Size = new System.Drawing.Size(75, 23);
			this.butLetzte.TabIndex = 5;
			this.butLetzte.Text = "Letzte";
			this.butLetzte.UseVisualStyleBackColor = true;
			this.butLetzte.Click += new System.EventHandler(this.butLetzte_Click);
			// 
			// chkKrediIsLief
			// 
			this.chkKrediIsLief.AutoSize = true;
			this.chkKrediIsLief.Enabled = false;
			this.chkKrediIsLief.Location = new System.Drawing.Point(150, 39);
			this.chkKrediIsLief.Name = "chkKrediIsLief";
			this.chkKrediIsLief.Size = new System.Drawing.Size(155, 17);
			this.chkKrediIsLief.TabIndex = 34;
			this.chkKrediIsLief.Text = "Lieferantennr. ist Kreditornr.";
			this.chkKrediIsLief.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(140, 19);
			this.button1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 22);
			this.button1.TabIndex = 1;
			this.button1.Text = "Erste Freie";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.butErsterFreier_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(226, 19);
			this.button2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 22);
			this.button2.TabIndex = 2;
			this.button2.Text = "Letzte";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Visible = false;
			this.button2.Click += new System.EventHandler(this.butLetzte_Click);
			// 
			// _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left
			// 
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.Name = "_DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left";
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 262);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right
			// 
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(325, 32);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.Name = "_DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right";
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 262);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top
			// 
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.Name = "_DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top";
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(333, 32);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 294);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom";
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(333, 8);
			this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83F));
			this.tableLayoutPanel1.Controls.Add(this.edLiefNr, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.butLetzte, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.button2, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.butErsterFreier, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.txtKontoNummer, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.button1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.txtBeschreibung, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.lblNummer, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblLiefNummer, 0, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 62);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(306, 158);
			this.tableLayoutPanel1.TabIndex = 39;
			// 
			// edLiefNr
			// 
			this.edLiefNr.AutoSize = false;
			this.edLiefNr.Location = new System.Drawing.Point(3, 19);
			this.edLiefNr.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.edLiefNr.Name = "edLiefNr";
			this.edLiefNr.Size = new System.Drawing.Size(128, 20);
			this.edLiefNr.TabIndex = 0;
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.AutoSize = false;
			this.tableLayoutPanel1.SetColumnSpan(this.txtBeschreibung, 3);
			this.txtBeschreibung.Location = new System.Drawing.Point(3, 108);
			this.txtBeschreibung.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.Size = new System.Drawing.Size(298, 20);
			this.txtBeschreibung.TabIndex = 6;
			// 
			// lblNummer
			// 
			this.lblNummer.Location = new System.Drawing.Point(3, 47);
			this.lblNummer.Margin = new System.Windows.Forms.Padding(3);
			this.lblNummer.Name = "lblNummer";
			this.lblNummer.Size = new System.Drawing.Size(86, 13);
			this.lblNummer.TabIndex = 22;
			this.lblNummer.Text = "Nummer: ";
			// 
			// lblLiefNummer
			// 
			this.lblLiefNummer.Location = new System.Drawing.Point(3, 3);
			this.lblLiefNummer.Margin = new System.Windows.Forms.Padding(3);
			this.lblLiefNummer.Name = "lblLiefNummer";
			this.lblLiefNummer.Size = new System.Drawing.Size(108, 13);
			this.lblLiefNummer.TabIndex = 22;
			this.lblLiefNummer.Text = "Lieferantennummer";
			// 
			// DlgAddDebitorKreditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(333, 302);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.chkKrediIsLief);
			this.Controls.Add(this.ultraOptionSet1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAddDebitorKreditor";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hinzufügen";
			this.Load += new System.EventHandler(this.DlgAddDebitorKreditor_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edLiefNr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKontoNummer;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private System.Windows.Forms.Label label2;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddDebitorKreditor_UltraFormManager_Dock_Area_Bottom;
		private System.Windows.Forms.Button butLetzte;
		private System.Windows.Forms.Button butErsterFreier;
		private System.Windows.Forms.CheckBox chkKrediIsLief;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBeschreibung;
		private System.Windows.Forms.Label lblNummer;
		private System.Windows.Forms.Label lblLiefNummer;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor edLiefNr;
	}
}
