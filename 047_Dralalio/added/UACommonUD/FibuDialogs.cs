// Added for the build: two dialogs of the account and export screens whose classes are not in the
// snapshot, written from their callers with plain WinForms controls:
//  - DlgKI_Settings (DlgPersonenkonten): switch the learning account assignment (KI) of the selected
//    creditors on or off; the start state is 0 (off), 1 (on) or 2 (mixed).
//  - DlgShowDoublettenWarning (Adata export): lists the documents whose booking data were found
//    again (in the archive or in the selection) and asks whether to go on (Yes/No).
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public class DlgKI_Settings : Form
    {
        private readonly CheckBox _chk = new CheckBox { Text = "Lernende Kontierung (KI) für die ausgewählten Kreditoren aktivieren", AutoSize = true, Location = new Point(12, 15) };
        private readonly Button _ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 75 };

        public DlgKI_Settings(int nStatus)
        {
            Text = "KI-Einstellungen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            ClientSize = new Size(430, 85);
            _chk.ThreeState = nStatus == 2;
            _chk.CheckState = nStatus == 1 ? CheckState.Checked : nStatus == 2 ? CheckState.Indeterminate : CheckState.Unchecked;
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 75, Location = new Point(340, 50) };
            _ok.Location = new Point(255, 50);
            // A mixed state must be decided before OK.
            _ok.Enabled = _chk.CheckState != CheckState.Indeterminate;
            _chk.CheckStateChanged += (s, e) => { _chk.ThreeState = false; _ok.Enabled = _chk.CheckState != CheckState.Indeterminate; };
            Controls.AddRange(new Control[] { _chk, _ok, cancel });
            AcceptButton = _ok;
            CancelButton = cancel;
        }

        public bool GetCheckedState()
        {
            return _chk.CheckState == CheckState.Checked;
        }
    }

    public class DlgShowDoublettenWarning : Form
    {
        public DlgShowDoublettenWarning(string sMessage, UD_DOC_DOUBLETTE[] doubletten, CUserContext userContext, string sAction)
        {
            Text = string.IsNullOrEmpty(sAction) ? "Doubletten" : sAction + " - Doubletten";
            StartPosition = FormStartPosition.CenterParent;
            ShowIcon = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(720, 380);
            Label msg = new Label { Text = sMessage ?? "", Dock = DockStyle.Top, Height = 90, Padding = new Padding(8) };
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Mappe", 120);
            list.Columns.Add("Heftung", 140);
            list.Columns.Add("Pos.", 45);
            list.Columns.Add("Belegnr.", 90);
            list.Columns.Add("Belegdatum", 85);
            list.Columns.Add("Umsatz", 80, HorizontalAlignment.Right);
            list.Columns.Add("Gefunden in", 150);
            foreach (UD_DOC_DOUBLETTE d in doubletten ?? new UD_DOC_DOUBLETTE[0])
            {
                string found = "";
                if (d.Doubletten != null)
                    foreach (DOUBLETTE x in d.Doubletten)
                        found += (found.Length > 0 ? ", " : "") + (x.isArc ? "Archiv: " : "Auswahl: ") + x.name + (string.IsNullOrEmpty(x.infos) ? "" : " (" + x.infos + ")");
                list.Items.Add(new ListViewItem(new[]
                {
                    d.MappenName ?? "", d.HeftName ?? "", d.HeftPos.ToString(), d.BelegNr ?? "",
                    d.Belegdatum == DateTime.MinValue ? "" : d.Belegdatum.ToShortDateString(), d.Umsatz.ToString("F2"), found
                }) { Tag = d });
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button no = new Button { Text = "Nein", DialogResult = DialogResult.No, Width = 75 };
            Button yes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Width = 75 };
            buttons.Controls.Add(no);
            buttons.Controls.Add(yes);
            Controls.Add(list);
            Controls.Add(msg);
            Controls.Add(buttons);
            // No is the safe default: nothing is exported twice by accident.
            AcceptButton = no;
            CancelButton = no;
        }
    }
}
