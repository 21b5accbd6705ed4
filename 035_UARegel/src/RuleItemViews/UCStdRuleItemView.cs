/*
 * Extends the base rule item view with a page-count group ("Heftungsumfang"). Two radio buttons
 * choose between a variable page count and a fixed one, and a text box holds the fixed count. The
 * group is shown only for the field type whose value is zero, and EnableAll/DisableAll switch it
 * on and off with the rest of the view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Dralalio.UACommonUD;

namespace UARegel.RuleItemViews
{
	public partial class UCStdRuleItemView : StdRuleItemViewer
	{
		public UCStdRuleItemView()
		{
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		}

		public override void SetToolRuleMode(bool restricted, int iFieldType, UltraToolTipManager toolTipManager)
		{
			base.SetToolRuleMode(restricted, iFieldType, toolTipManager);
			// default(FieldType) is the enum's zero value, so the group is visible only when
			// iFieldType is 0.
			gbFixPage.Visible = iFieldType == (int)default(FieldType);
		}

		public bool VariablePages
		{
			get { return rbVarPages.Checked; }
			// Both radios are set explicitly, so the pair stays consistent even when the value is
			// assigned from code.
			set
			{
				rbVarPages.Checked = value;
				rbFixPages.Checked = !value;
			}
		}

		public override void EnableAll()
		{
			base.EnableAll();
			if (gbFixPage != null)
				gbFixPage.Enabled = true;
		}

		public override void DisableAll()
		{
			base.DisableAll();
			if (gbFixPage != null)
				gbFixPage.Enabled = false;
		}

		/// <summary>
		/// Gets / set the count of pages for a fixed heftungsumfang
		/// </summary>
		public string FixPageCount
		{
			get { return tbFixPages.Text; }
			set { tbFixPages.Text = value; }
		}

		private void rbFixPages_CheckedChanged(object sender, System.EventArgs e)
		{
			// The count can be edited only while the fixed-pages option is checked.
			tbFixPages.Enabled = rbFixPages.Checked;
		}

		private void tbFixPages_KeyPress(object sender, KeyPressEventArgs e)
		{
			int n = 1;
			// Only backspace and single digits get through. For example, '5' parses, so Handled
			// stays false and the key is typed, while 'a' fails to parse, so Handled is true and
			// the key is dropped.
			if (e.KeyChar != 8) // allow backspace
				e.Handled = !int.TryParse(e.KeyChar.ToString(), out n);
		}
		
		#region Vom Komponenten-Designer generierter Code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;

		private System.Windows.Forms.GroupBox gbFixPage;
		private System.Windows.Forms.Label lbFixPages;
		private System.Windows.Forms.TextBox tbFixPages;
		private System.Windows.Forms.RadioButton rbFixPages;
		private System.Windows.Forms.RadioButton rbVarPages;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbFixPage = new System.Windows.Forms.GroupBox();
			this.lbFixPages = new System.Windows.Forms.Label();
			this.tbFixPages = new System.Windows.Forms.TextBox();
			this.rbFixPages = new System.Windows.Forms.RadioButton();
			this.rbVarPages = new System.Windows.Forms.RadioButton();
			this.gbFixPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// _rbtnAnchorSearchArea
			// 
			this._rbtnAnchorSearchArea.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this._rbtnAnchorSearchArea.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
			// 
			// _rbtnAnchorArea
			// 
			this._rbtnAnchorArea.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this._rbtnAnchorArea.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
			// 
			// _rbtnSearchPattern
			// 
			this._rbtnSearchPattern.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this._rbtnSearchPattern.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
			// 
			// gbFixPage
			// 
			this.gbFixPage.Controls.Add(this.lbFixPages);
			this.gbFixPage.Controls.Add(this.tbFixPages);
			this.gbFixPage.Controls.Add(this.rbFixPages);
			this.gbFixPage.Controls.Add(this.rbVarPages);
			this.gbFixPage.Location = new System.Drawing.Point(0, 175);
			this.gbFixPage.Name = "gbFixPage";
			this.gbFixPage.Size = new System.Drawing.Size(200, 72);
			this.gbFixPage.TabIndex = 22;
			this.gbFixPage.TabStop = false;
			this.gbFixPage.Text = "Heftungsumfang";
			this.gbFixPage.Visible = false;
			// 
			// lbFixPages
			// 
			this.lbFixPages.AutoSize = true;
			this.lbFixPages.Location = new System.Drawing.Point(90, 44);
			this.lbFixPages.Name = "lbFixPages";
			this.lbFixPages.Size = new System.Drawing.Size(43, 13);
			this.lbFixPages.TabIndex = 3;
			this.lbFixPages.Text = "Seite(n)";
			// 
			// tbFixPages
			// 
			this.tbFixPages.Location = new System.Drawing.Point(63, 41);
			this.tbFixPages.Name = "tbFixPages";
			this.tbFixPages.Size = new System.Drawing.Size(24, 20);
			this.tbFixPages.TabIndex = 2;
			this.tbFixPages.Text = "1";
			this.tbFixPages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbFixPages_KeyPress);
			// 
			// rbFixPages
			// 
			this.rbFixPages.AutoSize = true;
			this.rbFixPages.Location = new System.Drawing.Point(9, 42);
			this.rbFixPages.Name = "rbFixPages";
			this.rbFixPages.Size = new System.Drawing.Size(56, 17);
			this.rbFixPages.TabIndex = 1;
			this.rbFixPages.TabStop = true;
			this.rbFixPages.Text = "Immer ";
			this.rbFixPages.UseVisualStyleBackColor = true;
			this.rbFixPages.CheckedChanged += new System.EventHandler(this.rbFixPages_CheckedChanged);
			// 
			// rbVarPages
			// 
			this.rbVarPages.AutoSize = true;
			this.rbVarPages.Location = new System.Drawing.Point(9, 18);
			this.rbVarPages.Name = "rbVarPages";
			this.rbVarPages.Size = new System.Drawing.Size(115, 17);
			this.rbVarPages.TabIndex = 0;
			this.rbVarPages.TabStop = true;
			this.rbVarPages.Text = "Variable Seitenzahl";
			this.rbVarPages.UseVisualStyleBackColor = true;
			// 
			// UCStdRuleItemView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.gbFixPage);
			this.Name = "UCStdRuleItemView";
			this.Size = new System.Drawing.Size(206, 298);
			this.Controls.SetChildIndex(this.gbFixPage, 0);
			this.gbFixPage.ResumeLayout(false);
			this.gbFixPage.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
