/*
 * A WinForms user control that reads, over ODBC, every ORDNER row the given KUERZEL has LESEN =
 * 'J' rights for. It shows them as a three-level checkbox tree: ARCHIVE description, REGALE
 * description, then the ORDNER description at level 2. Selection passes in and out as ARO keys
 * through SelectedARO, whose getter and setter walk the tree recursively; only level-2 nodes count
 * as selected, and parent states are derived from their children. A user's check is recorded by
 * the AfterCheck handler in ClickNode and applied on the following MouseUp, which pushes the state
 * down to descendants and recomputes the ancestors. The tree is filled once, in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinTree;


namespace UAView
{
    /// <summary>
    /// Summary description for ArcTreeCtrl.
    /// </summary>
    public class ArcTreeCtrl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Node keys: archive nodes are "A" plus the first ARO seen for that archive, REGALE nodes
        /// are "R" plus their first ARO, and folder nodes are the bare ARO, which is what
        /// SelectedARO compares against.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree ArcTree;

        private string strUserKuerzelPrv;
        /// <summary>
        /// Bound as the KUERZEL query parameter in the constructor; changing it later does not
        /// reload the tree.
        /// </summary>
        public string strUserKuerzel  // user login abbreviation
        {
            get { return strUserKuerzelPrv; }
            set { strUserKuerzelPrv = value; }
        }

        private string strConnectionStrPrv; // connections string 
        /// <summary>
        /// Read only by the constructor's query, so setting it after construction has no effect on
        /// the shown tree.
        /// </summary>
        public string strConnectionStr 
        {
            get { return strConnectionStrPrv; }
            set { strConnectionStrPrv = value; }
        }

        private string SQLResultStrPrv; 
        public string SQLResultStr
        {
            get { return SQLResultStrPrv; }
            set { SQLResultStrPrv = value; }
        }

        // neue Property für Archiv-Root
            public string SQLResultStr1
            {
                // Forwards to SQLResultStr, so both property names share one backing field.
                get { return SQLResultStr; }
                set { SQLResultStr = value; }
            }

        private System.Collections.Generic.List<string> SelectedAROPrv = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> SelectedARO
        {
            get
            {
                // Every read clears and rebuilds the list from the current check states and
                // returns the same list instance, so a list obtained earlier is overwritten by the
                // next read.
                SelectedAROPrv.Clear();
                foreach (UltraTreeNode node in ArcTree.Nodes)
                {
                    SammelSelectedARO(node);  
                }
                return SelectedAROPrv;
            }

            set
            {
                // The caller's list becomes the backing field itself, so a later get clears and
                // refills that same list object.
                SelectedAROPrv = value;
                foreach (UltraTreeNode node in ArcTree.Nodes)
                {
                    SetSelectedARO(node);
                }
            }
        }

        /// <summary>
        /// Returns true only when this node's own key is in SelectedAROPrv (linear search).
        /// Children are processed first, and a non-folder node's state comes from how many children
        /// returned true: with three children, 3 gives Checked, 1 or 2 gives Indeterminate, and 0
        /// gives Unchecked.
        /// </summary>
        private bool SetSelectedARO(UltraTreeNode node)
        {
            bool bOk = false;
            int iChildCount = 0;

            foreach( string s in SelectedAROPrv )
            {
                if (s == node.Key)
                {
                    bOk = true;
                    break;
                }
            }
            // Only folder nodes (level 2) are checked directly; 
            // parent nodes are derived from their children below
            
            if (node.Level == 2 & bOk)
            {
                if (node.CheckedState != CheckState.Checked)
                    node.CheckedState = CheckState.Checked;
            }
            else
            {
                if (node.CheckedState != CheckState.Unchecked)
                    node.CheckedState = CheckState.Unchecked;
            }

            // Recursion reaches every descendant before the parent's own state is settled below.
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                if (SetSelectedARO(childNode))
                    iChildCount++;
            }

 
            if (node.Level != 2)
            {
                // A non-folder node with no children matches 0 == 0 and ends up Checked.
                if (iChildCount == node.Nodes.Count)
                {
                    if (node.CheckedState != CheckState.Checked)
                        node.CheckedState = CheckState.Checked;
                }
                else if (iChildCount > 0 && node.Nodes.Count > 0)
                {
                    node.CheckedState = CheckState.Indeterminate;
                }
                else if (node.CheckedState != CheckState.Unchecked)
                {
                    node.CheckedState = CheckState.Unchecked;
                }
            }
            return bOk;
        }

        /// <summary>
        /// Appends, in tree order, the key of each Checked level-2 node under this node; it never
        /// clears the list, so callers must clear it first.
        /// </summary>
        private void SammelSelectedARO(UltraTreeNode node)
        {
            if (node.Level == 2)// don't allow for root nodes 0 and parent nodes 1 
            {
                if (node.CheckedState == CheckState.Checked)
                    SelectedAROPrv.Add(node.Key);
            }
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                SammelSelectedARO(childNode);
            }
        }


        /// <summary>
        /// The query runs inside the constructor, so an ODBC failure surfaces as an exception from
        /// construction.
        /// </summary>
        public ArcTreeCtrl(string strConnection, string strUserKuerzel)
        {
            strConnectionStrPrv = strConnection;
            strUserKuerzelPrv = strUserKuerzel;
            // Required for designer support
            InitializeComponent();
            ClickNode = null;
             
            string ab = "";
            string rb = "";

            UltraTreeNode An = null;
            UltraTreeNode Rn = null;

            // Fetch the ARO the user KUERZEL may read
            OdbcConnection aConnection = new OdbcConnection(strConnectionStrPrv);
            // Column order matters: the tree builder reads ItemArray[0] as ARO, [1] as the archive
            // text, [2] as the REGALE text and [3] as the folder text. Grouping assumes rows of
            // one archive and one REGALE are consecutive in ARO order; a description that
            // reappears after a different one gets a second node.
            string strSql = "SELECT ORDNER.ARO, ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB, ORDNER.BESCHR AS OB FROM  "
                    + "ARCHIVE, REGALE, ORDNER, V_BENUTZERRECHTE where "
                    + "(V_BENUTZERRECHTE.ARO = ORDNER.ARO AND KUERZEL = ?"
                    + " AND V_BENUTZERRECHTE.LESEN = 'J') " // only read rights are needed
                    + "AND (ORDNER.ANAME = ARCHIVE.ANAME and ORDNER.RNAME = REGALE.RNAME) "
                    + " order by ARO";
            OdbcDataAdapter aAdapter = new OdbcDataAdapter(strSql, aConnection);
            // The "?" is a positional ODBC parameter; a null user abbreviation is sent as an empty
            // string.
            aAdapter.SelectCommand.Parameters.AddWithValue("?", strUserKuerzelPrv ?? "");
            aAdapter.TableMappings.Add("Table", "VIEW_ARCTREE");
            aAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            OdbcCommandBuilder aCommand = new OdbcCommandBuilder(aAdapter);
            DataSet ds = new DataSet();
            // Fill opens and closes the connection itself when it is closed, so the later Fill
            // into dt runs the query a second time; only dt feeds the tree.
            aAdapter.Fill(ds);
            aConnection.Close();

            //New with Infragistics Tree control
            DataTable dt = new DataTable();
            aAdapter.Fill(dt);

            // Suspends repainting while nodes are added; EndUpdate at the end releases it.
            ArcTree.BeginUpdate();
            // Makes every node a checkbox node by default.
            ArcTree.Override.NodeStyle = NodeStyle.CheckBox;

            // Fill the tree with information
            // Build the tree hierarchy
            foreach (DataRow r in dt.Rows)
            {
                // New Archiv found, create new Node 
                if (ab != r.ItemArray[1].ToString())
                {
                    ab = r.ItemArray[1].ToString();	// Save current Archiv for next comparison
                    An = new UltraTreeNode();
                 
                    // Example: a first archive row with ARO 1001 yields key "A1001". Clearing rb
                    // afterwards forces a fresh REGALE node under the new archive, even if its
                    // description equals the previous one.
                    An = ArcTree.Nodes.Add("A" + r.ItemArray[0].ToString(), r.ItemArray[1].ToString());
                    rb = ""; // Reset for new search
                }

                // New Regal found, create new Node 

                if (rb != r.ItemArray[2].ToString())
                {
                    ab = r.ItemArray[1].ToString();	// Save current Archiv for next comparison	
                    Rn = new UltraTreeNode();
                    Rn.Override.NodeStyle = NodeStyle.Standard;
                    // Key is "R" plus the ARO of the first row in this REGALE group.
                    Rn = An.Nodes.Add("R" + r.ItemArray[0].ToString(), r.ItemArray[2].ToString());
                }
               // Add Aro to current REgal node  

                Rn.Nodes.Add(r.ItemArray[0].ToString(), r.ItemArray[3].ToString());

                //
                // Save current Archiv, Regal and Ordner for next read
                //
                ab = r.ItemArray[1].ToString(); // Saved for next level check
                // Compared with the next row to decide whether new archive or REGALE nodes are
                // needed.
                rb = r.ItemArray[2].ToString(); // Saved for next level check
            }

            ArcTree.EndUpdate();
        }

        private void ArcTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {

        }

        private void ArcTree_BeforeCheck(object sender, Infragistics.Win.UltraWinTree.BeforeCheckEventArgs e)
        {
           
        }
      
        private void ArcTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            // Only remembers the node; propagation waits for the next MouseUp, so a check changed
            // from the keyboard or by the SelectedARO setter stays pending in ClickNode until
            // then.
            ClickNode = e.TreeNode;
        }

        private void ArcTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // nothing to do here
        }

        private void ArcTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (ClickNode != null)
            {
                UltraTreeNode node = (UltraTreeNode)ClickNode;

                CheckState cs;
                bool bChecked = false;
                bool bUnchecked = false;

                // Clicking an Indeterminate node resolves it to Unchecked before the state is
                // pushed down.
                if (node.CheckedState == CheckState.Indeterminate)
                {
                    node.CheckedState = CheckState.Unchecked;
                }

                // Alle unterliegenden Nodes werden entsprechend gesetzt
                foreach (UltraTreeNode subNode in node.Nodes)
                {
                    // Copies the state to children and, when a child changed, to its children too.
                    // Two levels cover the full depth below an archive node.
                    if (subNode.CheckedState != node.CheckedState)
                    {
                        subNode.CheckedState = node.CheckedState;
                        foreach (UltraTreeNode subsunbNode in subNode.Nodes)
                        {
                            subsunbNode.CheckedState = node.CheckedState;
                        }

                    }
               }

                // Nun zum anderen, die Übergeondneten nodes werden überprüft, ob ein Knoten undefinde ist, dann ist das feld undefined
                // Dann checke, ob Node nicht Null ober undefined sind. Wenn nicht, dann ist checkedstatus entweder aktiviert oder nicht.
                // Das wird dann zurück an den übergeordneten Knoten weitergegeben, und das alles wird bis zum ersten übergeordneten Knoten weitergeschleift. 

                node = node.Parent;
                // Walks up to the root; any child that is not Unchecked counts as checked, and a
                // mix of both gives Indeterminate. Example: a REGALE node with one Checked and one
                // Unchecked folder becomes Indeterminate.
                while (node != null)
                {
                    foreach (UltraTreeNode sibNode in node.Nodes)
                    {
                        if (sibNode != null)
                        {
                            if (sibNode.CheckedState == CheckState.Unchecked)
                                bUnchecked = true;
                            else
                                bChecked = true;
                        }
                    }

                    if (bChecked && bUnchecked)
                        cs = CheckState.Indeterminate;
                    else if (bUnchecked)
                        cs = CheckState.Unchecked;
                    else
                        cs = CheckState.Checked;
                    node.CheckedState = cs;
                    node = node.Parent;
                }
                    node = null;
                    // Clearing the pending node makes later mouse-ups do nothing until another
                    // check occurs.
                    ClickNode = null;
               
            }
        }
        
        private void ultraButton1_Click(object sender, System.EventArgs e)
        {
            // Shows the checked ARO keys in a message box, one per line.
            MessageBox.Show(SammelSelectedARO());
        }

        /// <summary>
        /// The first loop appends to SelectedAROPrv, but reading SelectedARO clears and rebuilds
        /// it, so the text reflects one pass. Example: checked folders 1001 and 1002 give
        /// "1001\n1002\n".
        /// </summary>
        private string SammelSelectedARO()
        {
            string aro;
            foreach (UltraTreeNode node in ArcTree.Nodes)
            {
                SammelSelectedARO(node);  
            }
            aro = "";
            foreach (string s in SelectedARO)
            {
                aro += s;
                aro += "\n";
             }
            return aro;
        }

        private void ArcTree_BeforeExpand(object sender, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
        {
            // Wait cursor while a node expands; AfterExpand restores the default.
            Cursor.Current = Cursors.WaitCursor;
        }

        private void ArcTree_AfterExpand(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

          #region Component Designer generated code
        /// <summary>
        /// Releases designer-created components when disposing, then lets the base control finish.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ArcTree = new Infragistics.Win.UltraWinTree.UltraTree();
            ((System.ComponentModel.ISupportInitialize)(this.ArcTree)).BeginInit();
            this.SuspendLayout();
            //  ArcTree
            //
            this.ArcTree.Dock = System.Windows.Forms.DockStyle.Fill;

            this.ArcTree.IncludeCollapsedDescendantsOnRangeSelection = Infragistics.Win.DefaultableBoolean.True;
            this.ArcTree.Location = new System.Drawing.Point(0, 0);
            this.ArcTree.Name = "ArcTree";
            this.ArcTree.PathSeparator = "°";
            this.ArcTree.SettingsKey = "ArcTreeCtrl.ArcTree";
            this.ArcTree.Size = new System.Drawing.Size(248, 460);
            this.ArcTree.TabIndex = 0;
            this.ArcTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ArcTree_AfterSelect);
            this.ArcTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ArcTree_MouseDown);
            this.ArcTree.BeforeCheck += new Infragistics.Win.UltraWinTree.BeforeCheckEventHandler(this.ArcTree_BeforeCheck);
            this.ArcTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ArcTree_MouseUp);
            this.ArcTree.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.ArcTree_BeforeExpand);
            this.ArcTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ArcTree_AfterExpand);
            this.ArcTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ArcTree_AfterCheck);


            //
            // ArcTreeCtrl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ArcTree);
            this.Name = "ArcTreeCtrl";
            this.Size = new System.Drawing.Size(248, 460);
            ((System.ComponentModel.ISupportInitialize)(this.ArcTree)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Node from the last AfterCheck event, consumed and reset to null by ArcTree_MouseUp; null
        /// means no pending check.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTreeNode ClickNode;
    }
}
