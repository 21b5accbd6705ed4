// Added for the build: the "flat" pickers for general ledger accounts, personal accounts and cost
// centres that the entry masks of 046 open in scan-client mode (SystemContext.Data.ScanClientModusUD),
// where no accounting interface is connected. Their declaring files are not in the snapshot; they are
// written from their callers. Unlike the V1 dialogs (DlgSachkonten, DlgPersonenkonten,
// DlgKostenStellen), which work through IExternFibu, they take client, office and company numbers and
// list the accounts the product keeps for that client (SachKonto / PersonenKonto / CKostenStelle
// GetByMandant...), with a filter over number and description.
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement.Fibu;

namespace Dralalio.Common.Dlg.Flat
{
    /// <summary>Which cost list DlgKostenstellenV2 shows (the ART of the cost centre: 1 or 2).</summary>
    public enum KostArt
    {
        Kostenstellen = 1,
        zweit = 2
    }

    /// <summary>A list of number and description with a filter box, OK and Cancel.</summary>
    public abstract class FlatPickerDialog : Form
    {
        private readonly TextBox _filter = new TextBox();
        private readonly DataGridView _grid = new DataGridView();
        private readonly DataTable _table = new DataTable();

        protected readonly CSystemContext _systemContext;
        protected readonly int _nMandNr;
        protected readonly int _nKanzlei;
        protected readonly int _nBetriebNr;

        protected FlatPickerDialog(string title, int nMandNr, int nKanzlei, int nBetriebNr, CSystemContext systemContext)
        {
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _systemContext = systemContext;

            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 400);

            _table.Columns.Add("Nr", typeof(string));
            _table.Columns.Add("Bezeichnung", typeof(string));

            _filter.Dock = DockStyle.Top;
            _filter.TextChanged += (s, e) => ApplyFilter();

            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.MultiSelect = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.DataSource = _table;
            _grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Accept(); };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) => Accept();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            CancelButton = cancel;

            Controls.Add(_grid);
            Controls.Add(_filter);
            Controls.Add(buttons);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (OdbcConnection con = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Fill(con);
            }
        }

        protected int Fibu
        {
            get { return (int)_systemContext.Data.Fibu; }
        }

        /// <summary>Adds the rows of the list (AddRow).</summary>
        protected abstract void Fill(OdbcConnection con);

        /// <summary>Takes over the chosen number and description.</summary>
        protected abstract void TakeOver(string sNr, string sBezeichnung);

        protected void AddRow(string sNr, string sBezeichnung)
        {
            _table.Rows.Add(sNr, sBezeichnung);
        }

        private void ApplyFilter()
        {
            string f = _filter.Text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            _table.DefaultView.RowFilter = string.IsNullOrEmpty(f) ? "" : string.Format("Nr LIKE '%{0}%' OR Bezeichnung LIKE '%{0}%'", f);
        }

        private void Accept()
        {
            if (_grid.CurrentRow == null)
                return;
            DataRowView row = _grid.CurrentRow.DataBoundItem as DataRowView;
            if (row == null)
                return;
            TakeOver(row["Nr"] as string ?? "", row["Bezeichnung"] as string ?? "");
            DialogResult = DialogResult.OK;
        }
    }

    public class DlgKostenstellenV2 : FlatPickerDialog
    {
        private readonly KostArt _art;

        public DlgKostenstellenV2(int nMandNr, int nKanzlei, int nBetriebNr, CSystemContext systemContext, KostArt art)
            : base(art == KostArt.Kostenstellen ? "Kostenstellen" : "Kostenträger", nMandNr, nKanzlei, nBetriebNr, systemContext)
        {
            _art = art;
        }

        public string KostenStelle { get; private set; } = "";
        public string StrBeschreibung { get; private set; } = "";

        protected override void Fill(OdbcConnection con)
        {
            KostenStelleInfos infos = CKostenStelle.GetByMandant(_nMandNr, _nKanzlei, Fibu, _nBetriebNr, con);
            if (infos == null || infos.Result == null)
                return;
            foreach (KostenStelleInfo info in infos.Result)
                if (info.ART == (int)_art)
                    AddRow(info.KOSTENSTELLE, info.BEZEICHNUNG);
        }

        protected override void TakeOver(string sNr, string sBezeichnung)
        {
            KostenStelle = sNr;
            StrBeschreibung = sBezeichnung;
        }
    }
}

namespace Dralalio.UACommonDlg.Flat
{
    using Dralalio.Common.Dlg.Flat;

    public class DlgSachkontenV2 : FlatPickerDialog
    {
        public DlgSachkontenV2(int nMandNr, int nKanzlei, int nBetriebNr, CSystemContext systemContext)
            : base("Sachkonten", nMandNr, nKanzlei, nBetriebNr, systemContext)
        {
        }

        public long Nr { get; private set; }
        public string StrBeschreibung { get; private set; } = "";

        protected override void Fill(OdbcConnection con)
        {
            SachKontoInfos infos = SachKonto.GetByMandant(_nMandNr, _nKanzlei, Fibu, _nBetriebNr, con);
            if (infos == null || infos.Result == null)
                return;
            foreach (SachKontoInfo info in infos.Result)
                AddRow(info.NR.ToString(), info.BEZEICHNUNG);
        }

        protected override void TakeOver(string sNr, string sBezeichnung)
        {
            Nr = long.Parse(sNr);
            StrBeschreibung = sBezeichnung;
        }
    }

    public class DlgPersonenKontenV2 : FlatPickerDialog
    {
        private readonly int _nSA;

        /// <summary>nSA: 1 debtors, 2 creditors, -1 both.</summary>
        public DlgPersonenKontenV2(int nMandNr, int nKanzlei, int nBetriebNr, CSystemContext systemContext, int nSA)
            : base("Personenkonten", nMandNr, nKanzlei, nBetriebNr, systemContext)
        {
            _nSA = nSA;
        }

        public long Nr { get; private set; }
        public string Description { get; private set; } = "";

        protected override void Fill(OdbcConnection con)
        {
            PersonenKontoInfos infos = PersonenKonto.GetByMandantWithSA(_nMandNr, Fibu, _nKanzlei, _nBetriebNr, _nSA, false, "", con);
            if (infos == null || infos.Result == null)
                return;
            foreach (PersonenKontoInfo info in infos.Result)
                AddRow(info.NR.ToString(), info.BEZEICHNUNG);
        }

        protected override void TakeOver(string sNr, string sBezeichnung)
        {
            Nr = long.Parse(sNr);
            Description = sBezeichnung;
        }
    }
}
