/*
 * Shows a field's value tree in a dialog: the user can filter it, pick one node, or add, rename
 * and delete nodes and store the result. The DataTable m_dtTreeOrig mirrors the tree with one row
 * per node, holding its dotted index (the primary key), entry text and '~'-joined path. The
 * visible UltraTree is rebuilt from that table each time the filter changes, so every tree edit is
 * also written into the table. Rows keep their DataRowState, so OK can replay only the changes:
 * deletes and inserts against an ODBC table, or a copy into feld.DataRowItems. The constructor
 * creates the table before Load fills it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Data.Odbc;
using Infragistics.Win.UltraWinTree;
using UAManagement;
using UAManagement.Archiv;

namespace common_cs
{
	/// <summary>
	/// Dialog for selecting and editing the nodes of a field's value tree
	/// </summary>
	public class DlgTreeNodePic : System.Windows.Forms.Form
	{
		/// <summary>
		/// When set with a non-empty DataRowItems list it is the tree's source, and whenever it is
		/// non-null OK saves into it rather than into SQL; a non-null but empty feld therefore
		/// loads from the ODBC table and saves into the field.
		/// </summary>
		public UAManagement.Archiv.Feldbeschreibung feld;

		// constants for the filter dataset
		private const string DS_TREE		= "BAUMDATASET";
		/// <summary>
		/// Table holding every node, including rows marked Deleted, so that saving can see what was
		/// removed.
		/// </summary>
		private const string TAB_TREE_ORIG  = "BAUMORIG";
		private const string TAB_TREE_TMP	= "BAUMTMP";

		private const string COL_INDEX		= "TREEINDEX";
		private const string COL_PATH		= "PATH";
		private const string COL_ENTRY		= "ENTRY";
		private const string COL_SELCTED	= "SELCTED";

		public string StyleFile {
			get { return m_styleFile; }
			set { m_styleFile = value; }
		}
		private string m_styleFile = "";

		public bool SelectOnly {
			get { return m_bSelectOnly; }
			set { m_bSelectOnly = value; }
		}

		// set this flag is the dialog option is a simple item selection 
		private bool m_bSelectOnly = true;
		private System.Data.DataSet m_dsTreeDataset;
		private System.Data.DataTable m_dtTreeOrig;
		public string FieldName {
			get { return m_strFieldName; }
			set { m_strFieldName = value;}
		}

		public string FieldValue {
			get { return m_strFieldValue; }
		}

		public string ConnectionString {
			get { return m_strConnectionString; }
			set { m_strConnectionString = value; }
		}
		// tree for selection
		private string m_strFieldName = "";
		/// <summary>
		/// Filled only by onOK in select mode, with the '~'-joined path of the chosen node.
		/// </summary>
		private string m_strFieldValue = "";
		private string m_strConnectionString = "";

		private bool _EditOnDoubleClick = false;

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.UltraWinTree.UltraTree m_ultraTree1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor m_uteFilter;
		private Infragistics.Win.Misc.UltraButton m_ubtnAddKateg;
		private Infragistics.Win.Misc.UltraButton m_ubtnEdit;
		private Infragistics.Win.Misc.UltraButton m_ubtnDelete;
		private Infragistics.Win.Misc.UltraButton m_ubtnCancel;
		private Infragistics.Win.Misc.UltraButton m_ubtnOk;
		private Infragistics.Win.Misc.UltraLabel m_uLabelFilter;
		private Infragistics.Win.Misc.UltraLabel m_uLableTree;
		private System.Windows.Forms.Panel DlgTreeNodePic_Fill_Panel;
		private Infragistics.Win.Misc.UltraButton m_ubtnAddEntry;
		private Infragistics.Win.Misc.UltraButton m_ubtnImport;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem übernehmenToolStripMenuItem;
		private UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgTreeNodePic_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgTreeNodePic_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgTreeNodePic_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom;

		/// <summary>
		/// Constructor
		/// </summary>
		public DlgTreeNodePic()
		{
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The table must exist before Load, which fills it from SQL or from feld.
			buildTreeDataset();
		}

		private void DlgTreeNodePic_Load(object sender, System.EventArgs e)
		{
			// pure selection mode: hide the editing buttons
			if(m_bSelectOnly) {
				m_ubtnAddKateg.Visible = false;
				m_ubtnAddEntry.Visible = false;
				m_ubtnEdit.Visible = false;
				m_ubtnDelete.Visible = false;
				m_ubtnImport.Visible = false;
			}

			m_ultraTree1.BeginUpdate();

			// Matches the '~' used to join node tags, so a node's Tag is its full path under this
			// separator.
			m_ultraTree1.PathSeparator = "~";
			// Alter Ansatz auf sql mit Tabellen
			if (feld == null || feld?.DataRowItems?.Count == 0)
			{
				fillBaumAndDataset();
			}
			else
			{
				// Neuer am 09.01.2025 mit ufb
				foreach (DataRowItem drItem in feld.DataRowItems)
				{
					DataRow row = m_dtTreeOrig.NewRow();
					// Deleted items carry only ColIndexOrig (SaveDataLocal leaves ColIndex empty
					// for them), so the original index is used as the key.
					row[COL_INDEX] = drItem.State != DataRowState.Deleted ? drItem.ColIndex : drItem.ColIndexOrig;
					row[COL_ENTRY] = drItem.ColEntry;
					row[COL_PATH] = drItem.ColPath;
					row[COL_SELCTED] = false;
					m_dtTreeOrig.Rows.Add(row);
					if (drItem.State == DataRowState.Deleted)
					{
						// Accepting first and then deleting restores the Deleted state that
						// SaveDataLocal recorded, so a later save replays the delete; other rows
						// keep the Added state from Rows.Add. A duplicate index would violate the
						// primary key and throw.
						row.AcceptChanges();
						row.Delete();
					}
				}

				// An empty filter with -1 turns filtering off, so every row is shown; the default
				// view hides rows in Deleted state.
				BuildTreeFromDataset("", -1);
			}

			m_ultraTree1.EndUpdate();

			// start focused on filter field
			m_uteFilter.Select();
		}

		/// <summary>
		/// fill the entire tree with all nodes matching the specified filter
		/// </summary>
		/// <param name="strFilter"></param>
		private void BuildTreeFromDataset(string strFilter, int iIgnoreFilterByLength)
		{
			if (m_dtTreeOrig == null)
				return;

			m_ultraTree1.Nodes.Clear();

			UltraTreeNode treenodeParent, treenode = null;
			treenode = new UltraTreeNode();

			treenodeParent = new UltraTreeNode();

			bool bFilter = !string.IsNullOrEmpty(strFilter) && strFilter.Length > iIgnoreFilterByLength;

			int iFilterned = 0;

			int iOldLevel = 0;

			// Sorting by index puts every parent ahead of its children, which the level-based
			// parent tracking below depends on.
			m_dtTreeOrig.DefaultView.Sort = COL_INDEX + " ASC";

			foreach(DataRowView drv in m_dtTreeOrig.DefaultView)
			{
				bool bAddItem = true;
				// Plain substring match on the full path, so "Haus" matches a node whose path is
				// "Bau~Haus~Tür" and also every node beneath it.
				if(bFilter && drv[COL_PATH].ToString().IndexOf(strFilter) == -1) {
					bAddItem = false;
					// Counts hidden rows; it drops again whenever a hidden ancestor is made
					// visible, so DefaultView.Count minus this value gives the number of visible
					// nodes.
					iFilterned++;
				}
				
				String strTreeIndex = drv[COL_INDEX].ToString();
				String strEntry = drv[COL_ENTRY].ToString();

				int iLevel = CalcLevel(strTreeIndex);

				// Level-1 rows start a new root and become the current parent for the rows that
				// follow.
				if(iLevel == 1)
				{
					treenode = m_ultraTree1.Nodes.Add(strTreeIndex, strEntry);
					treenode.Tag = strEntry; 
					treenode.Visible = bAddItem;
					treenodeParent = treenode;
					iOldLevel = iLevel;
				}
				else
				{
					treenode = new UltraTreeNode();
					// treenodeParent holds the previous node. At the same level the previous node
					// is a sibling, so step up once; one level deeper needs no step, so the
					// previous node is the parent.
					if(iOldLevel == iLevel) {
						treenodeParent = treenodeParent.Parent;
					}
					// Going shallower needs old-new+1 steps up: previous "1.2.3" (level 3),
					// current "1.3" (level 2), two steps give "1.2" and then "1". This assumes no
					// row is more than one level deeper than the row before it.
					if(iLevel - iOldLevel < 0) {
						for (int i = 0; i < iOldLevel - iLevel + 1; i++) 
							treenodeParent = treenodeParent.Parent;
					}
					
					string newTag = treenodeParent.Tag.ToString() + "~" + strEntry;
					treenode = treenodeParent.Nodes.Add(strTreeIndex, strEntry);
					treenode.Tag = newTag;
					treenode.Visible = bAddItem;					
					// make sure all parents get visible to show the matching nodes
					if(bAddItem && !treenodeParent.Visible) {
						treenodeParent.Visible = true;
						// increase the number of visible items
						iFilterned--;
						UltraTreeNode parentTest = treenodeParent.Parent;
						while(parentTest != null && !parentTest.Visible) {
							parentTest.Visible = true;
							// increase the number of visible items
							iFilterned--;
							parentTest = parentTest.Parent;
						}
					}					
					treenodeParent = treenode;
					iOldLevel = iLevel;
				}
			}

			// expand all tree nodes if there is some filtering
			if(bFilter) {
				m_ultraTree1.ExpandAll();
			}

			// if we have a filter set in edit field and at least one node in the tree and the 
			// filter still matches some tree nodes make the tree active afer dataset update
			if(bFilter && m_dtTreeOrig.DefaultView.Count - iFilterned > 0) {
				m_ultraTree1.Select();
			} else {
				// Set focus on filter edit field after the tree get updated
				m_uteFilter.Focus();
				m_uteFilter.Select();
			}	
		}

		/// <summary>
		/// Calculates the tree level from the dot separated tree index
		/// </summary>
		/// <param name="strTreeIndex">Index of the treenode</param>
		private int CalcLevel(string strTreeIndex)
		{
			int level = 1;
			StringBuilder sbTreeIndex = new StringBuilder(strTreeIndex);
			for (int i = 0; i < sbTreeIndex.Length; i++) 
			{
				if(sbTreeIndex[i] == '.')
					level++;
			}
			if(sbTreeIndex[sbTreeIndex.Length - 1] == '.')
				level--;
			
			return level;
		}

		/// <summary>
		/// Event handler updating the tree when the filter is updated
		/// </summary>
		private void uteFilter_TextChanged(object sender, System.EventArgs e)
		{
			doTreeFiltering();
		}

		/// <summary>
		/// Filters only when the text is longer than two characters ("ab" shows the whole tree,
		/// "abc" filters) and the tree already has nodes; otherwise it rebuilds the tree
		/// unfiltered.
		/// </summary>
		private void doTreeFiltering() {
			
			m_ultraTree1.BeginUpdate();
			
			// Filter tree only when having more than 2 characters in the filter edit field
			int iCheckaginstLength = 2;
			if (!string.IsNullOrEmpty(m_uteFilter.Text) && m_uteFilter.Text.Length > iCheckaginstLength && m_ultraTree1.Nodes.Count != 0)
			{
				BuildTreeFromDataset(m_uteFilter.Text, iCheckaginstLength);
			}
			else 
			{
				BuildTreeFromDataset("", iCheckaginstLength);
			}

			m_ultraTree1.EndUpdate();
			
		}

		/// <summary>
		/// Reads index and entry rows from the field's TRE_ table in index order and builds the
		/// tree nodes and the mirror rows in the same pass, using the same parent-walk as
		/// BuildTreeFromDataset. Nothing is loaded when the field name or connection string is
		/// empty.
		/// </summary>
		private void fillBaumAndDataset()
		{
			if (String.IsNullOrEmpty(m_strFieldName) || String.IsNullOrEmpty(m_strConnectionString))
				return;

			m_ultraTree1.Nodes.Clear();

			string strTableName = "TRE_" + FelderbeschrBase.GetFieldname2Description(m_strFieldName);

			// Alter Ansatz auf sql mit Tabellen
			OdbcConnection con = null;
			OdbcCommand cmd = null;
			OdbcDataReader r = null;

			try
			{
				con = new System.Data.Odbc.OdbcConnection(m_strConnectionString);

				// The table needs TREEINDEX and ENTRY columns; its name comes from the field name
				// through GetFieldname2Description.
				cmd = new System.Data.Odbc.OdbcCommand(string.Format( "Select " + COL_INDEX + ", " + COL_ENTRY + " from {0} order by " + COL_INDEX, strTableName),con);
				con.Open();
				r = cmd.ExecuteReader();

				int iOldLevel = 0;
				UltraTreeNode treenodeParent = new UltraTreeNode();
				DataRow rowDS = null;

				while (r.Read())
				{
					rowDS = m_dtTreeOrig.NewRow();

					string strTreeIndex = r[COL_INDEX].ToString();
					string strEntry = r[COL_ENTRY].ToString();

					rowDS[COL_INDEX] = strTreeIndex;
					rowDS[COL_ENTRY] = strEntry;

					int iLevel = CalcLevel(strTreeIndex);

					if(iLevel == 1)
					{
						UltraTreeNode node = m_ultraTree1.Nodes.Add(strTreeIndex, strEntry);
						node.Tag = strEntry; 
						treenodeParent = node;
                        iOldLevel = iLevel;
                        // Dataset (nur Original Tabelle mit den Treeindizies und Entries)
                        rowDS[COL_PATH] = strEntry;
                        rowDS[COL_SELCTED] = false;
                    }
					else
					{
						if(iOldLevel == iLevel) {
							treenodeParent = treenodeParent.Parent;
						}
						if(iLevel - iOldLevel < 0) {
							for (int i = 0; i < iOldLevel - iLevel + 1; i++) 
								treenodeParent = treenodeParent.Parent;
						}
					
						string newTag = treenodeParent.Tag.ToString() + "~" + strEntry;
						UltraTreeNode node = treenodeParent.Nodes.Add(strTreeIndex, strEntry);
						node.Tag = newTag; 
						treenodeParent = node;
                        // Dataset (nur Original Tabelle mit den Treeindizies und Entries)
                        rowDS[COL_PATH] = newTag;
                        rowDS[COL_SELCTED] = false;
                        iOldLevel = iLevel;
					}

					m_dtTreeOrig.Rows.Add(rowDS);

				}				
			}
			catch (Exception)
			{
			}

			finally
			{
				if (r != null) 
				{
					r.Close();
					r.Dispose();
				}

				if (cmd != null) 
				{
					cmd.Cancel();
					cmd.Dispose();
				}

				if (con != null) 
				{
					con.Close();
					con.Dispose();
				}
			}

			// Marks every loaded row as Unchanged, so that only edits made later in the dialog are
			// written back in onOK.
			m_dtTreeOrig.AcceptChanges();
		}

		/// <summary>
		/// Creates a Dataset with a table holding the data of the complete tree
		/// </summary>
		private void buildTreeDataset()
		{
			// Only the ORIG table is created; TREEINDEX is the primary key, so Rows.Find can
			// locate a node's row by its Key.
			m_dsTreeDataset = new System.Data.DataSet(DS_TREE);
			m_dtTreeOrig	= new System.Data.DataTable(TAB_TREE_ORIG);

			// set treeindex as primary key
			DataColumn pk = m_dtTreeOrig.Columns.Add(COL_INDEX,  typeof(string));
			m_dtTreeOrig.PrimaryKey = new DataColumn[] { pk };

			m_dtTreeOrig.Columns.Add(COL_PATH, typeof(string));
			m_dtTreeOrig.Columns.Add(COL_ENTRY, typeof(string));
			m_dtTreeOrig.Columns.Add(COL_SELCTED, typeof(bool));

			m_dsTreeDataset.Tables.Add(m_dtTreeOrig);
		}

		/// <summary>
		/// Event handler setting the filter edit field active
		/// </summary>
		private void uteFilter_Enter(object sender, System.EventArgs e)
		{
			// Selecting the whole existing text lets newly typed text replace the old filter.
			if (!string.IsNullOrEmpty(m_uteFilter.Text))
			{
				m_uteFilter.Focus();
				if(m_uteFilter.IsInEditMode) {
					m_uteFilter.SelectionStart = 0;
					m_uteFilter.SelectionLength = m_uteFilter.Text.Length;
				}
			}
		}
		private void uteFilter_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{	
			// esc
			if(e.KeyChar == 27) 
				this.DialogResult = DialogResult.Cancel;

			// enter
			if(e.KeyChar == 13) {
				doTreeFiltering();
			}
		}
		private void m_ultraTree1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// esc
			if(e.KeyChar == 27) 
				this.DialogResult = DialogResult.Cancel;

			// enter
			if(e.KeyChar == 13) {
				// With edit-on-double-click enabled, Enter renames the single selected node
				// instead of confirming the dialog.
				if(_EditOnDoubleClick)
				{
					if(this.m_ultraTree1.SelectedNodes.Count == 1)
						this.m_ultraTree1.SelectedNodes[0].BeginEdit();
				}
				else
					this.onOK();
			}
		}

		/// <summary>
		/// Called when the selection is completed by the user and the dialog should be closed. Sets
		/// the dialog result and the selected value.
		/// </summary>
		private void onOK()
		{
			if(SelectOnly) {
				// single selection mode
				if(m_ultraTree1.SelectedNodes.Count > 0 && !string.IsNullOrEmpty(m_ultraTree1.SelectedNodes[0].Tag.ToString())) {
					m_strFieldValue = m_ultraTree1.SelectedNodes[0].Tag.ToString();
					this.DialogResult = DialogResult.OK;
				}
			} else {
				// treenode editor mode
				if (feld == null)
				{
					// Alter Ansatz auf sql mit Tabellen
					String strTableName = "TRE_" + FelderbeschrBase.GetFieldname2Description(m_strFieldName);

					OdbcConnection conn = new System.Data.Odbc.OdbcConnection(m_strConnectionString);
					conn.Open();

					// Rows includes rows in Deleted state, so removals are replayed too.
					foreach (DataRow dr in m_dtTreeOrig.Rows)
					{
						if (dr.RowState != DataRowState.Unchanged) 
						{
							String strTreeIndex;
							if (dr.RowState == DataRowState.Deleted) 
							{
								// A deleted row's current values cannot be read, so its index
								// comes from the Original version.
								strTreeIndex = dr[COL_INDEX, DataRowVersion.Original].ToString();
							}
							else 
							{
								strTreeIndex = dr[COL_INDEX].ToString();
							}

							// Every changed index is first deleted, then Added or Modified rows
							// are reinserted, so a rename becomes a delete followed by an insert
							// under the same index.
							OdbcCommand cmdDelete = new System.Data.Odbc.OdbcCommand(string.Format( "delete from {0} where " + COL_INDEX + "=?", strTableName), conn);
							cmdDelete.Parameters.AddWithValue("", strTreeIndex );
							cmdDelete.ExecuteScalar();

							switch (dr.RowState)
							{
								case DataRowState.Added:
								case DataRowState.Modified:
									// The positional insert relies on the table's column order
									// being index, then entry; the path is not stored in SQL.
									OdbcCommand cmdInsert = new System.Data.Odbc.OdbcCommand(string.Format( "insert into {0} values(?,?)", strTableName), conn);
									cmdInsert.Parameters.AddWithValue("", dr[COL_INDEX] );
									cmdInsert.Parameters.AddWithValue("", dr[COL_ENTRY] );
									cmdInsert.ExecuteScalar();
									break;
							}
						}
					}

					// Accepting the changes marks all rows Unchanged, so pressing OK again does
					// not replay them.
					m_dtTreeOrig.AcceptChanges();
				}
				else
				{
					SaveDataLocal();
				}
				
				this.DialogResult = DialogResult.OK;
			}
		}


		/// <summary>
		/// Replaces the field's items with one item per row, deleted rows included, keeping each
		/// row's state; Load reads these items back to rebuild the same table and states.
		/// </summary>
		private void SaveDataLocal()
		{
			// save to UDT
			if (feld != null) 
			{
				feld.DataRowItems.Clear();
				for (int i = 0; i < m_dtTreeOrig.Rows.Count; i++)
				{
					DataRow dr = m_dtTreeOrig.Rows[i];
					DataRowItem drItem = new DataRowItem()
					{
						ColIndex = dr.RowState != DataRowState.Deleted ? dr[COL_INDEX].ToString() : "",
						ColIndexOrig = dr.RowState == DataRowState.Deleted ? dr[COL_INDEX, DataRowVersion.Original].ToString() : "",
						ColEntry = dr.RowState != DataRowState.Deleted ? dr[COL_ENTRY].ToString() : "",
						ColPath = dr.RowState != DataRowState.Deleted ? dr[COL_PATH].ToString() : "",
						State = dr.RowState
					};
					feld.DataRowItems.Add(drItem);
				}
            }
		}

		/// <summary>
		/// Called when the user presses OK
		/// </summary>
		private void m_ubtnOk_Click(object sender, System.EventArgs e)
		{
			onOK();
		}

		private void m_ubtnOk_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// esc
			if(e.KeyChar == 27) 
				this.DialogResult = DialogResult.Cancel;
		}

		private void übernehmenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			onOK();
		}

		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Right-clicking selects and activates the node under the cursor, so the context menu's
		/// "Übernehmen" acts on that node.
		/// </summary>
		private void m_ultraTree1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// get mouse location
			Infragistics.Win.UltraWinTree.UltraTreeNode node = m_ultraTree1.GetNodeFromPoint(new Point(e.X, e.Y));
			// and select treeview node if right click occurrs to allow preview/select using context-menu
			if(e.Button == MouseButtons.Right && node != null) {
				node.Selected = true;
				m_ultraTree1.ActiveNode = node;
			}
		}

		private void m_ultraTree1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UltraTreeNode node = m_ultraTree1.GetNodeFromPoint(new Point(e.X, e.Y));
			if(node != null)
			{
				node.Selected = true;
				if(_EditOnDoubleClick)
				{
					if(this.m_ultraTree1.SelectedNodes.Count == 1)
						this.m_ultraTree1.SelectedNodes[0].BeginEdit();
				}
				else
					this.onOK();
			}
		}

		private void m_ubtnImport_Click(object sender, System.EventArgs e)
		{
		}

		private void m_ubtnAddKateg_Click(object sender, System.EventArgs e)
		{
			// add new category below the selected treenode
			if(m_ultraTree1.ActiveNode != null)
				AddNewItem(m_ultraTree1.ActiveNode);
		}

		// Gibt einen freien Index auf der gegebenen Ebene zurück
		private int GetFreeIdx(Infragistics.Win.UltraWinTree.TreeNodesCollection nodesColl)
		{
			int result = 1;

			// Search for already existing indices
			foreach (UltraTreeNode node in nodesColl)
			{
				var key = node.Key.EndsWith(".") ? node.Key.Substring(0, node.Key.Length - 1) : node.Key;
				int itemInt;
				if (int.TryParse(key.Substring(key.LastIndexOf(".") + 1), out itemInt))
					result = Math.Max(result, itemInt+1);
			}

			return result;
		}

		/// <summary>
		/// Adds a new item to the tree
		/// </summary>
		/// <param name="parentNode">The node which will be the parent of the new item</param>
		private void AddNewItem(UltraTreeNode parentNode)
		{
			// achtung auch bei sql-save ändern index-Generierung
			Infragistics.Win.UltraWinTree.TreeNodesCollection rootItems;

			string parentIndex = "";
			string parentTag = "";
			const string strNewEntryText = "Neuer Eintrag";

			if (parentNode == null) // toplevel
			{ 
				rootItems = m_ultraTree1.Nodes;
				// New Root Level, append new idx
				int nIdx = GetFreeIdx(rootItems);
				// Root keys end with a dot, for example "3.", which CalcLevel still counts as
				// level 1.
				parentIndex = string.Format("{0}.", nIdx);
			}
			else // have sublevel
			{
				rootItems = parentNode.Nodes;
				parentIndex = parentNode.Key;
				parentTag = parentNode.Tag.ToString() + "~";
				parentNode.Expanded = true;
				// New Sublevel, append new idx
				int nIdx = GetFreeIdx(rootItems);
				// A dot is appended only if the parent key lacks one: parent "3." with children up
				// to "3.1" gives "3.2", and parent "3.2" gives "3.2.1".
				parentIndex = string.Format("{0}{1}{2}", parentIndex, parentIndex.EndsWith(".") ? "" : ".", nIdx);
			}
			parentTag += strNewEntryText;
			
			UltraTreeNode newItem = new UltraTreeNode(parentIndex, strNewEntryText);
			newItem.Tag = parentTag;
			
			rootItems.Add(newItem);
			// Datenset (Original also)
			DataRow newRow = m_dtTreeOrig.NewRow();
			// The row copies the node's key, text and tag, so the node survives the next filter
			// rebuild, which draws only from the table.
			newRow[COL_INDEX]	 = newItem.Key;
			newRow[COL_ENTRY]	 = newItem.Text;
			newRow[COL_PATH]	 = newItem.Tag;
			newRow[COL_SELCTED]	 = false;
			m_dtTreeOrig.Rows.Add(newRow);

			m_ultraTree1.ActiveNode = newItem;
			newItem.Selected   = true;
		}

		private void m_ubtnAddEntry_Click(object sender, System.EventArgs e)
		{
			// add new entry as sibling of current active treenode
			UltraTreeNode parentNode = null;

			if(m_ultraTree1.ActiveNode != null)
				parentNode = m_ultraTree1.ActiveNode.Parent;

			AddNewItem(parentNode);
		}

		private void m_ubtnEdit_Click(object sender, System.EventArgs e)
		{
			// edit current node
			if(m_ultraTree1.ActiveNode != null)
				m_ultraTree1.ActiveNode.BeginEdit();
		}

		private void m_ubtnDelete_Click(object sender, System.EventArgs e)
		{
			if(m_ultraTree1.ActiveNode != null) 
			{
                // The rows are marked first, while ActiveNode is still the node being removed; the
                // node is then taken out of the tree.
                DeleteTreeOrigNode(m_ultraTree1.ActiveNode, true);
                m_ultraTree1.ActiveNode.Remove();
			}
		}

		// Makiert rekursiv eine Ebene und alle ihre darunliegenden Unterebenen in \m_dtTreeOrig\ als gelöscht
		private void DeleteTreeOrigNode(UltraTreeNode node, bool bRecursive)
		{
            if (bRecursive && node.Nodes != null)
                foreach (UltraTreeNode child in node.Nodes)
                    DeleteTreeOrigNode(child, bRecursive);

            DataRow foundRow = m_dtTreeOrig.Rows.Find(node.Key);
            if (foundRow != null)
                foundRow.Delete();
        }

		private void m_ultraTree1_AfterLabelEdit(object sender, NodeEventArgs e)
		{
			// check if update is needed
			DataRow foundRow = m_dtTreeOrig.Rows.Find(e.TreeNode.Key);
			if(foundRow != null) {
				foundRow[COL_ENTRY]	= e.TreeNode.Text;
				// The path is rebuilt from the parent's Tag; the rows of this node's descendants
				// keep their old paths.
				foundRow[COL_PATH]	= e.TreeNode.Parent == null ? e.TreeNode.Text : e.TreeNode.Parent.Tag?.ToString() + "~" + e.TreeNode.Text;
			} 
		}

		/// <summary>
		/// When true, double-click and Enter start a label edit instead of confirming the dialog,
		/// and the Import button is hidden.
		/// </summary>
		public bool EditOnDoubleClick 
		{
			get {return _EditOnDoubleClick;}
			set 
			{
				_EditOnDoubleClick = value;
				m_ubtnImport.Visible = !_EditOnDoubleClick;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. The Cancel button closes the
		/// dialog through its DialogResult property alone, and Load is hooked here so
		/// DlgTreeNodePic_Load runs when the dialog is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
			this.übernehmenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_uteFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.m_ubtnAddKateg = new Infragistics.Win.Misc.UltraButton();
			this.m_ubtnEdit = new Infragistics.Win.Misc.UltraButton();
			this.m_ubtnDelete = new Infragistics.Win.Misc.UltraButton();
			this.m_ubtnCancel = new Infragistics.Win.Misc.UltraButton();
			this.m_ubtnOk = new Infragistics.Win.Misc.UltraButton();
			this.m_uLabelFilter = new Infragistics.Win.Misc.UltraLabel();
			this.m_uLableTree = new Infragistics.Win.Misc.UltraLabel();
			this.DlgTreeNodePic_Fill_Panel = new System.Windows.Forms.Panel();
			this.m_ubtnImport = new Infragistics.Win.Misc.UltraButton();
			this.m_ubtnAddEntry = new Infragistics.Win.Misc.UltraButton();
			this.uaFormManager1 = new UAFormManager();
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraTree1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_uteFilter)).BeginInit();
			this.DlgTreeNodePic_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_ultraTree1
			// 
			this.m_ultraTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ultraTree1.ContextMenuStrip = this.contextMenuStrip1;
			this.m_ultraTree1.Location = new System.Drawing.Point(4, 24);
			this.m_ultraTree1.Margin = new System.Windows.Forms.Padding(0);
			this.m_ultraTree1.Name = "m_ultraTree1";
			this.m_ultraTree1.Size = new System.Drawing.Size(318, 343);
			this.m_ultraTree1.TabIndex = 0;
			this.m_ultraTree1.AfterLabelEdit += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.m_ultraTree1_AfterLabelEdit);
			this.m_ultraTree1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ultraTree1_KeyPress);
			this.m_ultraTree1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_ultraTree1_MouseClick);
			this.m_ultraTree1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ultraTree1_MouseDoubleClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.übernehmenToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(144, 26);
			// 
			// übernehmenToolStripMenuItem
			// 
			this.übernehmenToolStripMenuItem.Name = "übernehmenToolStripMenuItem";
			this.übernehmenToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.übernehmenToolStripMenuItem.Text = "Übernehmen";
			this.übernehmenToolStripMenuItem.Click += new System.EventHandler(this.übernehmenToolStripMenuItem_Click);
			// 
			// m_uteFilter
			// 
			this.m_uteFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_uteFilter.Location = new System.Drawing.Point(338, 24);
			this.m_uteFilter.Name = "m_uteFilter";
			this.m_uteFilter.Size = new System.Drawing.Size(93, 21);
			this.m_uteFilter.TabIndex = 1;
			this.m_uteFilter.TextChanged += new System.EventHandler(this.uteFilter_TextChanged);
			this.m_uteFilter.Enter += new System.EventHandler(this.uteFilter_Enter);
			this.m_uteFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uteFilter_KeyPress);
			// 
			// m_ubtnAddKateg
			// 
			this.m_ubtnAddKateg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnAddKateg.Location = new System.Drawing.Point(337, 58);
			this.m_ubtnAddKateg.Name = "m_ubtnAddKateg";
			this.m_ubtnAddKateg.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnAddKateg.TabIndex = 2;
			this.m_ubtnAddKateg.Text = "Neue &Kategorie";
			this.m_ubtnAddKateg.Click += new System.EventHandler(this.m_ubtnAddKateg_Click);
			// 
			// m_ubtnEdit
			// 
			this.m_ubtnEdit.AcceptsFocus = false;
			this.m_ubtnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnEdit.Location = new System.Drawing.Point(338, 116);
			this.m_ubtnEdit.Name = "m_ubtnEdit";
			this.m_ubtnEdit.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnEdit.TabIndex = 2;
			this.m_ubtnEdit.Text = "&Bearbeiten";
			this.m_ubtnEdit.Click += new System.EventHandler(this.m_ubtnEdit_Click);
			// 
			// m_ubtnDelete
			// 
			this.m_ubtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnDelete.Location = new System.Drawing.Point(338, 145);
			this.m_ubtnDelete.Name = "m_ubtnDelete";
			this.m_ubtnDelete.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnDelete.TabIndex = 2;
			this.m_ubtnDelete.Text = "&Löschen";
			this.m_ubtnDelete.Click += new System.EventHandler(this.m_ubtnDelete_Click);
			// 
			// m_ubtnCancel
			// 
			this.m_ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_ubtnCancel.Location = new System.Drawing.Point(338, 315);
			this.m_ubtnCancel.Name = "m_ubtnCancel";
			this.m_ubtnCancel.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnCancel.TabIndex = 2;
			this.m_ubtnCancel.Text = "&Abbrechen";
			// 
			// m_ubtnOk
			// 
			this.m_ubtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnOk.Location = new System.Drawing.Point(338, 344);
			this.m_ubtnOk.Name = "m_ubtnOk";
			this.m_ubtnOk.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnOk.TabIndex = 2;
			this.m_ubtnOk.Text = "&Übernehmen";
			this.m_ubtnOk.Click += new System.EventHandler(this.m_ubtnOk_Click);
			this.m_ubtnOk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ubtnOk_KeyPress);
			// 
			// m_uLabelFilter
			// 
			this.m_uLabelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_uLabelFilter.Location = new System.Drawing.Point(337, 7);
			this.m_uLabelFilter.Name = "m_uLabelFilter";
			this.m_uLabelFilter.Size = new System.Drawing.Size(88, 13);
			this.m_uLabelFilter.TabIndex = 3;
			this.m_uLabelFilter.Text = "Filter";
			// 
			// m_uLableTree
			// 
			this.m_uLableTree.Location = new System.Drawing.Point(4, 7);
			this.m_uLableTree.Name = "m_uLableTree";
			this.m_uLableTree.Size = new System.Drawing.Size(87, 13);
			this.m_uLableTree.TabIndex = 3;
			this.m_uLableTree.Text = "Baum";
			// 
			// DlgTreeNodePic_Fill_Panel
			// 
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_uLableTree);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_uLabelFilter);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnOk);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnImport);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnCancel);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnDelete);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnEdit);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnAddEntry);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ubtnAddKateg);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_uteFilter);
			this.DlgTreeNodePic_Fill_Panel.Controls.Add(this.m_ultraTree1);
			this.DlgTreeNodePic_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgTreeNodePic_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgTreeNodePic_Fill_Panel.Location = new System.Drawing.Point(4, 27);
			this.DlgTreeNodePic_Fill_Panel.Name = "DlgTreeNodePic_Fill_Panel";
			this.DlgTreeNodePic_Fill_Panel.Size = new System.Drawing.Size(441, 381);
			this.DlgTreeNodePic_Fill_Panel.TabIndex = 0;
			// 
			// m_ubtnImport
			// 
			this.m_ubtnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnImport.Location = new System.Drawing.Point(338, 277);
			this.m_ubtnImport.Name = "m_ubtnImport";
			this.m_ubtnImport.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnImport.TabIndex = 2;
			this.m_ubtnImport.Text = "&Import";
			this.m_ubtnImport.Click += new System.EventHandler(this.m_ubtnImport_Click);
			// 
			// m_ubtnAddEntry
			// 
			this.m_ubtnAddEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ubtnAddEntry.Location = new System.Drawing.Point(337, 87);
			this.m_ubtnAddEntry.Name = "m_ubtnAddEntry";
			this.m_ubtnAddEntry.Size = new System.Drawing.Size(93, 23);
			this.m_ubtnAddEntry.TabIndex = 2;
			this.m_ubtnAddEntry.Text = "Neuer &Eintrag";
			this.m_ubtnAddEntry.Click += new System.EventHandler(this.m_ubtnAddEntry_Click);
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgTreeNodePic_UltraFormManager_Dock_Area_Left
			// 
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.Name = "_DlgTreeNodePic_UltraFormManager_Dock_Area_Left";
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 381);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgTreeNodePic_UltraFormManager_Dock_Area_Right
			// 
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(445, 27);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.Name = "_DlgTreeNodePic_UltraFormManager_Dock_Area_Right";
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 381);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgTreeNodePic_UltraFormManager_Dock_Area_Top
			// 
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.Name = "_DlgTreeNodePic_UltraFormManager_Dock_Area_Top";
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(449, 27);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 408);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.Name = "_DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom";
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(449, 4);
			this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgTreeNodePic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(449, 412);
			this.Controls.Add(this.DlgTreeNodePic_Fill_Panel);
			this.Controls.Add(this._DlgTreeNodePic_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgTreeNodePic_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgTreeNodePic_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgTreeNodePic_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DlgTreeNodePic";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Baumknoten wählen";
			this.Load += new System.EventHandler(this.DlgTreeNodePic_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_ultraTree1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_uteFilter)).EndInit();
			this.DlgTreeNodePic_Fill_Panel.ResumeLayout(false);
			this.DlgTreeNodePic_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
