/*
 * Shows the links of one document (the root node, keyed by the document ID) to other archive
 * documents in a tree, and in edit mode lets the user add and remove them. The caller passes in
 * the current links and the mode flags; Load builds the tree from them, and the add and delete
 * handlers only change the tree and a list of pending deletions. UbtnAccept_Click compares the
 * tree against the links passed in, writes creations and deletions through ChainedDocsChecker
 * unless the dialog is in virtual mode, and then replaces the stored links with the tree's
 * content. The caller reads that result through GetCHAINED_DOCs and HasCainedDocs. Cancelling, or
 * closing any way other than Accept, goes through DoCancel, which asks for confirmation when
 * something changed.
 */
using common_cs;
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using static Dralalio.UACommonUD.ChainedDocsChecker;

namespace Dralalio.UACommonDlg
{
    public partial class DlgShowChainedDocs : Form
    {
        /// <summary>
        /// ID of the document whose links are shown; it is the root node's key, the owner passed to
        /// create and delete calls, and the key for the SYS_DMS_HEFT status query.
        /// </summary>
        private string _sHeftID;
        /// <summary>
        /// Links as passed in by the caller; until Accept this is the baseline for change
        /// detection, after Accept it is rebuilt from the tree.
        /// </summary>
        private ChainedDocsChecker.CHAINED_DOC[] _cHAINED_DOC;
        /// <summary>
        /// Original links the user removed from the tree, collected here and only deleted from the
        /// database on Accept; newly added and removed links never enter it.
        /// </summary>
        private List<CHAINED_DOC> _lLinkToDelete = null;
        private Archive _arc;
        private bool _bInsertDeletMode;
        /// <summary>
        /// Passed through to ChainedDocsChecker calls and decides whether Accept checks the
        /// SYS_DMS_HEFT archive status afterwards.
        /// </summary>
        private bool _bIsArchiv = true;
        /// <summary>
        /// True when editing and the archive flag are both set; Accept then skips all database
        /// writes and only updates the in-memory link list.
        /// </summary>
        private bool _bVirtualMode = false;
        /// <summary>
        /// Tree root built in Load; all links are its direct children, so child count equals the
        /// link count.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTreeNode _rootNode = null;
        private static string DLG_TITEL = "Verlinkungen";

        /// <summary>
        /// The constructor only stores its arguments and sets which buttons show; the tree itself
        /// is filled in Load.
        /// </summary>
        public DlgShowChainedDocs(string sHeftID, CHAINED_DOC[] cHAINED_DOC, Archive arc,
            bool bInsertDeletMode, bool bIsArchiv)
        {
            _sHeftID = sHeftID;
            _cHAINED_DOC = cHAINED_DOC;
            _arc = arc;
            _bInsertDeletMode = bInsertDeletMode;
            _bIsArchiv = bIsArchiv;
            InitializeComponent();

            // Set after InitializeComponent so it overrides whatever font the designer gave the
            // form.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text = DLG_TITEL;

            // Edit mode shows add, delete, accept and cancel; view mode shows only OK. Delete
            // starts disabled until AfterSelect sees a selection.
            if (bInsertDeletMode)
            {
                this.ubtnCancel.Visible = true;
                this.ubtnAddLink.Visible = true;
                this.ubtnAddStd.Visible= true;
                this.ubtnDelAktiv.Visible = true;
                this.ubtnDelAktiv.Enabled = false;
                this.ubtnAccept.Visible = true;
                this.ubtnOk.Visible = false;
                this.ubtnAddArcDoc.Visible = true;
            }
            else
            {
                this.ubtnCancel.Visible = false;
                this.ubtnAddLink.Visible = false;
                this.ubtnAddStd.Visible= false;
                this.ubtnDelAktiv.Visible = false;
                this.ubtnAccept.Visible = false;
                this.ubtnOk.Visible = true;
                this.ubtnAddArcDoc.Visible= false;
            }

            // In archive edit mode the external-editor add button is hidden again and writes are
            // deferred to the caller through virtual mode. The non-short-circuit & gives the same
            // result as && here because both operands are plain bools.
            if (bInsertDeletMode & bIsArchiv)
            {
                this.ubtnAddArcDoc.Visible = false;
                _bVirtualMode = true;
            }

            // Both need exactly one selected link, so they stay off until UltraTree1_AfterSelect
            // enables them.
            this.ubtnProperties.Enabled = false;
            this.ubtnShowInArc.Enabled = false;

            // Created here so Accept, Cancel and delete can rely on it being non-null.
            _lLinkToDelete = new List<CHAINED_DOC>();
        }

        /// <summary>
        /// Stays null until Accept runs; then true when the root has at least one child link, false
        /// when the user removed all of them.
        /// </summary>
        public bool? HasCainedDocs { get; private set; }
        private void DlgShowChainedDocs_Load(object sender, EventArgs e)
        {
            // The root carries no Tag, which the double-click handler and the rebuild in Accept
            // use to tell it apart from link nodes.
            _rootNode = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            _rootNode.Key = _sHeftID;
            _rootNode.Text = "Aktive Heftung";

            foreach (var item in _cHAINED_DOC)
            {
                var node = new Infragistics.Win.UltraWinTree.UltraTreeNode();
                // Keying each node by the linked document ID lets GetNodeByKey detect duplicates
                // and lets Accept match nodes to CHAINED_DOC entries by id.
                node.Key = item.id;
                node.Text = item.name;
                node.Tag = item;
                _rootNode.Nodes.Add(node);
            }

            ultraTree1.Nodes.Add(_rootNode);
            _rootNode.Expanded = true;
        }

        private void UbtnAddLink_Click(object sender, EventArgs e)
        {
            // The add dialog returns IDs only; AddLink resolves names and archive data from the
            // database.
            DlgAddChainLink dlg = new DlgAddChainLink();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string[] sUIDs = dlg.IDsToTake;
                AddLink(sUIDs);
            }
        }

        /// <summary>
        /// Looks each UID up in SYS_SUCHTAB and appends a node per document found; all problems are
        /// collected in one message shown after the loop instead of one box per ID.
        /// </summary>
        private void AddLink(string[] sUIDs)
        {
            List<Infragistics.Win.UltraWinTree.UltraTreeNode> lAddedNode = new List<Infragistics.Win.UltraWinTree.UltraTreeNode>();
            StringBuilder sb = new StringBuilder();

            // One connection serves every lookup in the loop and the flag check afterwards.
            using (OdbcConnection odbcConn =
                              new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
            {
                odbcConn.Open();

                for (int i = 0; i < sUIDs.Length; i++)                
                {
                    string sUID = sUIDs[i];
                    // GetNodeByKey searches the whole tree, including the root, so a UID equal to
                    // the document's own ID is reported as already linked and is not added.
                    var nodeExist = ultraTree1.GetNodeByKey(sUID);

                    if (nodeExist != null)
                    {
                        sb.AppendLine("Die Verlinkung mit '" + nodeExist.Text + ":" + nodeExist.Key + "' existiert schon.");
                        continue;
                    }

                    // Placeholder name, replaced below once the document is found; if it is not
                    // found the object is discarded.
                    var initName = "NO_NAME_BELEG";
                    var newChDoc = new CHAINED_DOC(
                        sUID,
                        initName,
                        DateTime.Now,
                        _arc.UserContext.Data.StrKuerzel);

                    // The left join keeps documents that have no standard-name row; STD_NAME is
                    // then null.
                    var sql = @"select A_NAME, A_DATUM, A_ZEIT, SYS_USER, scsd.STD_NAME from SYS_SUCHTAB sst left join SYS_CHAIN_STD_DOCS scsd 
                                on (sst.UID_THIS = scsd.ARC_UID) where UID_THIS = ?";

                    using (OdbcCommand cmd = new OdbcCommand(sql, odbcConn))
                    {
                        cmd.Parameters.AddWithValue("", sUID);

                        using (OdbcDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                // Display name rule: a missing STD_NAME or one equal to A_NAME
                                // gives just A_NAME; otherwise both are combined, so STD_NAME
                                // "Vertrag" and A_NAME "Doc1" give "Vertrag (Doc1)".
                                string fileName = (rdr.IsDBNull(rdr.GetOrdinal("STD_NAME")) || string.Equals(rdr["A_NAME"].ToString(), rdr["STD_NAME"].ToString())) ?
                                    rdr["A_NAME"].ToString() : $"{rdr["STD_NAME"]} ({rdr["A_NAME"]})";
                                
                                newChDoc.name = fileName;
                                newChDoc.archivar = rdr["SYS_USER"].ToString();
                                // Archive date and time are stored as separate strings and
                                // combined using the user's culture.
                                newChDoc.a_DatumArc = Archiv.GetDateTimeFromA_DatumA_Zeit(rdr["A_DATUM"].ToString(),
                                                        rdr["A_ZEIT"].ToString(),
                                                        _arc.UserContext.Data.SystemContext.Data.CurrentCultureInfo,
                                                        DateTimeStyles.None);

                                // Nodes are added only after a successful read, so every added
                                // node has a filled CHAINED_DOC in its Tag.
                                var newNode = _rootNode.Nodes.Add(newChDoc.id, newChDoc.name);
                                newNode.Tag = newChDoc;
                                lAddedNode.Add(newNode);
                            }
                            else
                            {
                                sb.AppendLine("Ein Archivdokument mit ID:" + sUID + " existiert nicht.");
                                continue;
                            }
                        }
                    }
                }

                // Only runs when at least one link was actually added.
                if (lAddedNode.Count > 0)
                {
                    // If the user's standard field settings lack the chained-document flag and
                    // ChainedDocsChecker reports no existing linked documents for this user, the
                    // flag is switched on.
                    if (!_arc.UserContext.Data.UVStandardFieldSettings
                    .HasFlag(UV_SYSFIELDS.UV_SYSFIELD_CHAINED_DOQ))
                    {
                        if (!ChainedDocsChecker.UserHasChainedDocs(_arc.UserContext.Data.StrKuerzel, odbcConn, _bIsArchiv).ToBool())
                            _arc.UserContext.Data.UVStandardFieldSettings |= UV_SYSFIELDS.UV_SYSFIELD_CHAINED_DOQ;
                    }

                    // Replaces the selection with the new nodes; the last added node becomes
                    // active and is scrolled into view.
                    ultraTree1.SelectedNodes.Clear();
                    ultraTree1.SelectedNodes.AddRange(lAddedNode, true);
                    var firstNode = lAddedNode[lAddedNode.Count - 1];
                    ultraTree1.ActiveNode = firstNode;
                    firstNode.BringIntoView();
                }

                ultraTree1.Focus();
            }

            // The message box is shown after the using block, so the connection is already closed
            // while it is open.
            if (sb.Length > 0)
            {
                var temp = " " + sb.ToString();
                MessageBox.Show(this, temp, "Links hinzufügen",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Removes every selected node from the tree; only original links are queued in
        /// _lLinkToDelete, while newly added nodes simply disappear.
        /// </summary>
        private void UbtnDelAktiv_Click(object sender, EventArgs e)
        {
            if (ultraTree1.SelectedNodes.Count > 0)
            {
                var lAlreadyExist = new List<CHAINED_DOC>();
                var lToDelete = new List<Infragistics.Win.UltraWinTree.UltraTreeNode>();

                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode utn in ultraTree1.SelectedNodes)
                {
                    // Looks the node up among the links passed in; newly added links are not found
                    // there and need no database delete.
                    var tmp = _cHAINED_DOC.FirstOrDefault(f => f.id == utn.Key);

                    if (tmp != null)
                    {
                        // Skips links already queued, so _lLinkToDelete never holds the same id
                        // twice.
                        var dup = _lLinkToDelete.FirstOrDefault(f => f.id == tmp.id);
                        if (dup == null) lAlreadyExist.Add(tmp);
                    }

                    lToDelete.Add(utn);
                }

                // The confirmation is asked only when an original link would be deleted; removing
                // only new links happens without a prompt.
                if (lAlreadyExist.Count > 0)
                {
                    if (MessageBox.Show("Wollen Sie die Verlinkung wirklich löschen?",
                        this.Text, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        //Verlinkung löschen wurde abgebrochen
                        return;
                    }
                }

                if (lAlreadyExist.Count > 0) _lLinkToDelete.AddRange(lAlreadyExist);

                // The selection is cleared before removal so the tree holds no selected nodes that
                // are being removed.
                ultraTree1.SelectedNodes.Clear();

                foreach (var item in lToDelete)
                {
                    item.Remove();
                    // The Tag is cleared after removal; the rebuild in Accept skips nodes with a
                    // null Tag.
                    item.Tag = null;
                }
            }
        }

        private void UltraTree1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only link nodes carry a Tag, so a double-click on the root or on empty space does
            // nothing.
            var node = ultraTree1.GetNodeFromPoint(e.Location);

            if (node != null && node.Tag != null)
            {
                var chDoc = node.Tag as CHAINED_DOC;
                this._arc.EditStaplingWithHVExtern(chDoc.id);
            }
        }

        private void UbtnShowInArc_Click(object sender, EventArgs e)
        {
            // Opening needs exactly one selection; with several the user gets a hint instead.
            if (ultraTree1.SelectedNodes.Count == 1)
            {
                // The node is looked up again by its key, which yields the selected node itself
                // because keys are unique in the tree.
                var uNode = ultraTree1.GetNodeByKey(ultraTree1.SelectedNodes[0].Key);
                var chDoc = uNode.Tag as CHAINED_DOC;

                bool bAllowed = true;
                // A separate connection is opened just for the permission check and closed before
                // the document is opened.
                using (OdbcConnection odbConn =
                              new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbConn.Open();
                    bAllowed = CheckDocPermission(chDoc.id, _arc.UserContext.Data.StrKuerzel, odbConn);
                }

                if (!bAllowed)
                {
                    MessageBox.Show(String.Format("Die Heftung mit der ID:{0} kann nicht angezeigt werden.", chDoc.id),
                        "Dokumentanzeige");
                    return;
                }
                else
                    this._arc.EditStaplingWithHVExtern(chDoc.id);
            }
            else
            {
                MessageBox.Show("Bitte wählen Sie nur ein Dokument.",
                        "Dokumentanzeige");
            }
        }

        /// <summary>
        /// Button states: root selected or nothing selected turns all three off; one link turns all
        /// on; several links allow only delete.
        /// </summary>
        private void UltraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (_rootNode.Selected || ultraTree1.SelectedNodes.Count == 0)
            {
                this.ubtnShowInArc.Enabled = false;
                this.ubtnDelAktiv.Enabled = false;
                this.ubtnProperties.Enabled = false;
            }
            else if (ultraTree1.SelectedNodes.Count == 1)
            {
                this.ubtnProperties.Enabled = true;
                this.ubtnDelAktiv.Enabled = true;
                this.ubtnShowInArc.Enabled = true;
            }
            else if (ultraTree1.SelectedNodes.Count > 0)
            {
                this.ubtnShowInArc.Enabled = false;
                this.ubtnDelAktiv.Enabled = true;
                this.ubtnProperties.Enabled = false;
            }
        }

        /// <summary>
        /// Gives other code the dialog title without creating an instance.
        /// </summary>
        public static string GetTitel()
        {
            return DLG_TITEL;
        }

        /// <summary>
        /// Saves only when something changed: a queued deletion or a child count different from the
        /// original link count.
        /// </summary>
        private void UbtnAccept_Click(object sender, EventArgs e)
        {
            if ((_lLinkToDelete.Count > 0) || _rootNode.Nodes.Count != _cHAINED_DOC.Length)
            {
                // In virtual mode no database call is made; only the rebuild of _cHAINED_DOC below
                // runs.
                if (!_bVirtualMode)
                {
                    using (OdbcConnection odbConn =
                              new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        odbConn.Open();

                        //Aufräumen der alten Verlinkungen
                        if (_lLinkToDelete.Count > 0)
                        {
                            foreach (var delItem in _lLinkToDelete)
                            {
                                // Deletions run first; any failure throws, so the method ends
                                // before DialogResult is set and the dialog stays open.
                                var bResult = ChainedDocsChecker.DELETE_CHAIN_LINK(_sHeftID, delItem, odbConn, _bIsArchiv);
                                if (!bResult.ToBool())
                                {
                                    throw new Exception("Die Verlinkung (Name:" + delItem.name +
                                        " HeftId:" + _sHeftID + " ChainedDocId: " + delItem.id + ") konnte nicht gelöscht werden. Vorgang wird abgebrochen.");
                                }
                            }

                            //...und neuen anlagen                        
                            List<CHAINED_DOC> lNewDocs = new List<CHAINED_DOC>();

                            // lNewDocs holds the original links minus the deleted ones, the links
                            // that already exist in the database after the deletes.
                            foreach (var item in _cHAINED_DOC)
                            {
                                var dup = _lLinkToDelete.FirstOrDefault(f => f.id == item.id);
                                if (dup == null) lNewDocs.Add(item);
                            }

                            if (_rootNode.HasNodes)
                            {
                                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode item in _rootNode.Nodes)
                                {
                                    // Any tree node not in lNewDocs was added in this session and
                                    // is created. Example: original A, B, C, B deleted, D added:
                                    // lNewDocs is A and C, the tree holds A, C and D, so only D is
                                    // created.
                                    var exitInlList = lNewDocs.FirstOrDefault(f => f.id == item.Key);

                                    if (exitInlList == null)
                                    {
                                        var cHAINED_DOC = item.Tag as CHAINED_DOC;
                                        var bResult = ChainedDocsChecker.CREATE_CHAIN_LINK(_sHeftID, cHAINED_DOC, odbConn, _bIsArchiv);

                                        if (!bResult.ToBool())
                                        {
                                            throw new Exception("Die Verlinkung (Name:" + cHAINED_DOC.name +
                                                " HeftId:" + _sHeftID + " ChainedDocId: " + cHAINED_DOC.id + ") konnte nicht gespeichert werden. Vorgang wird abgebrochen.");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //es sind offensichtlich nur neue verlinkungen dazugekommen
                            if (_rootNode.HasNodes)
                            {
                                // Without deletions a node is new exactly when its id is not among
                                // the original links; these are created, the rest stay untouched.
                                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode item in _rootNode.Nodes)
                                {
                                    var exitInlList = _cHAINED_DOC.FirstOrDefault(f => f.id == item.Key);

                                    if (exitInlList == null)
                                    {
                                        var cHAINED_DOC = item.Tag as CHAINED_DOC;
                                        var bResult = ChainedDocsChecker.CREATE_CHAIN_LINK(_sHeftID, cHAINED_DOC, odbConn, _bIsArchiv);

                                        if (!bResult.ToBool())
                                        {
                                            throw new Exception("Die Verlinkung (Name:" + cHAINED_DOC.name +
                                                " HeftId:" + _sHeftID + " ChainedDocId: " + cHAINED_DOC.id + ") konnte nicht gespeichert werden. Vorgang wird abgebrochen.");
                                        }
                                    }
                                }
                            }
                        }

                        // For a document that is not in the archive, its status is read after
                        // saving; a nonzero STAT_ARC or a non-empty ARCHIVID triggers a hint that
                        // the changes need archiving to persist.
                        if (!_bIsArchiv)
                        {
                            string sMessage = null;

                            using (OdbcCommand cmd = new OdbcCommand(
            @"select STAT_ARC, ARCHIVID from SYS_DMS_HEFT where ID = ?", odbConn))
                            {
                                cmd.Parameters.AddWithValue("", _sHeftID);

                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    if (rdr.Read())
                                    {
                                        if (rdr["STAT_ARC"].ToString() != "0" || !string.IsNullOrEmpty(rdr["ARCHIVID"].ToString()))
                                            sMessage = "Bitte archivieren Sie das Dokument um die Änderungen an den Verlinkungen dauerhaft zu übernehmen.";
                                    }
                                }
                            }

                            if (sMessage != null)
                            {
                                MessageBox.Show(this, sMessage, "Verlinkungen",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                }

                // The tree becomes the new baseline, also in virtual mode, where it is the only
                // place the changes survive; nodes without a Tag are skipped.
                _cHAINED_DOC = _rootNode.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Where(n => n.Tag != null).Select(n => n.Tag as CHAINED_DOC).ToArray();
            }

            // Set on every accept, also when nothing changed, so the caller always sees a value
            // after OK.
            HasCainedDocs = _rootNode.HasNodes;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns the updated links after Accept; otherwise the array passed to the constructor.
        /// </summary>
        public CHAINED_DOC[] GetCHAINED_DOCs()
        {
            return _cHAINED_DOC;
        }

        private void UbtnCancel_Click(object sender, EventArgs e)
        {
            DoCancel();
        }

        /// <summary>
        /// Guards against running twice: setting DialogResult to Cancel closes the form, which
        /// raises FormClosing and calls DoCancel again while the first call is still active.
        /// </summary>
        bool dDoCancelRun = false;
        /// <summary>
        /// Returns true only when the user refuses to discard changes, which FormClosing uses to
        /// keep the form open; false lets the close go ahead.
        /// </summary>
        private bool DoCancel()
        {
            // Reentrant call from FormClosing: the outer call has already decided, so the close is
            // allowed.
            if (dDoCancelRun) return false;

            dDoCancelRun = true;

            //vorher mal nachsehen ob, auch was getan wurde

            if ((_lLinkToDelete.Count > 0) || _rootNode.Nodes.Count != _cHAINED_DOC.Length)
            {
                // Uses the same change test as Accept: pending deletions or a different child
                // count.
                MessageBoxDefaultButton mdb = _lLinkToDelete.Count > 0 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;

                if (MessageBox.Show("Die Änderungen werden verworfen. Wollen Sie fortfahren?",
                                            this.Text, MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // The guard is reset so a later cancel or close asks again.
                    dDoCancelRun = false;
                    return true;
                }
            }
            else
                this.DialogResult = DialogResult.Cancel;

            return false;
        }

        /// <summary>
        /// Accept sets OK before the form closes, so it never prompts; every other way of closing,
        /// including the title bar, goes through DoCancel.
        /// </summary>
        private void DlgShowChainedDocs_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                e.Cancel = DoCancel();
            }
        }

        /// <summary>
        /// Starts the external editor to pick a document and blocks the dialog until that process
        /// exits.
        /// </summary>
        private void UbtnAddArcDoc_Click(object sender, EventArgs e)
        {
            string idLinkFrom = "";

            Process myProcess = HVExternStarter.StartProcessNewLink(_arc.UserContext, out idLinkFrom);

            myProcess.WaitForExit();
            int exitCode = myProcess.ExitCode;

            // Exit code 0 counts as success; the chosen UID is then read from the user's
            // preferences, stored under "ARC_LINK_FROM:" plus the ID returned by the start call.
            if (exitCode == 0)
            {
                using (OdbcConnection odbConn =
                              new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbConn.Open();

                    string key = "ARC_LINK_FROM:" + idLinkFrom;

                    string sql = "select WERT from SYS_USER_PREF where KUERZEL = ? and SCHLUESSEL = ?";

                    using (OdbcCommand cmd = new OdbcCommand(sql, odbConn))
                    {
                        cmd.Parameters.AddWithValue("", _arc.UserContext.Data.StrKuerzel);
                        cmd.Parameters.AddWithValue("", key);

                        using (OdbcDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                string sUID = rdr["WERT"].ToString();

                                if (!string.IsNullOrEmpty(sUID))
                                {
                                    // An already linked document is selected and scrolled into
                                    // view instead of being added twice.
                                    var nodeExist = ultraTree1.GetNodeByKey(sUID);

                                    if (nodeExist != null)
                                    {
                                        MessageBox.Show("Die Verlinkung zu " + nodeExist.Text + "(" + nodeExist.Key + ") aus HVExtern existiert schon.",
                                            this.ubtnAddArcDoc.Text);
                                        this.ultraTree1.SelectedNodes.AddRange(new List<Infragistics.Win.UltraWinTree.UltraTreeNode> { nodeExist }, true);
                                        nodeExist.BringIntoView();
                                    }
                                    else
                                    {
                                        // A new UID goes through AddLink, which does the archive
                                        // lookup and the duplicate check again.
                                        this.AddLink(new string[] { sUID });
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Die UID aus HVExtern ist unzulässig.", this.ubtnAddArcDoc.Text);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Die UID aus HVExtern konnte nicht übernommen werden.", this.ubtnAddArcDoc.Text);
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("HVExtern wurde mit ExitCode " + exitCode.ToString() + " beendet.", this.ubtnAddArcDoc.Text);
            }
        }

        /// <summary>
        /// Shows who created the link and who archived the linked document and when; missing data
        /// falls back to the default texts set below.
        /// </summary>
        private void UbtnProperties_Click(object sender, EventArgs e)
        {
            if (this.ultraTree1.SelectedNodes.Count == 1)
            {
                var uNode = ultraTree1.GetNodeByKey(ultraTree1.SelectedNodes[0].Key);
                var chDoc = uNode.Tag as CHAINED_DOC;

                string sErsteller = "Unbekannt";
                string sErstelldatum = "Nicht ermittelbar";
                string sErArchiviert = "Unbekannt";
                string sDatumArciviert = "Nicht ermittelbar";
                string sArchOrErase;
                string sErsteErg;
                string sZweiteErg;

                try
                {
                    using (OdbcConnection odbConn =
                              new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        odbConn.Open();

                        // A failed lookup or one reporting an error leaves sErsteller at its
                        // default text.
                        UserInfo checkResult = (UserInfo)User.GetById(chDoc.ersteller, odbConn);

                        if (checkResult != null && checkResult.Error == null)
                        {
                            sErsteller = checkResult.CombinedUserString;
                        }

                        // The archiver is looked up separately only when it differs from the
                        // creator, compared case-insensitively; otherwise the creator's text is
                        // reused.
                        if (chDoc.ersteller.ToUpper() != chDoc.archivar.ToUpper())
                        {
                            UserInfo checkResult2 = (UserInfo)User.GetById(chDoc.archivar, odbConn);
                            sErArchiviert = checkResult2.CombinedUserString;
                        }
                        else
                        {
                            sErArchiviert = sErsteller;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this,
                            string.Format("Bei der Ermittlung von Eigenschaften ist ein Fehler aufgetreten.{0}{1}{2}", Environment.NewLine, Environment.NewLine, ex.ToString()),
                                            "Eigenschaften",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                }

                // 1 January 1900 marks an unknown date and keeps the default text.
                if (chDoc.erstellt != new DateTime(1900, 1, 1))
                {
                    sErstelldatum = chDoc.erstellt.ToString("dd.MM.yyyy");
                }

                if (chDoc.a_DatumArc != null && chDoc.a_DatumArc != new DateTime(1900, 1, 1))
                {
                    sDatumArciviert = chDoc.a_DatumArc.Value.ToString("dd.MM.yyyy");
                }

                sArchOrErase = "von '" + sErArchiviert + "' archiviert.";

                // A name ending in ChainedDocsChecker.DELETED_CAPTION switches the wording from
                // archived to permanently excluded from access.
                if (chDoc.name.EndsWith(ChainedDocsChecker.DELETED_CAPTION))
                    sArchOrErase = "durch " + sErArchiviert + " dauerhaft vom Zugriff ausgeschlossen.";

                sErsteErg = "Die Verlinkung wurde am '" + sErstelldatum + "' von '" + sErsteller + "' erstellt.";
                sZweiteErg = "Das verlinkte Dokument wurde am '" + sDatumArciviert + "' " + sArchOrErase;
                MessageBox.Show(sErsteErg + Environment.NewLine + sZweiteErg, "Eigenschaften",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Opens the standard-links dialog; a null or empty ID list after OK adds nothing.
        /// </summary>
        private void ubtnAddStd_Click(object sender, EventArgs e)
        {
            DlgStdChainedDocs dlg = new DlgStdChainedDocs(_arc, _bInsertDeletMode);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                if (dlg.IDsToTake == null || dlg.IDsToTake.Length == 0) return;
                this.AddLink(dlg.IDsToTake);
            }
        }

        /// <summary>
        /// Allowed only when the document's SYS_SUCHTAB row joins a folder table named after the
        /// user's short name plus "_ORDNER" (user "ABC" uses ABC_ORDNER); no row means false.
        /// </summary>
        public static bool CheckDocPermission(string sHeftId, string sUserKuerzel, OdbcConnection conn)
        {
            bool bAllowed = true;

            // Opens the connection only when it is not already open, so callers may pass either.
            if (!(conn.State == ConnectionState.Open)) conn.Open();
            string sSql = String.Format(@"SELECT SYS_SUCHTAB.UID_HEFT FROM SYS_SUCHTAB,{0}_ORDNER WHERE SYS_SUCHTAB.ARO={0}_ORDNER.ARO AND SYS_SUCHTAB.UID_THIS=?", sUserKuerzel);

            using (OdbcCommand cmd = new OdbcCommand(sSql, conn))
            {
                // A null ID is sent as an empty string.
                cmd.Parameters.AddWithValue("", sHeftId ?? "");

                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    if (!rdr.Read())
                    {
                        return false;
                    }
                }
            }

            return bAllowed;
        }


    }
}
