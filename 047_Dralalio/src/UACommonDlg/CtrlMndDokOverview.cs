/*
 * Loads grouped row counts (user, client, stack name) from the database once in Init and shows
 * them as a tree built from a filtered view of that table. The bFillByMandant flag given to Init
 * picks one of two layouts, user → client → stack (FillTree) or client → user → stack
 * (FillTreeMandant), and the same flag later steers selection and collapsing. Selecting a node
 * reads the client number and name back out of the client node's text, and the caller's controls
 * are enabled only while a positive client number is selected. Init must run before either fill
 * method, since both filter _dv.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System;
using System.Data;
using System.Data.Odbc;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using Dralalio.Context;
using common_cs;

namespace Dralalio.UACommonDlg
{
    public partial class CtrlMndDokOverview : UserControl
    {
        string _SelectedMandName;
        /// <summary>
        /// -1 means no valid client is selected.
        /// </summary>
        int _SelectedMandNr = -1;
        /// <summary>
        /// Controls supplied by the caller; they are enabled only while a client is selected.
        /// </summary>
        Control[] EnableCtrls = null;
        /// <summary>
        /// Filled once in Init; _dv is its default view, whose RowFilter the fill methods overwrite
        /// on each call.
        /// </summary>
        DataTable _mandTable;
        DataView _dv;
        FIBU _fib;
        /// <summary>
        /// Remembers the layout chosen in Init; AfterSelect and Collapse need it to find client
        /// nodes.
        /// </summary>
        bool _bFillByMandant = false;
        string _sUserKuerzel;
        CSystemContext _sc;

        public int SelectedMandNr
        {
            get { return _SelectedMandNr; }
        }
        /// <summary>
        /// Set only on a valid selection and not cleared afterwards, so read it only while
        /// SelectedMandNr is not -1.
        /// </summary>
        public string SelectedMandName
        {
            get { return _SelectedMandName; }
        }

        public void Init(CSystemContext sc, string sUserKuerzel, Control[] EnableCtrls = null, bool bFillByMandant=false)
        {
            _fib = sc.Data.Fibu;
            _sUserKuerzel = sUserKuerzel;
            _sc = sc;
            _bFillByMandant = bFillByMandant;
            

            if (_sc == null)
                MessageBox.Show("Das Starten des Dialogs erfolgte ohne Initialisierung", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Controls start disabled until a client node is selected.
            if (EnableCtrls != null)
            {
                this.EnableCtrls = EnableCtrls;
                SetEnableCtrls(false);
            }
            // With a user abbreviation, both the rights row and the stack must belong to that
            // user; the two placeholders get the same value further down.
            string StrBenFilter;
            if (string.IsNullOrEmpty(_sUserKuerzel))
                StrBenFilter = string.Empty;
            else
                StrBenFilter = " AND MANDANTENRECHTE.KUERZEL = ? AND USER_ID = ? ";

            using (OdbcConnection conn_ud = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                if (conn_ud.State != ConnectionState.Open) conn_ud.Open();
                OdbcCommand cmd = new OdbcCommand(@"", conn_ud);     
                // The two queries differ only in grouping and ordering: client-first sorts by
                // MANDNR, user-first by USER_ID then MANDNR. The tree builders start a new node
                // whenever the key changes from the previous row, so they depend on this ordering.
                if (bFillByMandant)
                    cmd.CommandText = string.Format(@"SELECT USER_ID as BEN_KUERZEL, 
FULLNAME, 
SYS_STAPEL.NAME as STAPEL_NAME, 
MANDNR, 
MANDANTEN.BESCHR as MAND_NAME, 
COUNT(*) as ANZAHL
 FROM SYS_STAPEL
 join BEN_FULLNAME on 
 BEN_FULLNAME.KUERZEL = SYS_STAPEL.USER_ID
 join MANDANTEN on MANDANTEN.MANDANTENNR = SYS_STAPEL.MANDNR
 left join MANDANTENRECHTE on MANDANTENRECHTE.MANDANT = SYS_STAPEL.MANDNR and MANDANTENRECHTE.KUERZEL = SYS_STAPEL.USER_ID
 INNER JOIN SYS_MAPPEN ON SYS_STAPEL.ID=SYS_MAPPEN.STAPEL_ID
 INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID
where MANDNR > 0
AND MANDANTEN.FIBU = {0}
and MANDANTEN.KANZLEI = 0 
 AND SYS_STAPEL.KANZLEI = 0
AND MANDANTENRECHTE.KANZLEI = 0 
 AND SYS_STAPEL.MODUL = 0 " + StrBenFilter + 
 @"GROUP BY 
  MANDNR, MANDANTEN.BESCHR, USER_ID, FULLNAME, SYS_STAPEL.NAME 
 ORDER BY MANDNR ",(int)_fib);
                else
                    cmd.CommandText = string.Format(@"SELECT USER_ID as BEN_KUERZEL, 
FULLNAME, 
SYS_STAPEL.NAME as STAPEL_NAME, 
MANDNR, 
MANDANTEN.BESCHR as MAND_NAME, 
COUNT(*) as ANZAHL
 FROM SYS_STAPEL
 join BEN_FULLNAME on 
 BEN_FULLNAME.KUERZEL = SYS_STAPEL.USER_ID
 join MANDANTEN on MANDANTEN.MANDANTENNR = SYS_STAPEL.MANDNR
 left join MANDANTENRECHTE on MANDANTENRECHTE.MANDANT = SYS_STAPEL.MANDNR and MANDANTENRECHTE.KUERZEL = SYS_STAPEL.USER_ID
 INNER JOIN SYS_MAPPEN ON SYS_STAPEL.ID=SYS_MAPPEN.STAPEL_ID
 INNER JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID
where MANDNR > 0
AND MANDANTEN.FIBU = {0}
and MANDANTEN.KANZLEI = 0 
 AND SYS_STAPEL.KANZLEI = 0
AND MANDANTENRECHTE.KANZLEI = 0 
 AND SYS_STAPEL.MODUL = 0 " + StrBenFilter + 
 @"GROUP BY 
 USER_ID, FULLNAME, MANDNR, MANDANTEN.BESCHR, SYS_STAPEL.NAME
 ORDER BY USER_ID, MANDNR ", (int)_fib);

                // ODBC binds ? placeholders by position, so the order of these two adds must match
                // the order of the placeholders in StrBenFilter.
                if (!string.IsNullOrEmpty(_sUserKuerzel))
                {
                    cmd.Parameters.AddWithValue("KUERZEL", _sUserKuerzel);
                    cmd.Parameters.AddWithValue("USER_ID", _sUserKuerzel);
                }

                _mandTable = CHelpers.QuerySQL(cmd, "MND_OVERVIEW");
                // Zero-padded text copy of the client number so the RowFilter LIKE can match
                // numbers as text, e.g. 1234 becomes "00001234".
                _mandTable.Columns.Add("MNDNR_STR", typeof(string));
                foreach (DataRow dr in _mandTable.Rows)
                {
                    dr["MNDNR_STR"] = ((int)dr["MANDNR"]).ToString("D8");
                }                
                _dv = _mandTable.DefaultView;
            }

            if (bFillByMandant)
                FillTreeMandant();
            else
                FillTree("", false);

			// Scrolls the tree back to its first root node.
			if (treeViewMandStacks.Nodes.Count >= 1)
                treeViewMandStacks.TopNode = treeViewMandStacks.Nodes[0];
        }

        public CtrlMndDokOverview()
        {
            InitializeComponent();

            //Schriftart mit der Dialogvorlage abstimmen
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        }
        private void CtrlMndDokOverview_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Rebuilds the user → client → stack tree from rows whose client name or padded number
        /// contains sSelect. Each stack node reads "name [count]". Each client node gets the sum of
        /// its stack counts appended when the next client starts, or after the loop ends. User
        /// nodes get no total.
        /// </summary>
        public void FillTree(string sSelect, bool bEnableControls = false)
        {
            SetEnableCtrls(bEnableControls);
            treeViewMandStacks.Nodes.Clear();

            // Single quotes are doubled for the RowFilter syntax; a null or empty sSelect gives
            // LIKE '%%', which matches every row.
            string Filter = string.Format("MAND_NAME LIKE '%{0}%' OR MNDNR_STR LIKE '%{0}%'", (sSelect ?? string.Empty).Replace("'", "''"));
            _dv.RowFilter = Filter;            
            string sLastBenKuerzel = string.Empty;
            // int.MinValue serves as the "no previous client" sentinel, so the first row under
            // each user opens a client node.
            int iLastMndNr = int.MinValue;
            string sLastStpName = string.Empty;

            TreeNode tnMndBen = null;
            TreeNode tnMnd = null;

            int iMndCount = 0;
            foreach (DataRowView dr in _dv)
            {
                int iMndNr;
                string sBenKuerzel = dr["BEN_KUERZEL"].ToString();
                string sBenFullname = dr["FULLNAME"].ToString();
                int iCount=0;
                if (!int.TryParse(dr["ANZAHL"].ToString(), out iCount))
                    iCount = 0;
           
                string sStpName = string.Format("{0} [{1}]", dr["STAPEL_NAME"].ToString(), iCount.ToString());

                // A new user opens a new root node and resets the client and stack trackers. This
                // way the next row opens a client node even if its number equals the previous
                // user's last client.
                if (sBenKuerzel != sLastBenKuerzel)
                {
                    tnMndBen = treeViewMandStacks.Nodes.Add(sBenFullname);
                    sLastBenKuerzel = sBenKuerzel;
                    iLastMndNr = int.MinValue;
                    sLastStpName = string.Empty;
                }

                if (!int.TryParse(dr["MANDNR"].ToString(), out iMndNr))
                    iMndNr = int.MinValue;
                // Closing the previous client appends its total: stacks "A [3]" and "B [2]" turn
                // "00001234 Name" into "00001234 Name [5]".
                if (iMndNr != iLastMndNr)
                {
                    if (tnMnd != null)
                    {
                        tnMnd.Text = tnMnd.Text + " [" + iMndCount.ToString() + "]";
                    }
                
                    string sMand = iMndNr.ToString("D8") + " " + dr["MAND_NAME"].ToString();
                    iMndCount = 0;
                    tnMnd = tnMndBen.Nodes.Add(sMand);
                    iLastMndNr = iMndNr;
                    sLastStpName = string.Empty;
                }

                // A row whose stack text equals the previous one under the same client is skipped
                // and its count is not added.
                if (sStpName != sLastStpName)
                {
                    tnMnd.Nodes.Add(sStpName);
                    sLastStpName = sStpName;
                    iMndCount += iCount;
                }
            }          
            // The last client never meets a following client, so its total is appended here.
            if (tnMnd != null)
            {
                tnMnd.Text = tnMnd.Text + " [" + iMndCount.ToString() + "]";
            }
            treeViewMandStacks.ExpandAll();
        }

        /// <summary>
        /// Builds the client → user → stack tree with the same filter as FillTree. Totals go on
        /// both user nodes and client nodes. Controls are always disabled, and the view scrolls to
        /// the top.
        /// </summary>
        public void FillTreeMandant(string sSelect=null)
        {
            SetEnableCtrls(false);
            treeViewMandStacks.Nodes.Clear();

            string Filter = string.Format("MAND_NAME LIKE '%{0}%' OR MNDNR_STR LIKE '%{0}%'", (sSelect ?? string.Empty).Replace("'", "''"));
            _dv.RowFilter = Filter;
            string sLastBenKuerzel = string.Empty;
            int iLastMndNr = int.MinValue;
            string sLastStpName = string.Empty;

            TreeNode tnMnd = null;
            TreeNode tnBen = null;
            int iMndCount = 0;
            int iBenCount = 0;
            foreach (DataRowView dr in _dv)
            {
                int iMndNr;
                string sBenKuerzel = dr["BEN_KUERZEL"].ToString();
                string sBenFullname = dr["FULLNAME"].ToString();
                int iCount = 0;
                if (!int.TryParse(dr["ANZAHL"].ToString(), out iCount))
                    iCount = 0;

                string sStpName = string.Format("{0} [{1}]", dr["STAPEL_NAME"].ToString(), iCount.ToString());

                if (!int.TryParse(dr["MANDNR"].ToString(), out iMndNr))
                    iMndNr = int.MinValue;
                if (iMndNr != iLastMndNr)
                {
                    if (tnMnd != null)
                    {
                        tnMnd.Text = tnMnd.Text + " [" + iMndCount.ToString() + "]";
                    }

                    string sMand = iMndNr.ToString("D8") + " " + dr["MAND_NAME"].ToString();
                    tnMnd = treeViewMandStacks.Nodes.Add(sMand);
                    iMndCount = 0;
                    iLastMndNr = iMndNr;
                    // Clearing the last user forces a fresh user node under each new client, even
                    // when the user is unchanged from the previous row.
                    sLastBenKuerzel = string.Empty;
                    sLastStpName = string.Empty;
                }

                if (sBenKuerzel != sLastBenKuerzel)
                {
                    // The previous user's total is appended here; this also covers the case where
                    // the previous user belonged to the previous client.
                    if (tnBen != null)
                    {
                        tnBen.Text = tnBen.Text + " [" + iBenCount.ToString() + "]";
                    }
                    tnBen = tnMnd.Nodes.Add(sBenFullname);
                    iBenCount = 0;
                    sLastBenKuerzel = sBenKuerzel;
                    sLastStpName = string.Empty;
                }

                if (sStpName != sLastStpName)
                {
                    tnBen.Nodes.Add(sStpName);
                    sLastStpName = sStpName;
                    // Each counted stack adds to both its user total and its client total.
                    iBenCount += iCount;
                    iMndCount += iCount;
                }
            }
            if (tnBen != null)
            {
                tnBen.Text = tnBen.Text + " [" + iBenCount.ToString() + "]";
            }
            if (tnMnd != null)
            {
                tnMnd.Text = tnMnd.Text + " [" + iMndCount.ToString() + "]";
            }
            treeViewMandStacks.ExpandAll();

            if (treeViewMandStacks.Nodes.Count > 0)
                treeViewMandStacks.TopNode = treeViewMandStacks.Nodes[0];
        }

        /// <summary>
        /// Does nothing when Init received no controls.
        /// </summary>
        void SetEnableCtrls(bool state)
        {
            if (EnableCtrls != null)
            {
                foreach (System.Windows.Forms.Control ctrl in EnableCtrls)
                {
                    ctrl.Enabled = state;
                }
            }
        }

        /// <summary>
        /// Disables the controls and resets the number first, so any selection that does not
        /// resolve to a client leaves nothing selected.
        /// </summary>
        private void treeViewMandStacks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetEnableCtrls(false);
            _SelectedMandNr = -1;

            TreeNode tn = null;
            // In user-first mode, level 1 is a client node and level 2 is a stack, whose parent is
            // the client; user roots at level 0 select nothing.
            if (!_bFillByMandant && e.Node.Level == 1)
            {
                tn = e.Node;
            }
            if (!_bFillByMandant && e.Node.Level == 2)
            {
                tn = e.Node.Parent;
            }
            // In client-first mode, the client node is the root of the selected node.
            if (_bFillByMandant)
            {
                tn = e.Node;
                while (tn.Parent != null)
                    tn = tn.Parent;
            }
            if (tn != null)
            {
                int iMandNr = -1;

                // Matches the client text written by the fill methods after its total is appended,
                // e.g. "00001234 Foo [5]" gives 00001234 and "Foo". A number longer than eight
                // digits, such as "123456789 Foo [3]", fails at the space, and the empty group
                // then makes TryParse return early.
                Match m = Regex.Match(tn.Text, @"^(?<MANDNR>\d{8})[ ](?<NAME>.+)[ ]\[\d+\]");
                string sMandNr = m.Groups["MANDNR"].Value.ToString();
                if (!int.TryParse(sMandNr, out iMandNr))
                        return;
                if (iMandNr > 0)
                {
                    _SelectedMandName = m.Groups["NAME"].Value.ToString();
                    _SelectedMandNr = iMandNr;
                    SetEnableCtrls(true);
                }
            }
        }
        private void tsmi_Collapse_Click(object sender, EventArgs e)
        {
            Collapse();
        }

        private void tsmi_Expand_Click(object sender, EventArgs e)
        {
            Expand();
        }

        /// <summary>
        /// Client-first collapses everything. User-first collapses only the client nodes, so the
        /// user roots stay open with their clients visible.
        /// </summary>
        private void Collapse()
        {
            if (_bFillByMandant)
            {
                treeViewMandStacks.CollapseAll();
            }
            else
            {
                foreach (TreeNode stsn in treeViewMandStacks.Nodes)
                {
                    foreach (TreeNode tn in stsn.Nodes)
                        tn.Collapse();
                }
            }
        }

        private void Expand()
        {
            treeViewMandStacks.ExpandAll();
        }

        /// <summary>
        /// Ctrl+C collapses and Ctrl+E expands. Returning true marks the key as handled so it goes
        /// no further; any other key goes to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.C | Keys.Control))
            {
                Collapse();
            }
            else if (keyData == (Keys.E | Keys.Control))
            {
                Expand();
            }
                
            else 
                return base.ProcessCmdKey(ref msg, keyData);
            
            return true;
        }

    }
}
