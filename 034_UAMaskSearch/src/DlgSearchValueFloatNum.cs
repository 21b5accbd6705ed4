/*
 * Shows a fixed-size modal dialog that lets the user enter a floating-point search value for one
 * field, through an embedded CSearchMaskFloatNumCtrl. The constructor saves its arguments, builds
 * the designer layout and then passes the field name, the starting value and the mode to the
 * control. The OK button closes the dialog with DialogResult.OK, while Cancel closes it through
 * the DialogResult set on the button in the designer. After the dialog closes, the caller reads
 * the entered value with GetValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using UAMaskSearch.Properties;

namespace UAMaskSearch
{
    public class DlgSearchValueFloatNum : Form
    {
        private string            _sValue;        
        private string            _sFeldname;

        //statt bool wird modus für boolbox im status und von und bis gebraucht 
        CSearchMaskFloatNumCtrl.CSearchMaskFloatNumCtrlTypeModus mod;
        
        #region Vom Designer generierter Code

        private IContainer            components;
        private UAFormManager        uaFormManager1;
        private Panel DlgSearchValueARO_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom;
        private Button button3;
        private Button button2;
        private CSearchMaskFloatNumCtrl uaSearchFloatNumCtrl1;

        /// <summary>
        /// InitializeComponent has to run before InitializeControl, because it is what creates
        /// uaSearchFloatNumCtrl1; the other order would throw a NullReferenceException.
        /// </summary>
        public DlgSearchValueFloatNum(string sFeldname, string sValue, CSearchMaskFloatNumCtrl.CSearchMaskFloatNumCtrlTypeModus mod)
        {
            _sFeldname      = sFeldname;
            _sValue         = sValue;
            this.mod      = mod; 
            
            InitializeComponent();

            uaSearchFloatNumCtrl1.InitializeControl(20, 27, sFeldname, sValue, mod);

        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it, so no explicit Close
        /// call is needed.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads the current state of the embedded control instead of a stored copy, so it returns
        /// whatever the control holds even after a cancel; check the dialog result first.
        /// </summary>
        internal string GetValue()
        {
         
            return uaSearchFloatNumCtrl1.GetValue();
           
        }
  

        #endregion
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer component container, and only on an explicit Dispose, not
            // during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.uaFormManager1 = new UAFormManager();
            this.DlgSearchValueARO_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaSearchFloatNumCtrl1 = new CSearchMaskFloatNumCtrl();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSearchValueARO_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgSearchValueARO_Fill_Panel
            // 
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.uaSearchFloatNumCtrl1);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button3);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button2);
            this.DlgSearchValueARO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSearchValueARO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSearchValueARO_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgSearchValueARO_Fill_Panel.Name = "DlgSearchValueARO_Fill_Panel";
            this.DlgSearchValueARO_Fill_Panel.Size = new System.Drawing.Size(322, 96);
            this.DlgSearchValueARO_Fill_Panel.TabIndex = 0;
            // 
            // uaSearchFloatNumCtrl1
            // 
            this.uaSearchFloatNumCtrl1.Location = new System.Drawing.Point(9, 6);
            this.uaSearchFloatNumCtrl1.Name = "uaSearchFloatNumCtrl1";
            this.uaSearchFloatNumCtrl1.Size = new System.Drawing.Size(312, 48);
            this.uaSearchFloatNumCtrl1.TabIndex = 5;
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(174, 58);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "Abbrechen";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button2.Location = new System.Drawing.Point(74, 58);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Left";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 96);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(330, 32);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Right";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 96);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Top";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(338, 32);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 128);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(338, 8);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgSearchValueFloatNum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 136);
            this.Controls.Add(this.DlgSearchValueARO_Fill_Panel);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSearchValueFloatNum";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgSearchValueDatum";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSearchValueARO_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
