// Missing own dialog: Dralalio.Common.Dlg.DlgMandantenauswahl, the choice of one client
// (Mandant) of the current Fibu, written from its callers CtrlSelectionMandant and CSV2OrderGrid_Add:
// constructed with the archive connection string, the user (may be null), the Fibu and the office
// mode, optionally with OEM type, ini path and a callback that opens the client manager; Nr is the
// chosen client number after OK. With a user only the clients the user has rights to are listed
// (Mandant.GetByFibuUser), else all clients of the Fibu (Mandant.GetAll). Plain WinForms.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;
using UAManagement.Fibu;

namespace Dralalio.Common.Dlg
{
    public class DlgMandantenauswahl : Form
    {
        private readonly string _sConnStr;
        private readonly string _sUserKuerzel;
        private readonly FIBU _fibu;
        private readonly Action _startMandantenManager;
        private readonly ListView _list = new ListView();
        private readonly TextBox _txtFilter = new TextBox();
        private List<KeyValuePair<int, string>> _mandanten = new List<KeyValuePair<int, string>>();

        /// <summary>Number of the chosen client; -1 before a choice.</summary>
        public int Nr { get; private set; } = -1;

        public DlgMandantenauswahl(string sConnStr, string sUserKuerzel, FIBU fibu, bool bKanzleiModus)
            : this(sConnStr, sUserKuerzel, fibu, OEM_TYPE.GLOBAL, string.Empty, null, bKanzleiModus)
        {
        }

        public DlgMandantenauswahl(string sConnStr, string sUserKuerzel, FIBU fibu, OEM_TYPE oem, string sUnidesIniPath,
            Action startMandantenManager, bool bKanzleiModus)
        {
            _sConnStr = sConnStr;
            _sUserKuerzel = sUserKuerzel;
            _fibu = fibu;
            _startMandantenManager = startMandantenManager;

            Text = bKanzleiModus ? "Mandanten-/Kanzleiauswahl" : "Mandantenauswahl";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 420);

            Label lblFilter = new Label { Text = "Suche:", Location = new Point(8, 11), AutoSize = true };
            _txtFilter.Location = new Point(60, 8);
            _txtFilter.Width = 372;
            _txtFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtFilter.TextChanged += (s, e) => FillList();

            _list.Location = new Point(8, 36);
            _list.Size = new Size(424, 340);
            _list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.MultiSelect = false;
            _list.HideSelection = false;
            _list.Columns.Add("Nr.", 80);
            _list.Columns.Add("Bezeichnung", 320);
            _list.DoubleClick += (s, e) => Accept();

            Button btnOk = new Button { Text = "OK", Size = new Size(80, 25), Location = new Point(264, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnOk.Click += (s, e) => Accept();
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Location = new Point(352, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { lblFilter, _txtFilter, _list, btnOk, btnCancel });
            if (_startMandantenManager != null)
            {
                Button btnManager = new Button { Text = "Mandanten verwalten...", Size = new Size(150, 25), Location = new Point(8, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
                btnManager.Click += (s, e) => { _startMandantenManager(); LoadMandanten(); };
                Controls.Add(btnManager);
            }
            CancelButton = btnCancel;

            LoadMandanten();
        }

        private void LoadMandanten()
        {
            _mandanten = new List<KeyValuePair<int, string>>();
            using (OdbcConnection con = new OdbcConnection(_sConnStr))
            {
                con.Open();
                if (!string.IsNullOrEmpty(_sUserKuerzel))
                {
                    MandatBasisInfos infos = Mandant.GetByFibuUser(_sUserKuerzel, (int)_fibu, con);
                    if (infos != null && infos.Result != null)
                        _mandanten.AddRange(infos.Result.Select(m => new KeyValuePair<int, string>(m.MANDANTENNR, m.BESCHR)));
                }
                else
                {
                    MandantInfos infos = Mandant.GetAll((int)_fibu, con);
                    if (infos != null && infos.Mandanten != null)
                        _mandanten.AddRange(infos.Mandanten.Select(m => new KeyValuePair<int, string>(m.MANDANTENNR, m.BESCHR)));
                }
            }
            _mandanten = _mandanten.OrderBy(m => m.Key).ToList();
            FillList();
        }

        private void FillList()
        {
            string sFilter = _txtFilter.Text.Trim();
            _list.BeginUpdate();
            _list.Items.Clear();
            foreach (KeyValuePair<int, string> m in _mandanten)
            {
                string sNr = m.Key.ToString("00000");
                if (sFilter.Length > 0 && sNr.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) < 0
                    && (m.Value ?? "").IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                ListViewItem item = new ListViewItem(new[] { sNr, m.Value ?? "" }) { Tag = m.Key };
                _list.Items.Add(item);
            }
            if (_list.Items.Count > 0)
                _list.Items[0].Selected = true;
            _list.EndUpdate();
        }

        private void Accept()
        {
            if (_list.SelectedItems.Count == 0)
                return;
            Nr = (int)_list.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }
    }
}
