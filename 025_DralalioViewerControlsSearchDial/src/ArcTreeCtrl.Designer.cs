namespace Dralalio.Viewer.Controls.SearchDialogCtrl
{
    partial class ArcTreeCtrl
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ArcTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.durchsuchenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ArcTree)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ArcTree
            // 
            this.ArcTree.ContextMenuStrip = this.contextMenuStrip1;
            this.ArcTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ArcTree.IncludeCollapsedDescendantsOnRangeSelection = Infragistics.Win.DefaultableBoolean.True;
            this.ArcTree.Location = new System.Drawing.Point(0, 0);
            this.ArcTree.Name = "ArcTree";
            this.ArcTree.PathSeparator = "°";
            this.ArcTree.SettingsKey = "ArcTreeCtrl.ArcTree";
            this.ArcTree.Size = new System.Drawing.Size(248, 460);
            this.ArcTree.TabIndex = 0;
            this.ArcTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ArcTree_MouseUp);
            this.ArcTree.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ArcTree_BeforeExpand);
            this.ArcTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ArcTree_AfterExpand);
            this.ArcTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ArcTree_AfterCheck);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.durchsuchenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(148, 26);
            this.contextMenuStrip1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.contextMenuStrip1_MouseClick);
            // 
            // durchsuchenToolStripMenuItem
            // 
            this.durchsuchenToolStripMenuItem.Name = "durchsuchenToolStripMenuItem";
            this.durchsuchenToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.durchsuchenToolStripMenuItem.Text = "Durchsuchen";
            this.durchsuchenToolStripMenuItem.Click += new System.EventHandler(this.durchsuchenToolStripMenuItem_Click);
            // 
            // ArcTreeCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ArcTree);
            this.Name = "ArcTreeCtrl";
            this.Size = new System.Drawing.Size(248, 460);
            ((System.ComponentModel.ISupportInitialize)(this.ArcTree)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTree.UltraTree ArcTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem durchsuchenToolStripMenuItem;
    }
}
