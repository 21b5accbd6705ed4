/*
 * Shows a fixed-size modal dialog in which the user picks a tree node as a search value for one
 * field, through an embedded UASearchTreeCtrl. The parameterised constructor builds the layout and
 * then initializes the tree control with the field name, a preselected value and a connection
 * string. The result lives in _sTextBoxdValue. It starts as the preselected value and is replaced
 * by the control's SelectedNode only when OK is clicked. GetValue therefore returns the original
 * value after a cancel and the chosen node after OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using UAManagement;
using UAMaskSearch.Properties;

namespace UAMaskSearch
{
    public class DlgSearchValueTree : Form
    {
        /// <summary>
        /// Holds the dialog's result: the preselected value until OK copies the control's selected
        /// node into it.
        /// </summary>
        string _sTextBoxdValue;

        private IContainer components;
        private UAFormManager uaFormManager1;
        private Panel DlgSearchValueARO_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom;
        private Button btnCancel;
        private Button btnOk;
        private Button btnDeleteValue;
        private UASearchTreeCtrl uaSearchTreeCtrl1;

        /// <summary>
        /// With this constructor the tree control is never initialized and _sTextBoxdValue stays
        /// null, so GetValue returns null unless OK is clicked.
        /// </summary>
        public DlgSearchValueTree()
        {
            InitializeComponent();
        }

        public DlgSearchValueTree(string sFieldName, string sPreSelectedValue, string sConnectionString)
        {
            _sTextBoxdValue = sPreSelectedValue;
            InitializeComponent();
            // Must follow InitializeComponent, which creates uaSearchTreeCtrl1.
            uaSearchTreeCtrl1.InitializeControl(sFieldName, sPreSelectedValue, sConnectionString);
            // Set after InitializeComponent so that the field name replaces the designer's default
            // title.
            Text = sFieldName;
        }

        private void DlgSearchValueMandant_Load(object sender, EventArgs e)       {        }

        /// <summary>
        /// Takes the selection only here, so changes made in the control, including a cleared
        /// value, reach GetValue only when OK is clicked.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            _sTextBoxdValue = uaSearchTreeCtrl1.SelectedNode;
            DialogResult = DialogResult.OK;
        }

        public string GetValue()
        {
            return _sTextBoxdValue; 
        }

        /// <summary>
        /// Clears only the control; the stored result stays unchanged until OK copies the control's
        /// state.
        /// </summary>
        private void btnDeleteValue_Click(object sender, EventArgs e)
        {
            uaSearchTreeCtrl1.ClearValue();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            uaFormManager1 = new UAFormManager();
            DlgSearchValueARO_Fill_Panel = new Panel();
            btnDeleteValue = new Button();
            btnCancel = new Button();
            btnOk = new Button();
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            uaSearchTreeCtrl1 = new UASearchTreeCtrl();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            DlgSearchValueARO_Fill_Panel.SuspendLayout();
            SuspendLayout();
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = DefaultableBoolean.True;
            // 
            // DlgSearchValueARO_Fill_Panel
            // 
            DlgSearchValueARO_Fill_Panel.Controls.Add(uaSearchTreeCtrl1);
            DlgSearchValueARO_Fill_Panel.Controls.Add(btnDeleteValue);
            DlgSearchValueARO_Fill_Panel.Controls.Add(btnCancel);
            DlgSearchValueARO_Fill_Panel.Controls.Add(btnOk);
            DlgSearchValueARO_Fill_Panel.Cursor = Cursors.Default;
            DlgSearchValueARO_Fill_Panel.Dock = DockStyle.Fill;
            DlgSearchValueARO_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            DlgSearchValueARO_Fill_Panel.Name = "DlgSearchValueARO_Fill_Panel";
            DlgSearchValueARO_Fill_Panel.Size = new System.Drawing.Size(330, 87);
            DlgSearchValueARO_Fill_Panel.TabIndex = 0;
            // 
            // btnDeleteValue
            // 
            btnDeleteValue.Image = Resources.Delete16x32bit;
            btnDeleteValue.Location = new System.Drawing.Point(298, 14);
            btnDeleteValue.Name = "btnDeleteValue";
            btnDeleteValue.Size = new System.Drawing.Size(24, 23);
            btnDeleteValue.TabIndex = 2;
            btnDeleteValue.UseVisualStyleBackColor = true;
            btnDeleteValue.Click += btnDeleteValue_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(178, 51);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Abbrechen";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            btnOk.Location = new System.Drawing.Point(78, 51);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 3;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOK_Click;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Left
            // 
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Left";
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 87);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Right
            // 
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(334, 27);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Right";
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 87);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Top
            // 
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Top";
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(338, 27);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom
            // 
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 114);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom";
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(338, 4);
            _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // uaSearchTreeCtrl1
            // 
            uaSearchTreeCtrl1.Location = new System.Drawing.Point(8, 15);
            uaSearchTreeCtrl1.Name = "uaSearchTreeCtrl1";
            uaSearchTreeCtrl1.Size = new System.Drawing.Size(287, 21);
            uaSearchTreeCtrl1.TabIndex = 5;
            // 
            // DlgSearchValueTree
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(338, 118);
            Controls.Add(DlgSearchValueARO_Fill_Panel);
            Controls.Add(_DlgSearchValueARO_UltraFormManager_Dock_Area_Left);
            Controls.Add(_DlgSearchValueARO_UltraFormManager_Dock_Area_Right);
            Controls.Add(_DlgSearchValueARO_UltraFormManager_Dock_Area_Top);
            Controls.Add(_DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgSearchValueTree";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Baumbknoten auswählen";
            Load += DlgSearchValueMandant_Load;
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            DlgSearchValueARO_Fill_Panel.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
