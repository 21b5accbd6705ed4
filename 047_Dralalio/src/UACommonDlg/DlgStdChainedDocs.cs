/*
 * Shows the standard links (ARC_UID plus STD_NAME) stored in SYS_CHAIN_STD_DOCS in a grid, keeping
 * only those the current user can reach through a per-user folder view. The constructor picks edit
 * mode (add, delete, accept, cancel) or a view mode with only OK, binds the grid to a
 * BindingSource, and loads rows through RefreshView. Adding a link, creating one through HVExtern,
 * and deleting rows all write to the database; afterwards the code either reloads everything or
 * appends to both _links and the binding source. Accept or a row double-click copies the selected
 * ARC_UIDs into IDsToTake, which the caller reads after the dialog closes.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;

using Dralalio.Common;
using Dralalio.UACommonUD;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace Dralalio.UACommonDlg
{
    public partial class DlgStdChainedDocs : Form
    {
        /// <summary>
        /// Source of the connection string (ConnStrUD), the user's Kuerzel and the HVExtern launch;
        /// every database action in this class goes through it.
        /// </summary>
        Archive _arc = null;
        /// <summary>
        /// RefreshView replaces this with a new list each time. The binding source's DataSource is
        /// set while this is still null, so rows reach the grid through _bindingSource1.Add rather
        /// than through this list.
        /// </summary>
        private List<ChainedDocsChecker.StandardLink> _links = null;
        System.Windows.Forms.BindingSource _bindingSource1 = null;
        /// <summary>
        /// Stays null until SetInternSelected runs with at least one selected row.
        /// </summary>
        private string[] _IDsToTake = null;
        private bool _bInsertDeletMode = false;

        /// <summary>
        /// Fields are set before InitializeComponent, and button visibility is changed after it so
        /// it overrides the designer values. ubtnCreateStd and ubtnProperties stay hidden in both
        /// modes.
        /// </summary>
        public DlgStdChainedDocs(Archive arc, bool bInsertDeletMode) 
        {
            _arc = arc;
            _bInsertDeletMode = bInsertDeletMode;

            InitializeComponent();

            // Assigned after InitializeComponent so this font applies to the whole form.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            if (bInsertDeletMode)
            {
                ubtnCancel.Visible = true;
                ubtnAddStd.Visible = true;
                ubtnDelAktiv.Visible = true;
                // Delete stays disabled until ultraGrid1_AfterSelectChange sees a selection.
                ubtnDelAktiv.Enabled = false;
                ubtnAccept.Visible = true;
                ubtnOk.Visible = false;
            }
            else
            {
                ubtnCancel.Visible = false;
                ubtnAddStd.Visible = false;
                ubtnDelAktiv.Visible = false;
                ubtnAccept.Visible = false;
                ubtnOk.Visible = true;
            }
            ultraGrid1.InitializeRow += new InitializeRowEventHandler(this.ultraGrid1_InitializeRow);

            this._bindingSource1 = new BindingSource();
            this._bindingSource1.DataSource = this._links;

            this.ultraGrid1.DataSource = this._bindingSource1;
            // -1 selects the first loaded row.
            this.RefreshView(-1);
        }

        private void DlgStdChainedDocs_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the binding source, reloads _links from the database, refills the grid and
        /// restores a selection. Example: nSelectedIndex 5 with 3 rows selects and activates row 2.
        /// With -1 it selects row 0 and activates it only if no row is already active. With no
        /// rows, nothing is selected.
        /// </summary>
        private void RefreshView(int nSelectedIndex)
        {
            _bindingSource1.Clear();

            this._links = new List<ChainedDocsChecker.StandardLink>();
            using (OdbcConnection conn = new OdbcConnection(this._arc.SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                    // The Kuerzel is pasted into the view name V_<Kuerzel>_ORDNER_EXT, so only
                    // letters, digits and '_' are allowed. A null Kuerzel becomes "" and passes
                    // the check, which gives the name V__ORDNER_EXT.
                    string sKuerzel = this._arc.UserContext.Data.StrKuerzel ?? "";
                    if (!sKuerzel.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                        throw new ArgumentException("Ungültiges Benutzerkürzel.");
                    // The inner joins keep only links whose ARC_UID matches a SYS_SUCHTAB row
                    // whose aro appears in the user's folder view. Results come back sorted by
                    // STD_NAME.
                    string sSQL = "select scsd.* from SYS_CHAIN_STD_DOCS scsd \r\n" +
                        "inner join SYS_SUCHTAB sst on(sst.UID_THIS = scsd.ARC_UID)\r\n" +
                        "inner join V_" + sKuerzel + "_ORDNER_EXT voe on(voe.ARO = sst.aro)\r\n" +
                        "order by scsd.STD_NAME";
                    using (OdbcCommand cmd = new OdbcCommand(sSQL, conn))
                    {
                        using (System.Data.Odbc.OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                this._links.Add(
                                    new ChainedDocsChecker.StandardLink()
                                    {
                                        ARC_UID = reader["ARC_UID"].ToString(),
                                        STD_NAME = reader["STD_NAME"].ToString()
                                    });
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    // Shows any failure, including the Kuerzel check. The rows already read stay
                    // in _links and still reach the grid.
                    MessageBox.Show(this, e2.ToString(), "Fehler beim Laden");
                }
            }
            // Runs after the connection has closed, so the grid fills even when loading failed.
            foreach (ChainedDocsChecker.StandardLink std in _links)
            {
                _bindingSource1.Add(std);
            }
            ultraGrid1.DataBind();
            if (this.ultraGrid1.Rows.Count > 0)
            {
                // ERST ALLE ROWS ABWAEHLEN !!! Sonst wird der letzte Wert zugriegelt


                ultraGrid1.Selected.Rows.Clear();
                if (nSelectedIndex != -1)
                {
                    ultraGrid1.Selected.Rows.Clear();
                    // Clamps an index past the end to the last row, e.g. after deleting the bottom
                    // rows.
                    if (nSelectedIndex >= ultraGrid1.Rows.Count)
                    {
                        ultraGrid1.Selected.Rows.Add(ultraGrid1.Rows[ultraGrid1.Rows.Count - 1]);
                        nSelectedIndex = ultraGrid1.Rows.Count - 1;
                    }
                    else
                    {
                        ultraGrid1.Selected.Rows.Add(ultraGrid1.Rows[nSelectedIndex]);
                    }
                    this.ultraGrid1.ActiveRow = this.ultraGrid1.Rows[nSelectedIndex];
                }
                else if (nSelectedIndex == -1)
                {
                    if (this.ultraGrid1.Rows.Count > 0)
                    {
                        ultraGrid1.Selected.Rows.Add(ultraGrid1.Rows[0]);
                        if (ultraGrid1.ActiveRow == null)
                            ultraGrid1.ActiveRow = ultraGrid1.Selected.Rows[0];
                    }

                }

            }
        }

        /// <summary>
        /// Holds the ARC_UID text of each selected row, in selection order. Null if nothing was
        /// ever accepted with a selection.
        /// </summary>
        public string[] IDsToTake
        {
            get { return this._IDsToTake; }
        }

        /// <summary>
        /// Runs only once the band has columns. It overrides the designer settings so that a click
        /// selects whole rows and row filtering is on. UID stays hidden but readable through
        /// Cells["ARC_UID"], and ExtendLastColumn lets the description fill the width.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                // BeginUpdate and EndUpdate must stay paired; an early return between them would
                // leave painting suspended.
                this.ultraGrid1.BeginUpdate();

                this.ultraGrid1.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
    
                UltraGridColumn Lcolumn;

                Lcolumn = this.ultraGrid1.DisplayLayout.Bands[0].Columns["ARC_UID"];
                if (Lcolumn != null)
                {
                    Lcolumn.Header.Caption = "UID";
                    Lcolumn.Header.VisiblePosition = 0;
                    Lcolumn.Hidden = true;
                }
                Lcolumn = this.ultraGrid1.DisplayLayout.Bands[0].Columns["STD_NAME"];
                if (Lcolumn != null)
                {
                    Lcolumn.Header.Caption = "Beschreibung des Standard-Links";
                    Lcolumn.Header.VisiblePosition = 0;
                    Lcolumn.Hidden = false;
                }

                 e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

                 this.ultraGrid1.EndUpdate();
       
            }
        }

        /// <summary>
        /// Works only with exactly one selected row; none or several rows give the same message.
        /// The user's permission is checked on a fresh connection before HVExtern opens the
        /// document.
        /// </summary>
        private void ubtnShowInArc_Click(object sender, EventArgs e)
        {
            if (this.ultraGrid1.Selected.Rows.Count == 1)
            {
                string sArchivdokId = this.ultraGrid1.Selected.Rows[0].Cells["ARC_UID"].Text;

                if (!string.IsNullOrEmpty(sArchivdokId))
                {
                    bool bSichtbar = true;
                    using (OdbcConnection conn = new OdbcConnection(this._arc.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        // Replaces the initial true, so display depends only on this check.
                        bSichtbar = DlgShowChainedDocs.CheckDocPermission(
                            sArchivdokId, _arc.UserContext.Data.StrKuerzel, conn);
                    }

                    if (!bSichtbar)
                    {
                        MessageBox.Show(string.Format("Die Heftung mit der ID:{0} kann nicht angezeigt werden.",
                            sArchivdokId), "Dokumentanzeige");
                        return;
                    }
                    _arc.EditStaplingWithHVExtern(sArchivdokId);
                }
            }
            else
            {
                MessageBox.Show("Bitte wählen Sie nur ein Dokument.", "Dokumentanzeige");
            } 
        }

        /// <summary>
        /// The dialog receives the connection string and an empty UID. RefreshView runs whether or
        /// not OK was pressed, so the list is reloaded from the database and replaces the entry
        /// AddLink appended.
        /// </summary>
        private void ubtnAddStd_Click(object sender, EventArgs e)
        {
            DlgAddChainStdLink dlg = new DlgAddChainStdLink(this._arc.UserContext.Data.StrKuerzel, "", this._arc.SystemContext.Data.DBContext.ConnStrUD);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.AddLink(dlg.StdLinkToTake);
            }
            this.RefreshView(-1);
        }

        /// <summary>
        /// Fügt das SqndardLink zur Datenbank hinzu und aktualisiert den Bindingsource  
        /// </summary>
        private void AddLink(ChainedDocsChecker.StandardLink stdLink)
        {

            string sConnStrUD = this._arc.SystemContext.Data.DBContext.ConnStrUD;
            string sErrMsg;

            // On failure the message comes from ChainedDocsChecker and nothing is added. On
            // success the link goes into both _links and the binding source, so the grid shows it
            // without a reload.
            if( !ChainedDocsChecker.AddSandardLink(stdLink, sConnStrUD, this._arc.UserContext.Data.StrKuerzel, out sErrMsg))
            {
                MessageBox.Show(this, sErrMsg, "Fehler beim Hinzufügen der Verlinkung.");
            }
            else
            { 
                this._links.Add(stdLink);
                this._bindingSource1.Add(stdLink);
            }
        }

        /// <summary>
        /// Delegates to ChainedDocsChecker with this user and connection; the "" start value is
        /// replaced through the out parameter.
        /// </summary>
        public bool CheckStdLink(string sARC_UID, out string sErrMsg)
        {
            sErrMsg = "";

            return ChainedDocsChecker.CheckSandardLink(
                this._arc.UserContext.Data.StrKuerzel,
                sARC_UID,
                this._arc.SystemContext.Data.DBContext.ConnStrUD, out sErrMsg);
        }

        /// <summary>
        /// ubtnAccept carries DialogResult.OK, so the dialog closes after this handler has filled
        /// IDsToTake.
        /// </summary>
        private void ubtnAccept_Click(object sender, EventArgs e)
        {
            this.SetInternSelected();
        }

        /// <summary>
        /// With no selection the previous value of _IDsToTake is left as it was.
        /// </summary>
        private void SetInternSelected()
        {
            if (this.ultraGrid1.Selected.Rows.Count > 0)
            {
                // External selection is defined in property IDsToTake by external 
                this._IDsToTake = new string[this.ultraGrid1.Selected.Rows.Count];
                for (int i = 0; i < this.ultraGrid1.Selected.Rows.Count; i++)
                {
                    this._IDsToTake[i] = this.ultraGrid1.Selected.Rows[i].Cells["ARC_UID"].Text;
                }
            }
        }

        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
        }

        /// <summary>
        /// Starts HVExtern and waits for it. On exit code 0, the out string is appended to
        /// "ARC_LINK_FROM:" as the SCHLUESSEL for a SYS_USER_PREF lookup, and the WERT found there
        /// is taken as the new link's ARC_UID. The grid is then updated through AddLink only, with
        /// no RefreshView.
        /// </summary>
        private void ubtnCreateStd_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";

            System.Diagnostics.Process OCRProcess = Dralalio.UACommon.HVExternStarter.StartProcessNewLink(this._arc.UserContext, out sErrMsg);

            // Blocks the UI thread until HVExtern exits.
            OCRProcess.WaitForExit();
            if (OCRProcess.ExitCode == 0)
            {
                using (OdbcConnection conn = new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    string sLerndatenKomponente = "ARC_LINK_FROM:" + sErrMsg;
                    string sSQL = "select WERT from SYS_USER_PREF where KUERZEL = ? and SCHLUESSEL = ?";
                    using (OdbcCommand cmd = new OdbcCommand(sSQL, conn))
                    {
                        // ODBC binds '?' markers by position, so the names are ignored and the
                        // order KUERZEL, SCHLUESSEL must stay.
                        cmd.Parameters.AddWithValue("", _arc.UserContext.Data.StrKuerzel);
                        cmd.Parameters.AddWithValue("", sLerndatenKomponente);
                        using (OdbcDataReader drd = cmd.ExecuteReader())
                        {
                            if (drd.Read())
                            {
                                string sNewArcDocId = drd["WERT"].ToString();
                                if (!string.IsNullOrEmpty(sNewArcDocId))
                                {

                                    // SingleOrDefault throws if _links holds the same ARC_UID more
                                    // than once.
                                    ChainedDocsChecker.StandardLink prvStdLink =
                                        (from std in this._links
                                         where std.ARC_UID == sNewArcDocId
                                         select std).SingleOrDefault();
                                    if (prvStdLink != null)
                                    {
                                        // Schon vorhandene Verlinkung
                                        MessageBox.Show("Die Verlinkung zu " + prvStdLink.STD_NAME + "(" + prvStdLink.ARC_UID + ") aus HVExtern existiert schon.",
                                            this.ubtnCreateStd.Text);
                                    }
                                    else
                                    {
                                        // The UID is preset and the connection string is empty;
                                        // this is the reverse of the call in ubtnAddStd_Click.
                                        DlgAddChainStdLink dlg = new DlgAddChainStdLink(this._arc.UserContext.Data.StrKuerzel,
                                            sNewArcDocId, "");
                                        if (dlg.ShowDialog() == DialogResult.OK)
                                        {
                                            this.AddLink(dlg.StdLinkToTake);
                                        }
                                        else
                                        {
                                            // If the naming dialog is cancelled, the link is still
                                            // stored, under a default name.
                                            this.AddLink(new ChainedDocsChecker.StandardLink() { ARC_UID = sNewArcDocId, STD_NAME = "Neues Standard-Link" });
                                        }

                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Die UID aus HVExtern ist unzulässig.",
                                        this.ubtnCreateStd.Text);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Die UID aus HVExtern konnte nicht übernommen werden.",
                                    this.ubtnCreateStd.Text);
                            }
                        }
                    }

                }
            }
            else
            {
                MessageBox.Show("HVExtern wurde mit ExitCode " + OCRProcess.ExitCode.ToString() + " beendet.",
                    this.ubtnCreateStd.Text);
            }
        }


        /// <summary>
        /// Asks for confirmation, then deletes each selected row by ARC_UID on one shared
        /// connection. A failed row is noted and the loop continues, so rows deleted before it stay
        /// deleted. Failures are listed together, and RefreshView(-1) then reloads and selects the
        /// first row.
        /// </summary>
        private void ubtnDelAktiv_Click(object sender, EventArgs e)
        {
            string sCaption = "Standard-Links löschen";
            if (this.ultraGrid1.Selected.Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Bitte wählen Sie die Standard-Links für den Vorgang.",
                    sCaption,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);

                return;
            }
            string sMsg = this.ultraGrid1.Selected.Rows.Count == 1 ?
                "Soll der Standard-Link wirklich gelöscht werden ? " :
                "Sollen die Standard-Links wirklich gelöscht werden ? ";
            DialogResult ret = System.Windows.Forms.MessageBox.Show(sMsg,
                sCaption,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (ret == DialogResult.Yes)
            {
                using (OdbcConnection conn = new OdbcConnection(_arc.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    System.Text.StringBuilder sErrMsg = new System.Text.StringBuilder();
                    foreach (UltraGridRow row in this.ultraGrid1.Selected.Rows)
                    {
                        try
                        {
                            using (OdbcCommand cmd = new OdbcCommand("delete from SYS_CHAIN_STD_DOCS where ARC_UID = ?", conn))
                            {
                                // Reads the cell text before any refresh, while the selected rows
                                // still exist.
                                cmd.Parameters.AddWithValue("", row.Cells["ARC_UID"].Text);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (Exception)
                        {
                            sErrMsg.AppendLine(" " +
                                row.Cells["STD_NAME"].Text +
                                " - '" + row.Cells["ARC_UID"].Text +
                                "' konnte nicht gelöscht werden.");
                        }
                    }
                    if (sErrMsg.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            sErrMsg.ToString(),
                            "Lerndaten löschen",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    this.RefreshView(-1);

                }
            }
        }
        private void ubtnProperties_Click(object sender, EventArgs e)
        {
        }

        private void ultraGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog with OK. This happens in both modes, so the
        /// view-only dialog can also return IDsToTake.
        /// </summary>
        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (this.ultraGrid1.Selected.Rows.Count > 0)
            {

                this.SetInternSelected();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 0 selected rows disable Show, Delete and Properties; exactly 1 enables all three; more
        /// than 1 leave only Delete enabled.
        /// </summary>
        private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (this.ultraGrid1.Selected.Rows.Count == 0)
            {
                this.ubtnShowInArc.Enabled = false;
                this.ubtnDelAktiv.Enabled = false;
                this.ubtnProperties.Enabled = false;

            }
            else if (this.ultraGrid1.Selected.Rows.Count == 1)
            {
                this.ubtnProperties.Enabled = true;
                this.ubtnDelAktiv.Enabled = true;
                this.ubtnShowInArc.Enabled = true;

            }
            else if (this.ultraGrid1.Selected.Rows.Count > 0)
            {
                this.ubtnShowInArc.Enabled = false;
                this.ubtnDelAktiv.Enabled = true;
                this.ubtnProperties.Enabled = false;
            }
        }

        private void DlgStdChainedDocs_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Closes with Cancel and leaves IDsToTake at whatever an earlier Accept set.
        /// </summary>
        private void ubtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
