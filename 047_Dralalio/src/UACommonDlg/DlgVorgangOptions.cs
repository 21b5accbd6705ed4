/*
 * Lets the user choose a refresh interval in whole minutes and whether to show items at start, and
 * exposes both as properties once the dialog closes. The constructor fills the combo with entries
 * for 1 to 30 minutes and then preselects the entry matching the passed preset, so filling must
 * come before selecting. OK copies the chosen entry's millisecond value into RefreshInterval,
 * while the checkbox updates ShowOnStart on every change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using UAManagement;
using Infragistics.Win;

namespace UACommonDlg {
    public partial class DlgVorgangOptions : System.Windows.Forms.Form {

        /// <summary>
        /// Milliseconds; 300000 is five minutes, and it stays in effect if OK is pressed while no
        /// entry is selected.
        /// </summary>
        private int _nRefreshInterval = 300000;
        public int RefreshInterval {
            get { return _nRefreshInterval; }
            internal set { _nRefreshInterval = value; }
        }

        private bool _bShowOnStart = false;
        public bool ShowOnStart {
            get { return _bShowOnStart; }
            internal set { _bShowOnStart = value; }
        }

        private UniarchModul _modul = UniarchModul.Vorgang;
        private String _sKuerzel = String.Empty;
        /// <summary>
        /// The value -1 matches no entry, so nothing gets preselected.
        /// </summary>
        private int _nVorEinstellung = -1;


        public DlgVorgangOptions(string sKuerzel, common_cs.UniarchModul modul, int nVorEinstellung, bool bShowOnStart) {
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);

            _modul = modul;
            _sKuerzel = sKuerzel;
            _nVorEinstellung = nVorEinstellung;
            _bShowOnStart = bShowOnStart;

            FillRefreshComboItems();
            SetComboDefaultValue();

            uceVorgaengeOnStart.Checked = _bShowOnStart;
        }

        private void SetComboDefaultValue() {
            //1. gucken ob der aktuelle Wert aus Lookup- Aufruf im Drop- Down vorhanden ist
            int nIndex = -1;
            for (int i = 0; i < ultraComboEditor1.Items.Count; i++) {
                ValueListItem item = ultraComboEditor1.Items[i];
                // Compares in milliseconds, so a preset of 120000 selects index 1, the entry shown
                // as "2". The unboxing cast relies on every DataValue being an int, which
                // FillRefreshComboItems guarantees.
                if ((int)item.DataValue == _nVorEinstellung) {
                    nIndex = i;
                    break;
                }
            }

            //2. wenn vorhanden, dann setzen
            if (nIndex != -1) {
                Console.WriteLine("---------------- Item Found.....");
                ultraComboEditor1.SelectedIndex = nIndex;
            }
        }

        private void FillRefreshComboItems() {
            List<ValueListItem> items = new List<ValueListItem>();

            //1 bis 30 Minuten ergänzen........
            for (int i = 1; i <= 30; i++) {
                ValueListItem item = null;
                // The value is milliseconds and the text is minutes, so i = 5 gives 300000 shown
                // as "5".
                item = new ValueListItem(i * 1000 * 60, i.ToString());
                items.Add(item);
            }

            ultraComboEditor1.Items.AddRange(items.ToArray());
        }

        private void btnOK_Click(object sender, EventArgs e) {
            //Member setzen...
            if (ultraComboEditor1.SelectedItem != null) {
                // When SelectedItem is null, the interval keeps its earlier value.
                _nRefreshInterval = (int)ultraComboEditor1.SelectedItem.DataValue;
            }
        }

        private void uceVorgaengeOnStart_CheckedChanged(object sender, EventArgs e) {
            _bShowOnStart = uceVorgaengeOnStart.Checked;
        }

    }
}
