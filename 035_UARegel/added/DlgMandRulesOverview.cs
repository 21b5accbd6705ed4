// Own class that the first commit lacks: UARegel.DlgMandRulesOverview, the rule overview of the
// current client (031 UDInstance.DlgRuleOverview). It lists the client's rule masks (SYS_MASKEN of
// the client, office and FIBU: client-global mask, supplier masks, outgoing-invoice masks, ...)
// with the number of their rules, and below the rules (SYS_REGELN) of the selected mask. Read-only.
// Masks are stored with BETRIEB 0 (Mask.SaveMaskToDB), so the operation number only labels the
// window; the user code is not needed for reading.
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD;

namespace UARegel
{
    public class DlgMandRulesOverview : Form
    {
        private readonly string _sConnStr;
        private readonly DataGridView gridMasks = new DataGridView();
        private readonly DataGridView gridRules = new DataGridView();

        public DlgMandRulesOverview(string sConnStrUD, string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu)
        {
            _sConnStr = sConnStrUD;
            Text = string.Format("Regelübersicht Mandant {0}{1}", nMandNr, nBetriebNr > 0 ? " / Betrieb " + nBetriebNr : "");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(760, 520);

            foreach (DataGridView g in new[] { gridMasks, gridRules })
            {
                g.ReadOnly = true;
                g.AllowUserToAddRows = false;
                g.AllowUserToDeleteRows = false;
                g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                g.MultiSelect = false;
                g.Dock = DockStyle.Fill;
                g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            }

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 240 };
            split.Panel1.Controls.Add(gridMasks);
            split.Panel2.Controls.Add(gridRules);

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            var btnClose = new Button { Text = "Schließen", Size = new Size(95, 26), Location = new Point(657, 9), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.OK };
            bottom.Controls.Add(btnClose);
            CancelButton = btnClose;

            Controls.Add(split);
            Controls.Add(bottom);

            gridMasks.SelectionChanged += (s, e) => LoadRules();
            Load += (s, e) => LoadMasks(nMandNr, nKanzlei, nFibu);
        }

        private void LoadMasks(int nMandNr, int nKanzlei, int nFibu)
        {
            var dt = new DataTable();
            try
            {
                using (var con = new OdbcConnection(_sConnStr))
                using (var cmd = new OdbcCommand("select M.MASK_ID, M.MASK_NAME, M.BESCHREIBUNG, M.ART, M.KREDITOR, M.DEBITOR, M.LAST_EDITOR, M.LAST_UPDATE, " +
                    "(select count(*) from SYS_REGELN R where R.MASK_ID = M.MASK_ID) as REGELN " +
                    "from SYS_MASKEN M where M.MANDANT = ? and M.KANZLEI = ? and M.FIBU = ? order by M.ART, M.MASK_NAME", con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    con.Open();
                    new OdbcDataAdapter(cmd).Fill(dt);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Die Regeln konnten nicht gelesen werden:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The mask type is shown by name.
            dt.Columns.Add("Typ", typeof(string)).SetOrdinal(3);
            foreach (DataRow row in dt.Rows)
                row["Typ"] = row["ART"] == DBNull.Value ? "" : ((Mask_Art)Convert.ToInt32(row["ART"])).ToString();

            gridMasks.DataSource = dt;
            foreach (string sHidden in new[] { "MASK_ID", "ART" })
                if (gridMasks.Columns.Contains(sHidden))
                    gridMasks.Columns[sHidden].Visible = false;
            SetHeaders(gridMasks, new[] { "MASK_NAME", "Maske", "BESCHREIBUNG", "Bezeichnung", "KREDITOR", "Kreditor", "DEBITOR", "Debitor", "LAST_EDITOR", "Zuletzt bearbeitet von", "LAST_UPDATE", "Zuletzt bearbeitet am", "REGELN", "Regeln" });
            LoadRules();
        }

        private void LoadRules()
        {
            gridRules.DataSource = null;
            if (gridMasks.CurrentRow == null || !gridMasks.Columns.Contains("MASK_ID"))
                return;
            object maskId = gridMasks.CurrentRow.Cells["MASK_ID"].Value;
            if (maskId == null || maskId == DBNull.Value)
                return;
            var dt = new DataTable();
            try
            {
                using (var con = new OdbcConnection(_sConnStr))
                using (var cmd = new OdbcCommand("select FELD_NAME, VARIANTE, ANKER_TEXT, MUSTER_TEXT from SYS_REGELN where MASK_ID = ? order by FELD_ART, VARIANTE", con))
                {
                    cmd.Parameters.AddWithValue("", maskId);
                    con.Open();
                    new OdbcDataAdapter(cmd).Fill(dt);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Die Regeln konnten nicht gelesen werden:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            gridRules.DataSource = dt;
            SetHeaders(gridRules, new[] { "FELD_NAME", "Feld", "VARIANTE", "Alternative", "ANKER_TEXT", "Anker", "MUSTER_TEXT", "Muster" });
        }

        private static void SetHeaders(DataGridView grid, string[] pairs)
        {
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                if (grid.Columns.Contains(pairs[i]))
                    grid.Columns[pairs[i]].HeaderText = pairs[i + 1];
        }
    }
}
