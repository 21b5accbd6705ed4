/*
 * Lays out a SEPA entry form as a user control. InitializeComponent builds a three-column, two-row
 * table whose middle cell holds a single panel. That panel places every labeled field and both
 * "..." buttons at fixed pixel positions. Invoice-side fields start disabled: due date, invoice
 * date, document field, invoice amount, discount percent and remaining amount. Name, IBAN, BIC,
 * payment date, payment amount, the two text lines and the lower account block stay editable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD.Felder.Controls;

namespace Dralalio.UACommonDlg.SEPA {
    /// <summary>
    /// Summary description for CtrlSEPAErfassung.
    /// </summary>
    public class CtrlSEPAErfassung : System.Windows.Forms.UserControl {
        /// <summary>
        /// Outer grid with columns at 1%/98%/1% and rows at 5%/95%. At 830x328 the docked panel in
        /// cell (1,1) gets nearly the full width, below a thin top strip.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText11;
        private System.Windows.Forms.Button btnBrowseMandantData;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText10;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText9;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText8;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText7;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText6;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText5;
        private CtrlUmsatz ctrlUmsatz1;
        private System.Windows.Forms.Button btnBrowseKeditorData;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText4;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText3;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText2;
        private CtrlUmsatz ctrlUmsatz3;
        private CtrlUmsatz ctrlUmsatz2;
        private Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker ctrlDateTimePicker3;
        private Dralalio.Felder.Implementation.Controls.CtrlSingleText ctrlSingleText1;
        private Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker ctrlDateTimePicker2;
        private Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker ctrlDateTimePicker1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CtrlSEPAErfassung() {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            this.InitializeComponent();

            // Runs after InitializeComponent, so this font wins over any earlier setting. Child
            // controls without their own Font inherit it; the fields given Segoe UI or Microsoft
            // Sans Serif keep those.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        private void btnBrowseKeditorData_Click(object sender, EventArgs e) {
        }

        private void btnBrowseMandantData_Click(object sender, EventArgs e) {
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed parts are released only on an explicit Dispose call (disposing true). The
            // null check covers a container that was never created.
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            // Base disposal always runs, which also disposes the child controls added to Controls.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctrlSingleText11 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.btnBrowseMandantData = new System.Windows.Forms.Button();
            this.ctrlSingleText10 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText9 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText8 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText7 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText6 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText5 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlUmsatz1 = new Dralalio.UACommonUD.Felder.Controls.CtrlUmsatz();
            this.btnBrowseKeditorData = new System.Windows.Forms.Button();
            this.ctrlSingleText4 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText3 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlSingleText2 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlUmsatz3 = new Dralalio.UACommonUD.Felder.Controls.CtrlUmsatz();
            this.ctrlUmsatz2 = new Dralalio.UACommonUD.Felder.Controls.CtrlUmsatz();
            this.ctrlDateTimePicker3 = new Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker();
            this.ctrlSingleText1 = new Dralalio.Felder.Implementation.Controls.CtrlSingleText();
            this.ctrlDateTimePicker2 = new Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker();
            this.ctrlDateTimePicker1 = new Dralalio.Felder.Implementation.Controls.CtrlDateTimePicker();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 98F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(830, 328);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ctrlSingleText11);
            this.panel1.Controls.Add(this.btnBrowseMandantData);
            this.panel1.Controls.Add(this.ctrlSingleText10);
            this.panel1.Controls.Add(this.ctrlSingleText9);
            this.panel1.Controls.Add(this.ctrlSingleText8);
            this.panel1.Controls.Add(this.ctrlSingleText7);
            this.panel1.Controls.Add(this.ctrlSingleText6);
            this.panel1.Controls.Add(this.ctrlSingleText5);
            this.panel1.Controls.Add(this.ctrlUmsatz1);
            this.panel1.Controls.Add(this.btnBrowseKeditorData);
            this.panel1.Controls.Add(this.ctrlSingleText4);
            this.panel1.Controls.Add(this.ctrlSingleText3);
            this.panel1.Controls.Add(this.ctrlSingleText2);
            this.panel1.Controls.Add(this.ctrlUmsatz3);
            this.panel1.Controls.Add(this.ctrlUmsatz2);
            this.panel1.Controls.Add(this.ctrlDateTimePicker3);
            this.panel1.Controls.Add(this.ctrlSingleText1);
            this.panel1.Controls.Add(this.ctrlDateTimePicker2);
            this.panel1.Controls.Add(this.ctrlDateTimePicker1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(11, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(807, 306);
            this.panel1.TabIndex = 2;
            // 
            // ctrlSingleText11
            // 
            this.ctrlSingleText11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText11.Enabled = false;
            this.ctrlSingleText11.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText11.LabelText = "Skonto %";
            this.ctrlSingleText11.Location = new System.Drawing.Point(675, 6);
            this.ctrlSingleText11.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText11.Name = "ctrlSingleText11";
            this.ctrlSingleText11.Size = new System.Drawing.Size(97, 35);
            this.ctrlSingleText11.TabIndex = 58;
            // 
            // btnBrowseMandantData
            // 
            this.btnBrowseMandantData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBrowseMandantData.Location = new System.Drawing.Point(24, 265);
            this.btnBrowseMandantData.Name = "btnBrowseMandantData";
            this.btnBrowseMandantData.Size = new System.Drawing.Size(25, 23);
            this.btnBrowseMandantData.TabIndex = 57;
            this.btnBrowseMandantData.Text = "...";
            this.btnBrowseMandantData.UseVisualStyleBackColor = true;
            // 
            // ctrlSingleText10
            // 
            this.ctrlSingleText10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText10.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText10.LabelText = "Kreditinstitut";
            this.ctrlSingleText10.Location = new System.Drawing.Point(567, 253);
            this.ctrlSingleText10.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText10.Name = "ctrlSingleText10";
            this.ctrlSingleText10.Size = new System.Drawing.Size(205, 35);
            this.ctrlSingleText10.TabIndex = 56;
            // 
            // ctrlSingleText9
            // 
            this.ctrlSingleText9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText9.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText9.LabelText = "BIC";
            this.ctrlSingleText9.Location = new System.Drawing.Point(397, 253);
            this.ctrlSingleText9.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText9.Name = "ctrlSingleText9";
            this.ctrlSingleText9.Size = new System.Drawing.Size(163, 35);
            this.ctrlSingleText9.TabIndex = 55;
            // 
            // ctrlSingleText8
            // 
            this.ctrlSingleText8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText8.LabelText = "IBAN";
            this.ctrlSingleText8.Location = new System.Drawing.Point(223, 253);
            this.ctrlSingleText8.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText8.Name = "ctrlSingleText8";
            this.ctrlSingleText8.Size = new System.Drawing.Size(163, 35);
            this.ctrlSingleText8.TabIndex = 54;
            // 
            // ctrlSingleText7
            // 
            this.ctrlSingleText7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText7.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText7.LabelText = "Kontoinhaber";
            this.ctrlSingleText7.Location = new System.Drawing.Point(53, 253);
            this.ctrlSingleText7.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText7.Name = "ctrlSingleText7";
            this.ctrlSingleText7.Size = new System.Drawing.Size(163, 35);
            this.ctrlSingleText7.TabIndex = 53;
            // 
            // ctrlSingleText6
            // 
            this.ctrlSingleText6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText6.LabelText = "Text 2 (27 Stellen)";
            this.ctrlSingleText6.Location = new System.Drawing.Point(53, 203);
            this.ctrlSingleText6.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText6.Name = "ctrlSingleText6";
            this.ctrlSingleText6.Size = new System.Drawing.Size(719, 35);
            this.ctrlSingleText6.TabIndex = 52;
            // 
            // ctrlSingleText5
            // 
            this.ctrlSingleText5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText5.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText5.LabelText = "Text (27 Stellen)";
            this.ctrlSingleText5.Location = new System.Drawing.Point(53, 162);
            this.ctrlSingleText5.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText5.Name = "ctrlSingleText5";
            this.ctrlSingleText5.Size = new System.Drawing.Size(719, 35);
            this.ctrlSingleText5.TabIndex = 51;
            // 
            // ctrlUmsatz1
            // 
            this.ctrlUmsatz1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlUmsatz1.Enabled = false;
            this.ctrlUmsatz1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlUmsatz1.LabelText = "Rechnungsbetrag";
            this.ctrlUmsatz1.Location = new System.Drawing.Point(509, 7);
            this.ctrlUmsatz1.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlUmsatz1.MinimumSize = new System.Drawing.Size(66, 35);
            this.ctrlUmsatz1.Name = "ctrlUmsatz1";
            this.ctrlUmsatz1.Size = new System.Drawing.Size(157, 35);
            this.ctrlUmsatz1.TabIndex = 50;
            this.ctrlUmsatz1.Value = "";
            // 
            // btnBrowseKeditorData
            // 
            this.btnBrowseKeditorData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBrowseKeditorData.Location = new System.Drawing.Point(24, 72);
            this.btnBrowseKeditorData.Name = "btnBrowseKeditorData";
            this.btnBrowseKeditorData.Size = new System.Drawing.Size(25, 23);
            this.btnBrowseKeditorData.TabIndex = 49;
            this.btnBrowseKeditorData.Text = "...";
            this.btnBrowseKeditorData.UseVisualStyleBackColor = true;
            // 
            // ctrlSingleText4
            // 
            this.ctrlSingleText4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText4.LabelText = "BIC";
            this.ctrlSingleText4.Location = new System.Drawing.Point(537, 59);
            this.ctrlSingleText4.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlSingleText4.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText4.Name = "ctrlSingleText4";
            this.ctrlSingleText4.Size = new System.Drawing.Size(235, 35);
            this.ctrlSingleText4.TabIndex = 48;
            // 
            // ctrlSingleText3
            // 
            this.ctrlSingleText3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText3.LabelText = "IBAN";
            this.ctrlSingleText3.Location = new System.Drawing.Point(359, 59);
            this.ctrlSingleText3.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlSingleText3.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText3.Name = "ctrlSingleText3";
            this.ctrlSingleText3.Size = new System.Drawing.Size(171, 35);
            this.ctrlSingleText3.TabIndex = 47;
            // 
            // ctrlSingleText2
            // 
            this.ctrlSingleText2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText2.LabelText = "Name, Vorname/Firma, Ort";
            this.ctrlSingleText2.Location = new System.Drawing.Point(55, 60);
            this.ctrlSingleText2.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlSingleText2.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText2.Name = "ctrlSingleText2";
            this.ctrlSingleText2.Size = new System.Drawing.Size(298, 35);
            this.ctrlSingleText2.TabIndex = 46;
            // 
            // ctrlUmsatz3
            // 
            this.ctrlUmsatz3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlUmsatz3.Enabled = false;
            this.ctrlUmsatz3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlUmsatz3.LabelText = "Restbetrag";
            this.ctrlUmsatz3.Location = new System.Drawing.Point(397, 110);
            this.ctrlUmsatz3.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlUmsatz3.MinimumSize = new System.Drawing.Size(66, 35);
            this.ctrlUmsatz3.Name = "ctrlUmsatz3";
            this.ctrlUmsatz3.Size = new System.Drawing.Size(118, 35);
            this.ctrlUmsatz3.TabIndex = 45;
            this.ctrlUmsatz3.Value = "";
            // 
            // ctrlUmsatz2
            // 
            this.ctrlUmsatz2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlUmsatz2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlUmsatz2.LabelText = "Zahlungsbetrag";
            this.ctrlUmsatz2.Location = new System.Drawing.Point(223, 110);
            this.ctrlUmsatz2.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlUmsatz2.MinimumSize = new System.Drawing.Size(66, 35);
            this.ctrlUmsatz2.Name = "ctrlUmsatz2";
            this.ctrlUmsatz2.Size = new System.Drawing.Size(163, 35);
            this.ctrlUmsatz2.TabIndex = 44;
            this.ctrlUmsatz2.Value = "";
            // 
            // ctrlDateTimePicker3
            // 
            this.ctrlDateTimePicker3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlDateTimePicker3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlDateTimePicker3.LabelText = "Zahlbar am";
            this.ctrlDateTimePicker3.Location = new System.Drawing.Point(53, 110);
            this.ctrlDateTimePicker3.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlDateTimePicker3.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlDateTimePicker3.Name = "ctrlDateTimePicker3";
            this.ctrlDateTimePicker3.Size = new System.Drawing.Size(163, 35);
            this.ctrlDateTimePicker3.TabIndex = 43;
            // 
            // ctrlSingleText1
            // 
            this.ctrlSingleText1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlSingleText1.Enabled = false;
            this.ctrlSingleText1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ctrlSingleText1.LabelText = "Belegfeld 1";
            this.ctrlSingleText1.Location = new System.Drawing.Point(267, 7);
            this.ctrlSingleText1.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlSingleText1.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlSingleText1.Name = "ctrlSingleText1";
            this.ctrlSingleText1.Size = new System.Drawing.Size(235, 35);
            this.ctrlSingleText1.TabIndex = 42;
            // 
            // ctrlDateTimePicker2
            // 
            this.ctrlDateTimePicker2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlDateTimePicker2.Enabled = false;
            this.ctrlDateTimePicker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlDateTimePicker2.LabelText = "Rechnungsdatum";
            this.ctrlDateTimePicker2.Location = new System.Drawing.Point(160, 7);
            this.ctrlDateTimePicker2.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlDateTimePicker2.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlDateTimePicker2.Name = "ctrlDateTimePicker2";
            this.ctrlDateTimePicker2.Size = new System.Drawing.Size(100, 35);
            this.ctrlDateTimePicker2.TabIndex = 41;
            // 
            // ctrlDateTimePicker1
            // 
            this.ctrlDateTimePicker1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlDateTimePicker1.Enabled = false;
            this.ctrlDateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlDateTimePicker1.LabelText = "Fälligkeit";
            this.ctrlDateTimePicker1.Location = new System.Drawing.Point(53, 7);
            this.ctrlDateTimePicker1.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlDateTimePicker1.MinimumSize = new System.Drawing.Size(20, 35);
            this.ctrlDateTimePicker1.Name = "ctrlDateTimePicker1";
            this.ctrlDateTimePicker1.Size = new System.Drawing.Size(100, 35);
            this.ctrlDateTimePicker1.TabIndex = 40;
            // 
            // CtrlSEPAErfassung
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CtrlSEPAErfassung";
            this.Size = new System.Drawing.Size(830, 328);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
