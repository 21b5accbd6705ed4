using Infragistics.Win;

namespace UACommonDlg
{
	partial class DlgExportOption
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
      this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraOptionSet1
      // 
      valueListItem10.DataValue = "Default Item";
      valueListItem10.DisplayText = "Default Item";
      this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10});
      this.ultraOptionSet1.Location = new System.Drawing.Point(86, 92);
      this.ultraOptionSet1.Name = "ultraOptionSet1";
      this.ultraOptionSet1.Size = new System.Drawing.Size(202, 148);
      this.ultraOptionSet1.TabIndex = 0;
      // 
      // DlgExportOption
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(453, 417);
      this.Controls.Add(this.ultraOptionSet1);
      this.Name = "DlgExportOption";
      this.Text = "DlgExportOption";
      ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
      this.ResumeLayout(false);

		}

		#endregion

    private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
	}
}
