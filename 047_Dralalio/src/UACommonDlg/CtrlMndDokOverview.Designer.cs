namespace Dralalio.UACommonDlg
{
    partial class CtrlMndDokOverview
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TreeView treeViewMandStacks;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsmi_Collapse;
        private System.Windows.Forms.ToolStripButton tsmi_Expand;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeViewMandStacks = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsmi_Collapse = new System.Windows.Forms.ToolStripButton();
            this.tsmi_Expand = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewMandStacks
            // 
            this.treeViewMandStacks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewMandStacks.Location = new System.Drawing.Point(0, 28);
            this.treeViewMandStacks.Name = "treeViewMandStacks";
            this.treeViewMandStacks.Size = new System.Drawing.Size(288, 328);
            this.treeViewMandStacks.TabIndex = 2;
            this.treeViewMandStacks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMandStacks_AfterSelect);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Collapse,
            this.tsmi_Expand});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(288, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsmi_Collapse
            // 
            this.tsmi_Collapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmi_Collapse.Image = global::Dralalio.Properties.Resources.CollapseAll;
            this.tsmi_Collapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmi_Collapse.Name = "tsmi_Collapse";
            this.tsmi_Collapse.Size = new System.Drawing.Size(23, 22);
            this.tsmi_Collapse.Text = "Zusammenklappen auf Mandantenebene (Strg+C)";
            this.tsmi_Collapse.Click += new System.EventHandler(this.tsmi_Collapse_Click);
            // 
            // tsmi_Expand
            // 
            this.tsmi_Expand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmi_Expand.Image = global::Dralalio.Properties.Resources.ExpandAll;
            this.tsmi_Expand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmi_Expand.Name = "tsmi_Expand";
            this.tsmi_Expand.Size = new System.Drawing.Size(23, 22);
            this.tsmi_Expand.Text = "Aufklappen (Strg+E)";
            this.tsmi_Expand.Click += new System.EventHandler(this.tsmi_Expand_Click);
            // 
            // CtrlMndDokOverview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.treeViewMandStacks);
            this.Name = "CtrlMndDokOverview";
            this.Size = new System.Drawing.Size(288, 356);
            this.Load += new System.EventHandler(this.CtrlMndDokOverview_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
