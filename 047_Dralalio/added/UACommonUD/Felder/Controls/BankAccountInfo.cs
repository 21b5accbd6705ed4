// Added for the build: a bank account of a personal account as offered for choice
// (CBankAccountInfo) and the dialog that lists them (DlgBankkontoInfos), whose classes are not in
// the snapshot; used by CtrlKreditorbankkontoAuswahl to pick one of a creditor's bank accounts.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public class CBankAccountInfo
    {
        public string Name { get; set; }
        public string Bankkonto { get; set; }
        public string BLZ { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
    }

    /// <summary>Lists bank accounts; OK (or a double click) takes the selected one.</summary>
    public class DlgBankkontoInfos : Form
    {
        /// <summary>Whose accounts are shown; it sets the caption of the list.</summary>
        public enum ViewBase
        {
            KREDITOR,
            DEBITOR,
            MANDANT
        }

        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly CBankAccountInfo[] _infos;

        public DlgBankkontoInfos(CBankAccountInfo[] infos, ViewBase viewBase)
        {
            _infos = infos ?? new CBankAccountInfo[0];
            Text = viewBase == ViewBase.KREDITOR ? "Konten des Kreditors" : viewBase == ViewBase.DEBITOR ? "Konten des Debitors" : "Eigene Konten";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(620, 240);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            _list.Columns.Add("Name", 90);
            _list.Columns.Add("IBAN", 200);
            _list.Columns.Add("BIC", 100);
            _list.Columns.Add("BLZ", 90);
            _list.Columns.Add("Konto", 110);
            foreach (CBankAccountInfo i in _infos)
                _list.Items.Add(new ListViewItem(new[] { i.Name ?? "", i.IBAN ?? "", i.BIC ?? "", i.BLZ ?? "", i.Bankkonto ?? "" }) { Tag = i });
            if (_list.Items.Count > 0)
                _list.Items[0].Selected = true;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, AutoSize = true };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.DoubleClick += (s, e) => { if (SelectedBankAccount != null) { DialogResult = DialogResult.OK; Close(); } };
        }

        public CBankAccountInfo SelectedBankAccount
        {
            get { return _list.SelectedItems.Count > 0 ? _list.SelectedItems[0].Tag as CBankAccountInfo : null; }
        }
    }
}
