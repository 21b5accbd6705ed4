namespace Dralalio.Thmb
{
	partial class DlgPropertiesHeft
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
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPropertiesHeft));
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo appearance2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("UId in Zwischenablage kopieren", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
			this.DlgProperties_Fill_Panel = new System.Windows.Forms.Panel();
			this.btnIndexfields = new Infragistics.Win.Misc.UltraButton();
			this.ulArchivIDValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulArchivID = new Infragistics.Win.Misc.UltraLabel();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.ulExportDmsStatValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulExportDmsStat = new Infragistics.Win.Misc.UltraLabel();
			this.ulExportFibuStatValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulExportFibuStat = new Infragistics.Win.Misc.UltraLabel();
			this.ulUIdValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulUId = new Infragistics.Win.Misc.UltraLabel();
			this.ulDatumValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulAuthorValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulLockedStatValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulArchivStatValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulDocCounterValue = new Infragistics.Win.Misc.UltraLabel();
			this.ulNameValue = new Infragistics.Win.Misc.UltraLabel();
			this.utbOk = new Infragistics.Win.Misc.UltraButton();
			this.ulDatum = new Infragistics.Win.Misc.UltraLabel();
			this.ulLockedStat = new Infragistics.Win.Misc.UltraLabel();
			this.ulAuthor = new Infragistics.Win.Misc.UltraLabel();
			this.ulArchivStat = new Infragistics.Win.Misc.UltraLabel();
			this.ulPageCounter = new Infragistics.Win.Misc.UltraLabel();
			this.ulName = new Infragistics.Win.Misc.UltraLabel();
			this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ulDocHasWF_NOTE = new Infragistics.Win.Misc.UltraLabel();
			this.ulWF_HAS_USERNOTEStatValue = new Infragistics.Win.Misc.UltraLabel();
			this.DlgProperties_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgProperties_Fill_Panel
			// 
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulWF_HAS_USERNOTEStatValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDocHasWF_NOTE);
			this.DlgProperties_Fill_Panel.Controls.Add(this.btnIndexfields);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulArchivIDValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulArchivID);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ultraButton1);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulExportDmsStatValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulExportDmsStat);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulExportFibuStatValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulExportFibuStat);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulUIdValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulUId);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatumValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthorValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulLockedStatValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulArchivStatValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDocCounterValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulNameValue);
			this.DlgProperties_Fill_Panel.Controls.Add(this.utbOk);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatum);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulLockedStat);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthor);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulArchivStat);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageCounter);
			this.DlgProperties_Fill_Panel.Controls.Add(this.ulName);
			this.DlgProperties_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgProperties_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgProperties_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.DlgProperties_Fill_Panel.Name = "DlgProperties_Fill_Panel";
			this.DlgProperties_Fill_Panel.Size = new System.Drawing.Size(302, 391);
			this.DlgProperties_Fill_Panel.TabIndex = 0;
			// 
			// btnIndexfields
			// 
			this.btnIndexfields.Location = new System.Drawing.Point(8, 320);
			this.btnIndexfields.Name = "btnIndexfields";
			this.btnIndexfields.Size = new System.Drawing.Size(84, 23);
			this.btnIndexfields.TabIndex = 21;
			this.btnIndexfields.Text = "Indexfelder";
			this.btnIndexfields.Click += new System.EventHandler(this.btnIndexfields_Click);
			// 
			// ulArchivIDValue
			// 
			this.ulArchivIDValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulArchivIDValue.Location = new System.Drawing.Point(71, 205);
			this.ulArchivIDValue.Name = "ulArchivIDValue";
			this.ulArchivIDValue.Size = new System.Drawing.Size(228, 23);
			this.ulArchivIDValue.TabIndex = 20;
			this.ulArchivIDValue.Text = "value";
			// 
			// ulArchivID
			// 
			this.ulArchivID.Location = new System.Drawing.Point(8, 205);
			this.ulArchivID.Name = "ulArchivID";
			this.ulArchivID.Size = new System.Drawing.Size(58, 23);
			this.ulArchivID.TabIndex = 19;
			this.ulArchivID.Text = "ArchivUID:";
			// 
			// ultraButton1
			// 
			this.ultraButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			this.ultraButton1.Appearance = appearance1;
			this.ultraButton1.Location = new System.Drawing.Point(191, 354);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.Size = new System.Drawing.Size(26, 23);
			this.ultraButton1.TabIndex = 6;
			this.ultraButton1.Text = "";
			appearance2.ToolTipText = "UId in Zwischenablage kopieren";
			this.ultraToolTipManager1.SetUltraToolTip(this.ultraButton1, appearance2);
			this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
			// 
			// ulExportDmsStatValue
			// 
			this.ulExportDmsStatValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulExportDmsStatValue.Location = new System.Drawing.Point(100, 261);
			this.ulExportDmsStatValue.Name = "ulExportDmsStatValue";
			this.ulExportDmsStatValue.Size = new System.Drawing.Size(193, 23);
			this.ulExportDmsStatValue.TabIndex = 17;
			this.ulExportDmsStatValue.Text = "value";
			// 
			// ulExportDmsStat
			// 
			this.ulExportDmsStat.Location = new System.Drawing.Point(8, 261);
			this.ulExportDmsStat.Name = "ulExportDmsStat";
			this.ulExportDmsStat.Size = new System.Drawing.Size(84, 23);
			this.ulExportDmsStat.TabIndex = 16;
			this.ulExportDmsStat.Text = "Exportiert DMS:";
			// 
			// ulExportFibuStatValue
			// 
			this.ulExportFibuStatValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulExportFibuStatValue.Location = new System.Drawing.Point(101, 232);
			this.ulExportFibuStatValue.Name = "ulExportFibuStatValue";
			this.ulExportFibuStatValue.Size = new System.Drawing.Size(193, 23);
			this.ulExportFibuStatValue.TabIndex = 15;
			this.ulExportFibuStatValue.Text = "value";
			// 
			// ulExportFibuStat
			// 
			this.ulExportFibuStat.Location = new System.Drawing.Point(8, 232);
			this.ulExportFibuStat.Name = "ulExportFibuStat";
			this.ulExportFibuStat.Size = new System.Drawing.Size(84, 23);
			this.ulExportFibuStat.TabIndex = 14;
			this.ulExportFibuStat.Text = "Exportiert FiBu:";
			// 
			// ulUIdValue
			// 
			this.ulUIdValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulUIdValue.AutoSize = true;
			this.ulUIdValue.Location = new System.Drawing.Point(68, 7);
			this.ulUIdValue.Name = "ulUIdValue";
			this.ulUIdValue.Size = new System.Drawing.Size(23, 27);
			this.ulUIdValue.TabIndex = 1;
			this.ulUIdValue.Text = "value";
			// 
			// ulUId
			// 
			this.ulUId.Location = new System.Drawing.Point(8, 7);
			this.ulUId.Name = "ulUId";
			this.ulUId.Size = new System.Drawing.Size(49, 23);
			this.ulUId.TabIndex = 0;
			this.ulUId.Text = "UID:";
			// 
			// ulDatumValue
			// 
			this.ulDatumValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulDatumValue.Location = new System.Drawing.Point(68, 62);
			this.ulDatumValue.Name = "ulDatumValue";
			this.ulDatumValue.Size = new System.Drawing.Size(225, 23);
			this.ulDatumValue.TabIndex = 5;
			this.ulDatumValue.Text = "value";
			// 
			// ulAuthorValue
			// 
			this.ulAuthorValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulAuthorValue.Location = new System.Drawing.Point(68, 91);
			this.ulAuthorValue.Name = "ulAuthorValue";
			this.ulAuthorValue.Size = new System.Drawing.Size(225, 23);
			this.ulAuthorValue.TabIndex = 7;
			this.ulAuthorValue.Text = "value";
			// 
			// ulLockedStatValue
			// 
			this.ulLockedStatValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulLockedStatValue.Location = new System.Drawing.Point(71, 149);
			this.ulLockedStatValue.Name = "ulLockedStatValue";
			this.ulLockedStatValue.Size = new System.Drawing.Size(222, 23);
			this.ulLockedStatValue.TabIndex = 11;
			this.ulLockedStatValue.Text = "value";
			// 
			// ulArchivStatValue
			// 
			this.ulArchivStatValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulArchivStatValue.Location = new System.Drawing.Point(71, 178);
			this.ulArchivStatValue.Name = "ulArchivStatValue";
			this.ulArchivStatValue.Size = new System.Drawing.Size(225, 23);
			this.ulArchivStatValue.TabIndex = 13;
			this.ulArchivStatValue.Text = "value";
			// 
			// ulDocCounterValue
			// 
			this.ulDocCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulDocCounterValue.Location = new System.Drawing.Point(152, 120);
			this.ulDocCounterValue.Name = "ulDocCounterValue";
			this.ulDocCounterValue.Size = new System.Drawing.Size(141, 23);
			this.ulDocCounterValue.TabIndex = 9;
			this.ulDocCounterValue.Text = "value";
			// 
			// ulNameValue
			// 
			this.ulNameValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.ulNameValue.Location = new System.Drawing.Point(69, 33);
			this.ulNameValue.Name = "ulNameValue";
			this.ulNameValue.Size = new System.Drawing.Size(225, 23);
			this.ulNameValue.TabIndex = 3;
			this.ulNameValue.Text = "value";
			this.ulNameValue.UseMnemonic = false;
			// 
			// utbOk
			// 
			this.utbOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.utbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.utbOk.Location = new System.Drawing.Point(106, 354);
			this.utbOk.Name = "utbOk";
			this.utbOk.Size = new System.Drawing.Size(75, 23);
			this.utbOk.TabIndex = 18;
			this.utbOk.Text = "OK";
			this.utbOk.Click += new System.EventHandler(this.utbOk_Click);
			// 
			// ulDatum
			// 
			this.ulDatum.Location = new System.Drawing.Point(8, 62);
			this.ulDatum.Name = "ulDatum";
			this.ulDatum.Size = new System.Drawing.Size(49, 23);
			this.ulDatum.TabIndex = 4;
			this.ulDatum.Text = "Datum:";
			// 
			// ulLockedStat
			// 
			this.ulLockedStat.Location = new System.Drawing.Point(8, 149);
			this.ulLockedStat.Name = "ulLockedStat";
			this.ulLockedStat.Size = new System.Drawing.Size(55, 23);
			this.ulLockedStat.TabIndex = 10;
			this.ulLockedStat.Text = "Gesperrt:";
			// 
			// ulAuthor
			// 
			this.ulAuthor.Location = new System.Drawing.Point(8, 91);
			this.ulAuthor.Name = "ulAuthor";
			this.ulAuthor.Size = new System.Drawing.Size(49, 23);
			this.ulAuthor.TabIndex = 6;
			this.ulAuthor.Text = "Ersteller:";
			// 
			// ulArchivStat
			// 
			this.ulArchivStat.Location = new System.Drawing.Point(8, 178);
			this.ulArchivStat.Name = "ulArchivStat";
			this.ulArchivStat.Size = new System.Drawing.Size(55, 23);
			this.ulArchivStat.TabIndex = 12;
			this.ulArchivStat.Text = "Archiviert:";
			// 
			// ulPageCounter
			// 
			this.ulPageCounter.Location = new System.Drawing.Point(8, 120);
			this.ulPageCounter.MinimumSize = new System.Drawing.Size(129, 23);
			this.ulPageCounter.Name = "ulPageCounter";
			this.ulPageCounter.Size = new System.Drawing.Size(129, 23);
			this.ulPageCounter.TabIndex = 8;
			this.ulPageCounter.Text = "Anzahl der Dokumente:";
			// 
			// ulName
			// 
			this.ulName.Location = new System.Drawing.Point(8, 33);
			this.ulName.Name = "ulName";
			this.ulName.Size = new System.Drawing.Size(49, 23);
			this.ulName.TabIndex = 2;
			this.ulName.Text = "Name:";
			// 
			// ultraToolTipManager1
			// 
			this.ultraToolTipManager1.ContainingControl = this;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgPropertiesHeft_UltraFormManager_Dock_Area_Left
			// 
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (219)))), ((int) (((byte) (255)))));
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.Name = "_DlgPropertiesHeft_UltraFormManager_Dock_Area_Left";
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 391);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgPropertiesHeft_UltraFormManager_Dock_Area_Right
            // 
            this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (219)))), ((int) (((byte) (255)))));
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(310, 32);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.Name = "_DlgPropertiesHeft_UltraFormManager_Dock_Area_Right";
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 391);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgPropertiesHeft_UltraFormManager_Dock_Area_Top
            // 
            this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (219)))), ((int) (((byte) (255)))));
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.Name = "_DlgPropertiesHeft_UltraFormManager_Dock_Area_Top";
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(318, 32);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (219)))), ((int) (((byte) (255)))));
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 423);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom";
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(318, 8);
			this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ulDocHasWF_NOTE
            // 
            this.ulDocHasWF_NOTE.Location = new System.Drawing.Point(8, 291);
			this.ulDocHasWF_NOTE.Name = "ulDocHasWF_NOTE";
			this.ulDocHasWF_NOTE.Size = new System.Drawing.Size(93, 23);
			this.ulDocHasWF_NOTE.TabIndex = 22;
			this.ulDocHasWF_NOTE.Text = "WF Anmerkung:";
			// 
			// ulWF_HAS_USERNOTEStatValue
			// 
			this.ulWF_HAS_USERNOTEStatValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ulWF_HAS_USERNOTEStatValue.Location = new System.Drawing.Point(106, 290);
			this.ulWF_HAS_USERNOTEStatValue.Name = "ulWF_HAS_USERNOTEStatValue";
			this.ulWF_HAS_USERNOTEStatValue.Size = new System.Drawing.Size(154, 23);
			this.ulWF_HAS_USERNOTEStatValue.TabIndex = 23;
			this.ulWF_HAS_USERNOTEStatValue.Text = "value";
			// 
			// DlgPropertiesHeft
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(318, 431);
			this.Controls.Add(this.DlgProperties_Fill_Panel);
			this.Controls.Add(this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgPropertiesHeft";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Heftungseigenschaften";
			this.Load += new System.EventHandler(this.DlgProperties_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgPropertiesHeft_KeyDown);
			this.DlgProperties_Fill_Panel.ResumeLayout(false);
			this.DlgProperties_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion

        private System.Windows.Forms.Panel DlgProperties_Fill_Panel;
		private Infragistics.Win.Misc.UltraLabel ulAuthor;
		private Infragistics.Win.Misc.UltraLabel ulArchivStat;
		private Infragistics.Win.Misc.UltraLabel ulPageCounter;
		private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.Misc.UltraLabel ulNameValue;
        private Infragistics.Win.Misc.UltraButton utbOk;
        private Infragistics.Win.Misc.UltraLabel ulAuthorValue;
        private Infragistics.Win.Misc.UltraLabel ulArchivStatValue;
        private Infragistics.Win.Misc.UltraLabel ulDocCounterValue;
        private Infragistics.Win.Misc.UltraLabel ulDatumValue;
        private Infragistics.Win.Misc.UltraLabel ulDatum;
        private Infragistics.Win.Misc.UltraLabel ulUIdValue;
        private Infragistics.Win.Misc.UltraLabel ulUId;
        private Infragistics.Win.Misc.UltraLabel ulLockedStatValue;
        private Infragistics.Win.Misc.UltraLabel ulLockedStat;
        private Infragistics.Win.Misc.UltraLabel ulExportFibuStatValue;
        private Infragistics.Win.Misc.UltraLabel ulExportFibuStat;
        private Infragistics.Win.Misc.UltraLabel ulExportDmsStatValue;
        private Infragistics.Win.Misc.UltraLabel ulExportDmsStat;
		private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		private Infragistics.Win.Misc.UltraLabel ulArchivIDValue;
		private Infragistics.Win.Misc.UltraLabel ulArchivID;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesHeft_UltraFormManager_Dock_Area_Left;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesHeft_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesHeft_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesHeft_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraButton btnIndexfields;
		private Infragistics.Win.Misc.UltraLabel ulWF_HAS_USERNOTEStatValue;
		private Infragistics.Win.Misc.UltraLabel ulDocHasWF_NOTE;
	}
}
