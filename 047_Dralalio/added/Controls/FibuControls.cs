// Added for the build: two list controls of the account dialogs whose classes are not in the
// snapshot, written from their callers with plain WinForms controls:
//  - Dralalio.Controls.CtrlUKNr: the sub-accounts (UKNR) of one general ledger account in the
//    general ledger account dialog (DlgSachkonten): list, select, add by typing a number and name.
//  - Dralalio.Dlg.CtrlMandBankKonten: the mandant's own bank accounts (MAND_BANKKONTEN) in
//    DlgFibuKonten: maintain them (MODE.BANK) or pick one (MODE.SELECTION).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement.Fibu;

namespace Dralalio.Controls
{
    public class SelectedUnterkontoEventArgs : EventArgs
    {
        public SelectedUnterkontoEventArgs(UKNRInfo infoObject)
        {
            InfoObject = infoObject;
        }

        public UKNRInfo InfoObject { get; private set; }
    }

    public class CtrlUKNr : UserControl
    {
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly TextBox _txtNr = new TextBox { Width = 60 };
        private readonly TextBox _txtName = new TextBox { Width = 250 };
        private readonly Button _btnAdd = new Button { Text = "Hinzufügen", AutoSize = true };
        private int _nMandNr, _nKanzlei, _nBetriebNr, _nFibu;
        private string _sConnStr;
        private IExternFibu _externFibu;
        private long _nSkNr = -1;
        private UKNRInfo[] _unterkonten = new UKNRInfo[0];

        public CtrlUKNr()
        {
            _list.Columns.Add("UKNR", 60);
            _list.Columns.Add("Bezeichnung", 300);
            FlowLayoutPanel input = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, WrapContents = false };
            input.Controls.Add(_txtNr);
            input.Controls.Add(_txtName);
            input.Controls.Add(_btnAdd);
            Controls.Add(_list);
            Controls.Add(input);
            _list.SelectedIndexChanged += (s, e) => UnterkontoSelected?.Invoke(this, new SelectedUnterkontoEventArgs(SelectedUKNrInfo));
            _list.DoubleClick += (s, e) => { if (SelectedUKNrInfo != null) DoubleClickedRow?.Invoke(this, new SelectedUnterkontoEventArgs(SelectedUKNrInfo)); };
            _list.KeyDown += List_KeyDown;
            _btnAdd.Click += (s, e) => AddUnterkonto();
        }

        public event EventHandler<SelectedUnterkontoEventArgs> DoubleClickedRow;
        public event EventHandler<SelectedUnterkontoEventArgs> UnterkontoSelected;
        public event EventHandler<EventArgs> ShiftTabPressed;
        public event EventHandler<EventArgs> UnterkontoAdded;
        /// <summary>Raised when the shown account has no sub-accounts.</summary>
        public event EventHandler<EventArgs> UnterkontenNotExists;

        public UKNRInfo[] Unterkonten { get { return _unterkonten; } }

        public UKNRInfo SelectedUKNrInfo
        {
            get { return _list.SelectedItems.Count > 0 ? _list.SelectedItems[0].Tag as UKNRInfo : null; }
        }

        public void InitializeControl(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sConnectionString, IExternFibu externFibu)
        {
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _nFibu = nFibu;
            _sConnStr = sConnectionString;
            _externFibu = externFibu;
        }

        /// <summary>Shows the sub-accounts of the account; -1 empties the list.</summary>
        public void RefreshView(long nSkNr)
        {
            _nSkNr = nSkNr;
            _list.Items.Clear();
            _unterkonten = new UKNRInfo[0];
            _btnAdd.Enabled = nSkNr >= 0;
            if (nSkNr < 0 || string.IsNullOrEmpty(_sConnStr))
                return;
            using (OdbcConnection con = new OdbcConnection(_sConnStr))
            {
                con.Open();
                UKNRInfos infos = UKNR.GetBySachkonto(_nMandNr, _nKanzlei, _nBetriebNr, _nFibu, nSkNr, con);
                if (infos != null && infos.Error == null && infos.Result != null)
                    _unterkonten = infos.Result.OrderBy(u => u.UKNR).ToArray();
            }
            foreach (UKNRInfo u in _unterkonten)
                _list.Items.Add(new ListViewItem(new[] { u.UKNR.ToString(), u.BEZEICHNUNG ?? "" }) { Tag = u });
            if (_unterkonten.Length == 0)
                UnterkontenNotExists?.Invoke(this, EventArgs.Empty);
        }

        public void ClearSelected()
        {
            _list.SelectedItems.Clear();
        }

        /// <summary>Moves the focus into the list, on the selected or the first sub-account.</summary>
        public void FocusNextActive()
        {
            if (_list.Items.Count > 0)
            {
                if (_list.SelectedItems.Count == 0)
                    _list.Items[0].Selected = true;
                _list.Focus();
            }
            else
                _txtNr.Focus();
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && e.Shift)
            {
                e.Handled = true;
                ShiftTabPressed?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Return && SelectedUKNrInfo != null)
                DoubleClickedRow?.Invoke(this, new SelectedUnterkontoEventArgs(SelectedUKNrInfo));
        }

        private void AddUnterkonto()
        {
            int nr;
            if (_nSkNr < 0 || !int.TryParse(_txtNr.Text.Trim(), out nr) || nr < 0)
            {
                MessageBox.Show("Bitte eine gültige Unterkontonummer eingeben.", "Unterkonto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_unterkonten.Any(u => u.UKNR == nr))
            {
                MessageBox.Show("Das Unterkonto " + nr + " ist bereits vorhanden.", "Unterkonto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (OdbcConnection con = new OdbcConnection(_sConnStr))
            {
                con.Open();
                UKNRInfo info = UKNR.Create(_nMandNr, _nKanzlei, _nBetriebNr, _nFibu, _nSkNr, nr, _txtName.Text.Trim(), con);
                if (info == null || info.Error != null)
                {
                    MessageBox.Show(info != null && info.Error != null ? info.Error.ErrorMsg : "Das Unterkonto konnte nicht angelegt werden.", "Unterkonto",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            _txtNr.Clear();
            _txtName.Clear();
            RefreshView(_nSkNr);
            UnterkontoAdded?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Dralalio.Dlg
{
    public class CtrlMandBankKonten : UserControl
    {
        /// <summary>BANK: maintain the accounts; SELECTION: pick one.</summary>
        public enum MODE
        {
            BANK,
            SELECTION
        }

        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false, RowHeadersVisible = false
        };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button _btnOk = new Button { AutoSize = true };
        private readonly Button _btnCancel = new Button { Text = "Abbrechen", AutoSize = true };
        private readonly Button _btnNew = new Button { Text = "Neu", AutoSize = true };
        private readonly Button _btnDelete = new Button { Text = "Löschen", AutoSize = true };
        private CMandantContext _mandContext;
        private MODE _mode;
        private List<MandBankKontenInfo> _konten = new List<MandBankKontenInfo>();
        private readonly List<string> _deleted = new List<string>();

        public CtrlMandBankKonten()
        {
            AddColumn("NAME", "Bezeichnung", 160);
            AddColumn("IBAN", "IBAN", 190);
            AddColumn("BIC", "BIC", 100);
            AddColumn("BLZ", "BLZ", 80);
            AddColumn("KONTONR", "Fibu-Konto", 80);
            _buttons.Controls.Add(_btnCancel);
            _buttons.Controls.Add(_btnOk);
            _buttons.Controls.Add(_btnDelete);
            _buttons.Controls.Add(_btnNew);
            Controls.Add(_grid);
            Controls.Add(_buttons);
            _btnCancel.Click += (s, e) => Cancel?.Invoke(this, EventArgs.Empty);
            _btnOk.Click += BtnOk_Click;
            _btnNew.Click += (s, e) => AddKonto();
            _btnDelete.Click += (s, e) => DeleteKonto();
            _grid.CellDoubleClick += (s, e) => { if (_mode == MODE.SELECTION && e.RowIndex >= 0) SelectCurrent(); };
        }

        public event EventHandler<KontoSelectedEventArgs> KontoSelected;
        public event EventHandler Cancel;

        private void AddColumn(string prop, string header, int width)
        {
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = prop, HeaderText = header, Width = width, Name = prop });
        }

        public void InitializeControl(CMandantContext mandContext, MODE mode)
        {
            _mandContext = mandContext;
            _mode = mode;
            bool edit = mode == MODE.BANK;
            _grid.ReadOnly = !edit;
            _btnNew.Visible = edit;
            _btnDelete.Visible = edit;
            _btnOk.Text = edit ? "Speichern" : "Übernehmen";
            LoadKonten();
        }

        private OdbcConnection Open()
        {
            OdbcConnection con = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        private void LoadKonten()
        {
            _deleted.Clear();
            using (OdbcConnection con = Open())
            {
                MandBankKontenInfo[] infos = MandBankKonten.GetByMandNr(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr,
                                                                        (int)_mandContext.Data.SystemContext.Data.Fibu, con);
                _konten = infos != null ? infos.ToList() : new List<MandBankKontenInfo>();
            }
            _grid.DataSource = null;
            _grid.DataSource = new BindingSource { DataSource = _konten };
        }

        private MandBankKontenInfo Current
        {
            get { return _grid.CurrentRow != null ? _grid.CurrentRow.DataBoundItem as MandBankKontenInfo : null; }
        }

        private void SelectCurrent()
        {
            MandBankKontenInfo k = Current;
            if (k != null)
                KontoSelected?.Invoke(this, new KontoSelectedEventArgs(k));
        }

        private void AddKonto()
        {
            MandBankKontenInfo k = new MandBankKontenInfo(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr,
                                                          (int)_mandContext.Data.SystemContext.Data.Fibu) { NAME = "Neues Konto" };
            _konten.Add(k);
            ((BindingSource)_grid.DataSource).ResetBindings(false);
        }

        private void DeleteKonto()
        {
            MandBankKontenInfo k = Current;
            if (k == null || MessageBox.Show("Soll das Konto gelöscht werden?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (!string.IsNullOrEmpty(k.ID))
                _deleted.Add(k.ID);
            _konten.Remove(k);
            ((BindingSource)_grid.DataSource).ResetBindings(false);
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (_mode == MODE.SELECTION)
            {
                SelectCurrent();
                return;
            }
            _grid.EndEdit();
            using (OdbcConnection con = Open())
            {
                foreach (string id in _deleted)
                    MandBankKonten.Delete(id, con);
                foreach (MandBankKontenInfo k in _konten)
                {
                    UAManagement.BoolResult r = string.IsNullOrEmpty(k.ID) ? MandBankKonten.Create(k, con) : MandBankKonten.Modify(k, con);
                    if (r != null && !r.Result)
                    {
                        MessageBox.Show(r.Error != null ? r.Error.ErrorMsg : "Das Konto konnte nicht gespeichert werden.", "Eigene Konten",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            LoadKonten();
            SelectCurrent();
        }
    }
}
