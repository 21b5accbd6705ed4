/*
 * Loads the user's archive folders over ODBC, shows them as a three-level checkbox tree (archive,
 * shelf, folder) and keeps track of which folders are checked. FillArcDataset fills USER_ARCTREE
 * with one row per folder and adds a combined description column. It then copies every row into
 * FILTER_ARCTREE, which adds the ARO_CHECKED flag; SelectedAROs reads and writes that flag.
 * BuildTreeWhithDataset draws either table, and the filter path refills FILTER_ARCTREE with rows
 * whose description matches a regular expression, saving and restoring the checked folders around
 * the rebuild. Mouse handlers spread a click down and up its branch and copy folder states into
 * ARO_CHECKED, while the context menu checks one branch and raises SearchByNode. Start must run
 * before BuildTree, because it supplies the table name and the connection string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using UAManagement.Helpers;
using common_cs;
using common_cs.Reporter;
using System.Data;
using Infragistics.Win.UltraWinTree;
using System.Text.RegularExpressions;

namespace Dralalio.Viewer.Controls.SearchDialogCtrl
{
    /// <summary>
    /// Zeigt den Archivbaum (Archive, Regale, Ordner) zur Auswahl an.
    /// </summary>
    public partial class ArcTreeCtrl : UVComponent
    {
        #region privat Base

        /// <summary>
        /// USER_ARCTREE holds every folder loaded for the user; FILTER_ARCTREE holds the rows
        /// currently shown plus the check flag.
        /// </summary>
        private const string TAB_USER_ARCTREE = "USER_ARCTREE";
        private const string TAB_FILTER_ARCTREE = "FILTER_ARCTREE";
        /// <summary>
        /// AROBESCHR is the derived "archive:shelf:folder" text the filter pattern is matched
        /// against; ARO is the folder key and the primary key of both tables; ARO_CHECKED exists
        /// only in FILTER_ARCTREE and holds a CheckState as int, of which SelectedAROs counts only
        /// 1 (Checked).
        /// </summary>
        private const string COL_ARO_BESCHR = "AROBESCHR";
        private const string COL_ARO = "ARO";
        private const string COL_ARO_CHECKED = "ARO_CHECKED";

        /// <summary>
        /// After filtering, the whole tree is expanded when the filtered table has at most this
        /// many rows, e.g. 25 rows expand and 26 stay collapsed.
        /// </summary>
        private const int EXPANDLIMIT = 25;

        /// <summary>
        /// Name of the per-user folder table that the query reads, built in Start.
        /// </summary>
        private string m_strUserOrdner = "";
        private string strUserKuerzelPrv = "";
        /// <summary>
        /// Last accepted filter pattern, "" while the tree is unfiltered.
        /// </summary>
        private string m_strAROFilter = "";

        /// <summary>
        /// Null until FillArcDataset runs; the SelectedAROs getter returns an empty list while it
        /// is null.
        /// </summary>
        private DataSet m_dsArcTree;
        private string strConnectionStrPrv;
        /// <summary>
        /// The SelectedAROs getter clears and refills this same list object and returns it, so a
        /// list obtained earlier changes on the next read.
        /// </summary>
        private List<string> SelectedAROPrv = new List<string>();
        private string SQLResultStrPrv;

        /// <summary>
        /// Node whose check changed, set by AfterCheck and handled on the next mouse-up; cleared
        /// wherever check changes made by code must not be taken for a user click.
        /// </summary>
        private UltraTreeNode ClickNode;

        /// <summary>
        /// Node under the pointer at the last mouse-up, or null over empty space; the context-menu
        /// search acts on it.
        /// </summary>
        private UltraTreeNode ClickNode2ToolStrip;

        #endregion privat Base

        #region Konstruktor, Destruktor, Start

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ArcTreeCtrl()
              : base(new List<LicenseModel> { LicenseModel.SearchAro, LicenseModel.SearchAdress })
        {
            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("ArcTreeCtrl::InitializeComponent() start"));
            }
            InitializeComponent();
            // Set after InitializeComponent, so it takes precedence over any font the designer
            // code assigned.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("ArcTreeCtrl::InitializeComponent() finish"));
            }
        }

        /// <summary>
        /// Start
        /// </summary>
        protected override void Start()
        {
            // Example: an abbreviation "ab-c" becomes "AB-C", the regex removes every non-word
            // character, and the table name is "ABC_ORDNER".
            strUserKuerzelPrv = Context.UserContext.Data.StrKuerzel;
            m_strUserOrdner = string.Format("{0}_ORDNER", Regex.Replace(strUserKuerzelPrv.ToUpper(), @"[^\w]", ""));
            strConnectionStrPrv = Context.SystemContext.Data.DBContext.ConnStrUD;

            // Needs the table name and connection string set just above; on a failed load the tree
            // stays as it was.
            BuildTree();
        }

        #endregion Konstruktor, Destruktor, Start

        #region EventHandler

        private void ArcTree_AfterSelect(object sender, SelectEventArgs e)
        {
        }

        private void ArcTree_BeforeCheck(object sender, BeforeCheckEventArgs e)
        {
        }

        private void ArcTree_AfterCheck(object sender, NodeEventArgs e)
        {
            // Only records the node; spreading the state over the branch happens in
            // ArcTree_MouseUp.
            ClickNode = e.TreeNode;
        }

        private void ArcTree_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the tree's mouse-down on to this control's own MouseDown subscribers.
            OnMouseDown(e);
        }

        private void ArcTree_MouseUp(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            // GetNodeFromPoint returns null over empty space, and the search menu item is then
            // disabled so it can only run on a node.
            ClickNode2ToolStrip = ArcTree.GetNodeFromPoint(p);
            if (ClickNode2ToolStrip == null)
            {
                contextMenuStrip1.Items["durchsuchenToolStripMenuItem"].Enabled = false;
                contextMenuStrip1.Update();
            }
            else
            {
                contextMenuStrip1.Items["durchsuchenToolStripMenuItem"].Enabled = true;
                contextMenuStrip1.Update();
            }

            // Spreads the check recorded by AfterCheck, then clears it, so a later mouse-up
            // without a check change does nothing (null is ignored).
            SetStateLimbOfTree(ClickNode);
            ClickNode = null;
            OnMouseUp(e);
            Invalidate();
        }

        private void ArcTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Chekc/uncheck ARO_CHCKED Base Table.
        /// </summary>
        private void CheckDataSetARO(UltraTreeNode node, CheckState chState)
        {
            // Only folder nodes (level 2) are keyed by an ARO value; archive and shelf keys start
            // with "A:" or "R:" and have no row, and Find relies on the ARO primary key of
            // FILTER_ARCTREE.
            if (node.Level == 2)
            {
                DataRow dr = m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows.Find(node.Key);
                if (dr != null)
                {
                    // Stores the enum as int: Unchecked 0, Checked 1, Indeterminate 2.
                    dr[COL_ARO_CHECKED] = (int)chState;
                }
            }
        }

        /// <summary>
        /// Summiert die selektierten AROs in einem String.
        /// </summary>
        private string SammelSelectedARO()
        {
            foreach (UltraTreeNode node in ArcTree.Nodes)
            {
                SammelSelectedARO(node);
            }

            // Puts a newline after each key, e.g. selected "X" and "Y" give "X\nY\n"; an empty
            // selection gives "".
            string aroStr = "";
            foreach (string s in SelectedAROs)
            {
                aroStr += s;
                aroStr += "\n";
            }

            return aroStr;
        }

        private void ArcTree_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            // The wait cursor stays until ArcTree_AfterExpand resets it.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            //Set Global Click node to null to avoid additional ClickNode in ArcTree_AfterChecked
            //after expand Node
            ClickNode = null;
        }

        private void ArcTree_AfterExpand(object sender, NodeEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        #endregion EventHandler

        #region public Funktion

        /// <summary>
        /// Die SQL resultat string property.
        /// </summary>
        public string SQLResultStr
        {
            get { return SQLResultStrPrv; }
            set { SQLResultStrPrv = value; }
        }

        /// <summary>
        /// Raised by the context-menu search after the clicked branch has been checked; the sender
        /// passed is null.
        /// </summary>
        public event EventHandler SearchByNode;

        /// <summary>
        /// Gibt die selektierten AROs zurück.
        /// </summary>
        public List<string> SelectedAROs
        {
            get
            {
                // Rebuilt on every read from the ARO_CHECKED flags, in the row order of
                // FILTER_ARCTREE.
                SelectedAROPrv.Clear();

                if (m_dsArcTree == null)
                {
                    return SelectedAROPrv;
                }

                foreach (DataRow dr in m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows)
                {
                    if ((int)dr[COL_ARO_CHECKED] == 1)
                    {
                        SelectedAROPrv.Add(dr[COL_ARO].ToString());
                    }
                }

                return SelectedAROPrv;
            }
            set
            {
                // Resets every flag to 0, then sets 1 for each given key that has a row; keys
                // missing from the filtered table are ignored.
                SelectedAROPrv = value;
                if ((m_dsArcTree != null) && (m_dsArcTree.Tables[TAB_FILTER_ARCTREE] != null) && (m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows.Count > 0))
                {
                    foreach (DataRow dr in m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows)
                    {
                        dr[COL_ARO_CHECKED] = 0;
                    }
                }
                foreach (string selARO in SelectedAROPrv)
                {
                    DataRow dr = m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows.Find(selARO);
                    if (dr != null)
                    {
                        dr[COL_ARO_CHECKED] = 1;
                    }
                }
                // Redraws the checkboxes from the new list, working up from the folders.
                foreach (UltraTreeNode node in ArcTree.Nodes)
                {
                    SetSelectedARO(node);
                }
                // The checkbox redraw above raises AfterCheck; no user change is pending.
                ClickNode = null;
            }
        }

        /// <summary>
        /// Setzt die selektion auf dem Tree .
        /// </summary>
        private CheckState SetSelectedARO(UltraTreeNode node)
        {
            // Folder states come from the list; archive and shelf states come from their children.
            // All children checked gives Checked, some checked or any Indeterminate gives
            // Indeterminate, otherwise Unchecked.
            CheckState chState = CheckState.Unchecked;
            foreach (string sARO in SelectedAROPrv)
            {
                if (sARO == node.Key)
                {
                    chState = CheckState.Checked;
                    break;
                }
            }
            // Only a folder can be checked directly from the list, because archive and shelf keys
            // carry a prefix and never equal an ARO value.
            if ((node.Level == 2) && (chState == CheckState.Checked))
            {
                if (node.CheckedState != CheckState.Checked)
                {
                    node.CheckedState = CheckState.Checked;
                }
            }
            else
            {
                if (node.CheckedState != CheckState.Unchecked)
                {
                    node.CheckedState = CheckState.Unchecked;
                }
            }

            int checkedCount = 0;
            bool bIndeterminate = false;
            foreach (UltraTreeNode childnode in node.Nodes)
            {
                switch (SetSelectedARO(childnode))
                {
                    case CheckState.Checked:
                        checkedCount++;
                        break;

                    case CheckState.Indeterminate:
                        bIndeterminate = true;
                        break;
                }
            }
            // Example: a shelf with 3 folders, 2 of them selected, gets checkedCount 2 of 3 and
            // becomes Indeterminate, so its archive sees bIndeterminate and becomes Indeterminate
            // too.
            if (node.Level != 2)
            {
                if (checkedCount == node.Nodes.Count)
                {
                    if (node.CheckedState != CheckState.Checked)
                    {
                        node.CheckedState = CheckState.Checked;
                        chState = CheckState.Checked;
                    }
                }
                else if ((checkedCount > 0 && node.Nodes.Count > 0) || bIndeterminate)
                {
                    node.CheckedState = CheckState.Indeterminate;
                    chState = CheckState.Indeterminate;
                }
                else if (node.CheckedState != CheckState.Unchecked)
                {
                    node.CheckedState = CheckState.Unchecked;
                    chState = CheckState.Unchecked;
                }
            }
            return chState;
        }

        /// <summary>
        /// Sammelt die selektierten AROs rekursiv.
        /// </summary>
        private void SammelSelectedARO(UltraTreeNode node)
        {
            // Adds checked folders to SelectedAROPrv without clearing the list first.
            if (node.Level == 2)
            {
                if (node.CheckedState == CheckState.Checked)
                {
                    SelectedAROPrv.Add(node.Key);
                }
            }
            foreach (UltraTreeNode childnode in node.Nodes)
            {
                SammelSelectedARO(childnode);
            }
        }

        public string SQLResultStr1
        {
            get
            {
                return SQLResultStr;
            }
            set
            {
                SQLResultStr = value;
            }
        }

        /// <summary>
        /// Baut den Tree auf.
        /// </summary>
        public void BuildTree()
        {
            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("ArcTreeCtrl::buildTree() start"));
            }
            if (!FillArcDataset())
            {
                if (CReport.bLogging)
                {
                    CReport.ReportStatus(string.Format("ArcTreeCtrl::buildTree() FillArcDataset failed"));
                }
                return;
            }
            // Shows the full user table; right after a load FILTER_ARCTREE holds the same rows,
            // all unchecked.
            DataTable dtArcTreeNode = m_dsArcTree.Tables[TAB_USER_ARCTREE];
            BuildTreeWhithDataset(dtArcTreeNode);

            if (CReport.bLogging)
            {
                CReport.ReportStatus(string.Format("ArcTreeCtrl::buildTree() finish"));
            }
        }

        /// <summary>
        /// Bildet eine neue ArcTree aus dem FilterString.
        /// </summary>
        public string SetAROFilter(string strAroFilter)
        {
            // Returns the filter now in effect: the new pattern, the previous one if the pattern
            // is not a valid regex, or "" when cleared.
            return BuildTreeFromFilter(strAroFilter);
        }

        /// <summary>
        /// Bildet eine neue ArcTree aus dem FilterString.
        /// </summary>
        private string BuildTreeFromFilter(string strAroFilter)
        {
            bool bIsValidRegex = true;
            if (strAroFilter.Length > 0)
            {
                try
                {
                    // Built only for validation, because the Regex constructor throws on an
                    // invalid pattern such as "[a"; the tree and the old filter are then left as
                    // they were.
                    new Regex(strAroFilter, RegexOptions.IgnoreCase);
                }
                catch (Exception)
                {
                    bIsValidRegex = false;
                }

                if (bIsValidRegex)
                {
                    m_strAROFilter = strAroFilter;
                    // Saved before GetFilteredAROs clears FILTER_ARCTREE and with it the check
                    // flags; GetFilteredAROs does not change this list.
                    List<string> oldSelAROs = SelectedAROs;//Selektierte ARO sichern.
                    List<string> filteredARO = GetFilteredAROs();
                    // An empty result still goes on to rebuild an empty tree after the message.
                    if (filteredARO.Count == 0)
                    {
                        MessageBox.Show("Für diesen Filter wurden keine Ordner gefunden.", "Archiv", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    List<string> newSelAROs = new List<string>();
                    foreach (string oldSelARO in oldSelAROs)
                    {
                        // Keeps an earlier selection only if the folder is still in the filtered
                        // set, ignoring case.
                        if (filteredARO.Exists(delegate(string s) { return s.ToUpper() == oldSelARO.ToUpper(); }))
                        {
                            newSelAROs.Add(oldSelARO);
                        }
                    }

                    // Rows imported from USER_ARCTREE have no ARO_CHECKED value, so they start at
                    // the default 0 and the next line restores the saved selection.
                    BuildTreeWhithDataset(m_dsArcTree.Tables[TAB_FILTER_ARCTREE]);
                    SelectedAROs = newSelAROs;//Selektierte ARO restaurieren.
                    // Example: a filter that leaves 10 rows expands the whole tree.
                    if (m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows.Count <= EXPANDLIMIT)
                    {
                        ArcTree.ExpandAll();
                    }
                    return m_strAROFilter;
                }
                else
                    return m_strAROFilter;
            }
            else
            {
                // An empty filter copies every user row back into FILTER_ARCTREE and restores the
                // saved selection, whose keys all exist again.
                DataTable dtFiltArc = m_dsArcTree.Tables[TAB_FILTER_ARCTREE];
                List<string> oldSelAROs = SelectedAROs;//Selektierte ARO sichern.
                dtFiltArc.Rows.Clear();
                foreach (DataRow nodeRow in m_dsArcTree.Tables[TAB_USER_ARCTREE].Rows)
                {
                    dtFiltArc.ImportRow(nodeRow);
                }
                BuildTreeWhithDataset(dtFiltArc);
                SelectedAROs = oldSelAROs;
                m_strAROFilter = "";
                return m_strAROFilter;
            }
        }

        /// <summary>
        /// Gets the filtered AROs.
        /// </summary>
        private List<string> GetFilteredAROs()
        {
            // Matches the pattern against AROBESCHR ignoring case, e.g. "regal2" matches
            // "Archiv1:Regal2:Ordner3", and returns the ARO keys of the matching rows.
            List<string> AROs = new List<string>();

            DataTable dtFilterAro = null;
            bool bExists = m_dsArcTree.Tables.Contains(TAB_FILTER_ARCTREE);
            // FillArcDataset normally has created the table, so it is cleared and reused;
            // otherwise the schema of USER_ARCTREE is cloned.
            if (bExists)
            {
                m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows.Clear();
                dtFilterAro = m_dsArcTree.Tables[TAB_FILTER_ARCTREE];
            }
            else
            {
                dtFilterAro = m_dsArcTree.Tables[TAB_USER_ARCTREE].Clone();
                dtFilterAro.TableName = TAB_FILTER_ARCTREE;
            }
            Regex regex = new Regex(m_strAROFilter, RegexOptions.IgnoreCase);
            foreach (DataRow dr in m_dsArcTree.Tables[TAB_USER_ARCTREE].Rows)
            {
                if (regex.IsMatch(dr[COL_ARO_BESCHR].ToString()))
                {
                    dtFilterAro.ImportRow(dr);
                    AROs.Add(dr[COL_ARO].ToString());
                }
            }
            if (!bExists)
            {
                DataColumn chCol = new DataColumn(COL_ARO_CHECKED, typeof(int));
                chCol.DefaultValue = 0;
                dtFilterAro.Columns.Add(chCol);
                // The key lets CheckDataSetARO and the SelectedAROs setter find rows by ARO.
                dtFilterAro.PrimaryKey = new DataColumn[] { dtFilterAro.Columns[COL_ARO] };
                m_dsArcTree.Tables.Add(dtFilterAro);
            }

            return AROs;
        }

        #endregion

        /// <summary>
        /// Baut den Tree anhand eines Datasets auf.
        /// </summary>
        private void BuildTreeWhithDataset(DataTable act)
        {
            #region Tree aufbauen

            // Clearing before and after the rebuild stops a click recorded on the old nodes from
            // being applied to the new tree.
            ClickNode = null;
            String strAProof1 = "";
            String strRegalof1 = "";
            UltraTreeNode ANode = null;
            UltraTreeNode RNode = null;
            // BeginUpdate holds back painting until EndUpdate below.
            ArcTree.BeginUpdate();
            if (ArcTree.Nodes.Count != 0)
            {
                ArcTree.Nodes.Clear();
            }
            ArcTree.Override.NodeStyle = NodeStyle.CheckBox;

            // Reads columns by position (0 ARO, 1 archive, 2 shelf, 3 folder) and needs rows of
            // one archive and shelf to be next to each other, which the ORDER BY ARO of the load
            // query supplies. A new archive node starts when column 1 changes and a new shelf when
            // column 2 changes or the archive changed.
            foreach (DataRow row in act.Rows)
            {
                if (strAProof1 != row.ItemArray[1].ToString())
                {
                    strAProof1 = row.ItemArray[1].ToString();
                    ANode = new UltraTreeNode();
                    // Archive and shelf keys use the ARO of the first row of their group, e.g.
                    // rows "X:1:a" and "X:1:b" on shelf R1 give one shelf keyed "R:X:1:a" with two
                    // folders.
                    ANode = ArcTree.Nodes.Add("A:" + row.ItemArray[0].ToString(), row.ItemArray[1].ToString());
                    strRegalof1 = "";
                }
                if (strRegalof1 != row.ItemArray[2].ToString())
                {
                    strAProof1 = row.ItemArray[1].ToString();
                    RNode = new UltraTreeNode();
                    RNode.Override.NodeStyle = NodeStyle.Standard;
                    RNode = ANode.Nodes.Add("R:" + row.ItemArray[0].ToString(), row.ItemArray[2].ToString());
                }
                // The folder leaf is keyed by ARO, the primary key of FILTER_ARCTREE, so its row
                // can be found when its check changes.
                RNode.Nodes.Add(row.ItemArray[0].ToString(), row.ItemArray[3].ToString());
                strAProof1 = row.ItemArray[1].ToString();
                strRegalof1 = row.ItemArray[2].ToString();
            }
            ArcTree.EndUpdate();
            ClickNode = null;
            #endregion
        }

        /// <summary>
        /// Lädt die Daten aus dem Datenbank.
        /// </summary>
        public bool FillArcDataset()
        {
            // The query joins the user's folder table with ARCHIVE on ANAME and with REGALE on
            // RNAME and ANAME, and returns ARO plus the three descriptions ordered by ARO.
            OdbcConnection DBConnection = new OdbcConnection(strConnectionStrPrv);

            try
            {
                OdbcDataAdapter MyAdapter = new OdbcDataAdapter(string.Format("SELECT {0}.ARO, ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB, {0}.BESCHR AS OB FROM (({0} inner join ARCHIVE on({0}.ANAME= ARCHIVE.ANAME)) inner join REGALE on ({0}.RNAME = REGALE.RNAME and {0}.ANAME = REGALE.ANAME)) order by ARO", m_strUserOrdner), DBConnection);
                // Maps the adapter's default "Table" result to USER_ARCTREE; its key is the folder
                // (ARO), the key of the user's folder view. (The key is set here, not read from the
                // schema: Mono's ODBC reader crashes reading it from the index statistics of the
                // joined tables whose key the query does not select.)
                MyAdapter.TableMappings.Add("Table", TAB_USER_ARCTREE);
                new OdbcCommandBuilder(MyAdapter);

                m_dsArcTree = new DataSet();
                MyAdapter.Fill(m_dsArcTree);
                // Rows.Find and the Unique setting below depend on this key.
                m_dsArcTree.Tables[TAB_USER_ARCTREE].PrimaryKey = new[] { m_dsArcTree.Tables[TAB_USER_ARCTREE].Columns["ARO"] };
                // Fill manages the connection itself, so it is opened here for the group check;
                // finally closes it.
                CDbFunctions.OpenDatabaseConnectionIfClosed(DBConnection);

                // Wenn der Benutzer nicht in der Gruppe Original-Admin ist, wird der Systemordner entfernt.
                if (!UAManagement.FENSAREX.Gruppe.IsUserInGroup(Context.UserContext.Data.StrKuerzel, "Original-Admin", DBConnection).Result)
                {
                    // Only users outside "Original-Admin" lose this folder row.
                    DataRow[] rows = m_dsArcTree.Tables[TAB_USER_ARCTREE].Select("ARO = 'SYSTEM:ORGINALE:RECHNUNGEN'");

                    if (rows.Length != 0)
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i].Delete();
                            // AcceptChanges after Delete takes the row out of Rows, so the copy
                            // into FILTER_ARCTREE and the tree no longer include it.
                            m_dsArcTree.AcceptChanges();
                        }
                    }
                }

                // Die Ordner unter MANDANTEN:BASISREGAL werden entfernt.
                DataRow[] rows1 = m_dsArcTree.Tables[TAB_USER_ARCTREE].Select("ARO LIKE 'MANDANTEN:BASISREGAL:%'");

                if (rows1.Length != 0)
                {
                    for (int i = 0; i < rows1.Length; i++)
                    {
                        rows1[i].Delete();
                        m_dsArcTree.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                if (CReport.bLogging)
                {
                    // Any failure in loading or removing rows returns false, and BuildTree then
                    // leaves the tree unchanged.
                    CReport.ReportStatus(string.Format("ArcTreeCtrl::FillArcDataset() error: {0}", ex.Message));
                }
                return false;
            }
            finally
            {
                //conn cleanup
                if (DBConnection != null)
                {
                    // Runs on success and on failure alike.
                    if (DBConnection.State != ConnectionState.Closed)
                    {
                        DBConnection.Close();
                    }
                }
            }

            DataTable tab = m_dsArcTree.Tables[TAB_USER_ARCTREE];

            #region AROBESCHR

            // Added as the fifth column, so the positional columns 0 to 3 used by
            // BuildTreeWhithDataset keep their places.
            DataColumn c = new DataColumn(COL_ARO_BESCHR, typeof(string));

            tab.Columns.Add(c);
            tab.Columns[COL_ARO].Unique = true;
            foreach (DataRow row in tab.Rows)
            {
                //ItemArray(0) = ARO
                //ItemArray(1) = AB
                //ItemArray(2) = RB
                //ItemArray(3) = OB
                row[COL_ARO_BESCHR] = row["AB"]?.ToString() + ":" + row["RB"]?.ToString() + ":" + row["OB"]?.ToString();
            }

            #endregion AROBESCHR

            #region Filter Dataset

            //Clone base returns Dataset only with Data Structure not Data.
            DataTable dt = m_dsArcTree.Tables[TAB_USER_ARCTREE].Clone();
            // The filter table starts as a full copy in which every folder is unchecked, because
            // of the default 0 added below.
            dt.TableName = TAB_FILTER_ARCTREE;
            foreach (DataRow row in m_dsArcTree.Tables[TAB_USER_ARCTREE].Rows)
            {
                dt.ImportRow(row);
            }
            DataColumn chCol = new DataColumn(COL_ARO_CHECKED, typeof(int));
            chCol.DefaultValue = 0;
            dt.Columns.Add(chCol);
            dt.PrimaryKey = new DataColumn[] { dt.Columns[COL_ARO] };
            m_dsArcTree.Tables.Add(dt);

            #endregion

            return true;
        }

        /// <summary>
        /// Menüpunkt durchsuchen wird behandelt.
        /// </summary>
        private void durchsuchenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ClickNode2ToolStrip != null)
            {
                // Every flag is cleared first, so the search covers only the clicked branch.
                foreach (DataRow dr in m_dsArcTree.Tables[TAB_FILTER_ARCTREE].Rows)
                {
                    dr[COL_ARO_CHECKED] = 0;
                }
                // Checks the clicked node and its branch in the tree and in ARO_CHECKED before
                // subscribers read SelectedAROs.
                SetStateLimbOfTree();//SelectedAROs wird aktualisiert
                SearchByNode(null, new EventArgs());
            }
        }

        /// <summary>
        /// Checkbox Status am ganzen Ast des Tree setzen.
        /// </summary>
        private void SetStateLimbOfTree(UltraTreeNode clickNodeLokal)
        {
            // Sets the clicked node's state on its children and grandchildren and their rows, then
            // recomputes each ancestor from its children.
            if (clickNodeLokal != null)
            {
                ArcTree.BeginUpdate();
                string strLogNodeFormat = "===SetStateLimbOfTree= ClickNode:{0}:{1}===";
                string strLogNodeText = clickNodeLokal.Text;
                string strLogNodeStatus = clickNodeLokal.CheckedState.ToString();
                string whoMayParentMethod = string.Format(strLogNodeFormat, strLogNodeText, strLogNodeStatus);

                UltraTreeNode curChildNode = clickNodeLokal;
                bool bchecked = false;
                bool bunchecked = false;
                // Clicking an Indeterminate node is treated as unchecking it.
                if (curChildNode.CheckedState == CheckState.Indeterminate)
                {
                    curChildNode.CheckedState = CheckState.Unchecked;
                }
                CheckDataSetARO(curChildNode, curChildNode.CheckedState);

                foreach (UltraTreeNode childNode in curChildNode.Nodes)
                {
                    // A child that already has the target state is skipped together with its own
                    // children.
                    if (childNode.CheckedState != curChildNode.CheckedState)
                    {
                        CheckDataSetARO(childNode, curChildNode.CheckedState);
                        childNode.CheckedState = curChildNode.CheckedState;
                        foreach (UltraTreeNode secondLevelNode in childNode.Nodes)
                        {
                            secondLevelNode.CheckedState = curChildNode.CheckedState;
                            CheckDataSetARO(secondLevelNode, curChildNode.CheckedState);
                        }
                    }
                }
                UltraTreeNode curUpNode = curChildNode.Parent;
                while (curUpNode != null)
                {
                    foreach (UltraTreeNode node in curUpNode.Nodes)
                    {
                        if (node != null)
                        {
                            if (node.CheckedState == CheckState.Unchecked)
                            {
                                bunchecked = true;
                            }
                            else
                            {
                                bchecked = true;
                            }
                        }
                    }
                    // Any child not Unchecked counts as checked, e.g. a shelf with one unchecked
                    // and two checked folders becomes Indeterminate.
                    if (bchecked && bunchecked)
                    {
                        curUpNode.CheckedState = CheckState.Indeterminate;
                    }
                    else if (bunchecked)
                    {
                        curUpNode.CheckedState = CheckState.Unchecked;
                    }
                    else
                    {
                        curUpNode.CheckedState = CheckState.Checked;
                    }
                    curUpNode = curUpNode.Parent;
                }
                curUpNode = null;
                curChildNode = null;
                ArcTree.EndUpdate();
            }
        }

        /// <summary>
        /// Checkbox Status am ganzen Ast des Tree setzen aus Menu.
        /// </summary>
        private void SetStateLimbOfTree()
        {
            // The menu version always checks the node and two levels below it, does not recompute
            // ancestors, and clears the node so a new mouse-up is needed next time.
            if (ClickNode2ToolStrip != null)
            {
                UltraTreeNode curChildNode = ClickNode2ToolStrip;
                curChildNode.CheckedState = CheckState.Checked;
                CheckDataSetARO(curChildNode, curChildNode.CheckedState);

                foreach (UltraTreeNode childNode in curChildNode.Nodes)
                {
                    CheckDataSetARO(childNode, curChildNode.CheckedState);
                    childNode.CheckedState = curChildNode.CheckedState;
                    foreach (UltraTreeNode secondLevelNode in childNode.Nodes)
                    {
                        secondLevelNode.CheckedState = curChildNode.CheckedState;
                        CheckDataSetARO(secondLevelNode, curChildNode.CheckedState);
                    }
                }
                ClickNode2ToolStrip = null;
            }
        }

        private void contextMenuStrip1_MouseClick(object sender, MouseEventArgs e)
        {
        }
    }
}
