// Own code that the tree lacks: the picker for a cost centre (KST) or cost unit (KTR), called by
// the input masks of 046 (new DlgKSTKTR(dsAdataErfassung.KST | .KTR, MODUS), ShowDialog(),
// SelectedValue, SelectedDescription). The table holds the columns Nr and Bezeichnung.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    /// <summary>Which list DlgKSTKTR shows.</summary>
    public enum MODUS
    {
        MOD_KST,
        MOD_KTR,
        // the same two modes under the names UDAdataSplitMask (046) uses
        KST = MOD_KST,
        KTR = MOD_KTR
    }

    public class DlgKSTKTR : Form
    {
        private readonly DataGridView _grid = new DataGridView();
        private readonly Button _butOk = new Button();

        public DlgKSTKTR(DataTable table, MODUS modus)
        {
            Text = modus == MODUS.MOD_KST ? "Kostenstelle auswählen" : "Kostenträger auswählen";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 360);

            _grid.Dock = DockStyle.Top;
            _grid.Height = 310;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.MultiSelect = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.DataSource = table;
            _grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; } };

            _butOk.Text = "OK";
            _butOk.DialogResult = DialogResult.OK;
            _butOk.Location = new Point(252, 325);
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(333, 325) };

            Controls.AddRange(new Control[] { _grid, _butOk, butCancel });
            AcceptButton = _butOk;
            CancelButton = butCancel;
        }

        private DataRowView SelectedRow
        {
            get { return _grid.CurrentRow == null ? null : _grid.CurrentRow.DataBoundItem as DataRowView; }
        }

        /// <summary>Nr of the chosen row ("" when none is chosen).</summary>
        public object SelectedValue
        {
            get { return SelectedRow == null ? "" : SelectedRow["Nr"]; }
        }

        /// <summary>Bezeichnung of the chosen row ("" when none is chosen).</summary>
        public string SelectedDescription
        {
            get { return SelectedRow == null ? "" : SelectedRow["Bezeichnung"].ToString(); }
        }
    }
}
