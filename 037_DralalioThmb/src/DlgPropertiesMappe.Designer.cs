using Infragistics.Win;
namespace Dralalio.Thmb
{
	partial class DlgPropertiesMappe
	{
		/// <summary>
		///  Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		///  Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		///  Erforderliche Methode für die Designerunterstützung. Der Inhalt der
		///  Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPropertiesMappe));
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("UId in Zwischenablage kopieren", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.DlgProperties_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ulPageCounterValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulPageCounter = new Infragistics.Win.Misc.UltraLabel();
            this.ulUIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulUId = new Infragistics.Win.Misc.UltraLabel();
            this.ulDatumValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulHeftCounterValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulAuthorValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulNameValue = new Infragistics.Win.Misc.UltraLabel();
            this.utbOk = new Infragistics.Win.Misc.UltraButton();
            this.ulHeftCounter = new Infragistics.Win.Misc.UltraLabel();
            this.ulDatum = new Infragistics.Win.Misc.UltraLabel();
            this.ulAuthor = new Infragistics.Win.Misc.UltraLabel();
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ulInfo = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgProperties_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgProperties_Fill_Panel
            // 
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulInfo);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ultraButton1);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageCounterValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageCounter);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulUIdValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulUId);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatumValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulHeftCounterValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthorValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulNameValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.utbOk);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulHeftCounter);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatum);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthor);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulName);
            this.DlgProperties_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgProperties_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgProperties_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgProperties_Fill_Panel.Name = "DlgProperties_Fill_Panel";
            this.DlgProperties_Fill_Panel.Size = new System.Drawing.Size(496, 258);
            this.DlgProperties_Fill_Panel.TabIndex = 0;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            this.ultraButton1.Appearance = appearance1;
            this.ultraButton1.Location = new System.Drawing.Point(291, 223);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(26, 23);
            this.ultraButton1.TabIndex = 7;
            this.ultraButton1.Text = "";
            ultraToolTipInfo4.ToolTipText = "UId in Zwischenablage kopieren";
            this.ultraToolTipManager1.SetUltraToolTip(this.ultraButton1, ultraToolTipInfo4);
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ulPageCounterValue
            // 
            this.ulPageCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPageCounterValue.Location = new System.Drawing.Point(144, 183);
            this.ulPageCounterValue.Name = "ulPageCounterValue";
            this.ulPageCounterValue.Size = new System.Drawing.Size(346, 23);
            this.ulPageCounterValue.TabIndex = 6;
            this.ulPageCounterValue.Text = "value";
            // 
            // ulPageCounter
            // 
            this.ulPageCounter.Location = new System.Drawing.Point(8, 183);
            this.ulPageCounter.Name = "ulPageCounter";
            this.ulPageCounter.Size = new System.Drawing.Size(129, 23);
            this.ulPageCounter.TabIndex = 5;
            this.ulPageCounter.Text = "Anzahl der Dokumente:";
            // 
            // ulUIdValue
            // 
            this.ulUIdValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulUIdValue.Location = new System.Drawing.Point(71, 6);
            this.ulUIdValue.Name = "ulUIdValue";
            this.ulUIdValue.Size = new System.Drawing.Size(419, 23);
            this.ulUIdValue.TabIndex = 4;
            this.ulUIdValue.Text = "value";
            // 
            // ulUId
            // 
            this.ulUId.Location = new System.Drawing.Point(8, 6);
            this.ulUId.Name = "ulUId";
            this.ulUId.Size = new System.Drawing.Size(49, 23);
            this.ulUId.TabIndex = 3;
            this.ulUId.Text = "UID:";
            // 
            // ulDatumValue
            // 
            this.ulDatumValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulDatumValue.Location = new System.Drawing.Point(71, 64);
            this.ulDatumValue.Name = "ulDatumValue";
            this.ulDatumValue.Size = new System.Drawing.Size(419, 23);
            this.ulDatumValue.TabIndex = 2;
            this.ulDatumValue.Text = "value";
            // 
            // ulHeftCounterValue
            // 
            this.ulHeftCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulHeftCounterValue.Location = new System.Drawing.Point(144, 158);
            this.ulHeftCounterValue.Name = "ulHeftCounterValue";
            this.ulHeftCounterValue.Size = new System.Drawing.Size(346, 23);
            this.ulHeftCounterValue.TabIndex = 2;
            this.ulHeftCounterValue.Text = "value";
            // 
            // ulAuthorValue
            // 
            this.ulAuthorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulAuthorValue.Location = new System.Drawing.Point(71, 93);
            this.ulAuthorValue.Name = "ulAuthorValue";
            this.ulAuthorValue.Size = new System.Drawing.Size(419, 23);
            this.ulAuthorValue.TabIndex = 2;
            this.ulAuthorValue.Text = "value";
            // 
            // ulNameValue
            // 
            this.ulNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulNameValue.Location = new System.Drawing.Point(71, 35);
            this.ulNameValue.Name = "ulNameValue";
            this.ulNameValue.Size = new System.Drawing.Size(419, 23);
            this.ulNameValue.TabIndex = 2;
            this.ulNameValue.Text = "value";
            this.ulNameValue.UseMnemonic = false;
            // 
            // utbOk
            // 
            this.utbOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.utbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.utbOk.Location = new System.Drawing.Point(206, 223);
            this.utbOk.Name = "utbOk";
            this.utbOk.Size = new System.Drawing.Size(75, 23);
            this.utbOk.TabIndex = 1;
            this.utbOk.Text = "OK";
            this.utbOk.Click += new System.EventHandler(this.utbOk_Click);
            // 
            // ulHeftCounter
            // 
            this.ulHeftCounter.Location = new System.Drawing.Point(8, 158);
            this.ulHeftCounter.Name = "ulHeftCounter";
            this.ulHeftCounter.Size = new System.Drawing.Size(117, 23);
            this.ulHeftCounter.TabIndex = 0;
            this.ulHeftCounter.Text = "Anzahl der Heftungen:";
            // 
            // ulDatum
            // 
            this.ulDatum.Location = new System.Drawing.Point(8, 64);
            this.ulDatum.Name = "ulDatum";
            this.ulDatum.Size = new System.Drawing.Size(49, 23);
            this.ulDatum.TabIndex = 0;
            this.ulDatum.Text = "Datum:";
            // 
            // ulAuthor
            // 
            this.ulAuthor.Location = new System.Drawing.Point(8, 93);
            this.ulAuthor.Name = "ulAuthor";
            this.ulAuthor.Size = new System.Drawing.Size(49, 23);
            this.ulAuthor.TabIndex = 0;
            this.ulAuthor.Text = "Ersteller:";
            // 
            // ulName
            // 
            this.ulName.Location = new System.Drawing.Point(8, 35);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(49, 23);
            this.ulName.TabIndex = 0;
            this.ulName.Text = "Name:";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // ulInfo
            // 
            this.ulInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulInfo.Location = new System.Drawing.Point(71, 122);
            this.ulInfo.Name = "ulInfo";
            this.ulInfo.Size = new System.Drawing.Size(346, 23);
            this.ulInfo.TabIndex = 9;
            this.ulInfo.Text = "value";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(7, 124);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(50, 23);
            this.ultraLabel2.TabIndex = 8;
            this.ultraLabel2.Text = "Info:";
            // 
            // _DlgPropertiesMappe_UltraFormManager_Dock_Area_Left
            // 
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.Name = "_DlgPropertiesMappe_UltraFormManager_Dock_Area_Left";
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 258);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgPropertiesMappe_UltraFormManager_Dock_Area_Right
            // 
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(504, 32);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.Name = "_DlgPropertiesMappe_UltraFormManager_Dock_Area_Right";
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 258);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgPropertiesMappe_UltraFormManager_Dock_Area_Top
            // 
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.Name = "_DlgPropertiesMappe_UltraFormManager_Dock_Area_Top";
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(512, 32);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 290);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom";
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(512, 8);
            this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgPropertiesMappe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(512, 298);
            this.Controls.Add(this.DlgProperties_Fill_Panel);
            this.Controls.Add(this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPropertiesMappe";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mappeneigenschaften";
            this.Load += new System.EventHandler(this.DlgProperties_Load);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgPropertiesMappe_KeyDown);
            this.DlgProperties_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.Panel DlgProperties_Fill_Panel;
        private Infragistics.Win.Misc.UltraLabel ulAuthor;
        private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.Misc.UltraLabel ulNameValue;
        private Infragistics.Win.Misc.UltraButton utbOk;
        private Infragistics.Win.Misc.UltraLabel ulAuthorValue;
        private Infragistics.Win.Misc.UltraLabel ulDatumValue;
        private Infragistics.Win.Misc.UltraLabel ulDatum;
        private Infragistics.Win.Misc.UltraLabel ulUIdValue;
        private Infragistics.Win.Misc.UltraLabel ulUId;
        private Infragistics.Win.Misc.UltraLabel ulHeftCounterValue;
        private Infragistics.Win.Misc.UltraLabel ulHeftCounter;
        private Infragistics.Win.Misc.UltraLabel ulPageCounterValue;
        private Infragistics.Win.Misc.UltraLabel ulPageCounter;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesMappe_UltraFormManager_Dock_Area_Left;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesMappe_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesMappe_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesMappe_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraLabel ulInfo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    }
}
