namespace Dralalio.UACommonDlg
{
    partial class BuWkViewDoc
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AlsGeprueftMarkieren", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUnlink");
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbEditHighlighting = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbEditHighlighting");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnAddHighlight", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnDeleteHighlight", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnMouse", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateSplit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUnlink");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnAddHighlight", "");
            Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnDeleteHighlight", "");
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("btnMouse", "");
            Infragistics.Win.Appearance appearance164 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateSplit");
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuWkViewDoc));
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool38 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AlsGeprueftMarkieren", "");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this._BuWkViewDoc_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BuWkViewDoc_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BuWkViewDoc_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.tsInvoiceValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsInvoiceAmount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDocValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDocAmount = new System.Windows.Forms.ToolStripStatusLabel();
            this.orderGrid1 = new OrderGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _BuWkViewDoc_Toolbars_Dock_Area_Left
            // 
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.Name = "_BuWkViewDoc_Toolbars_Dock_Area_Left";
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 460);
            this._BuWkViewDoc_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingSize = new System.Drawing.Size(225, 26);
            ((Infragistics.Win.UltraWinToolbars.UltraToolbarBase)(ultraToolbar1)).NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            buttonTool3,
            buttonTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "UltraToolbar1";
            // 
            // utbEditHighlighting
            // 
            utbEditHighlighting.DockedColumn = 1;
            utbEditHighlighting.DockedRow = 0;
            utbEditHighlighting.FloatingLocation = new System.Drawing.Point(414, 290);
            utbEditHighlighting.FloatingSize = new System.Drawing.Size(107, 24);
            ((Infragistics.Win.UltraWinToolbars.UltraToolbarBase)(utbEditHighlighting)).NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            buttonTool11});
            utbEditHighlighting.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            utbEditHighlighting.Text = "utbEditHighlighting";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            utbEditHighlighting});
            appearance1.Image = global::Dralalio.Properties.Resources.Refresh_Green16;
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool16.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool16.SharedPropsInternal.ToolTipText = "Aktualisieren [F5]";
            appearance2.Image = global::Dralalio.Properties.Resources.Removehyperlink;
            buttonTool17.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool17.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool17.SharedPropsInternal.ToolTipText = "Zuordnung aufheben";
            appearance162.Image = global::Dralalio.Properties.Resources.Edit;
            stateButtonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance162;
            stateButtonTool11.SharedPropsInternal.ToolTipText = "Datensatz auf dem Dokument markieren";
            appearance163.Image = global::Dralalio.Properties.Resources._1447_eraser_48x48;
            stateButtonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance163;
            stateButtonTool12.SharedPropsInternal.ToolTipText = "Markierung auf dem Dokument entfernen";
            appearance164.Image = global::Dralalio.Properties.Resources.Zeiger;
            stateButtonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance164;
            stateButtonTool13.SharedPropsInternal.ToolTipText = "Standard-Cursor aktivieren.";
            appearance166.Image = ((object)(resources.GetObject("appearance6.Image")));
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance166;
            buttonTool18.SharedPropsInternal.Caption = "Als Aufteilung hinzufügen";
            appearance14.Image = global::Dralalio.Properties.Resources.OK16;
            stateButtonTool38.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            appearance4.Image = global::Dralalio.Properties.Resources.OK16;
            stateButtonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            stateButtonTool38.SharedPropsInternal.Caption = "Als geprüft markieren";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool17,
            stateButtonTool11,
            stateButtonTool12,
            stateButtonTool13,
            buttonTool18,
            stateButtonTool38});
            this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _BuWkViewDoc_Toolbars_Dock_Area_Right
            // 
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1101, 27);
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.Name = "_BuWkViewDoc_Toolbars_Dock_Area_Right";
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 460);
            this._BuWkViewDoc_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _BuWkViewDoc_Toolbars_Dock_Area_Top
            // 
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.Name = "_BuWkViewDoc_Toolbars_Dock_Area_Top";
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1101, 27);
            this._BuWkViewDoc_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _BuWkViewDoc_Toolbars_Dock_Area_Bottom
            // 
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 487);
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.Name = "_BuWkViewDoc_Toolbars_Dock_Area_Bottom";
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1101, 0);
            this._BuWkViewDoc_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsInvoiceValue,
            this.tsInvoiceAmount,
            this.tsDocValue,
            this.tsDocAmount});
            this.statusStrip2.Location = new System.Drawing.Point(0, 487);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(1101, 22);
            this.statusStrip2.TabIndex = 41;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // tsInvoiceValue
            // 
            this.tsInvoiceValue.Name = "tsInvoiceValue";
            this.tsInvoiceValue.Size = new System.Drawing.Size(109, 17);
            this.tsInvoiceValue.Text = "Rechnungssumme:";
            // 
            // tsInvoiceAmount
            // 
            this.tsInvoiceAmount.AutoSize = false;
            this.tsInvoiceAmount.Name = "tsInvoiceAmount";
            this.tsInvoiceAmount.Size = new System.Drawing.Size(70, 17);
            this.tsInvoiceAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsDocValue
            // 
            this.tsDocValue.Name = "tsDocValue";
            this.tsDocValue.Size = new System.Drawing.Size(115, 17);
            this.tsDocValue.Text = "Zuordnungssumme:";
            // 
            // tsDocAmount
            // 
            this.tsDocAmount.AutoSize = false;
            this.tsDocAmount.Name = "tsDocAmount";
            this.tsDocAmount.Size = new System.Drawing.Size(70, 17);
            this.tsDocAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // orderGrid1
            // 
            this.orderGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderGrid1.Location = new System.Drawing.Point(0, 27);
            this.orderGrid1.Name = "orderGrid1";
            this.orderGrid1.Size = new System.Drawing.Size(1101, 460);
            this.orderGrid1.TabIndex = 0;
            this.orderGrid1.Load += new System.EventHandler(this.orderGrid1_Load);
            // 
            // BuWkViewDoc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.orderGrid1);
            this.Controls.Add(this._BuWkViewDoc_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BuWkViewDoc_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BuWkViewDoc_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.statusStrip2);
            this.Controls.Add(this._BuWkViewDoc_Toolbars_Dock_Area_Top);
            this.Name = "BuWkViewDoc";
            this.Size = new System.Drawing.Size(1101, 509);
            this.Load += new System.EventHandler(this.BuWkViewDoc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private OrderGrid orderGrid1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BuWkViewDoc_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BuWkViewDoc_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BuWkViewDoc_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BuWkViewDoc_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripStatusLabel tsInvoiceValue;
        private System.Windows.Forms.ToolStripStatusLabel tsInvoiceAmount;
        private System.Windows.Forms.ToolStripStatusLabel tsDocValue;
        private System.Windows.Forms.ToolStripStatusLabel tsDocAmount;
    }
}
