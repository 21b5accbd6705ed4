/*
 * Shows a modal dialog for picking an XML export version number. The constructor stores the
 * starting version and a flag. On first show, the Load handler fills the combo box from one of two
 * fixed item lists and preselects the entry whose data value matches the stored version. Clicking
 * Apply writes the chosen entry's data value back into the same field. The caller then reads that
 * field through GetVersion once ShowDialog has returned.
 */
using System.Collections.Generic;

namespace Dralalio.UACommonDlg
{
    public class DlgXmlExportVersion : System.Windows.Forms.Form
    {
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgXlmExportVersion_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXlmExportVersion_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXlmExportVersion_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXlmExportVersion_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnApply;
        private Infragistics.Win.Misc.UltraLabel ulExpVersionn;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceExpVersion;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;

        /// <summary>
        /// Holds the version passed to the constructor and, after Apply, the data value of the
        /// chosen entry. On Cancel it keeps the constructor value, even if no listed entry has that
        /// value.
        /// </summary>
        private int _nVersion = 0;
        /// <summary>
        /// Decides in the Load handler which item list fills the combo box.
        /// </summary>
        private bool _bVALLERAEnabled = false;

        private System.ComponentModel.IContainer components = null;

        
        public DlgXmlExportVersion(int nVersion, bool bVALLERAEnabled)
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces whatever font the designer code
            // applied to the form.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);

            _nVersion = nVersion;
            _bVALLERAEnabled = bVALLERAEnabled;
            // The combo box stays empty until the form is first shown, because items are only
            // added in this handler. It relies on the two fields assigned just above.
            Load += new System.EventHandler(DlgXlmExportVersion_Load);
        }

        private void DlgXlmExportVersion_Load(object sender, System.EventArgs e)
        {
            if (!_bVALLERAEnabled)
            {
                uceExpVersion.Items.AddRange(NoneVALLERAExportItems());
            }
            else uceExpVersion.Items.AddRange(VALLERAExportItems());

            // Matching compares string forms, so a stored version of 7 selects " 8. Ausgabe …".
            // Each label's leading number is its data value plus one.
            foreach (Infragistics.Win.ValueListItem item in uceExpVersion.Items)
            {
                if (item.DataValue.ToString() == _nVersion.ToString())
                {
                    uceExpVersion.SelectedItem = item;
                    break;
                }
            }

            // When nothing matched, the first entry is selected instead. For example, version 0
            // with the flag set finds no match because that list starts at 3. Entry 3 is then
            // shown and would be stored if the user clicks Apply.
            if (uceExpVersion.SelectedItem == null) uceExpVersion.SelectedIndex = 0;
        }

        /// <summary>
        /// Meaningful only after the dialog has closed; before Load and Apply it returns the
        /// constructor value unchanged.
        /// </summary>
        public int GetVersion()
        {
            return _nVersion;
        }

        private void ubtnApply_Click(object sender, System.EventArgs e)
        {
            // Runs before the dialog closes, because ubtnApply's DialogResult of OK ends
            // ShowDialog after this handler returns. If the data value is not an integer, TryParse
            // sets _nVersion to 0.
            if (uceExpVersion.SelectedItem == null) _nVersion = 0;
            else
            {
                int.TryParse(uceExpVersion.SelectedItem.DataValue.ToString(), out _nVersion);
            }
        }

        private void uceExpVersion_ValueChanged(object sender, System.EventArgs e)
        {

        }

        private void uceExpVersion_SelectionChangeCommitted(object sender, System.EventArgs e)
        {

        }

        private void uceExpVersion_SelectionChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Lists the same entries as NoneVALLERAExportItems without data values 0 to 2. Keep the values
        /// of both lists in step with each other.
        /// </summary>
        private Infragistics.Win.ValueListItem[] VALLERAExportItems()
        {
            List<Infragistics.Win.ValueListItem> items = new List<Infragistics.Win.ValueListItem>();

            items.Add(new Infragistics.Win.ValueListItem(3, " 4. Ausgabe mit UK und VALLERA"));
            items.Add(new Infragistics.Win.ValueListItem(4, " 5. Ausgabe mit UK, VALLERA und WE"));
            items.Add(new Infragistics.Win.ValueListItem(5, " 6. Ausgabe mit UK, VALLERA und WE (Erweitert)"));
            items.Add(new Infragistics.Win.ValueListItem(6, " 7. Ausgabe mit UK, VALLERA, WE (Erweitert), PLZ (AN) und LKZ"));
            items.Add(new Infragistics.Win.ValueListItem(7, " 8. Ausgabe mit UK, VALLERA, WE (Erweitert), PLZ (AN), LKZ und ExtIdx"));
            items.Add(new Infragistics.Win.ValueListItem(8, " 9. Ausgabe mit UK, VALLERA, WE, PLZ (AN), LKZ, ExtIdx und Verlinkungen"));
            items.Add(new Infragistics.Win.ValueListItem(9, "10. Ausgabe mit UK, VALLERA, WE, PLZ (AN), LKZ, ExtIdx, Verlinkungen und Leistungsdatum"));
            items.Add(new Infragistics.Win.ValueListItem(10, "11. Ausgabe wie Version 10 plus KA und EPCQR"));
            items.Add(new Infragistics.Win.ValueListItem(11, "12. Ausgabe wie Version 11 plus W-IdNr. in PERSONENKONTEN und MANDANTEN"));

            return items.ToArray();
        }

        /// <summary>
        /// Lists data values 0 to 11 in ascending order.
        /// </summary>
        private Infragistics.Win.ValueListItem[] NoneVALLERAExportItems()
        {
            List<Infragistics.Win.ValueListItem> items = new List<Infragistics.Win.ValueListItem>();

            items.Add(new Infragistics.Win.ValueListItem(0, " 1. Standard XMLExport"));
            items.Add(new Infragistics.Win.ValueListItem(1, " 2. Ausgabe mit MwSt, BIC1, BIC2"));
            items.Add(new Infragistics.Win.ValueListItem(2, " 3. Ausgabe mit Unterkonten"));
            items.Add(new Infragistics.Win.ValueListItem(3, " 4. Ausgabe mit UK und VALLERA"));
            items.Add(new Infragistics.Win.ValueListItem(4, " 5. Ausgabe mit UK, VALLERA und WE"));
            items.Add(new Infragistics.Win.ValueListItem(5, " 6. Ausgabe mit UK, VALLERA und WE (Erweitert)"));
            items.Add(new Infragistics.Win.ValueListItem(6, " 7. Ausgabe mit UK, VALLERA, WE (Erweitert), PLZ (AN) und LKZ"));
            items.Add(new Infragistics.Win.ValueListItem(7, " 8. Ausgabe mit UK, VALLERA, WE (Erweitert), PLZ (AN), LKZ und ExtIdx"));
            items.Add(new Infragistics.Win.ValueListItem(8, " 9. Ausgabe mit UK, VALLERA, WE, PLZ (AN), LKZ, ExtIdx und Verlinkungen"));
            items.Add(new Infragistics.Win.ValueListItem(9, "10. Ausgabe mit UK, VALLERA, WE, PLZ (AN), LKZ, ExtIdx, Verlinkungen und Leistungsdatum"));
            items.Add(new Infragistics.Win.ValueListItem(10, "11. Ausgabe wie Version 10 plus KA und EPCQR"));
            items.Add(new Infragistics.Win.ValueListItem(11, "12. Ausgabe wie Version 11 plus W-IdNr. in PERSONENKONTEN und MANDANTEN"));

            return items.ToArray();
        }

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Disposes the designer's component container, when there is one, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Enter triggers ubtnApply and Escape triggers ubtnCancel through AcceptButton and
        /// CancelButton. Each button's DialogResult closes the dialog. The combo box uses
        /// DropDownList style, so only listed entries can be chosen, never typed text.
        /// </summary>
        private void InitializeComponent()
        {
            this.DlgXlmExportVersion_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnApply = new Infragistics.Win.Misc.UltraButton();
            this.ulExpVersionn = new Infragistics.Win.Misc.UltraLabel();
            this.uceExpVersion = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgXlmExportVersion_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceExpVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // DlgXlmExportVersion_Fill_Panel
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel17);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel18);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel15);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel16);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel13);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel14);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel12);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel11);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel10);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel9);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel8);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel7);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel4);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel3);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel6);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel5);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ubtnApply);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.ulExpVersionn);
            this.DlgXlmExportVersion_Fill_Panel.Controls.Add(this.uceExpVersion);
            this.DlgXlmExportVersion_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgXlmExportVersion_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgXlmExportVersion_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgXlmExportVersion_Fill_Panel.Name = "DlgXlmExportVersion_Fill_Panel";
            this.DlgXlmExportVersion_Fill_Panel.Size = new System.Drawing.Size(381, 310);
            this.DlgXlmExportVersion_Fill_Panel.TabIndex = 0;
            // ultraLabel17
            this.ultraLabel17.Location = new System.Drawing.Point(82, 240);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel17.TabIndex = 38;
            this.ultraLabel17.Text = "Wirtschafts-Identifikationsnummer";
            // ultraLabel18
            this.ultraLabel18.Location = new System.Drawing.Point(24, 240);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(48, 15);
            this.ultraLabel18.TabIndex = 37;
            this.ultraLabel18.Text = "W-IdNr.::";
            // ultraLabel15
            this.ultraLabel15.Location = new System.Drawing.Point(82, 219);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel15.TabIndex = 36;
            this.ultraLabel15.Text = "EPC-QR-Code Inhalt";
            // ultraLabel16
            this.ultraLabel16.Location = new System.Drawing.Point(24, 219);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(48, 15);
            this.ultraLabel16.TabIndex = 35;
            this.ultraLabel16.Text = "EPCQR:";
            // ultraLabel13
            this.ultraLabel13.Location = new System.Drawing.Point(82, 198);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel13.TabIndex = 34;
            this.ultraLabel13.Text = "Kostenstellenaufteilungen";
            // ultraLabel14
            this.ultraLabel14.Location = new System.Drawing.Point(24, 198);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel14.TabIndex = 33;
            this.ultraLabel14.Text = "KA:";
            // ultraLabel12
            this.ultraLabel12.Location = new System.Drawing.Point(82, 177);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel12.TabIndex = 32;
            this.ultraLabel12.Text = "Externer Index";
            // ultraLabel11
            this.ultraLabel11.Location = new System.Drawing.Point(24, 177);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel11.TabIndex = 31;
            this.ultraLabel11.Text = "ExtIdx:";
            // ultraLabel10
            this.ultraLabel10.Location = new System.Drawing.Point(24, 156);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel10.TabIndex = 30;
            this.ultraLabel10.Text = "WE:";
            // ultraLabel9
            this.ultraLabel9.Location = new System.Drawing.Point(24, 135);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel9.TabIndex = 29;
            this.ultraLabel9.Text = "UK:";
            // ultraLabel8
            this.ultraLabel8.Location = new System.Drawing.Point(24, 114);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(54, 15);
            this.ultraLabel8.TabIndex = 28;
            this.ultraLabel8.Text = "PLZ (AN):";
            // ultraLabel7
            this.ultraLabel7.Location = new System.Drawing.Point(24, 93);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel7.TabIndex = 27;
            this.ultraLabel7.Text = "LKZ:";
            // ultraLabel4
            this.ultraLabel4.Location = new System.Drawing.Point(24, 72);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel4.TabIndex = 26;
            this.ultraLabel4.Text = "VALLERA:";
            // ultraLabel3
            this.ultraLabel3.Location = new System.Drawing.Point(82, 156);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel3.TabIndex = 25;
            this.ultraLabel3.Text = "Wareneingang";
            // ultraLabel6
            this.ultraLabel6.Location = new System.Drawing.Point(82, 135);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel6.TabIndex = 24;
            this.ultraLabel6.Text = "Unterkonten";
            // ultraLabel5
            this.ultraLabel5.Location = new System.Drawing.Point(82, 114);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel5.TabIndex = 23;
            this.ultraLabel5.Text = "Postleitzahl (Alphanumerisch)";
            // ultraLabel2
            this.ultraLabel2.Location = new System.Drawing.Point(82, 93);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel2.TabIndex = 20;
            this.ultraLabel2.Text = "Länderkennzeichnung";
            // ultraLabel1
            this.ultraLabel1.Location = new System.Drawing.Point(82, 72);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(212, 15);
            this.ultraLabel1.TabIndex = 19;
            this.ultraLabel1.Text = "Kontonummernerweiterung";
            // ubtnCancel
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(200, 272);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(84, 23);
            this.ubtnCancel.TabIndex = 17;
            this.ubtnCancel.Text = "Abbrechen";
            // ubtnApply
            this.ubtnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubtnApply.Location = new System.Drawing.Point(97, 272);
            this.ubtnApply.Name = "ubtnApply";
            this.ubtnApply.Size = new System.Drawing.Size(84, 23);
            this.ubtnApply.TabIndex = 16;
            this.ubtnApply.Text = "Übernehmen";
            this.ubtnApply.Click += new System.EventHandler(this.ubtnApply_Click);
            // ulExpVersionn
            this.ulExpVersionn.Location = new System.Drawing.Point(24, 22);
            this.ulExpVersionn.Name = "ulExpVersionn";
            this.ulExpVersionn.Size = new System.Drawing.Size(46, 15);
            this.ulExpVersionn.TabIndex = 15;
            this.ulExpVersionn.Text = "Version:";
            // uceExpVersion
            this.uceExpVersion.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceExpVersion.Location = new System.Drawing.Point(24, 40);
            this.uceExpVersion.Name = "uceExpVersion";
            this.uceExpVersion.ShowOverflowIndicator = true;
            this.uceExpVersion.Size = new System.Drawing.Size(337, 21);
            this.uceExpVersion.TabIndex = 14;
            this.uceExpVersion.SelectionChangeCommitted += new System.EventHandler(this.uceExpVersion_SelectionChangeCommitted);
            this.uceExpVersion.SelectionChanged += new System.EventHandler(this.uceExpVersion_SelectionChanged);
            this.uceExpVersion.ValueChanged += new System.EventHandler(this.uceExpVersion_ValueChanged);
            // _DlgXlmExportVersion_UltraFormManager_Dock_Area_Left
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.Name = "_DlgXlmExportVersion_UltraFormManager_Dock_Area_Left";
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 310);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // uaFormManager1
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // _DlgXlmExportVersion_UltraFormManager_Dock_Area_Right
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(389, 32);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.Name = "_DlgXlmExportVersion_UltraFormManager_Dock_Area_Right";
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 310);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // _DlgXlmExportVersion_UltraFormManager_Dock_Area_Top
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.Name = "_DlgXlmExportVersion_UltraFormManager_Dock_Area_Top";
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(397, 32);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // _DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 342);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.Name = "_DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom";
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(397, 8);
            this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // DlgXmlExportVersion
            this.AcceptButton = this.ubtnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.ubtnCancel;
            this.ClientSize = new System.Drawing.Size(397, 350);
            this.Controls.Add(this.DlgXlmExportVersion_Fill_Panel);
            this.Controls.Add(this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgXlmExportVersion_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgXmlExportVersion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XML-Export Version";
            this.DlgXlmExportVersion_Fill_Panel.ResumeLayout(false);
            this.DlgXlmExportVersion_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceExpVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
