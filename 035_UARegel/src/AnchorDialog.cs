using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinForm;
using System.Text.RegularExpressions;

namespace UARegel
{
	/// <summary>
	/// Zusammenfassung für AnchorDialog.
	/// </summary>
	public class AnchorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel AnchorDialog_Fill_Panel;
		/// <summary>
		/// Assigned only in _BtnOk_Click and null until then.
		/// </summary>
		private string _SelectedText;
		private System.Windows.Forms.RadioButton _Muster3;
		private System.Windows.Forms.RadioButton _Muster2;
		private System.Windows.Forms.RadioButton _Muster1;
		private System.Windows.Forms.Button _BtnOk;
		private System.Windows.Forms.Button _BtnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _AnchorDialog_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _AnchorDialog_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _AnchorDialog_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _AnchorDialog_UltraFormManager_Dock_Area_Bottom;
		private System.ComponentModel.IContainer components;

		public string SelectedText
		{
			get
			{
				return _SelectedText;
			}
		}

		public void BuildOptions(string text)
		{
			string muster1;
			string muster2;
			string muster3;

			muster1 = text;

			// zuerst die Zahlen ersetzen

			muster2 = Regex.Replace(text,"[0-9]","#");

			// jetzt alle Buchstaben ersetzen

			muster3 = Regex.Replace(muster2,@"[a-zA-Z\u0080-ÿ]", "?");
			

			_Muster1.Text = muster1;

			// For "ab12", the choices are "ab12", "ab##" and "??##". For "ab", the digit step
			// changes nothing, so "??" goes into the second slot and the third stays hidden.
			if (muster1 != muster2)
			{
				_Muster2.Visible = true;
				_Muster2.Text = muster2;

				if (muster2 != muster3)
				{
					_Muster3.Visible = true;
					_Muster3.Text = muster3;
				}
			}
			else
			{
				if (muster1 != muster3)
				{
					_Muster2.Visible = true;
					_Muster2.Text = muster3;
				}
			}
		}
		public AnchorDialog()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();
			
			// Runs after InitializeComponent, so this font replaces whatever the designer code
			// left on the form.
			this.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		}

		/// <summary>
		/// If no option is checked, _SelectedText keeps its previous value while the result is
		/// still OK.
		/// </summary>
		private void _BtnOk_Click(object sender, System.EventArgs e)
		{
			if (_Muster1.Checked)
			{
				_SelectedText = _Muster1.Text;
			}
			else if (_Muster2.Checked)
			{
				_SelectedText = _Muster2.Text;
			}
			else if (_Muster3.Checked)
			{
				_SelectedText = _Muster3.Text;
			}
			// Setting DialogResult on a modally shown form closes it.
			this.DialogResult = DialogResult.OK;
		}

		private void _BtnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;			
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}




        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
		{
            AnchorDialog_Fill_Panel = new System.Windows.Forms.Panel();
            _BtnOk = new System.Windows.Forms.Button();
            _BtnCancel = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            _Muster3 = new System.Windows.Forms.RadioButton();
            _Muster2 = new System.Windows.Forms.RadioButton();
            _Muster1 = new System.Windows.Forms.RadioButton();
            uaFormManager1 = new common_cs.UAFormManager();
            _AnchorDialog_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _AnchorDialog_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _AnchorDialog_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            AnchorDialog_Fill_Panel.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            SuspendLayout();
            // 
            // AnchorDialog_Fill_Panel
            // 
            AnchorDialog_Fill_Panel.Controls.Add(_BtnOk);
            AnchorDialog_Fill_Panel.Controls.Add(_BtnCancel);
            AnchorDialog_Fill_Panel.Controls.Add(groupBox1);
            AnchorDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            AnchorDialog_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            AnchorDialog_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            AnchorDialog_Fill_Panel.Name = "AnchorDialog_Fill_Panel";
            AnchorDialog_Fill_Panel.Size = new System.Drawing.Size(272, 147);
            AnchorDialog_Fill_Panel.TabIndex = 0;
            // 
            // _BtnOk
            // 
            _BtnOk.Location = new System.Drawing.Point(64, 115);
            _BtnOk.Name = "_BtnOk";
            _BtnOk.Size = new System.Drawing.Size(75, 23);
            _BtnOk.TabIndex = 7;
            _BtnOk.Text = "OK";
            _BtnOk.UseVisualStyleBackColor = true;
            _BtnOk.Click += _BtnOk_Click;
            // 
            // _BtnCancel
            // 
            _BtnCancel.Location = new System.Drawing.Point(145, 115);
            _BtnCancel.Name = "_BtnCancel";
            _BtnCancel.Size = new System.Drawing.Size(75, 23);
            _BtnCancel.TabIndex = 8;
            _BtnCancel.Text = "Abbrechen";
            _BtnCancel.UseVisualStyleBackColor = true;
            _BtnCancel.Click += _BtnCancel_Click;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_Muster3);
            groupBox1.Controls.Add(_Muster2);
            groupBox1.Controls.Add(_Muster1);
            groupBox1.Location = new System.Drawing.Point(9, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(262, 97);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = "Muster";
            // 
            // _Muster3
            // 
            _Muster3.Location = new System.Drawing.Point(15, 64);
            _Muster3.Name = "_Muster3";
            _Muster3.Size = new System.Drawing.Size(241, 24);
            _Muster3.TabIndex = 2;
            _Muster3.TabStop = true;
            _Muster3.UseVisualStyleBackColor = true;
            _Muster3.Visible = false;
            // 
            // _Muster2
            // 
            _Muster2.Location = new System.Drawing.Point(15, 45);
            _Muster2.Name = "_Muster2";
            _Muster2.Size = new System.Drawing.Size(241, 16);
            _Muster2.TabIndex = 1;
            _Muster2.TabStop = true;
            _Muster2.UseVisualStyleBackColor = true;
            _Muster2.Visible = false;
            // 
            // _Muster1
            // 
            _Muster1.Location = new System.Drawing.Point(15, 22);
            _Muster1.Name = "_Muster1";
            _Muster1.Size = new System.Drawing.Size(241, 17);
            _Muster1.TabIndex = 0;
            _Muster1.TabStop = true;
            _Muster1.Text = "radioButton1";
            _Muster1.UseVisualStyleBackColor = true;
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            // 
            // _AnchorDialog_UltraFormManager_Dock_Area_Left
            // 
            _AnchorDialog_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _AnchorDialog_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _AnchorDialog_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _AnchorDialog_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _AnchorDialog_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _AnchorDialog_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _AnchorDialog_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            _AnchorDialog_UltraFormManager_Dock_Area_Left.Name = "_AnchorDialog_UltraFormManager_Dock_Area_Left";
            _AnchorDialog_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 147);
            // 
            // _AnchorDialog_UltraFormManager_Dock_Area_Right
            // 
            _AnchorDialog_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _AnchorDialog_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _AnchorDialog_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _AnchorDialog_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _AnchorDialog_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _AnchorDialog_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _AnchorDialog_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(280, 31);
            _AnchorDialog_UltraFormManager_Dock_Area_Right.Name = "_AnchorDialog_UltraFormManager_Dock_Area_Right";
            _AnchorDialog_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 147);
            // 
            // _AnchorDialog_UltraFormManager_Dock_Area_Top
            // 
            _AnchorDialog_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _AnchorDialog_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _AnchorDialog_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _AnchorDialog_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _AnchorDialog_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _AnchorDialog_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _AnchorDialog_UltraFormManager_Dock_Area_Top.Name = "_AnchorDialog_UltraFormManager_Dock_Area_Top";
            _AnchorDialog_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(288, 31);
            // 
            // _AnchorDialog_UltraFormManager_Dock_Area_Bottom
            // 
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 178);
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.Name = "_AnchorDialog_UltraFormManager_Dock_Area_Bottom";
            _AnchorDialog_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(288, 8);
            // 
            // AnchorDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(288, 186);
            Controls.Add(AnchorDialog_Fill_Panel);
            Controls.Add(_AnchorDialog_UltraFormManager_Dock_Area_Left);
            Controls.Add(_AnchorDialog_UltraFormManager_Dock_Area_Right);
            Controls.Add(_AnchorDialog_UltraFormManager_Dock_Area_Top);
            Controls.Add(_AnchorDialog_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AnchorDialog";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Ankermuster definieren";
            AnchorDialog_Fill_Panel.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            ResumeLayout(false);

        }
        #endregion

    }
}
